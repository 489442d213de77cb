/*
 * Records a sent email as a serializable event whose type is always EmailSent, with a description
 * and recipient strings.
 */
using System;

namespace DataNet
{   
    [Serializable]
    public class EmailEventInformation : EventInformation
    {
        /// <summary>
        /// The recipients the email reached and the ones it failed for, each kept as a single
        /// string.
        /// </summary>
        public string SuccessRecipientsString, FailRecipientsString;
        public EmailEventInformation(string eDescription, string eSuccessRecipientsString, string eFailRecipientsString)
            :base(EventTypeEnum.EmailSent)
        {
            EventDescription = eDescription;
            SuccessRecipientsString = eSuccessRecipientsString;
            FailRecipientsString = eFailRecipientsString;
        }
    }
}
