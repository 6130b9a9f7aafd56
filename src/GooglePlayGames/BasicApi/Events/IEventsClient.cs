using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Both fetches take a DataSource, so a caller chooses whether cached events may be returned.
    /// IncrementEvent takes a uint, so it can only add steps, never subtract them, and it returns
    /// no status or callback to confirm the increment.
    /// </summary>
    public interface IEventsClient
    {

        /// <summary>
        ///   Fetches all the events for the current user.
        /// </summary>
        /// <param name='source'>
        ///   the source for fetching the event.
        /// </param> 
        /// <param name='callback'>
        ///   the callback that will be called when the operation is completed.
        /// </param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        ///   Fetches a particular event
        /// </summary>
        /// <param name='source'>
        ///   the source for fetching the event.
        /// </param>
        /// <param name='eventId'>
        ///   The event id to fetch
        /// </param>
        /// <param name='callback'>
        ///   the callback that will be called when the operation is completed.
        /// </param>
        void FetchEvent(DataSource source, string eventId,
            Action<ResponseStatus, IEvent> callback);

        /// <summary>
        ///   Increments the event.
        /// </summary>
        /// <param name='eventId'>
        ///   The event id to increment
        /// </param>
        /// <param name='stepsToIncrement'>
        ///   Number of steps to increment
        /// </param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
