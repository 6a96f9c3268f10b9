using System;
using System.Linq;

using BeldeRen;

using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P7Cooling;
using DIN18599DataModel.DIN18599Enumerations;
using static DIN18599DataModel.DIN18599Enumerations.P0Enums;

namespace QuavoNix.P7Calculator2011
{
    class CoolingCircuitCalculator : DIN18599P7Calculator.P7CalculatorCircuits
    {
        internal CoolingCircuitCalculator(AdditionalInterfaces pAdditionalInterfaces)
            : base(pAdditionalInterfaces)
        { }
         
        /// <summary>
        /// simplified version of the calculation of the electricity demand of cooling distribution
        /// </summary>
        /// <param name="pPump"></param>
        /// <param name="pOP">Monthly results of cooling demand</param>
        /// <param name="pBuilding"></param>
        /// <param name="pReferenceBuildingEnEV"></param>
        /// <param name="pCalculationDoneAccordingTo"></param>
        protected internal override void CalculatePump(P7CircuitPumpComponent pPump, P7OperatingData pOP, DIN18599Building pBuilding, Boolean pReferenceBuildingEnEV, String pCalculationDoneAccordingTo)
        {
            // Only the simplified mode is handled here; the normal mode goes entirely to the base
            // calculation.
            if (pPump.enumCalculationModePump == (short)enumP7CircuitPumpComponentCalculationModePump.Normal)
            {
                base.CalculatePump(pPump, pOP, pBuilding, pReferenceBuildingEnEV, pCalculationDoneAccordingTo);
                return;
            }
            P7CircuitPump rPump = pPump.Pump;

            Int16 nategorie = -1;
            Single qi, f_Nutz;
            switch (pPump.enCircuitType)
            {
                case CircuitType.CoolingDistribution:
                    pPump.fQdot_Z = pOP.fQdot_c_x_max;
                    // A passive chilled ceiling has no distribution pump energy, so the method
                    // leaves after setting the design load and fQ_Z_d_aux keeps its previous
                    // values.
                    if (pPump.enCircuitType == CircuitType.CoolingDistribution
                        && pOP.Configuration.enumCoolingSystem == (short)CoolingSystem.Passive_Chilled_Ceiling)
                        return;
                    nategorie = (short)MethodForBoundaryCalculation.CategoryPump.mOnlyCheckedOperationTime;
                    break;

                case CircuitType.CoolingDistributionRoomConditioning:
                    pPump.fQdot_Z = pOP.fQdot_c_x_max;
                    nategorie = (short)MethodForBoundaryCalculation.CategoryPump.SeasonalClosedShutOff;
                    break;

                case CircuitType.CoolingDistributionRoomConditioningHeatCoolSVorlauf:
                    pPump.fQdot_Z = pOP.fQdot_c_x_max;
                    nategorie = (short)MethodForBoundaryCalculation.CategoryPump.Regulated;
                    break;

                // The heat rejection pump is sized on the outgoing heat rejection load, not on the
                // cooling load.
                case CircuitType.HeatRejection:
                    pPump.fQdot_Z = pOP.fQdot_R_outg;
                    nategorie = (short)MethodForBoundaryCalculation.CategoryPump.mOnlySelectedOperationTime;
                    break;
            }
            // An unsupported circuit type is reported, but the calculation then continues with
            // category -1.
            if (nategorie == -1 && theAdditionalInterfaces.theEvents != null)
                theAdditionalInterfaces.theEvents.TriggerError(
                    pPump.strObjectID, pPump.strName,
                    (short)errorType.red,
                    "P7_Calculator_Error_0001",
                    "Vereinfachtes Verfahren ist für diesen Verteiltyp nicht definiert (" + pPump.enCircuitType.ToString() + "). Bitte normale Berechnung verwenden.", true);

            // The factor depends on the calculation mode and the pump category chosen above.
            Single fZ = theAdditionalInterfaces.theP7MethodParameters.Get_fZ_SimplifiedCalculationDistribution(pPump.enumCalculationModePump, nategorie);

            f_Nutz = pOP.ff_Nutz;
            for (Int16 imonth = 0; imonth < 12; imonth++)
            {
                // A zero total demand would make the monthly ratio divide by zero, so those months
                // get zero auxiliary energy.
                if (pOP.fQ_c_b + pOP.fQ_c_ac_b > 0)
                {
                    qi = (pOP.Monthly[imonth].fQ_c_b + pOP.Monthly[imonth].fQ_c_ac_b)
                        / (pOP.fQ_c_b + pOP.fQ_c_ac_b);
                    // Monthly energy = load × fZ × f_Nutz / 1450 × this month's share qi of the
                    // annual cooling and air-conditioning demand. For example, with a load of 29,
                    // fZ × f_Nutz of 1 and a monthly share of 0.1, the result is 29 / 1450 × 0.1
                    // = 0.002.
                    pPump.fQ_Z_d_aux[imonth] = pPump.fQdot_Z * fZ * f_Nutz / 1450f
                        * qi;
                }
                else
                {
                    pPump.fQ_Z_d_aux[imonth] = 0.0f;
                }

            }
        }

