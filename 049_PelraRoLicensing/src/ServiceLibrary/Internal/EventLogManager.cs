using System;
using System.Collections.Generic;
using System.Linq;
using PelraRo.Licensing.Interfaces;

namespace PelraRo.Licensing.ServiceLibrary.Internal
{
    // This class is responsible for managing Event Log Entries.
    internal sealed class EventLogManager
    {
        // This process is triggered when the number of entries reaches the limit..
        private const int _numberOfEntriesThatTriggerSummarization = 1000;

        // Read the Event Log Entries parsing the file to become deserialized according to the data type.
        public static IEnumerable<EventLogEntry> ReadEventLogEntries()
        {
            return (EventLogEntryDataStore.ReadObject());
        }

        public static void Clear()
        {
            // Clear holds the event log lock while calling Append, which takes the same lock
            // again, so the lock must allow re-entry by the same thread.
            LockManager.Lock(Locks.EventLogEntry);
            try
            {
                var eventLogEntries = EventLogEntryDataStore.ReadObject();
                EventLogEntryDataStore.Delete();
                // The new log starts with a single entry that records how many entries were
                // removed.
                Append(new EventLogEntry(DateTime.UtcNow, EventLogEntryMessage.EventLogCleared, eventLogEntries.Count()));
            }
            finally
            {
                LockManager.Unlock(Locks.EventLogEntry);
            }
        }

        public static void Append(EventLogEntry eventLogEntry)
        {
            LockManager.Lock(Locks.EventLogEntry);
            try
            {
                // If the EventLog entries file has reached a limit of 1,000, then the event log entry are summarized.
                List<EventLogEntry> entries = new List<EventLogEntry>(EventLogEntryDataStore.ReadObject());
                // Thresholds in days, from oldest to newest. Each pass folds entries older than
                // the threshold into summaries. It stops once the count is 1000 or below, or after
                // the 1-day pass, so the log can still exceed the limit.
                int[] aging = { 120, 90, 60, 30, 15, 10, 5, 2, 1 };
                int i = 0;
                while (entries.Count > _numberOfEntriesThatTriggerSummarization && i < aging.GetLength(0))
                {
                    // Summarize the event log entries since they exceeded the limit.
                    entries = SummarizeOldEntries(entries, aging[i++]);
                }
                // The new entry is added after summarization, so it is never summarized in the
                // same call.
                entries.Add(eventLogEntry);
                EventLogEntryDataStore.WriteObject(entries);

                // If the event log entry inserted is an UseCountExceeded, it will append also to the Server Status Info in the occurrence
                // to show as occurrences under the server profile
                if (eventLogEntry.Message == EventLogEntryMessage.UseCountExceeded)
                {
                    // For UseCountExceeded, Data must be an object array with the product id at
                    // index 2 and the version string at index 3.
                    ServerStatusInfoManager.AppendUseCountExceededOccurrence(new Product(((object[])eventLogEntry.Data)[2] as string, new Version(((object[])eventLogEntry.Data)[3] as string)), eventLogEntry.TimeStamp);
                }
            }
            finally
            {
                LockManager.Unlock(Locks.EventLogEntry);
            }
        }

        /// <summary>
        /// Every entry older than the cutoff is replaced by one summary entry per message. Newer
        /// entries are kept unchanged and follow the summaries in timestamp order.
        /// </summary>
        private static List<EventLogEntry> SummarizeOldEntries(List<EventLogEntry> entries, int eventAgingThreshold)
        {
            //Result will contain regular entries and summarized entries.
            List<EventLogEntry> result = new List<EventLogEntry>();

            // Single value used for operations
            DateTime now = DateTime.UtcNow;
            // For example, a threshold of 30 sets the cutoff 30 days before now, in UTC.
            DateTime oldActivityCutoffDateTime = now.Subtract(new TimeSpan(eventAgingThreshold, 0, 0, 0));
            // Group by message event and corresponding summarization flag
            var eventByMessageAndSummaryFlag = from x in entries where x.TimeStamp < oldActivityCutoffDateTime group x by new { x.Message, x.IsSummary } into g orderby g.Key.Message select g;

            // Online summarization, add summary entry for each eligible regular entry.

            // Create a dictionary of each summarized message and summarized entry for lookup purpose only,
            // this is needed later to apply summarization totals for message types found in both types of entries.
            var summaryMessagesLookup = new Dictionary<EventLogEntryMessage, EventLogEntry>();
            int count;
            DateTime lastOccurrence;
            // Loop until now:
            //      Select all regular entries older than the aging threshold.
            //      Summarize all entries for "count" and "lastOccurrence"
            foreach (var groupRegularEntries in eventByMessageAndSummaryFlag)
            {
                // Normal entries.
                if (!groupRegularEntries.Key.IsSummary)
                {
                    count = 0;
                    // Starting from now, the loop keeps the earliest timestamp. Despite the name,
                    // lastOccurrence holds the oldest occurrence in the group.
                    lastOccurrence = DateTime.UtcNow;
                    // Count and Sum
                    foreach (var entry in groupRegularEntries)
                    {
                        count = count += 1;
                        if (entry.TimeStamp < lastOccurrence)
                        {
                            lastOccurrence = entry.TimeStamp;
                        }
                    }
                    // Summary Data is laid out as count, earliest occurrence, then cutoff. The
                    // summary code below reads these by index 0, 1 and 2.
                    summaryMessagesLookup.Add(groupRegularEntries.Key.Message, new EventLogEntry(oldActivityCutoffDateTime, groupRegularEntries.Key.Message, count, lastOccurrence, oldActivityCutoffDateTime));
                }
            }

            // Online summarization, add summary entry for each eligible summary entry.
            foreach (var groupSummaryEntries in eventByMessageAndSummaryFlag)
            {
                // Summary entries.
                if (groupSummaryEntries.Key.IsSummary)
                {
                    // Single throws if two older summaries share one message. Each pass replaces
                    // them with a single summary per message.
                    var entries1 = groupSummaryEntries.Single();
                    //If there were no normal entries summarized skip this step
                    if (!summaryMessagesLookup.ContainsKey(groupSummaryEntries.Key.Message))
                    {
                        summaryMessagesLookup.Add(groupSummaryEntries.Key.Message,
                            new EventLogEntry(oldActivityCutoffDateTime, entries1.Message, (int)((object[])entries1.Data)[0],
                                (DateTime)((object[])entries1.Data)[1], oldActivityCutoffDateTime));
                    }
                    else
                    {
                        var existingEntry = summaryMessagesLookup[groupSummaryEntries.Key.Message];
                        // Counts are added together. The earliest occurrence comes from the older
                        // summary, and the cutoff is kept from the new one.
                        var summary = new EventLogEntry(oldActivityCutoffDateTime, existingEntry.Message, (int)((object[])existingEntry.Data)[0] + (int)((object[])entries1.Data)[0],
                                (DateTime)((object[])entries1.Data)[1], (DateTime)((object[])existingEntry.Data)[2]);
                        summaryMessagesLookup[groupSummaryEntries.Key.Message] = summary;
                    }
                }
            }

            // We need to return the entries ordered by timestamp.
            var orderedSummaryEntries = from x in summaryMessagesLookup.Values orderby x.TimeStamp select x;
            result.AddRange(orderedSummaryEntries);
            var orderedEntries = from x in entries where x.TimeStamp >= oldActivityCutoffDateTime orderby x.TimeStamp select x;
            result.AddRange(orderedEntries);
            return result;
        }
    }
}
