/*
 * Carries every setting one outgoing node command may need, as plain public fields with no
 * validation and no behaviour of their own. Four constructors fill it: an empty one that only
 * turns SendCommand on and gives SensorInfo an object, a copy one, one that turns a
 * NodeInformation into a logger and internal-sensor setup, and one that turns a NodeInformation
 * plus one SensorInformation into an external-sensor setup. The two node-based constructors choose
 * CommandOpCode from the node type and fill only the field group for that kind of setup. Fields a
 * constructor does not set keep their default zero, false or null.
 */
using System;
using System.Collections.Generic;

namespace DataNet
{
    /// <summary>
    /// Each constructor sets only the group of fields that its kind of setup uses, and every field
    /// it skips stays zero, false or null.
    /// </summary>
    public class CommandParameters
    {
        /// <summary>
        /// True after the parameterless constructor, but false after both node-based constructors,
        /// since they never assign it.
        /// </summary>
        public bool SendCommand;
        public OpCodeEnum CommandOpCode;
        public byte SetupSignature;
        public NodeInformation NodeInfo;
        public string NodeComment;
        public byte DataLoggerMode;
        public byte DataLoggerMode2;
        public ushort TimeBetweenSamples;
        public byte TimeBetweenTransmissions;
        public InternalTemperatureStateEnum InternalTemperatureState;
        public InternalHumidityStateEnum InternalHumidityState;
        /// <summary>
        /// The Digital alarm and warning fields are set only by the copy constructor or by direct
        /// assignment; the NodeInformation constructor fills the float Value fields instead and
        /// leaves these at zero.
        /// </summary>
        public ushort InternalTemperatureHighAlarmDigital;
        public ushort InternalTemperatureLowAlarmDigital;
        public ushort InternalHumidityHighAlarmDigital;
        public ushort InternalHumidityLowAlarmDigital;
        public float InternalTemperatureHighAlarmValue;
        public float InternalTemperatureLowAlarmValue;
        public float InternalHumidityHighAlarmValue;
        public float InternalHumidityLowAlarmValue;
        public ushort InternalTemperatureHighWarningDigital;
        public ushort InternalTemperatureLowWarningDigital;
        public ushort InternalHumidityHighWarningDigital;
        public ushort InternalHumidityLowWarningDigital;
        public float InternalTemperatureHighWarningValue;
        public float InternalTemperatureLowWarningValue;
        public float InternalHumidityHighWarningValue;
        public float InternalHumidityLowWarningValue;
        public bool InternalTemperatureActiveHighAlarm;
        public bool InternalTemperatureActiveLowAlarm;
        public bool InternalTemperatureActiveHighWarning;
        public bool InternalTemperatureActiveLowWarning;
        public bool InternalHumidityActiveHighAlarm;
        public bool InternalHumidityActiveLowAlarm;
        public bool InternalHumidityActiveHighWarning;
        public bool InternalHumidityActiveLowWarning;
        /// <summary>
        /// Zero-based position among the external inputs: SensorInput minus
        /// SensorIndexEnum.External1, capped at 3 by the external-sensor constructor.
        /// </summary>
        public byte ExternalSensorIndex;
        /// <summary>
        /// Set by the default, copy and external-sensor constructors; the NodeInformation-only
        /// constructor never assigns it, so it stays null there.
        /// </summary>
        public SensorInformation SensorInfo;
        public bool LoadDataFromFile;
        public byte CalibrationMessageIndex;
        public List<CalibrationParameters> NewCalibrationParameters;
        public bool CheckConnectionStatus;
        public Int16 PacketNumber;
        public Int32 StartPacketIndex;
        public byte[] FirmwareDataArray;
        public int MemoryAddress;
        public Int16 NumberOfDataBlocks;
        public ushort AlarmDelay;
        public ushort PreAlarmDelay;
        public ushort AlarmDuration;
        public UInt32 SerialNumber;
        public bool SoundAlarmOnWarning;
        public bool LockNetwork;
        public byte NumberOfSamplesToAverage;
        public bool TCCompensationOn;
        public bool CalibrationRunMode;
        public bool InternalTemperatureNTCTypeOnCalibrationRunMode;
        public bool ExternalAlarmStatus;
        public byte MessageSequence;
        public byte DebugOpCodeByte;
        public string DebugCommandParametersString;
        public bool Enable;
        public bool RunAfterReset;

