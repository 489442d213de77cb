using System;
using System.Collections.Generic;

namespace DataNet
{
    /// <summary>
    /// Define a Group Of Contacts
    /// </summary>
    [Serializable]
    public class GroupContactsInformation : BaseContactInformation
    {
        public List<ContactInformation> ContactList;

        // Default Constructor
        public GroupContactsInformation()
        {
            ContactList = new List<ContactInformation>();
            Name = "";
        }
        
        // Overwrited Constructor
        public GroupContactsInformation(List<ContactInformation> ContactList, string GroupName)
        {
            // GetRange copies the list, so later changes to the caller's list do not reach the
            // group. The contacts themselves are shared.
            this.ContactList = ContactList.GetRange(0, ContactList.Count);
            Name = GroupName;
        }
    }
    
    /// <summary>
    /// Define an Email Message
    /// </summary>
    [Serializable]
    public class EMailMessageInformation
    {
        [NonSerialized]
        public NodeInformation NodeInfo;
        public List<ContactInformation> ContactList;
        public List<string> AttachmentFilePathList;
        public string Subject = "";
        public string TextMessage = "";
        
        /// <summary>
        /// Overwrite Constructor: Converting NodeInfo, List<ContactInformation>, Subject, TextMessage, List<string> to EMailMessageInformation class
        /// </summary>
        /// <param name="NodeInfo">The node the message is about</param>
        /// <param name="ContactList">A List of Contacts, like Outlook Recipients</param>
        /// <param name="Subject">E-Mail Subject</param>
        /// <param name="TextMessage">E-Mail Text Message</param>
        /// <param name="AttachmentFilePathList">E-Mail Attached Files List</param>
        public EMailMessageInformation(NodeInformation NodeInfo, List<ContactInformation> ContactList, string Subject, string TextMessage, List<string> AttachmentFilePathList)
        {
            this.NodeInfo = NodeInfo;
            // This constructor keeps the caller's list as given: no duplicate check and no
            // ContactIsWorking filter.
            this.ContactList = ContactList;
            this.Subject = Subject;
            this.TextMessage = TextMessage;
            this.AttachmentFilePathList = AttachmentFilePathList;
        }
        
        /// <summary>
        /// Overwrite Constructor: Converting List<ContactInformation, GroupContactsInformation>, Subject, TextMessage to EMailMessageInformation class
        /// </summary>
        /// <param name="NodeInfo">The node the message is about</param>
        /// <param name="ContactGroupList">A List of Contacts and Groups, like Outlook Recipients and Contacts Groups</param>
        /// <param name="Subject">E-Mail Subject</param>
        /// <param name="TextMessage">E-Mail Text Message</param>
        /// <param name="AttachmentFilePathList">E-Mail Attached Files List</param>
        public EMailMessageInformation(NodeInformation NodeInfo, List<object> ContactGroupList, string Subject, string TextMessage, List<string> AttachmentFilePathList)
        {
            this.NodeInfo = NodeInfo;
            this.Subject = Subject;
            this.TextMessage = TextMessage;
            this.AttachmentFilePathList = AttachmentFilePathList;
            
            ContactList = new List<ContactInformation>();
            ContactInformation CurrentContactInfo;
            // Each item must be a ContactInformation or a GroupContactsInformation. Any other type
            // makes the cast below throw, and a null item fails on ContactGroupInfo.ContactList.
            for (int GroupContactListIndex = 0; GroupContactListIndex < ContactGroupList.Count; GroupContactListIndex++)
            {
                // Is Single Contact 
                if (ContactGroupList[GroupContactListIndex] is ContactInformation)
                {
                    CurrentContactInfo = (ContactInformation)ContactGroupList[GroupContactListIndex];
                    // Duplicates are judged with ==, which is reference equality unless
                    // ContactInformation overloads it.
                    if (ContactList.Find(delegate(ContactInformation ContactInfo) { return ContactInfo == CurrentContactInfo; }) == null)
                    { ContactList.Add(CurrentContactInfo); }
                }
                // Is Group Of Contacts
                else
                {
                    GroupContactsInformation ContactGroupInfo = (GroupContactsInformation)ContactGroupList[GroupContactListIndex];
                    if (ContactGroupInfo.ContactList.Count > 0)
                    {
                        // The else further down pairs with this if, because the foreach is its
                        // whole body. The first non-empty group is copied with no duplicate check.
                        if (ContactList.Count > 0)
                            // ***Add only Contact that are not exist
                            foreach (ContactInformation CurrentContactInfoOfGroup in ContactGroupInfo.ContactList)
                            {
                                if (ContactList.Find(delegate(ContactInformation ContactInfo) { return ContactInfo == CurrentContactInfoOfGroup; }) == null)
                                { ContactList.Add(CurrentContactInfoOfGroup); }
                            }
                            else
                            {
                                // ***Add All Contacts of the Group
                                foreach (ContactInformation ContactInfo in ContactGroupInfo.ContactList)
                                {
                                    ContactList.Add(ContactInfo);
                                }
                            }
                    }
                }
            }

            // Remove Contacts that are not working
            if (ContactList.Count > 0)
            {
                // This loop walks backwards so RemoveAt does not shift the entries still to visit.
                // It runs after merging, so a contact that is not working is dropped whichever
                // group it came from.
                for (int ContactListIndex = ContactList.Count - 1; ContactListIndex >= 0; ContactListIndex--)
                {
                    if (!ContactList[ContactListIndex].ContactIsWorking())
                    { ContactList.RemoveAt(ContactListIndex); }
                }
            }
        }
    }

