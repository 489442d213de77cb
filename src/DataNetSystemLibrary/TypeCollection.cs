/*
 * Byte-sized enumerations shared across the library for alarm states, logger modes, sensor states,
 * message and event codes, node types and states, and firmware kinds. Several are bit-flag sets
 * meant to be combined in one byte, while the others carry explicit numeric codes, so the numeric
 * values themselves matter and not only the names.
 */
namespace DataNet
{
    /// <summary>
    /// Every member other than None is a single bit, so several alarm levels can be ORed into one
    /// status byte; None (0) means no bit is set.
    /// </summary>
    public enum AlarmStatusEnum : byte
    {
        None,
        High=0x01,
        PreHigh=0x02,
        PreLow=0x04,
        Low=0x08
    }
    /// <summary>
    /// Bit flags packed in one byte; Input1AsNTCForCalibration and EnableLoggerRepeater share 0x02,
    /// so a comparison or ToString cannot tell those two apart.
    /// </summary>
    public enum DataLoggerModeEnum : byte
    {
        Run = 0x01,
        Input1AsNTCForCalibration = 0x02,
        EnableLoggerRepeater = 0x02,

        CalibrationRunMode = 0x04,
        TCCompensationOn = 0x08,
        InternalTemperatureNTCTypeOnCalibrationRunMode = 0x10,
        Fahrenheit = 0x20,

        SoundAlarmOnWarning = 0x40,
        UnitHasUnsentDataInMemory = 0x80
    };
    /// <summary>
    /// A second flag byte, separate from DataLoggerModeEnum.
    /// </summary>
    public enum DataLoggerMode2Enum : byte
    {
        AntiTamperOn = 0x01,
        CyclicModeOn = 0x02
    }
    /// <summary>
    /// Humidity states use bits 0x10 and 0x20 while temperature states use 0x01 and 0x02, so one
    /// state of each can be ORed into a single byte without overlap.
    /// </summary>
    public enum InternalHumidityStateEnum : byte
    {
        InternalHumidityOff = 0x00,
        InternalHumidityOnDontSendData = 0x10,
        InternalHumidityOnSendData = 0x20
    }
    public enum InternalTemperatureStateEnum : byte
    {
        InternalTemperatureOff = 0x00,
        InternalTemperatureOnDontSendData = 0x01,
        InternalTemperatureOnSendData = 0x02,
    }
    /// <summary>
    /// Plain sequential codes 1 to 8, not flags.
    /// </summary>
    public enum MessageTypeEnum : byte
    {
        ConnectionAlarmMessage = 0x01,
        BatteryAlarmMessage = 0x02,
        HighAlarmMessage = 0x03,
        PreHighAlarmMessage = 0x04,
        NormalizedMessage = 0x05,
        PreLowAlarmMessage = 0x06,
        LowAlarmMessage = 0x07,
        TestMessage = 0x08
    }
    public enum AdvancedOpenFilterTypeEnum : byte
    {
        OriginalRate = 0,
        Average = 1,
        CloseSample = 2
    }
    /// <summary>
    /// Codes fall in groups: 1 to 4, 11 and 12, 100 to 110, plus 0, 240 and 255.
    /// </summary>
    public enum NodeTypeEnum : byte
    {
        ZigBeeRouter = 0,
        DNL910 = 1,
        DNL920 = 2,
        DNL910PA = 3,
        DNL920PA = 4,
        USB910 = 11,
        USB920 = 12,
        DNR800 = 100,
        DNL801 = 101,
        DNL802 = 102,
        DNL803 = 103,
        DNL804 = 104,
        DNL805 = 105,
        DNL806 = 106,
        DNL807 = 107,
        DNL808 = 108,
        DNL809 = 109,
        DNL810 = 110,
        SubstituteReceiver = 240,
        ZigBeeCoordinator = 255
    }
    public enum NodeStateEnum : byte
    {
        Normal = 0x00,
        StopLogger = 0x01,
        CheckForUnsentDataBeforeFirmwareUpdate = 0x02,
        DownloadUnsentDataBeforeFirmwareUpdate = 0x03,
        DownloadUnsentData = 0x04,
        UploadsFirmwareFile = 0x05,
        UpdatesFirmwareAndResets = 0x06,
        WaitToUploadFirmwareFile = 0x07,
        FailedToUpdateFirmware = 0x08
    }
    public enum NodeUpdateEnum : byte
    {
        NoUpdate = 0,
        Firmware = 1,
        EmberStack = 2
    }
    /// <summary>
    /// Unlike the other enumerations here, this one has the default int underlying type.
    /// </summary>
    public enum FirmwareTypeEnum
    {
        DataNetRepeater = 0,
        DataNetLogger = 1,
        MiniDataNet = 2,
        USBLogger = 3,
        NumberOfFirmwareTypes=3
    }
    /// <summary>
    /// Sequential event codes from 0x00 to 0x0C.
    /// </summary>
    public enum EventTypeEnum : byte
    {
        Online = 0x00,
        Offline = 0x01,

        Run = 0x02,
        Stop = 0x03,

        FirmwareUpdate = 0x04,
        EmailSent = 0x05,
        SMSSent = 0x06,
        SMSReceived = 0x07,
        SetupOnly = 0x08,
        SetupRun = 0x09,
        StackUpdate = 0x0A,
        LeaveNetwork = 0x0B,
        BatteryAlarm=0x0C
    }
}
