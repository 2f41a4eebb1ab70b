using UnityEngine;
using UnityEngine.UI;
using MainMaintains;

/// <summary>
/// The menu's reward wheel; shows how many reward rolls the player has.
/// </summary>
public class SpinWheel : MonoBehaviour {
	public Text rolltxt;
	void Start () {
		RollHave();
	}
	public void RollHave()
	{
		rolltxt.text = string.Empty + MainMenuScense.RewardRoll;
	}
}
