/*
 * Computes monthly generator losses, auxiliary energy and handed-over heat for decentral hall
 * heaters, decentral fuel stoves, electric and station-type hot water generators, gas flow
 * heaters, district heating substations and mechanical ventilation units, and supplies a default
 * auxiliary-power formula for boilers. Each method takes a generator or unit component plus its
 * operating data and loops over the 12 months. The results go into the component's ResultsEnergy
 * arrays (fQ_x, fQ_I_x, fQ_x_aux) and into its outgoing-heat arrays. Several methods also write
 * derived parameters back onto the generator, unit or linked heating unit, so later readers see
 * those values. Errors go through theAdditionalInterfaces.theEvents only when that object is not
 * null.
 */
using System;
using System.Linq;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.DIN18599Enumerations;
using SyraTia.Properties;
using DIN18599DataModel.P6ResidentialVentilation;
using HeatingDHW = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW;
using HgBoilerType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HgBoilerType;
using HgStandardLowTemperatureBoilerType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HgStandardLowTemperatureBoilerType;
using HceBurnerType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HceBurnerType;
using HgBiomassBlowerType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HgBiomassBlowerType;

namespace DIN18599P58Calculator
{
    partial class GenerationCalculator:P58CalculatorGeneration
    {

         #region MOVED FROM P58 CALCULATOR

