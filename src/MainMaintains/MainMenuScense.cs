/*
 * Keeps game values in PlayerPrefs behind static int properties, so every scene reads the same
 * stored numbers and they last between sessions. FirstTime gives a starting bank balance of 50000
 * just once, using the "FirstFor" flag kept through SetBoolMain and GetBoolMain.
 */
using UnityEngine;

namespace MainMaintains{
public class MainMenuScense : MonoBehaviour {
	
	void Start () {
			Invoke("FirstTime",0.0f);
	}
	public static int TotalJailFreeCard
	{
		// PlayerPrefs.GetInt returns 0 for a key that was never set, so a new install starts with
		// 0 cards.
		get{return PlayerPrefs.GetInt("jailcard");}
		set { PlayerPrefs.SetInt("jailcard", value); }
	}
	public static int BankBalance
	{
		get{return PlayerPrefs.GetInt("BBalance");}
		set { PlayerPrefs.SetInt("BBalance", value); }
	}
	public static int EarnMoney
	{
		get{return PlayerPrefs.GetInt("Emoney");}
		set { PlayerPrefs.SetInt("Emoney", value); }
	}
    public static int RewardRoll
    {
        get { return PlayerPrefs.GetInt("RewardNo"); }
        set { PlayerPrefs.SetInt("RewardNo", value); }
    }
	public static int EarnHome
	{
		get{return PlayerPrefs.GetInt("NoHome");}
		set { PlayerPrefs.SetInt("NoHome", value); }
	}
    public static int PrevEarnHome
    {
        get { return PlayerPrefs.GetInt("preNoHome"); }
        set { PlayerPrefs.SetInt("preNoHome", value); }
    }
    //start initial setting value

    public void FirstTime()
    {
        // On the first run "FirstFor" is unset and reads 0, so this branch seeds the balance;
        // later runs skip it and keep the saved balance.
        if (!GetBoolMain("FirstFor"))
        {
            BankBalance = 50000;
            SetBoolMain("FirstFor", true);
        }
    }
	//set bool value and retrun true or false
    public static void SetBoolMain(string key, bool state)
    {
        PlayerPrefs.SetInt(key, state ? 1 : 0);
    }
    public static bool GetBoolMain(string key)
    {
        // Any stored value other than 1, for example 2 or -1, reads as false.
        if (PlayerPrefs.GetInt(key) == 1)
        {
            return true;
        }
        return false;
    }

}
}
