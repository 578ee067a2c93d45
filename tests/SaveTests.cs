/*
 * Exercises Saves across restarts, sign-in and the server: local save and delete, which game kinds
 * are saved, a signed-out save versus the account's own, bad save data, and upload then restore.
 * PlayerPrefs.Reload and Restart act as a new run on the same machine, so only what reached the
 * PlayerPrefs file survives them.
 */
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void ASavedProgressComesBackAfterARestartAndCanBeDeleted()
    {
        StartGame();
        // Completing level 4 unlocks index 5, which the description and the reloaded save both
        // report.
        The.progress.campaigns[Campaign.FirstCampaign].CompleteLevel(4);
        Saves.SaveProgress();
        Assert.True(Saves.HasSave());
        Assert.Equal("FirstCampaign 5", Saves.LoadDescription(""));

        PlayerPrefs.Reload();
        The.progress = null;
        Assert.Equal(5, (int)Saves.LoadSave(true).campaigns[Campaign.FirstCampaign].maxUnlockedLevelIndex);

        Saves.DeleteLocalProgress();
        Assert.False(Saves.HasSave());
    }

    [Fact]
    public void OnlyCampaignProgressIsSaved()
    {
        StartGame();
        The.gameKind = GameKind.LevelEditor;
        Saves.SaveProgress();
        Assert.False(Saves.HasSave());
    }

    [Fact]
    public void ASaveMadeSignedOutIsFoundAfterSignInAndTheAccountsOwnAfterARestart()
    {
        StartGame();
        The.progress.campaigns[Campaign.FirstCampaign].CompleteLevel(2);
        Saves.SaveProgress();
        SignIn();
        // Once signed in, HasSave is false though the signed-out save exists, and LoadSave still
        // returns its level 3.
        Assert.False(Saves.HasSave());

        The.progress = null;
        Assert.Equal(3, (int)Saves.LoadSave(true).campaigns[Campaign.FirstCampaign].maxUnlockedLevelIndex);

        The.progress.campaigns[Campaign.FirstCampaign].CompleteLevel(6);
        Saves.SaveProgress();
        // Restart signs out, so the signed-out save with 3 loads; signing in again switches to the
        // account's save with 7.
        Restart();
        Assert.Equal(3, (int)The.progress.campaigns[Campaign.FirstCampaign].maxUnlockedLevelIndex);
        SignIn();
        Assert.Equal(7, (int)The.progress.campaigns[Campaign.FirstCampaign].maxUnlockedLevelIndex);
    }

    [Fact]
    public void TextThatIsNotJsonIsAWrongEncodingAndTheGameFallsBackToTheDefaultSave()
    {
        // Parsing bad text directly gives WrongSaveEncoding, while the same text read through
        // LoadSave gives CorruptedSaveFile; empty data yields null instead of throwing.
        Assert.Equal("WrongSaveEncoding", Assert.Throws<InvalidSaveException>(() => Saves.LoadProgressFromData("", "not json")).error);
        Assert.Null(Saves.LoadProgressFromData("", ""));

        PlayerPrefs.SetString(Saves.SaveFileData(""), "not json");
        Assert.Equal("CorruptedSaveFile", Assert.Throws<InvalidSaveException>(() => Saves.LoadSave(true)).error);
        Progress progress = Saves.LoadSaveOrCreateNew();
        Assert.Equal(Progress.CreateDefaultSave().Serialize(), progress.Serialize());
    }

    [Fact]
    public void ASaveUploadedToTheServerIsRestoredIntoAnEmptyMachineAfterSignIn()
    {
        Assert.Null(SaveInfoRequest.CreateSaveInfoRequest());
        Assert.Null(LoadSaveRequest.CreateLoadSaveRequest());
        StartGame();
        SignIn();
        The.progress.campaigns[Campaign.FirstCampaign].CompleteLevel(9);
        Saves.SoftSave();
        Assert.DoesNotContain("POST /save/upload", server.requests);
        Saves.SaveProgressToServerIfNeeded();
        Engine.Frame();
        // Assert.Single with a value expects exactly one such request: SoftSave uploads nothing,
        // the first check uploads once, and the second finds nothing new to send.
        Assert.Single(server.requests, "POST /save/upload");
        Saves.SaveProgressToServerIfNeeded();
        Engine.Frame();
        Assert.Single(server.requests, "POST /save/upload");

        PlayerPrefs.DeleteAll();
        Auth.currentAuth = null;
        The.progress = null;
        StartGame();
        Assert.Equal(0, (int)The.progress.campaigns[Campaign.FirstCampaign].maxUnlockedLevelIndex);
        SignIn();
        // On the emptied machine the level starts at 0; after sign-in and 0.2 seconds the uploaded
        // level 10 is back and saved locally.
        Engine.Run(0.2f);
        Assert.Equal(10, (int)The.progress.campaigns[Campaign.FirstCampaign].maxUnlockedLevelIndex);
        Assert.True(Saves.HasSave());
    }
}