        /// <summary>
        /// Sets the monthly generation efficiency Eta_h_gen of a decentral hall heater and derives
        /// from it the monthly losses. The efficiency comes from one of three sources: a design
        /// value, a temperature-dependent formula for two warm-air subtypes, or a table lookup by
        /// type pair. All three paths then meet at the shared loss loop.
        /// </summary>
        protected internal override void Calculate_HallDecentral_heating(P58HeatGeneratorComponent pGenerator, P5OperatingData pOP)
        {
            // The hard cast runs before the component check below, so Generator must already be a
            // decentral hall heater here or an InvalidCastException is thrown.
            P5HeatGeneratorHallHeatingDecentral generator = (P5HeatGeneratorHallHeatingDecentral)(pGenerator.Generator);

            // Only the hall-heating component carries Eta_h_gen; any other component goes to the
            // error at the end and gets no monthly results written.
            if (pGenerator is P58HeatGeneratorHallHeatingComponent)
            {
                P58HeatGeneratorHallHeatingComponent _hHDComponent = (P58HeatGeneratorHallHeatingComponent)pGenerator;

               
                // A design efficiency above -0.5 is used as given for all months; values at or
                // below -0.5 fall through to the derived efficiency.
                if (generator.feta_h_gen_design > -0.5F)
                {
                    _hHDComponent.Eta_h_gen.SetConstantValues(generator.feta_h_gen_design); //DIN18599-5_2011E.pdf S.14 Berechnungsschritt 26 Wärmeerzeuger (Heizung)
                    _hHDComponent.Eta_h_gen.AddUpAverage();
                }
                else
                {
                    // Warm-air units (type 1) with detailed type 4 or 5 use the monthly formula
                    // below; every other combination goes on to the table lookup.
                    if (generator.enumHallDecentralType == 1) // Warmluft
                    {
                        if (generator.enumHallDecentralTypeDetailed == 5 || generator.enumHallDecentralTypeDetailed == 4)
                        {
                            // These fixed exhaust-air values are written onto the generator, so
                            // they stay on it after the call.
                            generator.fV_Abluft_spez = 10F;
                            generator.fc_p_Abluft = 0.00034F;
                            switch (generator.enumHallDecentralTypeDetailed)
                            {
                                case 4: //sh. page 113
                                    generator.ff_LR = 0.985F;
                                    break;
                                case 5:
                                    generator.ff_LR = 1.015F;
                                    break;
                            }
                            // The generator's own room height wins; zero or negative means it is
                            // not set, and the building's room height is used instead.
                            float fl_RHo = generator.fRoomHeight;
                            if (fl_RHo <= 0) fl_RHo = pOP.fh_R; // room height of the building used as fallback

                            for (short month = 0; month < 12; month++)
                            {
                                // Efficiency falls as the gap between the indoor setpoint plus a
                                // height term and the outdoor temperature grows, and it is capped
                                // at 1. Example with ff_LR 0.985, height 6, setpoint 20, theta_e
                                // 0: 0.25*6+20-2-0 = 19.5; 10*0.00034*19.5 = 0.0663; 0.985-0.0663
                                // = 0.9187. For type 5 at theta_e 18 the term is 1.5, so
                                // 1.015-0.0051 = 1.0099, capped to 1.0.
                                _hHDComponent.Eta_h_gen[month] = Math.Min(generator.ff_LR - ((generator.fV_Abluft_spez * generator.fc_p_Abluft) * (0.25F * fl_RHo + pOP.ftheta_i_h_soll - 2 - pOP.Monthly[month].ftheta_e)), 1.0F);

                            }

                            _hHDComponent.Eta_h_gen.AddUpAverage();
                            // Skips the table lookup and its error reporting, so the formula
                            // values are not overwritten before the loss loop.
                            goto bypass_eta_calculation;
                        }

                    }

                    // Only detailed types below 4 have table entries. For detailed type 4 or
                    // above, an error is raised and the loss loop at the label still runs with
                    // whatever Eta_h_gen already holds.
                    if (generator.enumHallDecentralTypeDetailed < 4)
                    {
                        float fEta_h_gen_decentral = this.theAdditionalInterfaces.theP58MethodParameters.Get_eta_h_gen(generator.enumHallDecentralType, generator.enumHallDecentralTypeDetailed);

                        // A negative lookup result marks a type pair the table does not allow. The
                        // error is raised, but the value is still applied below.
                        if (fEta_h_gen_decentral < 0.0F && this.theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerError(generator.strObjectID, generator.strName, Events.EventType.Etherror, "P58_Calculator_Error_0030",
                                "Kombination nicht erlaubt nach Tabelle 50", true);
                        }

                        // The size correction applies only when the nominal output is entered
                        // rather than standard, and never to warm-air units. Below 25 the
                        // efficiency drops by 0.01, above 50 it rises by 0.01, and from 25 to 50
                        // inclusive it is unchanged. Example: a table value of 0.90 at fQdot_N 20
                        // becomes 0.89.
                        if (!pGenerator.bQdot_N_Standard && generator.enumHallDecentralType != 1)
                        {
                            if (pGenerator.fQdot_N < 25F)
                            {
                                fEta_h_gen_decentral -= 0.01F;
                            }
                            if (pGenerator.fQdot_N > 50F)
                            {
                                fEta_h_gen_decentral += 0.01F;
                            }
                        }
                       
                        _hHDComponent.Eta_h_gen.SetConstantValues(fEta_h_gen_decentral); //DIN18599-5_2011E.pdf S.14 Berechnungsschritt 26 Wärmeerzeuger (Heizung)
                        _hHDComponent.Eta_h_gen.AddUpAverage();
                    }
                    else if (this.theAdditionalInterfaces.theEvents != null)
                    {
                        this.theAdditionalInterfaces.theEvents.TriggerError(generator.strObjectID, generator.strName, Events.EventType.Etherror, "P58_Calculator_Error_0030",
                            "enumHallDecentralTypeDetailed must not be LightRadiationIndirectExhaust for WarmAir or DarkRadiation", true);
                    }
                }
                // Loss is the extra input per unit of output, scaled by the gross-to-net factor.
                // Example: ff_HsHi 1.11, eta 0.9187, fQ_x_outg 1000 gives (1.11/0.9187-1)*1000 ≈
                // 208. None of it is counted as recoverable and no auxiliary energy is booked.
                // Both outgoing-heat arrays equal the heat the generator must hand over.
                bypass_eta_calculation:
                for (short month = 0; month < 12; month++)
                {
                    pGenerator.ResultsEnergy.fQ_x[month] = (pGenerator.ff_HsHi / _hHDComponent.Eta_h_gen[month] - 1.0F) * pOP.Monthly[month].fQ_x_outg; //DIN18599-5_2011E.pdf S.21 Gleichung 62
                    pGenerator.ResultsEnergy.fQ_I_x[month] = 0.0F;
                    pGenerator.ResultsEnergy.fQ_x_aux[month] = 0.0F;
               
                    pGenerator.fQ_outg_g[month] = pOP.Monthly[month].fQ_x_outg;
                    pGenerator.fQ_outg_h_g[month] = pOP.Monthly[month].fQ_x_outg;
                }
               
            }
            else
            {
                // The error is raised only when an event sink exists; in either case the
                // component's monthly arrays are left untouched.
                if (this.theAdditionalInterfaces.theEvents != null)
                {
                    this.theAdditionalInterfaces.theEvents.TriggerError(pGenerator.strObjectID, pGenerator.strName, Events.EventType.Etherror, "P58_Calculator_Error_0029",
                        Resources.Strings.P58_Calculator_Error_0029, true);
                }
            }
        }