        /// <summary>
        /// Copies field by field, so a new field must be added here too or the copy silently drops
        /// it. A null argument throws NullReferenceException on the first read.
        /// </summary>
        public CommandParameters(CommandParameters OriginalCommandParameters)
        {
            this.SendCommand = OriginalCommandParameters.SendCommand;
            this.CommandOpCode = OriginalCommandParameters.CommandOpCode;
            this.SetupSignature = OriginalCommandParameters.SetupSignature;
            this.NodeInfo = OriginalCommandParameters.NodeInfo;
            this.NodeComment = OriginalCommandParameters.NodeComment;
            this.DataLoggerMode = OriginalCommandParameters.DataLoggerMode;
            this.DataLoggerMode2 = OriginalCommandParameters.DataLoggerMode2;
            this.TimeBetweenSamples = OriginalCommandParameters.TimeBetweenSamples;
            this.TimeBetweenTransmissions = OriginalCommandParameters.TimeBetweenTransmissions;
            this.InternalTemperatureState = OriginalCommandParameters.InternalTemperatureState;
            this.InternalHumidityState = OriginalCommandParameters.InternalHumidityState;

            this.InternalTemperatureHighAlarmDigital = OriginalCommandParameters.InternalTemperatureHighAlarmDigital;
            this.InternalTemperatureLowAlarmDigital = OriginalCommandParameters.InternalTemperatureLowAlarmDigital;
            this.InternalHumidityHighAlarmDigital = OriginalCommandParameters.InternalHumidityHighAlarmDigital;
            this.InternalHumidityLowAlarmDigital = OriginalCommandParameters.InternalHumidityLowAlarmDigital;

            this.InternalTemperatureHighAlarmValue = OriginalCommandParameters.InternalTemperatureHighAlarmValue;
            this.InternalTemperatureLowAlarmValue = OriginalCommandParameters.InternalTemperatureLowAlarmValue;
            this.InternalHumidityHighAlarmValue = OriginalCommandParameters.InternalHumidityHighAlarmValue;
            this.InternalHumidityLowAlarmValue = OriginalCommandParameters.InternalHumidityLowAlarmValue;

            this.InternalTemperatureHighWarningDigital = OriginalCommandParameters.InternalTemperatureHighWarningDigital;
            this.InternalTemperatureLowWarningDigital = OriginalCommandParameters.InternalTemperatureLowWarningDigital;
            this.InternalHumidityHighWarningDigital = OriginalCommandParameters.InternalHumidityHighWarningDigital;
            this.InternalHumidityLowWarningDigital = OriginalCommandParameters.InternalHumidityLowWarningDigital;

            this.InternalTemperatureHighWarningValue = OriginalCommandParameters.InternalTemperatureHighWarningValue;
            this.InternalTemperatureLowWarningValue = OriginalCommandParameters.InternalTemperatureLowWarningValue;
            this.InternalHumidityHighWarningValue = OriginalCommandParameters.InternalHumidityHighWarningValue;
            this.InternalHumidityLowWarningValue = OriginalCommandParameters.InternalHumidityLowWarningValue;

            this.InternalTemperatureActiveHighAlarm = OriginalCommandParameters.InternalTemperatureActiveHighAlarm;
            this.InternalTemperatureActiveLowAlarm = OriginalCommandParameters.InternalTemperatureActiveLowAlarm;
            this.InternalTemperatureActiveHighWarning = OriginalCommandParameters.InternalTemperatureActiveHighWarning;
            this.InternalTemperatureActiveLowWarning = OriginalCommandParameters.InternalTemperatureActiveLowWarning;
            this.InternalHumidityActiveHighAlarm = OriginalCommandParameters.InternalHumidityActiveHighAlarm;
            this.InternalHumidityActiveLowAlarm = OriginalCommandParameters.InternalHumidityActiveLowAlarm;
            this.InternalHumidityActiveHighWarning = OriginalCommandParameters.InternalHumidityActiveHighWarning;
            this.InternalHumidityActiveLowWarning = OriginalCommandParameters.InternalHumidityActiveLowWarning;

            this.ExternalSensorIndex = OriginalCommandParameters.ExternalSensorIndex;
            // Unlike the other reference fields, SensorInfo is passed through SensorInformation's
            // own constructor rather than assigned.
            this.SensorInfo = new SensorInformation(OriginalCommandParameters.SensorInfo);
            this.LoadDataFromFile = OriginalCommandParameters.LoadDataFromFile;
            this.CalibrationMessageIndex = OriginalCommandParameters.CalibrationMessageIndex;
            // The calibration list is assigned by reference, so the copy and the original share
            // one list and a change through either is seen by both.
            this.NewCalibrationParameters = OriginalCommandParameters.NewCalibrationParameters;
            this.CheckConnectionStatus = OriginalCommandParameters.CheckConnectionStatus;
            this.PacketNumber = OriginalCommandParameters.PacketNumber;
            this.StartPacketIndex = OriginalCommandParameters.StartPacketIndex;
            // The firmware byte array is shared the same way, not duplicated.
            this.FirmwareDataArray = OriginalCommandParameters.FirmwareDataArray;
            this.MemoryAddress = OriginalCommandParameters.MemoryAddress;
            this.NumberOfDataBlocks = OriginalCommandParameters.NumberOfDataBlocks;
            this.AlarmDelay = OriginalCommandParameters.AlarmDelay;
            this.PreAlarmDelay = OriginalCommandParameters.PreAlarmDelay;
            this.AlarmDuration = OriginalCommandParameters.AlarmDuration;
            this.SerialNumber = OriginalCommandParameters.SerialNumber;
            this.SoundAlarmOnWarning = OriginalCommandParameters.SoundAlarmOnWarning;
            this.LockNetwork = OriginalCommandParameters.LockNetwork;
            this.NumberOfSamplesToAverage = OriginalCommandParameters.NumberOfSamplesToAverage;
            this.TCCompensationOn = OriginalCommandParameters.TCCompensationOn;
            this.CalibrationRunMode = OriginalCommandParameters.CalibrationRunMode;
            this.InternalTemperatureNTCTypeOnCalibrationRunMode = OriginalCommandParameters.InternalTemperatureNTCTypeOnCalibrationRunMode;
            this.ExternalAlarmStatus = OriginalCommandParameters.ExternalAlarmStatus;
            this.MessageSequence = OriginalCommandParameters.MessageSequence;
            this.DebugOpCodeByte = OriginalCommandParameters.DebugOpCodeByte;
            this.DebugCommandParametersString = OriginalCommandParameters.DebugCommandParametersString;
            this.Enable = OriginalCommandParameters.Enable;
            this.RunAfterReset = OriginalCommandParameters.RunAfterReset;
        }

