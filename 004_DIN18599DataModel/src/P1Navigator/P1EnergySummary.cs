/*
 * Holds one energy source's monthly final energy split by service: heating and cooling with their
 * sub-parts, DHW, lighting, ventilation and additional power. It also holds the matching auxiliary
 * energy (Aux) and produced energy (Prod). AddUp derives the parent values from their sub-parts
 * and the monthly total from the services plus auxiliary energy, then lets each part add itself
 * up. The GetTotal getters read those results, so they are only current after the last AddUp.
 * Summaries are combined through operator +, which matches parts by their position in Components
 * and never touches the energy-source metadata.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P1Navigator
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P1EnergySummary : P0MonthlyValue
    {
        public override void AddUp()
        {
            // Within a month, Heating and Cooling must be set before this[i], which reads them.
            // Prod is derived but not counted in the total, while Cooling includes humidification
            // (st). Example: Heating.h 4, h_ac 1, rv 0 and Aux.Heating.h 2, all else 0, give
            // Heating 5, Aux.Heating 2 and a monthly total of 7.
            for (int i = 0; i < NoOfMonths; i++)
            {
                Heating[i] = Heating.h[i] + Heating.h_ac[i] + Heating.rv[i];
                Cooling[i] = Cooling.c[i] + Cooling.c_ac[i] + Cooling.c_rc[i] + Cooling.h_r[i] + Cooling.st[i];
                Aux.Heating[i] = Aux.Heating.h[i] + Aux.Heating.h_ac[i] + Aux.Heating.rv[i];
                Aux.Cooling[i] = Aux.Cooling.c[i] + Aux.Cooling.c_ac[i] + Aux.Cooling.c_rc[i] + Aux.Cooling.h_r[i] + Aux.Cooling.st[i];
                Prod[i] = Prod.Heating[i] + Prod.DHW[i] + Prod.Cooling[i] + Prod.Lighting[i] + Prod.Steam[i];
                this[i] = Heating[i] + Cooling[i] + DHW[i] + Lighting[i] + Ventilation[i] + AdditionalPower[i]
                    + Aux.Heating[i] + Aux.Cooling[i] + Aux.DHW[i] + Aux.Lighting[i] + Aux.Ventilation[i];
            }
            // The parts add themselves up only after the loop has set their months. Aux itself is
            // not among them, so its fValue is built from its five services' fValue on the next
            // line.
            foreach (P0MonthlyValue lValue in Components())
            {
                lValue.AddUp();
            }
            Aux.fValue = Aux.Heating.fValue + Aux.Cooling.fValue + Aux.DHW.fValue + Aux.Lighting.fValue + Aux.Ventilation.fValue;
            // Runs last, after the monthly total this[i] is final.
            base.AddUp();
        }

        public P0MonthlyValue AdditionalPower { get; set; } = new P0MonthlyValue();
        public P1EnergyPerService Aux { get; set; } = new P1EnergyPerService();
        public Cooling Cooling { get; set; } = new Cooling();
        public P0MonthlyValue DHW { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// Reads the fValue totals, not months, so it reflects the state left by the last AddUp, as
        /// do the other non-PerMonth getters.
        /// </summary>
        public float GetTotalCoolingIncludingHumidification()
        {
            return Cooling.fValue + Aux.Cooling.fValue;
        }

        public float GetTotalCoolingIncludingHumidificationPerMonth(int pIPos)
        {
            return Cooling[pIPos] + Aux.Cooling[pIPos];
        }

        public float GetTotalDHW()
        {
            return DHW.fValue + Aux.DHW.fValue;
        }

        public float GetTotalDHWPerMonth(int pIPos)
        {
            return DHW[pIPos] + Aux.DHW[pIPos];
        }

        public float GetTotalHeating()
        {
            return Heating.fValue + Aux.Heating.fValue;
        }

        public float GetTotalHeatingPerMonth(int pIPos)
        {
            return Heating[pIPos] + Aux.Heating[pIPos];
        }

        /// <summary>
        /// Example: Cooling.fValue 100 and Aux.Cooling.fValue 20, with st 10 and Aux st 5, give 120
        /// − 15 = 105.
        /// </summary>
        public float GetTotalJustCooling()
        {
            return GetTotalCoolingIncludingHumidification() - GetTotalJustHumidification();
        }

        public float GetTotalJustHumidification()
        {
            return Cooling.st.fValue + Aux.Cooling.st.fValue;
        }

        public float GetTotalLighting()
        {
            return Lighting.fValue + Aux.Lighting.fValue;
        }

        public float GetTotalLightingPerMonth(int pIPos)
        {
            return Lighting[pIPos] + Aux.Lighting[pIPos];
        }

        /// <summary>
        /// pIPos goes straight to the indexer without a range check, as in the other PerMonth
        /// getters.
        /// </summary>
        public float GetTotalProdPerMonth(int pIPos)
        {
            return Prod[pIPos];
        }

        public float GetTotalVentilation()
        {
            return Ventilation.fValue + Aux.Ventilation.fValue;
        }

        public float GetTotalVentilationPerMonth(int pIPos)
        {
            return Ventilation[pIPos] + Aux.Ventilation[pIPos];
        }

        public Heating Heating { get; set; } = new Heating();
        public P0MonthlyValue Lighting { get; set; } = new P0MonthlyValue();
        public P1EnergyProduced Prod { get; set; } = new P1EnergyProduced();
        public P0MonthlyValue Ventilation { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// Energy-source metadata filled by P1FinalEnergy when the summary is created;
        /// ImportAndAddP0MonthlyValueWithFactor and operator + leave it untouched, so summed
        /// summaries keep their defaults.
        /// </summary>
        public P1Enums.TypeOfEnergySource enTypeOfEnergySource { get; set; }
        public float fCO2 { get; set; }
        public float fConversionFactor { get; set; }
        public float ff_HS_HI { get; set; }
        public string strEnergySourceID { get; set; }
        public string strEnergySourceName { get; set; }
        public float GetTotalProd()
        {
            return Prod.fValue;
        }

        /// <summary>
        /// Adds pValuesByEnergySource times pFConversionFactor into this summary, part by part and
        /// month by month. Both arrays come from Components, so index c names the same part on both
        /// sides. Parents are added too; the next AddUp overwrites them with the sum of their
        /// children, which gives the same value because those children received the same factor.
        /// Example: a factor of 0.5 and an added January Heating.h of 10 raise Heating.h[0] by 5.
        /// Neither fValue nor the metadata changes here.
        /// </summary>
        public void ImportAndAddP0MonthlyValueWithFactor(P1EnergySummary pValuesByEnergySource, float pFConversionFactor)
        {
            P0MonthlyValue[] lSum = Components();
            P0MonthlyValue[] lAdd = pValuesByEnergySource.Components();
            for (int c = 0; c < lSum.Length; c++)
            {
                for (int i = 0; i < NoOfMonths; i++)
                {
                    lSum[c][i] += lAdd[c][i] * pFConversionFactor;
                }
            }
            // The monthly total is not in Components, so it is added on its own.
            for (int i = 0; i < NoOfMonths; i++)
            {
                this[i] += pValuesByEnergySource[i] * pFConversionFactor;
            }
        }


        /// <summary>
        /// Every monthly part of the summary (not the monthly total itself).
        /// </summary>
        internal P0MonthlyValue[] Components()
        {
            // The order here is what ImportAndAddP0MonthlyValueWithFactor pairs by and
            // P1FinalEnergy.Scale walks. Since both sides are always built from this array, a new
            // or moved entry changes them alike.
            return new P0MonthlyValue[]
            {
                Heating, Heating.h, Heating.h_ac, Heating.rv,
                Cooling, Cooling.c, Cooling.c_ac, Cooling.c_rc, Cooling.h_r, Cooling.st,
                DHW, Lighting, Ventilation, AdditionalPower,
                Aux.Heating, Aux.Heating.h, Aux.Heating.h_ac, Aux.Heating.rv,
                Aux.Cooling, Aux.Cooling.c, Aux.Cooling.c_ac, Aux.Cooling.c_rc, Aux.Cooling.h_r, Aux.Cooling.st,
                Aux.DHW, Aux.Lighting, Aux.Ventilation,
                Prod, Prod.Heating, Prod.DHW, Prod.Cooling, Prod.Lighting, Prod.Steam,
            };
        }

        /// <summary>
        /// Adds the values of pAdd (a zone's values for one energy source) month by month to pSum
        /// and returns pSum.
        /// </summary>
        public static P1EnergySummary operator +(P1EnergySummary pSum, P1EnergySummary pAdd)
        {
            // pSum itself is changed and returned, so a += b alters the object a already refers
            // to. P1FinalEnergy assigns new summaries before +=, which keeps the per-source
            // summaries unchanged.
            pSum.ImportAndAddP0MonthlyValueWithFactor(pAdd, 1f);
            // Re-derives the parents, the total and fValue from the months just added.
            pSum.AddUp();
            return pSum;
        }
    }
}
