/*
 * Tests the gift flow: a gift request to synced friends sent through its serialized form and back,
 * a received gift turning into a life, and the gift popups with their close callbacks, invite
 * button and timer. Tests that use the payment service or the social network call StartGame first;
 * the popup-only tests run on an empty engine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GiftTests : GameTest
{
    [Fact]
    public void AGiftGoesToEachFriendAndAReceivedGiftGivesALife()
    {
        StartGame();
        The.paymentService.SyncFriends("[\"ann\",\"bob\"]");
        var request = (GiftRequest)GiftRequest.GetGiftRequest(Friends.friends, GiftType.receive_living, "g1");
        GiftRequest back = GiftRequest.Deserialize(request.Serialize());
        Assert.Equal(new List<string> { "ann", "bob" }, back.uids);
        Assert.Equal(("Standalone", "receive_living", "g1"), (back.source, back.giftType, back.id));
        Assert.Contains("uid:", request.ToString());

        Wealth.Set(WealthType.LIVES, 2);
        // The gift is serialized and read back before ProcessGift, so lives go from 2 to 3 only if
        // receive_living survives the round trip.
        GiftResponse gift = GiftResponse.Deserialize(new GiftResponse { sender = "ann", type = GiftType.receive_living }.Serialize());
        The.paymentService.ProcessGift(gift);
        Assert.Equal(3, Wealth.Get(WealthType.LIVES));
    }

    [Fact]
    public void AGiftWithAnUnknownTypeStillLoadsItsOtherFieldsButGivesNoLife()
    {
        StartGame();
        Wealth.Set(WealthType.LIVES, 2);
        // "hug" is no GiftType, yet sender and id still load; lives stay at 2.
        GiftResponse gift = GiftResponse.Deserialize("{\"sender\":\"ann\",\"type\":\"hug\",\"id\":\"7\"}");
        Assert.Equal(("ann", "7"), (gift.sender, gift.id));
        The.paymentService.ProcessGift(gift);
        Assert.Equal(2, Wealth.Get(WealthType.LIVES));
    }

    [Fact]
    public void EachGiftPopupOpensAndClosesWithItsCallback()
    {
        var shows = new Action<Action>[] { c => GiftSentPopup.ShowPopup(c), c => MultipleGiftSentPopup.ShowPopup(c), c => PickAFriendPopup.ShowPopup(c) };
        foreach (Action<Action> show in shows)
        {
            // The counter is declared inside the loop, so each popup must call its own callback
            // exactly once when it closes.
            int closed = 0;
            show(() => closed++);
            IngamePopup popup = Find<IngamePopup>();
            Assert.True(IngamePopup.PopupsShown());
            popup.Close();
            Assert.False(IngamePopup.PopupsShown());
            Assert.Equal(1, closed);
        }
    }

    [Fact]
    public void TheNotSentTimerPopupClosesItselfWhenItsTimerEnds()
    {
        bool closed = false;
        GiftNotSentTimerPopup.ShowPopup(() => closed = true);
        // The popup is still open after 4.9 seconds and closed by 5.1, so its timer ends in
        // between.
        Engine.Run(4.9f);
        Assert.False(closed);
        Engine.Run(0.2f);
        Assert.True(closed);
        Assert.False(IngamePopup.PopupsShown());
    }

    [Fact]
    public void TheNotSentInvitePopupInvitesFriendsAndCloses()
    {
        StartGame();
        int invites = SocialNetwork.invites;
        GiftNotSentInvitePopup.ShowPopup();
        Find<GiftNotSentInvitePopup>().inviteButton.SendMessage("OnClick");
        Assert.Equal(invites + 1, SocialNetwork.invites);
        Assert.False(IngamePopup.PopupsShown());
    }
}
