/*
 * Adds scaling and display settings to base sensor information, built either empty or from an
 * existing sensor's information.
 */
using System;
using System.Windows.Forms;

namespace DataNet
{
    [Serializable]
    public class SystemSensorInformation : SensorInformation
    {
        public float SystemGain;
        public float SystemOffset;
        public int NumberOfSteps;
        public byte NumberOfDecimalPlaces;
        public double MinimumRangeToDisplay = 0;
        public short Index;
        public SystemSensorInformation()
            :base(0)
        {
        }
        public SystemSensorInformation(SensorInformation SensorInfo)
            :base(SensorInfo)
        {
            // Only this constructor sets two decimal places; the parameterless one leaves the
            // field at 0.
            NumberOfDecimalPlaces=2;
        }
    }
}
