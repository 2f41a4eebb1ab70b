using System.Xml;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The online game's board data (Resources/BoardData) and the landing: gettheCard runs on every
/// client for the token of the player whose turn it is.
/// </summary>
public class XMLNetDB : MonoBehaviour {
    public static int dicevalue;
    //price, name and card index of the land on the open card
    public static int landamount;
    public static string landname;
    public static int landindex;
    public GameObject cardpanel;
    public Text cardnametxt, cardpricetxt;
    public GameObject buybtn, auctionbtn;
    //card k is the square of waypoint k
    public string[] cardname = new string[36];
    string[] cardkind = new string[36];
    int[] cardprice = new int[36];
    int[] cardrent = new int[36];
    int[] cardmort = new int[36];
    int[] cardfine = new int[36];
    BuyAmount buycall;
    SendingProcess spcall;
    AudioManager audiopLy;

	// Use this for initialization
	void Start () {
        buycall = GameObject.Find("BuyManager").GetComponent<BuyAmount>();
        spcall = GameObject.Find("controllNet").GetComponent<SendingProcess>();
        audiopLy = GameObject.Find("soundManage").GetComponent<AudioManager>();
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>("BoardData").text);
        foreach (XmlElement card in doc.SelectNodes("board/card"))
        {
            int k = int.Parse(card.GetAttribute("index"));
            cardname[k] = card.GetAttribute("name");
            cardkind[k] = card.GetAttribute("kind");
            int.TryParse(card.GetAttribute("price"), out cardprice[k]);
            int.TryParse(card.GetAttribute("rent"), out cardrent[k]);
            int.TryParse(card.GetAttribute("mortgage"), out cardmort[k]);
            int.TryParse(card.GetAttribute("amount"), out cardfine[k]);
        }
        cardpanel.SetActive(false);
    }

    public int getTherProperty(string name)
    {
        return cardprice[System.Array.IndexOf(cardname, name)];
    }

    public int getMortProperty(string name)
    {
        return cardmort[System.Array.IndexOf(cardname, name)];
    }

    /// <summary>
    /// The token of whohaveturnID stands on square k: an unowned property shows its card (Buy and
    /// Auction on the lander's client only), another's property takes its rent, the lander's own
    /// takes nothing, a fine takes its amount.
    /// </summary>
    public void gettheCard(int k)
    {
        int lander = RecevingProcess.whohaveturnID;
        if (cardkind[k] == "property")
        {
            if (TotalAmountProperty.whohaveproperty.ContainsKey(cardname[k]))
            {
                int owner = TotalAmountProperty.whohaveproperty[cardname[k]];
                if (owner == lander)
                {
                    buycall.fine_buy_moneytrans(lander, lander, 0, false);
                }
                else
                {
                    buycall.fine_buy_moneytrans(lander, owner, cardrent[k], true);
                }
            }
            else
            {
                landindex = k;
                landname = cardname[k];
                landamount = cardprice[k];
                cardnametxt.text = landname;
                cardpricetxt.text = "$" + landamount;
                cardpanel.SetActive(true);
                buybtn.SetActive(StartGame.playerid == lander);
                auctionbtn.SetActive(StartGame.playerid == lander);
            }
        }
        else if (cardkind[k] == "fine")
        {
            buycall.fine_buy(lander, cardfine[k]);
        }
    }

    //Buy on the open card
    public void buyclick()
    {
        buycall.buy(StartGame.playerid, landname, landamount);
        spcall.SendBuy(StartGame.playerid, landindex, landamount);
    }

    //Auction on the open card: this player bids first
    public void auctionclick()
    {
        buybtn.SetActive(false);
        auctionbtn.SetActive(false);
        BidProcess.AcutionOpen();
        spcall.SendAuctionStart(StartGame.playerid);
    }

    /// <summary>
    /// The last bidder left buys the open card's land at amount.
    /// </summary>
    public void BitBuyLandByUser(int amount)
    {
        buycall.buy(StartGame.playerid, landname, amount);
        spcall.SendAuctionWon(StartGame.playerid, landindex, amount);
    }

    public void showhidecard()
    {
        cardpanel.SetActive(false);
    }

    //passing the start square
    public void callmeStartEff()
    {
        audiopLy.coin_sound();
    }
}
