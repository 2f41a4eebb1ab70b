using System.Collections.Generic;
using UnityEngine;
using MainMaintains;

namespace Evvirio
{
    /// <summary>
    /// Turn control of the solo game, all static: whose turn it is (whonext: 0 the user, 1 to 3 the
    /// computer players), the roll flags "P1".."P4" that DiceRolling reads, and the move count of
    /// the last roll. Its Start sets up a new game and opens the user's first turn; Continue's
    /// SaveAndLoad.Load then overwrites what it set.
    /// </summary>
    public class MoveController : MonoBehaviour
    {
        public static string username = "Business Man";
        public static bool firsttime;
        public static int stop_p1, stop_p2, stop_p3, stop_p4;
        public static int rest_p1, rest_p2, rest_p3, rest_p4;
        public static int whonext = 0;
        /// <summary>Squares of the last roll, face + 1.</summary>
        public static int numbermove = 0;

        void Start()
        {
            // Statics outlive the scene, so each load of the solo scene starts a new game.
            MyTotalAmount.useramount = 12000;
            MyTotalAmount.p1amount = 12000;
            MyTotalAmount.p2amount = 12000;
            MyTotalAmount.p3amount = 12000;
            MyTotalAmount.standingUser = 4;
            MyTotalAmount.livep1 = false;
            MyTotalAmount.livep2 = false;
            MyTotalAmount.livep3 = false;
            MyTotalAmount.livep4 = false;
            MyTotalAmount.whohaveproperty = new Dictionary<string, int>();
            MyTotalAmount.Mortproperty = new Dictionary<string, int>();
            MyTotalAmount.alluseramount_update();
            Buy.Donepanelopened = false;
            username = "Business Man";
            whonext = 0;
            who_active_now();
        }

        /// <summary>
        /// Flags in PlayerPrefs, as the menu keeps its own.
        /// </summary>
        public static void SetBool(string key, bool state)
        {
            MainMenuScense.SetBoolMain(key, state);
        }

        public static bool GetBool(string key)
        {
            return MainMenuScense.GetBoolMain(key);
        }

        /// <summary>
        /// Lets only player whonext roll: "P1" is the user's swipe, "P2".."P4" the computers'.
        /// </summary>
        public static void who_active_now()
        {
            SetBool("P1", whonext == 0);
            SetBool("P2", whonext == 1);
            SetBool("P3", whonext == 2);
            SetBool("P4", whonext == 3);
        }

        public static void disableroll()
        {
            SetBool("P1", false);
            SetBool("P2", false);
            SetBool("P3", false);
            SetBool("P4", false);
        }

        /// <summary>
        /// The die shows face (0 to 5): nobody may roll while the token of whonext walks.
        /// </summary>
        public static void MoveNow(int face)
        {
            numbermove = face + 1;
            disableroll();
            switch (whonext)
            {
                case 0:
                    Mover.move = true;
                    break;
                case 1:
                    P1Mover.move = true;
                    break;
                case 2:
                    P2Mover.move = true;
                    break;
                case 3:
                    P3Mover.move = true;
                    break;
            }
        }

        /// <summary>
        /// Passes the turn to the next player still in (computer k is out once livep(k+1) is set);
        /// a computer rolls by itself.
        /// </summary>
        public static void MoveEnded()
        {
            whonext++;
            if (whonext == 1 && MyTotalAmount.livep2)
            {
                whonext++;
            }
            if (whonext == 2 && MyTotalAmount.livep3)
            {
                whonext++;
            }
            if (whonext == 3 && MyTotalAmount.livep4)
            {
                whonext++;
            }
            if (whonext > 3)
            {
                whonext = 0;
            }
            who_active_now();
            if (whonext != 0)
            {
                DiceRolling.rollstart = true;
            }
        }
    }
}
