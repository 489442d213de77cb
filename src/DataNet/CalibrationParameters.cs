/*
 * Holds paired calibration lists, a factor and a zero per entry, defaulting to eleven entries of
 * 32768 and 0; it can copy them into new lists and convert implicitly to the DataNetBase type.
 */
using System;
using System.Collections.Generic;

namespace DataNet
{
    [Serializable]
    public class CalibrationParameters
    {
        public List<UInt16> FactorArray;
        public List<Int16> ZeroArray;
        public static readonly UInt16 FactorMultiplier = 32768;

        public CalibrationParameters()
        {
            FactorArray = new List<UInt16>();
            ZeroArray = new List<Int16>();

            for (int LoopIndex = 0; LoopIndex < 11; LoopIndex++)
            {
                FactorArray.Add(FactorMultiplier);
                ZeroArray.Add(0);
            }
        }

        public CalibrationParameters GetCopy()
        {
            CalibrationParameters Lobj_Return = new CalibrationParameters();

            // Replaces the eleven-entry lists from the constructor, so the copy has this object's
            // count.
            Lobj_Return.FactorArray = new List<ushort>();
            Lobj_Return.ZeroArray = new List<short>();

            // ZeroArray is indexed by FactorArray.Count, so it must be at least as long.
            for (int LoopIndex = 0; LoopIndex < FactorArray.Count; LoopIndex++)
            {
                Lobj_Return.FactorArray.Add(FactorArray[LoopIndex]);
                Lobj_Return.ZeroArray.Add(ZeroArray[LoopIndex]);
            }

            return Lobj_Return;
        }

        public static implicit operator DataNetBase.CalibrationParameters(CalibrationParameters DataNetStruct)
        {
            // The result shares these same list objects rather than copies.
            return new DataNetBase.CalibrationParameters() { FactorArray = DataNetStruct.FactorArray, ZeroArray = DataNetStruct.ZeroArray };
        }
    }
}
