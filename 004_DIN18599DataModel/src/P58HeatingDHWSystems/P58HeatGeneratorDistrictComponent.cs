/*
 * A district heating station placed in a unit. The constructor tags it with the District
 * generation code, and the class adds two monthly temperature series and two scalar station
 * figures.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorDistrictComponent : P58HeatGeneratorComponent
    {
        public P58HeatGeneratorDistrictComponent()
        {
            enumGenerationType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.District;
        }

        public P0MonthlyValue Theta_DS { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue Theta_sek_DS { get; set; } = new P0MonthlyValue();
        public bool bControlInsideStation { get; set; }
        public float fH_DS { get; set; }
        public float fphi_DS { get; set; }
    }
}
