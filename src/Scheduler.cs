/*
 * Runs one background thread that raises SchedulerEvent as each queued calendar entry falls due,
 * earliest first. addEvent, clear and exit change the sorted queue under its lock and then signal
 * the wait handle, so the sleeping thread wakes and works out its wait again. start must be called
 * once after construction to launch the thread. Handlers run on that thread while the queue lock
 * is held, so other threads calling these methods block until the handlers return.
 */
using System;
using System.Collections.Generic;
using System.Threading;


namespace TrayCalendar
{
    public class SchedulerEventArgs : EventArgs
    {
        public DateTime date;
        public CalendarEvent calEvent;
        public bool nagger;

        public SchedulerEventArgs(DateTime date, CalendarEvent calEvent, bool nagger)
        {
            this.date = date;
            this.calEvent = calEvent;
            this.nagger = nagger;
        }
    }

    public delegate void SchedulerEventHandler(object sender, SchedulerEventArgs e);

    class Scheduler
    {
        Thread schedulerThread;
        /// <summary>
        /// Auto-reset: each Set releases one WaitOne. A Set that arrives before the thread waits is
        /// kept, so the next wait returns at once and the change is not missed.
        /// </summary>
        EventWaitHandle wh = new AutoResetEvent(false);
        /// <summary>
        /// Keyed by due time, so the first entry is the next to fire. Keys must be unique, which
        /// addEvent ensures.
        /// </summary>
        SortedList<DateTime, CalendarEvent> messageQueue = new SortedList<DateTime, CalendarEvent>();
        private bool stop;

        public Scheduler()
        {
            Logger.Log("Shceduler created");

            schedulerThread = new Thread(new ThreadStart(ThreadFunc));
        }

        public void start()
        {
            schedulerThread.Start();
            
            Logger.Log("Schedular started");
        }

        public void clear()
        {
            Logger.Log("Schedular clearing");

            lock (messageQueue)
            {
                messageQueue.Clear();
            }
            wh.Set();

            Logger.Log("Schedular cleared");
        }

        public void addEvent(DateTime date, CalendarEvent calEvent)
        {
            lock (messageQueue)
            {
                try
                {
                    DateTime limit;

                    // Each new entry is pushed 5 seconds later for every entry already queued, so
                    // entries added together fire spread out. For example, with 2 entries queued
                    // and a past date, the due time is now plus 10 seconds.
                    if (date > DateTime.Now)
                        limit = date + TimeSpan.FromSeconds(messageQueue.Count * 5);
                    else
                        limit = DateTime.Now + TimeSpan.FromSeconds(messageQueue.Count * 5);

                    // A due time already taken moves on by 5 seconds, so no event is dropped.
                    while (messageQueue.ContainsKey(limit))
                        limit += TimeSpan.FromSeconds(5);

                    Logger.Log("Schedular addEvent: " + limit.ToString() + " " + calEvent.Name);
 
                    messageQueue.Add(limit, calEvent); 
                }
                catch (Exception)
                {
                }
            }
            wh.Set();
        }

        public void exit()
        {
            Logger.Log("Schedular exit");

            lock (messageQueue)
            {
                messageQueue.Clear();
                // The loop tests stop only at its top, so the Set below is needed to end a wait
                // that could otherwise have no time limit.
                stop = true;
            }

            wh.Set();
        }

        public event SchedulerEventHandler SchedulerEvent;

        private void ThreadFunc()
        {
            while (!stop)
            {
                int timeout = 0;

                // Any exception, including one thrown by a handler, is swallowed here, and the
                // loop goes on with the next entry.
                try
                {
                    {
                        lock (messageQueue)
                        {
                            if (messageQueue.Count == 0)
                            {
                                // -1 makes WaitOne wait with no time limit until addEvent, clear
                                // or exit signals.
                                timeout = -1;
                            }
                            else
                            {
                                IEnumerator<KeyValuePair<DateTime, CalendarEvent>> e = messageQueue.GetEnumerator();
                                if (e.MoveNext())
                                {
                                    KeyValuePair<DateTime, CalendarEvent> first = e.Current;

                                    DateTime date = first.Key;

                                    if (DateTime.Now >= date)
                                    {
                                        // Removed before the handlers run, so an entry whose
                                        // handler throws does not fire again.
                                        messageQueue.Remove(date);
                                        if (this.SchedulerEvent != null)
                                        {
                                            CalendarEvent calEvent = first.Value;
                                            // The nagger flag comes from the AllDayReminder
                                            // setting of the entry's category.
                                            SchedulerEvent(this, new SchedulerEventArgs(date, calEvent, calEvent.Category.AllDayReminder));
                                        }

                                        // Skips the wait, so several entries that are already due
                                        // fire back to back before the thread sleeps again.
                                        continue;
                                    }
                                    else
                                    {
                                        TimeSpan timespan = date - DateTime.Now;
                                        // An entry further ahead than int milliseconds reach
                                        // is waited for in steps.
                                        timeout = (int)Math.Min(timespan.TotalMilliseconds, int.MaxValue);

                                        // The clock can pass the due time between the check above
                                        // and the subtraction, which gives a negative span. Zero
                                        // makes the wait return at once, and the next pass fires
                                        // the entry.
                                        timeout = (timeout > 0) ? timeout : 0;
                                    }
                                }
                                else
                                {
                                    timeout = -1;
                                }
                            }
                        }

                        try
                        {
                            Logger.Log("Schedular going to sleep:" + timeout);
                            wh.WaitOne(timeout);
                            Logger.Log("Schedular wakeup");
                        }
                        catch (ThreadInterruptedException)
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
