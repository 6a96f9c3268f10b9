/*
 * Computes a lighting domain's expenditure factor and its delivered lighting energy. Four partial
 * factors are set on the domain's e_l before e_l.GetExpenditureFactor is called, and the resulting
 * fe scales each of the domain's 12 Q_l_f values into Q_l_b. The same values are added into the
 * zone's Q_l_b, so across domains the zone builds a running total. The zone-wide factor is rebuilt
 * from the zone sums after each domain.
 */
using BeldeRen;
using DIN18599P4Calculator;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P4Lighting;

namespace SyraTia.P4Calculator2018
{
    class LightingExpenditureFactorCalculator : P4ExpenditureFactor
    {
        internal LightingExpenditureFactorCalculator(AdditionalInterfaces _additionalInterfaces)
            : base(_additionalInterfaces)
        {
        }
 
 
        protected internal override void CalculateExpenditureFactor(DIN18599Building pBuilding, P0Zone pZone, P4LightingDomain pLD)
        {
            // A zone without lighting domains leaves all results untouched.
            if (pZone.LightingDomains == null || pZone.LightingDomains.Count == 0)
                return;

            mGetFaktorForLightSystemOrLightingDomain(pBuilding, pZone, pLD);
            mGetFactorForPresenceControl(pBuilding, pZone, pLD);
            mGetFactorForDayLightControl(pBuilding, pZone, pLD);
            mGetFactorForPhotoVoltaicExpenditureFactor(pBuilding, pZone, pLD);


            pLD.ResultsParameterLightingDomain.e_l.GetExpenditureFactor();

            float factor = 0;
            //get Q_b, sum up the energy balance elements
            for (int i=0; i < 12; i++)
            {
                // Example: Q_l_f 100 with fe 1.1 gives Q_l_b 110, stored for the domain and added
                // to the zone value at the same index; the zone value is not cleared here.
                factor = pLD.ResultsParameterLightingDomain.ResultEnergy.Q_l_f.fValues[i] * pLD.ResultsParameterLightingDomain.e_l.fe;
                pLD.ResultsParameterLightingDomain.ResultEnergy.Q_l_b.fValues[i] = factor;
                pZone.P4LightingResults.Q_l_b.fValues[i] += factor;
            }
            pLD.ResultsParameterLightingDomain.ResultEnergy.Q_l_b.AddUp();

            // The zone sums are totalled after every domain, so the zone factor below reflects all
            // domains processed so far.
            pZone.P4LightingResults.Q_l_b.AddUp();
            pZone.P4LightingResults.Q_l_f.AddUp();

            //get e_l_total
            pZone.P4LightingResults.e_l.fOutput = pZone.P4LightingResults.Q_l_f.fValue;
            pZone.P4LightingResults.e_l.fInput = pZone.P4LightingResults.Q_l_b.fValue;
            pZone.P4LightingResults.e_l.GetExpenditureFactor();

        }

        /// <summary>
        /// get expenditure factor for artificial lighting system
        /// </summary>
        private void mGetFaktorForLightSystemOrLightingDomain(DIN18599Building pBuilding, P0Zone pZone, P4LightingDomain pLD)
        {
            // Defaults to 1 and takes fC_KLR only with constant lighting control and a value above
            // 0.0001; tFWF likewise falls back to 0 when fWF is not positive.
            float tFConstLightingMode = 1;
            if (pLD.bHasConstantLightingControlMode)
            {
                if (pLD.fC_KLR > 0.0001f)
                    tFConstLightingMode = pLD.fC_KLR;
            }

            float tFWF = 0f;
            if (pLD.ResultsParameterLightingDomain.fWF > 0.0001f)
                tFWF = pLD.ResultsParameterLightingDomain.fWF;

            // Output and input differ only by tFConstLightingMode: with fC_KLR 0.5 and fWF 0.8,
            // output is 1 - 0.5 * 0.5 * 0.2 = 0.95 and input 0.9; without constant control both
            // are equal.
            pLD.ResultsParameterLightingDomain.e_l.e_l_KL.fOutput = 1f - 0.5f * tFConstLightingMode * (1 - tFWF);
            pLD.ResultsParameterLightingDomain.e_l.e_l_KL.fInput = 1f - 0.5f * (1 - tFWF);
            pLD.ResultsParameterLightingDomain.e_l.e_l_KL.GetExpenditureFactor();
        }

        // Faktor Präsenz- und Konstantlichtregelung
        private void mGetFactorForPresenceControl(DIN18599Building pBuilding, P0Zone pZone, P4LightingDomain pLD)
        {
            // With fC_A 0.5 and fC_Prae_kon 0.2, output is 0.9 and input 0.8.
            pLD.ResultsParameterLightingDomain.e_l._e_l_Prae_Kon.fOutput = 1f - pLD.fC_A * pLD.ResultsParameterLightingDomain.fC_Prae_kon;
            pLD.ResultsParameterLightingDomain.e_l._e_l_Prae_Kon.fInput = 1f - pLD.ResultsParameterLightingDomain.fC_Prae_kon;
            pLD.ResultsParameterLightingDomain.e_l._e_l_Prae_Kon.GetExpenditureFactor();
           
        }


        // Faktor Tageslichtabhängigkeit
        private void mGetFactorForDayLightControl(DIN18599Building pBuilding, P0Zone pZone, P4LightingDomain pLD)
        {
            // The daylight and photovoltaic factors are fixed at 1 by setting fe directly instead
            // of an output and input pair.
            pLD.ResultsParameterLightingDomain.e_l.e_l_TL_Kon.fe = 1f;
        }

        private void mGetFactorForPhotoVoltaicExpenditureFactor(DIN18599Building pBuilding, P0Zone pZone, P4LightingDomain pLD)
        {
            pLD.ResultsParameterLightingDomain.e_l.e_l_K.fe = 1f;
        }
    }
}