        /// <summary>
        /// Decentral fuel heaters book their loss as a fixed fraction of fQ_x_b, chosen by stove
        /// type and for some types by age. Gas stoves instead use a split into direct and indirect
        /// heat shares. The recoverable loss and auxiliary energy are zero for every month.
        /// </summary>
        protected override void Calculate_FuelDecentral_heating(P58HeatGeneratorComponent pGenerator, P5OperatingData pOP)
        {
            P5HeatGeneratorFuelDecentral generator = (P5HeatGeneratorFuelDecentral)(pGenerator.Generator);

            for (short month = 0; month < 12; month++)
            {
                // The switch sits inside the month loop, so the generator fields set in the
                // gas-stove case are rewritten with the same values every month.
                switch (generator.enumFuelDecentralType)
                {
                    case TypeHGDecentralFuel.HeatingRoomStove:
                    case TypeHGDecentralFuel.OpenFire:
              
                        // sGeneratorAge is compared as a year. Units from 1985 or earlier take the
                        // higher factor. Example: a room stove from 1990 with fQ_x_b 500 gets
                        // 0.34*500 = 170.
                        if (generator.sGeneratorAge > 1985)
                        {
                            pGenerator.ResultsEnergy.fQ_x[month] = 0.34F * pOP.Monthly[month].fQ_x_b; //DIN18599-5_2011E.pdf S.15 Berechnungsschritt 27 Wärmeerzeuger (Heizssytem 4 bzw. 5 bzw. 6)
                        }
                        else
                        {
                            pGenerator.ResultsEnergy.fQ_x[month] = 0.4F * pOP.Monthly[month].fQ_x_b;//DIN18599-5_2011E.pdf S.15 Berechnungsschritt 27 Wärmeerzeuger (Heizssytem 4 bzw. 5 bzw. 6)
                        }
                        break;
                    case TypeHGDecentralFuel.HeatingRoomStoveWall:
                   
                        if (generator.sGeneratorAge > 1985)
                        {
                            pGenerator.ResultsEnergy.fQ_x[month] = 0.4F * pOP.Monthly[month].fQ_x_b; //DIN18599-5_2011E.pdf S.15 Berechnungsschritt 27 Wärmeerzeuger (Heizssytem 4 bzw. 5 bzw. 6)
                        }
                        else
                        {
                            pGenerator.ResultsEnergy.fQ_x[month] = 0.47F * pOP.Monthly[month].fQ_x_b; //DIN18599-5_2011E.pdf S.15 Berechnungsschritt 27 Wärmeerzeuger (Heizssytem 4 bzw. 5 bzw. 6)
                        }
                        break;
                    // Fillable stoves use a single factor with no age split.
                    case TypeHGDecentralFuel.StoveFillableOldBuilding:

                        pGenerator.ResultsEnergy.fQ_x[month] = 0.55F * pOP.Monthly[month].fQ_x_b; //DIN18599-5_2011E.pdf S.15 Berechnungsschritt 27 Wärmeerzeuger (Heizssytem 4 bzw. 5 bzw. 6)
                        break;
                    case TypeHGDecentralFuel.StoveFillableNewBuilding:

                        pGenerator.ResultsEnergy.fQ_x[month] = 0.6F * pOP.Monthly[month].fQ_x_b; //DIN18599-5_2011E.pdf S.15 Berechnungsschritt 27 Wärmeerzeuger (Heizssytem 4 bzw. 5 bzw. 6)
                        break;
                    case TypeHGDecentralFuel.GasStoveConvectic:
                    case TypeHGDecentralFuel.GasStoveConvecticRadiator:

                        // The direct share is fixed at 0.1, and the indirect share follows from
                        // the ratio of the indirect and direct split factors. Example: convective
                        // gives 0.1*0.63/0.37 ≈ 0.170, and with radiator it gives 0.1*0.7/0.3 ≈
                        // 0.233.
                        generator.falpha_h_gen_direct = 0.1F;
                        if (generator.enumFuelDecentralType == TypeHGDecentralFuel.GasStoveConvectic)
                        {
                            generator.ff_gen_indirect = 0.63F;
                            generator.ff_h_gen_direct =  0.37F;
                        }
                        else // GasStoveConvecticRadiator
                        {
                            generator.ff_gen_indirect = 0.7F;
                            generator.ff_h_gen_direct = 0.3F;
                        }
                        generator.falpha_h_gen_indirect = (generator.falpha_h_gen_direct * generator.ff_gen_indirect) / generator.ff_h_gen_direct; //DIN18599-5_2011E.pdf S.15 Berechnungsschritt 27 Wärmeerzeuger (Heizssytem 4 bzw. 5 bzw. 6)
                        // Loss combines the indirect part of the handed-over heat with the base
                        // demand plus the area-scaled direct emission term, both weighted by 0.55.
                        // Example: fQ_x_outg 1000, alpha 0.170, fQ_x_b 400, fq_h_ce_direct 0:
                        // 0.55*1000*0.170 + 0.55*400 ≈ 93.6 + 220 = 313.6.
                        pGenerator.ResultsEnergy.fQ_x[month] = 0.55F * pOP.Monthly[month].fQ_x_outg * generator.falpha_h_gen_indirect + 0.55F * (pOP.Monthly[month].fQ_x_b + generator.fq_h_ce_direct * pOP.fA_NGF); //DIN18599-5_2011E.pdf S.15 Berechnungsschritt 27 Wärmeerzeuger (Heizssytem 4 bzw. 5 bzw. 6)
                        pGenerator.fQ_outg_h_g[month] = (generator.falpha_h_gen_indirect + generator.falpha_h_gen_direct) * pOP.Monthly[month].fQ_x_outg;

                        break;
                    default:
                        break;
                }
                pGenerator.ResultsEnergy.fQ_I_x[month] = 0.0F;
                pGenerator.ResultsEnergy.fQ_x_aux[month] = 0.0F;
            
                pGenerator.fQ_outg_g[month] = pOP.Monthly[month].fQ_x_outg;
                pGenerator.fQ_outg_h_g[month] = pOP.Monthly[month].fQ_x_outg;
            }
        }
        

