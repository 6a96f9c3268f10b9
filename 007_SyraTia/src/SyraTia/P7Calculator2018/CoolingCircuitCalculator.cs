/*
 * Overrides the P7 cooling circuit calculations for pumps, emission, distribution and the cooling
 * emission fan of residential ventilation. Except for normally calculated pumps, each override
 * first runs the base calculation and then, for specific circuit types, overwrites the monthly
 * results stored on the component. The simplified pump path derives auxiliary energy from a design
 * load, a use-hours factor and a tabulated fZ factor, then spreads it over the twelve months in
 * proportion to monthly cold demand. Emission and distribution overrides write monthly losses into
 * ResultsEnergyCold and total them with AddUp.
 */
using DIN18599DataModel;
using DIN18599DataModel.DIN18599Enumerations;
using static DIN18599DataModel.DIN18599Enumerations.P0Enums;
using static DIN18599DataModel.DIN18599Enumerations.P7Enums;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P7Cooling;
using BeldeRen;
using CoolingSystem = DIN18599DataModel.DIN18599Enumerations.CoolingSystem;

namespace SyraTia.P7Calculator2018
{
    internal class CoolingCircuitCalculator : DIN18599P7Calculator.P7CalculatorCircuits
    {
        /// <inheritdoc />
        public CoolingCircuitCalculator(AdditionalInterfaces pAdditionalInterfaces) : base(pAdditionalInterfaces)
        {
        }


        /// <inheritdoc />
        protected internal override void CalculatePump(P7CircuitPumpComponent pPump, P7OperatingData pOP,
                                                       DIN18599Building pBuilding, bool pReferenceBuildingEnEV,
                                                       string pCalculationDoneAccordingTo)
        {
            // Normal mode is handed entirely to the base class; everything below is the simplified
            // path for the other pump modes.
            if (pPump.enumCalculationModePump == enumCalcModePump.Normal)
            {
                base.CalculatePump(pPump, pOP, pBuilding, pReferenceBuildingEnEV, pCalculationDoneAccordingTo);
                return;
            }

            P7CircuitPump pCoolingPump = pPump.Pump;
            // -1 marks a circuit type with no simplified case; the values 0, 2, 3 and 4 select the
            // fZ table entry used below.
            short pCircuitServiceMethodColdCasesPump = -1;
            float fQ_Z_d_aux;

            switch (pPump.enCircuitType)
            {
                case CircuitType.cirtypeHeatingPrimary:
                    pPump.fQdot_Z = pOP.fQdot_c_x_max;
                    // Primary circuits of passive cold systems keep the load just set but return
                    // before any auxiliary energy is written, so fQ_Z_d_aux keeps its earlier
                    // contents.
                    if (pPump.enCircuitType == CircuitType.cirtypeHeatingPrimary &&
                        pOP.Configuration.enumCoolingSystem == CoolingSystem.cosPassiveCold)
                        return;
                    pCircuitServiceMethodColdCasesPump = 3;
                    break;
                case CircuitType.cirtypeHeatingSecondary:
                    pPump.fQdot_Z = pOP.fQdot_c_x_max;
                    pCircuitServiceMethodColdCasesPump = 2;
                    break;
                case CircuitType.cirtypeHeatExchanger:
                    pPump.fQdot_Z = pOP.fQdot_c_x_max;
                    pCircuitServiceMethodColdCasesPump = 0;
                    break;
                case CircuitType.cirtypeCoolingCoolingDistribution:
                    // Cooling distribution circuits use the outgoing load fQdot_R_outg, while the
                    // other handled types use the maximum load fQdot_c_x_max.
                    pPump.fQdot_Z = pOP.fQdot_R_outg;
                    pCircuitServiceMethodColdCasesPump = 4;
                    break;
            }

            // The error is only raised when an event sink exists, and the method does not stop
            // here, so the lookup below still receives -1.
            if (pCircuitServiceMethodColdCasesPump == -1)
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pPump.strObjectID, pPump.strName,
                                                                   (short)ErrorGroupsP7.PumpsAndCooling,
                                                                   "P7_Calculator_Error_0001",
                                                                   "Vereinfachtes Verfahren ist für diesen Verteiltyp nicht definiert (" +
                                                                   pPump.enCircuitType +
                                                                   "). Bitte normale Berechnung verwenden.", true);

