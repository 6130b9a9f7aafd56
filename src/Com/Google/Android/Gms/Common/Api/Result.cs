namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Every request outcome implements this; ResultCallback accepts only these types.
    /// </summary>
    public interface Result
    {
        /// <summary>
        /// Returns a status object that represents the high level status of the request.
        /// </summary>
        Status getStatus();
    }
}
