/*
 * Works out the monthly heat-emission losses and auxiliary energy for one emission component and
 * writes them into the component's ResultsEnergy arrays. For heating-generator circuits it first
 * sets correction factors (fn, hydraulic, intermittent, radiant). It then combines partial
 * efficiencies into feta_h_ce according to the emission type and turns that into monthly losses
 * from fQ_h_b, followed by auxiliary energy per type. For ventilation-device circuits it uses the
 * ventilation method parameters with a separate efficiency for each month. Every table value comes
 * through theAdditionalInterfaces, and hall radiant heating can fall back to Calculate_f_Radiant.
 */
using System;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Enumerations;
using static DIN18599DataModel.DIN18599Enumerations.P0Enums;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;
using BeldeRen;
using DIN18599P58Calculator;
using DIN18599DataModel.P6ResidentialVentilation;

namespace QuavoNix.P58Calculator2011
{
    /// <summary>
    /// Emission calculator that fills efficiencies, loss and auxiliary arrays on the objects passed
    /// in rather than returning results.
    /// </summary>
    class P58Calc2011Emission : P58CalculatorEmission
    {
        /// <summary>
        /// Hands the interfaces to the base class; all parameter lookups below go through
        /// theAdditionalInterfaces.
        /// </summary>
        protected internal P58Calc2011Emission(AdditionalInterfaces pAdditionalInterfaces) : base(pAdditionalInterfaces) { }

