using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evvirio
{
    /// <summary>
    /// The money of the solo game: the user's and the three computer players' balances, who is
    /// out (livep2..livep4 for players 1 to 3), who owns each tile (tile name to player) and the
    /// tiles sold off (Mortproperty). MoveController's Start sets a new game.
    /// </summary>
    public class MyTotalAmount
    {
        public static int useramount = 12000;
        public static int p1amount = 12000;
        public static int p2amount = 12000;
        public static int p3amount = 12000;
        public static int standingUser = 4;
        public static bool livep1, livep2, livep3, livep4;
        public static Dictionary<string, int> whohaveproperty = new Dictionary<string, int>();
        public static Dictionary<string, int> Mortproperty = new Dictionary<string, int>();

        /// <summary>
        /// Shows the four balances on the board.
        /// </summary>
        public static void alluseramount_update()
        {
            GameObject.Find("UserAmount").GetComponent<Text>().text = "$" + useramount;
            GameObject.Find("P1Amount").GetComponent<Text>().text = "$" + p1amount;
            GameObject.Find("P2Amount").GetComponent<Text>().text = "$" + p2amount;
            GameObject.Find("P3Amount").GetComponent<Text>().text = "$" + p3amount;
        }
    }
}
