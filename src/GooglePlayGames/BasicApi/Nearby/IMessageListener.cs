namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Both callbacks identify the sender only by endpoint id; isReliableMessage tells which kind
    /// of delivery carried the bytes.
    /// </summary>
    public interface IMessageListener
    {

        /// <summary>
        ///   Called when a message is received.
        /// </summary>
        /// <param name="remoteEndpointId">
        ///   The endpoint id from where the message is received.
        /// </param>
        /// <param name="data">The data received from the endpoint</param>
        /// <param name="isReliableMessage">Whether the message is reliable</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        ///   Called when an endpoint is disconnected.
        /// </summary>
        /// <param name="remoteEndpointId">
        ///   The endpoint id that was disconnected
        /// </param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
