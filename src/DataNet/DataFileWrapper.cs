/*
 * Holds one node's data for a single day in a serializable object and loads it from a .dat file
 * with BinaryFormatter. SetNodeData pulls the node's header, that day's samples and its setup and
 * event lists into the wrapper, merging samples in time order with those already held.
 * TransferDataToNode pushes the wrapper's data back into a node, limited to a time window.
 * LoadDataFile finds a file by the node's serial number and the day, and
 * AddDateToNodeDataDateArray records the day on the node once. After each load,
 * OnDeserializedMethod replaces null lists with empty ones.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using static DataNet.SettingsFile;

namespace DataNet
{
    /// <summary>
    /// BinaryFormatter stores every field here, lists included, so renaming or retyping a field
    /// changes what stored files can load into.
    /// </summary>
    [Serializable]
    public class DataFileWrapper
    {
        public string NodeComment;
        public UInt64 NodeAddress;
        public NodeTypeEnum NodeType;
        public UInt16 TimeBetweenSamples;
        public byte TimeBetweenTransmissions;
        /// <summary>
        /// Unlike the lists below, this one is not created inline, so it may be null until
        /// SetNodeData creates it; TransferDataToNode needs it set before it reads Count.
        /// </summary>
        public List<SensorInformation> SensorInfoList;
        public byte BatteryLevel;
        public float FirmwareVersion;
        public bool ShowTemperatureInCelsius;
        public uint SerialNumber;
        public bool LoggerRouterMode;
        public NodeSetupInformationListWrapper NodeSetupInfoList = new NodeSetupInformationListWrapper();
        public List<SensorSetupInformationListWrapper> SensorsSetupInfoList = new List<SensorSetupInformationListWrapper>();
        public EventInformationList EventList = new EventInformationList();

        public DataFileWrapper()
        {
            NodeAddress = 0;
            SerialNumber = 0;
        }


        /// <summary>
        /// BinaryFormatter calls this once the fields are filled from the stream. It does not run
        /// constructors or field initializers, so a list stored as null would stay null; each of
        /// the three is replaced with an empty one. SensorInfoList is not covered.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            try
            {
                //if the serializable object didn't load itself it will just remain empty
                if (this.NodeSetupInfoList == null)
                {
                    this.NodeSetupInfoList = new NodeSetupInformationListWrapper();
                }
                if (this.SensorsSetupInfoList == null)
                {
                    this.SensorsSetupInfoList = new List<SensorSetupInformationListWrapper>();
                }
                if (this.EventList == null)
                {
                    this.EventList = new EventInformationList();
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Merges one calendar day of a node into this wrapper and returns true whenever it
        /// returns; exceptions from the calls inside propagate. It also changes the node, replacing
        /// a null SetupInfoList or SensorsSetupInfoList with an empty one. NodeInfo.SensorInfoList
        /// must hold at least six entries, because the second loop indexes 0 to 5 without a count
        /// check.
        /// </summary>
        public bool SetNodeData(NodeInformation NodeInfo, DateTime DateOfTheDay)
        {

            this.NodeComment = NodeInfo.NodeComment;
            this.NodeAddress = NodeInfo.NodeAddress;
            this.SerialNumber = NodeInfo.SerialNumber;
            this.NodeType = NodeInfo.NodeType;
            this.TimeBetweenSamples = NodeInfo.TimeBetweenSamples;
            this.TimeBetweenTransmissions = NodeInfo.TimeBetweenTransmissions;
            this.BatteryLevel = NodeInfo.BatteryLevel;
            this.FirmwareVersion = NodeInfo.FirmwareVersion;
            this.ShowTemperatureInCelsius = NodeInfo.ShowTemperatureInCelsius;
            this.LoggerRouterMode = NodeInfo.LoggerRouterMode;
            
            if (this.SensorInfoList == null)
            {
                this.SensorInfoList = new List<SensorInformation>();
            }
            if(NodeInfo.SetupInfoList == null)
            {
                NodeInfo.SetupInfoList = new NodeSetupInformationListWrapper();
            }
            if (NodeInfo.SensorsSetupInfoList == null)
            {
                NodeInfo.SensorsSetupInfoList = new List<SensorSetupInformationListWrapper>();
            }

            // Entries at index 6 and up are handled before the first six. A sensor from those
            // positions that is new to this file is therefore appended to SensorInfoList ahead of
            // new sensors from positions 0 to 5.
            for (int i = 6; i < NodeInfo.SensorInfoList.Count; ++i)
            {
                this.SetSensorData(NodeInfo.SensorInfoList[i], DateOfTheDay);
            }
            for (int i = 0; i < 6; ++i)
            {
                this.SetSensorData(NodeInfo.SensorInfoList[i], DateOfTheDay);
            }

            NodeSetupInfoList.UpdateSetupList(NodeInfo.SetupInfoList.NodeSetupInfoList, DateOfTheDay);
            for(int i = 0; i < 6; ++i)
            {
                // Grows this file's list so slot i exists even when the node has no setup list for
                // that sensor, keeping slots aligned by index with the node's list.
                if (SensorsSetupInfoList.Count <= i)
                {
                    SensorsSetupInfoList.Add(new SensorSetupInformationListWrapper());
                }
                if ((NodeInfo.SensorsSetupInfoList != null) && (NodeInfo.SensorsSetupInfoList.Count > i))
                {
                    SensorsSetupInfoList[i].UpdateSetupList(NodeInfo.SensorsSetupInfoList[i].SensorSetupInfoList, DateOfTheDay);
                }
            }

            if (this.EventList == null)
            {
                this.EventList = new EventInformationList();
            }

            this.EventList.UpdateEventInfoList(NodeInfo.EventList, DateOfTheDay);

            return true;


        }
        
        /// <summary>
        /// Copies the given sensor's samples dated DateOfTheDay into the matching entry of
        /// SensorInfoList, creating the entry when none matches. A sensor that does not exist, has
        /// no samples, or has no sample on that day changes nothing, and a new entry is added only
        /// after a sample of the day is found. SampleTimeArray and SampleValueArray are indexed
        /// together as parallel lists.
        /// </summary>
        private void SetSensorData(SensorInformation NodeInfoSensorInfo, DateTime DateOfTheDay)
        {
            SensorInformation ReceivedSensorInfo;
            int FirstIndexOfTheDay;
            int LastIndexOfTheDay;
            int SensorIndex;

            if ((NodeInfoSensorInfo.SensorExists) && (NodeInfoSensorInfo.SampleTimeArray.Count != 0))
            {
                // SensorInformation.Equals decides what counts as the same sensor; a negative
                // SensorIndex means the entry is new.
                SensorIndex = this.SensorInfoList.FindIndex(delegate(SensorInformation CurrentSensorInfo)
                {
                    return CurrentSensorInfo.Equals(NodeInfoSensorInfo);
                });
                if (SensorIndex < 0)
                {
                    ReceivedSensorInfo = new SensorInformation(NodeInfoSensorInfo.SensorInput);
                }
                else
                {
                    ReceivedSensorInfo = this.SensorInfoList[SensorIndex];
                }

                // The first and last samples dated that day bound one contiguous slice of the
                // node's list, and every sample between them is taken.
                FirstIndexOfTheDay = NodeInfoSensorInfo.SampleTimeArray.FindIndex(delegate(DateTime SampleTime) { return SampleTime.Date == DateOfTheDay.Date; });
                if (FirstIndexOfTheDay < 0)
                {
                    return;
                }
                LastIndexOfTheDay = NodeInfoSensorInfo.SampleTimeArray.FindLastIndex(delegate(DateTime SampleTime) { return SampleTime.Date == DateOfTheDay.Date; });
                if (LastIndexOfTheDay < FirstIndexOfTheDay)
                {
                    return;
                }
                
                // Thresholds and enable flags are refreshed on every call, for new and existing
                // entries alike, so the file keeps the node's latest settings.
                ReceivedSensorInfo.HighAlarmValue = NodeInfoSensorInfo.HighAlarmValue;
                ReceivedSensorInfo.HighWarningValue = NodeInfoSensorInfo.HighWarningValue;
                ReceivedSensorInfo.LowAlarmValue = NodeInfoSensorInfo.LowAlarmValue;
                ReceivedSensorInfo.LowWarningValue = NodeInfoSensorInfo.LowWarningValue;
                ReceivedSensorInfo.ActiveHighAlarm = NodeInfoSensorInfo.ActiveHighAlarm;
                ReceivedSensorInfo.ActiveHighWarning = NodeInfoSensorInfo.ActiveHighWarning;
                ReceivedSensorInfo.ActiveLowAlarm = NodeInfoSensorInfo.ActiveLowAlarm;
                ReceivedSensorInfo.ActiveLowWarning = NodeInfoSensorInfo.ActiveLowWarning;

                if (SensorIndex < 0)
                {
                    ReceivedSensorInfo.SensorExists = NodeInfoSensorInfo.SensorExists;
                    ReceivedSensorInfo.SensorName = NodeInfoSensorInfo.SensorName;
                    ReceivedSensorInfo.SensorUnit = NodeInfoSensorInfo.SensorUnit;
                    ReceivedSensorInfo.SensorType = NodeInfoSensorInfo.SensorType;
                    ReceivedSensorInfo.SensorInput = NodeInfoSensorInfo.SensorInput;

                    ReceivedSensorInfo.UserDefinedSensor = NodeInfoSensorInfo.UserDefinedSensor;
                    ReceivedSensorInfo.StartValue = NodeInfoSensorInfo.StartValue;
                    ReceivedSensorInfo.StepValue = NodeInfoSensorInfo.StepValue;
                    ReceivedSensorInfo.DefinedSensorDecimalPointLocation = NodeInfoSensorInfo.DefinedSensorDecimalPointLocation;
                    ReceivedSensorInfo.DefinedFirstValue = NodeInfoSensorInfo.DefinedFirstValue;
                    ReceivedSensorInfo.DefinedSecondValue = NodeInfoSensorInfo.DefinedSecondValue;

                    for(int i = FirstIndexOfTheDay; i <= LastIndexOfTheDay; ++i)
                    {
                        ReceivedSensorInfo.SampleTimeArray.Add(NodeInfoSensorInfo.SampleTimeArray[i]);
                        ReceivedSensorInfo.SampleValueArray.Add(NodeInfoSensorInfo.SampleValueArray[i]);
                    }
                    this.SensorInfoList.Add(ReceivedSensorInfo);
                }
                else
                {
                    if (ReceivedSensorInfo.SampleTimeArray.Count == 0)
                    {
                        for (int i = FirstIndexOfTheDay; i <= LastIndexOfTheDay; ++i)
                        {
                            ReceivedSensorInfo.SampleTimeArray.Add(NodeInfoSensorInfo.SampleTimeArray[i]);
                            ReceivedSensorInfo.SampleValueArray.Add(NodeInfoSensorInfo.SampleValueArray[i]);
                        }
                    }
                    else
                    {
                        // Both lists are assumed to be in ascending time order. SampleTimeIndex
                        // starts at the first stored sample that is not earlier than the slice's
                        // first sample. If there is none, every new sample is later than every
                        // stored one and is simply appended.
                        int SampleTimeIndex = ReceivedSensorInfo.SampleTimeArray.FindIndex(delegate(DateTime SampleTime) { return SampleTime >= NodeInfoSensorInfo.SampleTimeArray[FirstIndexOfTheDay]; });
                        if (SampleTimeIndex < 0)
                        {
                            for (int i = FirstIndexOfTheDay; i <= LastIndexOfTheDay; ++i)
                            {
                                ReceivedSensorInfo.SampleTimeArray.Add(NodeInfoSensorInfo.SampleTimeArray[i]);
                                ReceivedSensorInfo.SampleValueArray.Add(NodeInfoSensorInfo.SampleValueArray[i]);
                            }
                        }
                        else
                        {
                            // Walks the slice and the stored list together. A later stored sample
                            // gets the incoming one inserted before it, an equal time has its
                            // value overwritten, and an earlier one moves the pointer on. Take
                            // stored 10:00, 10:10, 10:20 and incoming 10:05, 10:10, 10:30: the
                            // pointer starts at 10:10, 10:05 is inserted, 10:10's value is
                            // replaced, the pointer passes 10:20, and 10:30 is appended.
                            for (int i = FirstIndexOfTheDay; i <= LastIndexOfTheDay; ++i)
                            {
                                if (SampleTimeIndex >= ReceivedSensorInfo.SampleTimeArray.Count)
                                {
                                    ReceivedSensorInfo.SampleTimeArray.Add(NodeInfoSensorInfo.SampleTimeArray[i]);
                                    ReceivedSensorInfo.SampleValueArray.Add(NodeInfoSensorInfo.SampleValueArray[i]);
                                    SampleTimeIndex++;
                                }
                                else
                                {
                                    if (ReceivedSensorInfo.SampleTimeArray[SampleTimeIndex] > NodeInfoSensorInfo.SampleTimeArray[i])
                                    {
                                        ReceivedSensorInfo.SampleTimeArray.Insert(SampleTimeIndex, NodeInfoSensorInfo.SampleTimeArray[i]);
                                        ReceivedSensorInfo.SampleValueArray.Insert(SampleTimeIndex, NodeInfoSensorInfo.SampleValueArray[i]);
                                        SampleTimeIndex++;
                                    }
                                    else if(ReceivedSensorInfo.SampleTimeArray[SampleTimeIndex] == NodeInfoSensorInfo.SampleTimeArray[i])
                                    {
                                        // A time already stored is not added a second time; the
                                        // incoming value replaces the stored one.
                                        ReceivedSensorInfo.SampleValueArray[SampleTimeIndex] = NodeInfoSensorInfo.SampleValueArray[i];
                                        SampleTimeIndex++;
                                    }
                                    else
                                    {
                                        SampleTimeIndex++;
                                        --i; // this sample is later than that one: compare it with the next one
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills a node from this file, creating the node when the reference is null; ref lets the
        /// caller receive that new object. A new node's SensorInfoList is cleared so it holds only
        /// the file's sensors. Header fields always overwrite the node's. Setup and event lists are
        /// merged with DateTime.MinValue as the day, and any exception is rethrown unchanged.
        /// </summary>
        public void TransferDataToNode(ref NodeInformation NodeInfo, DateTime StartTime, DateTime EndTime, bool TransferSensorListAsIs)
        {
            try
            {
                if (NodeInfo == null)
                {
                    NodeInfo = new NodeInformation(this.NodeType);
                    NodeInfo.SensorInfoList.Clear();
                }
                NodeInfo.NodeComment= this.NodeComment;
                NodeInfo.NodeAddress = this.NodeAddress;
                NodeInfo.SerialNumber = this.SerialNumber;
                NodeInfo.NodeType = this.NodeType;
                NodeInfo.TimeBetweenSamples = this.TimeBetweenSamples;
                NodeInfo.TimeBetweenTransmissions = this.TimeBetweenTransmissions;
                NodeInfo.BatteryLevel = this.BatteryLevel;
                NodeInfo.FirmwareVersion = this.FirmwareVersion;
                NodeInfo.ShowTemperatureInCelsius = this.ShowTemperatureInCelsius;
                NodeInfo.LoggerRouterMode = this.LoggerRouterMode;
                SensorInformation ReceivedSensorInfo;
                int SensorIndex;
                int FirstIndex;
                int LastIndex;
                for (int s = 0; s < this.SensorInfoList.Count; ++s)
                {
                    SensorInformation SensorInfo = this.SensorInfoList[s];
                    SensorIndex = NodeInfo.SensorInfoList.FindIndex(delegate(SensorInformation CurrentSensorInfo)
                    {
                        return CurrentSensorInfo.Equals(SensorInfo);

                    });
                    if (SensorIndex < 0)
                    {
                        SensorInfo = new SensorInformation(SensorInfo); // the node gets its own copy: this file's samples stay
                        int i = 0;
                        // A sensor new to the node keeps only samples whose full date and time lie
                        // from StartTime to EndTime, both ends inclusive. i advances only when
                        // nothing was removed, so no sample is skipped.
                        while (i < SensorInfo.SampleTimeArray.Count)
                        {
                            if ((SensorInfo.SampleTimeArray[i] < StartTime) ||
                                (SensorInfo.SampleTimeArray[i] > EndTime))
                            {
                                SensorInfo.SampleTimeArray.RemoveAt(i);
                                SensorInfo.SampleValueArray.RemoveAt(i);
                            }
                            else
                            {
                                ++i;
                            }
                        }
                        NodeInfo.SensorInfoList.Add(SensorInfo);
                    }
                    else
                    {
                        // A sensor already on the node gets the file's thresholds and flags. The
                        // selected samples are then appended after its own, with no merge and no
                        // check for times it already holds.
                        ReceivedSensorInfo = NodeInfo.SensorInfoList[SensorIndex];
                        ReceivedSensorInfo.ActiveHighAlarm = SensorInfo.ActiveHighAlarm;
                        ReceivedSensorInfo.ActiveHighWarning = SensorInfo.ActiveHighWarning;
                        ReceivedSensorInfo.ActiveLowWarning = SensorInfo.ActiveLowWarning;
                        ReceivedSensorInfo.ActiveLowAlarm = SensorInfo.ActiveLowAlarm;
                        ReceivedSensorInfo.HighAlarmValue = SensorInfo.HighAlarmValue;
                        ReceivedSensorInfo.HighWarningValue = SensorInfo.HighWarningValue;
                        ReceivedSensorInfo.LowWarningValue = SensorInfo.LowWarningValue;
                        ReceivedSensorInfo.LowAlarmValue = SensorInfo.LowAlarmValue;

                        // This branch compares only the time of day and ignores the date.
                        // FirstIndex is the first sample at or after StartTime's time of day,
                        // assuming ascending order.
                        FirstIndex = SensorInfo.SampleTimeArray.FindIndex(delegate(DateTime CurrentSampleTime)
                        {
                            return CurrentSampleTime.TimeOfDay >= StartTime.TimeOfDay;
                        });
                        if (FirstIndex != -1)
                        {
                            // An end of exactly 23:59:59 takes everything to the end of the list,
                            // so a sample such as 23:59:59.5 is not cut off by the greater-than
                            // test below.
                            if (EndTime.TimeOfDay == new TimeSpan(23, 59, 59))
                            {
                                LastIndex = SensorInfo.SampleTimeArray.Count;
                            }
                            else
                            {
                                LastIndex = SensorInfo.SampleTimeArray.FindIndex(delegate(DateTime CurrentSampleTime)
                                {
                                    return CurrentSampleTime.TimeOfDay > EndTime.TimeOfDay;
                                });
                            }
                            // No sample after the end time also means copying to the end. With
                            // start 08:00, end 12:00 and samples 07:50, 08:00, 11:59, 12:00,
                            // 12:10, FirstIndex is 1 and LastIndex is 4, so 08:00, 11:59 and 12:00
                            // are copied.
                            if (LastIndex == -1)
                            {
                                LastIndex = SensorInfo.SampleTimeArray.Count;
                            }
                            for(int i = FirstIndex; i < LastIndex; ++i)
                            {
                                ReceivedSensorInfo.SampleTimeArray.Add(SensorInfo.SampleTimeArray[i]);
                                ReceivedSensorInfo.SampleValueArray.Add(SensorInfo.SampleValueArray[i]);
                            }
                        }
                    }

                }
                NodeInfo.SetupInfoList.UpdateSetupList(this.NodeSetupInfoList.NodeSetupInfoList, DateTime.MinValue);

                // Makes sure the node has setup slots 0 to 5, then merges the file's per-sensor
                // setup history into each slot that the file has.
                for (int i = 0; i < 6; ++i)
                {
                    if (NodeInfo.SensorsSetupInfoList.Count <= i)
                    {
                        NodeInfo.SensorsSetupInfoList.Add(new SensorSetupInformationListWrapper());
                    }
                    if ((this.SensorsSetupInfoList != null) && (this.SensorsSetupInfoList.Count > i))
                    {
                        NodeInfo.SensorsSetupInfoList[i].UpdateSetupList(this.SensorsSetupInfoList[i].SensorSetupInfoList, DateTime.MinValue);
                    }
                }
                if (this.EventList == null)
                {
                    this.EventList = new EventInformationList();
                }

                NodeInfo.EventList.UpdateEventInfoList(this.EventList, DateTime.MinValue);


            }
            catch(Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Returns null for a missing or empty file. Otherwise the whole stream is deserialized and
        /// cast to DataFileWrapper, so unreadable content or another stored type reaches the caller
        /// as an exception. The using block closes the stream either way.
        /// </summary>
        public static DataFileWrapper LoadDataFile(FileInfo FI)
        {
            if (!FI.Exists)
            {
                return null;
            }
            DataFileWrapper ReceivedDataFileWrapper;
            BinaryFormatter deserializer = new BinaryFormatter();
            using (Stream ws = FI.OpenRead())
            {
                if (ws.Length > 0)
                {
                    ReceivedDataFileWrapper = (DataFileWrapper)deserializer.Deserialize(ws);
                }
                else
                {
                    ReceivedDataFileWrapper = null;
                }
            }
            return ReceivedDataFileWrapper;
        }
        public static DataFileWrapper LoadDataFile(string FileName)
        {
            FileInfo FI = new FileInfo(FileName);
            return LoadDataFile(FI);
        }
        public static DataFileWrapper LoadDataFile(NodeInformation NodeInfo, DateTime FileDate)
        {
            // The day part has no zero padding: month 3, day 5 gives a name ending in -3-5.dat, so
            // one node's file names do not sort by date as text.
            string ShortFileName = FileDate.Year.ToString() + "-" + FileDate.Month.ToString() + "-" + FileDate.Day.ToString();
            // The folder path is joined by plain concatenation, so DataNetDataFilesFolderPath must
            // already end with a separator. Each node's files sit in a folder named by its serial
            // number.
            string DataDirNodePath = DataNetSettings.DataNetDataFilesFolderPath + NodeInfo.SerialNumber.ToString() + "\\";
            string DataFileName = DataDirNodePath + ShortFileName + ".dat";
            return LoadDataFile(DataFileName);
        }

        /// <summary>
        /// Adds DataDate with its time part and returns true, unless an entry with the same
        /// calendar date already exists; then nothing changes and false is returned. The empty-list
        /// branch gives the same result as the general check.
        /// </summary>
        public static bool AddDateToNodeDataDateArray(NodeInformation NodeInfo, DateTime DataDate)
        {
            if (NodeInfo.DataFilesDatesArray.Count == 0)
            {
                NodeInfo.DataFilesDatesArray.Add(DataDate);
                return true;
            }
            if (!(NodeInfo.DataFilesDatesArray.Exists(delegate(DateTime CurrentDataDate) { return CurrentDataDate.Date == DataDate.Date; })))
            {
                NodeInfo.DataFilesDatesArray.Add(DataDate);
                return true;
            }
            return false;
        }


    }
}
