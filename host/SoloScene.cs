/*
 * Builds the solo game scene: the board database on "Main Camera", the main controller on the
 * canvas, and a "MainController" object carrying buying, trading, saving and turn control. It then
 * makes the board labels and avatars; the SoloMenu panel with avatars, houses, rules, the name
 * field, Start and Continue; the property, fine and rent cards; the done, give-up and win panels;
 * pause and sound; the die; and the path, tiles and tokens. Listeners and fields tie each button
 * and label to its script. Host.owners is set last for show.
 */
using Evvirio;
using MainMaintains;
using Scripts.CommonScripts;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>
    /// Scene 3, the solo game. The menu panel SoloMenu: Avatar1..Avatar8, House1..House4, Rules
    /// (CloseRules on RulesPanel), the field Name, Start and Continue. The board: swipe to roll on
    /// the user's turn, Buy and Auction on PropertyCard, Done on Donepanel, GiveUp on Declare,
    /// Restart on WinPanel, Pause, and the slider Sound.
    /// </summary>
    public static class SoloScene
    {
        public static void Build()
        {
            XMLDatabase db = Make.With<XMLDatabase>(Make.Obj("Main Camera"));
            // The unowned sprite, given later to Make.Tiles so that every tile starts with it.
            db.TransfImg = new Sprite("unowned");

            GameObject canvas = Make.Obj("Canvas");
            MainController main = Make.With<MainController>(canvas);
            GameObject controller = Make.Obj("MainController");
            Buy buy = Make.With<Buy>(controller);
            Make.With<TradeSell>(controller);
            SaveAndLoad save = Make.With<SaveAndLoad>(controller);
            // MoveController's Start, on this object, puts every balance back to 12000, empties
            // ownership and gives the first turn to the user.
            Make.With<MoveController>(controller);

            // The board: balances, avatars and houses of the four players, the knocked-out covers.
            Make.Label("UserName", canvas, "Business Man");
            // Balance labels made by name only; no field holds them here.
            Make.Label("UserAmount", canvas);
            Make.Label("P1Amount", canvas);
            Make.Label("P2Amount", canvas);
            Make.Label("P3Amount", canvas);
            foreach (string image in new[] { "UserImg", "p1Img", "p2Img", "p3Img", "ks_h_img", "p1house", "p2house", "p3house" })
                Make.Img(image, canvas);
            foreach (string cover in new[] { "p1Img_c", "p2Img_c", "p3Img_c" })
            {
                Image image = Make.Img(cover, canvas);
                image.sprite = new Sprite("knockedout");
                // The knocked-out sprite starts at alpha 0, so show's images line leaves these
                // covers out until a script raises their alpha.
                image.color = new Color(1, 1, 1, 0);
            }
            // Found by name just after creation; it starts as "Business Man", the same value as
            // MoveController.username.
            main.UserName = GameObject.Find("UserName").GetComponent<Text>();
            main.playerParticle = Make.Particles("playereffect", 4, canvas);

            // The solo menu panel over the board.
            GameObject menu = Make.Panel("SoloMenu", canvas);
            main.Mainpanel = menu;
            main.PlayerIcon = Make.Sprites("avatar", 8);
            main.HouseIcon = Make.Sprites("house", 4);
            main.plyrIcon = new GameObject[8];
            // Avatar k+1 is paired with the select method of the same position; for example,
            // Avatar3 calls p3select.
            UnityEngine.Events.UnityAction[] avatars = { main.p1select, main.p2select, main.p3select, main.p4select, main.p5select, main.p6select, main.p7select, main.p8select };
            for (int k = 0; k < 8; k++)
                main.plyrIcon[k] = Make.Btn("Avatar" + (k + 1), menu, avatars[k]).gameObject;
            main.H_Icon = new GameObject[4];
            UnityEngine.Events.UnityAction[] houses = { main.H1select, main.H2select, main.H3select, main.H4select };
            for (int k = 0; k < 4; k++)
                main.H_Icon[k] = Make.Btn("House" + (k + 1), menu, houses[k]).gameObject;
            // The listener ignores the text passed in and calls UsernameTextEdit; the type command
            // raises onEndEdit.
            main.IfUser = Make.With<InputField>(Make.Obj("Name", menu));
            main.IfUser.onEndEdit.AddListener(text => main.UsernameTextEdit());
            main.m_totalmat = Make.Label("TotalMatches", menu);
            main.m_totwin = Make.Label("TotalWins", menu);
            main.m_totloss = Make.Label("TotalLosses", menu);
            main.m_totamount = Make.Label("TotalAmount", menu);
            main.Rulespanel = Make.Panel("RulesPanel", menu);
            // Hidden at build time: Rules opens it and CloseRules inside it closes it.
            main.Rulespanel.SetActive(false);
            Make.Btn("CloseRules", main.Rulespanel, main.Rulesclose);
            Make.Btn("Rules", menu, main.Rulesopen);
            Make.Btn("Start", menu, main.GameStart);
            // Listeners run in order, so loadfrom reads the save before GameContinue, and the
            // loaded state overwrites what MoveController.Start set.
            Make.Btn("Continue", menu, save.loadfrom, main.GameContinue);

            // The cards.
            db.propertycard = Make.Panel("PropertyCard", canvas);
            db.cardname = Make.Label("CardName", db.propertycard);
            db.cardprice = Make.Label("CardPrice", db.propertycard);
            // Buy and Auction sit under BuyOptions, a plain object rather than a panel, so show
            // lists the card but not this group.
            db.buyoptions = Make.Obj("BuyOptions", db.propertycard);
            // Buy first runs userbuyedsucess and then showhidecard.
            Make.Btn("Buy", db.buyoptions, buy.userbuyedsucess, db.showhidecard);
            Make.Btn("Auction", db.buyoptions, db.auction);
            // The fine and rent cards are panels as well, so show names whichever one is active.
            db.finecard = Make.Panel("FineCard", canvas);
            db.finename = Make.Label("FineName", db.finecard);
            db.fineamount = Make.Label("FineAmount", db.finecard);
            db.moneycard = Make.Panel("RentCard", canvas);
            db.moneytext = Make.Label("RentText", db.moneycard);

            // The end of the user's move, giving up and the win panel.
            Make.Btn("Done", Make.Panel("Donepanel", canvas), buy.UserDone);
            // GiveUp sits on the Declare panel.
            Make.Btn("GiveUp", Make.Panel("Declare", canvas), buy.Giveup);
            buy.winpanel = Make.Panel("WinPanel", canvas);
            buy.wintitle = Make.Label("WinTitle", buy.winpanel);
            buy.winamount = Make.Label("WinAmount", buy.winpanel);
            buy.PlayerIm = Make.Img("WinPlayer", buy.winpanel);
            buy.houseIm = Make.Img("WinHouse", buy.winpanel);
            Make.Btn("Restart", buy.winpanel, buy.Restartmat);
            // The win panel is hidden only after everything on it is wired.
            buy.winpanel.SetActive(false);

            MenuPauseScript pause = Make.With<MenuPauseScript>(Make.Obj("PauseManager", canvas));
            pause.playpauseIcon = Make.Img("PauseIcon", canvas);
            pause.plypauseIcons = Make.Sprites("pauseicon", 2);
            // Two pause icons; the game starts showing the second one.
            pause.playpauseIcon.sprite = pause.plypauseIcons[1];
            Make.Btn("Pause", canvas, pause.PausetheGame);

            GameObject sound = Make.Obj("soundManage");
            Make.With<AudioSource>(sound);
            AudioManager audio = Make.With<AudioManager>(sound);
            // Here Sound starts at 1, where the online scene starts it at 0. As there, the
            // listener is added after the value is set.
            audio.soundslider = Make.Slide("Sound", canvas, 0, 1, 1);
            audio.soundslider.onValueChanged.AddListener(value => audio.changeSlide());
            Make.With<intersial>(Make.Obj("adcallhere"));

            GameObject dice = Make.Die();
            // Qualified, so the roller is the Evvirio one that MoveController starts through
            // rollstart.
            Evvirio.DiceRolling roller = Make.With<Evvirio.DiceRolling>(dice);
            roller.Dice = Make.DieFaces();
            roller.rigidbody = dice.GetComponent<Rigidbody2D>();

            // The path, one tile on the square of each property, and the four tokens.
            Waypoint[] path = Make.Waypoints();
            // The tiles get no script here, unlike in the online scene.
            Make.Tiles(db.TransfImg);
            // The order p1 to p4 matches players 0 to 3, the values of MoveController.whonext.
            foreach (WaypointMover mover in new WaypointMover[] { Make.Token<Mover>("p1"), Make.Token<P1Mover>("p2"), Make.Token<P2Mover>("p3"), Make.Token<P3Mover>("p4") })
            {
                mover.wayPoints = path;
                mover.isCircular = true;
                mover.inReverse = false;
            }
            // A lambda, because MoveController.Start puts a new dictionary in this static field; a
            // dictionary captured at build time would go stale.
            Host.owners = () => MyTotalAmount.whohaveproperty;
        }
    }
}
