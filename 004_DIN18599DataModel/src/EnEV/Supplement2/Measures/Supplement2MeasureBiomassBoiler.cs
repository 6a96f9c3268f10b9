/*
 * Holds the data of a biomass boiler measure under Supplement 2; the constructor with a flag sets
 * the required demand shares, and every other property is a plain value set from outside.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2MeasureBiomassBoiler : Supplement2Measure
    {
        /// <summary>
        /// Sets neither share, so fPA_gas stays 0 unless it is assigned later.
        /// </summary>
        public Supplement2MeasureBiomassBoiler()
        {
        }

        public Supplement2MeasureBiomassBoiler(bool pIsExistingPublicBuilding)
            : base(pIsExistingPublicBuilding)
        {
            // Required shares of the heat and cold demand: solid and liquid biomass 50 %, biogas
            // 30 %; a renovated public building (an existing one) needs 15 % and biogas 25 %.
            fPA = pIsExistingPublicBuilding ? 0.15f : 0.5f;
            fPA_gas = pIsExistingPublicBuilding ? 0.25f : 0.3f;
        }

        public float fDG_fest { get; set; }
        public float fDG_gas { get; set; }
        public float fDG_oel { get; set; }
        /// <summary>
        /// Required share for biogas, kept apart from the inherited fPA that covers solid and
        /// liquid biomass.
        /// </summary>
        public float fPA_gas { get; set; }
        public float fQ_outg_Bio_Oel { get; set; }
        public float fQ_outg_Bio_fest { get; set; }
        public float fQ_outg_Bio_gas { get; set; }
        public float fZeta_AV { get; set; }
        public float fa_Bio { get; set; }
        public string strGeneratorName { get; set; }
    }
}
