using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1FinalEnergy
    {
        /// <summary>
        /// The building whose energy sources the values by energy source refer to.
        /// </summary>
        private readonly DIN18599Building m_Building;

        public P1FinalEnergy()
        {
        }

        public P1FinalEnergy(DIN18599Building pBuilding)
        {
            m_Building = pBuilding;
        }

        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void ConvertFinalEnergyToRelatedToLowerCalorificValue()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void ConvertFinalEnergyToRelatedToUpperCalorificValue()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public IBPHashtable<P1EnergySummary> FinalEnergyByEnergySource { get; set; } = new IBPHashtable<P1EnergySummary>();
        public P1EnergySummary GetFinalEnergyByEnergySource(P1EnergySource pEnergySourceIDForElectricalEnergy)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P1EnergySummary NonRenewableFinalEnergy { get; set; }
        public P1EnergySummary TotalFinalEnergy { get; set; }
        public bool bShowFinalEnergyBasedOnLowerCalorficValue { get; set; }
    }
}