        /// <summary>
        /// The false and null assignments restate the defaults. SensorInfo is built for input 0, so
        /// code that reads it right after construction finds an object.
        /// </summary>
        public CommandParameters(){
            this.SensorInfo = new SensorInformation(0);
            this.SendCommand = true;
            this.LoadDataFromFile = false;
            this.NewCalibrationParameters = null;
            this.CheckConnectionStatus = false;
            this.FirmwareDataArray = null;      
        }

        /// <summary>
        /// Builds a setup command for a data logger and its internal temperature and humidity
        /// sensors from a node's stored settings. The node object is kept by reference. Its
        /// comment, timing, averaging, alarm timing and calibration flags are copied as values.
        /// SensorInfo, SetupSignature, SerialNumber and SendCommand are not set.
        /// </summary>
        public CommandParameters(NodeInformation NodeInfoSource)
        {
            // The six logger and USB node types share the ZigBee logger setup opcode, DNL810 gets
            // the temperature-and-humidity variant, and any other type falls through to the
            // temperature-only setup.
            if (NodeInfoSource.NodeType == NodeTypeEnum.DNL910 ||
                NodeInfoSource.NodeType == NodeTypeEnum.DNL920 ||
                NodeInfoSource.NodeType == NodeTypeEnum.DNL910PA ||
                NodeInfoSource.NodeType == NodeTypeEnum.DNL920PA ||
                NodeInfoSource.NodeType == NodeTypeEnum.USB910 ||
                NodeInfoSource.NodeType == NodeTypeEnum.USB920)
            {
                this.CommandOpCode = OpCodeEnum.SetupZigBeeDataLogger;
            }
            else if (NodeInfoSource.NodeType == NodeTypeEnum.DNL810)
            {
                this.CommandOpCode = OpCodeEnum.MiniDataNetTemperatureHumiditySensorSetup;
            }
            else
            {
                this.CommandOpCode = OpCodeEnum.MiniDataNetTemperatureSensorSetup;   
            }


            this.NodeInfo = NodeInfoSource;
            this.NodeComment = NodeInfoSource.NodeComment;
            this.TimeBetweenSamples = NodeInfoSource.TimeBetweenSamples;
            this.TimeBetweenTransmissions = NodeInfoSource.TimeBetweenTransmissions;
            this.NumberOfSamplesToAverage = NodeInfoSource.NumberOfSamplesToAverage;


             // A list of at least two sensors is required before indexing by InternalTemperature
             // and InternalHumidity. With a null or shorter list, all internal states, thresholds
             // and active flags keep their defaults instead of throwing.
             if ((NodeInfoSource.SensorInfoList != null) && (NodeInfoSource.SensorInfoList.Count >= 2))
            {
                //Internal temperature info
                if(NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalTemperature].ActiveSensor)
                {
                    // An active internal sensor maps to OnSendData and an inactive one to Off; no
                    // other state is chosen here.
                    this.InternalTemperatureState = InternalTemperatureStateEnum.InternalTemperatureOnSendData;
                }
                else
                {
                    this.InternalTemperatureState = InternalTemperatureStateEnum.InternalTemperatureOff;
                }

                
                // Only the float threshold values are copied; the matching Digital fields are not
                // derived from them.
                this.InternalTemperatureHighAlarmValue = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalTemperature].HighAlarmValue;
                this.InternalTemperatureLowAlarmValue = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalTemperature].LowAlarmValue;
                this.InternalTemperatureHighWarningValue = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalTemperature].HighWarningValue;
                this.InternalTemperatureLowWarningValue = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalTemperature].LowWarningValue;
                this.InternalTemperatureActiveHighAlarm = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalTemperature].ActiveHighAlarm;
                this.InternalTemperatureActiveHighWarning = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalTemperature].ActiveHighWarning;
                this.InternalTemperatureActiveLowAlarm = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalTemperature].ActiveLowAlarm;
                this.InternalTemperatureActiveLowWarning = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalTemperature].ActiveLowWarning;


                //Internal humidity info
                if (NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalHumidity].ActiveSensor)
                {
                    this.InternalHumidityState = InternalHumidityStateEnum.InternalHumidityOnSendData;
                }
                else
                {
                    this.InternalHumidityState = InternalHumidityStateEnum.InternalHumidityOff;
                }

                this.InternalHumidityHighAlarmValue = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalHumidity].HighAlarmValue;
                this.InternalHumidityLowAlarmValue = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalHumidity].LowAlarmValue;
                this.InternalHumidityHighWarningValue = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalHumidity].HighWarningValue;
                this.InternalHumidityLowWarningValue = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalHumidity].LowWarningValue;
                this.InternalHumidityActiveHighAlarm = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalHumidity].ActiveHighAlarm;
                this.InternalHumidityActiveHighWarning = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalHumidity].ActiveHighWarning;
                this.InternalHumidityActiveLowAlarm = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalHumidity].ActiveLowAlarm;
                this.InternalHumidityActiveLowWarning = NodeInfoSource.SensorInfoList[(int)SensorIndexEnum.InternalHumidity].ActiveLowWarning;

            }

            
            // Starts at 0 and adds one enum value for each true condition, each at most once, so
            // the byte is the sum of the chosen flags. A running node shown in Fahrenheit gets
            // (byte)Fahrenheit + (byte)Run, and a stopped Celsius node with both other options off
            // gets 0.
            this.DataLoggerMode = 0;
            if (!NodeInfoSource.ShowTemperatureInCelsius)
            {
                this.DataLoggerMode += (byte)DataLoggerModeEnum.Fahrenheit;
            }
            if (NodeInfoSource.StatusRun)
            {
                this.DataLoggerMode += (byte)DataLoggerModeEnum.Run;
            }
            if (NodeInfoSource.Input1AsNTCForCalibrationMode)
            {
                this.DataLoggerMode += (byte)DataLoggerModeEnum.Input1AsNTCForCalibration;
            }
            // Here SoundAlarmOnWarning reaches the command only as this mode flag; the class's own
            // SoundAlarmOnWarning field is left unset.
            if (NodeInfoSource.SoundAlarmOnWarning)
            {
                this.DataLoggerMode += (byte)DataLoggerModeEnum.SoundAlarmOnWarning;
            }

            // The second mode byte is passed through unchanged, with no flags composed.
            this.DataLoggerMode2 = NodeInfoSource.LoggerMode2;
            
            this.AlarmDelay = NodeInfoSource.AlarmDelay;
            this.PreAlarmDelay = NodeInfoSource.PreAlarmDelay;
            this.AlarmDuration = NodeInfoSource.AlarmDuration;
            this.TCCompensationOn = NodeInfoSource.TCCompensationOn;
            this.CalibrationRunMode = NodeInfoSource.CalibrationRunMode;
            this.InternalTemperatureNTCTypeOnCalibrationRunMode = NodeInfoSource.InternalTemperatureNTCTypeOnCalibrationRunMode;

        }

        /// <summary>
        /// Builds a setup command for one external sensor of the given node. SensorInfo is a new
        /// object for the same input that receives the source's identity, scaling and alarm
        /// settings. Source fields not copied here keep whatever SensorInformation(SensorInput)
        /// gives them.
        /// </summary>
        public CommandParameters(NodeInformation NodeInfoSource, SensorInformation SensorInfoSource)
        {
            // DNL804 gets the mini external-sensor opcode; every other node type gets the ZigBee
            // logger sensor setup opcode.
            if (NodeInfoSource.NodeType == NodeTypeEnum.DNL804)
            {
                this.CommandOpCode = OpCodeEnum.MiniDataNetExternalSensorSensorSetup;
            }
            else
            {
                this.CommandOpCode = OpCodeEnum.SetupZigBeeDataLoggerSensor;
            }


            this.NodeInfo = NodeInfoSource;
            // Turns the absolute input number into an offset from the first external input:
            // SensorInput equal to External1 gives 0, and External1 + 2 gives 2.
            this.ExternalSensorIndex = (byte)(SensorInfoSource.SensorInput - (byte)SensorIndexEnum.External1);
            this.SensorInfo = new SensorInformation(SensorInfoSource.SensorInput);
            this.SensorInfo.SensorType = SensorInfoSource.SensorType;
            this.SensorInfo.SensorName = SensorInfoSource.SensorName;
            this.SensorInfo.SensorUnit = SensorInfoSource.SensorUnit;

            // Offsets above 3 are capped, so External1 + 5 becomes 3 and the command addresses
            // slots 0 to 3 only.
            if (this.ExternalSensorIndex > 3)
            {
                this.ExternalSensorIndex = 3;
            }
            else if (this.ExternalSensorIndex < 0)
            {
                this.ExternalSensorIndex = 0;
            }


            // The active flag and the user-defined scaling (start, step, decimal point location
            // and two defined values) are copied as given, with no range checks.
            this.SensorInfo.ActiveSensor = SensorInfoSource.ActiveSensor;
            this.SensorInfo.UserDefinedSensor  = SensorInfoSource.UserDefinedSensor;
            this.SensorInfo.StartValue = SensorInfoSource.StartValue;
            this.SensorInfo.StepValue = SensorInfoSource.StepValue;
            this.SensorInfo.DefinedSensorDecimalPointLocation = SensorInfoSource.DefinedSensorDecimalPointLocation;
            this.SensorInfo.DefinedFirstValue = SensorInfoSource.DefinedFirstValue;
            this.SensorInfo.DefinedSecondValue = SensorInfoSource.DefinedSecondValue;
           
            // Thresholds and their enable flags go into SensorInfo, not into the Internal fields
            // that the node-only constructor uses.
            this.SensorInfo.HighAlarmValue = SensorInfoSource.HighAlarmValue;
            this.SensorInfo.LowAlarmValue = SensorInfoSource.LowAlarmValue;
            this.SensorInfo.HighWarningValue = SensorInfoSource.HighWarningValue;
            this.SensorInfo.LowWarningValue = SensorInfoSource.LowWarningValue;
            this.SensorInfo.ActiveHighAlarm = SensorInfoSource.ActiveHighAlarm;
            this.SensorInfo.ActiveHighWarning = SensorInfoSource.ActiveHighWarning;
            this.SensorInfo.ActiveLowAlarm = SensorInfoSource.ActiveLowAlarm;
            this.SensorInfo.ActiveLowWarning = SensorInfoSource.ActiveLowWarning;

        }
    }
}
