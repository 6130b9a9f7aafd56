namespace GooglePlayGames.BasicApi
{

    /// <summary>
    /// Daily is 1, so an unset value of 0 names no span.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        Daily = 1,      // Match the constants of the Play Games SDK 
        Weekly = 2,      //  the constants can be verified at https://developers.google.com/android/reference/com/google/android/gms/games/leaderboard/LeaderboardVariant
        AllTime = 3
    }
}
