using System;

namespace Obvevan.Client.Controls.Calendar
{
    /// <summary>
    /// Event args for when the month changes.
    /// </summary>
    public struct MonthChangedEventArgs
    {
        /// <summary>
        /// Gets or sets a DateTime representing the first day of the previously displayed month.
        /// </summary>
        /// <value>A DateTime representing the first day of the previously displayed month.</value>
        public DateTime OldDisplayStartDate;

        /// <summary>
        /// Gets or sets a DateTime representing the first day of the newly displayed month.
        /// </summary>
        /// <value>A DateTime representing the first day of the newly displayed month.</value>
        public DateTime NewDisplayStartDate;
    }

    /// <summary>
    /// EventArgs for the NewAppointment event.
    /// </summary>
    public struct NewAppointmentEventArgs
    {
        /// <summary>
        /// Gets or sets a DateTime for the start of the event.
        /// </summary>
        /// <value>A DateTime for the start of the event.</value>
        public System.Nullable<DateTime> StartDate;

        /// <summary>
        /// Gets or sets a DateTime for the end of the event.
        /// </summary>
        /// <value>A DateTime for the end of the event.</value>
        public System.Nullable<DateTime> EndDate;

        /// <summary>
        /// Gets or sets an int that represents the CandidateId.
        /// </summary>
        /// <value>An int that represents the CandidateId.</value>
        public System.Nullable<int> CandidateId;

        /// <summary>
        /// Gets or sets an int that represents the RequirementId.
        /// </summary>
        /// <value>An int that represents the RequirementId.</value>
        public System.Nullable<int> RequirementId;
    }
}