        /// <summary>
        /// With point-to-point control the electric DHW generator has no generation loss. Any other
        /// control type loses 1% of the DHW heat handed over; for example, 2000 gives 20. No share
        /// is recoverable and no auxiliary energy is booked.
        /// </summary>
        protected internal override void Calculate_Electric_DHW(P58HeatGeneratorComponent pGenerator, P8OperatingData pOP)
        {
            for (short month = 0; month < 12; month++)
            {
                // The `as` cast is done every month. Generator must be a P8DHWGeneratorElectric,
                // or the member access fails on null.
                if ((pGenerator.Generator as P8DHWGeneratorElectric).enumControlType == TypeDHWHotWaterGeneratorElectricControlType.PointToPoint) //punktgenau
                {
                    pGenerator.ResultsEnergy.fQ_x[month] = 0.0F;
                }
                else
                {
                    pGenerator.ResultsEnergy.fQ_x[month] = 0.01F * pOP.Monthly[month].fQ_w_outg; //DIN18599-5_2011E.pdf S.16 Berechnungsschritt 28
                }
                pGenerator.ResultsEnergy.fQ_I_x[month] = 0.0F;
                pGenerator.ResultsEnergy.fQ_x_aux[month] = 0.0F;
           
                pGenerator.fQ_outg_g[month] = pOP.Monthly[month].fQ_w_outg;
                pGenerator.fQ_outg_w_g[month] = pOP.Monthly[month].fQ_w_outg;
            }
        }

