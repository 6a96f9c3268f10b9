/*
 * Operating conditions of a heating or hot-water unit, with monthly P5Results records in Monthly
 * and yearly fields derived from them. AddUpMonth fills the yearly fields from Monthly, so it must
 * run after the monthly records are complete. The subclasses P5OperatingData and P8OperatingData
 * get their own extra totals from the same records.
 */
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
        /// <summary>
        /// Every total is zeroed before summing, so a second call gives the same result instead of
        /// doubling it. Monthly and each of its entries must be non-null, or the loops throw.
        /// </summary>
        public void AddUpMonth()
        {
            // Yearly sums of the monthly operating data: heating days, and the demand and output of
            // heating (P5) or hot water (P8).
            fd_h_rB = 0;
            foreach (P5Results lMonth in Monthly)
            {
                fd_h_rB += lMonth.fd_h_rB;
            }
            // The type test picks which subclass totals are rebuilt, and any other subclass gets
            // only fd_h_rB. Example: heating days of 31 and 28 with 0 in every other month give
            // fd_h_rB = 59.
            if (this is P5OperatingData)
            {
                P5OperatingData lOP = (P5OperatingData)this;
                lOP.fQ_h_b = lOP.fQ_rv_b = lOP.fQ_x_outg = lOP.ft_h_rL = 0;
                foreach (P5Results lMonth in Monthly)
                {
                    lOP.fQ_h_b += lMonth.fQ_h_b;
                    lOP.fQ_rv_b += lMonth.fQ_rv_b;
                    lOP.fQ_x_outg += lMonth.fQ_x_outg;
                    lOP.ft_h_rL += lMonth.ft_h_rL;
                }
            }
            else if (this is P8OperatingData)
            {
                P8OperatingData lOP = (P8OperatingData)this;
                lOP.fQ_w_b = lOP.fQ_w_outg = 0;
                // Hot-water months read fQ_w_b and fQ_w_outg from the same P5Results type, so one
                // record type serves both heating and hot water.
                foreach (P5Results lMonth in Monthly)
                {
                    lOP.fQ_w_b += lMonth.fQ_w_b;
                    lOP.fQ_w_outg += lMonth.fQ_w_outg;
                }
            }
        }

        /// <summary>
        /// Created with P0MonthlyValue.NoOfMonths records, but the loops run over whatever array is
        /// set, so a replacement of another length changes the totals.
        /// </summary>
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
        public P5OperatingConfiguration Configuration { get; set; } = new P5OperatingConfiguration();
        public P6OperatingConfiguration RVConfiguration { get; set; } = new P6OperatingConfiguration();
        public IBPArrayList<P6RVSystemUnit> RVUnits { get; set; } = new IBPArrayList<P6RVSystemUnit>();
        public bool bConnectedToDHWStation { get; set; }
        public bool bGasCondensingOrLowTempBoiler { get; set; }
        public bool bHasOverflowValveOrEqual { get; set; }
        public short enumDistributionType { get; set; }
        public float ftheta_VL { get; set; }
    }
}
