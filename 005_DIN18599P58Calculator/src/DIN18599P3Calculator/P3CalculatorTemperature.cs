/*
 * Works out the temperature of the mechanically supplied air for a zone, both for the peak heating
 * and cooling design cases and month by month, and writes it into the zone's P3 results and into
 * the P2 heating and cooling net-energy records. Non-residential zones take one of three paths: a
 * blend of outdoor and indoor temperature using a fixed heat recovery rate, a fixed 18 degrees, or
 * values taken from the linked air-conditioning unit and its lookup tables. Residential zones
 * derive a heat exchanger efficiency for each linked ventilation unit, and each domain's unit
 * overwrites the zone's values in turn. Calculate_SupplyAirTemperatureInUnit_Monthly fills
 * theta_V_mech, which the detailed class of
 * Calculate_SupplyAirTemperature_MaxPowerAndGetParameters reads, so it has to run first.
 */
using BeldeRen;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P2HeatingCooling;
using DIN18599DataModel.P3AirConditioning;
using DIN18599DataModel.P7Cooling;
using AirConditioning = DIN18599DataModel.DIN18599Enumerations.P2Enums.AirConditioning;
using HeatRecovery = DIN18599DataModel.DIN18599Enumerations.P3Enums.HeatRecovery;


namespace DIN18599P3Calculator
{
    /// <summary>
    /// Stateless apart from the injected interfaces; every method reads from and writes into the
    /// building and zone objects it is given, so results depend on the order in which callers
    /// invoke them.
    /// </summary>
    internal class P3CalculatorTemperature
    {
        #region Public methods
        
        /// <summary>
        /// Gives access to the P3 table lookups (Table 3 and Table 4 supply temperatures) and to
        /// the P6 residential defaults and reduction factors used below.
        /// </summary>
        internal AdditionalInterfaces theAdditionalInterfaces;

        /// <summary>
        /// Keeps the given interfaces for the lookups made by the calculation methods.
        /// </summary>
        internal P3CalculatorTemperature(AdditionalInterfaces pAdditionalInterfaces)
        {
            this.theAdditionalInterfaces = pAdditionalInterfaces;
        }
        #endregion

