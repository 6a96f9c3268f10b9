using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0AmbientTemperature
    {
        public void Reset_theta_i()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public short enumAmbientType { get; set; }
        public float[] ftheta_i { get; set; }
        public float[] ft_h { get; set; }
    }
}
