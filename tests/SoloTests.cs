/*
 * Plays the solo game through the host with Run commands, and checks the show output, scene
 * objects and the game's statics. Open and Start enter the menu and begin a game. Saved builds a
 * set-up: it starts a game, runs a callback that writes statics directly, quits, restarts and taps
 * Continue, so the test goes on from that state. PutOn and Own write token positions and owners in
 * the form a saved game keeps them. Each test then swipes, waits and taps, and reads balances,
 * owners, panels, sprites and tints to see what the game did.
 */
using System;
using System.Linq;
using Evvirio;
using GameHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// The solo game's jobs (scene 3), played through the host. Set-ups that need many turns are
    /// put in place as a saved game: play starts, the test sets the state, quitting saves it and
    /// the next run continues it. With the fixed seed the user's first roll, in a new game or after
    /// Continue, is 2.
    /// </summary>
    public class SoloTests : GameTest
    {
        /// <summary>
        /// Looked up again on every call, so it finds the component in whichever scene is loaded
        /// now, including after Restart.
        /// </summary>
        static XMLDatabase Db { get { return GameObject.Find("Main Camera").GetComponent<XMLDatabase>(); } }
        /// <summary>
        /// These helpers read the sprite name or colour from the named object's renderer or UI
        /// image; each throws if the object or component isn't there.
        /// </summary>
        static string SpriteOf(string name) { return GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name; }
        static string ImageOf(string name) { return GameObject.Find(name).GetComponent<Image>().sprite.name; }
        static Color32 TintOf(string name) { return GameObject.Find(name).GetComponent<SpriteRenderer>().color; }

        static void Open()
        {
            Run("tap PlaySolo");
        }

        static void Start()
        {
            Open();
            Run("tap Start");
        }

        /// <summary>
        /// The order matters: setup runs after Start, so the scene's objects and statics exist, and
        /// before quit, so the save holds its changes. Restart then clears the scene, and Continue
        /// loads the save.
        /// </summary>
        void Saved(Action setup)
        {
            Start();
            setup();
            Run("quit");
            Restart();
            Open();
            Run("tap Continue");
        }

        /// <summary>Puts a token on a square, past its first move, as a saved game keeps it.</summary>
        static void PutOn(int player, int square)
        {
            Vector3 at = Host.waypoints[square].transform.position;
            float[] p = { at.x, at.y, at.z };
            GameObject token = Host.tokens[player];
            // currentIndexLast is one past the square and wraps at 36, so square 35 gives 0 and
            // square 34 gives 35.
            token.GetComponent<WaypointMover>().currentIndexLast = (square + 1) % 36;
            // Each seat has its own mover type with its own position array and static first-move
            // flag. A player outside 0 to 3 only gets currentIndexLast.
            if (player == 0) { token.GetComponent<Mover>().current_p = p; Mover.firstmove = true; }
            if (player == 1) { token.GetComponent<P1Mover>().p1_current_p = p; P1Mover.p1firstmove = true; }
            if (player == 2) { token.GetComponent<P2Mover>().p2_current_p = p; P2Mover.p2firstmove = true; }
            if (player == 3) { token.GetComponent<P3Mover>().p3_current_p = p; P3Mover.p3firstmove = true; }
        }

        /// <summary>Squares 1 to 6: a first move from the start square lands on one of them.</summary>
        static readonly string[] FirstSquares = { "Lisbon", "Porto", "Madrid", "Seville", "Paris", "Lyon" };

        static void Own(int player, params string[] tiles)
        {
            // Writing the owner replaces whoever held the tile before.
            foreach (string tile in tiles) MyTotalAmount.whohaveproperty[tile] = player;
        }

        [Fact]
        public void MenuPanelShowsTotalsSetsRulesNameAndStarts()
        {
            Open();
            string menu = Run("show");
            Assert.Contains("panels: SoloMenu", menu);
            Assert.Contains("TotalMatches: 0", menu);
            Assert.Contains("TotalAmount: $0", menu);
            Assert.True(MoveController.GetBool("firsttime"));

            // Picking an avatar changes the images and sprites of the user and the other seats
            // together, as the next asserts show.
            Run("tap Avatar2");
            Assert.Equal("avatar1", ImageOf("UserImg"));
            Assert.Equal("avatar4", ImageOf("p3Img"));
            Assert.Equal("avatar2", SpriteOf("p2"));
            Assert.Equal(221, ((Color32)GameObject.Find("Avatar2").GetComponent<Image>().color).g);

            Run("tap House3");
            Assert.Equal("house2", ImageOf("ks_h_img"));
            Assert.Equal("house0", ImageOf("p2house"));
            // House3 reorders the seat ids to 2, 1, 0, 3, and the picked set's colour shows on the
            // effects.
            Assert.Equal(new[] { 2, 1, 0, 3 }, new[] { MainController.p1id, MainController.p2id, MainController.p3id, MainController.p4id });
            Assert.Equal(255, ((Color32)GameObject.Find("playereffect2").GetComponent<ParticleSystem>().startColor).g);

            Run("tap Rules");
            Assert.Contains("RulesPanel", Run("show"));
            Run("tap CloseRules");
            Assert.DoesNotContain("RulesPanel", Run("show"));

            Run("type Name Bob");
            Assert.Contains("UserName: Bob", Run("show"));
            Run("type Name");
            Assert.Contains("UserName: Business Man", Run("show"));

            Run("tap Start");
            Assert.DoesNotContain("SoloMenu", Run("show"));
            Assert.Equal("avatar1", Db.avatarImg[0].name);
            Assert.Equal("house2", Db.house_ID[0].name);

            // The next launch picks no house set: the default one, with its ids and colours.
            Restart();
            // After a restart with no house set picked, the ids go back to 0, 1, 2, 3.
            Start();
            Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { MainController.p1id, MainController.p2id, MainController.p3id, MainController.p4id });
            Assert.Equal(13, ((Color32)GameObject.Find("playereffect0").GetComponent<ParticleSystem>().startColor).r);
        }

        [Fact]
        public void SwipeOnTheDieRollsAndTheUsersTokenWalks()
        {
            Start();
            // No set picked: the default sets.
            Assert.Equal(new[] { "avatar0", "avatar6", "avatar4", "avatar2" }, Db.avatarImg.Select(s => s.name));
            Assert.Equal("house3", Db.house_ID[3].name);
            Run("show");

            // A drag of one unit from (0,0) to (1,0) plays nothing, so it is not taken as a roll.
            Input.touches = new[] { new Touch { position = new Vector2(0, 0), phase = TouchPhase.Began } };
            Run("wait 0.02");
            Input.touches = new[] { new Touch { position = new Vector2(1, 0), phase = TouchPhase.Ended } };
            Run("wait 3");
            Assert.EndsWith("played: ", Run("show"));

            Run("swipe");
            Run("wait 1");
            string rolling = Run("show");
            Assert.Contains("played: sound collider", rolling);
            Assert.Contains("p1 on 0", rolling);
            Run("wait 1.1");
            // numbermove holds the squares to walk, and the die sprite is named "face" plus that
            // count.
            int squares = MoveController.numbermove;
            Assert.Equal("face" + squares, SpriteOf("Dice"));
            Assert.Contains("p1 moving", Run("show"));
            // A swipe while the token is still walking starts no new roll: no collider sound is
            // heard by the time it lands.
            Run("swipe");
            Run("wait 6");
            string landed = Run("show");
            Assert.DoesNotContain("sound collider", landed);
            Assert.Contains("p1 on " + squares, landed);

            Run("tap Auction");
            Run("wait 1");
            Run("tap Done");
            Run("wait 1");
            // After Done the P2 flag is set, and the user's swipe then plays no sound, because it
            // isn't the user's turn.
            Assert.True(MoveController.GetBool("P2"));
            Run("show");
            Run("swipe");
            Run("wait 0.1");
            Assert.DoesNotContain("sound collider", Run("show"));
        }

        [Fact]
        public void BuyingTakesThePriceAndPutsTheUsersHouseOnTheTile()
        {
            Start();
            Run("swipe");
            Run("wait 6");
            string card = Run("show");
            Assert.Contains("panels: PropertyCard", card);
            Assert.Contains("CardName: Porto", card);
            Assert.Contains("CardPrice: $700", card);
            Assert.Contains("buttons: Buy, Auction", card);

            Run("tap Buy");
            string bought = Run("show");
            // The first arrival on the start square paid nothing.
            Assert.Contains("UserAmount: $11300", bought);
            Assert.Contains("owners: Porto=0", bought);
            Assert.Contains("panels: Donepanel", bought);
            Assert.Contains("effect playereffect0, sound soundManage", bought);
            Assert.Equal("house0", SpriteOf("Porto"));

            Run("tap Done");
            Run("wait 0.6");
            // Within 0.6 s of Done, the turn has passed to computer 1.
            Assert.Equal(1, MoveController.whonext);
            Assert.DoesNotContain("Donepanel", Run("show"));
        }

        [Fact]
        public void DoneWithABalanceBelowZeroKeepsTheTurn()
        {
            // Donepanelopened makes Continue reopen the Done panel; with -100, Done keeps the turn
            // at player 0 even after 3 s.
            Saved(() => { MyTotalAmount.useramount = -100; Buy.Donepanelopened = true; });
            Assert.Contains("panels: Donepanel, Declare", Run("show"));
            Run("tap Done");
            Run("wait 3");
            Assert.Contains("panels: Donepanel, Declare", Run("show"));
            Assert.Equal(0, MoveController.whonext);
        }

        [Fact]
        public void AuctionGivesTheTileToTheRichestComputerStillIn()
        {
            // livep4 set means player 3 is not still in, despite its 20000, so Porto goes to
            // player 2 at 700: 13000 → 12300.
            Saved(() => { MyTotalAmount.p2amount = 13000; MyTotalAmount.p3amount = 20000; MyTotalAmount.livep4 = true; });
            Run("swipe");
            Run("wait 5");
            Assert.Contains("CardName: Porto", Run("show"));
            Run("tap Auction");
            Run("wait 1");
            string sold = Run("show");
            Assert.Contains("owners: Porto=2", sold);
            Assert.Contains("P2Amount: $12300", sold);
            Assert.Contains("panels: Donepanel", sold);
            Assert.Equal("house2", SpriteOf("Porto"));
        }

        [Fact]
        public void WhenNobodyCanPayTheCardHidesAndTurnsGoOn()
        {
            // Each computer's 100 is below any tile's price, so no tile is sold.
            Saved(() => { MyTotalAmount.p1amount = MyTotalAmount.p2amount = MyTotalAmount.p3amount = 100; });
            Run("swipe");
            Run("wait 5");
            Run("tap Auction");
            Assert.Contains("panels: Donepanel", Run("show"));
            Run("tap Done");
            // Each computer lands on an unowned tile it cannot pay, and nobody else can.
            Run("wait 25");
            string back = Run("show");
            Assert.Contains("owners: \n", back);
            // Failing this check would mean no token moved while the 25 s ran.
            Assert.DoesNotContain("tokens: p1 on 2, p2 on 0, p3 on 0, p4 on 0", back);
            Assert.Equal(0, MoveController.whonext);
            Assert.True(MoveController.GetBool("P1"));
        }

        [Fact]
        public void ComputersRollWalkAndBuyThenTheTurnComesBack()
        {
            Start();
            Run("swipe");
            Run("wait 6");
            Run("tap Buy");
            Run("tap Done");
            Run("wait 25");
            string round = Run("show");
            Assert.Contains("owners: Porto=0, Lisbon=1, Paris=2", round);
            Assert.True(MoveController.GetBool("P1"));
            Assert.Equal(0, MoveController.whonext);
        }

        [Fact]
        public void AComputerShortOfMoneyLeavesTheTileToTheRichestOther()
        {
            // whonext 1 lets computer 1 play first after Continue; its 100 can't pay, so the tile
            // goes to player 3 and computer 1 keeps its 100.
            Saved(() => { MyTotalAmount.p1amount = 100; MyTotalAmount.p3amount = 13000; MoveController.whonext = 1; });
            Run("wait 8");
            string sold = Run("show");
            Assert.Contains("=3", sold);
            Assert.Contains("P1Amount: $100", sold);
            Assert.Equal(2, MoveController.whonext);
        }

        [Fact]
        public void RentGoesToTheOwnerAndNothingIsPaidOnOnesOwnTile()
        {
            // The user owns squares 1 to 6, so the first roll lands on an own tile and costs
            // nothing. The computer that moves next then lands on one of them and pays rent to the
            // user.
            Saved(() => Own(0, FirstSquares));
            Run("swipe");
            Run("wait 5");
            Assert.Contains("panels: Donepanel", Run("show"));
            Assert.Equal(12000, MyTotalAmount.useramount);
            Run("tap Done");
            Run("wait 4");
            string rent = Run("show");
            Assert.Contains("panels: RentCard", rent);
            Assert.Contains(": rent $", rent);
            int paid = 12000 - MyTotalAmount.p1amount;
            Assert.True(paid > 0);
            Assert.Equal(12000 + paid, MyTotalAmount.useramount);
        }

        [Fact]
        public void NoRentOnASoldOffTile()
        {
            Saved(() =>
            {
                Own(2, FirstSquares);
                // With the tiles also listed in Mortproperty, landing on them takes no rent from
                // either side.
                foreach (string tile in FirstSquares) MyTotalAmount.Mortproperty[tile] = 2;
            });
            Run("swipe");
            Run("wait 5");
            string landed = Run("show");
            Assert.Contains("panels: Donepanel", landed);
            Assert.Contains("UserAmount: $12000", landed);
            Assert.Contains("P2Amount: $12000", landed);
        }

        [Fact]
        public void AFineSquareShowsItsCardAndTakesTheFine()
        {
            // From square 5, a roll of 2 reaches square 7, the fine square: 12000 - 500 = 11500.
            Saved(() => PutOn(0, 5));
            Run("swipe");
            Run("wait 4");
            string fine = Run("show");
            Assert.Contains("FineName: IncomeTax", fine);
            Assert.Contains("UserAmount: $11500", fine);
            Run("wait 1");
            Assert.Contains("panels: Donepanel", Run("show"));
        }

        [Fact]
        public void PassingStartPaysAndStoppingOnItGivesAnotherRoll()
        {
            // From square 34, a roll of 2 reaches square 0. Stopping there pays 1000 (12000 →
            // 13000) and sets P1 again for another roll; the next roll lands on a card and adds
            // nothing.
            Saved(() => PutOn(0, 34));
            Run("swipe");
            Run("wait 5");
            string again = Run("show");
            Assert.Contains("p1 on 0", again);
            Assert.Contains("UserAmount: $13000", again);
            Assert.True(MoveController.GetBool("P1"));
            Run("swipe");
            Run("wait 8");
            string next = Run("show");
            Assert.Contains("CardName", next);
            Assert.Contains("UserAmount: $13000", next);
        }
            [Fact]
        public void AComputerBelowZeroSellsTilesAndIsOutWhenStillBelow()
        {
            Saved(() =>
            {
                // Player 1 starts at -3000, and its first roll must land on one of the user's
                // tiles, so it pays rent first.
                Own(0, FirstSquares);
                MyTotalAmount.p1amount = -3000;
                Own(1, "Bangkok");
                MyTotalAmount.p2amount = 0;
                Own(2, "Tokyo", "Seoul");
                MoveController.whonext = 1;
            });
            Run("wait 6.5");
            // Player 1 paid rent, sold Bangkok (1750) and is still below zero: out.
            Assert.True(MyTotalAmount.livep2);
            Assert.DoesNotContain("Bangkok", Run("show"));
            // The sold tile goes back to the unowned sprite with full tint, and p1Img_c turns
            // opaque.
            Assert.Equal("unowned", SpriteOf("Bangkok"));
            Assert.Equal(255, TintOf("Bangkok").g);
            Assert.Equal(1f, GameObject.Find("p1Img_c").GetComponent<Image>().color.a);

            Run("wait 8");
            // Player 2 sold Tokyo only, which brought it back above zero.
            Assert.Equal(2, MyTotalAmount.Mortproperty["Tokyo"]);
            Assert.False(MyTotalAmount.Mortproperty.ContainsKey("Seoul"));
            Assert.Equal(120, TintOf("Tokyo").g);
            Assert.InRange(MyTotalAmount.p2amount, 0, 2000);
            Assert.False(MyTotalAmount.livep3);

            Run("wait 7");
            Run("swipe");
            Run("wait 5");
            Run("tap Done");
            Run("wait 1");
            // After the user's turn, the turn skips player 1, who is out, and goes to player 2.
            Assert.Equal(2, MoveController.whonext);
            Assert.Contains("p2 on 5,", Run("show"));
        }

        [Fact]
        public void TheUserWinsWhenAllComputersAreOutAndContinueShowsTheWin()
        {
            Saved(() =>
            {
                Own(0, FirstSquares);
                // Players 1 and 2 are already out. Player 3 starts its turn at -5000 and drops
                // out, which leaves the user as the only player still in.
                MyTotalAmount.livep2 = MyTotalAmount.livep3 = true;
                MyTotalAmount.p3amount = -5000;
                MoveController.whonext = 3;
            });
            Run("wait 9");
            string won = Run("show");
            Assert.Contains("panels: WinPanel", won);
            Assert.Contains("WinTitle: You Won", won);
            Assert.Contains("WinAmount: $" + MyTotalAmount.useramount, won);
            Assert.Contains("interstitial requested", won);
            Assert.Equal(1, MainController.Totalwin);
            Assert.Equal(1, MainController.Totalmat);
            Assert.Equal(MyTotalAmount.useramount, MainController.TotalAmount);
            // TotalHome counts the six tiles the user owns.
            Assert.Equal(6, MainController.TotalHome);

            Run("quit");
            Restart();
            Open();
            Run("tap Continue");
            Assert.Contains("WinTitle: You Won", Run("show"));
        }

        [Fact]
        public void GivingUpNamesTheRichestComputerAndRestartStartsFresh()
        {
            Saved(() =>
            {
                MyTotalAmount.useramount = -100;
                MyTotalAmount.p1amount = 5000;
                MyTotalAmount.p2amount = 9000;
                MyTotalAmount.p3amount = 20000;
                MyTotalAmount.livep4 = true;
                Own(1, "Tokyo");
                Buy.Donepanelopened = true;
            });
            // At -100 the user gives up; since player 3 is out, the richest computer still in is
            // player 2 with 9000.
            Run("tap GiveUp");
            string lost = Run("show");
            Assert.Contains("WinTitle: Player 2 Won", lost);
            Assert.Contains("WinAmount: $9000", lost);
            Assert.Equal(1, MainController.Totalloss);
            Assert.Equal(1, MainController.Totalmat);

            // Restart loads level 1. A new game then starts with the default balances, no owners
            // and livep4 cleared.
            Run("tap Restart");
            Assert.Equal(1, Engine.loadedLevel);
            Start();
            string fresh = Run("show");
            Assert.Contains("panels: \n", fresh);
            Assert.Contains("UserAmount: $12000", fresh);
            Assert.Contains("P3Amount: $12000", fresh);
            Assert.Contains("owners: \n", fresh);
            Assert.False(MyTotalAmount.livep4);
        }

        [Fact]
        public void QuittingSavesAndContinueRestoresTheGame()
        {
            Open();
            Run("tap Avatar3");
            Run("tap House2");
            Run("type Name Ann");
            Run("tap Start");
            Run("swipe");
            Run("wait 5");
            Run("tap Buy");
            // As later turns would leave them: a sold-off tile and a player out.
            Own(1, "Tokyo");
            MyTotalAmount.Mortproperty["Tokyo"] = 1;
            MyTotalAmount.livep4 = true;
            GameObject.Find("Tokyo").GetComponent<SpriteRenderer>().color = new Color32(141, 120, 120, 255);
            GameObject.Find("p3Img_c").GetComponent<Image>().color = Color.white;
            string before = Run("show");
            Run("quit");

            Restart();
            Open();
            Run("tap Continue");
            string after = Run("show");
            string[] kept = { "panels", "  ", "buttons", "images", "tokens", "owners" };
            // Keeps only lines that begin with these prefixes; "  " keeps the indented card
            // fields. The board is then compared before the quit and after Continue.
            Func<string, string> board = shown => string.Join("\n", shown.Split('\n').Where(l => kept.Any(l.StartsWith)));
            Assert.Equal(board(before), board(after));
            Assert.Contains("UserName: Ann", after);
            Assert.Contains("panels: Donepanel", after);
            Assert.Equal("avatar2", SpriteOf("p1"));
            Assert.Equal("house1", SpriteOf("Porto"));
            // After Continue the Done panel is open and P1 is not set, so no new roll waits until
            // Done passes the turn.
            Assert.False(MoveController.GetBool("P1"));

            Run("tap Done");
            Run("wait 1");
            Assert.True(MoveController.GetBool("P2"));
        }

        [Fact]
        public void ContinueWithoutASaveLeavesTheMenuUsable()
        {
            Open();
            // With no save, Continue stays on the menu, and Start still begins a game that
            // responds to a swipe.
            Run("tap Continue");
            Assert.Contains("panels: SoloMenu", Run("show"));
            Run("tap Start");
            Run("swipe");
            Assert.Contains("sound collider", Run("show"));
        }

        [Fact]
        public void PauseFreezesRollsWaitsAndTheTurnChange()
        {
            Saved(() => Buy.Donepanelopened = true);
            Run("tap Done");
            // While paused, the icon shows pauseicon0 and the turn change after Done waits:
            // whonext stays 0 for 3 s and becomes 1 within 1 s of unpausing.
            Run("tap Pause");
            Assert.Equal("pauseicon0", ImageOf("PauseIcon"));
            Run("wait 3");
            Assert.Equal(0, MoveController.whonext);
            Run("tap Pause");
            Assert.Equal("pauseicon1", ImageOf("PauseIcon"));
            Run("wait 1");
            Assert.Equal(1, MoveController.whonext);

            // A pause during computer 1's turn keeps its token on square 0 for 5 s.
            Run("tap Pause");
            Run("wait 5");
            Assert.Contains("p2 on 0", Run("show"));
            Run("tap Pause");
            Run("wait 2.2");
            // A pause in the middle of the walk freezes the token's position for 2 s; after
            // unpausing, the walk goes on.
            Run("tap Pause");
            Vector3 walking = Host.tokens[1].transform.position;
            Run("wait 2");
            Assert.Equal(walking, Host.tokens[1].transform.position);
            Run("tap Pause");
            Run("wait 3");
            Assert.DoesNotContain("p2 on 0", Run("show"));
        }

        [Fact]
        public void TheSoundSliderTurnsSoundsOffAndOn()
        {
            Start();
            // At volume 0 no sound lines appear in the show output; back at 1, the next turn's
            // roll plays the collider sound.
            Run("slide Sound 0");
            Run("swipe");
            Run("wait 5");
            Run("tap Buy");
            Assert.DoesNotContain("sound", Run("show"));
            Run("slide Sound 1");
            Run("tap Done");
            Run("wait 1");
            Assert.Contains("sound collider", Run("show"));
        }
    }
}