    /// <summary>
    /// GSM Connection id event that send to Backend Controls
    /// </summary>
    public class GSMConnectionStatusEventArgs : EventArgs
    {
        public bool Connected;
        public GSMConnectionStatusEventArgs(Boolean Connected)
        {
            this.Connected = Connected;
        }


    }

    /// <summary>
    /// Define an SM's Message
    /// </summary>
    [Serializable]
    public class SMSMessageInformation
    {
        [NonSerialized]
        public NodeInformation NodeInfo;
        public List<ContactInformation> SMSContactList;
        public string SMSMessage = "";
        /// <summary>
        /// The cursor starts at -1 so that the first advance lands on index 0.
        /// </summary>
        public short Resends, CurrentContactIndex = -1;
        /// <summary>
        /// A resend round is scheduled 4 minutes 59 seconds after CheckAndUpdateIfMoreResends runs.
        /// </summary>
        static readonly TimeSpan ResendInterval = new TimeSpan(0, 4, 59);
        static readonly byte MaxRetries = 3;
        /// <summary>
        /// The retry budget starts at MaxRetries (3) and is refilled each time the cursor moves to
        /// a new contact.
        /// </summary>
        public byte MessageType, RetriesIfFailedToSend = MaxRetries;
        public DateTime NextSendingTime = DateTime.Now;
        public bool CancelResends;
        
        /// <summary>
        /// Overwrite Constructor: Converting List<ContactInformation>, String, Byte to SMSMessageInformation class
        /// </summary>
        /// <param name="SMSContactList">List of Contacts that will be sent the message</param>
        /// <param name="SMSMessage">SMS Message</param>
        /// <param name="MessageType">SMS Message type [0,1,1000] - Normal, Flash and Unicode</param>
        public SMSMessageInformation(List<ContactInformation> SMSContactList, string SMSMessage, byte MessageType)
        {
            CancelResends = false;
            // NodeInfo stays null with this constructor. The contact list is copied, so the
            // caller's list is not affected by later removals.
            this.SMSContactList = SMSContactList.GetRange(0, SMSContactList.Count);
            this.SMSMessage = SMSMessage;
            this.MessageType = MessageType;
        }
        
