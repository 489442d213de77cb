/*
 * Tests how messages pick their contacts. An e-mail flattens contacts and groups into one list
 * without repeats and without contacts who are off work. An SMS walks its contact list with
 * retries and resend rounds.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace DataNet.Tests
{
    public class MessageTests
    {
        readonly ContactInformation Anna = new ContactInformation { Name = "Anna", NumberOfResend = 2 };
        readonly ContactInformation Ben = new ContactInformation { Name = "Ben" };

        [Fact]
        public void EMailGoesOnceToEachContactOfContactsAndGroupsThatIsWorking()
        {
            ContactInformation Carl = new ContactInformation { Name = "Carl" };
            // A contact with every working day false, and one whose hours start at a full day, can
            // never be working, so both drop out whenever the test runs.
            ContactInformation DayOff = new ContactInformation { WorkingDays = new bool[7] };
            ContactInformation NotYet = new ContactInformation { StartWorkingTime = TimeSpan.FromDays(1) };
            List<object> Recipients = new List<object>
            {
                new GroupContactsInformation(new List<ContactInformation> { Anna, Ben }, "Day shift"),
                Anna,
                new GroupContactsInformation(new List<ContactInformation> { Ben, DayOff, Carl, NotYet }, "Night shift")
            };

            EMailMessageInformation Message = new EMailMessageInformation(null, Recipients, "Alarm", "High alarm", null);

            // The order is that of first appearance: the first group gives two contacts, the
            // repeated contacts are dropped, and the last group adds only its remaining working
            // contact.
            Assert.Equal(new[] { Anna, Ben, Carl }, Message.ContactList);
        }

        [Fact]
        public void SMSRetriesAContactThreeTimesThenMovesOn()
        {
            SMSMessageInformation Message = new SMSMessageInformation(new List<ContactInformation> { Anna, Ben }, "Alarm", 0);

            // Without a success the same contact comes back for three tries before the next one.
            Assert.Equal(new[] { Anna, Anna, Anna, Ben }, new[] { Message.GetNextContact(false), Message.GetNextContact(false), Message.GetNextContact(false), Message.GetNextContact(false) });
        }

        [Fact]
        public void SMSGoesThroughTheListWhenSent()
        {
            SMSMessageInformation Message = new SMSMessageInformation(new List<ContactInformation> { Anna, Ben }, "Alarm", 0);

            // After each success the next contact follows, and null marks the end of the list.
            Assert.Equal(new[] { Anna, Ben, null }, new[] { Message.GetNextContact(true), Message.GetNextContact(true), Message.GetNextContact(true) });
        }

        [Fact]
        public void ResendsKeepContactsWithEnoughResendsAndNoTestMessage()
        {
            SMSMessageInformation Message = new SMSMessageInformation(new List<ContactInformation> { Anna, Ben }, "Alarm", 0) { Resends = 1 };

            // With Resends at 1, only the contact whose NumberOfResend is 2 stays for another
            // round, since the other has 0; a test message gets no resend round at all.
            Assert.True(Message.CheckAndUpdateIfMoreResends());
            Assert.Equal(new[] { Anna }, Message.SMSContactList);
            Assert.False(new SMSMessageInformation(new List<ContactInformation> { Anna }, "Test", (byte)MessageTypeEnum.TestMessage).CheckAndUpdateIfMoreResends());
        }
    }
}
