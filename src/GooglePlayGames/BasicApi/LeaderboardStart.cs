namespace GooglePlayGames.BasicApi
{

    /// <summary>
    /// Numbering starts at 1, so default(LeaderboardStart) matches neither member.
    /// </summary>
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2  // the value match the constants of the Play Games SDK the constants can be verified at https://developers.google.com/android/reference/com/google/android/gms/games/leaderboard/LeaderboardVariant
    }
}
