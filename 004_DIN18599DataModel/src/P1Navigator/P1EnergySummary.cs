using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1EnergySummary : P0MonthlyValue
    {
        public override void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float[] AdditionalPower { get; set; }
        public P1EnergyPerService Aux { get; set; } = new P1EnergyPerService();
        public Cooling Cooling { get; set; } = new Cooling();
        public P0MonthlyValue DHW { get; set; } = new P0MonthlyValue();
        public float GetTotalCoolingIncludingHumidification()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float GetTotalCoolingIncludingHumidificationPerMonth(int pIPos)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float GetTotalDHW()
        {
            return DHW.fValue + Aux.DHW.fValue;
        }

        public float GetTotalDHWPerMonth(int pIPos)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float GetTotalHeating()
        {
            return Heating.fValue + Aux.Heating.fValue;
        }

        public float GetTotalHeatingPerMonth(int pIPos)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float GetTotalJustCooling()
        {
            return Cooling.c.fValue + Cooling.c_ac.fValue + Cooling.c_rc.fValue + Cooling.h_r.fValue
                + Aux.Cooling.c.fValue + Aux.Cooling.c_ac.fValue + Aux.Cooling.c_rc.fValue + Aux.Cooling.h_r.fValue;
        }

        public float GetTotalJustHumidification()
        {
            return Cooling.st.fValue + Aux.Cooling.st.fValue;
        }

        public float GetTotalLighting()
        {
            return Lighting.fValue + Aux.Lighting.fValue;
        }

        public float GetTotalLightingPerMonth(int pIPos)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float GetTotalProdPerMonth(int pIPos)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float GetTotalVentilation()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float GetTotalVentilationPerMonth(int pIPos)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public Heating Heating { get; set; } = new Heating();
        public P0MonthlyValue Lighting { get; set; } = new P0MonthlyValue();
        public P1EnergyProduced Prod { get; set; } = new P1EnergyProduced();
        public P0MonthlyValue Ventilation { get; set; } = new P0MonthlyValue();
        public P1Enums.TypeOfEnergySource enTypeOfEnergySource { get; set; }
        public float fCO2 { get; set; }
        public float fConversionFactor { get; set; }
        public float ff_HS_HI { get; set; }
        public string strEnergySourceID { get; set; }
        public string strEnergySourceName { get; set; }
        public float GetTotalProd()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void ImportAndAddP0MonthlyValueWithFactor(P1EnergySummary pValuesByEnergySource, float pFConversionFactor)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
