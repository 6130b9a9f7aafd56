namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Hidden is 1, so the zero default is not a visibility.
    /// </summary>
    public enum EventVisibility
    {
        Hidden = 1, // Match the constants of the Play Games SDK 
        Revealed = 2 // the constant are verifiable at https://developers.google.com/android/reference/com/google/android/gms/games/event/Event
    }
}
