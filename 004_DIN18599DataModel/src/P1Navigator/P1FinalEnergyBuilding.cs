using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1FinalEnergyBuilding
    {
        /// <summary>
        /// The building whose energy sources the values by energy source refer to.
        /// </summary>
        private readonly DIN18599Building m_Building;

        public P1FinalEnergyBuilding()
        {
        }

        public P1FinalEnergyBuilding(DIN18599Building pBuilding)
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

        public IBPHashtable<P1FinalEnergyValues> FinalEnergyByEnergySource { get; set; } = new IBPHashtable<P1FinalEnergyValues>();
        public P1FinalEnergyValues GetFinalEnergyByEnergySource(P1EnergySource pEnergySourceIDForElectricalEnergy)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P1FinalEnergyValues GetFinalEnergyByEnergySource(string pStrObjectID, P1Enums.TypeOfEnergySource pEnTypeOfEnergySource, P1Enums.CategoryEnergySource pEnCategory)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P1FinalEnergyValues TotalFinalEnergy { get; set; } = new P1FinalEnergyValues();
    }
}
