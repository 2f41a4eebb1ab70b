using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Joins the online room when the scene starts: this client's seat, every participant's name,
/// and a new game (12000 each, no owners, seat 0 to move first).
/// </summary>
public class StartGame : MonoBehaviour {
    public static int playerid;
    //seat to display name
    public static Dictionary<int, string> ParticipantAll = new Dictionary<int, string>();
    public string[] playersnames = new string[4];

	// Use this for initialization
	void Start () {
        Room.Join();
        playerid = Room.seat;
        ParticipantAll = new Dictionary<int, string>();
        foreach (Room.Participant p in Room.participants)
        {
            ParticipantAll.Add(p.seat, p.name);
            playersnames[p.seat] = p.name;
        }
        // Statics outlive the scene, so each game starts from a clean table.
        TotalAmountProperty.p0amount = 12000;
        TotalAmountProperty.p1amount = 12000;
        TotalAmountProperty.p2amount = 12000;
        TotalAmountProperty.p3amount = 12000;
        TotalAmountProperty.whohaveproperty = new Dictionary<string, int>();
        RecevingProcess.whohaveturnID = 0;
        RecevingProcess.myturnIthing = (playerid == 0);
        GameObject.Find("conmsg").GetComponent<Text>().text = "You are " + playersnames[playerid] + " (seat " + playerid + "), " + ParticipantAll.Count + " players";
        TotalAmountProperty.alluseramount_update();
        StatusManager.showturn();
    }
}
