namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// R is limited to Result, so each delivered result exposes getStatus.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        /// <summary>
        /// Called when the Result is ready.
        /// </summary>
        void onResult(R result);
    }
}
