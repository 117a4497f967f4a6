/*
 * Repeats reminders on its own thread. SchedulerEvent queues a Nag for each nagging reminder. The
 * thread raises NaggerEvent for each due Nag, reschedules it one interval on, drops it once that
 * passes midnight, and sleeps until the earliest due time. Callers and the thread share nags under
 * lock(nags), and each change ends with wh.Set() to wake the thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace TrayCalendar
{
    public delegate void NaggerEventHandler(object sender, SchedulerEventArgs e);

    /// <summary>
    /// Repeats the scheduler's reminders whose nagger flag is set (the category's AllDayReminder):
    /// each is raised again as NaggerEvent every AllDayReminderInterval minutes of its category for
    /// the rest of the day it came on, until clear() or exit().
    /// </summary>
    class Nagger
    {
        private class Nag
        {
            public DateTime due;
            public DateTime dayEnd;
            public SchedulerEventArgs args;
        }

        Thread naggerThread;
        /// <summary>
        /// Keeps a Set until the thread next waits, so changes made during a pass still wake it.
        /// </summary>
        EventWaitHandle wh = new AutoResetEvent(false);
        List<Nag> nags = new List<Nag>();
        private bool stop;

        public Nagger()
        {
            Logger.Log("Nagger created");

            naggerThread = new Thread(new ThreadStart(ThreadFunc));
        }

        public event NaggerEventHandler NaggerEvent;

        public void start()
        {
            naggerThread.Start();

            Logger.Log("Nagger started");
        }

        public void clear()
        {
            Logger.Log("Nagger clearing");

            lock (nags)
            {
                nags.Clear();
            }
            wh.Set();
        }

        public void exit()
        {
            Logger.Log("Nagger exit");

            lock (nags)
            {
                nags.Clear();
                stop = true;
            }
            wh.Set();
        }

        /// <summary>
        /// Handler for Scheduler.SchedulerEvent.
        /// </summary>
        public void SchedulerEvent(object sender, SchedulerEventArgs e)
        {
            if (e.nagger)
            {
                Nag nag = new Nag();
                nag.args = e;
                nag.dayEnd = DateTime.Now.Date.AddDays(1);
                // A reminder at 09:00 with a 45-minute interval is first repeated at 09:45.
                nag.due = DateTime.Now.AddMinutes(e.calEvent.Category.AllDayReminderInterval);

                lock (nags)
                {
                    nags.Add(nag);
                }
                wh.Set();
            }
        }

        private void ThreadFunc()
        {
            while (!stop)
            {
                int timeout = -1;

                lock (nags)
                {
                    DateTime now = DateTime.Now;
                    foreach (Nag nag in nags.ToArray())
                    {
                        if (nag.due <= now)
                        {
                            try
                            {
                                // Raised on the nagger thread with the lock held.
                                if (NaggerEvent != null)
                                {
                                    NaggerEvent(this, nag.args);
                                }
                            }
                            catch (Exception)
                            {
                                // as in Scheduler, a failing handler does not end the thread
                            }
                            // Taken from now, not from the old due time, so a late wake-up gives
                            // one raise, not several.
                            nag.due = now.AddMinutes(nag.args.calEvent.Category.AllDayReminderInterval);
                        }

                        // With 30 minutes, a raise at 23:45 sets due to 00:15, which is past
                        // dayEnd, so that raise was the last.
                        if (nag.due >= nag.dayEnd)
                        {
                            nags.Remove(nag);
                        }
                        else if (timeout < 0 || (nag.due - now).TotalMilliseconds < timeout)
                        {
                            // Rounded up so the wait doesn't end just short of due: 1500.2 ms
                            // gives 1501. With no Nag left, timeout stays -1, which waits until
                            // the next Set.
                            timeout = (int)Math.Ceiling((nag.due - now).TotalMilliseconds);
                        }
                    }
                }

                wh.WaitOne(timeout);
            }
        }
    }
}
