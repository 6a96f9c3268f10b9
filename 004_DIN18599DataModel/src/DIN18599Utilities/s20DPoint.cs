using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Utilities
{
    /// <summary>
    /// A point of a curve: y over x.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public struct s20DPoint
    {
        public float fx;
        public float fy;

        public s20DPoint(float px, float py) { fx = px; fy = py; }
    }
}
