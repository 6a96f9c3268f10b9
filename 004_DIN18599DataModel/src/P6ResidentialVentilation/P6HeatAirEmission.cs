/*
 * Adds supply-air emission inputs to the inherited data; feta_rv_ce starts as twelve zeros, and a
 * caller that assigns a shorter array gets no length check here.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6HeatAirEmission : P5EmissionData
    {
        public bool bCalculateAuxiliaryEnergy { get; set; }
        public short enumAirVent { get; set; }
        public float fP_C_rv { get; set; }
        public float[] feta_rv_ce { get; set; } = new float[12];
        public short sNumControls { get; set; }
    }
}
