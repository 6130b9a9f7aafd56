namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Found supplies full details but Lost only the id, so match lost endpoints to found ones by
    /// id.
    /// </summary>
    public interface IDiscoveryListener
    {

        /// <summary>
        ///   Called when an endpoint is discovered.
        /// </summary>
        /// <param name='discoveredEndpoint'>
        ///   A newly discovered endpoint.
        /// </param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        ///   Called when an endpoint is lost.
        /// </summary>
        /// <param name='lostEndpointId'>
        ///   The endpoint id of the lost endpoint.
        /// </param>
        void OnEndpointLost(string lostEndpointId);
    }
}
