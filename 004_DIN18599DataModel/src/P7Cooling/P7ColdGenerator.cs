/*
 * Generator type data that a P7ColdGeneratorComponent references through Generator: short codes
 * for the chiller, compressor, recooling and refrigerant choices, temperatures and an age. The
 * short codes are plain values with no range check here, and nothing in the class computes
 * anything.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ColdGenerator : P0BaseClass
    {
        public bool bAdditionalSilencer { get; set; }
        public short enumChiller { get; set; }
        public short enumCompressionChiller { get; set; }
        public short enumCompressor { get; set; }
        public short enumControlReciprocatingCompressor { get; set; }
        public short enumRecooling { get; set; }
        public short enumRecoolingCircuit { get; set; }
        public short enumRefrigerantMedium { get; set; }
        public short enumRoomSystem { get; set; }
        public short enumSteamGeneration { get; set; }
        public float fEvaporationTemperature { get; set; }
        public float fHeatWaterInletTemperature { get; set; }
        public float fHeatWaterOutletTemperature { get; set; }
        public float fWaterOutletTemperature { get; set; }
        public short sGeneratorAge { get; set; }
    }
}