        #region Public instance methods
        /// <summary>
        /// This function calculates the supply air temperature for the max power for zones without air conditioning, in the case of a central heat recovery using the method from P2. Not for EnEV calcualtion.
        /// 
        /// </summary>
        protected internal virtual void Calculate_SupplyAirTemperature_MaxPowerAndGetParameters(DIN18599Building pBuilding, P0Zone pZone)
        {
            // Short alias for the zone's result parameters, used for the IsHeated and IsCooled
            // checks.
            P0ZoneResultsParameter lP0ResultsParameter = pZone.ResultsParameterZone;
            // Because && binds tighter than ||, the simplified blend is used when the zone is
            // ClassSimplified with the P2 flag set, or whenever no unit is linked, whatever the
            // class.
            if ((pZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning == AirConditioning.ClassSimplified
                && pZone.ZoneVentilation.bCalculateSupplyAirTemperturesWithSimplifiedApporachFromP2) || (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit == null))
            {
                //Simplified approach
                pZone.ResultsParameterZone.fHeatRecoveryRate = pZone.ZoneVentilation.fHeatRecoveryRateForSimplifiedApporachFromP2;
                if (lP0ResultsParameter.IsHeated)
                {
                    // The chained assignment stores the same value in the P3 results and the P2
                    // peak heating record. Example: theta_e -12, rate 0.6, setpoint 20 gives -12 +
                    // 0.6 * (20 - (-12)) = 7.2.
                    pZone.P3Results.ftheta_V_mech_MaxHeatingPower = pZone.P2Results.Qdot_h_max.ftheta_V_mech_MaxHeatingPower = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Heating.ftheta_e + pZone.ResultsParameterZone.fHeatRecoveryRate * (pZone.ResultsParameterZone.ftheta_i_h_setpoint - pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Heating.ftheta_e);
                }
                // Heating and cooling are checked independently, so a zone that is both heated and
                // cooled gets all three peak values.
                if (lP0ResultsParameter.IsCooled)
                {
                    // Same blend as for heating but starting from the July cooling design outdoor
                    // temperature, with the zone's heating setpoint as the indoor side.
                    pZone.P3Results.ftheta_V_mech_MaxCoolingPowerJuly = pZone.P2Results.Qdot_c_max.Qdot_c_max_july.ftheta_V_mech_MaxCoolingPower = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_July.ftheta_e + pZone.ResultsParameterZone.fHeatRecoveryRate * (pZone.ResultsParameterZone.ftheta_i_h_setpoint - pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_July.ftheta_e);
                    // September uses its own cooling design outdoor temperature; the rate and
                    // indoor side are the same as for July.
                    pZone.P3Results.ftheta_V_mech_MaxCoolingPowerSeptember = pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.ftheta_V_mech_MaxCoolingPower = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_September.ftheta_e + pZone.ResultsParameterZone.fHeatRecoveryRate * (pZone.ResultsParameterZone.ftheta_i_h_setpoint - pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_September.ftheta_e);
                }
            }
            else
            {
                // Shared loop counter for both month loops in this branch.
                short i;
                P2NetEnergyPerMonth lP2NetEnergyPerMonth;
                // In this branch no unit is linked; the zone gets a fixed 18 degrees for the peaks
                // and for all twelve months.
                if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit == null
                   && pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit == null)
                {
                    if (lP0ResultsParameter.IsHeated)
                    {
                        pZone.P3Results.ftheta_V_mech_MaxHeatingPower = pZone.P2Results.Qdot_h_max.ftheta_V_mech_MaxHeatingPower = 18;
                    }
                    if (lP0ResultsParameter.IsCooled)
                    {
                        pZone.P3Results.ftheta_V_mech_MaxCoolingPowerJuly = pZone.P2Results.Qdot_c_max.Qdot_c_max_july.ftheta_V_mech_MaxCoolingPower = 18;
                        pZone.P3Results.ftheta_V_mech_MaxCoolingPowerSeptember = pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.ftheta_V_mech_MaxCoolingPower = 18;
                    }
                    // Months are indexed 0 to 11, matching the P2 monthly arrays Q_h_b_a and
                    // Q_c_b_a.
                    for (i = 0; i < 12; i++)
                    {
                        if (lP0ResultsParameter.IsHeated)
                        {
                            // Each monthly record has a Q_b_nutz part and, only when the zone has
                            // non-operating times, a Q_b_we part; both get the same supply
                            // temperature.
                            lP2NetEnergyPerMonth = pZone.P2Results.Q_h_b_a[i];
                            lP2NetEnergyPerMonth.Q_b_nutz.H_V.ftheta_V_mech = 18;
                            // Without non-operating times the Q_b_we part is left as it was.
                            if (pZone.bHasNonOperatingTimes)
                            {
                                lP2NetEnergyPerMonth.Q_b_we.H_V.ftheta_V_mech = 18;
                            }
                        }
                        if (lP0ResultsParameter.IsCooled)
                        {
                            // The cooling records are filled the same way as the heating records
                            // for the same month.
                            lP2NetEnergyPerMonth = pZone.P2Results.Q_c_b_a[i];
                            lP2NetEnergyPerMonth.Q_b_nutz.H_V.ftheta_V_mech = 18;
                            if (pZone.bHasNonOperatingTimes)
                            {
                                lP2NetEnergyPerMonth.Q_b_we.H_V.ftheta_V_mech = 18;
                            }
                        }
                    }
                }
                else
                {
                    // From here on the supply temperature comes from the unit the zone is linked
                    // to.
                    P7ACSystemUnit lLinkedUnit = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit;
                    float[] lfTemperaturesArray = null;
                    // Reset first so the rate left by an earlier simplified run does not carry
                    // over to a unit without heat recovery.
                    pZone.ResultsParameterZone.fHeatRecoveryRate = 0;
                    //Take the P3Results of the unit to calculate an average supply air temperature for the zone
                    if (lLinkedUnit.P3ResultsForUnit.bWithHeatRecovery)
                    { pZone.ResultsParameterZone.fHeatRecoveryRate = lLinkedUnit.P3ResultsForUnit.feta_WRG; }
                    // Alias for the zone's P3 results, from which the detailed class below reads
                    // its monthly values.
                    P3ResultsZone lP3Results = pZone.P3Results;
                    // Defaults to the zone's own operating-time volume flow and day profiles.
                    float lfVolumeFlow = pZone.ResultsParameterZone.ft_v_op_d;
                    P0MonthlyValue ld_nutzProfile = pZone.ResultsParameterZone.d_nutz;
                    P0MonthlyValue ld_weProfile = pZone.ResultsParameterZone.d_we;
                    // A unit with constant volume flow replaces the zone's volume flow and day
                    // profiles with the unit's, so the table lookups use the unit's flow.
                    if (lLinkedUnit.bHasConstantVolumeFlow)
                    {
                        lfVolumeFlow = lLinkedUnit.P3ResultsForUnit.ft_v_op_d;
                        ld_nutzProfile = lLinkedUnit.P3ResultsForUnit.d_nutz;
                        ld_weProfile = lLinkedUnit.P3ResultsForUnit.d_we;
                    }
                    // The class comes from the zone's ventilation settings; the unit-based monthly
                    // method instead switches on the unit's own class.
                    switch (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning)
                    {
                        // With a linked unit, ClassSimplified still uses the blend for the peaks
                        // but takes the monthly values from Table 4.
                        case AirConditioning.ClassSimplified:
                            // Heating peak uses the same blend as the unlinked simplified branch,
                            // but with the rate from the unit (or 0).
                            if (lP0ResultsParameter.IsHeated)
                            {
                                pZone.P3Results.ftheta_V_mech_MaxHeatingPower = pZone.P2Results.Qdot_h_max.ftheta_V_mech_MaxHeatingPower = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Heating.ftheta_e + pZone.ResultsParameterZone.fHeatRecoveryRate * (pZone.ResultsParameterZone.ftheta_i_h_setpoint - pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Heating.ftheta_e);
                            }
                            if (pZone.ResultsParameterZone.IsCooled)
                            {
                                pZone.P3Results.ftheta_V_mech_MaxCoolingPowerJuly = pZone.P2Results.Qdot_c_max.Qdot_c_max_july.ftheta_V_mech_MaxCoolingPower = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_July.ftheta_e + pZone.ResultsParameterZone.fHeatRecoveryRate * (pZone.ResultsParameterZone.ftheta_i_h_setpoint - pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_July.ftheta_e);
                                pZone.P3Results.ftheta_V_mech_MaxCoolingPowerSeptember = pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.ftheta_V_mech_MaxCoolingPower = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_September.ftheta_e + pZone.ResultsParameterZone.fHeatRecoveryRate * (pZone.ResultsParameterZone.ftheta_i_h_setpoint - pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_September.ftheta_e);
                            }
                            // Table 4 is looked up with the heat recovery rate and volume flow and
                            // returns one supply temperature per month, written into the P2
                            // records by the loop below.
                            lfTemperaturesArray = theAdditionalInterfaces.theP3MethodParameters.GetTheta_V_mechFromTable4(pZone.ResultsParameterZone.fHeatRecoveryRate, lfVolumeFlow);
                            break;
                        // ClassExtended sets only the heating peak; the cooling peak values are
                        // not written here.
                        case AirConditioning.ClassExtended:
                            // A fresh array is needed because each month comes from its own Table
                            // 3 lookup.
                            lfTemperaturesArray = new float[12];
                            for (i = 0; i < 12; i++)
                            {
                                // The linked unit's supply setpoint passed through Table 3, as
                                // Calculate_SupplyAirTemperatureInUnit_Monthly does for the
                                // zone's theta_V_mech.
                                lfTemperaturesArray[i] = theAdditionalInterfaces.theP3MethodParameters.GetTheta_V_mechFromTable3(lLinkedUnit.theta_ZUL_setpoint[i], lfVolumeFlow, i);
                            }
                            // Index 11 (December) serves as the heating design month, so its value
                            // becomes the peak heating supply temperature.
                            pZone.P3Results.ftheta_V_mech_MaxHeatingPower = pZone.P2Results.Qdot_h_max.ftheta_V_mech_MaxHeatingPower = lfTemperaturesArray[11];
                            break;
                        // ClassDetailed reads theta_V_mech already filled by
                        // Calculate_SupplyAirTemperatureInUnit_Monthly from the unit's setpoints;
                        // no table is consulted.
                        case AirConditioning.ClassDetailed:
                            // The array is the same one held in the P3 results, so the monthly
                            // loop below copies those values into the P2 records.
                            lfTemperaturesArray = lP3Results.theta_V_mech.fValues;
                            pZone.P3Results.ftheta_V_mech_MaxHeatingPower = pZone.P2Results.Qdot_h_max.ftheta_V_mech_MaxHeatingPower = lfTemperaturesArray[11];
                            // Index 6 is July and index 8 is September, matching the two cooling
                            // design months.
                            pZone.P3Results.ftheta_V_mech_MaxCoolingPowerJuly = pZone.P2Results.Qdot_c_max.Qdot_c_max_july.ftheta_V_mech_MaxCoolingPower = lfTemperaturesArray[6];
                            pZone.P3Results.ftheta_V_mech_MaxCoolingPowerSeptember = pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.ftheta_V_mech_MaxCoolingPower = lfTemperaturesArray[8];
                            break;
                    }

                    // A class matching none of the three cases leaves the array null, so the peak
                    // and monthly values are left unwritten.
                    if (lfTemperaturesArray == null) { return; }
                    // Copies the twelve monthly supply temperatures into the heating and cooling
                    // records, including Q_b_we only for zones with non-operating times.
                    for (i = 0; i < 12; i++)
                    {
                        if (lP0ResultsParameter.IsHeated)
                        {
                            lP2NetEnergyPerMonth = pZone.P2Results.Q_h_b_a[i];
                            lP2NetEnergyPerMonth.Q_b_nutz.H_V.ftheta_V_mech = lfTemperaturesArray[i];
                            if (pZone.bHasNonOperatingTimes)
                            {
                                lP2NetEnergyPerMonth.Q_b_we.H_V.ftheta_V_mech = lfTemperaturesArray[i];
                            }
                        }
                        if (lP0ResultsParameter.IsCooled)
                        {
                            lP2NetEnergyPerMonth = pZone.P2Results.Q_c_b_a[i];
                            lP2NetEnergyPerMonth.Q_b_nutz.H_V.ftheta_V_mech = lfTemperaturesArray[i];
                            if (pZone.bHasNonOperatingTimes)
                            {
                                lP2NetEnergyPerMonth.Q_b_we.H_V.ftheta_V_mech = lfTemperaturesArray[i];
                            }
                        }
                    }
                }
            }
        }




