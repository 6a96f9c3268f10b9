/*
 * Groups two radiation reduction-factor objects, which stay null until set, an Obstruction created
 * with each instance, a large-component flag and an integer shading-calculation choice.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P2HeatingCooling;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class TransparentThermalInsulation
    {
        /// <summary>
        /// Both F_s properties start null, unlike Obstruction.
        /// </summary>
        public P2ReductionFactorsForRadiation F_s_summer { get; set; }
        public P2ReductionFactorsForRadiation F_s_winter { get; set; }
        public Obstruction Obstruction { get; set; } = new Obstruction();
        public bool bIsLargeComponent { get; set; }
        public int enumCalculationShadingByBuildings { get; set; }
    }
}
