namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Values start at 1, so the default 0 is not a member.
    /// </summary>
    public enum LeaderboardCollection
    {
        Public = 1,          //Match the constants of the Play Games SDK 
        Social = 2            //  the constants can be verified at https://developers.google.com/android/reference/com/google/android/gms/games/leaderboard/LeaderboardVariant
    }
}
