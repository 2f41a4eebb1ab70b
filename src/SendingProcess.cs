using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the online game's packets and sends them through the room. Every packet starts with
/// its kind in [0]. Land packets (buy, auction won, trade) follow the bid layout: [1] buyer,
/// [2] card index, [3] seller (trade), [4] sender, [9..] the amount as one decimal digit a byte.
/// </summary>
public class SendingProcess : MonoBehaviour {
    public const byte ROLL = 1, AUCTIONSTART = 2, BID = 3, BUY = 4, AUCTIONWON = 5, TRADE = 6, NEXTTURN = 7;

    /// <summary>
    /// [1] the player who rolled, [2] the face (0..5).
    /// </summary>
    public void SendDiceRoll(int player, int face)
    {
        Room.SendToOthers(new byte[] { ROLL, (byte)player, (byte)face });
    }

    /// <summary>
    /// One packet per participant: [1] the first bidder, [2] 1 only in the bidder's packet.
    /// </summary>
    public void SendAuctionStart(int bidder)
    {
        foreach (KeyValuePair<int, string> p in StartGame.ParticipantAll)
        {
            if (p.Key != StartGame.playerid)
            {
                Room.SendTo(p.Key, new byte[] { AUCTIONSTART, (byte)bidder, (byte)(p.Key == bidder ? 1 : 0) });
            }
        }
    }

    public void BitAmountSend(int amount, int next, int p1, int p2, int p3, int p4)
    {
        Room.SendToOthers(packet(BID, next, BidProcess.getlivecount(), 0, p1, p2, p3, p4, amount));
    }

    /// <summary>
    /// As BitAmountSend with [3] set: the sender folded.
    /// </summary>
    public void FoldAmountSend(int amount, int next, int p1, int p2, int p3, int p4)
    {
        Room.SendToOthers(packet(BID, next, BidProcess.getlivecount(), 1, p1, p2, p3, p4, amount));
    }

    public void SendBuy(int buyer, int card, int amount)
    {
        Room.SendToOthers(packet(BUY, buyer, card, 0, 0, 0, 0, 0, amount));
    }

    public void SendAuctionWon(int buyer, int card, int amount)
    {
        Room.SendToOthers(packet(AUCTIONWON, buyer, card, 0, 0, 0, 0, 0, amount));
    }

    public void SendTrade(int buyer, int card, int amount, int seller)
    {
        Room.SendToOthers(packet(TRADE, buyer, card, seller, 0, 0, 0, 0, amount));
    }

    /// <summary>
    /// [1] the seat that has the turn now.
    /// </summary>
    public void SendNextTurn(int next)
    {
        Room.SendToOthers(new byte[] { NEXTTURN, (byte)next });
    }

    static byte[] packet(byte kind, int b1, int b2, int b3, int p1, int p2, int p3, int p4, int amount)
    {
        string digits = amount.ToString();
        byte[] data = new byte[9 + digits.Length];
        data[0] = kind;
        data[1] = (byte)b1;
        data[2] = (byte)b2;
        data[3] = (byte)b3;
        data[4] = (byte)StartGame.playerid;
        data[5] = (byte)p1;
        data[6] = (byte)p2;
        data[7] = (byte)p3;
        data[8] = (byte)p4;
        for (int i = 0; i < digits.Length; i++)
        {
            data[9 + i] = (byte)(digits[i] - '0');
        }
        return data;
    }
}
