using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// Main API for the Stats API. Use this to access player and game
    /// stats data for the currently signed in player.
    /// </summary>
    public interface Stats
    {
        /// <summary>
        /// Retrieve the stats for the currently signed in user.
        /// </summary>
        /// <param name="googleApiClient">API client to retrieve the stats from.</param>
        /// <param name="forceReload">If true, locally cached data is cleared and the latest
        /// data is fetched from the server.</param>
        /// <returns>A pending result representing the stats for the currently signed in player.</returns>
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient googleApiClient,
                                                     bool forceReload);
    }

    /// <summary>
    /// The result of retrieving stats. This object will contain the stats about the player and the
    /// game.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : Result
    {
        /// <summary>
        /// Get the player stats for the retrieved player.
        /// </summary>
        PlayerStats getPlayerStats();
    }
}