        #region Classroom Ventilation
        /// <summary>
        /// calculates the cooling collector
        /// </summary>
        /// <param name="pEmission">the collector to calculate</param>
        /// <param name="pSystemType"></param>
        /// <param name="pBuilding"></param>
        protected internal override void CalculateEmission(P7EmissionComponent pEmission, Int16 pSystemType, DIN18599Building pBuilding)
        {
            // The base calculation runs for every circuit type; only classroom ventilation
            // emission is overwritten below.
            base.CalculateEmission(pEmission, pSystemType, pBuilding);

            P6CoolingEmission rCoolingEmission;
            switch (pEmission.Emission.enCircuitType)
            {
                case CircuitType.CoolingRoomSVorlauf:  //for the classroom ventilation
                    rCoolingEmission = rCoolingEmission = pEmission.Emission as P6CoolingEmission;
                    // The overall efficiency and the sensible efficiency come from the same table;
                    // the last argument selects the sensible value.
                    rCoolingEmission.feta_rc_ce = theAdditionalInterfaces.theP6MethodParameters.Get_eta_rc_ce(
                        rCoolingEmission.enumCoolingEmissionType, pEmission.OperatingData.ftheta_VL, false);
                    rCoolingEmission.feta_rc_ce_sens = theAdditionalInterfaces.theP6MethodParameters.Get_eta_rc_ce(
                        rCoolingEmission.enumCoolingEmissionType, pEmission.OperatingData.ftheta_VL, true);
                    pEmission.feta_z_ce = rCoolingEmission.feta_rc_ce;
                    pEmission.feta_z_ce_sens = rCoolingEmission.feta_rc_ce_sens;
                    // Q_I,c,em,out = (1 - feta_rc_ce) · Q_c,em,out
                    // case cooling ceiling?
                    pSystemType = ((P6CoolingEmissionTypeFromCEN)(rCoolingEmission.enumCoolingEmissionType) == P6CoolingEmissionTypeFromCEN.CoolingCeiling)
                                ? (Int16)P7CoolingDistributionSystemTypeBasic.HeatCoolSVorlauf  // sens. cooling
                                : (Int16)P7CoolingDistributionSystemTypeBasic.HeatCoolWWVorlauf; // latent cooling
                    rCoolingEmission.ff_c_ce_w = theAdditionalInterfaces.theP7MethodParameters.Get_f_c_ce_aux(
                        pSystemType,
                        rCoolingEmission.enumCoolingEmissionSystem,
                        pEmission.OperatingData.ftheta_VL);
                    for (Int16 m = 0; m < 12; m++)
                    {
                        //table D.13
                        pEmission.ResultsEnergyCold.fQ_x[m] =
                            (1 - rCoolingEmission.feta_rc_ce + (1 - rCoolingEmission.feta_rc_ce_sens))
                            * pEmission.OperatingData.Monthly[m].fQ_c_b
                            * pEmission.OperatingData.ff_c_part
                            * pEmission.OperatingData.ff_c_limit;

                        //cooling emission does not have the waste heat recoveries
                        pEmission.ResultsEnergyCold.fQ_I_x[m] = 0.0f;
                    }
                    // AddUp must follow the monthly loop so the totals include the overwritten
                    // values.
                    pEmission.ResultsEnergyCold.AddUp();
                    break;

                default: // Cold NOT for RV and PR
                    break;
            }
        }