        /// <summary>
        /// Works out kappa, the share of DHW heat the station can supply from the linked heating
        /// circuit's mean temperature, and splits the monthly DHW output between the station and
        /// the backup heater.
        /// </summary>
        protected internal override void Calculate_DHWStation(P8DHWGeneratorStationComponent pGenerator, P8OperatingData pOP, P8DHWGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            
                P8DHWGeneratorStation generator = (P8DHWGeneratorStation)pGenerator.Generator;
                // A design temperature difference of zero or more is used, and a negative one
                // means not set, which falls back to 5. The result is stored on the generator.
                generator.fDeltaThetaDiff = generator.fDeltaThetaDiff_design > -0.0001F? generator.fDeltaThetaDiff_design : 5.0F;
                // Kappa is measured across the range from 10 to 45, a span of 35.
                float fthetas_WwO = 10; // temperature brackets of column 5 figure 29 according to the daily schedules
                float fthetas_ww_WST = 45.0F;

                // A mean circuit temperature of exactly 0 is treated as not set. It is replaced by
                // the midpoint of the two configured temperatures, and that value is stored on the
                // linked heating unit so later calculations reuse it. Example: 35 and 55 give 45.
                if (pGenerator.LinkedHeatingUnit.OperatingData.ftheta_HK_A == 0.0F)
                {
                    pGenerator.LinkedHeatingUnit.OperatingData.ftheta_HK_A = (pGenerator.LinkedHeatingUnit.OperatingData.Configuration.ftheta_RA + pGenerator.LinkedHeatingUnit.OperatingData.Configuration.ftheta_VA) / 2.0F; // DIN18599-5_2011E.pdf S.16 Berechnungsschritt 29 Warmwasserstation
                }
                float ftheta_HK_A = pGenerator.LinkedHeatingUnit.OperatingData.ftheta_HK_A;

                // Kappa is (circuit temperature - difference - 10) / 35, then clamped to 0..1.
                // Example: 45 and 5 give 30/35 ≈ 0.857, and 60 gives 45/35 ≈ 1.29, clamped to 1. A
                // circuit at 15 or below with difference 5 gives 0, so the backup supplies
                // everything.
                pGenerator.Kappa.fValue = ((ftheta_HK_A - generator.fDeltaThetaDiff - fthetas_WwO) / (fthetas_ww_WST - fthetas_WwO));
                pGenerator.Kappa.fValue = Math.Min(1.0F, pGenerator.Kappa.fValue);
                pGenerator.Kappa.fValue = Math.Max(0.0F, pGenerator.Kappa.fValue);
                // The 0.9999 tolerance absorbs float rounding at full coverage. Partial coverage
                // raises error 0042 unless an electric backup heater is present.
                if (pGenerator.Kappa.fValue < 0.9999F)
                {
                    if (this.theAdditionalInterfaces.theEvents != null && !generator.bBackupHeatingElectric)
                        theAdditionalInterfaces.theEvents.TriggerError(pGenerator.strObjectID, pGenerator.strName, Events.EventType.Etherror, "P58_Calculator_Error_0042", Resources.Strings.P58_Calculator_Error_0042, false);
                }

                for (short month = 0; month < 12; month++)
                {
                    // Kappa comes from a single annual temperature, so every month gets the same
                    // value.
                    pGenerator.Kappa[month] = pGenerator.Kappa.fValue; //DIN18599-5_2011E.pdf S.16 Gleichung 64
                    pGenerator.fQ_outg_g[month] = pGenerator.fQ_outg_w_g[month] = pOP.Monthly[month].fQ_w_outg;
                    // The station and backup parts always add up to the month's fQ_w_outg.
                    // Example: 1000 with kappa 0.857 splits into 857 and 143.
                    pGenerator.Q_w_outg_WST[month] = pOP.Monthly[month].fQ_w_outg * pGenerator.Kappa[month];
                    pGenerator.Q_w_outg_bu[month] = pOP.Monthly[month].fQ_w_outg * (1 - pGenerator.Kappa[month]);
                }

                pGenerator.AddUp();
        }
        /// <summary>
        /// Adds 40 of ignition energy per unit per month to the existing loss and recoverable-loss
        /// values. Because it adds with +=, those arrays must already hold the base values, and
        /// running it twice would count the ignition energy twice. Example: 3 units add 120 every
        /// month to both arrays.
        /// </summary>
        protected internal override void Calculate_GasFlowHeater(P8DHWGeneratorGasFlowHeaterComponent pGenerator, P8OperatingData pOP, P8DHWGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            // With `as`, a Generator of another type gives null, and sNumberOfUnits then throws
            // inside the loop.
            P8DHWGeneratorGasFlowHeater generator = pGenerator.Generator as P8DHWGeneratorGasFlowHeater;

            for (short month = 0; month < 12; month++)
            {
                pGenerator.Q_w_zuend[month] = 40.0F * generator.sNumberOfUnits;
                pGenerator.ResultsEnergy.fQ_x[month] += pGenerator.Q_w_zuend[month];
                pGenerator.ResultsEnergy.fQ_I_x[month] += pGenerator.Q_w_zuend[month];
            }

            pGenerator.AddUp();
        }
        /// <summary>
        /// Computes the district heating substation's reference output, its secondary-side
        /// temperatures and its monthly losses and auxiliary energy. Heating and DHW substations
        /// take different branches, chosen by pType.
        /// </summary>
        protected internal override void Calculate_District_heating_DHW(P58HeatGeneratorDistrictComponent pDistrict, P58OperatingData pOP, HeatingDHW pType)
        {
            int[] sDaysMonth = new int[12];
            sDaysMonth = Utilities.GetDaysPerMonth();

            #region Calculation of reference heat output phi_DS
            // A heating substation with a linked generator takes the larger of the two nominal
            // outputs rather than their sum. Example: 20 and 15 give 20.
            if (pType == HeatingDHW.Heating && pDistrict.LinkedGenerator != null)
            {
                pDistrict.fphi_DS = Math.Max(pDistrict.fQdot_N, pDistrict.LinkedGenerator.fQdot_N); //DIN18599-5_2011E.pdf S.17 Berechnungsschritt 30 - Fernwärme (allgemein) NOTE: Better to use Max (heating.N,hot water N) than just add them, as the exact maximum is not known.
            }
            else
            {
                pDistrict.fphi_DS = pDistrict.fQdot_N; //DIN18599-5_2011E.pdf S.17 Berechnungsschritt 30 - Fernwärme (allgemein)
            }
            #endregion

            #region Determine secondary temperature time course Theta_DS (Heizwasser-Sekundärseitig) & (Warmwasser-Sekundärseitig), relevant for heat losses
            // pOP is cast according to pType, so it must be P5OperatingData for heating and
            // P8OperatingData for DHW, or the cast throws.
            P5OperatingData opHeating;
            P8OperatingData opDHW;

            switch (pType)
            {
                case HeatingDHW.Heating:
                    opHeating = (P5OperatingData)pOP;
                    for (short month = 0; month < 12; month++)
                    {
                        // A secondary temperature above 0.0001 is taken as defined for that month;
                        // otherwise the indoor heating setpoint stands in for it.
                        if (opHeating.Monthly[month].ftheta_HK_UESV > 0.0001F)//For cases where they are defined,
                        {
                            pDistrict.Theta_sek_DS[month] = opHeating.Monthly[month].ftheta_HK_UESV; //NOTE: To avoid a high-rise building with the district heating substation and floor heating being simulated with 55°C instead of 35 (first iteration temperature), opHeating.Monthly[month].ftheta_HK_UESV is used
                        }
                        else
                        {
                            pDistrict.Theta_sek_DS[month] = opHeating.ftheta_i_h_soll; //DIN18599-5_2011E.pdf S.17 Berechnungsschritt 30 - Fernwärme (allgemein)
                        }
                    }
                    break;
                case HeatingDHW.DHW:
                    // For DHW the secondary temperature is the same for every month and comes from
                    // the storage mean temperature in the method parameters.
                    pDistrict.Theta_sek_DS.SetConstantValues(this.theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_storage()); //DIN18599-5_2011E.pdf S.18 Berechnungsschritt 30 - Fernwärme DS für Nachheizung (Warmwasserzirkulationssystem - Fernwärme) <= chapter 30.4 and 30.7
                    break;
            }
            #endregion

            // This call receives the secondary temperatures filled above, so the switch must run
            // first. The loss loop below then reads fH_DS and Theta_DS.
            base.Parameter_DistrictHeatingDHW(pDistrict, pDistrict.Theta_sek_DS);              // DIN18599-5_2011E.pdf S.17-19 Berechnungsschritt 30 - Fernwärme (general, heating and hot water)

            for (short month = 0; month < 12; month++)
            {
                switch (pType)
                {
                    case HeatingDHW.Heating:
                        opHeating = (P5OperatingData)pOP;
                        // Monthly loss is the loss coefficient times the temperature excess over
                        // the surroundings, scaled by the month's share of the year. Example:
                        // fH_DS 0.5, Theta_DS 60, ambient 20, 31 days: 0.5*40*31/365 ≈ 1.70. All
                        // of it counts as recoverable.
                        pDistrict.ResultsEnergy.fQ_x[month] = pDistrict.fH_DS * (pDistrict.Theta_DS[month] - pDistrict.AmbientTemperature.ftheta_i[month]) * sDaysMonth[month] / 365.0F; //DIN18599-5_2011E.pdf S.18 Gleichung 65
                        pDistrict.ResultsEnergy.fQ_I_x[month] = pDistrict.ResultsEnergy.fQ_x[month];

                        pDistrict.fQ_outg_g[month] = opHeating.Monthly[month].fQ_x_outg;
                        pDistrict.fQ_outg_h_g[month] = opHeating.Monthly[month].fQ_x_outg;

                        break;
                    case HeatingDHW.DHW:
                        opDHW = (P8OperatingData)pOP;
                        // A DHW substation without a linked generator books its own loss like a
                        // heating one. With a linked generator, loss, recoverable loss and
                        // auxiliary energy are all zero for the DHW side.
                        if (pDistrict.LinkedGenerator == null)
                        {
                            pDistrict.ResultsEnergy.fQ_x[month] = pDistrict.fH_DS * (pDistrict.Theta_DS[month] - pDistrict.AmbientTemperature.ftheta_i[month]) * sDaysMonth[month] / 365.0F; //DIN18599-5_2011E.pdf S.18 Gleichung 65
                            pDistrict.ResultsEnergy.fQ_I_x[month] = pDistrict.ResultsEnergy.fQ_x[month];
                        }
                        else
                        {
                            pDistrict.ResultsEnergy.fQ_x[month] = 0.0F;
                            pDistrict.ResultsEnergy.fQ_x_aux[month] = 0.0F;
                            pDistrict.ResultsEnergy.fQ_I_x[month] = 0.0F;
                        }
                        pDistrict.fQ_outg_g[month] = opDHW.Monthly[month].fQ_w_outg;
                        pDistrict.fQ_outg_w_g[month] = opDHW.Monthly[month].fQ_w_outg; //DIN18599-5_2011E.pdf S.18 Anhang D.1
                        break;
                }
                // Auxiliary energy is set here for both types, since the heating branch above does
                // not set it. Control inside the station costs 10 per month, except for a DHW
                // substation with a linked generator, which stays at 0.
                if (pDistrict.bControlInsideStation)
                {
                    if (pType == HeatingDHW.DHW && pDistrict.LinkedGenerator != null) //DIN18599-8_2011E Anhang C
                    {
                        pDistrict.ResultsEnergy.fQ_x_aux[month] = 0.0F;
                    }
                    else
                    {
                        pDistrict.ResultsEnergy.fQ_x_aux[month] = 10.0F; // DIN18599-5_2011E.pdf S.18 Berechnungsscritt 31 - Auxiliary energy of control inside district heating station
                    }
                }
                else
                {
                    pDistrict.ResultsEnergy.fQ_x_aux[month] = 0.0F;
                }
            
            }
        }

