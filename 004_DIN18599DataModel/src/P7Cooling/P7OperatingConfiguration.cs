/*
 * Groups the configuration choices of a cooling operation: a gas VRF flag, raw short codes, and
 * two choices typed by P7Enums for the compression chiller and the reciprocating compressor
 * control.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7OperatingConfiguration
    {
        public bool bIsGasVRFSystem { get; set; }
        public short enumChiller { get; set; }
        public short enumColdWaterInlet { get; set; }
        /// <summary>
        /// Typed as a P7Enums value, while most of the other choices are plain shorts.
        /// </summary>
        public P7Enums.ChillerCompression enumCompressionChiller { get; set; }
        public P7Enums.ChillerCompressorControlWaterCooled enumControlReciprocatingCompressor { get; set; }
        public short enumCoolingSystem { get; set; }
        public short enumRecooling { get; set; }
        public short enumSystemType { get; set; }
    }
}
