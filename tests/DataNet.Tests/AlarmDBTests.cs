/*
 * Tests that the alarm database AlarmDB saves loads back from AlarmDB.AlarmDBFileName, that a
 * broken file or a failed save returns false and keeps the last saved copy, and that the
 * version-tolerant binder maps DataNet types of any assembly version. The tests share AlarmDB's
 * static database, hence the shared collection.
 */
using System.Collections.Generic;
using System.IO;
using AuxiliaryLibrary;
using Xunit;

namespace DataNet.Tests
{
    [Collection("Static state")]
    public class AlarmDBTests
    {
        [Fact]
        public void SavedAlarmDatabaseLoadsBack()
        {
            AlarmDB.DataNetAlarmDB.NodeAlarmInfoArray = new List<NodeAlarmInformation> { new NodeAlarmInformation(), new NodeAlarmInformation() };
            AlarmDB.SaveAlarmDB();
            // Clearing the static database proves that the count checked afterwards comes from the
            // file, not from memory.
            AlarmDB.DataNetAlarmDB = null;

            Assert.True(AlarmDB.LoadAlarmDB(new FileInfo(AlarmDB.AlarmDBFileName)));
            Assert.Equal(2, AlarmDB.DataNetAlarmDB.NodeAlarmInfoArray.Count);
        }

        [Fact]
        public void BrokenAlarmDatabaseIsRefused()
        {
            string FileName = TestFolder.Create() + "AlarmDB.dna";
            File.WriteAllText(FileName, "broken");

            // LoadAlarmDB is expected to report the broken file by returning false rather than by
            // throwing.
            Assert.False(AlarmDB.LoadAlarmDB(new FileInfo(FileName)));
            // and leaves the file free to be written
            File.WriteAllText(FileName, "");
        }

        class UnserializableAlarm : NodeAlarmInformation
        {
        }

        [Fact]
        public void FailedSaveIsReportedAndKeepsTheSavedDatabase()
        {
            AlarmDB.DataNetAlarmDB.NodeAlarmInfoArray = new List<NodeAlarmInformation> { new NodeAlarmInformation() };
            Assert.True(AlarmDB.SaveAlarmDB());
            // The subclass has no [Serializable] attribute, which is not inherited, so the next
            // save fails and must return false, and the reload still finds the single alarm of the
            // earlier save.
            AlarmDB.DataNetAlarmDB.NodeAlarmInfoArray.Add(new UnserializableAlarm());

            Assert.False(AlarmDB.SaveAlarmDB());
            Assert.True(AlarmDB.LoadAlarmDB(new FileInfo(AlarmDB.AlarmDBFileName)));
            Assert.Single(AlarmDB.DataNetAlarmDB.NodeAlarmInfoArray);
        }

        [Fact]
        public void BinderTakesDataNetTypesOfAnyVersionAndLeavesOthersToTheFormatter()
        {
            AllowAllAssemblyVersionsDeserializationBinder Binder = new AllowAllAssemblyVersionsDeserializationBinder(typeof(AlarmDB).Assembly, "DataNet", "DataNet");

            Assert.Equal(typeof(AlarmDB), Binder.BindToType("DataNet, Version=9.8.7.6, Culture=neutral, PublicKeyToken=null", "DataNet.AlarmDB"));
            Assert.Null(Binder.BindToType(typeof(string).Assembly.FullName, "System.String"));
        }
    }
}