        /// <summary>
        /// Overwrite Constructor: Converting List<ContactInformation, GroupContactsInformation> to SMSMessageInformation class
        /// </summary>
        /// <param name="NodeInfo">The node the message is about</param>
        /// <param name="SMSContactGroupList">List of Contacts and Group that will be sent the message</param>
        /// <param name="SMSMessage">SMS Message</param>
        /// <param name="MessageType">SMS Message type [0,1,1000] - Normal, Flash and Unicode</param>
        public SMSMessageInformation(NodeInformation NodeInfo, List<object> SMSContactGroupList, string SMSMessage, byte MessageType)
        {
            CancelResends = false;
            this.NodeInfo = NodeInfo;
            this.SMSMessage = SMSMessage;
            this.MessageType = MessageType;
            
            // Combine The Contact and Group's Contact's Into a new List
            SMSContactList = new List<ContactInformation>();
            ContactInformation CurrentContactInfo;
            // Same merge as in the e-mail message, but contacts here are not filtered by
            // ContactIsWorking.
            for (int GroupContactListIndex = 0; GroupContactListIndex < SMSContactGroupList.Count; GroupContactListIndex++)
            {
                // Is Single Contact 
                if (SMSContactGroupList[GroupContactListIndex] is ContactInformation)
                {
                    CurrentContactInfo = (ContactInformation)SMSContactGroupList[GroupContactListIndex];
                    if (SMSContactList.Find(delegate(ContactInformation ContactInfo) { return ContactInfo == CurrentContactInfo; }) == null)
                    { SMSContactList.Add(CurrentContactInfo); }
                }
                // Is Group Of Contacts
                else
                {
                    GroupContactsInformation ContactGroupInfo = (GroupContactsInformation)SMSContactGroupList[GroupContactListIndex];
                    if (ContactGroupInfo.ContactList.Count > 0)
                    {
                        if (SMSContactList.Count > 0)
                            // ***Add only Contact that are not exist
                            foreach (ContactInformation CurrentContactInfoOfGroup in ContactGroupInfo.ContactList)
                            {
                                if (SMSContactList.Find(delegate(ContactInformation ContactInfo) { return ContactInfo == CurrentContactInfoOfGroup; }) == null)
                                { SMSContactList.Add(CurrentContactInfoOfGroup); }
                            }
                            else
                            {
                                // ***Add All Contacts of the Group
                                foreach (ContactInformation ContactInfo in ContactGroupInfo.ContactList)
                                {
                                    SMSContactList.Add(ContactInfo);
                                }
                            }
                    }
                }
            }
        }
        
