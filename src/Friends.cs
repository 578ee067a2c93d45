using System.Collections.Generic;

/// <summary>
/// The player's friends on the social network, filled by the payment service's SyncFriends.
/// </summary>
public static class Friends {
    public static List<FriendInfo> friends = new List<FriendInfo>();

    public static void InviteFriends() {
        The.paymentService.InviteFriends();
    }
}

public class FriendInfo {
    public string uid;

    public FriendInfo(string uid) {
        this.uid = uid;
    }
}
