using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Utilities
{
    /// <summary>
    /// A row of a two-dimensional table: at fx, the curve fy over the second variable.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public struct s22DPoint
    {
        public float fx;
        public s21DPoint[] fy;
    }
}
