using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58OperatingData : P0BaseClass
    {
        public void AddUpMonth()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5Results[] Monthly { get; set; } = Utilities.NewArray<P5Results>(P0MonthlyValue.NoOfMonths);
        public bool bHeatRecovery { get; set; }
        public bool bIsNonResidential { get; set; }
        public P6Enums.RVSystem enRVSystem { get; set; }
        public float fA_NGF { get; set; }
        public float fQdot_N { get; set; }
        public float fd_h_rB { get; set; }
        public float ft_nutz_d { get; set; }
        public float ft_rv_mech_day { get; set; }
        public float ftheta_e_min { get; set; }
        public float ftheta_i_h_soll { get; set; }
        public P5OperatingConfiguration Configuration { get; set; }
        public P6OperatingConfiguration RVConfiguration { get; set; }
        public IBPArrayList<P6RVSystemUnit> RVUnits { get; set; } = new IBPArrayList<P6RVSystemUnit>();
        public bool bConnectedToDHWStation { get; set; }
        public bool bGasCondensingOrLowTempBoiler { get; set; }
        public bool bHasOverflowValveOrEqual { get; set; }
        public short enumDistributionType { get; set; }
        public float ftheta_VL { get; set; }
    }
}
