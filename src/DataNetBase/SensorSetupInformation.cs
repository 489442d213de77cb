// DataNetBase, the maker's own library: only the part of it that DataNet calls
using System;
using DataNet;

namespace DataNetBase
{
    /// <summary>
    /// The setup of a sensor in the form DataNetBase takes it
    /// </summary>
    public class SensorSetupInformation
    {
        public DateTime SetupTime;
        public bool ActiveSensor;
        public byte SensorInput;
        public string SensorName;
        public string SensorUnit;
        public SensorTypeEnum SensorType;
        public float HighAlarmValue;
        public float LowAlarmValue;
        public float HighWarningValue;
        public float LowWarningValue;
        public bool ActiveHighAlarm;
        public bool ActiveLowAlarm;
        public bool ActiveHighWarning;
        public bool ActiveLowWarning;
        public bool UserDefinedSensor;
        public float StartValue;
        public float StepValue;
        public byte DefinedSensorDecimalPointLocation;
        public UInt16 DefinedFirstValue;
        public UInt16 DefinedSecondValue;
    }
}
