using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Fetches report a ResponseStatus through callbacks. Increments return nothing.
    /// </summary>
    public interface IEventsClient
    {

        /**
         * Asynchronously fetches all events available for the current user.
         */
        void FetchAllEvents( DataSource source, System.Action<ResponseStatus, List<IEvent>>
            callback);

        /**
         * Asynchronously fetches the event with the given ID.
         */
        void FetchEvent( DataSource source, string eventId,
            System.Action<ResponseStatus, IEvent> callback);

        /**
         * Increments the event with the given ID by the specified number of steps.
         */
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
