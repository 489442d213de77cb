/*
 * Byte-backed reception grades where a higher value means weaker reception.
 */
namespace DataNet {
    public enum ReceptionLevels:byte {
        High = 0,
        Medium = 1,
        Low = 2
    }
}