        /// <summary>
        /// Only HeatingGenerator and RVDevice circuits are handled; any other circuit type leaves
        /// the component and its results unchanged.
        /// </summary>
        protected internal override void CalculateEmission(P58EmissionComponent pEmission, DIN18599Building pBuilding)
        {
            // Both casts run before the circuit type is checked, so for a ventilation device the
            // Emission object must also be castable to P5EmissionData or an InvalidCastException
            // is thrown.
            P5HeatEmissionComponent theEmission = (P5HeatEmissionComponent)pEmission;
            P5EmissionData theEmissionData = (P5EmissionData)pEmission.Emission;
            P5HeatEmissionAuxiliary theAuxiliary;
            P5HeatEmissionWaterRadiator theRadiator;
            P5HeatEmissionWaterPanel thePanel;
            P5HeatEmissionElectric theElectric;
            P5HeatEmissionHall theHall;
            P5HeatEmissionHallWarmAirHeating theWarmAir;
            P5HeatEmissionHallRadiantHeating theRadiant;
            P5HeatEmissionHallFloorHeating theFloor;
            P5HeatEmissionAir theAir;
            P6HeatAirEmission theRVEmission;

            // The distribution stays null when the parent ID is empty, the circuit is not found or
            // it has no distributions; only the first distribution of the circuit is used.
            P58Distribution theDistribution = null;
            if (pEmission.strParentID != "")
            {
                P58Circuit theCircuit = pBuilding.GetCircuit(pEmission.strParentID) as P58Circuit;
                if (theCircuit != null && theCircuit.Distributions.Count > 0)
                    theDistribution = theCircuit.Distributions[0] as P58Distribution;
            }

            // Floor heating gets fn 1.1 and every other emission type gets 1.3.
            if (pEmission.enCircuitType == CircuitType.HeatingGenerator)
            {
                if (pEmission.Emission.enumEmissionType == (short)EmissionType.WaterFloor)
                    theEmission.OperatingData.fn = 1.1f;
                else
                    theEmission.OperatingData.fn = 1.3f;

                // The is-test is false for a null distribution, so a component without a heating
                // distribution gets a neutral hydraulic factor of 1.
                if (theDistribution is P5HeatDistribution)
                    theEmissionData.ff_hydr = theAdditionalInterfaces.theP58MethodParameters.Get_ff_hydr(((P5HeatDistribution)theDistribution).enumHydraulicBalance);
                else
                    theEmissionData.ff_hydr = 1;
                // Neutral default; the hall branch below writes ff_Radiant on the same Emission
                // object.
                theEmissionData.ff_Radiant = 1.0f;
                // Emission types not listed in this switch keep whatever ff_int they already held
                // when operation is intermittent.
                if (theEmissionData.bIntermittent)
                {
                    switch (pEmission.Emission.enumEmissionType)
                    {
                        case (short)EmissionType.WaterRadiator:
                        case (short)EmissionType.Electric:
                            theEmissionData.ff_int = 0.97f;
                            break;
                        case (short)EmissionType.WaterFloor:
                            theEmissionData.ff_int = 0.98f;
                            break;
                        case (short)EmissionType.HeatingHall:
                            theEmissionData.ff_int = 1f;
                            break;
                        case (short)EmissionType.HeatingApplied:
                            theEmissionData.ff_int = 1f;
                            break;
                        case (short)EmissionType.TABS:
                            theEmissionData.ff_int = 0.98f;
                            break;
                        default: break;
                    }
                }
                else
                    theEmissionData.ff_int = 1f;

                // Each branch fills the partial efficiencies of its own subtype and ends with the
                // overall efficiency feta_h_ce on the Emission object.
                switch (pEmission.Emission.enumEmissionType)
                {
                    case (short)EmissionType.WaterRadiator:
                        theRadiator = ((P5HeatEmissionWaterRadiator)pEmission.Emission);
                        // Mean water temperature above 20 °C, e.g. flow 55 and return 45 give 50 −
                        // 20 = 30.
                        theEmission.fTemperatureRise = (theEmission.OperatingData.Configuration.ftheta_VA + theEmission.OperatingData.Configuration.ftheta_RA) / 2f - 20f;
                        // Single-pipe systems that were not renewed take eta_L1 from a separate
                        // table; the distribution is cast to P5HeatDistribution here, so it must
                        // be that type.
                        if (theDistribution != null && ((P5HeatDistribution)theDistribution).enNetworkType == HdNetworkType.SinglePipeSystem && theRadiator.bSinglePipeIsNotRenewed)
                            theRadiator.feta_L = (theAdditionalInterfaces.theP58MethodParameters.Get_eta_L1_Radiator_SinglePipeSystems(theEmission.fTemperatureRise) + theAdditionalInterfaces.theP58MethodParameters.Get_eta_L2_Radiator(theRadiator.enumPositionCircuit)) / 2f;
                        else
                            theRadiator.feta_L = (theAdditionalInterfaces.theP58MethodParameters.Get_eta_L1_Radiator(theEmission.fTemperatureRise) + theAdditionalInterfaces.theP58MethodParameters.Get_eta_L2_Radiator(theRadiator.enumPositionCircuit)) / 2f;
                        theRadiator.feta_C = theAdditionalInterfaces.theP58MethodParameters.Get_eta_C_Radiator(theRadiator.enumControlType);
                        theRadiator.feta_B = theAdditionalInterfaces.theP58MethodParameters.Get_eta_B_Radiator();
                        // Combines the three partial efficiencies, e.g. 0.90 + 0.93 + 0.95 = 2.78
                        // gives 1 / (4 − 2.78) ≈ 0.820; three values of 1 give exactly 1.
                        theRadiator.feta_h_ce = 1 / (4 - (theRadiator.feta_L + theRadiator.feta_C + theRadiator.feta_B));
                        break;
                    case (short)EmissionType.WaterFloor:
                        thePanel = (P5HeatEmissionWaterPanel)pEmission.Emission;
                        thePanel.feta_L = theAdditionalInterfaces.theP58MethodParameters.Get_eta_L_PanelHeating(thePanel.enumConstructionSystem);
                        thePanel.feta_C = theAdditionalInterfaces.theP58MethodParameters.Get_eta_C_PanelHeating(thePanel.enumMediumType, thePanel.enumControlType);
                        // The insulation part is the mean of a construction-based value and an
                        // insulation-level value.
                        thePanel.feta_B = (theAdditionalInterfaces.theP58MethodParameters.Get_eta_B1_PanelHeating(thePanel.enumConstructionSystem) + theAdditionalInterfaces.theP58MethodParameters.Get_eta_B2_PanelHeating(thePanel.enumInsulationLevel)) / 2f;
                        thePanel.feta_h_ce = 1 / (4 - (thePanel.feta_L + thePanel.feta_C + thePanel.feta_B));
                        break;
                    case (short)EmissionType.Electric:
                        theElectric = (P5HeatEmissionElectric)pEmission.Emission;
                        // Electric heating reads its overall efficiency from one lookup and resets
                        // ff_hydr to 1 on the Emission object.
                        theElectric.feta_h_ce = theAdditionalInterfaces.theP58MethodParameters.Get_eta_h_ce_ElectricHeating(theElectric.enumPositionCircuit, theElectric.enumElectricType, theElectric.enumControlType);
                        theElectric.ff_hydr = 1f;
                        break;
                    case (short)EmissionType.HeatingApplied:
                        theAir = (P5HeatEmissionAir)pEmission.Emission;
                        theAir.feta_h_ce = theAdditionalInterfaces.theP58MethodParameters.Get_eta_h_ce_Air(theAir.enumHeaterType, theAir.enumControlVariable, theAir.enumPerformance);
                        break;
                    case (short)EmissionType.HeatingHall:
                        theHall = (P5HeatEmissionHall)pEmission.Emission;

                        // Each hall subtype sets Theta_L, eta_C, eta_B and the radiant factor; an
                        // unmatched subtype leaves them as they were before the shared formulas
                        // below.
                        switch (theHall.enumHallEmissionType)
                        {
                            case (short)HallHeatingType.WarmAir:
                                theWarmAir = (P5HeatEmissionHallWarmAirHeating)pEmission.Emission;
                                theWarmAir.feta_C = theAdditionalInterfaces.theP58MethodParameters.Get_eta_C_HallHeating(theWarmAir.enumControlType);
                                // Warm-air hall heating has a fixed eta_B of 1.
                                theWarmAir.feta_B = 1.0f;
                                theWarmAir.fTheta_L = theAdditionalInterfaces.theP58MethodParameters.Get_Theta_L_HallHeating_WarmAir(theWarmAir.enumHeatAirEmissionType, theWarmAir.enumBlowOffTemperature, theWarmAir.enumPositionAirOutlet);
                                theHall.ff_Radiant = 1f;
                                break;

                            case (short)HallHeatingType.FloorHeating:
                                theFloor = (P5HeatEmissionHallFloorHeating)pEmission.Emission;
                                // Floor heating in halls uses a fixed Theta_L of 0.1.
                                theFloor.fTheta_L = 0.1f;
                                theFloor.feta_C = theAdditionalInterfaces.theP58MethodParameters.Get_eta_C_HallHeating(theFloor.enumControlType);
                                theFloor.feta_B = theAdditionalInterfaces.theP58MethodParameters.Get_eta_b_HallHeating_Floor(theFloor.enumFloorHeatingInsulationLevel, theFloor.enumFloorHeatingCoverType);
                                theHall.ff_Radiant = 1f;
                                break;
                            case (short)HallHeatingType.Radiation:
                                theRadiant = (P5HeatEmissionHallRadiantHeating)pEmission.Emission;
                                theRadiant.fTheta_L = theAdditionalInterfaces.theP58MethodParameters.Get_Theta_L_HallHeating_Radiation(theRadiant.enumRadiantType, theRadiant.enumCeilingRadiationEmissionType);
                                theRadiant.feta_C = theAdditionalInterfaces.theP58MethodParameters.Get_eta_C_HallHeating(theRadiant.enumControlType);
                                theRadiant.feta_B = theAdditionalInterfaces.theP58MethodParameters.Get_eta_b_HallHeating_Radiation(theRadiant.enumRadiantType, theRadiant.enumCeilingRadiationEmissionType);
                                theHall.ff_Radiant = theAdditionalInterfaces.theP58MethodParameters.Get_f_Radiant(theRadiant.enumRadiantType);

                                // A lookup result below −0.99 makes the radiant factor be
                                // calculated from room height, design load and R_F instead.
                                if (theHall.ff_Radiant < -0.99f)
                                {
                                    theHall.ff_Radiant = Calculate_f_Radiant(theEmission, pBuilding);
                                }

                                break;


                            default:
                                break;
                        }
                        // Heights under 4 m count as 4 m, so the height term is never below 0.5 ×
                        // 4 − 1.1 = 0.9.
                        float fRoomHeight = Math.Max(theHall.fRoomHeight, 4f);
                        // E.g. Theta_L 0.5 and height 8 m give 1 − (0.5 / 16) × (4 − 1.1) ≈ 1 −
                        // 0.091 = 0.909.
                        theHall.feta_L = 1 - (theHall.fTheta_L / 16f) * ((0.5f * fRoomHeight) - 1.1f);
                        theHall.feta_h_ce = 1 / (4 - (theHall.feta_L + theHall.feta_C + theHall.feta_B));
                        break;
                    case (short)EmissionType.TABS:
                        P5HeatEmissionTABS theTABS = (P5HeatEmissionTABS)pEmission.Emission;
                        theTABS.feta_h_ce = theAdditionalInterfaces.theP58MethodParameters.Get_eta_h_ce_TABS(theTABS.enumControlType);
                        break;
                    default: break;
                }
                // A zero or negative efficiency skips the loop, leaving fQ_x and fQ_I_x with their
                // previous contents.
                if (theEmissionData.feta_h_ce > 0)
                    for (short i = 0; i < 12; i++)
                    {
                        // Loss = (fRadiant × fint × fhydr / eta − 1) × Q_h_b; e.g. 1 × 0.97 × 1 /
                        // 0.82 ≈ 1.183 gives 183 for Q_h_b = 1000. The result is not clamped, so
                        // it turns negative when the factor product is below eta.
                        pEmission.ResultsEnergy.fQ_x[i] = (theEmissionData.ff_Radiant * theEmissionData.ff_int * theEmissionData.ff_hydr / theEmissionData.feta_h_ce - 1) * theEmission.OperatingData.Monthly[i].fQ_h_b;
                        pEmission.ResultsEnergy.fQ_I_x[i] = 0f;
                    }

                // The array allocated here is replaced by the one GetDaysPerMonth returns.
                int[] theDaysPerMonth = new int[12];
                theDaysPerMonth = Utilities.GetDaysPerMonth();

                switch (pEmission.Emission.enumEmissionType)
                {
                    case (short)EmissionType.HeatingHall:
                        theHall = (P5HeatEmissionHall)pEmission.Emission;
                        // Spot heating has no auxiliary energy at all.
                        if (theHall.enumHallEmissionTypeDetailed == (short)HallHeatingType.SpotHeating)
                        {
                            theHall.ff_h_ce_aux = 0.0f;
                            pEmission.ResultsEnergy.fQ_x_aux.SetConstantValues(0f);
                        }
                        else
                        {
                            // Direct and indirect hall heating read the auxiliary factor from the
                            // decentral and central tables respectively; in both cases monthly
                            // auxiliary energy is Q_h_b times that factor.
                            if (theHall.bHeatingDirect)
                            {
                                theHall.ff_h_ce_aux = theAdditionalInterfaces.theP58MethodParameters.Get_f_h_ce_aux_Decentral(theHall.ff_h_ce_aux_design, theHall.enumHallEmissionTypeDetailed);
                                for (short i = 0; i < 12; i++)
                                {
                                    pEmission.ResultsEnergy.fQ_x_aux[i] = theEmission.OperatingData.Monthly[i].fQ_h_b * theHall.ff_h_ce_aux;
                                }
                            }
                            else
                            {
                                theHall.ff_h_ce_aux = theAdditionalInterfaces.theP58MethodParameters.Get_f_h_ce_aux_Central(theHall.ff_h_ce_aux_design, theHall.enumHallEmissionTypeDetailed);
                                for (short i = 0; i < 12; i++)
                                {
                                    pEmission.ResultsEnergy.fQ_x_aux[i] = theEmission.OperatingData.Monthly[i].fQ_h_b * theHall.ff_h_ce_aux;
                                }
                            }
                        }
                        // When the linked zone exists, hall auxiliary energy is counted as an
                        // internal gain and added to the zone's monthly fQ_I_h. Because the
                        // addition accumulates, running this twice for the same zone counts the
                        // gain twice.
                        P0Zone theZone = pBuilding.GetZone(pEmission.strIDLink);
                        if (theZone != null)
                        {

                            for (short i = 0; i < 12; i++)
                            {
                                pEmission.ResultsEnergy.fQ_I_x[i] = pEmission.ResultsEnergy.fQ_x_aux[i];
                                theZone.P5ResultsHeating.Monthly[i].fQ_I_h += pEmission.ResultsEnergy.fQ_I_x[i];
                            }
                        }


                        break;

                    case (short)EmissionType.WaterRadiator:
                    case (short)EmissionType.WaterFloor:
                    case (short)EmissionType.Electric:
                    case (short)EmissionType.HeatingApplied:
                        // Radiator, panel, electric and applied-air emitters share the auxiliary
                        // model of controls, fans and pumps.
                        theAuxiliary = (P5HeatEmissionAuxiliary)pEmission.Emission;

                        // The three helper results overwrite the stored powers before they are
                        // used below.
                        theAuxiliary.fP_C = Standard_P_C(theAuxiliary.bP_C_Standard, theAuxiliary.fP_C, theAuxiliary.enumActuatorType);
                        theAuxiliary.fP_V = Standard_P_V(theAuxiliary.bP_V_Standard, theAuxiliary.fP_V, theAuxiliary.enumFanSystemType);
                        theAuxiliary.fP_P = Standard_P_P(theAuxiliary.bP_P_Standard, theAuxiliary.fP_P, theAuxiliary.fQdot_LH);

                        for (short i = 0; i < 12; i++)
                        {
                            // The pessimistic thermal-actuator design counts units, while all
                            // other actuators count controls. E.g. 1 W × 10 × 31 days × 24 h /
                            // 1000 = 7.44 kWh.
                            if (theAuxiliary.enumActuatorType == (short)ActuatorType.ThermalActuatorPessimisticDesign)
                                theAuxiliary.fQ_C[i] = theAuxiliary.fP_C * theAuxiliary.sNumUnits * theDaysPerMonth[i] * 24 / 1000;
                            else
                                theAuxiliary.fQ_C[i] = theAuxiliary.fP_C * theAuxiliary.sNumControls * theDaysPerMonth[i] * 24 / 1000;
                            // Fan and pump power in watts times monthly operating hours ft_h_rL,
                            // divided by 1000, e.g. (20 × 1 + 30 × 2) × 500 / 1000 = 40.
                            theAuxiliary.fQ_VP[i] = (theAuxiliary.fP_V * theAuxiliary.sNumFans + theAuxiliary.fP_P * theAuxiliary.sNumPumps) * theEmission.OperatingData.Monthly[i].ft_h_rL / 1000;
                            pEmission.ResultsEnergy.fQ_x_aux[i] = theAuxiliary.fQ_C[i] + theAuxiliary.fQ_VP[i];
                        }

                        break;
                    // TABS sets its auxiliary power profile to zero and totals it, and does not
                    // write fQ_x_aux in this branch.
                    case (short)EmissionType.TABS:
                        theEmission.fP_h_ce_aux.SetConstantValues(0f);
                        theEmission.fP_h_ce_aux.AddUp();
                        break;
                    default:
                        break;
                }
            }
            else if (pEmission.enCircuitType == CircuitType.RVDevice)
            {
                // The ventilation-device branch uses the air emission object and the P6 method
                // parameters.
                theRVEmission = (P6HeatAirEmission)pEmission.Emission;

                // Fewer than 24 daily operating hours count as intermittent operation and get
                // 0.97.
                if (theEmission.OperatingData.ft_x_op_d < 24)
                    theRVEmission.ff_int = 0.97f;
                else
                    theRVEmission.ff_int = 1.0f;

                // The radiant and hydraulic factors are neutral for air emission, so only ff_int
                // and the monthly efficiency affect the loss.
                theRVEmission.ff_Radiant = 1.0f;
                theRVEmission.ff_hydr = 1.0f;

                theRVEmission.fP_C_rv = theAdditionalInterfaces.theP6MethodParameters.Get_P_C_rv();
                for (short i = 0; i < 12; i++)
                {
                    // The efficiency depends on the month through the supply-air temperature and
                    // the indoor temperature, so it is stored per month.
                    theRVEmission.feta_rv_ce[i] = theAdditionalInterfaces.theP6MethodParameters.Get_eta_rv_ce(
                        theRVEmission.enumControlType,
                        theRVEmission.enumAirVent,
                        theEmission.OperatingData.bHeatRecovery,
                        theEmission.OperatingData.RVConfiguration.bReheating,
                        theEmission.OperatingData.RVConfiguration.ftheta_L_m_Zuluft[i],
                        theEmission.OperatingData.Monthly[i].ftheta_i);

                    // Without reheating the loss is zero; with reheating it is clamped at zero,
                    // unlike the heating branch.
                    if (theEmission.OperatingData.RVConfiguration.bReheating)
                        pEmission.ResultsEnergy.fQ_x[i] = (float)Math.Max(
                            0,
                            (theRVEmission.ff_Radiant * theRVEmission.ff_int * theRVEmission.ff_hydr / theRVEmission.feta_rv_ce[i] - 1) * theEmission.OperatingData.Monthly[i].fQ_rv_b
                        );
                    else
                        pEmission.ResultsEnergy.fQ_x[i] = 0f;

                    pEmission.ResultsEnergy.fQ_I_x[i] = 0f;

                    // Auxiliary energy is controls × control power × the monthly and daily
                    // mechanical operating times / 1000, and is only calculated when the flag is
                    // set.
                    if (theRVEmission.bCalculateAuxiliaryEnergy)
                        pEmission.ResultsEnergy.fQ_x_aux[i] = theRVEmission.sNumControls * theRVEmission.fP_C_rv * theEmission.OperatingData.Monthly[i].ft_rv_mech_mth * theEmission.OperatingData.ft_rv_mech_day / 1000;
                    else
                        pEmission.ResultsEnergy.fQ_x_aux[i] = 0f;
                }
            }
        }

