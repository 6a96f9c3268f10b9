using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class BoundingPolygon
    {
        public float Area()
        {
            // Shoelace formula over the corner points in their order.
            double lSum = 0;
            for (int i = 0; i < Points.Count; i++)
            {
                float[] p = Points[i];
                float[] q = Points[(i + 1) % Points.Count];
                lSum += p[0] * q[1] - q[0] * p[1];
            }
            return (float)Math.Abs(lSum / 2);
        }


        /// <summary>
        /// The corner points (x, y) of the outline in m, in order around the outline.
        /// </summary>
        public System.Collections.Generic.List<float[]> Points { get; set; } = new System.Collections.Generic.List<float[]>();
    }
}
