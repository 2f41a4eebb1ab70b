/*
 * Tracks money and tile ownership for four seats, where seat 0 is the user and seats 1 to 3 are
 * the others. It handles purchases, auction wins, fines and transfers, writing balances and owners
 * into the static fields of MyTotalAmount. After each change a coroutine plays a coin sound, waits
 * briefly, calls a show/hide method on XMLDatabase and ends the turn. The turn ends through
 * MoveController.MoveEnded, or through UserMoveEnd, which opens the user's done panel. When seat
 * 1, 2 or 3 goes negative, PlayerMortage1 to 3 mortgage its tiles, and if that is not enough they
 * mark the seat out and strip its ownership. Start must run before any static method here, because
 * the scene references and the instance used to start coroutines are set there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evvirio
{
    public class Buy : MonoBehaviour
    {
        /// <summary>
        /// Set at the end of Start. The static methods call ins.StartCoroutine, so they fail if
        /// they run before Start has run.
        /// </summary>
        public static Buy ins;
        public static intersial adcall;
        public static XMLDatabase dbfuncall;
        public static MainController maincall;
        /// <summary>
        /// land_amount, placeID and playerID hold a purchase for seat 0 that is waiting to be
        /// applied. buy_amount case 0 stores them and userbuyedsucess applies them.
        /// </summary>
        public static int land_amount;
        public static string placeID;
        public static int playerID;

        /// <summary>
        /// Found by name in Start and hidden there. UserMoveEnd shows it, and UserDone hides it
        /// once the user's balance is not negative.
        /// </summary>
        public static GameObject Donepanel;
        public GameObject winpanel;
        /// <summary>
        /// Shown whenever the user's balance is below zero when the done panel opens or the user
        /// presses done.
        /// </summary>
        public static GameObject Declare;

        public static Image TradeBtn, MortgageBtn, Redeem;

        public GameObject[] effectbuy;
        public Image houseIm, PlayerIm;
        public Text wintitle, winamount;
        /// <summary>
        /// Seat index of the winner: 0 from UserWin, 1 to 3 from Giveup. WonfromLoad uses it to
        /// index avatarImg and house_ID.
        /// </summary>
        public static int winindexnum;

        /// <summary>
        /// Winning balance saved with winindexnum, so WonfromLoad can show the same figure again.
        /// </summary>
        public static int sl_winamount;

        public static AudioManager audiopLy;

        /// <summary>
        /// CCM and CCP are scratch copies used by PlayerMortage1 to 3. A dictionary cannot have
        /// entries removed while a foreach is enumerating it, so the entries to keep are copied
        /// here, the original is cleared, and it is refilled from the copy.
        /// </summary>
        public static Dictionary<string, int> CCM = new Dictionary<string, int>();
        public static Dictionary<string, int> CCP = new Dictionary<string, int>();

        // Use this for initialization
        void Start()
        {
            winpanelOpened = false;
            dbfuncall = GameObject.Find("Main Camera").GetComponent<XMLDatabase>();
            Donepanel = GameObject.Find("Donepanel");
            audiopLy = GameObject.Find("soundManage").GetComponent<AudioManager>();
            adcall = GameObject.Find("adcallhere").GetComponent<intersial>();
            maincall = GameObject.Find("Canvas").GetComponent<MainController>();
            Declare = GameObject.Find("Declare");
            Donepanel.SetActive(false);
            Declare.SetActive(false);
            playerbuyed = false;
            ins = this;
        }

        /// <summary>
        /// Raised after a purchase and cleared by Update on the next frame, so it reads true for
        /// about one frame.
        /// </summary>
        public static bool playerbuyed = false;

        // Update is called once per frame
        void Update()
        {
            if (playerbuyed)
            {
                playerbuyed = false;
            }
        }

        /// <summary>
        /// Applies the purchase that buy_amount stored for seat 0. UserMoveEnd opens the done
        /// panel, then land_amount is taken from useramount and placeID is recorded as owned by
        /// playerID. The tile's sprite becomes house_ID[0], and the balances are refreshed through
        /// alluseramount_update.
        /// </summary>
        public void userbuyedsucess()
        {
            maincall.CallEffect(0);
            UserMoveEnd();
            MyTotalAmount.useramount -= land_amount;
            MyTotalAmount.whohaveproperty.Add(placeID, playerID);
            GameObject.Find(placeID).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[0];
            MyTotalAmount.alluseramount_update();
            playerbuyed = true;

            audiopLy.coin_sound();
        }

        #region player_buy_required

        /// <summary>
        /// Ends the current move through MoveController and raises playerbuyed. No balance or owner
        /// changes.
        /// </summary>
        public static void playerbuyedsucess()
        {
            MoveController.MoveEnded();
            playerbuyed = true;
        }
        /// <summary>
        /// Deducts a fine from seat id. For seats 1 to 3 the matching PlayerMortage call runs
        /// straight after the deduction, so a negative balance is covered by mortgages, or the seat
        /// is put out, before the card is hidden and the turn passes. Seat 0 is not mortgaged here.
        /// Its negative balance shows Declare when UserMoveEnd opens the done panel. An id outside
        /// 0 to 3 changes nothing and starts no coroutine.
        /// </summary>
        public static void finebuy_amount(int id, int amount)
        {
            Debug.Log("palyer Id" + id);
            switch (id)
            {
                case 0:
                    MyTotalAmount.useramount -= amount;
                    MyTotalAmount.alluseramount_update();
                    ins.StartCoroutine(show_card_1sec_U());
                    break;
                case 1:
                    MyTotalAmount.p1amount -= amount;
                    MyTotalAmount.alluseramount_update();
                    PlayerMortage1();
                    ins.StartCoroutine(show_card_1sec());
                    break;
                case 2:
                    MyTotalAmount.p2amount -= amount;
                    MyTotalAmount.alluseramount_update();
                    PlayerMortage2();
                    ins.StartCoroutine(show_card_1sec());

                    break;
                case 3:
                    MyTotalAmount.p3amount -= amount;
                    MyTotalAmount.alluseramount_update();
                    PlayerMortage3();
                    ins.StartCoroutine(show_card_1sec());
                    break;
            }

        }
        /// <summary>
        /// For seat 0 the price and tile are only stored, and userbuyedsucess applies them later.
        /// Seats 1 to 3 pay at once, take ownership, get the sprite house_ID[id], play
        /// CallEffect(id), and showcard_1sec ends the turn. For example, buy_amount(2, place, 150)
        /// with p2amount at 400 leaves p2amount at 250. Seat 1 also runs PlayerMortage1 after
        /// paying.
        /// </summary>
        public static void buy_amount(int id, string place_id, int amount)
        {
            Debug.Log("palyer Id" + id);
            switch (id)
            {
                case 0:
                    land_amount = amount;
                    placeID = place_id;
                    playerID = id;
                    break;
                case 1:
                    MyTotalAmount.p1amount -= amount;
                    MyTotalAmount.whohaveproperty.Add(place_id, id);
                    GameObject.Find(place_id).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[id];
                    MyTotalAmount.alluseramount_update();
                    PlayerMortage1();

                    maincall.CallEffect(1);
                    ins.StartCoroutine(showcard_1sec());
                    break;
                case 2:
                    MyTotalAmount.p2amount -= amount;
                    MyTotalAmount.whohaveproperty.Add(place_id, id);
                    GameObject.Find(place_id).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[id];
                    MyTotalAmount.alluseramount_update();
                    maincall.CallEffect(2);
                    ins.StartCoroutine(showcard_1sec());
                    break;
                case 3:
                    MyTotalAmount.p3amount -= amount;
                    MyTotalAmount.whohaveproperty.Add(place_id, id);
                    GameObject.Find(place_id).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[id];
                    MyTotalAmount.alluseramount_update();
                    maincall.CallEffect(3);
                    ins.StartCoroutine(showcard_1sec());
                    break;
            }

        }

        #endregion

        #region Bid_Amount
        /// <summary>
        /// Gives an auctioned tile to the winning bidder, who may be any seat from 0 to 3. The bid
        /// is deducted and the bidder gets ownership and its house sprite. The coroutine that ends
        /// the turn depends on MoveController.whonext, not on who won. If the user wins a bid while
        /// whonext is 2, useramount is charged, but showcard_45sec calls MoveEnded instead of
        /// opening the user's done panel.
        /// </summary>
        public static void Bid_buy_amount(int id, string place_id, int amount)
        {
            Debug.Log("palyer Id Bid" + id);
            switch (id)
            {
                case 0:
                    MyTotalAmount.useramount -= amount;
                    MyTotalAmount.whohaveproperty.Add(place_id, id);
                    GameObject.Find(place_id).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[0];
                    MyTotalAmount.alluseramount_update();
                    if (MoveController.whonext == 0)
                    {
                        ins.StartCoroutine(showcard_45sec_U());
                    }
                    else
                    {
                        ins.StartCoroutine(showcard_45sec());
                    }
                    break;
                case 1:
                    MyTotalAmount.p1amount -= amount;
                    MyTotalAmount.whohaveproperty.Add(place_id, id);
                    GameObject.Find(place_id).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[id];
                    MyTotalAmount.alluseramount_update();
                    if (MoveController.whonext == 0)
                    {
                        ins.StartCoroutine(showcard_45sec_U());
                    }
                    else
                    {
                        ins.StartCoroutine(showcard_45sec());
                    }
                    break;
                case 2:
                    MyTotalAmount.p2amount -= amount;
                    MyTotalAmount.whohaveproperty.Add(place_id, id);
                    GameObject.Find(place_id).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[id];
                    MyTotalAmount.alluseramount_update();
                    if (MoveController.whonext == 0)
                    {
                        ins.StartCoroutine(showcard_45sec_U());
                    }
                    else
                    {
                        ins.StartCoroutine(showcard_45sec());
                    }
                    break;
                case 3:
                    MyTotalAmount.p3amount -= amount;
                    MyTotalAmount.whohaveproperty.Add(place_id, id);
                    GameObject.Find(place_id).GetComponent<SpriteRenderer>().sprite = dbfuncall.house_ID[id];
                    MyTotalAmount.alluseramount_update();
                    if (MoveController.whonext == 0)
                    {
                        ins.StartCoroutine(showcard_45sec_U());
                    }
                    else
                    {
                        ins.StartCoroutine(showcard_45sec());
                    }
                    break;
            }

        }

        #endregion

        //Moeny_transfer_start////
        public static void moneytransfer(int fromA, int toA, int amount)
        {
            // Moves amount from seat fromA to seat toA. The payer is debited first, and for seats
            // 1 to 3 its PlayerMortage runs before the payee is credited. The payee always gets
            // the full amount. For example, moneytransfer(1, 0, 100) with p1amount at 50 takes
            // p1amount to -50, mortgages seat 1's tiles, and then adds 100 to useramount.
            Debug.Log("fund  trans from" + fromA + "to" + toA + "Amount is" + amount);
            // When payer and payee are the same seat, no money moves, and the turn still ends
            // after a 0.35 second wait.
            if (fromA != toA)
            {

                switch (fromA)
                {
                    case 0:
                        MyTotalAmount.useramount -= amount;
                        break;
                    case 1:
                        MyTotalAmount.p1amount -= amount;
                        PlayerMortage1();
                        break;
                    case 2:
                        MyTotalAmount.p2amount -= amount;
                        PlayerMortage2();
                        break;
                    case 3:
                        MyTotalAmount.p3amount -= amount;
                        PlayerMortage3();
                        break;
                }
                switch (toA)
                {
                    case 0:
                        MyTotalAmount.useramount += amount;
                        break;
                    case 1:
                        MyTotalAmount.p1amount += amount;
                        break;
                    case 2:
                        MyTotalAmount.p2amount += amount;
                        break;
                    case 3:
                        MyTotalAmount.p3amount += amount;
                        break;
                }
                MyTotalAmount.alluseramount_update();
                // If whonext is 0, the user's done panel opens through UserMoveEnd. Otherwise the
                // turn ends directly through MoveEnded.
                if (MoveController.whonext == 0)
                {
                    ins.StartCoroutine(showmoneyT_1sec_U());
                }
                else
                {
                    ins.StartCoroutine(showmoneyT_1sec());
                }
            }
            else
            {
                if (MoveController.whonext == 0)
                {
                    ins.StartCoroutine(without_45sec_U());
                }
                else
                {
                    ins.StartCoroutine(without_45sec());
                }
            }
        }
        /// <summary>
        /// The coroutines below differ only in wait time, display call and turn ending. The ones
        /// ending in _U finish with UserMoveEnd, which opens the user's done panel. The others call
        /// MoveController.MoveEnded directly. Waits are 1 s for card results, 1.5 s for money
        /// transfers, 0.75 s for bid results and 0.35 s for transfers that move nothing.
        /// </summary>
        static IEnumerator show_card_1sec()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(1f);
            dbfuncall.showhidecard_other();
            MoveController.MoveEnded();
        }

        static IEnumerator showcard_1sec()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(1f);
            dbfuncall.showhidecard();
            MoveController.MoveEnded();
        }
        static IEnumerator showmoneyT_1sec()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(1.5f);
            dbfuncall.showhideMT();

            MoveController.MoveEnded();
        }
        static IEnumerator showcard_45sec()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(0.75f);
            dbfuncall.showhidecard();
            MoveController.MoveEnded();
        }

        /// <summary>
        /// The without_ coroutines play no sound and call no display method. They only wait and end
        /// the turn.
        /// </summary>
        static IEnumerator without_45sec_U()
        {
            yield return new WaitForSeconds(0.35f);
            UserMoveEnd();
        }

        static IEnumerator without_45sec()
        {
            yield return new WaitForSeconds(0.35f);
            MoveController.MoveEnded();
        }

        static IEnumerator show_card_1sec_U()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(1f);
            dbfuncall.showhidecard_other();
            UserMoveEnd();
        }

        static IEnumerator showcard_1sec_U()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(1f);
            dbfuncall.showhidecard();
            UserMoveEnd();
        }
        static IEnumerator showmoneyT_1sec_U()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(1.5f);
            dbfuncall.showhideMT();
            UserMoveEnd();
        }
        static IEnumerator showcard_45sec_U()
        {
            audiopLy.coin_sound();
            yield return new WaitForSeconds(0.75f);
            dbfuncall.showhidecard();
            UserMoveEnd();
        }

        //// End Methods

        public static bool Donepanelopened = false;
        /// <summary>
        /// Opens the done panel and shows Declare while useramount is negative. Donepanelopened
        /// records that the panel is open.
        /// </summary>
        public static void UserMoveEnd()
        {
            Donepanelopened = true;
            if (MyTotalAmount.useramount < 0)
            {
                Declare.SetActive(true);
            }
            else
            {
                Declare.SetActive(false);
            }
            Donepanel.SetActive(true);
        }
        /// <summary>
        /// Handler for the done panel. While useramount is below zero the panel stays open and
        /// Declare stays shown, so the turn does not pass. Once the balance is zero or more, both
        /// panels are hidden and NextPlayer ends the turn after 0.55 s.
        /// </summary>
        public void UserDone()
        {
            Donepanelopened = false;
            if (MyTotalAmount.useramount < 0)
            {
                Declare.SetActive(true);
            }
            else
            {
                Declare.SetActive(false);
                Donepanel.SetActive(false);
                StartCoroutine(NextPlayer());
            }
        }

        IEnumerator NextPlayer()
        {
            yield return new WaitForSeconds(0.55f);
            MoveController.MoveEnded();
        }

        /////////////////////Player ////Mortage 
        #region Player_Mortage
        public static void PlayerMortage1()
        {
            // Mortgages seat 1's tiles while its balance is negative. The balance is checked again
            // for each entry, so mortgaging stops once p1amount reaches zero or more. For example,
            // at -120 with tiles worth 100 and 60 in enumeration order, the first brings p1amount
            // to -20 and the second to 40. A mortgaged tile is tinted and stored in Mortproperty
            // with value 1. Adding to Mortproperty inside this loop is allowed because the loop
            // enumerates whohaveproperty.
            foreach (KeyValuePair<string, int> item in MyTotalAmount.whohaveproperty)
            {
                if (MyTotalAmount.p1amount < 0 && item.Value == 1)
                {
                    if (!MyTotalAmount.Mortproperty.ContainsKey(item.Key))
                    {
                        int mortpri = dbfuncall.getMortProperty(item.Key);
                        MyTotalAmount.p1amount += mortpri;
                        GameObject.Find(item.Key).GetComponent<SpriteRenderer>().color = new Color32(141, 120, 120, 255);
                        MyTotalAmount.Mortproperty.Add(item.Key, 1);
                        MyTotalAmount.alluseramount_update();
                        Debug.Log("already have");
                    }
                }
            }
            // Still negative after mortgaging means seat 1 is out. Its avatar image colour is set
            // to white and livep2 is set. Giveup and DiceRolling read livep2 as seat 1 being out.
            if (MyTotalAmount.p1amount < 0)
            {
                GameObject.Find("p1Img_c").GetComponent<Image>().color = new Color32(255, 255, 255, 255);

                MyTotalAmount.livep2 = true;
                CCM.Clear();
                CCP.Clear();
                // Seat 1's mortgaged tiles are given back their plain colour and the TransfImg
                // sprite. Other seats' mortgages are kept through CCM.
                foreach (KeyValuePair<string, int> item in MyTotalAmount.Mortproperty)
                {
                    if (item.Value == 1)
                    {
                        GameObject.Find(item.Key).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                        GameObject.Find(item.Key).GetComponent<SpriteRenderer>().sprite = dbfuncall.TransfImg;
                    }
                    else
                    {
                        CCM.Add(item.Key, item.Value);
                    }
                }
                MyTotalAmount.Mortproperty.Clear();
                foreach (KeyValuePair<string, int> item in CCM)
                {
                    MyTotalAmount.Mortproperty.Add(item.Key, item.Value);
                }
                // Ownership is rebuilt without seat 1, so its tiles no longer count as owned by
                // anyone.
                foreach (KeyValuePair<string, int> item in MyTotalAmount.whohaveproperty)
                {
                    if (item.Value != 1)
                    {
                        CCP.Add(item.Key, item.Value);
                    }
                }
                MyTotalAmount.whohaveproperty.Clear();
                foreach (KeyValuePair<string, int> item in CCP)
                {
                    MyTotalAmount.whohaveproperty.Add(item.Key, item.Value);
                }

            }

        }
        public static void PlayerMortage2()
        {
            // Same steps as PlayerMortage1 for seat 2: it uses p2amount, stores 2 in Mortproperty,
            // sets livep3 and colours p2Img_c when the seat is out.
            foreach (KeyValuePair<string, int> item in MyTotalAmount.whohaveproperty)
            {
                if (MyTotalAmount.p2amount < 0 && item.Value == 2)
                {
                    if (!MyTotalAmount.Mortproperty.ContainsKey(item.Key))
                    {
                        int mortpri = dbfuncall.getMortProperty(item.Key);
                        MyTotalAmount.p2amount += mortpri;
                        GameObject.Find(item.Key).GetComponent<SpriteRenderer>().color = new Color32(141, 120, 120, 255);
                        MyTotalAmount.Mortproperty.Add(item.Key, 2);
                        MyTotalAmount.alluseramount_update();
                        Debug.Log("already have p2");
                    }
                }
            }
            if (MyTotalAmount.p2amount < 0)
            {
                GameObject.Find("p2Img_c").GetComponent<Image>().color = new Color32(255, 255, 255, 255);

                MyTotalAmount.livep3 = true;

                CCM.Clear();
                CCP.Clear();
                foreach (KeyValuePair<string, int> item in MyTotalAmount.Mortproperty)
                {
                    if (item.Value == 2)
                    {
                        GameObject.Find(item.Key).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                        GameObject.Find(item.Key).GetComponent<SpriteRenderer>().sprite = dbfuncall.TransfImg;
                    }
                    else
                    {
                        CCM.Add(item.Key, item.Value);
                    }
                }
                MyTotalAmount.Mortproperty.Clear();
                foreach (KeyValuePair<string, int> item in CCM)
                {
                    MyTotalAmount.Mortproperty.Add(item.Key, item.Value);
                }
                foreach (KeyValuePair<string, int> item in MyTotalAmount.whohaveproperty)
                {
                    if (item.Value != 2)
                    {
                        CCP.Add(item.Key, item.Value);
                    }
                }
                MyTotalAmount.whohaveproperty.Clear();
                foreach (KeyValuePair<string, int> item in CCP)
                {
                    MyTotalAmount.whohaveproperty.Add(item.Key, item.Value);
                }
            }

        }

        public static void PlayerMortage3()
        {
            // Same steps as PlayerMortage1 for seat 3: it uses p3amount, stores 3 in Mortproperty,
            // sets livep4 and colours p3Img_c when the seat is out.
            foreach (KeyValuePair<string, int> item in MyTotalAmount.whohaveproperty)
            {
                if (MyTotalAmount.p3amount < 0 && item.Value == 3)
                {
                    if (!MyTotalAmount.Mortproperty.ContainsKey(item.Key))
                    {
                        int mortpri = dbfuncall.getMortProperty(item.Key);
                        MyTotalAmount.p3amount += mortpri;
                        GameObject.Find(item.Key).GetComponent<SpriteRenderer>().color = new Color32(141, 120, 120, 255);
                        MyTotalAmount.Mortproperty.Add(item.Key, 3);
                        MyTotalAmount.alluseramount_update();
                        Debug.Log("already have");
                    }
                }
            }
            if (MyTotalAmount.p3amount < 0)
            {
                GameObject.Find("p3Img_c").GetComponent<Image>().color = new Color32(255, 255, 255, 255);

                MyTotalAmount.livep4 = true;
                CCM.Clear();
                CCP.Clear();
                foreach (KeyValuePair<string, int> item in MyTotalAmount.Mortproperty)
                {
                    if (item.Value == 3)
                    {
                        GameObject.Find(item.Key).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                        GameObject.Find(item.Key).GetComponent<SpriteRenderer>().sprite = dbfuncall.TransfImg;
                    }
                    else
                    {
                        CCM.Add(item.Key, item.Value);
                    }
                }
                MyTotalAmount.Mortproperty.Clear();
                foreach (KeyValuePair<string, int> item in CCM)
                {
                    MyTotalAmount.Mortproperty.Add(item.Key, item.Value);
                }
                foreach (KeyValuePair<string, int> item in MyTotalAmount.whohaveproperty)
                {
                    if (item.Value != 3)
                    {
                        CCP.Add(item.Key, item.Value);
                    }
                }
                MyTotalAmount.whohaveproperty.Clear();
                foreach (KeyValuePair<string, int> item in CCP)
                {
                    MyTotalAmount.whohaveproperty.Add(item.Key, item.Value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Set when a win panel opens from Giveup or UserWin. Cleared by Restartmat and
        /// WonfromLoad.
        /// </summary>
        public static bool winpanelOpened = false;
        public void Giveup()
        {
            winpanelOpened = true;
            Debug.Log("Hello every day");
            // When the user gives up, the winner is the seat among 1 to 3 still in play with the
            // highest balance. A seat that is out counts as 0 in the maximum.
            int p1am, p2am, p3am;
            p1am = 0;
            p2am = 0;
            p3am = 0;

            if (!MyTotalAmount.livep2)
            {
                p1am = MyTotalAmount.p1amount;
            }
            if (!MyTotalAmount.livep3)
            {
                p2am = MyTotalAmount.p2amount;
            }
            if (!MyTotalAmount.livep4)
            {
                p3am = MyTotalAmount.p3amount;
            }
            // Seats are compared in order 1, 2, 3, so a tie goes to the lower seat. For example,
            // with p1 at 300, p2 at 500 and seat 3 out at -50, max is 500 and seat 2 wins.
            int max = Math.Max(Math.Max(p1am, p2am), p3am);

            if (MyTotalAmount.p1amount == max)
            {
                winindexnum = 1;
                sl_winamount = MyTotalAmount.p1amount;
                Declare.SetActive(false);
                Donepanel.SetActive(false);
                PlayerIm.sprite = dbfuncall.avatarImg[1]; houseIm.sprite = dbfuncall.house_ID[1];
                wintitle.text = "Player 1 Won";
                winamount.text = "$" + MyTotalAmount.p1amount;

                // A give-up counts as a loss for the user and as one more match played.
                MainController.Totalloss++;
                MainController.Totalmat++;
                winpanel.SetActive(true);
            }
            else if (MyTotalAmount.p2amount == max)
            {
                winindexnum = 2;
                sl_winamount = MyTotalAmount.p2amount;
                Declare.SetActive(false);
                Donepanel.SetActive(false);
                PlayerIm.sprite = dbfuncall.avatarImg[2]; houseIm.sprite = dbfuncall.house_ID[2];
                wintitle.text = "Player 2 Won";
                winamount.text = "$" + MyTotalAmount.p2amount;
                MainController.Totalloss++;
                MainController.Totalmat++;
                winpanel.SetActive(true);
            }
            else if (MyTotalAmount.p3amount == max)
            {
                winindexnum = 3;
                sl_winamount = MyTotalAmount.p3amount;
                Declare.SetActive(false);
                Donepanel.SetActive(false);
                PlayerIm.sprite = dbfuncall.avatarImg[3]; houseIm.sprite = dbfuncall.house_ID[3];
                wintitle.text = "Player 3 Won";
                winamount.text = "$" + MyTotalAmount.p3amount;

                MainController.Totalloss++;
                MainController.Totalmat++;
                winpanel.SetActive(true);
            }

            Debug.Log("player loss the match" + max);
            // An interstitial is requested whichever seat wins.
            adcall.RequestInterstitial();
        }

        public void Restartmat()
        {
            // Static fields outlive a scene load, so the flags and whonext are reset before the
            // scene with build index 1 is loaded again.
            winpanelOpened = false;
            MoveController.disableroll();
            MoveController.SetBool("gamecontinue", false);
            MoveController.whonext = 0;
            Application.LoadLevel(1);
        }
        public void UserWin()
        {
            // Called by DiceRolling once all three other seats are out. The user's final balance
            // is added to MainController.TotalAmount, which is the score reported below. Win and
            // match counters are increased.
            winindexnum = 0;
            sl_winamount = MyTotalAmount.useramount;
            winpanelOpened = true;
            TradeSell.howmanyland();
            PlayerIm.sprite = dbfuncall.avatarImg[0]; houseIm.sprite = dbfuncall.house_ID[0];
            wintitle.text = "You Won";
            winamount.text = "$" + MyTotalAmount.useramount;
            MainController.TotalAmount += MyTotalAmount.useramount;
            MainController.Totalwin++;
            MainController.Totalmat++;

            // The score is reported only when the local user is signed in. The result is only
            // logged.
            if (Social.localUser.authenticated)
            {
                // Send the score to the Leaderboard 
                Social.ReportScore(MainController.TotalAmount, "LEADERBOARD_ID", (bool success) =>
                {
                    if (success)
                    {
                        Debug.Log("Update Score Success");
                    }
                    else
                    {
                        Debug.Log("Update Score Fail");
                    }
                });
            }
            // At most one achievement is reported, chosen by TotalHome band. For example,
            // TotalHome 35 reports only the 20 tier and 250 reports only the 200 tier. Below 10
            // nothing is reported. Progress 100 marks the achievement complete.
            if (MainController.TotalHome >= 10 && MainController.TotalHome <= 19)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_10_HOMES", 100, (bool success) =>
                {
                });
            }
            else if (MainController.TotalHome >= 20 && MainController.TotalHome <= 49)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_20_HOMES", 100, (bool success) =>
                {
                });
            }
            else if (MainController.TotalHome >= 50 && MainController.TotalHome <= 99)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_50_HOMES", 100, (bool success) =>
                {
                });
            }
            else if (MainController.TotalHome >= 100 && MainController.TotalHome <= 199)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_100_HOMES", 100, (bool success) =>
                {
                });
            }
            else if (MainController.TotalHome >= 200)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_200_HOMES", 100, (bool success) =>
                {
                });
            }

            winpanel.SetActive(true);
            adcall.RequestInterstitial();
        }

        /// <summary>
        /// Hides Declare without changing the balance or the done panel.
        /// </summary>
        public static void GiveUpRemove()
        {
            Declare.SetActive(false);

        }
        #region loadlife
        /// <summary>
        /// Sets the avatar colours again for seats already out after a load, using the same
        /// livep2/livep3/livep4 to seat mapping as PlayerMortage1 to 3.
        /// </summary>
        public static void ContinueLoadLife()
        {
            if (MyTotalAmount.livep2)
            {
                GameObject.Find("p1Img_c").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            if (MyTotalAmount.livep3)
            {
                GameObject.Find("p2Img_c").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            if (MyTotalAmount.livep4)
            {
                GameObject.Find("p3Img_c").GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
        }
        /// <summary>
        /// Shows the win panel again from the saved winindexnum and sl_winamount. Rolling is
        /// stopped and gamecontinue is cleared first, so the board cannot keep playing behind the
        /// panel. Seats 1 to 3 share a generic title.
        /// </summary>
        public void WonfromLoad()
        {
            winpanelOpened = false;
            Declare.SetActive(false);
            Donepanel.SetActive(false);
            MoveController.disableroll();
            MoveController.SetBool("gamecontinue", false);
            PlayerIm.sprite = dbfuncall.avatarImg[winindexnum]; houseIm.sprite = dbfuncall.house_ID[winindexnum];
            if (winindexnum == 0)
            {
                wintitle.text = "You Won";
            }
            else
            {
                wintitle.text = "Player Won";
            }
            winamount.text = "$" + sl_winamount;
            winpanel.SetActive(true);
        }
        #endregion
    }
}
