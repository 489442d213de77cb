/*
 * Lists one-byte message codes, grouped so that the high hex digit marks a family of related
 * messages and the low digit counts up from 1 within it. Code that reads or writes a message can
 * cast between this enum and the byte it carries. A byte with no member here, such as 0x12 or
 * 0x23, still casts to the enum but matches no name.
 */
namespace DataNet {
    /// <summary>
    /// The byte base type keeps every value within 0x00 to 0xFF, so each code fits in a single
    /// byte; Enum.IsDefined tells whether a received byte matches a member.
    /// </summary>
    public enum OpCodeEnum:byte {

        #region Base DataNetMessage Codes
        //Note: this range is reserved. No Datanet message type can have this range, as Opcode
        PCHelloMSG                          = 0x11,
        /// <summary>
        /// This family starts at 0x11; 0x12 and 0x13 have no member.
        /// </summary>
        FormNewNetwork                      = 0x14,
        PCShutDownMSG                       = 0x15, 
        AckAndSetRouteTable                 = 0x16,
        SetCoordinatorSerialNumber          = 0x17,
        ClockMessage                        = 0x18,
        ExternalAlarmStatus                 = 0x19,

        /// <summary>
        /// This family starts at 0x21; 0x23 has no member, so the numbering skips from
        /// ZigBeeNodeFound to ZigBeeReceivedMSG.
        /// </summary>
        CoordinatorHelloMSG                 = 0x21,
        ZigBeeNodeFound                     = 0x22,
        ZigBeeReceivedMSG                   = 0x24,
        ZigBeeNetworkUp                     = 0x25,
        ZigBeeNetworkDown                   = 0x26,
        ZigBeeNetworkFailed                 = 0x27,
        LoggerRepeaterGoodMorning           = 0x28,
        CoordinatorOnStrikeMSG              = 0x29,
        CoordinatorAsksForClock             = 0x2A,
        UnitHelloMSG                        = 0x2B,
        UnitTurnsOffMSG                     = 0x2C,

        /// <summary>
        /// The acknowledgement codes use 0x31 to 0x33, and the two negative forms differ only in
        /// their low digit.
        /// </summary>
        AckMSG                              = 0x31,
        NackMSGCheckSumError                = 0x32,
        NackMSGOpCodeError                  = 0x33,
        #endregion

        #region Particular DataNet Specific Codes
        /// <summary>
        /// Here the low digit runs past 9 into hex, so 0x41 to 0x4B gives eleven codes with no
        /// gaps.
        /// </summary>
        SetupZigBeeDataLogger               = 0x41,
        SetupZigBeeDataLoggerSensor         = 0x42,
        RequestZigBeeStatus                 = 0x43,
        RequestZigBeeSensorStatus           = 0x44,
        RequestZigBeeBeep                   = 0x45,
        SetSerialNumber                     = 0x46,
        PCResetAlarm                        = 0x47,
        StopLogger                          = 0x48,
        RunLogger                           = 0x49,
        ResetUnit                           = 0x4A,
        TurnOffUnit                         = 0x4B,

        /// <summary>
        /// The status and change codes take 0x51 to 0x58 with no gaps.
        /// </summary>
        ZigBeeDataLoggerStatus              = 0x51,
        ZigBeeDataLoggerSensorStatus        = 0x52,
        ZigBeeMarkUnitOnScreen              = 0x53,
        ZigBeeBatteryLevelChanged           = 0x54,
        ZigBeeOutputStatusChanged           = 0x55,
        ZigBeeAlarmStatusChange             = 0x56,
        ZigBeeResetAlarm                    = 0x57,
        ZigBeeTurnOff                       = 0x58,

        /// <summary>
        /// The download codes fill 0x61 to 0x67 with no gaps.
        /// </summary>
        DownloadAllData                     = 0x61,
        DownloadUnsentData                  = 0x62,
        ZigBeeOnlineData                    = 0x63,
        ZigBeeDownloadData                  = 0x64,
        ZigBeeFinishedDownloading           = 0x65,
        CancelDownload                      = 0x66,
        ZigBeeUnitAskForDataDownload        = 0x67,

        /// <summary>
        /// The two set codes and the two ZigBee calibration codes each form a pair ending in 1 and
        /// 2.
        /// </summary>
        SetCalibrationData1                 = 0x71,
        SetCalibrationData2                 = 0x72,
        RequestCalibrationData              = 0x73,
        SaveCalibrationDataAsFactoryDefault = 0x74,
        RestoreFactoryDefaultCalibrationData = 0x75,
        ZigBeeCalibrationData1              = 0x76,
        ZigBeeCalibrationData2              = 0x77,

