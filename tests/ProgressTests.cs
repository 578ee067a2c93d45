/*
 * Checks campaign progress and level and tutorial data, both as objects and through their JSON
 * form, including saves with a missing campaign, unreadable level keys and unknown enum names.
 * These tests do not derive from GameTest and use no engine objects.
 */
using System.Collections.Generic;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void CampaignProgressUnlocksCompletesAndSurvivesAJsonRoundTrip()
    {
        var campaign = new CampaignProgress();
        // Unlocking 2 after 5 keeps the maximum at 5, and completing level 7 unlocks 8, the next
        // index.
        campaign.UnlockLevel(5);
        campaign.UnlockLevel(2);
        Assert.Equal(5, (int)campaign.maxUnlockedLevelIndex);
        campaign.CompleteLevel(7);
        Assert.Equal(8, (int)campaign.maxUnlockedLevelIndex);
        Assert.False(campaign.GetLevelProgress(3).IsCompleted());
        // Level 3 counts as completed once it has a score of 120.
        campaign.GetLevelProgress(3).MaxScores = 120;
        Assert.True(campaign.GetLevelProgress(3).IsCompleted());

        Progress progress = Progress.CreateDefaultSave();
        progress.campaigns[Campaign.FirstCampaign] = campaign;
        progress.campaigns[Campaign.SecondCampaign] = new CampaignProgress();
        Progress back = Progress.Deserialize(progress.Serialize());

        Assert.Equal(progress.Serialize(), back.Serialize());
        Assert.Equal(120, back.campaigns[Campaign.FirstCampaign].GetLevelProgress(3).MaxScores);
        // SecondCampaign is the highest campaign in the save, so it counts as the maximum unlocked
        // one even at level 0; the packed description is that campaign and its level, while
        // GetDescription lists every campaign as name, colon, level and semicolon.
        Assert.Equal(Campaign.SecondCampaign, back.GetMaxUnlockedCampaign());
        Assert.Equal("SecondCampaign 0", back.GetPackedNiceDescription());
        Assert.Equal("FirstCampaign: 8; SecondCampaign: 0; ", back.GetDescription());
        Assert.Equal("", PintHelper.MemberPath);
    }

    [Fact]
    public void ASaveWithoutTheFirstCampaignGetsItBackAndUnreadableLevelKeysBecomeLevelZero()
    {
        // Only ThirdCampaign is present and its level key "x" is not a number, so the scores land
        // under index 0; Check then adds FirstCampaign at level 0.
        Progress progress = Progress.Deserialize("{\"campaigns\":{\"ThirdCampaign\":{\"levelProgress\":{\"x\":{\"MaxScores\":9}},\"maxUnlockedLevelIndex\":4}}}");
        Assert.Equal(9, progress.campaigns[Campaign.ThirdCampaign].levelProgress[0].MaxScores);
        progress.Check();
        Assert.Equal(0, (int)progress.campaigns[Campaign.FirstCampaign].maxUnlockedLevelIndex);
        Assert.Equal("ThirdCampaign 4", progress.GetPackedNiceDescription());
    }

    [Fact]
    public void LevelRowsAndTutorialStepsSurviveAJsonRoundTrip()
    {
        var row = new Row { cells = new List<CellConfig> { new CellConfig { colorKind = ColorKind.Red }, new CellConfig { colorKind = ColorKind.Blue } } };
        Row rowBack = Row.Deserialize(row.Serialize());
        Assert.Equal(new[] { ColorKind.Red, ColorKind.Blue }, rowBack.cells.ConvertAll(c => c.colorKind));
        // An empty object leaves cells null rather than an empty list.
        Assert.Null(Row.Deserialize("{}").cells);

        var step = new TutorialStep
        {
            tutorialKind = TutorialKind.Swap,
            colorKind = ColorKind.Green,
            rows = new List<TutorialRow> { new TutorialRow { cells = new List<TutorialCell> { new TutorialCell { highlighted = true }, new TutorialCell() } } }
        };
        TutorialStep stepBack = TutorialStep.Deserialize(step.Serialize());
        Assert.Equal(step.Serialize(), stepBack.Serialize());
        Assert.True(stepBack.rows[0].cells[0].highlighted);
        Assert.False(stepBack.rows[0].cells[1].highlighted);
    }

    [Fact]
    public void AnUnknownKindIsLoggedAndTheRestOfTheStepStillLoads()
    {
        // Jump is no TutorialKind, so the kind falls back to None while colorKind still loads, and
        // the empty row keeps null cells.
        TutorialStep step = TutorialStep.Deserialize("{\"tutorialKind\":\"Jump\",\"colorKind\":\"Yellow\",\"rows\":[{}]}");
        Assert.Equal(TutorialKind.None, step.tutorialKind);
        Assert.Equal(ColorKind.Yellow, step.colorKind);
        Assert.Null(step.rows[0].cells);
    }
}
