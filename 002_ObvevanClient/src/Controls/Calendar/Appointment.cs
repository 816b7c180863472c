namespace Obvevan.Client.Controls.Calendar
{
    using System;
    using System.Windows.Media;

    /// <summary>
    /// One entry of the month calendar; its start decides the day it is shown on.
    /// </summary>
    internal class Appointment
    {
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public string Subject { get; set; }

        public string Details { get; set; }

        public bool Done { get; set; }

        public Color Color { get; set; }
    }
}
