/*
 * Tests DataFileWrapper, a node's daily data file. SetNodeData keeps only the samples and events
 * of one day and merges a second save of that day. TransferDataToNode copies the samples of a time
 * window, along with setups and events, into an existing or a new node. A broken file throws, and
 * each date enters a node's date list once. The tests share static settings, hence the shared
 * collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Xunit;

namespace DataNet.Tests
{
    [Collection("Static state")]
    public class DataFileWrapperTests
    {
        static readonly DateTime Day = new DateTime(2026, 12, 10);

        /// <summary>
        /// The first sensor gets one sample per given hour counted from Day, with the hour itself
        /// as the value, so hours below 0 or from 24 on fall on the neighbouring days.
        /// </summary>
        static NodeInformation LoggerWithSamples(params double[] Hours)
        {
            NodeInformation Node = new NodeInformation(NodeTypeEnum.DNL920) { SerialNumber = 1234 };
            SensorInformation Sensor = Node.SensorInfoList[0];
            Sensor.SensorExists = true;
            foreach (double Hour in Hours)
            {
                Sensor.SampleTimeArray.Add(Day.AddHours(Hour));
                Sensor.SampleValueArray.Add((float)Hour);
            }
            return Node;
        }

        [Fact]
        public void DailyFileKeepsTheDayAndMergesASecondSaveOfIt()
        {
            SettingsFile.DataNetSettings = new SettingsFile { DataNetDataFilesFolderPath = TestFolder.Create() };
            NodeInformation Node = LoggerWithSamples(-1, 10, 11, 25);
            Node.EventList.Add(new EventInformation(EventTypeEnum.Run) { EventTime = Day.AddHours(10) });
            Node.EventList.Add(new EventInformation(EventTypeEnum.Stop) { EventTime = Day.AddHours(-1) });
            DataFileWrapper DataFile = new DataFileWrapper();

            DataFile.SetNodeData(Node, Day);
            // Of hours -1, 10, 11 and 25, only 10 and 11 fall on Day, and of the two events only
            // the Run at hour 10 does.
            Assert.Equal(new[] { Day.AddHours(10), Day.AddHours(11) }, Assert.Single(DataFile.SensorInfoList).SampleTimeArray);
            Assert.Equal(EventTypeEnum.Run, Assert.Single(DataFile.EventList).EventType);

            // The file goes under a folder named by the serial number and a name made from the
            // day, which is where LoadDataFile(Node, Day) must find it.
            TestFolder.Write(DataFile, SettingsFile.DataNetSettings.DataNetDataFilesFolderPath + "1234\\2026-12-10.dat");
            DataFileWrapper ReadBack = DataFileWrapper.LoadDataFile(Node, Day);
            NodeInformation Later = LoggerWithSamples(9, 10.5, 11, 12);
            Later.SensorInfoList[0].SampleValueArray[2] = 99;
            Later.EventList = Node.EventList;
            // Hours 9, 10.5 and 12 are new and are added in time order, hour 11 exists already and
            // takes the new value 99, and the same event list adds no second Run.
            ReadBack.SetNodeData(Later, Day);

            SensorInformation Merged = Assert.Single(ReadBack.SensorInfoList);
            Assert.Equal(new[] { 9, 10, 10.5, 11, 12 }.Select(Day.AddHours), Merged.SampleTimeArray);
            Assert.Equal(new[] { 9, 10, 10.5f, 99, 12 }, Merged.SampleValueArray);
            Assert.Single(ReadBack.EventList);
        }

        [Fact]
        public void TransferBringsBackSamplesOfTheWindowSetupsAndEvents()
        {
            string FileName = TestFolder.Create() + "Day.dat";
            NodeInformation Node = LoggerWithSamples(8, 10, 12);
            Node.SetupInfoList.NodeSetupInfoList.Add(new BasicSetupInformation { SetupTime = Day.AddHours(7) });
            Node.SensorsSetupInfoList[0].SensorSetupInfoList.Add(new SensorSetupInformation(Node.SensorInfoList[0]) { SetupTime = Day.AddHours(7) });
            Node.EventList.Add(new EmailEventInformation("High alarm", "anna@example.com", "") { EventTime = Day.AddHours(10) });
            DataFileWrapper DataFile = new DataFileWrapper();
            DataFile.SetNodeData(Node, Day);
            TestFolder.Write(DataFile, FileName);
            DataFile = DataFileWrapper.LoadDataFile(FileName);

            // Into a node that has the sensor, and into a new node
            NodeInformation Existing = new NodeInformation(NodeTypeEnum.DNL920);
            // The window runs from hour 9 to 11, so of the samples at 8, 10 and 12 only 10 is
            // copied, while the setups at hour 7 come along anyway.
            DataFile.TransferDataToNode(ref Existing, Day.AddHours(9), Day.AddHours(11), false);
            NodeInformation Created = null;
            // A null node is replaced, through the ref parameter, by a node that the file builds.
            DataFile.TransferDataToNode(ref Created, Day.AddHours(9), Day.AddHours(11), false);

            foreach (NodeInformation Target in new[] { Existing, Created })
            {
                Assert.Equal(new[] { Day.AddHours(10) }, Target.SensorInfoList[0].SampleTimeArray);
                Assert.Equal(Day.AddHours(7), Assert.Single(Target.SetupInfoList.NodeSetupInfoList).SetupTime);
                Assert.Single(Target.SensorsSetupInfoList[0].SensorSetupInfoList);
                Assert.Equal("anna@example.com", Assert.IsType<EmailEventInformation>(Assert.Single(Target.EventList)).SuccessRecipientsString);
            }

            // The file keeps the samples out of the window
            NodeInformation WholeDay = null;
            DataFile.TransferDataToNode(ref WholeDay, Day, Day.AddDays(1), false);
            // Transferring does not take samples out of the file: a whole-day window afterwards
            // still gets all three.
            Assert.Equal(3, WholeDay.SensorInfoList[0].SampleTimeArray.Count);

            // A node without its setup list is a failure the caller sees
            NodeInformation NoSetupList = new NodeInformation(NodeTypeEnum.DNL920) { SetupInfoList = null };
            Assert.Throws<NullReferenceException>(() => DataFile.TransferDataToNode(ref NoSetupList, Day, Day.AddDays(1), false));
        }

        [Fact]
        public void BrokenDailyFileFailsAndStaysFree()
        {
            string FileName = TestFolder.Create() + "Day.dat";
            File.WriteAllText(FileName, "broken");

            Assert.ThrowsAny<SerializationException>(() => DataFileWrapper.LoadDataFile(FileName));
            File.WriteAllText(FileName, "");
        }

        [Fact]
        public void ADateIsAddedOnce()
        {
            NodeInformation Node = new NodeInformation(NodeTypeEnum.DNL920);

            Assert.True(DataFileWrapper.AddDateToNodeDataDateArray(Node, Day));
            // Dates are compared by day, so a later hour of the same day is refused with false.
            Assert.False(DataFileWrapper.AddDateToNodeDataDateArray(Node, Day.AddHours(5)));
            Assert.True(DataFileWrapper.AddDateToNodeDataDateArray(Node, Day.AddDays(1)));
            Assert.Equal(2, Node.DataFilesDatesArray.Count);
        }
    }
}