        /// <summary>
        /// Calculates the monthly supply air temperatures for the simplified heat recovery approach from P2
        /// or for zones without a linked unit.
        /// </summary>
        protected internal virtual void Calculate_SupplyAirTemperature_MonthlyJustForSimplfiedHeatRecovery(DIN18599Building pBuilding, P0Zone pZone)
        {
            // Alias used only for the IsHeated and IsCooled checks.
            P0ZoneResultsParameter lP0ResultsParameter = pZone.ResultsParameterZone;

            short i;
            // Holds each month's outdoor temperature while that month's records are written.
            float lftheta_ex = 0;
            // Same selection as in Calculate_SupplyAirTemperature_MaxPowerAndGetParameters; zones
            // with a linked unit that are not in the simplified P2 mode fall through and nothing
            // is written.
            if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning == AirConditioning.ClassSimplified
                && pZone.ZoneVentilation.bCalculateSupplyAirTemperturesWithSimplifiedApporachFromP2 || (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit == null))
            {
                //Mechanical ventilation without heat recovery - or simplified approach
                //Simplified approach
                pZone.ResultsParameterZone.fHeatRecoveryRate = pZone.ZoneVentilation.fHeatRecoveryRateForSimplifiedApporachFromP2;
                // Points to the month's heating or cooling record in turn; its Q_b_nutz and Q_b_we
                // parts are updated.
                P2NetEnergyPerMonth lP2NetEnergyPerMonth;
                // Heating and cooling loops are separate, and each runs only when the zone has
                // that service.
                if (lP0ResultsParameter.IsHeated)
                {
                    // Uses each month's own outdoor temperature and each record's own indoor
                    // temperature instead of the design values used for the peaks.
                    for (i = 0; i < 12; i++)
                    {
                        lP2NetEnergyPerMonth = pZone.P2Results.Q_h_b_a[i];
                        // Months are read by index 0 to 11 from the climate zone's outdoor
                        // temperature series.
                        lftheta_ex = pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i];
                        // Blend of outdoor and indoor temperature. Example: outdoor 2, rate 0.5,
                        // ftheta_i 20 gives 2 + 0.5 * 18 = 11.
                        lP2NetEnergyPerMonth.Q_b_nutz.H_V.ftheta_V_mech = (lftheta_ex + pZone.ResultsParameterZone.fHeatRecoveryRate
                            * (lP2NetEnergyPerMonth.Q_b_nutz.ftheta_i - lftheta_ex));
                        if (pZone.bHasNonOperatingTimes)
                        {
                            // The non-operating part uses its own ftheta_i, so it can differ from
                            // the Q_b_nutz value for the same month.
                            lP2NetEnergyPerMonth.Q_b_we.H_V.ftheta_V_mech = (lftheta_ex + pZone.ResultsParameterZone.fHeatRecoveryRate
                            * (lP2NetEnergyPerMonth.Q_b_we.ftheta_i - lftheta_ex));
                        }
                    }
                }
                if (lP0ResultsParameter.IsCooled)
                {
                    for (i = 0; i < 12; i++)
                    {
                        lP2NetEnergyPerMonth = pZone.P2Results.Q_c_b_a[i];
                        lftheta_ex = pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i];
                        // Cooling records use the same blend with their own indoor temperatures.
                        lP2NetEnergyPerMonth.Q_b_nutz.H_V.ftheta_V_mech = (lftheta_ex + pZone.ResultsParameterZone.fHeatRecoveryRate
                            * (lP2NetEnergyPerMonth.Q_b_nutz.ftheta_i - lftheta_ex));
                        if (pZone.bHasNonOperatingTimes)
                        {
                            lP2NetEnergyPerMonth.Q_b_we.H_V.ftheta_V_mech = (lftheta_ex + pZone.ResultsParameterZone.fHeatRecoveryRate
                            * (lP2NetEnergyPerMonth.Q_b_we.ftheta_i - lftheta_ex));
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Fills the zone's monthly theta_V_mech from its linked unit, choosing by the unit's
        /// air-conditioning class; zones that are not ventilated or have no linked unit are left
        /// unchanged.
        /// </summary>
        protected internal virtual void Calculate_SupplyAirTemperatureInUnit_Monthly(DIN18599Building pBuilding, P0Zone pZone)
        {
            if (!pZone.ResultsParameterZone.IsVentilated) { return; }

            // Taken from the zone's mechanical ventilation results; without it there is nothing to
            // derive.
            P7ACSystemUnit lLinkedUnit = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit;
            if (lLinkedUnit == null) { return; }
            short i;
            float lftheta_ex = 0;
            // Stays 0 when the unit has no heat recovery type, so Table 4 is looked up as if
            // without recovery.
            float lfHeatRecoveryRate = 0;
            if (lLinkedUnit.enTypeHeatRecovery != HeatRecovery.None)
            {
                lfHeatRecoveryRate = lLinkedUnit.fHeatRecoveryRate;
            }
            //Avoid that negative values comes in
            if (lfHeatRecoveryRate > 1) { lfHeatRecoveryRate = 1; }
            if (lfHeatRecoveryRate < 0) { lfHeatRecoveryRate = 0; }



            P3ResultsZone lP3Results = pZone.P3Results;
            // Zone's operating-time volume flow and profiles, replaced by the unit's when the unit
            // runs with constant volume flow.
            float lfVolumeFlow = pZone.ResultsParameterZone.ft_v_op_d;
            P0MonthlyValue ld_nutzProfile = pZone.ResultsParameterZone.d_nutz;
            P0MonthlyValue ld_weProfile = pZone.ResultsParameterZone.d_we;
            if (lLinkedUnit.bHasConstantVolumeFlow)
            {
                lfVolumeFlow = lLinkedUnit.P3ResultsForUnit.ft_v_op_d;
                ld_nutzProfile = lLinkedUnit.P3ResultsForUnit.d_nutz;
                ld_weProfile = lLinkedUnit.P3ResultsForUnit.d_we;
            }
            // Switches on the unit's class, not on the zone's ventilation class used in the
            // peak-power method.
            if (lLinkedUnit.P3ResultsForUnit.enAirConditioning == AirConditioning.ClassSimplified)
            {
                // Table 4 returns all twelve months at once, which are imported into theta_V_mech;
                // the peak values are not set in this branch.
                lP3Results.theta_V_mech.ImportFloatArray(theAdditionalInterfaces.theP3MethodParameters.GetTheta_V_mechFromTable4(lfHeatRecoveryRate, lfVolumeFlow));
            }
            else if (lLinkedUnit.P3ResultsForUnit.enAirConditioning == AirConditioning.ClassExtended && lP3Results != null)
            {
                for (i = 0; i < 12; i++)
                {
                    // Each month's unit supply setpoint is turned into a zone supply temperature
                    // via Table 3, with the month index passed along.
                    float lf_theta_V_mech = theAdditionalInterfaces.theP3MethodParameters.GetTheta_V_mechFromTable3(lLinkedUnit.theta_ZUL_setpoint[i], lfVolumeFlow, i);
                    lP3Results.theta_V_mech[i] = lf_theta_V_mech;
                }
                // December (index 11) becomes the peak heating supply temperature.
                lP3Results.ftheta_V_mech_MaxHeatingPower = lP3Results.theta_V_mech[11];
            }

            else if (lLinkedUnit.P3ResultsForUnit.enAirConditioning == AirConditioning.ClassDetailed && lP3Results != null)
            {
                // The detailed class uses the unit's setpoints directly, with no table correction.
                for (i = 0; i < 12; i++)
                {
                    lP3Results.theta_V_mech[i] = lLinkedUnit.theta_ZUL_setpoint[i];
                }
                lP3Results.ftheta_V_mech_MaxHeatingPower = lP3Results.theta_V_mech[11];
                // July (index 6) and September (index 8) become the two peak cooling supply
                // temperatures, as in the detailed case of the peak-power method.
                lP3Results.ftheta_V_mech_MaxCoolingPowerJuly = lP3Results.theta_V_mech[6];
                lP3Results.ftheta_V_mech_MaxCoolingPowerSeptember = lP3Results.theta_V_mech[8];
            }
        }




        /// <summary>
        /// Sets the peak heating and cooling supply temperatures of a residential zone in the P2
        /// results, from each domain's linked ventilation unit and the building's design outdoor
        /// temperatures. pForEnEV selects the default extract air temperature instead of the unit's
        /// design value.
        /// </summary>
        protected internal virtual void Calculate_SupplyAirTemperatureResidential_MaxPower(DIN18599Building pBuilding, P0Zone pZone, bool pForEnEV)
        {
            float lftheta_ex = -1;
            P0MonthlyValue pMonthlyValue = new P0MonthlyValue();
            float lfValue = 0;
            P0ZoneVentilation lVentilation = pZone.ZoneVentilation;
            bool lbIsHeatExchanger = false;

            // Each domain with a linked unit overwrites the zone's peak values, so when several
            // domains qualify the last one in the list decides.
            foreach (DIN18599DataModel.P6ResidentialVentilation.P6RVDomain lDomain in pZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones)
            {
                if ((lDomain.ResultsParameterRVDomain != null)
                && (lDomain.ResultsParameterRVDomain.LinkedRVUnit != null))
                {
                    // Exhaust-air base systems and decentralized systems are treated as having no
                    // heat exchanger even if the unit says it has one.
                    lbIsHeatExchanger = lDomain.ResultsParameterRVDomain.LinkedRVUnit.bRVHeatExchanger;
                    if (lDomain.enRVSystem == DIN18599DataModel.DIN18599Enumerations.P6Enums.RVSystem.ExhaustAir_Base)
                    {
                        lbIsHeatExchanger = false;
                    }
                    if (lDomain.enRVSystem == DIN18599DataModel.DIN18599Enumerations.P6Enums.RVSystem.DecentralizedVentilation_d)
                    {
                        lbIsHeatExchanger = false;
                    }
                    if (lbIsHeatExchanger)
                    {
                        //Calculate return heat efficiency first
                        lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WRG = Standard_eta_WRG(lDomain.ResultsParameterRVDomain.LinkedRVUnit.beta_WRG_Standard, lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WRG,
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.bImprovedStandardBoundary, lDomain.ResultsParameterRVDomain.LinkedRVUnit.bSystemAgeUpTo1999,
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.enumDefrostingOperation);
                        // For standard values the three reduction factors are zeroed and the
                        // efficiency is used as it is.
                        if (lDomain.ResultsParameterRVDomain.LinkedRVUnit.beta_WRG_Standard)
                        {
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Frost = 0;
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Waerme = 0;
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Dicht = 0;
                            lfValue = lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WRG;
                        }
                        else
                        {
                            // Otherwise the frost, heat loss and air-tightness reduction factors
                            // come from the P6 lookups and are stored on the unit.
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Frost = theAdditionalInterfaces.theP6MethodParameters.Get_f_v_WUET_Frost(lDomain.ResultsParameterRVDomain.LinkedRVUnit.enumDefrostingOperation, lDomain.ResultsParameterRVDomain.LinkedRVUnit.enumSwitchOffSupplyFan);
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Waerme = theAdditionalInterfaces.theP6MethodParameters.Get_f_v_WUET_Waerme(lDomain.ResultsParameterRVDomain.LinkedRVUnit.enumHeatLossVentilationUnit);
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Dicht = theAdditionalInterfaces.theP6MethodParameters.Get_f_v_WUET_Dicht(lDomain.ResultsParameterRVDomain.LinkedRVUnit.enumAirTightnessVentilationUnit);
                            // Effective efficiency is the efficiency times one minus the three
                            // reductions. Example: 0.8 with factors 0.1, 0.05 and 0 gives 0.8 *
                            // 0.85 = 0.68.
                            lfValue = lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WRG * (1 - lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Frost - lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Waerme - lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Dicht);
                        }
                        // Stores the effective efficiency as the unit's monthly series, from which
                        // the peak calculations read months 11, 6 and 8.
                        lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WUET_mth.SetConstantValues(lfValue);
                        // The extract air temperature chosen here is not used further in this
                        // method; the peaks blend toward the zone's heating setpoint.
                        if (pForEnEV)
                        {
                            lftheta_ex = theAdditionalInterfaces.theP6MethodParameters.Defaults.ftheta_ex;
                        }
                        else
                        {
                            // A design value at or below 0.0001 counts as not set and falls back
                            // to the P6 default.
                            if (lDomain.ResultsParameterRVDomain.LinkedRVUnit.ftheta_ex_design > 0.0001F)
                            { lftheta_ex = lDomain.ResultsParameterRVDomain.LinkedRVUnit.ftheta_ex_design; }
                            else
                            { lftheta_ex = theAdditionalInterfaces.theP6MethodParameters.Defaults.ftheta_ex; }
                        }
                        if (pZone.ResultsParameterZone.IsHeated)
                        {
                            // Blend of the heating design outdoor temperature and the zone's
                            // heating setpoint, weighted by December's efficiency. Example: -12,
                            // 0.68, 20 gives -12 + 0.68 * 32 = 9.76.
                            pZone.P2Results.Qdot_h_max.ftheta_V_mech_MaxHeatingPower = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Heating.ftheta_e + lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WUET_mth[11] * (pZone.ResultsParameterZone.ftheta_i_h_setpoint - pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Heating.ftheta_e);

                        }
                        if (pZone.ResultsParameterZone.IsCooled)
                        {
                            // July and September peaks use their own design outdoor temperatures
                            // and the efficiencies at indices 6 and 8.
                            pZone.P2Results.Qdot_c_max.Qdot_c_max_july.ftheta_V_mech_MaxCoolingPower = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_July.ftheta_e + lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WUET_mth[6] * (pZone.ResultsParameterZone.ftheta_i_h_setpoint - pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_July.ftheta_e);
                            pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.ftheta_V_mech_MaxCoolingPower = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_September.ftheta_e + lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WUET_mth[8] * (pZone.ResultsParameterZone.ftheta_i_h_setpoint - pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_September.ftheta_e);
                        }

                    }
                    else
                    {
                        // Without a heat exchanger the supply air enters at the design outdoor
                        // temperature.
                        if (pZone.ResultsParameterZone.IsHeated)
                        {
                            pZone.P2Results.Qdot_h_max.ftheta_V_mech_MaxHeatingPower = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Heating.ftheta_e;
                        }
                        // Here the cooling peaks are written whenever a cooling peak record
                        // exists, whether or not the zone is cooled.
                        if (pZone.P2Results.Qdot_c_max != null)
                        {
                            pZone.P2Results.Qdot_c_max.Qdot_c_max_july.ftheta_V_mech_MaxCoolingPower = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_July.ftheta_e;
                            pZone.P2Results.Qdot_c_max.Qdot_c_max_sept.ftheta_V_mech_MaxCoolingPower = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_September.ftheta_e;
                        }


                    }
                }
            }
        }

        /// <summary>
        /// Fills the monthly supply temperatures of a residential zone's P2 heating and cooling
        /// records from each domain's linked ventilation unit. Like the peak method, it recomputes
        /// the unit efficiency and reduction factors, and the last qualifying domain's values
        /// remain.
        /// </summary>
        protected internal virtual void Calculate_SupplyAirTemperatureResidential_Monthly(DIN18599Building pBuilding, P0Zone pZone, bool pForEnEV)
        {
            P0ZoneVentilation lVentilation = pZone.ZoneVentilation;
            P2NetEnergyPerMonth lNetEnergyForMonth;
            float lfValue = 0;
            float lftheta_ex = -1;
            // Scratch series holding each month's blended supply temperature before it is copied
            // into the records.
            P0MonthlyValue pMonthlyValue = new P0MonthlyValue();
            float lfHeatRecoveryRate = 0;
            bool lbIsHeatExchanger = false;

            foreach (DIN18599DataModel.P6ResidentialVentilation.P6RVDomain lDomain in pZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones)
            {
                if ((lDomain.ResultsParameterRVDomain != null)
                && (lDomain.ResultsParameterRVDomain.LinkedRVUnit != null))
                {
                    // Same heat exchanger decision as in the peak method: exhaust-air base and
                    // decentralized systems count as without exchanger.
                    lbIsHeatExchanger = lDomain.ResultsParameterRVDomain.LinkedRVUnit.bRVHeatExchanger;
                    if (lDomain.enRVSystem == DIN18599DataModel.DIN18599Enumerations.P6Enums.RVSystem.ExhaustAir_Base)
                    {
                        lbIsHeatExchanger = false;
                    }
                    if (lDomain.enRVSystem == DIN18599DataModel.DIN18599Enumerations.P6Enums.RVSystem.DecentralizedVentilation_d)
                    {
                        lbIsHeatExchanger = false;
                    }
                    if (lbIsHeatExchanger)
                    {
                        //Calculate return heat efficiency first
                        lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WRG = Standard_eta_WRG(lDomain.ResultsParameterRVDomain.LinkedRVUnit.beta_WRG_Standard, lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WRG,
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.bImprovedStandardBoundary, lDomain.ResultsParameterRVDomain.LinkedRVUnit.bSystemAgeUpTo1999,
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.enumDefrostingOperation);
                        if (lDomain.ResultsParameterRVDomain.LinkedRVUnit.beta_WRG_Standard)
                        {
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Frost = 0;
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Waerme = 0;
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Dicht = 0;
                            lfValue = lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WRG;
                        }
                        else
                        {
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Frost = theAdditionalInterfaces.theP6MethodParameters.Get_f_v_WUET_Frost(lDomain.ResultsParameterRVDomain.LinkedRVUnit.enumDefrostingOperation, lDomain.ResultsParameterRVDomain.LinkedRVUnit.enumSwitchOffSupplyFan);
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Waerme = theAdditionalInterfaces.theP6MethodParameters.Get_f_v_WUET_Waerme(lDomain.ResultsParameterRVDomain.LinkedRVUnit.enumHeatLossVentilationUnit);
                            lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Dicht = theAdditionalInterfaces.theP6MethodParameters.Get_f_v_WUET_Dicht(lDomain.ResultsParameterRVDomain.LinkedRVUnit.enumAirTightnessVentilationUnit);
                            // Same reduction formula as the peak method: efficiency times one
                            // minus the frost, heat loss and air-tightness factors.
                            lfValue = lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WRG * (1 - lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Frost - lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Waerme - lDomain.ResultsParameterRVDomain.LinkedRVUnit.ff_v_WUET_Dicht);
                        }
                        lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WUET_mth.SetConstantValues(lfValue);
                        // pForEnEV forces the P6 default extract air temperature; otherwise the
                        // unit's design value is used when it is above 0.0001.
                        if (pForEnEV)
                        {
                            lftheta_ex = theAdditionalInterfaces.theP6MethodParameters.Defaults.ftheta_ex;
                        }
                        else
                        {
                            if (lDomain.ResultsParameterRVDomain.LinkedRVUnit.ftheta_ex_design > 0.0001F)
                            { lftheta_ex = lDomain.ResultsParameterRVDomain.LinkedRVUnit.ftheta_ex_design; }
                            else
                            { lftheta_ex = theAdditionalInterfaces.theP6MethodParameters.Defaults.ftheta_ex; }
                        }
                        if (pZone.ResultsParameterZone.IsHeated)
                        {
                            // Each month blends the outdoor temperature toward the extract air
                            // temperature, not toward the zone setpoint used for the peaks.
                            for (int k = 0; k < 12; k++)
                            {
                                // lfValue is reused for the month's outdoor temperature; the
                                // efficiency it held has already been stored in feta_WUET_mth.
                                lfValue = pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[k];

                                // Example: outdoor 0, efficiency 0.68, extract air 21 gives 0 +
                                // 0.68 * 21 = 14.28.
                                pMonthlyValue[k] = lfValue + lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WUET_mth[k] * (lftheta_ex - lfValue);
                                lNetEnergyForMonth = pZone.P2Results.Q_h_b_a[k];
                                lNetEnergyForMonth.Q_b_nutz.H_V.ftheta_V_mech = pMonthlyValue[k];
                                if (pZone.bHasNonOperatingTimes)
                                {
                                    // The Q_b_we part is written only for zones with non-operating
                                    // times.
                                    lNetEnergyForMonth.Q_b_we.H_V.ftheta_V_mech = pMonthlyValue[k];
                                }
                            }
                        }
                        if (pZone.ResultsParameterZone.IsCooled)
                        {
                            for (int k = 0; k < 12; k++)
                            {
                                lfValue = pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[k];
                                // Cooling months use the same blend toward the extract air
                                // temperature as heating months.
                                pMonthlyValue[k] = (lfValue + lDomain.ResultsParameterRVDomain.LinkedRVUnit.feta_WUET_mth[k] * (lftheta_ex - lfValue));
                                lNetEnergyForMonth = pZone.P2Results.Q_c_b_a[k];
                                lNetEnergyForMonth.Q_b_nutz.H_V.ftheta_V_mech = pMonthlyValue[k];
                                if (pZone.bHasNonOperatingTimes)
                                {
                                    lNetEnergyForMonth.Q_b_we.H_V.ftheta_V_mech = pMonthlyValue[k];
                                }
                            }
                        }
                    }
                    else
                    {
                        //Mechanical ventilation without heat recovery
                        if (pZone.ResultsParameterZone.IsHeated)
                        {
                            // Without heat recovery each month's supply temperature is simply that
                            // month's outdoor temperature.
                            for (int k = 0; k < 12; k++)
                            {
                                lfValue = pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[k];
                                lNetEnergyForMonth = pZone.P2Results.Q_h_b_a[k];
                                lNetEnergyForMonth.Q_b_nutz.H_V.ftheta_V_mech = lfValue;
                                if (pZone.bHasNonOperatingTimes)
                                {
                                    lNetEnergyForMonth.Q_b_we.H_V.ftheta_V_mech = lfValue;
                                }
                            }
                        }
                        if (pZone.ResultsParameterZone.IsCooled)
                        {
                            for (int k = 0; k < 12; k++)
                            {
                                lfValue = pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[k];
                                lNetEnergyForMonth = pZone.P2Results.Q_c_b_a[k];
                                lNetEnergyForMonth.Q_b_nutz.H_V.ftheta_V_mech = lfValue;
                                if (pZone.bHasNonOperatingTimes)
                                {
                                    lNetEnergyForMonth.Q_b_we.H_V.ftheta_V_mech = lfValue;
                                }
                            }
                        }
                    }
                }
            }

        }

        #endregion


        #region Public static methods

        /// <summary>
        /// Returns the heat recovery efficiency: the given value when pStandard is false, otherwise
        /// a standard value of 0.6, or 0.8 with the improved boundary, times 0.9 for systems up to
        /// 1999 and times 1.1 when pDefrostingOperation is 2. Example: standard, not improved, up
        /// to 1999, defrosting 2 gives 0.6 * 0.9 * 1.1 = 0.594.
        /// </summary>
        protected internal virtual float Standard_eta_WRG(bool pStandard, float pInput, bool pImprovedStandardBoundary, bool pSystemAgeUpTo1999, short pDefrostingOperation)
        {
            float lfValue = 0;
            if (pStandard)
            {
                if (!pImprovedStandardBoundary)
                {
                    lfValue = 0.6F;
                }
                else
                {
                    lfValue = 0.8F;
                }
                if (pSystemAgeUpTo1999)
                {
                    lfValue = lfValue * 0.9F;
                }
                if (pDefrostingOperation == 2)
                {
                    lfValue = lfValue * 1.1F;
                }
                return lfValue;
            }
            else
            {
                return pInput;
            }
        }

        #endregion

    }
}
