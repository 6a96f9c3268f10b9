/*
 * Models a fenestration system in a construction element. It holds placement in ContainedIn,
 * daylight, obstruction, shading and origin data, design values, g values and per-side results.
 * GetResultsForFs chooses side 1 or 2 from the zone IDs in ContainedIn and creates that side's
 * result object on first request. Window and ResultsParameter start null; the other object
 * properties are created with the instance.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P2HeatingCooling;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0FenestrationSystem : P0BaseClass
    {
        public P0ContainedIn ContainedIn { get; set; } = new P0ContainedIn();
        public DaylightArea DaylightArea { get; set; } = new DaylightArea();
        /// <summary>
        /// Side 2 is chosen only when the ID equals ContainedIn.strAdjacentZoneID2 and not
        /// strAdjacentZoneID1; null or unmatched IDs get side 1. strZoneID is read when the object
        /// is created, so replacing ContainedIn later leaves cached results with the old ID.
        /// </summary>
        public P2ResultsTransmissionAndSolar GetResultsForFs(string pStrObjectID)
        {
            // The results of the side of the window that faces the given zone.
            if (pStrObjectID != null && pStrObjectID == ContainedIn.strAdjacentZoneID2 && pStrObjectID != ContainedIn.strAdjacentZoneID1)
            {
                return ResultsFs_Zone2 ?? (ResultsFs_Zone2 = new P2ResultsTransmissionAndSolar { strZoneID = ContainedIn.strAdjacentZoneID2 });
            }
            return ResultsFs_Zone1 ?? (ResultsFs_Zone1 = new P2ResultsTransmissionAndSolar { strZoneID = ContainedIn.strAdjacentZoneID1 });
        }

        public Obstruction Obstruction { get; set; } = new Obstruction();
        public Origin Origin { get; set; } = new Origin();
        public P2ResultsTransmissionAndSolar ResultsFs_Zone1 { get; set; }
        public P2ResultsTransmissionAndSolar ResultsFs_Zone2 { get; set; }
        public P2ResultsParameterFenestrationSystem ResultsParameter { get; set; }
        public P0ShadingSystem ShadingSystem { get; set; } = new P0ShadingSystem();
        public P0Window Window { get; set; }
        /// <summary>
        /// Separate _Summer and _Winter variants of the solar protection code and of fg_tot are
        /// kept beside the single values.
        /// </summary>
        public bool bDifferentShadingSystemsForWinterAndSummer { get; set; }
        public int enumCalculationShadingByBuildings { get; set; }
        public short enumEnEV09FenestrationSystemType { get; set; }
        public short enumModeThermalBridge { get; set; }
        public short enumTypeSolarProtection { get; set; }
        public short enumTypeSolarProtection_Summer { get; set; }
        public short enumTypeSolarProtection_Winter { get; set; }
        public short enumUseWhichHeatTransferCoefficient { get; set; }
        public float fA { get; set; }
        public float fF_F_ue { get; set; }
        public float fF_V { get; set; }
        public float fF_w { get; set; }
        public float fI_V_design { get; set; }
        public float fU_design { get; set; }
        public float fdelta_U_wb_calculated { get; set; }
        public float fg_design { get; set; }
        public float fg_tot { get; set; }
        /// <summary>
        /// The reference g_tot also has summer and winter variants, held apart from the design
        /// fg_tot values.
        /// </summary>
        public float fg_tot_Reference { get; set; }
        public float fg_tot_Reference_Summer { get; set; }
        public float fg_tot_Reference_Winter { get; set; }
        public float fg_tot_Summer { get; set; }
        public float fg_tot_Winter { get; set; }
        public float fgamma_w { get; set; }
        public float fh { get; set; }
        public float ftau_d_65_SNA_design { get; set; }
        public float ftau_ue { get; set; }
        public float fw { get; set; }
    }
}
