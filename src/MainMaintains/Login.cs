/*
 * Menu screen that shows the stored jail-free card count and bank balance, and lets the main game
 * start only when the balance is at least 12000. All values are read through MainMenuScense's
 * PlayerPrefs-backed properties.
 */
using UnityEngine;
using UnityEngine.UI;
namespace MainMaintains{
public class Login : MonoBehaviour {
		public Text noofjailtxt,balane;
        public GameObject instructpanel;
        public Text msge;
		void Start () {
            instructpanel.SetActive(false);
			// Fills in the texts through Invoke rather than calling jailcardcount directly inside
			// Start.
			Invoke("jailcardcount",0.0f);
        }
    public void StartGameInit()
    {
        // For example, a balance of 11999 shows the instruction panel, and 12000 loads scene 2.
        if(MainMenuScense.BankBalance>=12000)
			{
            Application.LoadLevel(2);
			}
        else
			{
            msge.text = "Your Bannk Balance:$" + MainMenuScense.BankBalance+" you need $12000 to Play this game";
           instructpanel.SetActive(true);
			}
    }
        public void disableInstruct()
        {
            instructpanel.SetActive(false);
        }
        public void PlaySoloGame()
    {
        Application.LoadLevel(3);
    }
    public void jailcardcount()
    {
        noofjailtxt.text = string.Empty + MainMenuScense.TotalJailFreeCard;
        balane.text = "$" + MainMenuScense.BankBalance;
    }

}
}