        #endregion

        #region FileUpload Message Codes
        // File Upload, Packet And Bootload
        FileUploadPacket                    = 0x81,
        /// <summary>
        /// The direct forms 0x84 to 0x86 follow the same order as 0x81 to 0x83, and 0x88 likewise
        /// follows 0x87.
        /// </summary>
        PacketWasProcessed                  = 0x82,
        StartBootloadProcess                = 0x83,
        DirectFileUploadPacket              = 0x84,
        DirectPacketWasProcessed            = 0x85,
        DirectStartBootloadProcess          = 0x86,
        StartStackBootloadProcess           = 0x87,
        DirectStartStackBootloadProcess     = 0x88,
        #endregion

        #region Network Codes
        // Network Codes
        NetworkParameters                   = 0x91,
        /// <summary>
        /// The network codes fill 0x91 to 0x9B without gaps.
        /// </summary>
        LockUnlockNetwork                   = 0x92,
        RequestLeaveNetwork                 = 0x93,
        NotifyLeaveNetwork                  = 0x94,
        RefreshNetworkRoutingTables         = 0x95,
        IncomingRouteTable                  = 0x96,
        EnableDisableLoggerRouterMode       = 0x97,
        AskChildrenForUnitFound             = 0x98,
        AskRepeaterForChildrenTable         = 0x99,
        IncomingChildrenTable               = 0x9A,
        NetworkCounters                     = 0x9B,
        #endregion

        #region Debug Codes
        /// <summary>
        /// The debug codes take 0xA1 to 0xAC.
        /// </summary>
        DebugMSG1                           = 0xA1,
        DebugMSG2                           = 0xA2,
        DebugMSG3                           = 0xA3,
        DebugMSG4                           = 0xA4,
        DebugMSG5                           = 0xA5,
        DebugByteOverloadMSG                = 0xA6,
        DebugUnexpectedACKMSG               = 0xA7,
        CoordinatorEcho                     = 0xA8,
        CoordinatorSendsTheMessageThatDidntReceivedAck = 0xA9,
        LoggerClockError                    = 0xAA,
        LoggerWriteToMemoryError            = 0xAB,
        ReceiverInitiatesReset              = 0xAC,
        #endregion

        #region Mini DataNet Codes
        /// <summary>
        /// Each status code is its setup code plus 4, in the same sensor order; for example, 0xB2 +
        /// 4 = 0xB6.
        /// </summary>
        MiniDataNetTemperatureHumiditySensorSetup           = 0xB1,
        MiniDataNetTemperatureSensorSetup                   = 0xB2,
        MiniDataNetExternalSensorLoggerSetup                = 0xB3,
        MiniDataNetExternalSensorSensorSetup                = 0xB4,

        MiniDataNetTemperatureHumiditySensorStatus          = 0xB5,
        MiniDataNetTemperatureSensorStatus                  = 0xB6,
        MiniDataNetExternalSensorLoggerStatus               = 0xB7,
        MiniDataNetExternalSensorSensorStatus               = 0xB8,

        SetMiniDataNetCalibration                           = 0xB9,
        MiniDataNetCalibration                              = 0xBA,
        MiniDataNetStartSignalTest                          = 0xBB,  //start signal strngth testing mode.


        /// <summary>
        /// Although it is listed in this region, 0xF0 lies below the 0xFA to 0xFF codes, so it
        /// clashes with none of them.
        /// </summary>
        SignalLevelRequest                                  = 0xF0,
        #endregion

        #region Send Debug Message
        /// <summary>
        /// Each name ends in the hex digits of its own value, from 0xFA through 0xFF.
        /// </summary>
        SendErrorDebugMessageFA             = 0xFA,
        SendErrorDebugMessageFB             = 0xFB,
        SendErrorDebugMessageFC             = 0xFC,
        SendErrorDebugMessageFD             = 0xFD,
        SendErrorDebugMessageFE             = 0xFE,
        SendErrorDebugMessageFF             = 0xFF,
        /// <summary>
        /// DebugCommand shares 0xFF with SendErrorDebugMessageFF, so the two compare equal and
        /// ToString on 0xFF may return either name. A switch cannot list both as separate cases,
        /// because they are the same constant.
        /// </summary>
        DebugCommand                        = 0xFF,
        #endregion
    }
}
