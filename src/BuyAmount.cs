/*
 * Applies the money side of purchases, trades, fines and rent to the static seat balances p0amount
 * to p3amount in TotalAmountProperty, then refreshes the totals with alluseramount_update.
 * Purchases and trades also record the owner in whohaveproperty and swap the land object's sprite
 * for that owner's house sprite. When RecevingProcess.myturnIthing is set, each operation ends
 * with UserMoveEnd, which opens the done panel. DonepanelHide then either shows the declare button
 * on a negative balance or advances the turn through StatusManager.MoveNext and clears
 * myturnIthing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuyAmount : MonoBehaviour {
    /// <summary>
    /// Indexed by seat number, so there must be an entry for each seat that can own land.
    /// </summary>
    public Sprite[] house_ID;
    public GameObject donepanel;
    /// <summary>
    /// One particle effect per seat, indexed 0 to 3. At least four are needed because Start and
    /// EffectShowAndHide touch each index.
    /// </summary>
    public GameObject[] effectToBuy;
    public GameObject declarebtn;
    XMLNetDB dbcall;
    SendingProcess st;
    StatusManager sm;
    public static AudioManager audiopLy;
    // Use this for initialization
    void Start () {
		dbcall = GameObject.Find("Main Camera").GetComponent<XMLNetDB>();
        st = GameObject.Find("controllNet").GetComponent<SendingProcess>();
        sm = GameObject.Find("STmanager").GetComponent<StatusManager>();
        audiopLy = GameObject.Find("soundManage").GetComponent<AudioManager>();
        effectToBuy[0].GetComponent<ParticleSystem>().Stop();
        effectToBuy[1].GetComponent<ParticleSystem>().Stop();
        effectToBuy[2].GetComponent<ParticleSystem>().Stop();
        effectToBuy[3].GetComponent<ParticleSystem>().Stop();
        declarebtn.SetActive(false);
        donepanel.SetActive(false);
    }

    /// <summary>
    /// Charges the buyer, plays that seat's effect, records ownership and redraws the land. For a
    /// seat outside 0 to 3, no balance changes and no effect plays, but the ownership and sprite
    /// steps still run.
    /// </summary>
    public void buy(int whowant, string landname, int landamount)
    {
        switch (whowant)
        {
            case 0:
                TotalAmountProperty.p0amount -= landamount;
                StartCoroutine(EffectShowAndHide(0));
                break;
            case 1:
                TotalAmountProperty.p1amount -= landamount;
                StartCoroutine(EffectShowAndHide(1));
                break;
            case 2:
                TotalAmountProperty.p2amount -= landamount;
                StartCoroutine(EffectShowAndHide(2));
                break;
            case 3:
                TotalAmountProperty.p3amount -= landamount;
                StartCoroutine(EffectShowAndHide(3));
                break;
        }
        // Assigning through the indexer adds the land name or replaces its earlier owner.
        TotalAmountProperty.whohaveproperty[landname] = whowant;

        // The land is found as the GameObject whose name equals landname. Full alpha makes the
        // house sprite opaque.
        GameObject.Find(landname).GetComponent<SpriteRenderer>().sprite = house_ID[whowant];
        GameObject.Find(landname).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
		
        TotalAmountProperty.alluseramount_update();


        // showhidecard runs in both branches; only the player whose turn it is also gets the done
        // panel.
        if (RecevingProcess.myturnIthing)
        {
            dbcall.showhidecard();
            UserMoveEnd();
        }
        else
		{
            dbcall.showhidecard();
        }
        audiopLy.coin_sound();
    }

    /// <summary>
    /// Moves landamount from the buyer (whowant) to the seller (whowont). For example, 200 from
    /// seat 1 to seat 3 lowers p1amount by 200 and raises p3amount by 200. No effect plays and
    /// showhidecard is not called.
    /// </summary>
    public void tradbuy(int whowant, string landname, int landamount,int whowont)
    {
        switch (whowant)
        {
            case 0:
                TotalAmountProperty.p0amount -= landamount;
                break;
            case 1:
                TotalAmountProperty.p1amount -= landamount;
                break;
            case 2:
                TotalAmountProperty.p2amount -= landamount;
                break;
            case 3:
                TotalAmountProperty.p3amount -= landamount;
                break;
        }
        switch (whowont)
        {
            case 0:
                TotalAmountProperty.p0amount += landamount;
                break;
            case 1:
                TotalAmountProperty.p1amount += landamount;

                break;
            case 2:
                TotalAmountProperty.p2amount += landamount;
                break;
            case 3:
               TotalAmountProperty.p3amount += landamount;
                break;
        }
        TotalAmountProperty.whohaveproperty[landname] = whowant;

        GameObject.Find(landname).GetComponent<SpriteRenderer>().sprite = house_ID[whowant];
        GameObject.Find(landname).GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);

        TotalAmountProperty.alluseramount_update();
        if (RecevingProcess.myturnIthing)
        {
            UserMoveEnd();
        }
        audiopLy.coin_sound();
    }

    
    public void Donepanelshow()
    {
        donepanel.SetActive(true);
    }

    /// <summary>
    /// Closing the done panel ends the turn only when the local balance is zero or more. With a
    /// negative balance the panel stays open and the declare button appears.
    /// </summary>
    public void DonepanelHide()
    {
        if (TotalAmountProperty.GetThemyamount() < 0)
        {
            declarebtn.SetActive(true);
        }
        else
        {
            declarebtn.SetActive(false);
            sm.MoveNext();
            RecevingProcess.myturnIthing = false;
            donepanel.SetActive(false);
            
        }
        
    }

    /// <summary>
    /// Takes the fine from one seat, with no receiver.
    /// </summary>
    public void fine_buy(int whowant,int fineamount)
    {
        switch (whowant)
        {
            case 0:
                TotalAmountProperty.p0amount -= fineamount;
                break;
            case 1:
                TotalAmountProperty.p1amount -= fineamount;
                break;
            case 2:
                TotalAmountProperty.p2amount -= fineamount;
                break;
            case 3:
                TotalAmountProperty.p3amount -= fineamount;
                break;
        }
        TotalAmountProperty.alluseramount_update();
        if (RecevingProcess.myturnIthing)
        {
            UserMoveEnd();
        }
        audiopLy.coin_sound();
    }
    public void fine_buy_moneytrans(int sender, int receiver, int rentamount,bool conf)
    {
        // When conf is false no money moves, but the turn handling and coin sound below still run.
        if (conf)
        {
            switch (sender)
            {
                case 0:
                    TotalAmountProperty.p0amount -= rentamount;
                    break;
                case 1:
                    TotalAmountProperty.p1amount -= rentamount;
                    break;
                case 2:
                    TotalAmountProperty.p2amount -= rentamount;
                    break;
                case 3:
                    TotalAmountProperty.p3amount -= rentamount;
                    break;
            }
            switch (receiver)
            {
                case 0:
                    TotalAmountProperty.p0amount += rentamount;
                    break;
                case 1:
                    TotalAmountProperty.p1amount += rentamount;
                    break;
                case 2:
                    TotalAmountProperty.p2amount += rentamount;
                    break;
                case 3:
                    TotalAmountProperty.p3amount += rentamount;
                    break;
            }
            TotalAmountProperty.alluseramount_update();
        }
        if (RecevingProcess.myturnIthing)
        {
            UserMoveEnd();
        }
        audiopLy.coin_sound();
    }
    /// <summary>
    /// Sets the declare button from the sign of the local balance, then always opens the done
    /// panel.
    /// </summary>
    public void UserMoveEnd()
    {
        if (TotalAmountProperty.GetThemyamount() < 0)
        {
            declarebtn.SetActive(true);
        }
        else
        {
            declarebtn.SetActive(false);
        }
        Donepanelshow();
    }

    /// <summary>
    /// Resets all four start colours on each call and plays the buyer's effect. After 0.75 seconds
    /// it stops all four, including any started by an overlapping call.
    /// </summary>
    IEnumerator EffectShowAndHide(int number)
    {
        effectToBuy[0].GetComponent<ParticleSystem>().startColor = new Color32(13, 255, 20, 255);
        effectToBuy[1].GetComponent<ParticleSystem>().startColor = new Color32(59, 13, 255, 255);
        effectToBuy[2].GetComponent<ParticleSystem>().startColor = new Color32(255, 13, 13, 255);
        effectToBuy[3].GetComponent<ParticleSystem>().startColor = new Color32(255, 208, 13, 255);
        switch (number) { 
            case 0:
                effectToBuy[0].GetComponent<ParticleSystem>().Play();
                break;
            case 1:
                effectToBuy[1].GetComponent<ParticleSystem>().Play();
                break;
            case 2:
                effectToBuy[2].GetComponent<ParticleSystem>().Play();
                break;
            case 3:
                effectToBuy[3].GetComponent<ParticleSystem>().Play();
                break;
         }
		yield return new WaitForSeconds(0.75f);
        effectToBuy[0].GetComponent<ParticleSystem>().Stop();
        effectToBuy[1].GetComponent<ParticleSystem>().Stop();
        effectToBuy[2].GetComponent<ParticleSystem>().Stop();
        effectToBuy[3].GetComponent<ParticleSystem>().Stop();
    }


}
