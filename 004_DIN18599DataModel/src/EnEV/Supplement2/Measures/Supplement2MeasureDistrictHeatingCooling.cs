/*
 * A district heating or cooling measure. For each of two supply parts, FK and NFW, it keeps an
 * output, a renewable output and a DG value, along with flags for the uses it serves.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2MeasureDistrictHeatingCooling : Supplement2Measure
    {
        public Supplement2MeasureDistrictHeatingCooling()
        {
        }

        /// <summary>
        /// Neither constructor sets fPA, so it stays 0 unless a caller assigns it.
        /// </summary>
        public Supplement2MeasureDistrictHeatingCooling(bool pIsExistingPublicBuilding)
            : base(pIsExistingPublicBuilding)
        {
        }

        public bool IsForCooling { get; set; }
        public bool IsForDHW { get; set; }
        public bool IsForHeating { get; set; }
        public float fDG_FK { get; set; }
        public float fDG_NFW { get; set; }
        public float fEG { get; set; }
        public float fQ_outg_FK { get; set; }
        public float fQ_outg_NFW { get; set; }
        public float fQ_outg_renewable_FK { get; set; }
        public float fQ_outg_renewable_NFW { get; set; }
        public string strAdditionalInformation { get; set; }
        public string strGeneratorName { get; set; }
    }
}
