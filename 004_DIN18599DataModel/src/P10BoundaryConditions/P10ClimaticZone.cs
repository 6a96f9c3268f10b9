using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P10BoundaryConditions
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P10ClimaticZone
    {
        public P10ClimaticZoneStrObjectID strObjectID { get; set; } = new P10ClimaticZoneStrObjectID();
        public Dimensioning_Cooling_July Dimensioning_Cooling_July { get; set; } = new Dimensioning_Cooling_July();
        public Dimensioning_Cooling_September Dimensioning_Cooling_September { get; set; } = new Dimensioning_Cooling_September();
        public Dimensioning_Heating Dimensioning_Heating { get; set; } = new Dimensioning_Heating();
        public float GetMaxRadiationJuly(short pEnumOrientation, int pEnumIncline)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float GetMaxRadiationSeptember(short pEnumOrientation, int pEnumIncline)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float[] GetRadiation(short pEnumOrientation, int pEnumIncline)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P0MonthlyValue OutsideTemperatures { get; set; } = new P0MonthlyValue();
    }
}
