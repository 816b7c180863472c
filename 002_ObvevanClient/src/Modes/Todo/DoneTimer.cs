using System;
using System.Windows.Threading;
using Obvevan.Client.Controls;

namespace Obvevan.Client.Modes.Todo
{
    /// <summary>
    /// The countdown of an action ticked done: its entry shows the minutes left and stays in the
    /// list until TimeOut, so a tick made by mistake can still be undone there.
    /// </summary>
    internal class DoneTimer
    {
        private const int Minutes = 3;

        private readonly DispatcherTimer timer;
        private int minutesLeft;

        internal DoneTimer(ExpandableItem item)
        {
            Item = item;
            timer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(1) };
            timer.Tick += OnTick;
        }

        internal ExpandableItem Item { get; private set; }

        internal event Action<DoneTimer> TimeOut;

        internal void Start()
        {
            minutesLeft = Minutes;
            Item.TimerTick = minutesLeft;
            timer.Start();
        }

        /// <summary>
        /// The entry no longer shows a countdown.
        /// </summary>
        internal void Stop()
        {
            timer.Stop();
            Item.TimerTick = 0;
        }

        private void OnTick(object sender, EventArgs e)
        {
            minutesLeft--;
            Item.TimerTick = minutesLeft;
            if (minutesLeft <= 0)
            {
                timer.Stop();
                if (TimeOut != null)
                {
                    TimeOut(this);
                }
            }
        }
    }
}
