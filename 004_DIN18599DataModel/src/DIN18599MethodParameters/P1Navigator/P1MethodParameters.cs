/*
 * Gives access to the P1 energy source table held in a shared DataTablesAndStructures object and
 * refreshes a building's energy sources from it; SetDataTablesAndStructuresObject must run before
 * any other member, since each reads m_Data.
 */
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.DIN18599MethodParameters.P1Navigator
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class P1MethodParameters : IP1MethodParameters
    {
        /// <summary>
        /// This is the data with all structures and tables.
        /// </summary>
        public DataTablesAndStructures m_Data;

        public void UpdateReferencesEnergySources(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
        {
            foreach (P1EnergySource key in pBuilding.EnergySources.Values)
            {
                // Sources whose ID is not in the table are left untouched; matching ones take the
                // table's factors, but keep their own CO2 factor when it is flagged to be
                // calculated individually.
                if (m_Data.m_P1_EnergySources.ContainsKey(key.strObjectID) == true)
                {
                    (key as DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource).UpdateValuesFromDataBase(m_Data.m_P1_EnergySources[key.strObjectID] as DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource);
                }
            }
        }

        public P1MethodParameters() { }

        public void SetDataTablesAndStructuresObject(DataTablesAndStructures pData)
        {
            m_Data = pData;
        }

        public IBPHashtable EnergySources
        {
            get { return m_Data.m_P1_EnergySources; }
            // Replaces the table held by m_Data, so later calls here read the new one.
            set { m_Data.m_P1_EnergySources = value; }
        }

        public P1EnergySource GetEnergySource(string pID)
        {
            return (P1EnergySource)(m_Data.m_P1_EnergySources[pID]);
        }
    }
}
