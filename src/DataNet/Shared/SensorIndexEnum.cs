/*
 * Byte slot numbers: two internal readings at 0–1, four external at 2–5.
 */
namespace DataNet {
    public enum SensorIndexEnum:byte {
        InternalTemperature = 0,
        InternalHumidity = 1,
        External1 =2,
        External2=3,
        External3=4,
        External4=5
    }
}
