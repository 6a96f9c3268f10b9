/*
 * Describes one opening of a lighting domain, as P4LightingDomain.alFsSubstitutesForSimple2D holds
 * them. It groups a daylight area, an obstruction, an origin and a shading system, each created
 * with the object so none is null, plus orientation, size and light values.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P4FenestrationSystemSubstituteForSimple2D : P0BaseClass
    {
        public DaylightArea DaylightArea { get; set; } = new DaylightArea();
        public Obstruction Obstruction { get; set; } = new Obstruction();
        public Origin Origin { get; set; } = new Origin();
        public P0ShadingSystem ShadingSystem { get; set; } = new P0ShadingSystem();
        public short enumOrientation { get; set; }
        /// <summary>
        /// The default is the first member, P4FacadeModelAnalytical, value 0.
        /// </summary>
        public P4FacadeModel enumP4FacadeModel { get; set; }
        public float fI_V_design { get; set; }
        public float fh { get; set; }
        public float ftau_eff_D65_SNA { get; set; }
        public float fw { get; set; }
    }
}
