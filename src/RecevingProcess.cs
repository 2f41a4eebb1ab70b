using UnityEngine;

/// <summary>
/// Takes the room's packets (on the main thread, during the frame) and hands each to the part of
/// the game that acts on it. Holds whose turn it is.
/// </summary>
public class RecevingProcess : MonoBehaviour {
    public static int whohaveturnID = 0;
    public static int dicenumber;
    //true on the client whose turn it is
    public static bool myturnIthing;
    XMLNetDB dbcall;
    BuyAmount buycall;

	// Use this for initialization
	void Start () {
        dbcall = GameObject.Find("Main Camera").GetComponent<XMLNetDB>();
        buycall = GameObject.Find("BuyManager").GetComponent<BuyAmount>();
        Room.received = messagereceived;
    }

    public void messagereceived(int sender, byte[] data)
    {
        switch (data[0])
        {
            case SendingProcess.ROLL:
                dicenumber = data[2];
                DiceRolling.othermove = 1;
                DiceRolling.rollstart = true;
                break;
            case SendingProcess.AUCTIONSTART:
                BidProcess.AcutionStart(data);
                break;
            case SendingProcess.BID:
                BidProcess.otherBidvalueReceived(data);
                break;
            case SendingProcess.BUY:
                buycall.buy(data[1], dbcall.cardname[data[2]], amountof(data));
                break;
            case SendingProcess.AUCTIONWON:
                BidProcess.AuctionFalse();
                buycall.buy(data[1], dbcall.cardname[data[2]], amountof(data));
                break;
            case SendingProcess.TRADE:
                buycall.tradbuy(data[1], dbcall.cardname[data[2]], amountof(data), data[3]);
                break;
            case SendingProcess.NEXTTURN:
                whohaveturnID = data[1];
                myturnIthing = (StartGame.playerid == whohaveturnID);
                DiceRolling.rollnow = true;
                StatusManager.showturn();
                break;
        }
    }

    //[9..] one decimal digit a byte
    static int amountof(byte[] data)
    {
        int amount = 0;
        for (int i = 9; i < data.Length; i++)
        {
            amount = amount * 10 + data[i];
        }
        return amount;
    }
}
