using System;

namespace DataNet
{
    /// <summary>
    /// A person that alarms are sent to
    /// </summary>
    [Serializable]
    public class ContactInformation : BaseContactInformation
    {
        // How many rounds an SMS is resent to this contact
        public short NumberOfResend;

        // One for each DayOfWeek
        public bool[] WorkingDays = { true, true, true, true, true, true, true };
        /// <summary>
        /// The defaults cover the whole day: TimeOfDay is always below one day, and both bounds are
        /// compared inclusively.
        /// </summary>
        public TimeSpan StartWorkingTime = TimeSpan.Zero;
        public TimeSpan EndWorkingTime = TimeSpan.FromDays(1);

        /// <summary>
        /// Checks to see if the present time falls on one of the contact's working days, between its working hours
        /// </summary>
        public bool ContactIsWorking()
        {
            DateTime Now = DateTime.Now;
            // DayOfWeek runs from Sunday = 0, so WorkingDays[0] is Sunday. A range with Start
            // after End matches no time at all; it does not wrap past midnight.
            return WorkingDays[(int)Now.DayOfWeek] && Now.TimeOfDay >= StartWorkingTime && Now.TimeOfDay <= EndWorkingTime;
        }
    }
}
