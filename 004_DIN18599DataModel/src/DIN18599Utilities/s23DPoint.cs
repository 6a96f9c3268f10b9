using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Utilities
{
    /// <summary>
    /// A point of a family of curves: at fx, one y value per curve (for instance per age class).
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public struct s23DPoint
    {
        public float fx;
        public float[] fy;
    }
}
