/*
 * Keeps a zone's final energy as one P1EnergySummary for each energy source, keyed by the source's
 * object ID, plus a total over all sources and one over the non-renewable ones.
 * GetFinalEnergyByEnergySource creates entries on demand with the source's metadata, and AddUp
 * rebuilds both sums from scratch. The two Convert methods rescale every per-source summary
 * between the upper and lower calorific value, then call AddUp.
 * bShowFinalEnergyBasedOnLowerCalorficValue records the current basis, so a second call in the
 * same direction does nothing.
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
    public class P1FinalEnergy
    {
        /// <summary>
        /// The building whose energy sources the values by energy source refer to.
        /// </summary>
        private readonly DIN18599Building m_Building;

        public P1FinalEnergy()
        {
        }

        public P1FinalEnergy(DIN18599Building pBuilding)
        {
            m_Building = pBuilding;
        }

        public void AddUp()
        {
            // Sums of the zone's final energy: each energy source, all of them, the non-renewable ones.
            TotalFinalEnergy = new P1EnergySummary();
            NonRenewableFinalEnergy = new P1EnergySummary();
            // With no sources the loop is skipped and both sums stay empty.
            foreach (P1EnergySummary lValues in FinalEnergyByEnergySource.Values)
            {
                // Each source is added up first, so its derived parents and total are current
                // before they are added.
                lValues.AddUp();
                TotalFinalEnergy += lValues;
                if (lValues.enTypeOfEnergySource == P1Enums.TypeOfEnergySource.non_renewable)
                {
                    NonRenewableFinalEnergy += lValues;
                }
            }
            TotalFinalEnergy.AddUp();
            NonRenewableFinalEnergy.AddUp();
        }

        public void ConvertFinalEnergyToRelatedToLowerCalorificValue()
        {
            // Final energy related to the lower calorific value (H_i): the values based on the upper one
            // (H_s) divided by H_s/H_i of each energy source.
            if (bShowFinalEnergyBasedOnLowerCalorficValue)
            {
                // Already based on H_i; returning keeps a second call from dividing again.
                return;
            }
            Scale(true);
            // Set only after the values have been scaled.
            bShowFinalEnergyBasedOnLowerCalorficValue = true;
        }

        public void ConvertFinalEnergyToRelatedToUpperCalorificValue()
        {
            if (!bShowFinalEnergyBasedOnLowerCalorficValue)
            {
                // Already based on H_s, so there is nothing to undo.
                return;
            }
            Scale(false);
            bShowFinalEnergyBasedOnLowerCalorficValue = false;
        }

        public IBPHashtable<P1EnergySummary> FinalEnergyByEnergySource { get; set; } = new IBPHashtable<P1EnergySummary>();
        public P1EnergySummary GetFinalEnergyByEnergySource(P1EnergySource pEnergySourceIDForElectricalEnergy)
        {
            // The zone's final energy of the energy source, created on first use.
            string lID = pEnergySourceIDForElectricalEnergy != null ? pEnergySourceIDForElectricalEnergy.strObjectID : "";
            // A null from the table marks an ID that has no entry yet. A null source shares the
            // entry keyed by the empty string, whose metadata stays at defaults, so its ff_HS_HI
            // of 0 leaves it unscaled by Scale.
            P1EnergySummary lValues = FinalEnergyByEnergySource[lID];
            if (lValues == null)
            {
                lValues = new P1EnergySummary { strEnergySourceID = lID };
                if (pEnergySourceIDForElectricalEnergy != null)
                {
                    lValues.strEnergySourceName = pEnergySourceIDForElectricalEnergy.strName;
                    lValues.enTypeOfEnergySource = pEnergySourceIDForElectricalEnergy.enTypeOfEnergySource;
                    lValues.ff_HS_HI = pEnergySourceIDForElectricalEnergy.ff_HS_HI;
                    lValues.fCO2 = pEnergySourceIDForElectricalEnergy.fCO2;
                    lValues.fConversionFactor = pEnergySourceIDForElectricalEnergy.ff_p;
                }
                // Stored so later calls for the same ID return this object and keep adding to it.
                FinalEnergyByEnergySource[lID] = lValues;
            }
            return lValues;
        }

        public P1EnergySummary NonRenewableFinalEnergy { get; set; } = new P1EnergySummary();
        public P1EnergySummary TotalFinalEnergy { get; set; } = new P1EnergySummary();
        public bool bShowFinalEnergyBasedOnLowerCalorficValue { get; set; }

        /// <summary>
        /// Multiplies every part and the monthly total of each source by its factor, then re-sums
        /// via AddUp. An ff_HS_HI of 0.1 or less, including an unset 0, gives a factor of 1.
        /// Example: with ff_HS_HI 1.11, a January total of 111 becomes 100 toward lower and goes
        /// back to 111 toward upper.
        /// </summary>
        private void Scale(bool pToLower)
        {
            foreach (P1EnergySummary lValues in FinalEnergyByEnergySource.Values)
            {
                float lRatio = lValues.ff_HS_HI > 0.1f ? lValues.ff_HS_HI : 1f;
                float lFactor = pToLower ? 1f / lRatio : lRatio;
                // Parents in Components are scaled too; AddUp re-derives them from their scaled
                // children with the same result.
                foreach (P0MonthlyValue lPart in lValues.Components())
                {
                    for (int i = 0; i < P0MonthlyValue.NoOfMonths; i++)
                    {
                        lPart[i] *= lFactor;
                    }
                }
                for (int i = 0; i < P0MonthlyValue.NoOfMonths; i++)
                {
                    lValues[i] *= lFactor;
                }
            }
            // Rebuilds TotalFinalEnergy and NonRenewableFinalEnergy, which are not scaled
            // directly.
            AddUp();
        }
    }
}
