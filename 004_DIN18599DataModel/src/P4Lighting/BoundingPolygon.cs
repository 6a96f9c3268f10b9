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
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
