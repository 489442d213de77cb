/*
 * Byte codes for sensor kinds; unnumbered members count up from the previous one, so
 * ExternalAlarmOutputNormallyClose is 13.
 */
namespace DataNet {
    public enum SensorTypeEnum : byte {
        MiniDataNet1SensorOnly = 0,
        InternalPT100Temperature = 0,
        InternalDigitalTemperature,
        InternalHumidity,
        FirstExternalSensor,
        /// <summary>
        /// Shares 3 with FirstExternalSensor, the first external code.
        /// </summary>
        Voltage0_1V = FirstExternalSensor,
        Voltage0_50mV,
        Current4_20mA,
        TemperaturePT_100,
        TCJ,
        TCK,
        TCT,
        ExternalAlarmOutputNormallyOpen,
        Pulse,
        Frequency,
        ExternalAlarmOutputNormallyClose,

        ExternalNTC10K = 14,

        Contact = 15,

        /// <summary>
        /// Equals Contact, the highest code.
        /// </summary>
        LastSensorType = 15
    }
}
