/*
 * Computes monthly heat and cold losses and auxiliary energy for the emission, distribution and
 * pump parts of cooling circuits, writing every result back into the component objects passed in.
 * Each calculation method switches on the circuit type, fills twelve-element monthly arrays from
 * the operating data's monthly values, and reads tabulated coefficients through
 * theAdditionalInterfaces.theP7MethodParameters. The Standard_* helpers pick either a default
 * value (a constant or a table lookup) or the user-entered value, depending on a flag.
 * CalculatePump chains most of them, resolving design flow, pressure drop, hydraulic power and
 * pump power before the monthly loop uses them.
 */
using System;
using DIN18599DataModel.DIN18599Enumerations;

namespace DIN18599P7Calculator
{
    /// <summary>
    /// Holds no state of its own apart from the parameter provider; all inputs and outputs live on
    /// the data-model objects given to each method, and most methods are virtual so derived
    /// calculators can replace single steps.
    /// </summary>
    internal class P7CalculatorCircuits
    {
        /// <summary>
        /// Parameter source for every table lookup in this class; it must be set before any method
        /// that reaches theP7MethodParameters is called.
        /// </summary>
        internal BeldeRen.AdditionalInterfaces theAdditionalInterfaces;

        protected internal P7CalculatorCircuits(BeldeRen.AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }

