using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Evvirio;

/// <summary>
/// Tile details and trade ("BuyManager", online) and the board redraw and land count of the solo
/// game ("MainController").
/// </summary>
public class TradeSell : MonoBehaviour {
    public Text propname, propprice, propowner;
    public GameObject tradebtn;
    XMLDatabase dbcall;
    XMLNetDB netdb;
    BuyAmount buycall;

	// Use this for initialization
	void Start () {
        // "Main Camera" holds XMLDatabase in the solo scene and XMLNetDB online; BuyAmount
        // shares "BuyManager" online only.
        dbcall = GameObject.Find("Main Camera").GetComponent<XMLDatabase>();
        netdb = GameObject.Find("Main Camera").GetComponent<XMLNetDB>();
        buycall = GetComponent<BuyAmount>();
    }

    /// <summary>
    /// Shows the clicked owned tile; on this client's turn a tile of another player can be bought
    /// from its owner.
    /// </summary>
    public void ChangeInstance()
    {
        propname.text = GetPropertyDetails.pro_name;
        propprice.text = "$" + GetPropertyDetails.pro_amount;
        propowner.text = "Owner: " + StartGame.ParticipantAll[GetPropertyDetails.ownerId];
        tradebtn.SetActive(RecevingProcess.myturnIthing && GetPropertyDetails.ownerId != StartGame.playerid);
    }

    //Trade: buy the shown tile from its owner at its price
    public void tradeclick()
    {
        tradebtn.SetActive(false);
        buycall.tradbuy(StartGame.playerid, GetPropertyDetails.pro_name, GetPropertyDetails.pro_amount, GetPropertyDetails.ownerId);
        int card = System.Array.IndexOf(netdb.cardname, GetPropertyDetails.pro_name);
        GameObject.Find("controllNet").GetComponent<SendingProcess>().SendTrade(StartGame.playerid, card, GetPropertyDetails.pro_amount, GetPropertyDetails.ownerId);
    }

    /// <summary>
    /// Redraws every owned tile: its owner's house, and the sell-off tint when sold off.
    /// </summary>
    public void showProperty()
    {
        foreach (KeyValuePair<string, int> item in MyTotalAmount.whohaveproperty)
        {
            GameObject.Find(item.Key).GetComponent<SpriteRenderer>().sprite = dbcall.house_ID[item.Value];
            if (MyTotalAmount.Mortproperty.ContainsKey(item.Key))
            {
                GameObject.Find(item.Key).GetComponent<SpriteRenderer>().color = new Color32(141, 120, 120, 255);
            }
            else
            {
                GameObject.Find(item.Key).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            }
        }
    }

    /// <summary>
    /// Adds the user's tiles to MainController.TotalHome.
    /// </summary>
    public static void howmanyland()
    {
        int count = 0;
        foreach (KeyValuePair<string, int> item in MyTotalAmount.whohaveproperty)
        {
            if (item.Value == 0)
            {
                count++;
            }
        }
        MainController.TotalHome += count;
    }
}
