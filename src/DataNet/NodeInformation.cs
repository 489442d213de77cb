/*
 * Holds the stored state of one network node as public fields, written and read with
 * BinaryFormatter. The constructor gives every node six sensors with inputs 0 to 5 and a matching
 * setup wrapper for each. Field initializers and the constructor run only for objects made with
 * new; a deserialized node gets its lists from the stored data.
 */
using System;
using System.Collections.Generic;

namespace DataNet
{
    /// <summary>
    /// Holds one node of the network: a logger, a repeater or the coordinator
    /// </summary>
    [Serializable]
    public class NodeInformation
    {
        public NodeTypeEnum NodeType;
        public string NodeComment;
        public UInt64 NodeAddress;
        public uint SerialNumber;
        public UInt16 TimeBetweenSamples;
        public byte TimeBetweenTransmissions;
        public byte BatteryLevel;
        public float FirmwareVersion;
        public bool ShowTemperatureInCelsius;
        public bool LoggerRouterMode;
        public bool StatusRun;
        public bool Input1AsNTCForCalibrationMode;
        public bool SoundAlarmOnWarning;
        public bool TCCompensationOn;
        public bool CalibrationRunMode;
        public bool InternalTemperatureNTCTypeOnCalibrationRunMode;
        public byte NumberOfSamplesToAverage;
        public byte LoggerMode2;
        public ushort AlarmDelay;
        public ushort PreAlarmDelay;
        public ushort AlarmDuration;
        public float IconRelativeXLocationOnMap;
        public float IconRelativeYLocationOnMap;
        public float LabelRelativeXLocationOnMap;
        public float LabelRelativeYLocationOnMap;
        /// <summary>
        /// Network IDs of this node's children, kept as 16-bit values.
        /// </summary>
        public List<UInt16> ChildrenNetworkIDList = new List<UInt16>();
        public DateTime LastTimeAskedChildrenForNodeFound;
        public bool Offline;
        public bool MoveDataBeforeDownload;
        public bool AlarmStatus;
        public bool DownloadAllDataUponDiscovery;
        public ReceptionLevels ReceptionLevel;
        public int MaxNoCommunicationTimeInSeconds;

        // Contacts and groups of contacts
        public List<object> BatteryEMailContactList = new List<object>();
        public List<object> ConnectivityEMailContactList = new List<object>();

        /// <summary>
        /// Always six entries after construction; entry i has SensorInput i, so callers index it
        /// directly with a sensor input or a SensorIndexEnum value cast to int.
        /// </summary>
        public List<SensorInformation> SensorInfoList = new List<SensorInformation>();
        public NodeSetupInformationListWrapper SetupInfoList = new NodeSetupInformationListWrapper();
        /// <summary>
        /// Parallel to SensorInfoList: the wrapper at index i belongs to the sensor with input i.
        /// </summary>
        public List<SensorSetupInformationListWrapper> SensorsSetupInfoList = new List<SensorSetupInformationListWrapper>();
        public EventInformationList EventList = new EventInformationList();
        /// <summary>
        /// Starts empty; nothing in this class fills it.
        /// </summary>
        public List<DateTime> DataFilesDatesArray = new List<DateTime>();

        public NodeInformation(NodeTypeEnum NodeType)
        {
            this.NodeType = NodeType;

            // Internal temperature, internal humidity and the four external sensors
            for (byte SensorInput = 0; SensorInput < 6; SensorInput++)
            {
                // The loop variable is a byte, so each sensor's input equals its list position.
                SensorInfoList.Add(new SensorInformation(SensorInput));
                // Added in the same pass so both lists stay the same length.
                SensorsSetupInfoList.Add(new SensorSetupInformationListWrapper());
            }
        }
    }
}