        /// <summary>
        /// Computes three monthly auxiliary energies of a ventilation unit: fans, control, and
        /// electrical frost-protection preheating. Each one is zeroed for all months when its flag
        /// is off.
        /// </summary>
        protected internal override void CalculateRVSystem(P6RVSystemUnit pUnit, DIN18599Building pBuilding)
        {
            // The flag turns true if any related heat-air circuit has no distributions. When no
            // circuit array is returned it stays false.
            bool bHasNoHeatDistrict = false;
            P6HeatAirCircuit[] cHeatAirs = pBuilding.UnitCircuitInterrelation.GetAllRelatedCircuitsHeatAirRV(pUnit.strObjectID);
            if (cHeatAirs != null)
            {
                foreach (P6HeatAirCircuit circuit in cHeatAirs)
                {
                    bHasNoHeatDistrict = bHasNoHeatDistrict || circuit.Distributions.Count == 0;
                }
            }

            P5OperatingData op = pUnit.OperatingData;

            #region Auxiliary energy of ventilation with fans
            if (pUnit.bCalculateAuxiliaryEnergyFans)
            {
                // Periodic defrosting adds 20% to fan energy through the (1 + ff_EWUET) factor;
                // any other mode adds nothing.
                if (pUnit.enumDefrostingOperation == TypeRVDefrostingOperation.Periodical)
                {
                    pUnit.ff_EWUET = 0.2f; //DIN18599-5_2011E.pdf S.21 Berechnungsschritt 35 Gleichung 66
                }
                else
                {
                    pUnit.ff_EWUET = 0.0f; //DIN18599-5_2011E.pdf S.21 Berechnungsschritt 35 Gleichung 66
                }

                // The standard helpers return either the entered value or a default, and the
                // result is stored back on the unit for the formula below.
                pUnit.ff_z = base.Standard_f_z(pUnit.bf_z_Standard, pUnit.ff_z);
                pUnit.fp_el_Vent = base.Standard_p_el_Vent(pUnit.bp_el_Vent_Standard, pUnit.fp_el_Vent, op.enRVSystem, bHasNoHeatDistrict, op.RVConfiguration.bHeatPumpSinkAir, pUnit.bRVHeatExchanger, pUnit.enumFanType, op.RVConfiguration.sSystemAge);

                for (short month = 0; month < 12; month++)
                {
                    float f_V_mech = 0.0f;
                    // The larger of the supply and exhaust mechanical flows sets the fan load.
                    f_V_mech = (float)Math.Max(op.Monthly[month].fVdot_mech_mth, op.Monthly[month].fVdot_mech_ABL_mth);
                    // Fan energy is power times flow times monthly and daily run time, scaled by
                    // the correction factor and divided by 1000. Example: ff_EWUET 0.2, fp_el_Vent
                    // 0.45, flow 150, 30 and 24 for the two times, ff_z 1: 1.2*0.45*150*30*24/1000
                    // = 58.32.
                    pUnit.fQ_Vent_aux[month] = (1.0f + pUnit.ff_EWUET) * pUnit.fp_el_Vent * f_V_mech * op.Monthly[month].ft_rv_mech_mth * op.ft_rv_mech_day * pUnit.ff_z / 1000.0f;
                }
            }
            else
            {
                pUnit.fQ_Vent_aux.SetConstantValues(0);
            }
            #endregion

            #region Auxiliary energy of heating load/flow/air temperature or rotary speed control
            if (pUnit.bCalculateAuxiliaryEnergyControl)
            {
                for (short month = 0; month < 12; month++)
                {
                    // Control energy is the fixed control power over the same run times, divided
                    // by 1000. It does not depend on air flow.
                    pUnit.fQ_Reg_aux[month] = pUnit.fP_el_Reg * op.Monthly[month].ft_rv_mech_mth * op.ft_rv_mech_day / 1000.0f;
                }
            }
            else
            {
                pUnit.fQ_Reg_aux.SetConstantValues(0);
            }
            #endregion

            #region Auxiliary energy of electrical preheating

            if (pUnit.bElectricalPreheating)
            {

                float[] fFGtVorw = new float[12];

                // The monthly factors depend on the frost-protection activation temperature and
                // are copied onto the unit, so they can be read after the call.
                fFGtVorw = this.theAdditionalInterfaces.theP6MethodParameters.Get_F_Gt_Vorw(pUnit.ftheta_ActivationFrostPrevention);

                for (short month = 0; month < 12; month++)
                {
                    pUnit.fF_Gt_Vorw[month] = fFGtVorw[month];
                    // Preheating energy is the mechanical supply flow times 0.34 times the monthly
                    // factor, divided by 1000. Example: flow 150 with a factor of 1000 gives 51.
                    pUnit.fQ_Vorw_aux[month] = op.Monthly[month].fVdot_mech_mth * 0.34f * pUnit.fF_Gt_Vorw[month] / 1000.0f;
                }
            }
            else
            {
                pUnit.fQ_Vorw_aux.SetConstantValues(0);
            }
            #endregion
        }

       

