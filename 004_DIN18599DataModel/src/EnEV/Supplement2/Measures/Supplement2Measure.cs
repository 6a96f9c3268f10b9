/*
 * Base of renewable-energy measures. It records whether the building is an existing or a new
 * public building, along with the values fDG and fPA, a renewable output for BEG and a generator
 * ID. The subclasses shown set fPA in their constructors.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.EnEV.Supplement2.Measures
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Supplement2Measure
    {
        public Supplement2Measure()
        {
        }

        /// <summary>
        /// A measure of a building; public buildings fulfil the obligation under other shares.
        /// </summary>
        public Supplement2Measure(bool pIsExistingPublicBuilding)
        {
            bIsExistingPublicBuilding = pIsExistingPublicBuilding;
        }

        /// <summary>
        /// Sets both flags. The one-argument form leaves bIsNewPublicBuilding false, and the
        /// parameterless form leaves both flags false.
        /// </summary>
        public Supplement2Measure(bool pIsExistingPublicBuilding, bool pIsNewPublicBuilding)
        {
            bIsExistingPublicBuilding = pIsExistingPublicBuilding;
            bIsNewPublicBuilding = pIsNewPublicBuilding;
        }

        public bool bIsExistingPublicBuilding { get; set; }
        public bool bIsNewPublicBuilding { get; set; }
        public float fDG { get; set; }
        public float fPA { get; set; }
        public float fQ_outg_renewable_BEG { get; set; }
        public string strGeneratorID { get; set; }
    }
}
