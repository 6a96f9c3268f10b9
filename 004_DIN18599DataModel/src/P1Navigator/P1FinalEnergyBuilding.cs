/*
 * Keeps a building's final energy as one P1FinalEnergyValues for each energy source, keyed by
 * object ID. Entries are created on demand; type and category are fixed at creation, while name
 * and factors are filled in on the first lookup with a source. AddUp adds up each source and
 * TotalFinalEnergy, and the Convert methods rescale each source between the upper and lower
 * calorific value. No record of the current basis is kept, so each Convert call scales the values
 * again, whatever basis they are on.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1FinalEnergyBuilding
    {
        /// <summary>
        /// The building whose energy sources the values by energy source refer to.
        /// </summary>
        private readonly DIN18599Building m_Building;

        public P1FinalEnergyBuilding()
        {
        }

        public P1FinalEnergyBuilding(DIN18599Building pBuilding)
        {
            m_Building = pBuilding;
        }

        public void AddUp()
        {
            // Sums of the building's final energy: each energy source and the total.
            foreach (P1FinalEnergyValues lValues in FinalEnergyByEnergySource.Values)
            {
                lValues.AddUp();
            }
            // Only added up here; nothing in this class adds the sources into TotalFinalEnergy.
            TotalFinalEnergy.AddUp();
        }

        public void ConvertFinalEnergyToRelatedToLowerCalorificValue()
        {
            Scale(true);
        }

        public void ConvertFinalEnergyToRelatedToUpperCalorificValue()
        {
            Scale(false);
        }

        private void Scale(bool pToLower)
        {
            // The values of each energy source divided by its H_s/H_i, or multiplied back by it.
            foreach (P1FinalEnergyValues lValues in FinalEnergyByEnergySource.Values)
            {
                // The factor is 1 for an ff_HS_HI of 0.1 or less, such as the default 0 of the
                // entry for a null source. Example: an ff_HS_HI of 1.25 gives 0.8 toward lower and
                // 1.25 toward upper.
                float lFactor = lValues.ff_HS_HI > 0.1f ? (pToLower ? 1f / lValues.ff_HS_HI : lValues.ff_HS_HI) : 1f;
                // Only Q_f's stored parts are scaled; its Heating, Cooling, DHW and monthly total
                // are rebuilt from them by lValues.AddUp below. Q_f_prod and TotalFinalEnergy keep
                // their values.
                ScaleTotal(lValues.Q_f, lFactor);
                for (int i = 0; i < P0MonthlyValue.NoOfMonths; i++)
                {
                    // Q_f_in and Q_f_out are scaled month by month only; their own AddUp runs
                    // inside lValues.AddUp.
                    lValues.Q_f_in[i] *= lFactor;
                    lValues.Q_f_out[i] *= lFactor;
                }
                lValues.AddUp();
            }
        }

        public IBPHashtable<P1FinalEnergyValues> FinalEnergyByEnergySource { get; set; } = new IBPHashtable<P1FinalEnergyValues>();
        public P1FinalEnergyValues GetFinalEnergyByEnergySource(P1EnergySource pEnergySourceIDForElectricalEnergy)
        {
            if (pEnergySourceIDForElectricalEnergy == null)
            {
                // A null source shares the entry under the empty ID, typed non_renewable with the
                // default category, and gets no name or factors.
                return GetFinalEnergyByEnergySource("", P1Enums.TypeOfEnergySource.non_renewable, default(P1Enums.CategoryEnergySource));
            }
            P1FinalEnergyValues lValues = GetFinalEnergyByEnergySource(pEnergySourceIDForElectricalEnergy.strObjectID, pEnergySourceIDForElectricalEnergy.enTypeOfEnergySource, pEnergySourceIDForElectricalEnergy.enCategory);
            // Name and factors are copied only while the name is empty, so the first source seen
            // for an ID sets them. A source with an empty name writes them again on every call.
            if (string.IsNullOrEmpty(lValues.strEnergySourceName))
            {
                lValues.strEnergySourceName = pEnergySourceIDForElectricalEnergy.strName;
                lValues.ff_HS_HI = pEnergySourceIDForElectricalEnergy.ff_HS_HI;
                lValues.fCO2 = pEnergySourceIDForElectricalEnergy.fCO2;
                lValues.fConversionFactor = pEnergySourceIDForElectricalEnergy.ff_p;
            }
            return lValues;
        }

        public P1FinalEnergyValues GetFinalEnergyByEnergySource(string pStrObjectID, P1Enums.TypeOfEnergySource pEnTypeOfEnergySource, P1Enums.CategoryEnergySource pEnCategory)
        {
            // The building's final energy of the energy source, created on first use.
            string lID = pStrObjectID ?? "";
            P1FinalEnergyValues lValues = FinalEnergyByEnergySource[lID];
            // A null from the table means the ID has no entry yet. Type and category are set only
            // here, so later calls with other values do not change them.
            if (lValues == null)
            {
                lValues = new P1FinalEnergyValues { strEnergySourceID = lID, enTypeOfEnergySource = pEnTypeOfEnergySource, enCategoryOfEnergySource = pEnCategory };
                FinalEnergyByEnergySource[lID] = lValues;
            }
            return lValues;
        }

        public P1FinalEnergyValues TotalFinalEnergy { get; set; } = new P1FinalEnergyValues();

        /// <summary>
        /// Scales every stored part of a P1EnergyTotalValues: the Q_ parts, Lighting and
        /// Ventilation, which hold accumulated values, each part returned by W.Parts, and Q_x.
        /// Heating, Cooling, DHW and the monthly total are left out because
        /// P1EnergyTotalValues.AddUp derives them from these.
        /// </summary>
        private static void ScaleTotal(P1EnergyTotalValues pValues, float pFactor)
        {
            foreach (P0MonthlyValue lPart in new P0MonthlyValue[] { pValues.Q_c, pValues.Q_c_ac, pValues.Q_h, pValues.Q_h_ac, pValues.Q_prod_x, pValues.Q_rc, pValues.Q_rv, pValues.Q_w, pValues.Q_h_r, pValues.Lighting, pValues.Ventilation })
            {
                for (int i = 0; i < P0MonthlyValue.NoOfMonths; i++)
                {
                    lPart[i] *= pFactor;
                }
            }
            foreach (P0MonthlyValue lPart in pValues.W.Parts())
            {
                for (int i = 0; i < P0MonthlyValue.NoOfMonths; i++)
                {
                    lPart[i] *= pFactor;
                }
            }
            for (int i = 0; i < P0MonthlyValue.NoOfMonths; i++)
            {
                pValues.Q_x[i] *= pFactor;
            }
        }
    }
}
