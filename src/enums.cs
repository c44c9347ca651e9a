/// <summary>
/// Enumerations shared across the game for menu windows, announcements, GUI screens, stats modes
/// and country groups.
/// </summary>
public enum MenuWnd {
    None,
    Main,
    Championship,
    Arcade,
    PrepareToMatch,
    TeamSelection,
    OpponentSelection,
    CountryStats,
    Settings
}

/// <summary>
/// Kinds of announcement, from a missed shot to game over.
/// </summary>
public enum AnnouncementType {
    Missed,
    Score,
    HotScore,
    GameOver
}

/// <summary>
/// Empty is first, so it is the default value 0.
/// </summary>
public enum GuiScreenType {
    Empty,
    Main,
    Settings,
    Teams,
    Opponents,
    Prepare,
    StandingsByGroup,
    StandingsOverall,
    ChampionshipHUD,
    ArcadeHUD,
    GameoverChamp,
    GameoverArcade,
    Pause
}

/// <summary>
/// Selects grouped or overall standings.
/// </summary>
public enum CountryStatsMode {
    Groups,
    Overall
}

/// <summary>
/// Letters A to I, followed by Z as the last value.
/// </summary>
public enum CountryGroupName {
    A,
    B,
    C,
    D,
    E,
    F,
    G,
    H,
    I,
    Z
}
