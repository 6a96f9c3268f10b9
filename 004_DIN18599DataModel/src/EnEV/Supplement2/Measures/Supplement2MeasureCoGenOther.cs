/*
 * A combined heat and power measure with a fixed share fPA of 0.5. It records outputs per fuel
 * (gas, oil, solid), an absorption-cooling ratio and flags for heating and hot water use.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2MeasureCoGenOther : Supplement2Measure
    {
        /// <summary>
        /// Leaves fPA at 0, unlike the other two constructors.
        /// </summary>
        public Supplement2MeasureCoGenOther()
        {
        }

        public Supplement2MeasureCoGenOther(bool pIsExistingPublicBuilding)
            : base(pIsExistingPublicBuilding)
        {
            // Heat from combined heat and power, as a substitute measure, has to cover 50 % of the
            // heat and cold demand.
            fPA = 0.5f;
        }

        /// <summary>
        /// Sets the same 0.5 share as the one-flag form; the public-building flags do not change it
        /// in this class.
        /// </summary>
        public Supplement2MeasureCoGenOther(bool pIsExistingPublicBuilding, bool pIsNewPublicBuilding)
            : base(pIsExistingPublicBuilding, pIsNewPublicBuilding)
        {
            fPA = 0.5f;
        }

        public bool IsForDHW { get; set; }
        public bool IsForHeating { get; set; }
        public float fQ_outg_GasKWK { get; set; }
        public float fQ_outg_OilKWK { get; set; }
        public float fQ_outg_SolidKWK { get; set; }
        public float fRatioAbsorptionCooling { get; set; }
        public float fZeta_AV { get; set; }
        public float fa_Bio { get; set; }
        public string strGeneratorName { get; set; }
    }
}
