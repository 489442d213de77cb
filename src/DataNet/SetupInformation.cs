/*
 * Keeps a snapshot of one sensor's configuration, stamped with the local time it was made, and can
 * tell whether a SensorInformation object still describes the same setup. The constructor that
 * takes a SensorInformation fills the snapshot field by field; the parameterless one leaves the
 * fields for the caller to set. SameSetupInfo first compares the identity fields and the alarm and
 * warning on/off flags, and only then the thresholds and user-defined scaling that those flags
 * make relevant. Through IConvertible.ToType the snapshot can become a
 * DataNetBase.SensorSetupInformation, whose contents come from
 * DataNetBase.Conversion.ConvertFields.
 */
using System;
using DataNetBase;

namespace DataNet
{
    [Serializable]
    public class BasicSetupInformation
    {
        /// <summary>
        /// This class's constructor leaves it at default(DateTime); both constructors of
        /// SensorSetupInformation set it.
        /// </summary>
        public DateTime SetupTime;

        public BasicSetupInformation()
        { }
    }

    /// <summary>
    /// IConvertible is implemented explicitly, so its members are reachable only through an
    /// IConvertible reference, for example from Convert.ChangeType, which calls ToType for a
    /// non-primitive target type.
    /// </summary>
    [Serializable]
    public class SensorSetupInformation : BasicSetupInformation,
        IConvertible
    {
        public SensorSetupInformation()
        {
            // DateTime.Now is local time, so snapshots taken in different time zones or across a
            // daylight-saving change are not directly comparable.
            SetupTime = DateTime.Now;
        }

        /// <summary>
        /// Copies every setup field from the argument, SensorInput included; a null argument throws
        /// NullReferenceException at the first read.
        /// </summary>
        public SensorSetupInformation(SensorInformation CommandSensorInfoParameters)
        {
            SetupTime = DateTime.Now;
            ActiveSensor = CommandSensorInfoParameters.ActiveSensor;
            SensorInput = CommandSensorInfoParameters.SensorInput;
            SensorName = CommandSensorInfoParameters.SensorName;
            SensorUnit = CommandSensorInfoParameters.SensorUnit;
            SensorType = CommandSensorInfoParameters.SensorType;
            HighAlarmValue = CommandSensorInfoParameters.HighAlarmValue;
            LowAlarmValue = CommandSensorInfoParameters.LowAlarmValue;
            HighWarningValue = CommandSensorInfoParameters.HighWarningValue;
            LowWarningValue = CommandSensorInfoParameters.LowWarningValue;
            ActiveHighAlarm = CommandSensorInfoParameters.ActiveHighAlarm;
            ActiveLowAlarm = CommandSensorInfoParameters.ActiveLowAlarm;
            ActiveHighWarning = CommandSensorInfoParameters.ActiveHighWarning;
            ActiveLowWarning = CommandSensorInfoParameters.ActiveLowWarning;
            UserDefinedSensor = CommandSensorInfoParameters.UserDefinedSensor;
            StartValue = CommandSensorInfoParameters.StartValue;
            StepValue = CommandSensorInfoParameters.StepValue;
            DefinedSensorDecimalPointLocation = CommandSensorInfoParameters.DefinedSensorDecimalPointLocation;
            DefinedFirstValue = CommandSensorInfoParameters.DefinedFirstValue;
            DefinedSecondValue = CommandSensorInfoParameters.DefinedSecondValue;
        }

        /// <summary>
        /// Checks to see if a given SensorInformation object contains the same setup information
        /// </summary>
        /// <param name="SensorInfo">SensorInformation object to check against</param>
        /// <returns>true if the objects have the same sensor information, false if different</returns>
        public bool SameSetupInfo(SensorInformation SensorInfo)
        {
            // Each mismatch returns false at once, so the order only changes how soon a difference
            // is found, not the result.
            if (ActiveSensor != SensorInfo.ActiveSensor)
                return false;

            // String != compares text, not references, so two separate strings with the same
            // characters are equal, and null equals only null.
            if (SensorName != SensorInfo.SensorName)
                return false;

            if (SensorUnit != SensorInfo.SensorUnit)
                return false;

            if (SensorType != SensorInfo.SensorType)
                return false;

            // Check to see if only the values have changed or if the actual state of the alarms have changed
            if (ActiveHighAlarm != SensorInfo.ActiveHighAlarm)
                return false;

            // The four flag checks guarantee both sides agree on every flag before any threshold
            // is read below.
            if (ActiveLowAlarm != SensorInfo.ActiveLowAlarm)
                return false;

            if (ActiveHighWarning != SensorInfo.ActiveHighWarning)
                return false;

            if (ActiveLowWarning != SensorInfo.ActiveLowWarning)
                return false;

            // A threshold counts only while its alarm is on. Example: both sides have
            // ActiveHighAlarm false, with HighAlarmValue 50 here and 80 there; this test is
            // skipped and the setups still count as the same. Floats are compared exactly, so 20.0
            // against 20.000001 counts as a change.
            if (ActiveHighAlarm && HighAlarmValue != SensorInfo.HighAlarmValue)
                return false;

            if (ActiveLowAlarm && LowAlarmValue != SensorInfo.LowAlarmValue)
                return false;

            if (ActiveHighWarning && HighWarningValue != SensorInfo.HighWarningValue)
                return false;

            if (ActiveLowWarning && LowWarningValue != SensorInfo.LowWarningValue)
                return false;

            if (UserDefinedSensor != SensorInfo.UserDefinedSensor)
                return false;

            // Start, step, decimal point and the two defined values are compared only for
            // user-defined sensors, so a standard sensor with matching flags is equal here.
            // SensorInput and SetupTime are never compared, so a sensor moved to another input
            // still counts as the same setup.
            if (UserDefinedSensor == false)
                return true; // Save a few calculations since the states are the same

            if (StartValue != SensorInfo.StartValue)
                return false;

            if (StepValue != SensorInfo.StepValue)
                return false;

            if (DefinedSensorDecimalPointLocation != SensorInfo.DefinedSensorDecimalPointLocation)
                return false;

            if (DefinedFirstValue != SensorInfo.DefinedFirstValue)
                return false;

            if (DefinedSecondValue != SensorInfo.DefinedSecondValue)
                return false;
            
            // Everything is the same, so return true
            return true;
        }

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
        /// <summary>
        /// When false, SameSetupInfo ignores StartValue through DefinedSecondValue.
        /// </summary>
        public bool UserDefinedSensor;
        public float StartValue;
        public float StepValue;
        public byte DefinedSensorDecimalPointLocation;
        /// <summary>
        /// UInt16, so these hold 0 to 65535.
        /// </summary>
        public UInt16 DefinedFirstValue;
        public UInt16 DefinedSecondValue;

        #region IConvertible Members

        TypeCode IConvertible.GetTypeCode()
        {
            throw new NotImplementedException();
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        double IConvertible.ToDouble(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        short IConvertible.ToInt16(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        int IConvertible.ToInt32(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        float IConvertible.ToSingle(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        string IConvertible.ToString(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            // Only the DataNetBase type of the same name is handled: a new instance is built with
            // its parameterless constructor, passed by ref with this object to
            // DataNetBase.Conversion.ConvertFields, and returned.
            if (conversionType == typeof(DataNetBase.SensorSetupInformation))
            {
                DataNetBase.SensorSetupInformation Lobj_CommandSensorInfoParameters = new DataNetBase.SensorSetupInformation();
                DataNetBase.Conversion.ConvertFields(this, ref Lobj_CommandSensorInfoParameters);
                return Lobj_CommandSensorInfoParameters;
            }

            throw new NotImplementedException();
        }

        UInt16 IConvertible.ToUInt16(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        UInt32 IConvertible.ToUInt32(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        UInt64 IConvertible.ToUInt64(IFormatProvider provider)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
