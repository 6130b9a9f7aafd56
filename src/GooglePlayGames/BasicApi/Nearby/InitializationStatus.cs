namespace GooglePlayGames.BasicApi.Nearby
{   
    /// <summary>
    /// Initialization status enum.
    /// Sadly, this is a one on one mapping from the SDK indicating that the public
    /// values return can't be namespaced.  
    /// //https://developers.google.com/android/reference/com/google/android/gms/nearby/connection/Connections
    /// //https://developer.apple.com/library/ios/documentation/CoreFoundation/Conceptual/CFErrorRef/#//apple_ref/c/tdef/CFErrorDomain
    /// </summary>
    public enum InitializationStatus {
        /// <summary>
        /// Success is 0 and the default; members map one to one onto the SDK values, so keep this
        /// order.
        /// </summary>
        Success,
        VersionUpdateRequired,
        InternalError
    }

}
