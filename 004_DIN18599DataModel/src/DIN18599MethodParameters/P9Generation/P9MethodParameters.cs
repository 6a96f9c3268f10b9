/*
 * Gives COM callers Part 9 lookups from a shared DataTablesAndStructures object.
 * SetDataTablesAndStructuresObject must run first, because the table getters dereference
 * m_DataTables and throw NullReferenceException while it is unset. The getters index the tables
 * directly with the caller's short codes, so a code outside a table's rows throws
 * IndexOutOfRangeException.
 */
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599MethodParameters.P9Generation
{
    //Interface implementation for exporting the class through COM
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class P9MethodParameters : IP9MethodParameters
    {
        /// <summary>
        /// This is the shared table reference. It stays null until SetDataTablesAndStructuresObject
        /// is called.
        /// </summary>
        private DataTablesAndStructures m_DataTables;

        public P9MethodParameters() : base()
        {
        }

        internal short Calculate(
            MethodParameters methodParameters,
            DataTablesAndStructures dataTables //Tabellen
            )
        {
            return 0;
        }

        #region "Implementation of the interface"

        public void SetDataTablesAndStructuresObject(DataTablesAndStructures pData)
        {
            m_DataTables = pData;
        }

        public float GetKpK_2016(short pType, int pYear) // pType: PV module type, rows as in m_Part9_K_pk
        {
            short iAlt = (pYear >= 2017 ? (short)1 : (short)0); // 0 < 2017, 1 >= 2017
            // pType selects the row (0 to 5 as in m_Part9_K_pk); a value outside the table rows
            // throws IndexOutOfRangeException.
            return m_DataTables.m_Part9_K_pk_age[pType, iAlt];
        }
        /// <summary>
        /// When pbStandard is true, column 1 of the battery row is returned and fEta_Batt_design is
        /// ignored. Otherwise the design value comes back unchanged and no table is read.
        /// </summary>
        public float GetStandardEtaBatt(bool pbStandard, float fEta_Batt_design, short enumBatteryType)
        {
            float fRet = fEta_Batt_design;

            if (pbStandard)
                fRet = m_DataTables.m_Part9_Battery[enumBatteryType, 1];

            return fRet;
        }
        public float Get_td_HP(short enumHeatPumpUse)
        {
            return m_DataTables.m_Part9_t_d_HP[enumHeatPumpUse];
        }
        public float Get_td_ESP(short enumESPUse)
        {
            return m_DataTables.m_Part9_t_d_ESP[enumESPUse];
        }
        /// <summary>
        /// Reads column 2 of the same battery row that GetStandardEtaBatt uses.
        /// </summary>
        public float Get_tDis(short enumBatteryType)
        {
            return m_DataTables.m_Part9_Battery[enumBatteryType, 2];
        }
        /// <summary>
        /// The factor steps down as fDiff grows: for example, 7 gives 0.9 and 12 gives 0.86. A NaN
        /// fails every comparison and yields 0.86.
        /// </summary>
        public float GetFuelCell_fGrenz(float fDiff)
        {
            if (fDiff <= 0)
                return 1f;
            if (fDiff <= 5)
                return 0.95f;
            if (fDiff <= 10)
                return 0.9f;
            return 0.86f;
        }

        #endregion
    }
}
