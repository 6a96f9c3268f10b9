/*
 * Operating settings of a ventilation unit. ftheta_L_m_Abluft is a twelve-entry float array but
 * ftheta_L_m_Zuluft is a P0MonthlyValue, while P6RVSystemUnit holds both as float arrays, so
 * copying between the classes needs a conversion for one of them.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6OperatingConfiguration
    {
        public bool bElectricalPreheating { get; set; }
        public bool bReheating { get; set; }
        public float[] ftheta_L_m_Abluft { get; set; } = new float[12];
        public P0MonthlyValue ftheta_L_m_Zuluft { get; set; } = new P0MonthlyValue();
        public short sSystemAge { get; set; }
        public bool bHeatPumpSinkAir { get; set; }
        public bool bRVUnitSupply { get; set; }
        public bool bHeatPump { get; set; }
        public short enumHeatPumpRV { get; set; }
    }
}
