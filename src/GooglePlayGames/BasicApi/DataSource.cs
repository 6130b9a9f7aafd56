namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// ReadCacheOrNetwork is 0, so it is the default source.
    /// </summary>
    public enum DataSource
    {
        ReadCacheOrNetwork, /* Use the network only if the data in the cache are stale */
        ReadNetworkOnly /* Only fetch the data from the network */
    }
}
