using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2NetEnergyAnnual : P0ResultsBaseClass
    {
        public P2NetEnergyPerMonth[] Q_b_mth { get; set; } = Utilities.NewArray<P2NetEnergyPerMonth>(P0MonthlyValue.NoOfMonths);
        public short enumTypeNetEnergy { get; set; }
        public P0MonthlyValue t_x { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue t_x_nutz { get; set; } = new P0MonthlyValue();
        public P0MonthlyValue t_x_we { get; set; } = new P0MonthlyValue();

        public P2NetEnergyAnnual()
        {
        }

        /// <summary>
        /// A deep copy of pExist, monthly balances included, to calculate a variant of them without
        /// changing pExist.
        /// </summary>
        public P2NetEnergyAnnual(P2NetEnergyAnnual pExist)
            : base(pExist)
        {
            if (pExist == null)
            {
                return;
            }
            P2NetEnergyAnnual theCopy = (P2NetEnergyAnnual)new DIN18599IO.IO(null).CloneObject(pExist);
            Q_b_mth = theCopy.Q_b_mth;
            enumTypeNetEnergy = theCopy.enumTypeNetEnergy;
            t_x = theCopy.t_x;
            t_x_nutz = theCopy.t_x_nutz;
            t_x_we = theCopy.t_x_we;
        }

        /// <summary>
        /// The balance of one month.
        /// </summary>
        public P2NetEnergyPerMonth this[int pMonth]
        {
            get { return Q_b_mth[pMonth]; }
        }

        /// <summary>
        /// The yearly net energy: the sum of the months' balances.
        /// </summary>
        public override void AddUp()
        {
            jz = 0;
            foreach (P2NetEnergyPerMonth lMonth in Q_b_mth)
            {
                jz += lMonth.fValue;
            }
        }
    }
}
