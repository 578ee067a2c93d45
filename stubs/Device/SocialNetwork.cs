// Plain stand-in for the social network partner: invitations and wall posts are logged and the last
// one kept, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public static class SocialNetwork
{
    /// <summary>How many times friends were invited, and the last wall post.</summary>
    public static int invites;
    public static string lastPost;

    public static void InviteFriends()
    {
        invites++;
        Debug.Log("SocialNetwork: invite friends");
    }

    public static void Publish(string action, string image, IDictionary<string, string> parameters)
    {
        lastPost = action + " " + image + " " + string.Join(",", parameters);
        Debug.Log("SocialNetwork: post " + lastPost);
    }
}