        /// <summary>
        /// Get The Next Contact - Doing "CurrentContactIndex++" unconditionally.
        /// </summary>
        /// <returns>Public Class Of ContactInformation Or "=NULL"</returns>
        private ContactInformation GetNextContact()
        {
            try
            {
                // The cursor is advanced even past the end, so further calls keep returning null
                // until CheckAndUpdateIfMoreResends resets it.
                CurrentContactIndex++;
                if (CurrentContactIndex < SMSContactList.Count)
                {
                    RetriesIfFailedToSend = MaxRetries;
                    return SMSContactList[CurrentContactIndex]; // ContactInformation
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Get The Next Contact
        /// </summary>
        /// <param name="LastMessageWasSentSuccessfully">Indicate If Last Message was Sent Successfully</param>
        /// <returns>Public Class Of ContactInformation</returns>
        public ContactInformation GetNextContact(bool LastMessageWasSentSuccessfully)
        {
            if (LastMessageWasSentSuccessfully)
            { return GetNextContact(); }
            else
            {
                // A failure reported before any contact was taken is treated as a failure on
                // contact 0.
                if (CurrentContactIndex < 0)
                { CurrentContactIndex = 0; }
                // With MaxRetries 3, a failing contact is returned again on its first three
                // failures (budget 3→2→1→0). The fourth failure moves on to the next contact and
                // refills the budget, so each contact gets at most four attempts per round.
                if (RetriesIfFailedToSend > 0)
                {
                    RetriesIfFailedToSend--;
                    if (CurrentContactIndex < SMSContactList.Count)
                    {
                        return SMSContactList[CurrentContactIndex];  // ContactInformation
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return GetNextContact();
                }
            }
        }
        /// <summary>
        /// Remove All Contact's that reach the maximum Resends And This Function Also will Update next Sending time (aka. Resend time)
        /// </summary>
        /// <returns></returns>
        public bool CheckAndUpdateIfMoreResends()
        {
            // A message of type 8 never gets a resend round, and its list and cursor are left as
            // they are.
            if (MessageType == 8) { return false; }
            
            int SMSContactListLastIndex = 0;
            try
            {
                // The cursor is rewound so the next round starts at the first remaining contact.
                // The retry budget is refilled on the first advance.
                CurrentContactIndex = -1;
                NextSendingTime = System.DateTime.Now + ResendInterval;
                SMSContactListLastIndex = SMSContactList.Count - 1;
                for (; SMSContactListLastIndex >= 0; SMSContactListLastIndex--)
                {
                    // Only contacts whose NumberOfResend is at least Resends are kept. For
                    // example, with Resends 2, a contact at 1 is dropped and one at 2 stays. The
                    // loop walks backwards so RemoveAt keeps the remaining indexes valid.
                    if (SMSContactList[SMSContactListLastIndex].NumberOfResend < Resends)
                    { SMSContactList.RemoveAt(SMSContactListLastIndex); }
                }
                return SMSContactList.Count > 0;
            }
            catch
            {
                // By the time an exception lands here, the cursor and NextSendingTime have already
                // been changed.
                return false;
            }
        }
        
        /// <summary>
        /// Remove A Sigle Contact
        /// </summary>
        /// <param name="ContactInfo">ContactInformation class</param>
        public void RemoveFromResends(ContactInformation ContactInfo)
        { SMSContactList.Remove(ContactInfo); }
        
        /// <summary>
        /// Any More Resends?
        /// </summary>
        /// <returns>Count > 0</returns>
        public bool AnyMoreResends()
        { return SMSContactList.Count > 0; }
    }

    #region Temperature Converter

    /// <summary>
    /// Nice and Simple Temperature Converter. No need to add more code beside DataNetBase Reference.
    /// </summary>
    public static class TemperatureConverter
    {
        /// <summary>
        /// Converting Celsius To Fahrenheit. Input: String
        /// </summary>
        /// <param name="temperatureCelsius"></param>
        /// <returns></returns>
        public static double CelsiusToFahrenheit(string temperatureCelsius)
        {
            // Convert argument to double for calculations.
            double celsius = Double.Parse(temperatureCelsius);

            // Convert Celsius to Fahrenheit.
            double fahrenheit = (celsius * 9 / 5) + 32;

            // Return the new value.
            return fahrenheit;
        }
        
        /// <summary>
        /// Converting Celsius To Fahrenheit. Input: Double
        /// </summary>
        /// <param name="Celsius"></param>
        /// <returns></returns>
        public static double CelsiusToFahrenheit(double Celsius)
        { return (Celsius * 9 / 5) + 32; }

        /// <summary>
        /// Converting Celsius To Fahrenheit. Input: Float
        /// </summary>
        /// <param name="Celsius"></param>
        /// <returns></returns>
        public static float CelsiusToFahrenheit(float Celsius)
        { return (Celsius * 9 / 5) + 32; }

        /// <summary>
        /// Converting Fahrenheit To Celsius. Input: Double
        /// </summary>
        /// <param name="Fahrenheit"></param>
        /// <returns></returns>
        public static double FahrenheitToCelsius(double Fahrenheit)
        { return (Fahrenheit - 32) * 5 / 9; }

        /// <summary>
        /// Converting Fahrenheit To Celsius. Input: Float
        /// </summary>
        /// <param name="Fahrenheit"></param>
        /// <returns></returns>
        public static float FahrenheitToCelsius(float Fahrenheit)
        { return (Fahrenheit - 32) * 5 / 9; }

        /// <summary>
        /// Converting Fahrenheit To Celsius. Input: String
        /// </summary>
        /// <param name="temperatureFahrenheit"></param>
        /// <returns></returns>
        public static double FahrenheitToCelsius(string temperatureFahrenheit)
        {
            // Convert argument to double for calculations.
            double Fahrenheit = Double.Parse(temperatureFahrenheit);

            // Convert Fahrenheit to Celsius.
            double Celsius = ((Fahrenheit - 32) * 5) / 9;

            // Return the new value.
            return Celsius;
        }
    }

    #endregion
}
