/*
 * Declares serializable types that make up parts of the settings: four with no fields,
 * GSMInformation with four values set through its constructor, and FunctionsParametersStruct with
 * three float fields.
 */
using System;

namespace DataNet
{
    // Parts of the settings file and the alarm database that the program keeps

    [Serializable]
    public class EMailSettingsInformation
    {
    }

    [Serializable]
    public class CoordinatorExtraInformation
    {
    }

    [Serializable]
    public class LinePropertiesInfo
    {
    }

    [Serializable]
    public class NodeAlarmInformation
    {
    }

    [Serializable]
    public class GSMInformation
    {
        public bool UseGSM;
        public int PortNumber;
        public int BaudRate;
        public int FourthSetting; // its caller does not name it

        /// <summary>
        /// Stores the values as given, with no range check on port or baud rate.
        /// </summary>
        public GSMInformation(bool UseGSM, int PortNumber, int BaudRate, int FourthSetting)
        {
            this.UseGSM = UseGSM;
            this.PortNumber = PortNumber;
            this.BaudRate = BaudRate;
            this.FourthSetting = FourthSetting;
        }
    }

    /// <summary>
    /// A struct, so assigning it copies all three values rather than sharing one object.
    /// </summary>
    [Serializable]
    public struct FunctionsParametersStruct
    {
        public float MKTActivationEnergy;
        public float MKTLowLimit;
        public float MKTHighLimit;
    }
}
