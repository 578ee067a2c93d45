/// <summary>
/// Holds the shared enumerations for languages, campaigns, build targets, game kinds, colours and
/// tutorials. Campaign's order matters, because Progress takes the largest key as the furthest
/// unlocked campaign.
/// </summary>
public enum Language {
    English,
    Russian,
    Chinese,
    Latvian,
    Spanish,
    Dutch,
    German,
    French
}

public enum Campaign {
    FirstCampaign,
    SecondCampaign,
    ThirdCampaign,
    FourthCampaign,
    Update
}

public enum MultiplayerKind {
    Deathmatch
}

public enum BuildTargetGroupDaldeRio {
    Standalone,
    Android,
    iOS
}

public enum GameKind {
    Campaign,
    LevelEditor,
    CheckedLevels,
    UncheckedLevels
}

public enum ColorKind {
    None,
    Red,
    Green,
    Blue,
    Yellow
}

public enum TutorialKind {
    None,
    Tap,
    Swap
}
