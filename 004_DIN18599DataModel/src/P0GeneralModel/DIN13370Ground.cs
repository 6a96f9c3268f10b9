using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class DIN13370Ground
    {
        public bool bHasHighLosses { get; set; }
        public bool bNotNecessaryToBeConsidered { get; set; }

        /// <summary>
        /// Exposed perimeter of the floor in m (DIN EN ISO 13370: P); 0 takes the perimeter of a
        /// square floor of the element's area.
        /// </summary>
        public float fP { get; set; }

        /// <summary>
        /// Thickness of the external walls in m (w); 0 takes 0.3 m.
        /// </summary>
        public float fw { get; set; }

        /// <summary>
        /// Depth of the floor below ground level in m (z); 0 for a slab on ground.
        /// </summary>
        public float fz { get; set; }
    }
}
