using System.Xml;
using UnityEngine;
using UnityEngine.UI;

namespace Evvirio
{
    /// <summary>
    /// The board data (card k for the square of waypoint k) and the three card panels: the
    /// property card (with Buy and Auction for the user), the fine card and the rent card. The
    /// movers ask it for the card of the square they land on, for player MoveController.whonext.
    /// </summary>
    public class XMLDatabase : MonoBehaviour
    {
        public Sprite[] avatarImg = new Sprite[4];
        public Sprite[] house_ID = new Sprite[4];
        /// <summary>The sprite of a tile that nobody owns.</summary>
        public Sprite TransfImg;
        public static int dicevalue;

        public GameObject propertycard, finecard, moneycard, buyoptions;
        public Text cardname, cardprice, finename, fineamount, moneytext;

        string[] names = new string[36];
        string[] kinds = new string[36];
        int[] prices = new int[36];
        int[] rents = new int[36];
        int[] mortgages = new int[36];
        int[] amounts = new int[36];

        /// <summary>The land on the open property card.</summary>
        static string landname;
        static int landprice;

        void Start()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Resources.Load<TextAsset>("BoardData").text);
            foreach (XmlElement card in doc.SelectNodes("board/card"))
            {
                int k = int.Parse(card.GetAttribute("index"));
                names[k] = card.GetAttribute("name");
                kinds[k] = card.GetAttribute("kind");
                int.TryParse(card.GetAttribute("price"), out prices[k]);
                int.TryParse(card.GetAttribute("rent"), out rents[k]);
                int.TryParse(card.GetAttribute("mortgage"), out mortgages[k]);
                int.TryParse(card.GetAttribute("amount"), out amounts[k]);
            }
            propertycard.SetActive(false);
            finecard.SetActive(false);
            moneycard.SetActive(false);
        }

        public int getMortProperty(string name)
        {
            return mortgages[System.Array.IndexOf(names, name)];
        }

        /// <summary>
        /// Player whonext landed on square k: an unowned property offers its card, another's
        /// property takes rent (none while it is sold off), one's own costs nothing, a fine takes
        /// its amount.
        /// </summary>
        public void gettheCard(int k)
        {
            int lander = MoveController.whonext;
            if (kinds[k] == "fine")
            {
                finename.text = names[k];
                fineamount.text = "$" + amounts[k];
                finecard.SetActive(true);
                Buy.finebuy_amount(lander, amounts[k]);
            }
            else if (MyTotalAmount.whohaveproperty.ContainsKey(names[k]))
            {
                int owner = MyTotalAmount.whohaveproperty[names[k]];
                if (owner != lander && !MyTotalAmount.Mortproperty.ContainsKey(names[k]))
                {
                    moneytext.text = names[k] + ": rent $" + rents[k] + " to " + (owner == 0 ? MoveController.username : "Player " + owner);
                    moneycard.SetActive(true);
                    Buy.moneytransfer(lander, owner, rents[k]);
                }
                else
                {
                    Buy.moneytransfer(lander, lander, 0);
                }
            }
            else
            {
                landname = names[k];
                landprice = prices[k];
                cardname.text = names[k];
                cardprice.text = "$" + prices[k];
                buyoptions.SetActive(lander == 0);
                propertycard.SetActive(true);
                if (lander == 0)
                {
                    // Staged for the Buy button (Buy.userbuyedsucess).
                    Buy.buy_amount(0, landname, landprice);
                }
                else if (amountof(lander) >= landprice)
                {
                    Buy.buy_amount(lander, landname, landprice);
                }
                else
                {
                    auction();
                }
            }
        }

        /// <summary>
        /// The Auction button, and a computer player short of money: the richest other computer
        /// player still in that can pay the price gets the land. If none can, the card hides and
        /// the move ends.
        /// </summary>
        public void auction()
        {
            buyoptions.SetActive(false);
            int lander = MoveController.whonext;
            int bidder = 0;
            for (int k = 1; k <= 3; k++)
            {
                if (k != lander && !isout(k) && amountof(k) >= landprice && (bidder == 0 || amountof(k) > amountof(bidder)))
                {
                    bidder = k;
                }
            }
            if (bidder != 0)
            {
                Buy.Bid_buy_amount(bidder, landname, landprice);
            }
            else
            {
                showhidecard();
                if (lander == 0)
                {
                    Buy.UserMoveEnd();
                }
                else
                {
                    Buy.playerbuyedsucess();
                }
            }
        }

        static int amountof(int id)
        {
            switch (id)
            {
                case 1:
                    return MyTotalAmount.p1amount;
                case 2:
                    return MyTotalAmount.p2amount;
                case 3:
                    return MyTotalAmount.p3amount;
            }
            return MyTotalAmount.useramount;
        }

        static bool isout(int id)
        {
            switch (id)
            {
                case 1:
                    return MyTotalAmount.livep2;
                case 2:
                    return MyTotalAmount.livep3;
                case 3:
                    return MyTotalAmount.livep4;
            }
            return MyTotalAmount.livep1;
        }

        public void showhidecard()
        {
            propertycard.SetActive(false);
        }

        public void showhidecard_other()
        {
            finecard.SetActive(false);
        }

        public void showhideMT()
        {
            moneycard.SetActive(false);
        }
    }
}
