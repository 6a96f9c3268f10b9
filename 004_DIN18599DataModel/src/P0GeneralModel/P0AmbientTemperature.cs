/*
 * Holds an ambient type code, monthly theta values and a float array sized to
 * P0MonthlyValue.NoOfMonths. Reset_theta_i passes the monthly values to P0MonthlyValue.Reset.
 */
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
            ftheta_i.Reset();
        }

        public short enumAmbientType { get; set; }
        public P0MonthlyValue ftheta_i { get; set; } = new P0MonthlyValue();
        public float[] ft_h { get; set; } = new float[P0MonthlyValue.NoOfMonths];
    }
}
