using System.Collections.Generic;
using UnityEngine;
using MainMaintains;
using UnityEngine.UI;

/// <summary>
/// Flags kept in PlayerPrefs (as MoveController's) and the passing of the turn between seats.
/// </summary>
public class StatusManager : MonoBehaviour {
    SendingProcess spcall;

	// Use this for initialization
	void Start () {
        spcall = GameObject.Find("controllNet").GetComponent<SendingProcess>();
    }

    public static void SetBool(string key, bool state)
    {
        MainMenuScense.SetBoolMain(key, state);
    }
    public static bool GetBool(string key)
    {
        return MainMenuScense.GetBoolMain(key);
    }

    /// <summary>
    /// Gives the turn to the next seat in the room, tells the others and re-arms the roll.
    /// </summary>
    public void MoveNext()
    {
        int next = RecevingProcess.whohaveturnID + 1;
        if (next >= StartGame.ParticipantAll.Count)
        {
            next = 0;
        }
        RecevingProcess.whohaveturnID = next;
        spcall.SendNextTurn(next);
        DiceRolling.rollnow = true;
        showturn();
    }

    /// <summary>
    /// Shows whose turn it is on "turntxt".
    /// </summary>
    public static void showturn()
    {
        string who = StartGame.ParticipantAll[RecevingProcess.whohaveturnID];
        if (RecevingProcess.whohaveturnID == StartGame.playerid)
        {
            who += " (you)";
        }
        GameObject.Find("turntxt").GetComponent<Text>().text = "Turn: " + who;
    }
}