            //Auslegen
            if (pPump.enumCalculationModePump == enumCalcModePump.Black)
                pPump.ff_Nutz = 5100f;
            else if (pPump.enumCalculationModePump == enumCalcModePump.Orange)
                pPump.ff_Nutz = 2200f;
            else
                pPump.ff_Nutz = pOP.ff_Nutz;

            // fZ depends on both the pump mode and the circuit case chosen above.
            pPump.ff_z = theAdditionalInterfaces.theP7MethodParameters
                                                .Get_fZ_SimplifiedCalculationDistribution(pPump.enumCalculationModePump,
                                                                                          pCircuitServiceMethodColdCasesPump);

            // Example: Black mode gives 5100, and with fZ = 0.002 and a load of 10 the annual
            // value is 5100 * 0.002 * 10 = 102.
            fQ_Z_d_aux = pPump.ff_Nutz * pPump.ff_z * pPump.fQdot_Z;
            // The test uses annual totals, so it gives the same branch for every month; a zero
            // annual demand sets all months to zero instead of dividing by zero.
            for (short m = 0; m < 12; m++)
                if (pOP.fQ_c_b + pOP.fQ_c_ac_b > 0)
                {
                    //Theoretisch sollte man erst fZ berechnen und den Hilfsstrom auf fZ=5 begrenzen
                    //Wegen Aufteilungshilfs- und fremden Hilfstrom muss normale Methode verwendet werden
                    float pMultiplier = (pOP.Monthly[m].fQ_c_b + pOP.Monthly[m].fQ_c_ac_b) /
                                        (pOP.fQ_c_b + pOP.fQ_c_ac_b);
                    // Example: a month with 500 of an annual 5000 demand gets 0.1 * 102 = 10.2.
                    pPump.fQ_Z_d_aux[m] = pMultiplier * fQ_Z_d_aux;
                }
                else
                {
                    pPump.fQ_Z_d_aux[m] = 0;
                }
        }


        /// <inheritdoc />
        protected internal override void CalculateEmission(P7EmissionComponent pEmission, short pSystemType,
                                                            DIN18599Building pBuilding)
        {
            // Base results are computed first; only the residential ventilation cooling emission
            // case below replaces them.
            base.CalculateEmission(pEmission, pSystemType, pBuilding);

            switch (pEmission.Emission.enCircuitType)
            {
                case CircuitType.cirtypeCoolingRVCoolingEmission:
                    //Definition bzw. 3.2.15 P7 2011
                    DIN18599DataModel.P6ResidentialVentilation.P6CoolingEmission pCE = pEmission.Emission as
                        DIN18599DataModel.P6ResidentialVentilation.P6CoolingEmission;
                    // The last argument selects the efficiency kind: false gives the total value,
                    // true the sensible one stored separately.
                    pCE.feta_rc_ce =
                        theAdditionalInterfaces.theP6MethodParameters.Get_eta_rc_ce(pCE.enumCoolingEmissionType,
                                                                                    pEmission.OperatingData.ftheta_VL,
                                                                                    false);
                    pCE.feta_rc_ce_sens =
                        theAdditionalInterfaces.theP6MethodParameters.Get_eta_rc_ce(pCE.enumCoolingEmissionType,
                                                                                    pEmission.OperatingData.ftheta_VL,
                                                                                    true);
                    // Copying to the generic fields lets code working on P7EmissionComponent see
                    // the ventilation efficiencies.
                    pEmission.feta_z_ce = pCE.feta_rc_ce;
                    pEmission.feta_z_ce_sens = pCE.feta_rc_ce_sens;

                    // A three-way emission type maps to 0, every other type to 1.
                    pSystemType = pCE.enumCoolingEmissionType == RCCoolingEmissionTypes.CCET3Way ? (short)0 : (short)1;

                    // ff_c_ce_w is read later by CalculateEmissionFanColdWaterRV, so this method
                    // must run before it.
                    pCE.ff_c_ce_w = theAdditionalInterfaces.theP7MethodParameters.Get_f_c_ce_aux_2018();

                    for (short m = 0; m < 12; m++)
                    {
                        // Losses add both efficiency shortfalls; example: eta 0.9 and sensible eta
                        // 0.95 give 0.1 + 0.05 = 0.15 times monthly demand, part factor and limit
                        // factor.
                        pEmission.ResultsEnergyCold.fQ_x[m] = (1 - pCE.feta_rc_ce + (1 - pCE.feta_rc_ce_sens)) *
                                                              pEmission.OperatingData.Monthly[m].fQ_c_b *
                                                              pEmission.OperatingData.ff_c_part *
                                                              pEmission.OperatingData.ff_c_limit;
                        // No recoverable share is counted for these losses.
                        pEmission.ResultsEnergyCold.fQ_I_x[m] = 0;
                    }

                    // Totals the monthly arrays after all twelve months are written.
                    pEmission.ResultsEnergyCold.AddUp();
                    break;
            }
        }

