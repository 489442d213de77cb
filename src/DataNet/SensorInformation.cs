/*
 * Holds the settings and samples of one sensor input, together with a static table of the system's
 * sensor types. Two objects count as the same sensor when they share input and type, and
 * GetHashCode uses those same two fields. The copy constructor copies fields by reflection, then
 * gives the copy its own sample lists.
 */
using System;
using System.Collections.Generic;

namespace DataNet
{
    /// <summary>
    /// Holds one sensor input of a node, with its samples
    /// </summary>
    [Serializable]
    public class SensorInformation
    {
        public byte SensorInput;
        public bool SensorExists;
        public bool ActiveSensor;
        public bool UserDefinedSensor;
        public bool ActiveHighAlarm;
        public bool ActiveLowAlarm;
        public bool ActiveHighWarning;
        public bool ActiveLowWarning;
        public string SensorName;
        public string SensorUnit;
        public string FormatString;
        public SensorTypeEnum SensorType;
        public float HighAlarmValue;
        public float LowAlarmValue;
        public float HighWarningValue;
        public float LowWarningValue;
        public float StartValue;
        public float StepValue;
        public float SensorMinimum;
        public float SensorMaximum;
        public byte DefinedSensorDecimalPointLocation;
        public UInt16 DefinedFirstValue;
        public UInt16 DefinedSecondValue;

        // Side by side: the time and the value of each sample
        public List<DateTime> SampleTimeArray = new List<DateTime>();
        /// <summary>
        /// Any add or remove must touch both lists at the same index, or the times and values stop
        /// lining up.
        /// </summary>
        public List<float> SampleValueArray = new List<float>();

        // The system's sensor types, at the index of their SensorTypeEnum value
        public static List<SystemSensorInformation> SystemSensorInfoList = CreateSystemSensorInfoList();

        /// <summary>
        /// Static, so BinaryFormatter, which stores only instance fields, does not save it with
        /// each sensor; one list is shared by every instance.
        /// </summary>
        public static DefinedSensorListClass DefinedSensorList;

        public SensorInformation(byte SensorInput)
        {
            this.SensorInput = SensorInput;
        }

        public SensorInformation(SensorInformation SensorInfo)
        {
            // `this` cannot be passed by ref in a class, so a local copy of the reference goes to
            // ConvertFields, which sets the public fields of this same object.
            SensorInformation Copy = this;
            DataNetBase.Conversion.ConvertFields(SensorInfo, ref Copy);
            // ConvertFields copies the list references too; new lists here keep the copy's samples
            // apart from the source's.
            SampleTimeArray = new List<DateTime>(SensorInfo.SampleTimeArray);
            SampleValueArray = new List<float>(SensorInfo.SampleValueArray);
        }

        static List<SystemSensorInformation> CreateSystemSensorInfoList()
        {
            List<SystemSensorInformation> SystemList = new List<SystemSensorInformation>();
            // The bound is inclusive, so the table has LastSensorType + 1 entries and the entry at
            // index i holds type i.
            for (int Type = 0; Type <= (int)SensorTypeEnum.LastSensorType; Type++)
            {
                SystemSensorInformation SystemSensorInfo = new SystemSensorInformation();
                SystemSensorInfo.SensorType = (SensorTypeEnum)Type;
                SystemSensorInfo.NumberOfSteps = UInt16.MaxValue; // Readings are 16 bit
                SystemList.Add(SystemSensorInfo);
            }
            return SystemList;
        }

        public static SystemSensorInformation GetSystemSensorInfo(SensorTypeEnum SensorType)
        {
            // Searches linearly; when no entry matches, for example a value above LastSensorType,
            // Find returns the type's default value.
            return SystemSensorInfoList.Find(delegate(SystemSensorInformation SystemSensorInfo) { return SystemSensorInfo.SensorType == SensorType; });
        }

        /// <summary>
        /// Two objects are the same sensor when they have the same input and type
        /// </summary>
        public override bool Equals(object obj)
        {
            SensorInformation SensorInfo = obj as SensorInformation;
            // A null argument or another type gives false; names, alarms and samples are not
            // compared.
            return SensorInfo != null && SensorInfo.SensorInput == SensorInput && SensorInfo.SensorType == SensorType;
        }

        public override int GetHashCode()
        {
            // The input goes in bits 8 and up and the type in the low bits, so input 2 with type 5
            // gives 0x205, which is 517.
            return (SensorInput << 8) | (int)SensorType;
        }
    }

    /// <summary>
    /// The sensors the user defined
    /// </summary>
    [Serializable]
    public class DefinedSensorListClass : List<SystemSensorInformation>
    {
    }

    [Serializable]
    public class SensorSettings
    {
        public byte DecimalPlaces;

        public SensorSettings(byte DecimalPlaces)
        {
            this.DecimalPlaces = DecimalPlaces;
        }
    }
}