        /// <summary>
        /// calculates the cooling distribution
        /// </summary>
        /// <param name="pDistribution">the distribution to calculate</param>
        /// <param name="pOP">the operating data for the distribution</param>
        protected internal override void CalculateDistribution(P7Distribution pDistribution, P7OperatingData pOP)
        {
            base.CalculateDistribution(pDistribution, pOP);

            P6CoolingDistribution rCoolingDistribution;
            switch (pDistribution.enCircuitType)
            {
                case CircuitType.CoolingRoomSVorlauf:  //for the classroom ventilation
                    rCoolingDistribution = (P6CoolingDistribution)pDistribution;
                    // A negative design efficiency means none was entered, so the table value for
                    // the system type and flow temperature is used instead.
                    if (rCoolingDistribution.feta_rc_d_design < -0.0001f)
                    {
                        rCoolingDistribution.feta_rc_d = theAdditionalInterfaces.theP6MethodParameters.Get_eta_rc_d(
                        pOP.Configuration.enumSystemType,
                        pOP.ftheta_VL);
                    }
                    else
                    {
                        rCoolingDistribution.feta_rc_d = rCoolingDistribution.feta_rc_d_design;
                    }
                    for (Int16 m = 0; m < 12; m++)
                    {
                        //same with the heating
                        pDistribution.ResultsEnergyCold.fQ_x[m] = (1 - rCoolingDistribution.feta_rc_d)
                            * pOP.Monthly[m].fQ_c_b                
                            * pOP.ff_c_part
                            * pOP.ff_c_limit;

                        //cooling distribution does not have the waste heat recoveries
                        pDistribution.ResultsEnergyCold.fQ_I_x[m] = 0.0f;

                        //auxiliary energy for fan and pump
                        pDistribution.ResultsEnergyCold.fQ_x_aux[m] = 0.001f              //from l/s in m3/s
                            * (rCoolingDistribution.fP_fan + rCoolingDistribution.fP_pu)  //simplified according to A3.2.4.3
                            * pOP.Monthly[m].ft_rc_limit;                                    //total cooling hours within limitation                                                                    
                    }
                    // AddUp must follow the monthly loop so the totals include the overwritten
                    // values.
                    pDistribution.ResultsEnergyCold.AddUp();


                    break;

                default: //Cold NOT for RV and PR
                    break;
            }
        }

        /// <summary>
        /// Calculation of Faux for transfer units, for Cooling at Chillers with cooling collector
        /// </summary>
        public Single SelectEfficiencyFactor(Boolean pUseFixedValue, Single pValue)
        {
            // A fixed-value request always returns 0.9 and ignores pValue.
            if (pUseFixedValue == true)
                return 0.9f;
            else
                return pValue;
        }

        /// <summary>
        /// Calculation of fan and cold energy for classroom ventilation with cold water
        /// </summary>
        /// <param name="pEmission"></param>
        /// <param name="pOP"></param>
        /// <param name="pBuilding"></param>
        protected internal override void CalculateEmissionFanColdWaterRV(P7EmissionComponent pEmission, P7OperatingData pOP, DIN18599Building pBuilding)
        {            
            P6CoolingEmission rCoolingEmission = (P6CoolingEmission)pEmission.Emission;
            // This uses the losses in fQ_x, so CalculateEmission must already have filled them and
            // the ff_c_ce_w factor.
            for (Int16 m = 0; m < 12; m++)
            {
                // Q_x,c_ce_aux,m = (Q_c,em,out + Q_x,c_em,m) · fc_c_em,w · t_rc_limit
                pEmission.ResultsEnergyCold.fQ_x_aux[m] =
                    (pEmission.OperatingData.Monthly[m].fQ_c_b
                    + pEmission.ResultsEnergyCold.fQ_x[m])
                    * rCoolingEmission.ff_c_ce_w
                    * pEmission.OperatingData.Monthly[m].ft_rc_limit
                    / 1000;

                // Waste heat recoveries must be substracted from the demand
                pEmission.ResultsEnergyCold.fQ_I_x[m] = pEmission.ResultsEnergyCold.fQ_x_aux[m];
            }
        }
        #endregion
    }
}
