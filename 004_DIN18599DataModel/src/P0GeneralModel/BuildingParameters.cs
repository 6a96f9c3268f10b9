/*
 * Building-wide settings. It holds two flags about final and primary energy output, a short code
 * for the heating building group, and three strings: two energy source IDs and the text for what
 * the references are valid for.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class BuildingParameters
    {
        public bool bConsiderAdditionalElectricalEnergyInFinalAndPrimaryEnergy { get; set; }
        public bool bShowFinalEnergyBasedOnLowerCalorficValue { get; set; }
        public short enumBuildingGroupForHeating { get; set; }
        public string strEnergySourceIDForElectricalEnergy { get; set; }
        public string strEnergySourceIDForProducedThermalCoolingEnergy { get; set; }
        public string strReferencesValidFor { get; set; }
    }
}
