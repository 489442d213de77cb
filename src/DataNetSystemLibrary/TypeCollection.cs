namespace DataNet
{
    public enum AlarmStatusEnum : byte
    {
        None,
        High=((byte)0x01),
        PreHigh=((byte)0x02),
        PreLow=((byte)0x04),
        Low=((byte)0x08)
    }
    public enum DataLoggerModeEnum : byte
    {
        Run = ((byte)0x01),
        Input1AsNTCForCalibration = ((byte)0x02),
        EnableLoggerRepeater = ((byte)0x02),

        CalibrationRunMode = ((byte)0x04),
        TCCompensationOn = ((byte)0x08),
        InternalTemperatureNTCTypeOnCalibrationRunMode = ((byte)0x10),
        Fahrenheit = ((byte)0x20),

        SoundAlarmOnWarning = ((byte)0x40),
        UnitHasUnsentDataInMemory = ((byte)0x80)
    };
    public enum DataLoggerMode2Enum : byte
    {
        AntiTamperOn = ((byte)0x01),
        CyclicModeOn = ((byte)0x02)
    }
    public enum InternalHumidityStateEnum : byte
    {
        InternalHumidityOff = ((byte)0x00),
        InternalHumidityOnDontSendData = ((byte)0x10),
        InternalHumidityOnSendData = ((byte)0x20)
    }
    public enum InternalTemperatureStateEnum : byte
    {
        InternalTemperatureOff = ((byte)0x00),
        InternalTemperatureOnDontSendData = ((byte)0x01),
        InternalTemperatureOnSendData = ((byte)0x02),
    }
    public enum MessageTypeEnum : byte
    {
        ConnectionAlarmMessage = ((byte)0x01),
        BatteryAlarmMessage = ((byte)0x02),
        HighAlarmMessage = ((byte)0x03),
        PreHighAlarmMessage = ((byte)0x04),
        NormalizedMessage = ((byte)0x05),
        PreLowAlarmMessage = ((byte)0x06),
        LowAlarmMessage = ((byte)0x07),
        TestMessage = ((byte)0x08)
    }
    public enum AdvancedOpenFilterTypeEnum : byte
    {
        OriginalRate = 0,
        Average = 1,
        CloseSample = 2
    }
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
    public enum FirmwareTypeEnum
    {
        DataNetRepeater = 0,
        DataNetLogger = 1,
        MiniDataNet = 2,
        USBLogger = 3,
        NumberOfFirmwareTypes=3
    }
    public enum EventTypeEnum : byte
    {
        Online = ((byte)0x00),
        Offline = ((byte)0x01),

        Run = ((byte)0x02),
        Stop = ((byte)0x03),

        FirmwareUpdate = ((byte)0x04),
        EmailSent = ((byte)0x05),
        SMSSent = ((byte)0x06),
        SMSReceived = ((byte)0x07),
        SetupOnly = ((byte)0x08),
        SetupRun = ((byte)0x09),
        StackUpdate = ((byte)0x0A),
        LeaveNetwork = ((byte)0x0B),
        BatteryAlarm=((byte)0x0C)
    }
}
