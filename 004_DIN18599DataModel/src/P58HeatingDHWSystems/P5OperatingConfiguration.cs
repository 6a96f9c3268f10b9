/*
 * A flat settings record with generator-kind flags, station and supply flags, and temperature
 * values. It has no logic of its own. Every scalar defaults to false or zero, and both arrays
 * start as twelve zeros.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5OperatingConfiguration
    {
        public bool bBiomassBoiler { get; set; }
        public bool bCHP { get; set; }
        public bool bCombinationBoiler { get; set; }
        public bool bCondensingBoiler { get; set; }
        public bool bConstantTemperatureBoiler { get; set; }
        public bool bConstantTemperatureBoilerBlender { get; set; }
        public bool bHeatPump { get; set; }
        public bool bMultiGeneratorPlant { get; set; }
        public bool bSolarGeneration { get; set; }
        public float ff_d_PM { get; set; }
        public float ftheta_RA { get; set; }
        public float ftheta_VA { get; set; }
        public bool bACUnitSupply { get; set; }
        public bool bChillerUnitSupply { get; set; }
        public bool bCombinedHeatingDHW { get; set; }
        public bool bConnectedToDHWStation { get; set; }
        /// <summary>
        /// Held as a short, not as an enum type, so any short value is accepted.
        /// P8DHWGeneratorStationComponent has a field of the same name and type.
        /// </summary>
        public short enStationConfiguration { get; set; }
        /// <summary>
        /// Starts with twelve zeros. The setter takes whatever array it is given, including one of
        /// another length or null.
        /// </summary>
        public float[] ftheta_h_ac_RL { get; set; } = new float[12];
        public float[] ftheta_h_ac_VL { get; set; } = new float[12];
        public float ftheta_r_Nutz { get; set; }
        public float ftheta_r_Nutz_RL { get; set; }
    }
}
