/*
 * Holds the plain inputs of a storage tank: two short type codes, an age, two circulation-pump
 * flags and five floats.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58Storage : P0BaseClass
    {
        public short enumDHWStorageType { get; set; }
        public short sAgeStorage { get; set; }
        public bool bCirculationPump { get; set; }
        public bool bCirculationPumpDHW { get; set; }
        public short enumDHWElectricStorageType { get; set; }
        /// <summary>
        /// The same five float names also appear on P58StorageComponent, each with a _Standard flag
        /// there; nothing in either class copies values between the two.
        /// </summary>
        public float fP_Pumpe { get; set; }
        public float fUA_sb_s { get; set; }
        public float fV_s { get; set; }
        public float fV_s_aux { get; set; }
        public float fV_s_sol { get; set; }
        public float fq_B_s { get; set; }
    }
}