        /// <inheritdoc />
        protected internal override void CalculateDistribution(P7Distribution pDistribution, P7OperatingData pOP)
        {
            base.CalculateDistribution(pDistribution, pOP);

            switch (pDistribution.enCircuitType)
            {
                // Only the residential ventilation cooling distribution overwrites the base
                // result; the cast assumes that type always carries a P6CoolingDistribution.
                case CircuitType.cirtypeCoolingRVCoolingDistribution:
                    DIN18599DataModel.P6ResidentialVentilation.P6CoolingDistribution pCDRV =
                        (DIN18599DataModel.P6ResidentialVentilation.P6CoolingDistribution)pDistribution;

                    //Definitionsgemäß Nennluftwechsel Nicht wirksam, da Rechengang abh.
                    if (pCDRV.feta_rc_d_design < -1E-4f)
                        pCDRV.feta_rc_d = theAdditionalInterfaces.theP6MethodParameters
                                                                 .Get_eta_rc_d(pOP.Configuration.enumSystemType,
                                                                               pOP.ftheta_VL);
                    else
                        pCDRV.feta_rc_d = pCDRV.feta_rc_d_design;


                    for (short m = 0; m < 12; m++)
                    {
                        // Example: eta 0.8 with demand 1000 and both factors 1 gives a loss of
                        // 200.
                        pDistribution.ResultsEnergyCold.fQ_x[m] = (1 - pCDRV.feta_rc_d) * pOP.Monthly[m].fQ_c_b *
                                                                  pOP.ff_c_part * pOP.ff_c_limit;
                        pDistribution.ResultsEnergyCold.fQ_I_x[m] = 0;
                        // Auxiliary energy is fan plus pump power times monthly run time, scaled
                        // by 0.001; example: 200 + 50 over 100 gives 0.001 * 250 * 100 = 25.
                        pDistribution.ResultsEnergyCold.fQ_x_aux[m] = 0.001f * (pCDRV.fP_fan + pCDRV.fP_pu) *
                                                                      pOP.Monthly[m].ft_rc_limit;
                    }

                    pDistribution.ResultsEnergyCold.AddUp();
                    break;
            }
        }


        /// <summary>
        ///     Aus P7 für neuer Modul
        /// </summary>
        /// <param name="pLowTemp"></param>
        /// <param name="pDefaultValue"></param>
        /// <returns></returns>
        public float SelectFactorOrDefault(bool pLowTemp, float pDefaultValue)
        {
            // A low-temperature case always yields 0.9, regardless of the default passed in.
            if (pLowTemp)
                return 0.9f;
            return pDefaultValue;
        }

        /// <summary>
        /// Fills the emission fan auxiliary energy from the factor set in CalculateEmission for the
        /// ventilation cooling emission.
        /// </summary>
        protected internal override void CalculateEmissionFanColdWaterRV(P7EmissionComponent pEmission, P7OperatingData pOP, DIN18599Building pBuilding)
        {
            DIN18599DataModel.P6ResidentialVentilation.P6CoolingEmission pCE = (DIN18599DataModel.P6ResidentialVentilation.P6CoolingEmission)pEmission.Emission;
            for (short m = 0; m < 12; m++)
            {
                // Load comes from pOP, while the run time comes from the emission's own operating
                // data; dividing by 1000 scales the product.
                pEmission.ResultsEnergyCold.fQ_x_aux[m] = pOP.Monthly[m].fQ_x_outg * pCE.ff_c_ce_w * pEmission.OperatingData.Monthly[m].ft_rc_limit / 1000.0f ;
                // The whole fan auxiliary energy is also stored as the recoverable share for the
                // same month.
                pEmission.ResultsEnergyCold.fQ_I_x[m] = pEmission.ResultsEnergyCold.fQ_x_aux[m];
            }
            // Only the auxiliary array is totalled here, not the whole result set.
            pEmission.ResultsEnergyCold.fQ_x_aux.AddUp();
        }

    }
}
