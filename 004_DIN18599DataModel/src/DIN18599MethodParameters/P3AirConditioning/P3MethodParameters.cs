using System;
using System.Runtime.InteropServices;
using BeldeRen;

namespace DIN18599DataModel.DIN18599MethodParameters.P3AirConditioning
{
    /// <summary>
    /// Method parameters of air conditioning (part 3).
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class P3MethodParameters
    {
        protected AdditionalInterfaces theAdditionalInterfaces;

        public P3MethodParameters(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }
        public P3DesignValuesAir[] DesignValuesExtractAirACSummer { get; set; }
        public P3DesignValuesAir[] DesignValuesExtractAirACWinter { get; set; }
        public P3DesignValuesAir DesignValuesOutdoorAirACSummer { get; set; } = new P3DesignValuesAir();
        public P3DesignValuesAir DesignValuesOutdoorAirACWinter { get; set; } = new P3DesignValuesAir();
        public P3ACDefaultConfiguration GetDefaultConfigurationByID(string pStrObjectID, string pStrObjectID2, string pStrName, object pStrSystemIDLowerBound, bool pValue5)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float GetTheta_V_mechFromTable3(object pValue1, float pLfVolumeFlow, short pI)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float[] GetTheta_V_mechFromTable4(float pFHeatRecoveryRate, float pLfVolumeFlow)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