        /// <summary>
        /// Calculates the radiant factor for hall radiant heating from clamped room height, clamped
        /// design heat load per floor area and the R_F value.
        /// </summary>
        private float Calculate_f_Radiant(P5HeatEmissionComponent pEmission, DIN18599Building pBuilding)
        {
            P5HeatEmissionHallRadiantHeating theHall = (P5HeatEmissionHallRadiantHeating)pEmission.Emission;
            float fRoomHeight = theHall.fRoomHeight;

            // Room height is clamped to the range 4–25 m.
            fRoomHeight = Math.Max(fRoomHeight, 4f);
            fRoomHeight = Math.Min(fRoomHeight, 25.0f);

            theHall.fR_F = Standard_R_F(theHall.bR_F_Standard, theHall.fR_F, theHall.enumRadiantType);

            // Maximum load scaled by 1000 and divided by floor area; a zero area with a positive
            // load gives infinity, which the clamp below turns into 250.
            float fDesignHeatLoad = pEmission.OperatingData.fQdot_x_max * 1000.0f / pEmission.OperatingData.fA_NGF;

            fDesignHeatLoad = Math.Max(fDesignHeatLoad, 30.0f);
            fDesignHeatLoad = Math.Min(fDesignHeatLoad, 250.0f);

            // E.g. R_F 0.8, load 70 and height 10 give 0.36 / 1.0 + 0.37 × 1 × 1 + 0.10 = 0.83.
            return (0.36f / (theHall.fR_F + 0.2f)) + 0.37f * (float)Math.Pow(70.0f / fDesignHeatLoad, 0.12f) * (float)Math.Pow(10.0f / fRoomHeight, 0.15f) + 0.10f;
        }

        /// <summary>
        /// Returns the table value for the radiant type when the standard flag is set, and
        /// otherwise the value entered by the user.
        /// </summary>
        private float Standard_R_F(bool pbStandard, float pfValue, short pEnumType)
        {
            if (pbStandard)
                return theAdditionalInterfaces.theP58MethodParameters.Get_R_F(pEnumType);
            else
                return pfValue;
        }


    }
}
