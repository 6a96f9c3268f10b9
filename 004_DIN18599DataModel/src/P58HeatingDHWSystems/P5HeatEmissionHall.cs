/*
 * Hall heating emission: flags, short type codes and floats on top of the emission data, with the
 * emission type fixed in the constructor. The floor, radiant and warm-air hall classes inherit
 * from it and keep that type unless their own code changes it.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatEmissionHall : P5EmissionData
    {
        /// <summary>
        /// Heating of a hall, of the emission type that the calculators read.
        /// </summary>
        public P5HeatEmissionHall()
        {
            enumEmissionType = (short)DIN18599DataModel.DIN18599Enumerations.EmissionType.HeatingHall;
        }

        public bool bCertifiedProduct { get; set; }
        public bool bHeatingDirect { get; set; }
        public short enumBlowOffTemperature { get; set; }
        public short enumCeilingRadiationEmissionType { get; set; }
        public short enumHallEmissionType { get; set; }
        public short enumHallEmissionTypeDetailed { get; set; }
        public short enumHeatAirEmissionType { get; set; }
        public float fTheta_L { get; set; }
        public float feta_B { get; set; }
        public float feta_C { get; set; }
        /// <summary>
        /// feta_B, feta_C and feta_L are declared here and, separately, again on the panel and
        /// radiator classes; they are not shared through a base class.
        /// </summary>
        public float feta_L { get; set; }
        public float ff_h_ce_aux { get; set; }
        /// <summary>
        /// The design value is a separate field, and nothing here keeps it in step with
        /// ff_h_ce_aux.
        /// </summary>
        public float ff_h_ce_aux_design { get; set; }
    }
}