        /// <summary>
        /// Sets the monthly emission losses for one emission component; circuit types without a
        /// case here leave the result arrays untouched. pBuilding is not read in this body.
        /// </summary>
        protected internal virtual void CalculateEmission(DIN18599DataModel.P7Cooling.P7EmissionComponent pEmission, Int16 pSystemType, DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
        {
            switch (pEmission.Emission.enCircuitType)
            {
                // Water-based cooling of air handling: losses are the sum of two shortfalls, (1 -
                // eta) + (1 - eta_sens), applied to the monthly cold demand; e.g. eta 0.9 and
                // eta_sens 0.95 give 0.15 × fQ_c_ac_b.
                case P0Enums.CircuitType.radiatorYN:
                    pEmission.feta_z_ce_sens = theAdditionalInterfaces.theP7MethodParameters.Get_eta_c_ac_ce_sens(pSystemType, pEmission.OperatingData.enumHumidificationRequirement, pEmission.OperatingData.ftheta_VL);
                    pEmission.feta_z_ce = theAdditionalInterfaces.theP7MethodParameters.Get_eta_c_ac_ce(pSystemType, pEmission.OperatingData.ftheta_VL);
                    for (Int16 i = 0; i < 12; ++i)
                        pEmission.ResultsEnergyCold.fQ_x[i] = (1f - pEmission.feta_z_ce + (1f - pEmission.feta_z_ce_sens)) * pEmission.OperatingData.Monthly[i].fQ_c_ac_b;
                    break;
                // Air-based circuits: the cast needs pEmission.Emission to be a P7AirEmission,
                // otherwise an InvalidCastException is thrown. Both efficiencies are resolved
                // first so the monthly loop uses the final values, e.g. a default heat efficiency
                // of 0.9 turns 1000 of heat demand into a loss of 100.
                case P0Enums.CircuitType.ventilation:
                case P0Enums.CircuitType.airconditioning:
                case P0Enums.CircuitType.ventilationSystemHC:
                    DIN18599DataModel.P7Cooling.P7AirEmission lP7AirEmission = (DIN18599DataModel.P7Cooling.P7AirEmission)pEmission.Emission;
                    lP7AirEmission.feta_vh_ce = Standard_eta_vh_ce(lP7AirEmission.beta_vh_ce_Standard, lP7AirEmission.feta_vh_ce);
                    lP7AirEmission.feta_vc_ce = Standard_eta_vc_ce(lP7AirEmission.beta_vc_ce_Standard, lP7AirEmission.feta_vc_ce);
                    for (Int16 i = 0; i < 12; ++i)
                    {
                        // Heat and cold losses are each written only when the component carries
                        // that medium; a missing flag leaves that month's array entries as they
                        // were.
                        if (pEmission.bHasHeatAir)
                        {
                            pEmission.ResultsEnergyHeat.fQ_x[i] = (1f - lP7AirEmission.feta_vh_ce) * pEmission.OperatingData.Monthly[i].fQ_h_ac_b;
                            // The heat loss is also copied into fQ_I_x, while the cold branch
                            // below writes only fQ_x.
                            pEmission.ResultsEnergyHeat.fQ_I_x[i] = pEmission.ResultsEnergyHeat.fQ_x[i];
                        }
                        if (pEmission.bHasColdAir)
                        {
                            pEmission.ResultsEnergyCold.fQ_x[i] = (1f - lP7AirEmission.feta_vc_ce) * pEmission.OperatingData.Monthly[i].fQ_c_ac_b;
                        }
                    }
                    break;
                // Secondary cold-water system: same two-shortfall formula as the radiator case,
                // but with the plain cooling efficiency tables and the total cold demand fQ_c_b.
                case P0Enums.CircuitType.secondarySystem:
                    pEmission.feta_z_ce_sens = theAdditionalInterfaces.theP7MethodParameters.Get_eta_c_ce_sens(pSystemType, pEmission.OperatingData.ftheta_VL);
                    pEmission.feta_z_ce = theAdditionalInterfaces.theP7MethodParameters.Get_eta_c_ce(pSystemType, pEmission.OperatingData.ftheta_VL);
                    for (Int16 i = 0; i < 12; ++i)
                        pEmission.ResultsEnergyCold.fQ_x[i] = (1f - pEmission.feta_z_ce + (1f - pEmission.feta_z_ce_sens)) * pEmission.OperatingData.Monthly[i].fQ_c_b;
                    break;
            }
        }

        /// <summary>
        /// Sets the monthly distribution losses for one distribution object; each case casts
        /// pDistribution to its concrete type, so a type that does not fit its circuit type throws.
        /// Circuit types without a case leave results unchanged.
        /// </summary>
        protected internal virtual void CalculateDistribution(DIN18599DataModel.P7Cooling.P7Distribution pDistribution, DIN18599DataModel.P7Cooling.P7OperatingData pOP)
        {
            switch (pDistribution.enCircuitType)
            {
                case P0Enums.CircuitType.radiatorYN:
                    // Loss is (1 - eta_c_ac_d) times the monthly air-conditioning cold demand,
                    // with eta looked up from the cooling system, the pipe placement and the flow
                    // temperature.
                    DIN18599DataModel.P7Cooling.P7ColdWaterForACDistribution lP7ColdWaterForACDistribution = (DIN18599DataModel.P7Cooling.P7ColdWaterForACDistribution)pDistribution;
                    lP7ColdWaterForACDistribution.feta_c_ac_d = theAdditionalInterfaces.theP7MethodParameters.Get_eta_c_ac_d(pOP.Configuration.enumCoolingSystem, lP7ColdWaterForACDistribution.enumPipePlacement, pOP.ftheta_VL);
                    for (Int16 i = 0; i < 12; ++i)
                    {
                        pDistribution.ResultsEnergyCold.fQ_x[i] = (1f - lP7ColdWaterForACDistribution.feta_c_ac_d) * pOP.Monthly[i].fQ_c_ac_b;
                    }
                    break;
                // Duct losses do not depend on demand: factor × area fA_K_A × monthly operating
                // hours / 1000, e.g. heat factor 16, area 50 and 300 hours give 16 × 50 × 300 /
                // 1000 = 240.
                case P0Enums.CircuitType.ventilationSystemHC:
                    DIN18599DataModel.P7Cooling.P7AirDistribution lP7AirDistribution = (DIN18599DataModel.P7Cooling.P7AirDistribution)pDistribution;
                    lP7AirDistribution.ff_vh_d = GetInsulationFactorHeat(lP7AirDistribution);
                    lP7AirDistribution.ff_vc_d = GetInsulationFactorCold(lP7AirDistribution);
                    for (Int16 i = 0; i < 12; ++i)
                    {
                        pDistribution.ResultsEnergyHeat.fQ_x[i] = lP7AirDistribution.ff_vh_d * lP7AirDistribution.fA_K_A * pOP.Monthly[i].ft_h_ac_op / 1000f;
                        pDistribution.ResultsEnergyHeat.fQ_I_x[i] = pDistribution.ResultsEnergyHeat.fQ_x[i];

                        pDistribution.ResultsEnergyCold.fQ_x[i] = lP7AirDistribution.ff_vc_d * lP7AirDistribution.fA_K_A * pOP.Monthly[i].ft_c_ac_op / 1000f;
                    }
                    break;
                case P0Enums.CircuitType.secondarySystem:
                    DIN18599DataModel.P7Cooling.P7ColdWaterDistribution lP7ColdWaterDistribution = (DIN18599DataModel.P7Cooling.P7ColdWaterDistribution)pDistribution;

                    // Distribution inside the machine counts as loss-free: eta 1 makes the monthly
                    // loss zero.
                    if (lP7ColdWaterDistribution.bDistributionInMashine == true)
                    {
                        lP7ColdWaterDistribution.feta_c_d = 1f;
                    }
                    else
                    {
                        lP7ColdWaterDistribution.feta_c_d = theAdditionalInterfaces.theP7MethodParameters.Get_eta_c_d(pOP.Configuration.enumCoolingSystem, pOP.ftheta_VL);
                    }
                    for (Int16 i = 0; i < 12; ++i)
                    {
                        pDistribution.ResultsEnergyCold.fQ_x[i] = (1f - lP7ColdWaterDistribution.feta_c_d) * pOP.Monthly[i].fQ_c_b;

                        // The cold loss is mirrored into fQ_I_x, unlike the radiator case above.
                        pDistribution.ResultsEnergyCold.fQ_I_x[i] = pDistribution.ResultsEnergyCold.fQ_x[i];
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the same constant for any distribution; the parameter is not read, so a derived
        /// class can override this to make the factor depend on the duct.
        /// </summary>
        protected virtual float GetInsulationFactorCold(DIN18599DataModel.P7Cooling.P7AirDistribution pDistribution)
        {
            return 9f;
        }

        /// <summary>
        /// Heat counterpart of the factor above, likewise a fixed value independent of the
        /// argument.
        /// </summary>
        protected virtual float GetInsulationFactorHeat(DIN18599DataModel.P7Cooling.P7AirDistribution pDistribution)
        {
                return 16f;
        }

        /// <summary>
        /// Auxiliary (fan) energy of cold-water emission: fan factor × monthly cold demand ×
        /// monthly cooling hours / 1000, also stored in fQ_I_x. The emission must be a
        /// P7ColdWaterEmission; the factor is looked up from pOP's configuration, while the monthly
        /// values come from pEmission.OperatingData.
        /// </summary>
        protected internal virtual void CalculateEmissionFanColdWater(DIN18599DataModel.P7Cooling.P7EmissionComponent pEmission, DIN18599DataModel.P7Cooling.P7OperatingData pOP, DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
        {
            DIN18599DataModel.P7Cooling.P7ColdWaterEmission lP7ColdWaterEmission = (DIN18599DataModel.P7Cooling.P7ColdWaterEmission)pEmission.Emission;

            pEmission.ff_c_ce_aux = Standard_f_c_ce_aux(pEmission.bf_c_ce_aux_Standard, pEmission.ff_c_ce_aux, pOP.Configuration.enumCoolingSystem, lP7ColdWaterEmission.enumEmissionType, pOP.ftheta_VL);

            for (Int16 i = 0; i < 12; ++i)
            {
                pEmission.ResultsEnergyCold.fQ_x_aux[i] = pEmission.ff_c_ce_aux * pEmission.OperatingData.Monthly[i].fQ_c_b * pEmission.OperatingData.Monthly[i].ft_c_op / 1000f;
                pEmission.ResultsEnergyCold.fQ_I_x[i] = pEmission.ResultsEnergyCold.fQ_x_aux[i];
            }
        }

        /// <summary>
        /// Sizes one circuit pump and computes its monthly auxiliary energy: design load → pressure
        /// drop → volume flow → hydraulic power → electric power → monthly runtime and load ratio →
        /// energy. Circuit types without a case keep their previous fQdot_Z.
        /// </summary>
        protected internal virtual void CalculatePump(DIN18599DataModel.P7Cooling.P7CircuitPumpComponent pPump, DIN18599DataModel.P7Cooling.P7OperatingData pOP, DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding, Boolean pReferenceBuildingEnEV, String pCalculationDoneAccordingTo)
        {
            DIN18599DataModel.P7Cooling.P7CircuitPump lP7CircuitPump = pPump.Pump;

            int[] lDaysPerMonth = DIN18599DataModel.DIN18599Utilities.Utilities.GetDaysPerMonth();

            switch (pPump.enCircuitType)
            {
                case P0Enums.CircuitType.secondarySystem:
                case P0Enums.CircuitType.radiatorYN:
                    pPump.fQdot_Z = pOP.fQdot_c_x_max;
                    // A secondary system with cooling system type 1 stops right after the design
                    // load is stored, so none of its pump results below are computed.
                    if (pPump.enCircuitType == P0Enums.CircuitType.secondarySystem && pOP.Configuration.enumCoolingSystem == 1)
                    {
                        return;
                    }
                    break;
                case P0Enums.CircuitType.primarySystem:
                    pPump.fQdot_Z = pOP.fQdot_c_x_max;
                    break;
                case P0Enums.CircuitType.recoolingSystem:
                    pPump.fQdot_Z = pOP.fQdot_R_outg;
                    break;
                case P0Enums.CircuitType.supply:
                    pPump.fQdot_Z = pOP.fQdot_c_x_max;
                    break;
            }

            // Design temperature spread is return minus flow temperature; it becomes the divisor
            // for the volume flow further down.
            pPump.fdeltatheta_Z_cl = pOP.ftheta_RL - pOP.ftheta_VL;

            lP7CircuitPump.fR = Standard_R(lP7CircuitPump.bR_Standard, lP7CircuitPump.fR);
            lP7CircuitPump.fz = Standard_z(lP7CircuitPump.bz_Standard, lP7CircuitPump.fz);
            lP7CircuitPump.fdeltap_WUeE = Standard_deltap_WUeE(lP7CircuitPump.bdeltap_WUeE_Standard, lP7CircuitPump.fdeltap_WUeE, lP7CircuitPump.enumWUeE);
            lP7CircuitPump.fdeltap_KT = Standard_deltap_KT(lP7CircuitPump.bdeltap_KT_Standard, lP7CircuitPump.fdeltap_KT, lP7CircuitPump.enumKT);
            lP7CircuitPump.fdeltap_WUe = Standard_deltap_WUe(lP7CircuitPump.bdeltap_WUe_Standard, lP7CircuitPump.fdeltap_WUe, lP7CircuitPump.enumWUe);
            lP7CircuitPump.fdeltap_UeG = Standard_deltap_UeG(lP7CircuitPump.bdeltap_UeG_Standard, lP7CircuitPump.fdeltap_UeG, lP7CircuitPump.enumUeG);
            lP7CircuitPump.fdeltap_RSV = Standard_deltap_RSV(lP7CircuitPump.bdeltap_RSV_Standard, lP7CircuitPump.fdeltap_RSV, lP7CircuitPump.enumRSV);
            // WUeV must be resolved before RV, because the RV default for type 2 is derived from
            // it.
            lP7CircuitPump.fdeltap_WUeV = Standard_deltap_WUeV(lP7CircuitPump.bdeltap_WUeV_Standard, lP7CircuitPump.fdeltap_WUeV, lP7CircuitPump.enumWUeV);
            lP7CircuitPump.fdeltap_RV = Standard_deltap_RV( lP7CircuitPump.bdeltap_RV_Standard, lP7CircuitPump.fdeltap_RV, lP7CircuitPump.enumRV, lP7CircuitPump.fdeltap_WUeV);
            pPump.fL_max = Standard_L_max(pPump.bL_max_Standard, pPump.fL_max, pPump.Geometry, pPump.fL, pPump.enCircuitType);

            // Total pressure drop: pipe friction R × L_max × (1 + z) for fittings, plus every
            // component drop resolved above.
            pPump.fdeltap_Z = lP7CircuitPump.fR * pPump.fL_max * (1f + lP7CircuitPump.fz)
                            + lP7CircuitPump.fdeltap_WUeE + lP7CircuitPump.fdeltap_RV + lP7CircuitPump.fdeltap_WUeV + lP7CircuitPump.fdeltap_KT + lP7CircuitPump.fdeltap_WUe + lP7CircuitPump.fdeltap_UeG + lP7CircuitPump.fdeltap_RSV;

            // Guard against a zero or negative divisor; when it fails, fVdot_Z keeps whatever it
            // held. Example: 10 load, spread 5, c·rho product 1.16 gives 3600 × 10 / 5.8 ≈ 6207.
            if ((pPump.fdeltatheta_Z_cl * lP7CircuitPump.fc_cl * lP7CircuitPump.frho_cl) > 0f)
                pPump.fVdot_Z = 3600f * pPump.fQdot_Z / (pPump.fdeltatheta_Z_cl * lP7CircuitPump.fc_cl * lP7CircuitPump.frho_cl);

            // Hydraulic power from pressure drop and volume flow; the 1000 and 3600 factors
            // convert units, e.g. drop 100 and flow 3.6 give 100.
            pPump.fP_d_hydr = 1000f * pPump.fdeltap_Z * pPump.fVdot_Z / 3600f;

            // Without hydraulic balancing the monthly hydraulic energy is raised by 25 % through
            // ff_Abgl.
            if (pPump.bHydraulicBalance)
            {
                pPump.ff_Abgl = 1f;
            }
            else
            {
                pPump.ff_Abgl = 1.25f;
            }

            pPump.fC_P1 = theAdditionalInterfaces.theP7MethodParameters.Get_C_P1(pPump.bPumpControled);
            pPump.fC_P2 = theAdditionalInterfaces.theP7MethodParameters.Get_C_P2(pPump.bPumpControled);

            // ff_Adap only affects the standard pump power path, so the value for a user-entered
            // pump power has no influence on fP_Pump.
            if (!lP7CircuitPump.bP_Pump_Standard)
            {
                pPump.ff_Adap = 1f;
            }
            else if (pPump.bPumpControled && pPump.bElectronicAdaption)
            {
                pPump.ff_Adap = 1.05f;
            }
            else
            {
                pPump.ff_Adap = 1.2f;
            }

            if (pPump.bExistingBuilding)
            {
                pPump.fb = 1.2f;
            }
            else
            {
                pPump.fb = 1f;
            }

            // Reference building: pump power is a specific value per design load chosen by the
            // calculation-rule string; "EnEV13", "EnEV16", any other string and null all use the
            // EnEV09 factors.
            if (pReferenceBuildingEnEV)
            {
                switch (pCalculationDoneAccordingTo)
                {
                    case "EnEV07":
                        pPump.fP_Pump = EnEV07_P_d_spez(pPump.enCircuitType, pPump.fQdot_Z);
                        break;
                    case "EnEV09":
                        pPump.fP_Pump = EnEV09_P_d_spez(pPump.enCircuitType, pPump.fQdot_Z);
                        break;
                    case "EnEV13":
                    case "EnEV16":
                    default:
                        pPump.fP_Pump = EnEV09_P_d_spez(pPump.enCircuitType, pPump.fQdot_Z);
                        break;
                }
            }
            else
            {
                pPump.fP_Pump = Standard_P_Pump(lP7CircuitPump.bP_Pump_Standard, lP7CircuitPump.fP_Pump, pPump.fP_d_hydr, pPump.ff_Adap, pPump.fb, lP7CircuitPump.fny_cl);
            }

            // Expenditure factor: electric over hydraulic power; with zero hydraulic power ff_e is
            // not updated.
            if (pPump.fP_d_hydr > 0f)
            {
                pPump.ff_e = pPump.fP_Pump / pPump.fP_d_hydr;
            }

            for (Int16 i = 0; i < 12; ++i)
            {
                // Runtime per month by operation mode: 0 uses the circuit's own operating hours, 1
                // the same except that radiator circuits take air-handling hours, 2 runs the whole
                // month unless the circuit's hours are at most 0.001, 3 always runs the whole
                // month, any other mode gives zero.
                switch (pPump.enumOperationModePumps)
                {
                    case 0:
                    // In mode 0 a circuit type not listed here leaves ft_d[i] unchanged from an
                    // earlier call.
                    switch (pPump.enCircuitType)
                    {
                        case P0Enums.CircuitType.secondarySystem:
                        pPump.ft_d[i] = pOP.Monthly[i].ft_c_op;
                        break;
                    case P0Enums.CircuitType.radiatorYN:
                        pPump.ft_d[i] = pOP.Monthly[i].ft_c_ac_op;
                        break;
                    case P0Enums.CircuitType.primarySystem:
                    case P0Enums.CircuitType.recoolingSystem:
                        pPump.ft_d[i] = pOP.Monthly[i].ft_C_op;
                        break;
                    case P0Enums.CircuitType.supply:
                        pPump.ft_d[i] = pOP.Monthly[i].ft_RLT_Betrieb;
                        break;
                    }
                    break;

                    case 1:
                        // Air-handling hours are the starting value, so radiator and unlisted
                        // circuit types keep them.
                        pPump.ft_d[i] = pOP.Monthly[i].ft_RLT_Betrieb;
                        switch (pPump.enCircuitType)
                    {
                        case P0Enums.CircuitType.secondarySystem:
                            pPump.ft_d[i] = pOP.Monthly[i].ft_c_op;
                            break;
                        case P0Enums.CircuitType.primarySystem:
                        case P0Enums.CircuitType.recoolingSystem:
                            pPump.ft_d[i] = pOP.Monthly[i].ft_C_op;
                            break;
                        case P0Enums.CircuitType.supply:
                            pPump.ft_d[i] = pOP.Monthly[i].ft_RLT_Betrieb;
                            break;
                    }
                    break;
                case 2:
                        // Full month in hours, e.g. 31 days × 24 = 744; the switch below zeroes it
                        // when the related operating time is effectively zero.
                        pPump.ft_d[i] = lDaysPerMonth[i] * 24f;
                        switch (pPump.enCircuitType)
                    {
                        case P0Enums.CircuitType.secondarySystem:
                            if (pOP.Monthly[i].ft_c_op <= 0.001f) pPump.ft_d[i] = 0f;
                            break;
                        case P0Enums.CircuitType.radiatorYN:
                            if (pOP.Monthly[i].ft_RLT_Betrieb <= 0.001f) pPump.ft_d[i] = 0f;
                            break;
                        case P0Enums.CircuitType.primarySystem:
                        case P0Enums.CircuitType.recoolingSystem:
                            if (pOP.Monthly[i].ft_C_op <= 0.001f) pPump.ft_d[i] = 0f;
                            break;
                        case P0Enums.CircuitType.supply:
                            if (pOP.Monthly[i].ft_RLT_Betrieb <= 0.001f) pPump.ft_d[i] = 0f;
                            break;
                    }
                    break;
                case 3:
                        pPump.ft_d[i]  = lDaysPerMonth[i] * 24f;
                    break;
                default:
                        pPump.ft_d[i] = 0f;
                    break;
                }

                if ((pPump.fQdot_Z * pPump.ft_d[i]) > 0f)
                {
                        // Load ratio is monthly delivered energy over design load × runtime, e.g.
                        // 3000 / (10 × 600) = 0.5; when the product is zero the previous value
                        // stays.
                        pPump.fbeta_d[i] = pOP.Monthly[i].fQ_x_outg / (pPump.fQdot_Z * pPump.ft_d[i]);
                }

                // Supply circuits are always treated as fully loaded, overriding the ratio just
                // computed.
                if (pPump.enCircuitType == P0Enums.CircuitType.supply)
                {
                        pPump.fbeta_d[i] = 1f;
                }

                // An overflow valve with flow lifts the ratio toward 1 by fRatioVdot_Z of the
                // remaining gap, e.g. 0.5 + 0.5 × 0.4 = 0.7; hydraulic decoupling without that
                // valve path forces 1.
                if (pPump.bOverflowValve && pPump.fVdot_Z > 0f)
                {
                        pPump.fbeta_d[i] = pPump.fbeta_d[i] + (1f - pPump.fbeta_d[i]) * pPump.fRatioVdot_Z;
                }
                else if (pPump.bHydraulicDecoupling)
                {
                        pPump.fbeta_d[i] = 1f;
                }

                // Monthly hydraulic energy: power / 1000 × hours × load ratio × balancing factor.
                pPump.fW_d_hydr[i] = pPump.fP_d_hydr / 1000f * pPump.ft_d[i] * pPump.fbeta_d[i] * pPump.ff_Abgl;

                if (pPump.fbeta_d[i] > 0f)
                {
                        // Part-load expenditure rises as the load ratio falls: f_e × (C_P1 + C_P2
                        // / beta); beta of zero skips the update.
                        pPump.fe_d[i] = pPump.ff_e * (pPump.fC_P1 + pPump.fC_P2 * (float)Math.Pow(pPump.fbeta_d[i], -1f));
                 }

                pPump.fQ_Z_d_aux[i] = pPump.fW_d_hydr[i] * pPump.fe_d[i];
                }
            }

        /// <summary>
        /// Specific pump power for reference buildings under "EnEV07": design load × 35 for
        /// secondary, radiator and unlisted circuits, × 25 for primary, × 20 for recooling; e.g.
        /// load 10 on a primary circuit gives 250.
        /// </summary>
        protected internal float EnEV07_P_d_spez(P0Enums.CircuitType pType, float pQdot_Z)
        {
            if (pType == P0Enums.CircuitType.secondarySystem || pType == P0Enums.CircuitType.radiatorYN)
                return pQdot_Z * 35;
            else if (pType == P0Enums.CircuitType.primarySystem)
                return pQdot_Z * 25;
            else if (pType == P0Enums.CircuitType.recoolingSystem)
                return pQdot_Z * 20;
            else
                return pQdot_Z * 35;
        }
        /// <summary>
        /// Same as above with the other factor set: × 30 for secondary, radiator and every unlisted
        /// type including recooling, × 20 for primary.
        /// </summary>
        protected internal float EnEV09_P_d_spez(P0Enums.CircuitType pType, float pQdot_Z)
        {
            if (pType == P0Enums.CircuitType.secondarySystem || pType == P0Enums.CircuitType.radiatorYN)
                return pQdot_Z * 30;
            else if (pType == P0Enums.CircuitType.primarySystem)
                return pQdot_Z * 20;
            else
                return pQdot_Z * 30;
        }
        /// <summary>
        /// With the standard flag the emission heat efficiency is fixed at 0.9, otherwise the
        /// entered value passes through.
        /// </summary>
        protected internal float Standard_eta_vh_ce(Boolean pStandard, float peta_vh_ce)
        {
            if (pStandard == true) return 0.9f;
            else return peta_vh_ce;
        }

        /// <summary>
        /// Standard cold efficiency of air emission is 1, meaning no cold emission loss.
        /// </summary>
        protected internal float Standard_eta_vc_ce(Boolean pStandard, float peta_vc_ce)
        {
            if (pStandard == true) return 1f;
            else return peta_vc_ce;
        }

        /// <summary>
        /// Standard fan factor comes from the parameter table keyed by cooling system, emission
        /// type and flow temperature.
        /// </summary>
        protected internal float Standard_f_c_ce_aux(Boolean pStandard, float pf_c_ce_aux, short pSystemType, short pEmissionType, float ptheta_VL)
        {

            if (pStandard == true) return theAdditionalInterfaces.theP7MethodParameters.Get_f_c_ce_aux(pSystemType, pEmissionType, ptheta_VL);
            else return pf_c_ce_aux;
        }

        /// <summary>
        /// Pipe friction per length: table default or entered value.
        /// </summary>
        protected internal float Standard_R(Boolean pStandard, float pR)
        {
            if (pStandard == true) return theAdditionalInterfaces.theP7MethodParameters.Get_Standard_R();
            else return pR;
        }

        /// <summary>
        /// Fitting surcharge factor used as (1 + z) in the pressure drop.
        /// </summary>
        protected internal float Standard_z(Boolean pStandard, float pz)
        {
            if (pStandard == true) return theAdditionalInterfaces.theP7MethodParameters.Get_Standard_z();
            else return pz;
        }

        /// <summary>
        /// Types 1 to 3 are looked up by type; type 0 and any unknown type contribute no pressure
        /// drop.
        /// </summary>
        protected internal float Standard_deltap_WUeE(Boolean pStandard, float pdeltap_WUeE, short pType)
        {
            if (pStandard == true)
            {
                switch(pType)
                {
                    case 0: return 0f;
                    case 1:
                    case 2:
                    case 3: return theAdditionalInterfaces.theP7MethodParameters.Get_Standard_deltap_WUeE(pType);
                    default: return 0f;
                }
            } else return pdeltap_WUeE;
        }

        /// <summary>
        /// Only types 1 and 2 have a tabulated drop; all others give 0.
        /// </summary>
        protected internal float Standard_deltap_KT(Boolean pStandard, float pdeltap_KT, short pType)
        {
            if (pStandard == true)
            {
                switch(pType)
                {
                    case 0: return 0f;
                    case 1:
                    case 2: return theAdditionalInterfaces.theP7MethodParameters.Get_Standard_deltap_KT(pType);
                    default: return 0f;
                }
            } else return pdeltap_KT;
        }

        /// <summary>
        /// Single tabulated value for type 1; all other types give 0.
        /// </summary>
        protected internal float Standard_deltap_WUe(Boolean pStandard, float pdeltap_WUe, short pType)
        {
            if (pStandard == true)
            {
                switch(pType)
                {
                    case 0: return 0f;
                    case 1: return theAdditionalInterfaces.theP7MethodParameters.Get_Standard_deltap_WUe();
                    default: return 0f;
                }
            } else return pdeltap_WUe;
        }

        /// <summary>
        /// Same pattern: type 1 reads the table default, everything else gives 0.
        /// </summary>
        protected internal float Standard_deltap_UeG(Boolean pStandard, float pdeltap_UeG, short pType)
        {
            if (pStandard == true)
            {
                switch(pType)
                {
                    case 0: return 0f;
                    case 1: return theAdditionalInterfaces.theP7MethodParameters.Get_Standard_deltap_UeG();
                    default: return 0f;
                }
            } else return pdeltap_UeG;
        }

        /// <summary>
        /// Type 1 reads the tabulated default; other types add nothing.
        /// </summary>
        protected internal float Standard_deltap_RSV(Boolean pStandard, float pdeltap_RSV, short pType)
        {
            if (pStandard == true)
            {
                switch(pType)
                {
                    case 0: return 0f;
                    case 1: return theAdditionalInterfaces.theP7MethodParameters.Get_Standard_deltap_RSV();
                    default: return 0f;
                }
            } else return pdeltap_RSV;
        }

        /// <summary>
        /// Types 1 to 4 are looked up by type; 0 and unknown types give 0.
        /// </summary>
        protected internal float Standard_deltap_WUeV(Boolean pStandard, float pdeltap_WUeV, short pType)
        {
            if (pStandard == true)
            {
                switch(pType)
                {
                    case 0: return 0f;
                    case 1:
                    case 2:
                    case 3:
                    case 4: return theAdditionalInterfaces.theP7MethodParameters.Get_Standard_deltap_WUeV(pType);
                    default: return 0f;
                }
            } else return pdeltap_WUeV;
        }

        /// <summary>
        /// Type 2 is derived from the already resolved WUeV drop with kbp 0.4: 0.4 / 0.6 × WUeV,
        /// e.g. WUeV 6 gives 4. Types 1 and 3 use the table, others 0.
        /// </summary>
        protected internal float Standard_deltap_RV(Boolean pStandard, float pdeltap_RV, short pType, float pdeltap_WUeV)
        {
            if (pStandard == true)
            {
                switch(pType)
                {
                    case 0: return 0f;
                    case 1:
                    case 3: return theAdditionalInterfaces.theP7MethodParameters.Get_Standard_deltap_RV(pType);
                    case 2: float kbp = 0.4f; return kbp / (1f - kbp) * pdeltap_WUeV;
                    default: return 0f;
                }
            } else return pdeltap_RV;
        }

        /// <summary>
        /// Standard longest circuit length: double the entered length for most types; secondary
        /// systems derive it from building geometry, e.g. L 40, B 20, storey height 3, 4 storeys
        /// give 2 × (40 + 10 + 12 + 10) = 144. Other types give 0.
        /// </summary>
        protected internal float Standard_L_max(Boolean pStandard, float pL_max, DIN18599DataModel.P0GeneralModel.P0Geometry pGeometry, float pL, P0Enums.CircuitType pCircuitType)
        {
            if (pStandard == true)
            {
                switch (pCircuitType)
                {
                    case P0Enums.CircuitType.radiatorYN:
                    case P0Enums.CircuitType.primarySystem:
                    case P0Enums.CircuitType.recoolingSystem:
                        return 2f * pL;

                    case P0Enums.CircuitType.secondarySystem:
                        return 2f * (pGeometry.fL + (pGeometry.fB / 2f) + pGeometry.fh_G * pGeometry.sn_G + 10f);

                    case P0Enums.CircuitType.supply:
                        return 2f * pL;

                    default:
                        return 0f;
                }
            } else return pL_max;
        }

        /// <summary>
        /// Standard pump power is a factor times hydraulic power; non-positive hydraulic power
        /// always returns 0, and a non-standard pump keeps its entered power otherwise.
        /// </summary>
        protected internal float Standard_P_Pump(Boolean pStandard, float pP_Pump, float pP_hydr, float pf_Adap, float pb, float pny_cl)
        {
           if (pStandard == true && pP_hydr > 0f)
           {
                 
                float ff_Aux;

                if (pny_cl < 4f)
                {
                    // Base factor, e.g. hydraulic power 50, f_Adap 1.2 and b 1 give (1.25 + √4) ×
                    // 1.2 = 3.9, so 195 in total; pny_cl below 4, including zero or negative
                    // values, lands here.
                    ff_Aux = (1.25f + (float)Math.Pow(200 / pP_hydr, 0.5f)) * pf_Adap * pb;
                }
                else if (pny_cl >= 4f && pny_cl <= 40f && pny_cl > 0f)
                {
                    ff_Aux = (1.25f + (float)Math.Pow(200 / pP_hydr, 0.5f)) * pf_Adap * pb;
                    // For pny_cl from 4 to 40 the base factor is multiplied by 1 + (pny_cl² / (16
                    // × P_hydr))^0.4.
                    ff_Aux *= (1f + (float)Math.Pow(Math.Pow(pny_cl, 2f) / (16f * pP_hydr), 0.4f));
                }
                else
                {
                    ff_Aux = 0f;
                }                
                    
                return ff_Aux * pP_hydr;
           }
           else if (pP_hydr <= 0f)
           {
               return 0f;
           }
           else return pP_Pump;
          
        }

        /// <summary>
        /// Has an empty body, so calling it changes nothing unless a derived class overrides it.
        /// </summary>
        protected internal virtual void CalculateEmissionFanColdWaterRV(DIN18599DataModel.P7Cooling.P7EmissionComponent pEmission, DIN18599DataModel.P7Cooling.P7OperatingData pOP, DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
        {
        }
    }
}
