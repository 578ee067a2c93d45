/*
 * Signs in through the login button and the test server, checks that a server which does not
 * answer leaves the player signed out, and checks the uid and protocol headers wrapped around
 * requests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SignInTests : GameTest
{
    [Fact]
    public void TheLoginButtonSignsInWithTheServer()
    {
        StartGame();
        MainMenuUi ui = Program.BuildMainMenu();
        LoginButtons login = ui.GetComponent<LoginButtons>();
        bool done = false;
        login.callback = () => done = true;
        // Before sign-in the client uid is empty; after login and one frame it is the device ID
        // and the callback has run.
        Assert.Equal("", Auth.GetClientUid());

        login.Login();
        Engine.Frame();

        Assert.True(done);
        Assert.Equal(GlobalSetup.deviceID, Auth.GetClientUid());
        Assert.Contains("POST /auth", server.requests);
        Assert.Empty(Auth.loginData.bonuses);
    }

    [Fact]
    public void ASignInTheServerDoesNotAnswerLeavesThePlayerSignedOut()
    {
        StartGame();
        server.Stop();
        SignIn();
        Assert.Null(Auth.currentAuth);
    }

    [Fact]
    public void RequestsAreWrappedWithTheClientUidAndProtocolVersion()
    {
        StartGame();
        SignIn();
        PingRequest ping = PingRequest.GetPingRequest();
        Assert.Equal(new[] { "uid:" + GlobalSetup.deviceID, "protocol:1" }, ping.additionalHeaders.Select(h => h.Key + ":" + h.Value));
        Assert.EndsWith("headers uid:" + GlobalSetup.deviceID + "protocol:1 url: ping", ping.ToString());
        string answer = null;
        // The answer reaches the callback only after a frame.
        Server.SendPostRequest(ping, a => answer = a.www.ResponseText());
        Engine.Frame();
        Assert.Equal("{}", answer);
    }
}
