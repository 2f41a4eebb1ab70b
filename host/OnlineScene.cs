/*
 * Builds the online game scene in creation order: the card data on "Main Camera", then the canvas
 * with StartGame and its labels, the sound manager, the network scripts, the bid panel, the buy
 * and trade managers, the die, and the path with its tiles and four tokens. Most steps create an
 * object, add a script, and hand it the labels, buttons and panels it drives; button listeners
 * point at that script's methods. Host.owners is set last for show.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>
    /// Scene 2, the online game; the room's settings (ROOM_PLAYERS, ROOM_SEAT, ROOM_PORT,
    /// ROOM_ADDRESS, ROOM_NAMES) say who this client is. Buttons: Buy and Auction on the Card
    /// panel, Bid and Fold (slider BidSlider) on the Bidpanel, Done on the Donepanel (with Declare),
    /// Trade after clicking an owned tile; slider Sound (1 on, 0 off); the die takes a swipe on its
    /// owner's turn; each property tile (named as in the board data) can be clicked.
    /// </summary>
    public static class OnlineScene
    {
        public static void Build()
        {
            // Creation order is Start order: the data and the room come first.
            XMLNetDB db = Make.With<XMLNetDB>(Make.Obj("Main Camera"));
            // The card panel holds the name, the price, and the Buy and Auction buttons, all
            // handed to XMLNetDB.
            GameObject card = Make.Panel("Card");
            db.cardpanel = card;
            db.cardnametxt = Make.Label("CardName", card);
            db.cardpricetxt = Make.Label("CardPrice", card);
            db.buybtn = Make.Btn("Buy", card, db.buyclick).gameObject;
            db.auctionbtn = Make.Btn("Auction", card, db.auctionclick).gameObject;

            GameObject canvas = Make.Obj("Canvas");
            Make.With<StartGame>(canvas);
            // These labels are made by name only and wired to no field here.
            Make.Label("conmsg", canvas);
            Make.Label("turntxt", canvas);
            for (int k = 0; k < 4; k++) Make.Label("p" + k + "amount", canvas);

            GameObject sound = Make.Obj("soundManage");
            AudioManager audio = Make.With<AudioManager>(sound);
            Make.With<AudioSource>(sound);
            // Sound runs from 0 to 1 and starts at 0 here. The listener is added after Slide has
            // set that value, so building the slider does not call changeSlide.
            audio.soundslider = Make.Slide("Sound", canvas, 0, 1, 0);
            audio.soundslider.onValueChanged.AddListener(v => audio.changeSlide());

            GameObject net = Make.Obj("controllNet");
            Make.With<SendingProcess>(net);
            Make.With<RecevingProcess>(net);

            GameObject st = Make.Obj("STmanager");
            // BidProcess and StatusManager share the "STmanager" object.
            BidProcess bid = Make.With<BidProcess>(st);
            Make.With<StatusManager>(st);
            GameObject bidpanel = Make.Panel("Bidpanel");
            Make.Label("whoturn", bidpanel);
            bid.propertyvalue = Make.Label("BidLandPrice", bidpanel);
            bid.mytextvalue = new Text[4];
            Image[] faces = new Image[4];
            for (int k = 0; k < 4; k++)
            {
                faces[k] = Make.Img("bidder" + k, bidpanel);
                bid.mytextvalue[k] = Make.Label("bidamount" + k, bidpanel);
            }
            // The PHO fields and the p*doltxt fields refer to the same Image and Text objects as
            // the faces array and mytextvalue.
            bid.PHO0 = faces[0]; bid.PHO1 = faces[1]; bid.PHO2 = faces[2]; bid.PHO3 = faces[3];
            bid.p0doltxt = bid.mytextvalue[0]; bid.p1doltxt = bid.mytextvalue[1];
            bid.p2doltxt = bid.mytextvalue[2]; bid.p3doltxt = bid.mytextvalue[3];
            // Starts with min, max and value all at 1; each later change calls sliderchange, and
            // the new value is not passed to it.
            bid.myamount = Make.Slide("BidSlider", bidpanel, 1, 1, 1);
            bid.myamount.onValueChanged.AddListener(v => bid.sliderchange());
            // BidProcess keeps the Image of the Bid and Fold buttons, not the Button itself.
            bid.bidbtnGO = Make.Btn("Bid", bidpanel, bid.Biditsend).GetComponent<Image>();
            bid.foldGO = Make.Btn("Fold", bidpanel, bid.folditsend).GetComponent<Image>();

            GameObject buyManager = Make.Obj("BuyManager");
            BuyAmount buy = Make.With<BuyAmount>(buyManager);
            TradeSell trade = Make.With<TradeSell>(buyManager);
            buy.house_ID = Make.Sprites("house", 4);
            buy.effectToBuy = Make.Particles("buyeffect", 4);
            GameObject done = Make.Panel("Donepanel");
            buy.donepanel = done;
            Make.Btn("Done", done, buy.DonepanelHide);
            // Declare gets no listener here.
            buy.declarebtn = Make.Btn("Declare", done).gameObject;
            trade.propname = Make.Label("TradeName", canvas);
            trade.propprice = Make.Label("TradePrice", canvas);
            trade.propowner = Make.Label("TradeOwner", canvas);
            trade.tradebtn = Make.Btn("Trade", canvas, trade.tradeclick).gameObject;
            // Hidden at build time; the class summary has it showing after an owned tile is
            // clicked.
            trade.tradebtn.SetActive(false);

            GameObject dice = Make.Die();
            DiceRolling roller = Make.With<DiceRolling>(dice);
            // Eleven sprites: six faces, then five blurs.
            roller.Dice = Make.DieFaces();
            roller.rigidbody = dice.GetComponent<Rigidbody2D>();

            // Must come before Tiles and Token, which both read positions from Host.waypoints.
            Waypoint[] path = Make.Waypoints();
            foreach (GameObject tile in Make.Tiles(new Sprite("unowned")))
                Make.With<GetPropertyDetails>(tile);

            // Tokens p1 to p4 each have their own mover class, and all walk the same path forward
            // in a loop.
            Mover0 m0 = Make.Token<Mover0>("p1"); m0.wayPoints = path; m0.isCircular = true; m0.inReverse = false;
            Mover1 m1 = Make.Token<Mover1>("p2"); m1.wayPoints = path; m1.isCircular = true; m1.inReverse = false;
            Mover2 m2 = Make.Token<Mover2>("p3"); m2.wayPoints = path; m2.isCircular = true; m2.inReverse = false;
            Mover3 m3 = Make.Token<Mover3>("p4"); m3.wayPoints = path; m3.isCircular = true; m3.inReverse = false;

            // A lambda, so the static dictionary is read afresh at each show.
            Host.owners = () => TotalAmountProperty.whohaveproperty;
        }
    }
}
