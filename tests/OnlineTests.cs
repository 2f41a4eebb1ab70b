/*
 * Plays the online game through the host as one seat of a two-player room, while the test plays
 * the other seat itself over a loopback UDP socket. Join sets the room's environment variables,
 * binds the test's socket on the other seat's port and taps PlayOnline. Send writes raw packets to
 * this client's port and then lets frames run, and Received drains every packet this client has
 * sent back. Packets start with one of the kind bytes below, and Packet and Amount write and read
 * an amount stored one decimal digit per byte from index 9 on. Each test joins first, and Dispose
 * leaves the room and closes the socket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// The online game's jobs: this process is one client through the host, and the test plays the
    /// other seat over the room's UDP transport, sending and reading the packets itself.
    /// </summary>
    public class OnlineTests : GameTest
    {
        /// <summary>
        /// Kind bytes, always at index 0 of a packet; the tests send them and compare them against
        /// what this client sends.
        /// </summary>
        const byte ROLL = 1, AUCTIONSTART = 2, BID = 3, BUY = 4, AUCTIONWON = 5, TRADE = 6, NEXTTURN = 7;
        /// <summary>
        /// Shared by every instance, so each new test object takes the next block of ten ports: the
        /// first gets 48210, the next 48220, and the sockets of different tests don't share a port.
        /// </summary>
        static int nextPort = 48200;
        readonly int port = (nextPort += 10);
        /// <summary>
        /// Seat of this client, 0 or 1; the test plays seat 1 - mySeat.
        /// </summary>
        int mySeat;
        /// <summary>
        /// The test's own socket, created once per test in Join and closed in Dispose.
        /// </summary>
        Socket peer;

        /// <summary>Seats this client at seat (two players, Ann and Ben) and the test at the other.</summary>
        void Join(int seat)
        {
            mySeat = seat;
            // The room settings are set before PlayOnline is tapped further down, so they are
            // already in place when that tap runs.
            Environment.SetEnvironmentVariable("ROOM_PLAYERS", "2");
            Environment.SetEnvironmentVariable("ROOM_SEAT", seat.ToString());
            Environment.SetEnvironmentVariable("ROOM_PORT", port.ToString());
            Environment.SetEnvironmentVariable("ROOM_NAMES", "Ann,Ben");
            // A second Join in the same test, as after Restart, reuses the socket that is already
            // bound, because a new socket could not bind the same port again.
            if (peer == null)
            {
                peer = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // The test takes the other seat's port, port + 1 - seat: for port 48210 and seat 1
                // it binds 48210, and Send writes to 48211, which is port + mySeat.
                peer.Bind(new IPEndPoint(IPAddress.Loopback, port + 1 - seat));
            }
            Run("tap PlayOnline");
            // Turns sound on, so that played sounds such as "sound collider" appear in the show
            // output that later asserts read.
            Run("slide Sound 1");
        }

        /// <summary>The test's client sends a packet, and this client runs a few frames.</summary>
        void Send(params byte[] data)
        {
            peer.SendTo(data, new IPEndPoint(IPAddress.Loopback, port + mySeat));
            // The short real-time sleep gives the datagram time to arrive before the host runs its
            // frames.
            System.Threading.Thread.Sleep(10);
            Run("wait 0.1");
        }

        /// <summary>
        /// Reads datagrams until 20 ms pass with nothing to read (Poll takes microseconds), and
        /// returns them in arrival order, each cut to its received length. It returns an empty list
        /// when nothing came. Calling it also throws away packets the caller doesn't check, which
        /// is why some tests call it and ignore the result.
        /// </summary>
        List<byte[]> Received()
        {
            List<byte[]> got = new List<byte[]>();
            byte[] buffer = new byte[1024];
            while (peer.Poll(20000, SelectMode.SelectRead))
            {
                int n = peer.Receive(buffer);
                // The buffer is reused for every read, so each packet is copied out with Take(n)
                // before the next Receive overwrites it.
                got.Add(buffer.Take(n).ToArray());
            }
            return got;
        }

        /// <summary>Seeds the die so this client's next swipe rolls face (0..5, moving face + 1).</summary>
        static void Seed(int face)
        {
            // Tries seeds 0, 1, 2 and so on until System.Random's first Next(0, 6) gives the
            // wanted face, and then seeds Unity's Random with that seed.
            int seed = 0;
            while (new System.Random(seed).Next(0, 6) != face) seed++;
            UnityEngine.Random.InitState(seed);
        }

        /// <summary>This client swipes and its token walks; returns the roll packet sent.</summary>
        byte[] Roll()
        {
            Run("swipe");
            Run("wait 8");
            // Single throws unless exactly one ROLL packet was sent; packets of any other kind are
            // dropped.
            return Received().Single(p => p[0] == ROLL);
        }

        /// <summary>The test's client rolls face, and this client moves its token.</summary>
        void PeerRolls(int face)
        {
            // Bytes are kind, the test's seat and the face; a face of 2 moves the token three
            // squares, as the second test shows.
            Send(ROLL, (byte)(1 - mySeat), (byte)face);
            Run("wait 8");
        }

        /// <summary>[0] kind, [1..4], [5..8], then the amount one decimal digit a byte.</summary>
        static byte[] Packet(byte kind, int b1, int b2, int b3, int b4, int[] live, int amount)
        {
            // For example, Packet(BUY, 0, 5, 0, 0, {0,0,0,0}, 1000) gives {4,0,5,0,0, 0,0,0,0,
            // 1,0,0,0}. The amount starts at index 9 only when live has four entries.
            return new byte[] { kind, (byte)b1, (byte)b2, (byte)b3, (byte)b4 }
                .Concat(live.Select(l => (byte)l))
                .Concat(amount.ToString().Select(c => (byte)(c - '0'))).ToArray();
        }

        /// <summary>
        /// Joins the bytes from index 9 on as decimal digits and parses them, so {1,0,0,0} gives
        /// "1000" and 1000. This holds only while each byte is 0 to 9.
        /// </summary>
        static int Amount(byte[] p) { return int.Parse(string.Concat(p.Skip(9).Select(b => b.ToString()))); }

        public override void Dispose()
        {
            // The room is left before the socket is closed and the base cleanup runs.
            Room.Leave();
            peer?.Close();
            base.Dispose();
        }

        [Fact]
        public void JoiningGivesSeatsNamesFirstTurnAndANewGame()
        {
            // What a game before left behind in the statics.
            TotalAmountProperty.p0amount = 3;
            // Leftovers from an earlier game are planted first, so the asserts below show that
            // joining resets owners, balances and the turn.
            TotalAmountProperty.whohaveproperty["Rome"] = 1;
            RecevingProcess.whohaveturnID = 1;

            Join(1);
            // Seat 1 makes this client Ben, because the names in ROOM_NAMES are taken in seat
            // order.
            Assert.Equal(1, StartGame.playerid);
            Assert.Equal(new Dictionary<int, string> { { 0, "Ann" }, { 1, "Ben" } }, StartGame.ParticipantAll);
            Assert.Equal(new[] { "Ann", "Ben" }, GameObject.Find("Canvas").GetComponent<StartGame>().playersnames.Take(2));
            string shown = Run("show");
            Assert.Contains("conmsg: You are Ben (seat 1), 2 players", shown);
            Assert.Contains("turntxt: Turn: Ann\n", shown);
            Assert.Contains("Ann: $12000", shown);
            Assert.Contains("Ben: $12000", shown);
            Assert.Contains("owners: \n", shown);
            // Seat 0 (Ann) moves first, so a client at seat 1 starts without the turn.
            Assert.False(RecevingProcess.myturnIthing);
        }

        [Fact]
        public void OnlyTheTurnsClientRollsAndBothMoveTheSameToken()
        {
            Join(1);
            // A swipe out of turn sends no packet and moves no token.
            Run("swipe");
            Run("wait 3");
            Assert.Empty(Received());
            Assert.Contains("tokens: p1 on 0, p2 on 0,", Run("show"));

            // Face 2 shows die face3, moves seat 0's token (p1) three squares, and leaves the raw
            // face 2 in dicevalue.
            PeerRolls(2);
            string shown = Run("show");
            Assert.Contains("die: face3", shown);
            Assert.Equal(2, XMLNetDB.dicevalue);
            Assert.Contains("tokens: p1 on 3, p2 on 0,", shown);
            Assert.Contains("sound collider", shown);
        }

        [Fact]
        public void LanderBuysAnUnownedPropertyOnBothClients()
        {
            Join(0);
            byte[] roll = Roll();
            Assert.Equal(0, roll[1]);
            // Index 1 is the roller's seat and index 2 the face; from square 0 the token lands on
            // face + 1, so face 2 lands on square 3.
            int square = roll[2] + 1;
            string shown = Run("show");
            Assert.Contains("die: face" + square, shown);
            Assert.Contains("tokens: p1 on " + square + ",", shown);
            Assert.Contains("panels: Card\n", shown);
            Assert.Contains("buttons: Buy, Auction\n", shown);

            // "  CardName: " is twelve characters long, so Substring(12) leaves only the tile's
            // name.
            string land = shown.Split('\n').Single(l => l.StartsWith("  CardName: ")).Substring(12);
            // Price by square index: square 3 costs 800, so Ann ends the purchase with $11200.
            int price = new[] { 0, 600, 700, 800, 900, 1000, 1100 }[square];
            Run("tap Buy");
            byte[] buy = Received().Single();
            // The BUY packet carries seat 0, the square and two zero bytes, followed by the price
            // as its amount.
            Assert.Equal(new byte[] { BUY, 0, (byte)square, 0, 0 }, buy.Take(5));
            Assert.Equal(price, Amount(buy));
            shown = Run("show");
            Assert.Contains("owners: " + land + "=0", shown);
            Assert.Contains("Ann: $" + (12000 - price), shown);
            Assert.Contains("panels: Donepanel\n", shown);
            Assert.Contains("effect buyeffect0", shown);
        }

        [Fact]
        public void OthersLandingShowsTheCardAndTheirBuyReachesThisClient()
        {
            Join(1);
            // Face 4 lands the other seat on square 5, Paris at $1000. The card is shown here
            // without buttons, because the land isn't this client's.
            PeerRolls(4);
            string shown = Run("show");
            Assert.Contains("CardName: Paris", shown);
            Assert.Contains("CardPrice: $1000", shown);
            Assert.Contains("buttons: \n", shown);

            // The other seat's BUY for square 5 at 1000 is settled on this client: the card
            // closes, Paris goes to seat 0, and Ann drops to $11000.
            Send(Packet(BUY, 0, 5, 0, 0, new[] { 0, 0, 0, 0 }, 1000));
            shown = Run("show");
            Assert.Contains("panels: \n", shown);
            Assert.Contains("owners: Paris=0", shown);
            Assert.Contains("Ann: $11000", shown);
            Assert.Contains("Ben: $12000", shown);
        }

        [Fact]
        public void RentGoesToTheOwnerAndNothingMovesOnOnesOwnTile()
        {
            Join(1);
            TotalAmountProperty.whohaveproperty["Paris"] = 1;
            TotalAmountProperty.whohaveproperty["Rome"] = 0;
            // Ann lands on Ben's Paris and pays 200 rent: Ann 12000 → 11800 and Ben 12000 → 12200.
            PeerRolls(4);
            string shown = Run("show");
            Assert.Contains("Ann: $11800", shown);
            Assert.Contains("Ben: $12200", shown);
            Assert.Contains("panels: \n", shown);

            // Two squares on from Paris is Rome at square 8, which is Ann's own tile, so no money
            // moves.
            PeerRolls(2);
            shown = Run("show");
            Assert.Contains("tokens: p1 on 8,", shown);
            Assert.Contains("Ann: $11800", shown);
            Assert.Contains("Ben: $12200", shown);
        }

        [Fact]
        public void AFineSquareTakesTheFine()
        {
            Join(1);
            PeerRolls(4);
            // Squares 5 + 2 = 7 is a fine square; Ann pays 500: 12000 → 11500.
            PeerRolls(1);
            string shown = Run("show");
            Assert.Contains("tokens: p1 on 7,", shown);
            Assert.Contains("Ann: $11500", shown);
        }

        [Fact]
        public void PassingStartPaysAndStoppingOnItRollsAgain()
        {
            Join(0);
            // These are the squares Ann stops on during the loop (6, 12, 18, 24, 30); owning them
            // means no buy card opens, so Done can pass the turn.
            foreach (string land in new[] { "Lyon", "Prague", "Bergen", "Sofia", "Bangkok" })
                TotalAmountProperty.whohaveproperty[land] = 0;
            for (int round = 0; round < 5; round++)
            {
                // 6 squares each.
                Seed(5);
                Roll();
                Run("tap Done");
                // Each Done hands the turn to seat 1, and the test's NEXTTURN 0 hands it straight
                // back.
                Assert.Equal(new byte[] { NEXTTURN, 1 }, Received().Single());
                Send(NEXTTURN, 0);
            }
            Run("show");
            Seed(5);
            // The sixth roll of six reaches square 0. Stopping there pays Ann 1000 (12000 → 13000)
            // and opens no panel.
            Roll();
            string shown = Run("show");
            Assert.Contains("tokens: p1 on 0,", shown);
            Assert.Contains("Ann: $13000", shown);
            Assert.Contains("sound soundManage", shown);
            Assert.Contains("panels: \n", shown);

            // A further swipe sends another ROLL right away, so stopping on start gives another
            // roll without any turn change.
            Run("swipe");
            Assert.Equal(ROLL, Received().Single()[0]);
        }

        [Fact]
        public void DonePassesTheTurnUnlessTheBalanceIsBelowZero()
        {
            Join(0);
            // With 100 left, buying any tile (the cheapest costs 600) takes Ann below zero. Done
            // then keeps the panel, offers Declare and sends nothing.
            TotalAmountProperty.p0amount = 100;
            Roll();
            Run("tap Buy");
            Received();
            Run("tap Done");
            string shown = Run("show");
            Assert.Contains("panels: Donepanel\n", shown);
            Assert.Contains("buttons: Done, Declare\n", shown);
            Assert.Empty(Received());

            // With the balance back at 100, Done sends NEXTTURN naming seat 1; from then on swipes
            // send nothing until NEXTTURN 0 returns the turn.
            TotalAmountProperty.p0amount = 100;
            Run("tap Done");
            Assert.Equal(new byte[] { NEXTTURN, 1 }, Received().Single());
            shown = Run("show");
            Assert.Contains("Turn: Ben\n", shown);
            Assert.Contains("panels: \n", shown);
            Run("swipe");
            Assert.Empty(Received());

            Send(NEXTTURN, 0);
            Assert.Contains("Turn: Ann (you)", Run("show"));
            Run("swipe");
            Assert.Equal(ROLL, Received().Single()[0]);
        }

        [Fact]
        public void TokenZeroWaitsForARollWhenTheSceneLoadsAgain()
        {
            Join(1);
            Run("wait 1");
            // After the scene reloads and the same seat joins again, all four tokens stay on
            // square 0 and no panel opens until a roll comes.
            Restart();
            Join(1);
            Run("wait 5");
            string shown = Run("show");
            Assert.Contains("tokens: p1 on 0, p2 on 0, p3 on 0, p4 on 0", shown);
            Assert.Contains("panels: \n", shown);
        }

        [Fact]
        public void OpenerWinsTheAuctionWhenTheOtherFolds()
        {
            Join(0);
            int square = Roll()[2] + 1;
            int price = new[] { 0, 600, 700, 800, 900, 1000, 1100 }[square];
            Run("tap Auction");
            // Opening an auction sends kind, seat 0 and a zero byte. The land's price from the
            // table shows as BidLandPrice.
            Assert.Equal(new byte[] { AUCTIONSTART, 0, 0 }, Received().Single());
            string shown = Run("show");
            Assert.Contains("Bidpanel", shown);
            Assert.Contains("BidLandPrice: " + price, shown);
            Assert.Contains("whoturn: Ann", shown);

            Run("slide BidSlider 300");
            Run("tap Bid");
            byte[] bid = Received().Single();
            Assert.Equal(new byte[] { BID, 1 }, bid.Take(2));
            // These exact bytes at indices 3 to 8 are what this client sends for a 300 bid; the
            // bid then moves the turn to Ben.
            Assert.Equal(new byte[] { 0, 0, 1, 1, 0, 0 }, bid.Skip(3).Take(6));
            Assert.Equal(300, Amount(bid));
            Assert.Contains("whoturn: Ben", Run("show"));

            Send(Packet(BID, 0, 1, 1, 1, new[] { 1, 0, 0, 0 }, 400));
            shown = Run("show");
            Assert.Contains("bidamount1: $400 (dimmed)", shown);
            Assert.Contains("whoturn: Ann", shown);

            Run("slide BidSlider 450");
            Run("tap Bid");
            byte[] won = Received().Single();
            // This bid of 450 is sent as AUCTIONWON instead of BID; Ann pays it, 12000 → 11550,
            // and becomes the owner.
            Assert.Equal(new byte[] { AUCTIONWON, 0, (byte)square }, won.Take(3));
            Assert.Equal(450, Amount(won));
            shown = Run("show");
            Assert.Contains("panels: Donepanel\n", shown);
            Assert.Contains("Ann: $11550", shown);
            Assert.Contains("=0", shown.Split('\n').Single(l => l.StartsWith("owners:")));
        }

        [Fact]
        public void ABidderWhoCannotPayOnlyFoldsAndTheOthersWinReachesThisClient()
        {
            Join(1);
            PeerRolls(2);
            // At 700, Ben is short of Madrid's 800, so both buttons are dimmed while it is Ann's
            // turn, and Bid stays dimmed on Ben's turn.
            TotalAmountProperty.p1amount = 700;
            Send(AUCTIONSTART, 0, 0);
            string shown = Run("show");
            Assert.Contains("panels: Card, Bidpanel\n", shown);
            Assert.Contains("BidLandPrice: 800", shown);
            Assert.Contains("whoturn: Ann", shown);
            Assert.Contains("Bid (dimmed), Fold (dimmed)", shown);

            Send(Packet(BID, 1, 2, 0, 0, new[] { 1, 1, 0, 0 }, 750));
            shown = Run("show");
            Assert.Contains("whoturn: Ben", shown);
            Assert.Contains("bidamount0: $750", shown);
            Assert.Contains("Bid (dimmed), Fold\n", shown);
            // Tapping the dimmed Bid sends nothing; only Fold is sent.
            Run("tap Bid");
            Assert.Empty(Received());

            Run("tap Fold");
            byte[] fold = Received().Single();
            Assert.Equal(new byte[] { BID, 0 }, fold.Take(2));
            Assert.Equal(new byte[] { 1, 1, 1, 0, 0, 0 }, fold.Skip(3).Take(6));

            // Ann's win at 760 for square 3 reaches this client: Madrid goes to seat 0, and Ann
            // has 12000 - 760 = 11240.
            Send(Packet(AUCTIONWON, 0, 3, 0, 0, new[] { 0, 0, 0, 0 }, 760));
            shown = Run("show");
            Assert.Contains("panels: \n", shown);
            Assert.Contains("owners: Madrid=0", shown);
            Assert.Contains("Ann: $11240", shown);

            // Priced out before, this client opens the next auction and may bid in it.
            Send(NEXTTURN, 1);
            // Face 0 moves Ben one square to an unowned tile. Its price is within the 700 Ben has,
            // so Bid sends again even though Ben was priced out of the last auction.
            Seed(0);
            Roll();
            Run("tap Auction");
            Received();
            Run("tap Bid");
            Assert.Equal(BID, Received().Single()[0]);
        }

        [Fact]
        public void TileDetailsAndTradeOnThisClientsTurn()
        {
            Join(0);
            TotalAmountProperty.whohaveproperty["Paris"] = 0;
            TotalAmountProperty.whohaveproperty["Rome"] = 1;
            Run("click Paris");
            string shown = Run("show");
            Assert.Contains("TradeName: Paris", shown);
            Assert.Contains("TradeOwner: Owner: Ann", shown);
            // On a tile this client owns, no Trade button is shown.
            Assert.DoesNotContain("Trade\n", shown);

            Run("click Rome");
            // Rome's price is 1300, and Mort_value holds half of it, 650.
            Assert.Equal(650, GetPropertyDetails.Mort_value);
            shown = Run("show");
            Assert.Contains("TradePrice: $1300", shown);
            Assert.Contains("TradeOwner: Owner: Ben", shown);
            Run("tap Trade");
            byte[] trade = Received().Single();
            // The TRADE packet carries seat 0, Rome's square 8 and seat 1, with 1300 as the
            // amount; Ann 12000 → 10700 and Ben 12000 → 13300.
            Assert.Equal(new byte[] { TRADE, 0, 8, 1, 0 }, trade.Take(5));
            Assert.Equal(1300, Amount(trade));
            shown = Run("show");
            Assert.Contains("Rome=0", shown);
            Assert.Contains("Ann: $10700", shown);
            Assert.Contains("Ben: $13300", shown);

            // The other seat's trade for Paris (square 5) at 1000 moves Paris to Ben and the money
            // the other way: Ann 11700, Ben 12300.
            Send(Packet(TRADE, 1, 5, 0, 1, new[] { 0, 0, 0, 0 }, 1000));
            shown = Run("show");
            Assert.Contains("Paris=1", shown);
            Assert.Contains("Ann: $11700", shown);
            Assert.Contains("Ben: $12300", shown);
        }
    }
}
