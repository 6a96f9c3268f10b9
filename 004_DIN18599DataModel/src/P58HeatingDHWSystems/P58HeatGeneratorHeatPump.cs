/*
 * Product data of a heat pump, with its performance points grouped into data classes, each a type
 * code plus a list. DataPerBinHeating is a view on class 0: reading it goes through GetDataPerBin,
 * and writing it replaces the class through DeleteDataPerBin and a new entry. Other classes are
 * reached with GetDataClassPerBin or GetDataPerBin and their type code.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorHeatPump : P58HeatGenerator
    {
        public IBPArrayList<P58HeatGeneratorHeatPumpDataClass> DataPerBin { get; set; } = new IBPArrayList<P58HeatGeneratorHeatPumpDataClass>();
        /// <summary>
        /// DataPerBinDHW is a separate flat list of points, not one of the data classes in
        /// DataPerBin, so DeleteDataPerBin and GetDataPerBin never touch it.
        /// </summary>
        public IBPArrayList<P58HeatGeneratorHeatPumpDataPerBin> DataPerBinDHW { get; set; } = new IBPArrayList<P58HeatGeneratorHeatPumpDataPerBin>();
        // The heating performance data are the data class 0 (standard values, or the data of a
        // single-stage heat pump), which the 2011 and 2018 calculators read as GetDataPerBin(0).
        public IBPArrayList DataPerBinHeating
        {
            // Returns null when no class 0 exists, for example on a new object whose DataPerBin is
            // still empty.
            get => GetDataPerBin(0);
            set
            {
                // Removing first leaves at most one class 0 after the set, even if earlier code
                // added several; a null value just leaves class 0 removed.
                DeleteDataPerBin(0);
                if (value != null)
                {
                    // The given list is wrapped, not copied, so later changes made through the
                    // getter's result reach the stored class.
                    DataPerBin.Add(new P58HeatGeneratorHeatPumpDataClass { enumTypeOfDataClass = 0, DataPerBin = value });
                }
            }
        }
        /// <summary>
        /// Removes the performance data classes of the given type.
        /// </summary>
        public void DeleteDataPerBin(short pDataClassDHW_WP)
        {
            // The loop walks from the end so that RemoveAt does not shift entries not yet visited.
            // With types [0, 1, 0] and argument 0, index 2 and then index 0 are removed, leaving
            // [1].
            for (int i = DataPerBin.Count - 1; i >= 0; i--)
            {
                if (DataPerBin[i].enumTypeOfDataClass == pDataClassDHW_WP)
                {
                    DataPerBin.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// The performance data class of the given type, or null.
        /// </summary>
        public P58HeatGeneratorHeatPumpDataClass GetDataClassPerBin(short pValue1)
        {
            // Returns the first match in list order, so when a type code appears twice, the later
            // class is never returned.
            foreach (P58HeatGeneratorHeatPumpDataClass lClass in DataPerBin)
            {
                if (lClass.enumTypeOfDataClass == pValue1)
                {
                    return lClass;
                }
            }
            return null;
        }

        /// <summary>
        /// The performance data (points per temperature class) of the data class of the given
        /// type, or null.
        /// </summary>
        public IBPArrayList GetDataPerBin(int pValue1)
        {
            // The int is narrowed to short to match the type of enumTypeOfDataClass.
            P58HeatGeneratorHeatPumpDataClass lClass = GetDataClassPerBin((short)pValue1);
            return lClass == null ? null : lClass.DataPerBin;
        }

        public bool bDataPerBin_Standard { get; set; }
        public bool bOutputCapacityIsRelative { get; set; }
        public bool bPhi_prim_aux_Standard { get; set; }
        public bool bPhi_sek_aux_Standard { get; set; }
        public bool bVdot_prim_Standard { get; set; }
        public bool bVdot_sek_Standard { get; set; }
        public bool bdeltatheta_B_Standard { get; set; }
        public bool bdeltatheta_M_Standard { get; set; }
        public bool bp_rd_mot_Standard { get; set; }
        public P58Enums.HpHeatPumpExternalDataType enControlTypeHeatPump { get; set; }
        public short enumAbsorptionHeatPumpType { get; set; }
        public short enumAirToAirHeatPumpType { get; set; }
        public short enumBrineSourceType { get; set; }
        /// <summary>
        /// Stored separately from enControlTypeHeatPump; setting one does not change the other.
        /// </summary>
        public int enumControlTypeHeatPump { get; set; }
        public short enumHeatPumpDrive { get; set; }
        public short enumHeatPumpType { get; set; }
        public float fPhi_prim_aux { get; set; }
        public float fPhi_sek_aux { get; set; }
        public P0MonthlyValue fQ_rd_mot_g { get; set; } = new P0MonthlyValue();
        public float fVdot_prim { get; set; }
        public float fVdot_sek { get; set; }
        public float fdeltap_prim { get; set; }
        public float fdeltap_sek { get; set; }
        public float fdeltatheta_B { get; set; }
        public float fdeltatheta_M { get; set; }
        public float feta_aux { get; set; }
        public float fp_rd_mot { get; set; }
        public float ftheta_upper_hp { get; set; }
    }
}
