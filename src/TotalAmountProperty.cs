using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The online game's money and land: one balance per seat and the owner of each bought tile.
/// </summary>
public static class TotalAmountProperty {
    public static int p0amount = 12000, p1amount = 12000, p2amount = 12000, p3amount = 12000;
    //tile name to the seat that owns it
    public static Dictionary<string, int> whohaveproperty = new Dictionary<string, int>();

    /// <summary>
    /// Shows each participant's balance on its text "p0amount".."p3amount".
    /// </summary>
    public static void alluseramount_update()
    {
        foreach (KeyValuePair<int, string> p in StartGame.ParticipantAll)
        {
            GameObject.Find("p" + p.Key + "amount").GetComponent<Text>().text = p.Value + ": $" + amountof(p.Key);
        }
    }

    /// <summary>
    /// This client's balance.
    /// </summary>
    public static int GetThemyamount()
    {
        return amountof(StartGame.playerid);
    }

    static int amountof(int id)
    {
        switch (id)
        {
            case 0:
                return p0amount;
            case 1:
                return p1amount;
            case 2:
                return p2amount;
            default:
                return p3amount;
        }
    }
}