        #endregion
           
        #region "REUSABLEINTERFACE

        /// <summary>
        /// Returns pP_aux_100 unchanged when pStandard is false. Otherwise it returns (A +
        /// B*pQdot_N^n)/1000, with A, B and n chosen by boiler type, subtype, burner type or
        /// biomass feed type. Unmatched cases keep the starting defaults of 0, 45 and 0.48.
        /// Example: a gas boiler at 20 gives 45*20^0.48 ≈ 45*4.21 ≈ 189.5, and /1000 ≈ 0.19.
        /// </summary>
        protected internal override float Standard_P_aux_100(bool pStandard, float pP_aux_100, short pType, short pTypeAdditional, short pGeneratorAge, float pQdot_N, short pCondensingBurnerType, short pBiomassBurnerType, bool pBiomassBoilerAutomaticNoBufferStorage)
        {
            float fResult = 0.0F;

            if (pStandard)
            {
                // These starting values also stay in effect when a nested switch finds no matching
                // case, for example a GasOil boiler with an unlisted subtype or burner type.
                float fAParameter = 0.0F;
                float fBParameter = 45.0F;
                float fBParameterExponent = 0.48F;

                switch ((HgBoilerType)pType)
                {
                    case HgBoilerType.GasOil:
                        {
                            switch ((HgStandardLowTemperatureBoilerType)pTypeAdditional)
                            {
                                case HgStandardLowTemperatureBoilerType.FloorStanding:
                                case HgStandardLowTemperatureBoilerType.Compact:
                                case HgStandardLowTemperatureBoilerType.Premix:
                                    {
                                        // Only the condensing burner type refines the GasOil case;
                                        // subtypes not listed keep the defaults.
                                        switch ((HceBurnerType)pCondensingBurnerType)
                                        {
                                            case HceBurnerType.NoncontinouslyVariable:
                                                {
                                                    // The 250 threshold is exclusive, so pQdot_N of
                                                    // exactly 250 takes the larger linear pair. Example:
                                                    // 100 gives 40+0.35*100 = 75, that is 0.075; 300
                                                    // gives 80+0.70*300 = 290, that is 0.29.
                                                    if (pQdot_N < 250.0F)
                                                    {
                                                        fAParameter = 40.0F;
                                                        fBParameter = 0.35F;
                                                        fBParameterExponent = 1.0F;
                                                    }
                                                    else
                                                    {
                                                        fAParameter = 80.0F;
                                                        fBParameter = 0.70F;
                                                        fBParameterExponent = 1.0F;
                                                    }
                                                    break;
                                                }
                                            case HceBurnerType.ContinouslyVariable:
                                                {
                                                    fAParameter = 0.0F;
                                                    fBParameter = 45.0F;
                                                    fBParameterExponent = 0.48F;
                                                    break;
                                                }
                                        }
                                        break;
                                    }
                            }
                            break;
                        }
                    case HgBoilerType.Biomass:
                        {
                            switch ((HgBiomassBlowerType)(pBiomassBurnerType))
                            {
                                // Biomass uses a linear law: A 40 with slope 2 for logs and chips,
                                // or slope 3 for pellets. Example: pellets at 30 give (40+90)/1000
                                // = 0.13.
                                case HgBiomassBlowerType.WoodLogsContinousOperation:
                                case HgBiomassBlowerType.WoodLogsBatchOperation:
                                    {
                                        fAParameter = 40.0F;
                                        fBParameter = 2.0F;
                                        fBParameterExponent = 1.0F;
                                        break;
                                    }
                                case HgBiomassBlowerType.WoodPelletsOnOperation:
                                case HgBiomassBlowerType.WoodPelletsOnOffOperation:
                                    {
                                        fAParameter = 40.0F;
                                        fBParameter = 3.0F;
                                        fBParameterExponent = 1.0F;
                                        break;
                                    }
                                case HgBiomassBlowerType.WoodChips:
                                    {
                                        fAParameter = 40.0F;
                                        fBParameter = 2.0F;
                                        fBParameterExponent = 1.0F;
                                        break;
                                    }
                            }
                            break;
                        }
                    case HgBoilerType.Gas:
                        {
                            fAParameter = 0.0F;
                            fBParameter = 45.0F;
                            fBParameterExponent = 0.48F;
                            break;
                        }
                    case HgBoilerType.Electrical:
                        {
                            // B 0 and exponent 0 make the power term 0*1, so electrical boilers
                            // always get 15/1000 = 0.015 whatever their output, even at output 0,
                            // since Math.Pow(0, 0) is 1.
                            fAParameter = 15.0F;
                            fBParameter = 0.0F;
                            fBParameterExponent = 0.0F;
                            break;
                        }
                    case HgBoilerType.Solid:
                    case HgBoilerType.SolidComb:
                        {
                            fAParameter = 0.0F;
                            fBParameter = 45.0F;
                            fBParameterExponent = 0.48F;
                            break;
                        }
                    case HgBoilerType.Standard:
                        {
                            // For standard boilers only the floor-standing subtype uses the
                            // size-dependent linear law; compact and premix use the power law.
                            switch ((HgStandardLowTemperatureBoilerType)pTypeAdditional)
                            {
                                case HgStandardLowTemperatureBoilerType.FloorStanding:
                                    {
                                        if (pQdot_N < 250.0F)
                                        {
                                            fAParameter = 40.0F;
                                            fBParameter = 0.35F;
                                            fBParameterExponent = 1.0F;
                                        }
                                        else
                                        {
                                            fAParameter = 80.0F;
                                            fBParameter = 0.70F;
                                            fBParameterExponent = 1.0F;
                                        }
                                        break;
                                    }
                                case HgStandardLowTemperatureBoilerType.Compact:
                                case HgStandardLowTemperatureBoilerType.Premix:
                                    {
                                        fAParameter = 0.0F;
                                        fBParameter = 45.0F;
                                        fBParameterExponent = 0.48F;
                                        break;
                                    }
                            }
                            break;
                        }
                    case HgBoilerType.LowTemperature:
                        {
                            fAParameter = 0.0F;
                            fBParameter = 45.0F;
                            fBParameterExponent = 0.48F;
                            break;
                        }
                    default:
                        {
                            fAParameter = 0.0F;
                            fBParameter = 45.0F;
                            fBParameterExponent = 0.48F;
                            break;
                        }
                }
                // Exponent 1 makes the formula linear in output, while 0.48 makes it grow more
                // slowly than output. The division by 1000 scales the result down by a factor of
                // 1000.
                fResult = (fAParameter + fBParameter * (float)Math.Pow(pQdot_N, fBParameterExponent)) / 1000.0F;

                return fResult;
            }
            else
            {
                return pP_aux_100;
            }
        }
        #endregion
    }

}
