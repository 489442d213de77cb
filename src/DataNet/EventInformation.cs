using System;
using System.Collections.Generic;

namespace DataNet
{
    /// <summary>
    /// One event of a node: online, run, e-mail sent, SMS sent...
    /// </summary>
    [Serializable]
    public class EventInformation
    {
        public EventTypeEnum EventType;
        public DateTime EventTime = DateTime.Now;
        public string EventDescription;

        public EventInformation(EventTypeEnum EventType)
        {
            this.EventType = EventType;
        }
    }

    /// <summary>
    /// The event log of a node
    /// </summary>
    [Serializable]
    public class EventInformationList : List<EventInformation>
    {
        public void UpdateEventInfoList(EventInformationList EventList, DateTime DateOfTheDay)
        {
            // Only events of DateOfTheDay are taken. An event counts as already logged only when
            // both its time and its type match, so two event types at the same instant are both
            // kept.
            DailyListUpdater.Update(this, EventList, DateOfTheDay, delegate(EventInformation EventInfo) { return EventInfo.EventTime; },
                delegate(EventInformation EventInfo, EventInformation OtherEventInfo) { return EventInfo.EventType == OtherEventInfo.EventType; });
        }
    }

    static class DailyListUpdater
    {
        /// <summary>
        /// Adds each item of SourceList of the given day (of any day when DateOfTheDay is DateTime.MinValue) that TargetList does not hold yet
        /// </summary>
        /// <param name="SameItem">Tells whether two items of the same time are the same item; null when the time alone tells</param>
        public static void Update<T>(List<T> TargetList, List<T> SourceList, DateTime DateOfTheDay, Func<T, DateTime> TimeOf, Func<T, T, bool> SameItem)
        {
            // A null source list adds nothing and leaves TargetList unchanged.
            if (SourceList == null)
            {
                return;
            }
            foreach (T Item in SourceList)
            {
                // Items added earlier in this loop are seen by Exists, so a repeat inside
                // SourceList is also added only once.
                if ((DateOfTheDay == DateTime.MinValue || TimeOf(Item).Date == DateOfTheDay.Date) &&
                    !TargetList.Exists(delegate(T ListItem) { return TimeOf(ListItem) == TimeOf(Item) && (SameItem == null || SameItem(ListItem, Item)); }))
                {
                    TargetList.Add(Item);
                }
            }
        }
    }
}
