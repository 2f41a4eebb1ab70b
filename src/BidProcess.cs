/*
 * Runs a four-seat property auction on the panel found as "Bidpanel". An auction is opened either
 * by the local player through AcutionOpen or from a received message through AcutionStart. After
 * that, each incoming bid or fold message goes through otherBidvalueReceived, which updates the
 * standing bid, the next bidder and the buttons. The local player acts through Biditsend and
 * folditsend: these pass the turn to the next live seat through SendingProcess, or, once
 * getlivecount finds at most one live seat, close the panel and buy the land through XMLNetDB.
 * Seat state is kept both in the static p1 to p4 flags and in StatusManager's "p0live" to "p3live"
 * booleans, and the static methods rely on Start having filled the static references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class BidProcess : MonoBehaviour
{
    public static StartGame sgcall;
    public static GameObject AcutionPanel;
    /// <summary>
    /// Cleared when the local balance is not above the standing bid. It gates Biditsend but not
    /// folditsend.
    /// </summary>
    public static bool eligbleforbit = true;
    /// <summary>
    /// True while the local player holds the turn in the auction. It gates both bidding and folding
    /// and also sets button brightness.
    /// </summary>
    public static bool bitBtn;
    /// <summary>
    /// Set to false after a local fold, so later incoming bids no longer move this client's slider
    /// or amount labels.
    /// </summary>
    public static bool FoldBtn;
    public static GameObject turnplayer,Logmsg;
    //button color values
    public Image bidbtnGO;
    public Image foldGO;
    /// <summary>
    /// The instance found in Start, which lets the static methods reach the instance's UI fields.
    /// </summary>
    static BidProcess Bid;
    public Slider myamount;
    public Text propertyvalue;
    public static int bidamount;
 /// <summary>
 /// Amount labels indexed by seat 0 to 3, so at least four are needed.
 /// </summary>
 public Text[] mytextvalue;
    public static SendingProcess spcall;
    public static XMLNetDB xmlbuy;
    //who is still in the auction (1 = in, 0 = out)
    public static int p1, p2, p3, p4;
    public Image PHO0, PHO1, PHO2, PHO3;
    public Text p0doltxt, p1doltxt, p2doltxt, p3doltxt;

   /// <summary>
   /// The standing bid parsed from the last bid message. It is 0 when an auction opens.
   /// </summary>
   public static int result;
	// Use this for initialization
	void Start () {
        // Looks up collaborators by scene object name. Every static entry point dereferences
        // these, so none may run before this Start.
        Bid = GameObject.Find("STmanager").GetComponent<BidProcess>();
        spcall = GameObject.Find("controllNet").GetComponent<SendingProcess>();
        xmlbuy = GameObject.Find("Main Camera").GetComponent<XMLNetDB>();
        sgcall = GameObject.Find("Canvas").GetComponent<StartGame>();
        AcutionPanel = GameObject.Find("Bidpanel");
        turnplayer = GameObject.Find("whoturn");
        Logmsg = GameObject.Find("conmsg");
        eligbleforbit = true;
        AcutionPanel.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Opens the auction from a received message. AcData[1] is the seat shown as the current
    /// bidder, and AcData[2] is nonzero when the local player may act now.
    /// </summary>
    public static void AcutionStart(byte[] AcData)
    {
        // Messages shorter than 3 bytes, or naming a seat above 3, are ignored.
        if (AcData == null || AcData.Length < 3 || AcData[1] > 3)
        {
            return;
        }
        result = 0;
        Bid.propertyvalue.text = string.Empty + XMLNetDB.landamount;
        int canbid = AcData[2];
        int bidder = AcData[1];
        AcutionPanel.SetActive(true);
        WhohaveBit(bidder);
        Bid.myamount.minValue = 1;
        Bid.myamount.value = 1;
        FoldBtn = true;
        eligbleforbit = true;
        // The slider can never exceed the local player's balance.
        Bid.myamount.maxValue = TotalAmountProperty.GetThemyamount();
        Bid.BidamountSettxt();
        // With canbid 0, bitBtn stays false, so both bid and fold are refused and both buttons are
        // dimmed until a message hands the turn over.
        if(canbid == 0)
        {
            bitBtn = false;
            Bid.DisableEnableBtn();
        }
        else
        {
            bitBtn = true;
            Bid.DisableEnableBtn();
        }
        // All live flags are cleared first, then whotheylive marks only the seats present in
        // ParticipantAll, so seats outside the game stay out.
        StatusManager.SetBool("p0live", false);
        StatusManager.SetBool("p1live", false);
        StatusManager.SetBool("p2live", false);
        StatusManager.SetBool("p3live", false);
        whotheylive();
    }

    /// <summary>
    /// Opens the auction on the local client with the local player acting first. Unlike
    /// AcutionStart, it sets "oneexe" so the first received bid re-marks the participants once.
    /// </summary>
    public static void AcutionOpen()
    {
       
        result = 0;
        Bid.propertyvalue.text = string.Empty + XMLNetDB.landamount;
        AcutionPanel.SetActive(true);
        WhohaveBit(StartGame.playerid);
        Bid.myamount.minValue = 1;
        Bid.myamount.value = 1;
        Bid.myamount.maxValue = TotalAmountProperty.GetThemyamount();
        bitBtn = true;
        FoldBtn = true;
        eligbleforbit = true;
        Bid.DisableEnableBtn();
        Bid.BidamountSettxt();
        StatusManager.SetBool("p0live", false);
        StatusManager.SetBool("p1live", false);
        StatusManager.SetBool("p2live", false);
        StatusManager.SetBool("p3live", false);
        StatusManager.SetBool("oneexe", true);
        whotheylive();
    }

    /// <summary>
    /// Resets all four amount labels to $1 at the start of an auction.
    /// </summary>
    public void BidamountSettxt()
    {
        mytextvalue[0].text = "$" + 1;
        mytextvalue[1].text = "$" + 1;
        mytextvalue[2].text = "$" + 1;
        mytextvalue[3].text = "$" + 1;
    }

    public static void WhohaveBit(int pid)
    {
       // Shows the name of seat pid from StartGame's playersnames as the player to act.
       turnplayer.GetComponent<Text>().text = string.Empty+ sgcall.playersnames[pid];

    }


    /// <summary>
    /// Only changes brightness, using alpha 255 for bright and 85 for dimmed. Whether a press does
    /// anything is decided by bitBtn and eligbleforbit.
    /// </summary>
    public void DisableEnableBtn()
    {
        if (bitBtn)
        {
            bidbtnGO.color = new Color32(255, 255, 255, 255);
            foldGO.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            bidbtnGO.color = new Color32(255,255,255,85);
            foldGO.color = new Color32(255,255,255,85);
        }
        

    }

    public void sliderchange()
    {
        // Mirrors the slider value into the local seat's label.
        mytextvalue[StartGame.playerid].text = string.Empty + myamount.value.ToString();
    }

    /// <summary>
    /// Message layout: [1] next bidder, [3] fold flag, [4] sender, [5] to [8] in-auction flags for
    /// seats 0 to 3, and [9] onward the amount digits.
    /// </summary>
    public static void otherBidvalueReceived(byte[] data)
    {
        // Messages shorter than 9 bytes, or naming a next bidder or sender above seat 3 or beyond
        // the labels, are dropped with no change.
        if (data == null || data.Length < 9 || data[1] > 3 || data[4] > 3 || data[4] >= Bid.mytextvalue.Length)
        {
            return;
        }
        string amount = String.Empty;
        // Runs whotheylive once for an auction opened locally, then clears the flag so later
        // messages skip it.
        if (StatusManager.GetBool("oneexe"))
        {
            whotheylive();
            StatusManager.SetBool("oneexe", false);
        }
        // The sender's view of who is still in replaces the local p1 to p4 flags; the
        // StatusManager live flags are not touched here.
        p1 = data[5];
        p2 = data[6];
        p3 = data[7];
        p4 = data[8];
        
        // Each byte from index 9 onward is appended as its decimal text. For example, bytes 1, 5,
        // 0 give "150" and so a result of 150, while a byte of 12 adds the two characters "12".
        int index = 0;
        foreach (int n in data)
        {
            if(index >=9)
            {
            amount += n.ToString();
            }
            index++;
        }
        // If parsing fails, including when no bytes follow index 8, TryParse sets result to 0 and
        // the slider minimum becomes 1.
        Int32.TryParse(amount, out result);
        int nextbidder = data[1];
        int sender = data[4];
        if (FoldBtn)
        {
            // With a standing bid of 150, the slider starts at 151, so any bid sent beats it by at
            // least 1.
            Bid.myamount.minValue = result + 1;
            Bid.myamount.maxValue = TotalAmountProperty.GetThemyamount();
            Bid.mytextvalue[sender].text ="$"+result;
        }
        

        WhohaveBit(nextbidder);
        if (StartGame.playerid == nextbidder)
        {
            bitBtn = true;
            Bid.DisableEnableBtn();
        }
        else
        {
            bitBtn = false;
            Bid.DisableEnableBtn();
        }
        // If the player cannot afford the next bid (result + 1), bidding is blocked and only fold
        // stays bright. DisableEnableBtn above has already run, and this overrides its colours.
        if (TotalAmountProperty.GetThemyamount() > result)
        {
            eligbleforbit = true;
        }
        else
        {
            eligbleforbit = false;
            
            Bid.bidbtnGO.color = new Color32(255, 255, 255, 85);
            Bid.foldGO.color = new Color32(255,255,255,255);
        }
        // A fold is applied after the bid display so the sender's label still shows its last
        // amount before being dimmed.
        int folded = data[3];
        if (folded == 1)
        {
            otherFoldReceived(sender);
        }
    }

    /// <summary>
    /// Maps each of the four flags to a seat: a value of 1 marks the seat live and bright, and any
    /// other value marks it out and dimmed.
    /// </summary>
    public static void checkliveornot(int pl1,int pl2,int pl3,int pl4)
    {
        if (pl1 == 1)
        { StatusManager.SetBool("p0live", true);
        Bid.ImageopenAmount(0);}
        else
        { StatusManager.SetBool("p0live", false);
        Bid.ImageHideAmount(0);}
        if (pl2 == 1)
        { StatusManager.SetBool("p1live", true);
        Bid.ImageopenAmount(1);}
        else
        { StatusManager.SetBool("p1live", false);
        Bid.ImageHideAmount(1);}
        if (pl3 == 1)
        { StatusManager.SetBool("p2live", true);
        Bid.ImageopenAmount(2);}
        else
        { StatusManager.SetBool("p2live", false);
        Bid.ImageHideAmount(2);}
        if (pl4 == 1)
        { StatusManager.SetBool("p3live", true);
        Bid.ImageopenAmount(3);}
        else
        { StatusManager.SetBool("p3live", false);
        Bid.ImageHideAmount(3);}
    }

    /// <summary>
    /// Marks one seat out and dims it. Ids outside 0 to 3 are ignored, and the p1 to p4 flags are
    /// left unchanged.
    /// </summary>
    public static void otherFoldReceived(int id)
    {
        if (id == 0)
        {
            StatusManager.SetBool("p0live", false);
            Bid.ImageHideAmount(0);
        }
        else if (id == 1)
        {
            StatusManager.SetBool("p1live", false);
            Bid.ImageHideAmount(1);
        }
        else if (id == 2)
        {
            StatusManager.SetBool("p2live", false);
            Bid.ImageHideAmount(2);
        }
        else if (id == 3)
        {
            StatusManager.SetBool("p3live", false);
            Bid.ImageHideAmount(3);
        }
    }

    /// <summary>
    /// Counts the StatusManager live flags, giving 0 to 4.
    /// </summary>
    public static int getlivecount()
    {
        int count=0;
        if (StatusManager.GetBool("p0live"))
            count++;
        if (StatusManager.GetBool("p1live"))
            count++;
        if (StatusManager.GetBool("p2live"))
            count++;
        if (StatusManager.GetBool("p3live"))
            count++;
        
        return count;
    }

    /// <summary>
    /// Does nothing unless the player can afford to bid and holds the turn.
    /// </summary>
    public void Biditsend()
    {
        if (eligbleforbit)
        {
            if (bitBtn)
            {
                bidamount = (int)myamount.value;
                // With two or more live seats, the bid is sent with the next live seat and the p
                // flags, and this client's buttons are dimmed until a message returns the turn.
                if (getlivecount() > 1)
                {
                    int nextid = whoaretheyinBid();
                    spcall.BitAmountSend(bidamount, nextid, p1, p2, p3, p4);
                    bitBtn = false;
                    WhohaveBit(nextid);
                    DisableEnableBtn();
                }
                else
                {
                    // With one or no live seats, the auction ends here and the land is bought at
                    // the slider amount.
                    AuctionFalse();
                    xmlbuy.BitBuyLandByUser(bidamount);
                }
            }
        }
       
    }

    /// <summary>
    /// Fold checks only bitBtn, so a player who cannot afford to bid can still fold on their turn.
    /// </summary>
    public void folditsend()
    {
        if (bitBtn)
        {
            bidamount = (int)myamount.value;
            if (getlivecount() > 1)
            {
                int nextid = whoaretheyinBid();
                // This seat's p flag is cleared before sending, so the flags sent already show it
                // out. Its StatusManager live flag is not changed here.
                Deathwho(StartGame.playerid);
                // Sends one below the slider value. With the slider at its minimum, for example
                // 151, this repeats the standing bid of 150.
                spcall.FoldAmountSend(bidamount - 1, nextid, p1, p2, p3, p4);
                FoldBtn = false;
                bitBtn = false;
                WhohaveBit(nextid);
                DisableEnableBtn();
            }
            else
            {
                AuctionFalse();
                xmlbuy.BitBuyLandByUser(bidamount);
            }
        }
        
    }

    /// <summary>
    /// Seat 0 clears p1, seat 1 clears p2, and so on. Other values change nothing.
    /// </summary>
    public static void Deathwho(int who)
    {
        switch (who)
        {
            case 0:
                p1 = 0;
                break;
            case 1:
                p2 = 0;
                break;
            case 2:
                p3 = 0;
                break;
            case 3:
                p4 = 0;
                break;
        }
    }

    /// <summary>
    /// Walks seats after the local one, wrapping from 3 to 0, and returns the first with its live
    /// flag set. For example, from seat 2 with seat 3 out and seat 0 live, it returns 0. Callers
    /// use it only when getlivecount is above 1, so a live seat is found.
    /// </summary>
    public int whoaretheyinBid()
    {
        int nextid = StartGame.playerid+1;
        bool loop = true;
        while (loop)
        {
            if (nextid > 3)
                nextid = 0;
            switch (nextid)
            {
                case 0:
                    if (nextid == 0 && StatusManager.GetBool("p0live"))
                        loop = false;
                    else
                        nextid++;
                    break;
                case 1:
                    if (nextid == 1 && StatusManager.GetBool("p1live"))
                        loop = false;
                    else
                        nextid++;
                    break;
                case 2:
                    if (nextid == 2 && StatusManager.GetBool("p2live"))
                        loop = false;
                    else
                        nextid++;
                    break;
                case 3:
                    if (nextid == 3 && StatusManager.GetBool("p3live"))
                        loop = false;
                    else
                        nextid++;
                    break;
            }
        }
        return nextid;
    }

    /// <summary>
    /// Marks each key 0 to 3 in StartGame.ParticipantAll as live in both stores and brightens it.
    /// Other keys are skipped, and seats missing from the dictionary keep their current state.
    /// </summary>
    public static void whotheylive()
    {
        foreach (KeyValuePair<int, string> p in StartGame.ParticipantAll)
        {
            switch(p.Key)
            {
                case 0:
                    StatusManager.SetBool("p0live", true);
                    p1 = 1;
                    Bid.ImageopenAmount(0);
                    break;
                case 1:
                    StatusManager.SetBool("p1live", true);
                    p2 = 1;
                    Bid.ImageopenAmount(1);
                    break;
                case 2:
                    StatusManager.SetBool("p2live", true);
                    p3 = 1;
                    Bid.ImageopenAmount(2);
                    break;
                case 3:
                    StatusManager.SetBool("p3live", true);
                    p4 = 1;
                    Bid.ImageopenAmount(3);
                    break;
            }
        }
    }
    public static void AuctionFalse()
    {
        AcutionPanel.SetActive(false);
    }


    /// <summary>
    /// Dims a seat's image and amount text to alpha 85 while keeping their colours. Ids outside 0
    /// to 3 are ignored.
    /// </summary>
    public void ImageHideAmount(int id)
    {
        switch (id)
        {
            
            case 0:
                PHO0.color = new Color32(255, 255, 255, 85);
                p0doltxt.color = new Color32(47, 90, 97, 85);
                
                break;
            case 1:
                PHO1.color = new Color32(255, 255, 255, 85);
                p1doltxt.color = new Color32(47, 90, 97, 85);
                
                break;
            case 2:
                PHO2.color = new Color32(255, 255, 255, 85);
                p2doltxt.color = new Color32(47, 90, 97, 85);
                
                break;
            case 3:
                PHO3.color = new Color32(255, 255, 255, 85);
                p3doltxt.color = new Color32(47, 90, 97, 85);
               
                break;
        }
    }
    /// <summary>
    /// Restores a seat's image and amount text to full alpha.
    /// </summary>
    public void ImageopenAmount(int id)
    {
        switch (id)
        {
           
            case 0:
                PHO0.color = new Color32(255, 255, 255, 255);
                p0doltxt.color = new Color32(47, 90, 97, 255);
                
                break;
            case 1:
                PHO1.color = new Color32(255, 255, 255, 255);
                p1doltxt.color = new Color32(47, 90, 97, 255);
                
                break;
            case 2:
                PHO2.color = new Color32(255, 255, 255, 255);
                p2doltxt.color = new Color32(47, 90, 97, 255);
                
                break;
            case 3:
                PHO3.color = new Color32(255, 255, 255, 255);
                p3doltxt.color = new Color32(47, 90, 97, 255);
                
                break;
        }
    }

    
}
