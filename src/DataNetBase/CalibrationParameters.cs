// DataNetBase, the maker's own library: only the part of it that DataNet calls
using System;
using System.Collections.Generic;

namespace DataNetBase
{
    /// <summary>
    /// The calibration of a node in the form DataNetBase takes it
    /// </summary>
    public class CalibrationParameters
    {
        public List<UInt16> FactorArray;
        public List<Int16> ZeroArray;
    }
}
