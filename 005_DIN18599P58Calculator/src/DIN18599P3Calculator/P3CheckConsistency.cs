/*
 * Checks and prepares the input of air handling units before the ventilation calculation. A run
 * first replaces each unit's result object. Then, zone by zone, it copies the conditioning,
 * humidification, air-side and volume flow control flags onto the linked unit, adds the zones'
 * volume flows to it and raises its operating times to the zones' maximum. Per unit, missing fan
 * inputs are reported through the event interface. A lower and upper system identifier and an
 * interpolation factor are derived from the heat recovery rate, the humidification and the
 * recovery control type. Several zones write into the same unit results by OR, sum and maximum, so
 * the reset has to come before the collecting steps.
 */
using System;
using System.Collections.Generic;

using DIN18599DataModel;
using P0 = DIN18599DataModel.P0GeneralModel;
using P3 = DIN18599DataModel.P3AirConditioning;
using P7 = DIN18599DataModel.P7Cooling;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P3AirConditioning;
using DIN18599DataModel.P7Cooling;
using DIN18599DataModel.DIN18599Enumerations;
using static DIN18599DataModel.DIN18599Enumerations.P2Enums;
using static DIN18599DataModel.DIN18599Enumerations.P3Enums;

namespace DIN18599P3Calculator
{
    /// <summary>
    /// Die Klasse P3CheckConsistency soll die Konsistenz der Eingabedaten der RLT-Geräte überprüfen
    /// </summary>
    public class P3CheckConsistency
    {
        /// <summary>
        /// Schnittstelle zu übergeordneten Programmiervorgaben.
        /// </summary>
        internal BeldeRen.AdditionalInterfaces theAdditionalInterfaces;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="pAdditionalInterfaces">Schnittstelle zu übergeordneten Programmiervorgaben.</param>
        public P3CheckConsistency(BeldeRen.AdditionalInterfaces pAdditionalInterfaces)
        {
            // Schnittstelle zu übergeordneten Programmiervorgaben.
            theAdditionalInterfaces = pAdditionalInterfaces;
        }

        //Setzt die P3-Ergebnisse jedes Klimatisierungssystems zurück
        public void CheckLinksToACSystemUnit(P0.DIN18599Building pBuilding)
        {
            // Every unit gets a fresh result object, so the flags set to true, the volume flows
            // added and the operating times raised by the collect methods below start from the new
            // object's initial values rather than from an earlier run.
            foreach (var unit in pBuilding.UnitAC.Values)
            { 
                unit.P3ResultsForUnit = new P3ResultsACUnit();
            }
        }

        /// <summary>
        /// Checks a constant volume unit. Duct pressure loss and overall fan efficiency are only
        /// required for a side that has air but no specific fan power entered. Each missing item
        /// appends one line to a single message, and one error event with code 27 is raised at the
        /// end if anything was missing.
        /// </summary>
        private void CheckConsistencyKVS(P0.DIN18599Building pBuilding, P7ACSystemUnit pUnit, P3ResultsACUnit pP3ResUnit)
        {
            string strMessage = "";
            bool bError = false;
            // The 0.0001 threshold treats zero, negative and tiny values as missing; e.g.
            // fP_sfp_ZUL 0 with fdelta_p_ac_ZUL 0 and feta_ZUL 0.6 reports only the pressure loss
            // line.
            if (pP3ResUnit.bHasSupplyAir && pUnit.fP_sfp_ZUL < 0.0001f)
            {
                if (pUnit.fdelta_p_ac_ZUL < 0.0001f)
                {
                    bError = true;
                    strMessage += "Gesamtdruckverlust des Zuluftkanalnetzes  bei Auslegungsvolumenstrom. delta_p_ac_ZUL;\r\n";
                }
                if (pUnit.feta_ZUL < 0.0001f)
                {
                    bError = true;
                    strMessage += "Gesamtwirkungsgrad vom Ventilator, Übertragungssystem, Motor und Drehzahlregelung. eta_ZUL;\r\n";
                }
            }
            if (pP3ResUnit.bHasExhaustAir && pUnit.fP_sfp_ABL < 0.0001f)
            {
                if (pUnit.fdelta_p_ac_ABL < 0.0001f)
                {
                    bError = true;
                    strMessage += "Gesamtdruckverlust des Abluftkanalnetzes bei Auslegungsvolumenstrom. delta_p_ac_ABL;\r\n";
                }
                if (pUnit.feta_ABL < 0.0001f)
                {
                    bError = true;
                    strMessage += "Gesamtwirkungsgrad vom Ventilator, Übertragungssystem, Motor und Drehzahlregelung. eta_ABL;\r\n";
                }
            }
            // The last argument is false here, whereas the VVS check passes true.
            if (bError && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pUnit.strObjectID, pUnit.strName, 27, "P3_Calculator_Error_0003", strMessage, false);
            }
        }

        /// <summary>
        /// Checks a variable volume unit. Unlike the KVS check, pressure loss, efficiency and the
        /// constant pressure loss of the variable-resistance duct section are required on every
        /// side that has air, whatever specific fan power is entered.
        /// </summary>
        private void CheckConsistencyVVS(P0.DIN18599Building pBuilding, P7ACSystemUnit pUnit, P3ResultsACUnit pP3ResUnit)
        {
            string strMessage = "";
            bool bError = false;
            // Supply side values are checked only when the unit has supply air, exhaust side
            // values only when it has exhaust air.
            if (pP3ResUnit.bHasSupplyAir)
            {
                if (pUnit.fdelta_p_ac_ZUL < 0.0001f)
                {
                    bError = true;
                    strMessage += "Gesamtdruckverlust des Zuluftkanalnetzes  bei Auslegungsvolumenstrom. delta_p_ac_ZUL;\r\n";
                }
                if (pUnit.feta_ZUL < 0.0001f)
                {
                    bError = true;
                    strMessage += "Gesamtwirkungsgrad vom Ventilator, Übertragungssystem, Motor und Drehzahlregelung. eta_ZUL;\r\n";
                }
                if (pUnit.fdelta_p_const_ZUL < 0.0001f)
                {
                    bError = true;
                    strMessage += "konstanter Druckverlustes des Teil-Kanalnetzes mit variablem Wiederstand. delta_p_const_ZUL;\r\n";
                }
            }
            if (pP3ResUnit.bHasExhaustAir)
            {
                if (pUnit.fdelta_p_ac_ABL < 0.0001f)
                {
                    bError = true;
                    strMessage += "Gesamtdruckverlust des Abluftkanalnetzes bei Auslegungsvolumenstrom. delta_p_ac_ABL;\r\n";
                }
                if (pUnit.feta_ABL < 0.0001f)
                {
                    bError = true;
                    strMessage += "Gesamtwirkungsgrad vom Ventilator, Übertragungssystem, Motor und Drehzahlregelung. eta_ABL;\r\n";
                }
                if (pUnit.fdelta_p_const_ABL < 0.0001f)
                {
                    bError = true;
                    strMessage += "konstanter Druckverlustes des Teil-Kanalnetzes mit variablem Wiederstand. delta_p_const_ABL;\r\n";
                }
            }
            if (bError && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pUnit.strObjectID, pUnit.strName, 27, "P3_Calculator_Error_0003", strMessage, true);
            }
        }
        /// <summary>
        /// Ermittelt bei VVS-NGF die maximalen Volumenströme der mechanischen Lüftung.
        /// </summary>
        /// <param name="pBuilding"></param>
        /// <param name="pZone"></param>
        /// <param name="pP3Res"></param>
        protected internal void CheckDesignAirVolumeFlowsForVVS(P0.DIN18599Building pBuilding, P0.P0Zone pZone, P3ResultsZone pP3Res)
        {
            P3ResultsParameterMechanicalVentilationNonResidential theAirResults = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation;
            //Wenn keine Lüftung in der Zone dann return
            if (!pZone.ResultsParameterZone.IsVentilated)
            {
                // Unventilated zones are left untouched.
                return;
            }
            //Wenn keine VVS-NGF dann return;
            if (!theAirResults.bIsVVS_VVS_ForEntireCooling)
            {
                return;
            }
            // Only ventilated zones classed as VVS for the entire cooling reach this point; the
            // maxima start at zero, so months with zero or negative flows leave them at zero.
            float fMaxVdot_mech = 0.0f;
            float fMaxVdot_ABL = 0.0f;
            // Each of the 12 months compares both the usage-day and the non-usage-day result, so
            // each maximum is taken over 24 values; e.g. 800 on a usage day in July and 300 on a
            // non-usage day gives 800.
            for (short iMonat = 0; iMonat < 12; iMonat++)
            {
                if (fMaxVdot_mech < pP3Res.ResultsAC_nutz[iMonat].fVdot_mech_m)
                    fMaxVdot_mech = pP3Res.ResultsAC_nutz[iMonat].fVdot_mech_m;
                if (fMaxVdot_mech < pP3Res.ResultsAC_we[iMonat].fVdot_mech_m)
                    fMaxVdot_mech = pP3Res.ResultsAC_we[iMonat].fVdot_mech_m;
                if (fMaxVdot_ABL < pP3Res.ResultsAC_nutz[iMonat].fVdot_ABL)
                    fMaxVdot_ABL = pP3Res.ResultsAC_nutz[iMonat].fVdot_ABL;
                if (fMaxVdot_ABL < pP3Res.ResultsAC_we[iMonat].fVdot_ABL)
                    fMaxVdot_ABL = pP3Res.ResultsAC_we[iMonat].fVdot_ABL;
            }
        }

        /// <summary>
        /// Überträgt die übergeordneten Infos zur Lüftungsanlage, die in der Zone-ac-domain stehen, auf das RLT-System
        /// </summary>
        /// <param name="pBuilding">Das Gebäude, die die Zone hält</param>
        /// <param name="pZone">Zone, wo die Daten rausgezogen sind</param>
        /// <param name="pDomain">charakteristische-Werte von der Zone</param>
        /// <param name="pP3Res">die relevante Verlinkung mit der RLT-Anlage</param>
        protected internal void CollectACInformationForUnitFromZones(P0.DIN18599Building pBuilding, P0.P0Zone pZone, P3ACDomain pDomain, P3ResultsParameterMechanicalVentilationNonResidential pP3Res)
        {
            // A zone without a domain changes nothing, neither its own flags nor the linked unit.
            if (pDomain == null)
            {
                return;
            }
            // An undefined conditioning type leaves the method before any flag or the unit link is
            // touched; the cases below overwrite the zone's heating, cooling and humidification
            // flags.
            switch (pDomain.enAirConditioning)
            {
                case AirConditioning.Undefined:
                    return;
                case AirConditioning.Without:
                    pP3Res.bWithHeating = false;
                    pP3Res.bWithCooling = false;
                    pP3Res.bWithHumidification = false;
                    break;
                case AirConditioning.OnlyHeating:
                    pP3Res.bWithHeating = true;
                    pP3Res.bWithCooling = false;
                    pP3Res.bWithHumidification = false;
                    break;
                case AirConditioning.With:
                    pP3Res.bWithHeating = true;
                    pP3Res.bWithCooling = true;
                    // Humidification is taken from the domain only when the user profile asks for
                    // humidity control; OptimaleLuftfeuchte also marks it as without tolerance. In
                    // the other branch bHumidificationWithoutTolerance keeps its previous value.
                    if (pZone.BoundaryCondition.UserProfile.enumHumidificationRequirement != HumidificationRequirementComfort.KeinAbbau)
                    {
                        pP3Res.bWithHumidification = pDomain.bHasHumidification;
                        pP3Res.bHumidificationWithoutTolerance = (pZone.BoundaryCondition.UserProfile.enumHumidificationRequirement == HumidificationRequirementComfort.OptimaleLuftfeuchte);
                    }
                    else
                    {
                        pP3Res.bWithHumidification = false;
                    }
                    break;
            }

            // Only the three listed ventilation forms set the air sides; any other value keeps the
            // supply and exhaust flags as they were.
            switch (pDomain.enMechanicalVentilationInZone)
            {
                case MechanicalVentilationInZone.WithSupplyAndExhaust:
                    pP3Res.bHasSupplyAir = true;
                    pP3Res.bHasExhaustAir = true;
                    break;
                case MechanicalVentilationInZone.OnlyExhaust:
                    pP3Res.bHasSupplyAir = false;
                    pP3Res.bHasExhaustAir = true;
                    break;
                case MechanicalVentilationInZone.OnlySupply:
                    pP3Res.bHasSupplyAir = true;
                    pP3Res.bHasExhaustAir = false;
                    break;
            };

            // All four control classes are cleared, so exactly one of them is set below for this
            // zone, with or without a linked unit.
            pP3Res.bIsKVS = false;
            pP3Res.bIsKVSWithIncreasedVolumeFlowToMeetCoolingDemand = false;
            pP3Res.bIsVVS_TimeOrUsageControlled = false;
            pP3Res.bIsVVS_VVS_ForEntireCooling = false;

            // Raising the air volume flow to cover cooling only counts when the zone receives
            // supply air; an exhaust-only zone keeps false.
            bool bAirVolumeFlowIncreaseCoolingDemand = false;
            if (pP3Res.bHasSupplyAir)
            {
                bAirVolumeFlowIncreaseCoolingDemand = pDomain.bCoolingDemandIsCompleteMetByIncreaseOfAirVolumeFlow;
            }

            // The unit flags are only ever set to true here, never back to false. A unit therefore
            // ends up with heating, cooling, humidification or an air side if any one of its zones
            // needs it.
            if (pP3Res.LinkedUnit != null)
            {
                if (pP3Res.bWithHeating)
                {
                    pP3Res.LinkedUnit.P3ResultsForUnit.bWithHeating = true;
                }
                if (pP3Res.bWithCooling)
                {
                    pP3Res.LinkedUnit.P3ResultsForUnit.bWithCooling = true;
                }
                if (pP3Res.bWithHumidification)
                {
                    pP3Res.LinkedUnit.P3ResultsForUnit.bWithHumidification = true;
                    // The comfort requirement is cast to the unit's requirement type; with several
                    // humidified zones, the last zone processed decides.
                    pP3Res.LinkedUnit.P3ResultsForUnit.enHumidificationRequirement = (HumidificationRequirement)pZone.BoundaryCondition.UserProfile.enumHumidificationRequirement;
                    if (pP3Res.bHumidificationWithoutTolerance)
                    {
                        pP3Res.LinkedUnit.P3ResultsForUnit.bHumidificationWithoutTolerance = true;
                    }
                }
                if (pP3Res.bHasSupplyAir)
                {
                    pP3Res.LinkedUnit.P3ResultsForUnit.bHasSupplyAir = true;
                }
                if (pP3Res.bHasExhaustAir)
                {
                    pP3Res.LinkedUnit.P3ResultsForUnit.bHasExhaustAir = true;
                }
            
                // A pending volume flow requirement of the zone is turned into the unit's
                // constant/variable flag and the zone's cooling-by-air flag. It is then reset to
                // Undefined, so it is applied once, and later calls use bHasConstantVolumeFlow as
                // it stands.
                if (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.enVolumeFlowReq != VolumeFlow.Undefined)
                {
                    switch (pZone.ZoneVentilation.MechanicalVentilationForNonResZone.enVolumeFlowReq)
                    {
                        case VolumeFlow.ConstantForHygieneAndCooling:
                            pP3Res.LinkedUnit.bHasConstantVolumeFlow = true;
                            pZone.ZoneVentilation.MechanicalVentilationForNonResZone.bCoolingDemandIsCompleteMetByIncreaseOfAirVolumeFlow = false;
                            break;
                        case VolumeFlow.VariableForHygiene:
                            pP3Res.LinkedUnit.bHasConstantVolumeFlow = false;
                            pZone.ZoneVentilation.MechanicalVentilationForNonResZone.bCoolingDemandIsCompleteMetByIncreaseOfAirVolumeFlow = false;
                            // Only this case also clears the local flag, so the zone is classed
                            // below as time or usage controlled VVS even if its domain asked for
                            // more air for cooling.
                            bAirVolumeFlowIncreaseCoolingDemand = false;
                            break;
                        case VolumeFlow.VariableForHygieneAndCooling:
                            pP3Res.LinkedUnit.bHasConstantVolumeFlow = false;
                            pZone.ZoneVentilation.MechanicalVentilationForNonResZone.bCoolingDemandIsCompleteMetByIncreaseOfAirVolumeFlow = true;
                            break;
                    };

                    pZone.ZoneVentilation.MechanicalVentilationForNonResZone.enVolumeFlowReq = VolumeFlow.Undefined;
                }

                // The unit's KVS flag mirrors its constant flow setting and is rewritten by every
                // zone linked to it.
                pP3Res.LinkedUnit.P3ResultsForUnit.bIsKVS = pP3Res.LinkedUnit.bHasConstantVolumeFlow;
                // Four-way classification of the zone. Constant flow plus cooling by more air
                // gives KVS with increased flow, and constant flow alone gives KVS. Variable flow
                // plus cooling by air gives VVS for the entire cooling, and variable flow alone
                // gives time or usage controlled VVS.
                if (pP3Res.LinkedUnit.bHasConstantVolumeFlow)
                {
                    if (bAirVolumeFlowIncreaseCoolingDemand)
                    {
                        pP3Res.bIsKVSWithIncreasedVolumeFlowToMeetCoolingDemand = true;
                    }
                    else
                    {
                        pP3Res.bIsKVS = true;
                    }
                }
                else
                {
                    if (bAirVolumeFlowIncreaseCoolingDemand)
                    {
                        pP3Res.bIsVVS_VVS_ForEntireCooling = true;
                    }
                    else
                    {
                        pP3Res.bIsVVS_TimeOrUsageControlled = true;
                    }
                }

                // The unit keeps the conditioning type with the largest underlying enum value
                // among its zones; e.g. zones with OnlyHeating and With leave the unit at With if
                // With has the larger value.
                if (pP3Res.LinkedUnit.P3ResultsForUnit.enAirConditioning < pDomain.enAirConditioning)
                {
                    pP3Res.LinkedUnit.P3ResultsForUnit.enAirConditioning = pDomain.enAirConditioning;
                }
            }
            else
            {
                // A zone without a linked unit is always treated as time or usage controlled VVS.
                pP3Res.bIsVVS_TimeOrUsageControlled = true;
            }
        }

        /// <summary>
        /// Aufsummierung des zusätzlichen Volumenströmen:
        /// fVdot_ac_ZUL += r.fVdot_ac_ZUL;
        /// fVdot_ac_ABL += r.fVdot_ac_ABL;
        /// </summary>
        /// <param name="pBuilding">zu verwendendes Gebäude</param>
        protected internal void CollectVolumeFlowsForUnitFromZones(P0.DIN18599Building pBuilding)
        {
            // Adds the zones' supply and exhaust flows onto their linked unit; residential,
            // unventilated or unlinked zones add nothing. E.g. two zones with 1000 and 500 supply
            // linked to one unit give it 1500 on top of its starting value, which is why the reset
            // has to run first.
            foreach (KeyValuePair<string, P0.P0Zone> z in pBuilding.Zones)
            {
                if (z.Value.ResultsParameterZone.bIsNonResidentialZone && z.Value.ResultsParameterZone.IsVentilated && z.Value.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit != null)
                {
                    P3ResultsACUnit rus = z.Value.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit.P3ResultsForUnit;
                    // Zones without P3 results are skipped, not counted as zero.
                    if (z.Value.P3Results != null)
                    {
                        rus.fVdot_ac_ZUL += z.Value.P3Results.fVdot_ac_ZUL;
                        rus.fVdot_ac_ABL += z.Value.P3Results.fVdot_ac_ABL;
                    }
                }
            }
        }

        /// <summary>
        /// Übernahme der maximalen Betriebszeiten der Zonen:
        /// ft_v_op_d
        /// fd_op_a
        /// d_nutz[h]
        /// d_we[h]
        /// </summary>
        /// <param name="pBuilding">zu verwendendes Gebäude</param>
        protected internal void CollectOperatingTimesForUnitFromZones(P0.DIN18599Building pBuilding)
        {
            // Each unit takes the maximum daily operating hours, yearly operating days and
            // per-month usage and non-usage day values of the zones it serves; e.g. zones with 10
            // and 12 daily hours leave 12. Values are only raised, so the start value of the fresh
            // result object is the lower limit.
            foreach (KeyValuePair<string, P0.P0Zone> z in pBuilding.Zones)
            {
                if (!z.Value.ResultsParameterZone.bIsNonResidentialZone || !z.Value.ResultsParameterZone.IsVentilated || z.Value.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit == null)
                {
                    continue;
                }

                var rus = z.Value.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit.P3ResultsForUnit;
                var rZ = z.Value.ResultsParameterZone;

                //update operating time for RLT-Domain
                if (rus.ft_v_op_d < rZ.ft_v_op_d)
                {
                    rus.ft_v_op_d = rZ.ft_v_op_d;
                }
                if (rus.fd_op_a < rZ.fd_op_a)
                {
                    rus.fd_op_a = rZ.fd_op_a;
                }
                for (int iMonth = 0; iMonth < 12; iMonth++)
                {
                    if (rus.d_nutz[iMonth] < rZ.d_nutz[iMonth])
                    {
                        rus.d_nutz[iMonth] = rZ.d_nutz[iMonth];
                    }
                    if (rus.d_we[iMonth] < rZ.d_we[iMonth])
                    {
                        rus.d_we[iMonth] = rZ.d_we[iMonth];
                    }
                }
            }
        }

        /// <summary>
        /// Virtual hook that subclasses can override; the base body does nothing whatever pFirstRun
        /// is.
        /// </summary>
        protected internal virtual void DistributeEnergiesBackToZones(P0.DIN18599Building pBuilding, bool pFirstRun)
        {
            // nothing to do here.
        }

        /// <summary>
        /// Das Verfahren bestimmt abhängig von den jeweiligen Einstellungen der RLT-Geräte
        /// gemäß DIN 18599-3 Anlage A die Systemkennung für die Linear-Interpolation des 
        /// elektrischen Hilfsenergiedarfs für $fP_{sfp}$ und des konstanten Zusatzwiderstands
        /// des Kanalnetzes.
        /// </summary>
        /// <param name="pUnit">die zu überprüfende RLT-Gerät</param>
        protected internal virtual void CheckSystemSettingsAndGetSystemIDAccordingAppendixA(P0.DIN18599Building pBuilding, P7ACSystemUnit pUnit, P3ResultsACUnit pP3ResUnit)
        {
            //Symbol recup
            //Form der Anpassung der Wärmerückgewinnung 
            // 0: ohne
            // 1: Drehzahlanpassung
            // 2: Bypass-Steuerung
            short iHeatRecovery = 0; //ohne

            //fTemporaryValue: (integer) WRG-Grad im Teillastbetrieb in Klassen unterteilt: 
            //    0: wenn WRG-Grad < 45 % 
            //    1: wenn WRG-Grad von 45% bis 60% 
            //    2: wenn WRG-Grad von 60% bis 75 % 
            //    3: wenn WRG-Grad > 75% 
            int fTemporaryValueZUL = 0;
            // The upper class starts at -1 and only changes when the unit has both supply and
            // exhaust air; with one side only, the heat recovery block is skipped and both classes
            // keep their start values.
            int fTemporaryValueABL = -1;

            //Symbol humidification
            //Art der Befeuchtung
            // 0: ohne Befeuchtung
            // 1: Verdunstungsbefeuchtung
            // 2: Dampfbefeuchtung
            short iHumidification = 0;

            //Symbol rh: 
            // 0: kein Befeuchter installiert
            // 1: ohne Anspruch auf Temperaturschwankung bzw. mit Abweichungen größer 1 K 
            // 2: mit Anspruch auf konstante Temperatur
            short iAdiabaticMoisture = 0;

            // Missing fan inputs are reported first; each check runs only if its flag is set on
            // the unit's results.
            if (pUnit.P3ResultsForUnit.bIsKVS)
            {
                CheckConsistencyKVS(pBuilding, pUnit, pP3ResUnit);
            }
            if (pUnit.P3ResultsForUnit.bIsVVS)
            {
                CheckConsistencyVVS(pBuilding, pUnit, pP3ResUnit);
            }

            // Heat recovery is only evaluated when the unit has both supply and exhaust air.
            if (pP3ResUnit.bHasSupplyAir && pP3ResUnit.bHasExhaustAir)
            {
                // A recovery rate below 0.01 counts as no recovery and gives class 0 for both
                // bounds with interpolation factor 0.
                if (pUnit.enTypeHeatRecovery == HeatRecovery.NoHeatRecovery || pUnit.fHeatRecoveryRate < 0.01f)
                {
                    pP3ResUnit.bWithHeatRecovery = false;
                    pP3ResUnit.feta_WRG = 0f;
                    iHeatRecovery = 0;
                    fTemporaryValueZUL = 0;
                    fTemporaryValueABL = 0;
                    pP3ResUnit.fFacInterpolation = 0;
                }
                else
                {
                    pP3ResUnit.bWithHeatRecovery = true;
                    pP3ResUnit.feta_WRG = pUnit.fHeatRecoveryRate;
                    // The unit's rate is capped at 1 before the thresholds below read it, so any
                    // rate above 1 ends in class 3.
                    if (pP3ResUnit.feta_WRG > 1)
                    {
                        pUnit.fHeatRecoveryRate = 1;
                    }

                    switch (pUnit.enTypeHeatRecovery)
                    {
                        case HeatRecovery.NoHeatRecovery:
                            iHeatRecovery = 0;
                            break;
                        case HeatRecovery.HeatTransfer:
                            iHeatRecovery = 1;
                            break;
                        case HeatRecovery.Bypass:
                            iHeatRecovery = 2;
                            break;
                    }

                    // The threshold tests run in ascending order and each later match overwrites
                    // the earlier one, so the last true test decides. The narrow bands 0.449–0.451
                    // and 0.599–0.601 snap to an exact class without interpolation. Example: rate
                    // 0.5 gives lower class 1, upper class 2 and factor (0.5-0.45)/0.15 ≈ 0.33
                    // with interpolation on.
                    fTemporaryValueZUL = 0;
                    fTemporaryValueABL = 0;
                    // Below 0.449 the rate is interpolated from 0 up to 0.45; e.g. rate 0.3 gives
                    // lower class 0, upper class 1 and factor 0.3/0.45 ≈ 0.67.
                    if (pUnit.fHeatRecoveryRate > 0.0001f)
                    {
                        fTemporaryValueZUL = 0;
                        fTemporaryValueABL = 1;
                        pP3ResUnit.fFacInterpolation = pUnit.fHeatRecoveryRate/0.45f;
                        if (pP3ResUnit.fFacInterpolation < 0.001f)
                            pP3ResUnit.fFacInterpolation = 0;
                        if (pP3ResUnit.fFacInterpolation > 1)
                            pP3ResUnit.fFacInterpolation = 1;
                        pP3ResUnit.bInterpolate = true;
                    }
                    if (pUnit.fHeatRecoveryRate > 0.449f)
                    {
                        fTemporaryValueZUL = 1;
                        fTemporaryValueABL = 1;
                        pP3ResUnit.fFacInterpolation = 0;
                        pP3ResUnit.bInterpolate = false;
                    }
                    if (pUnit.fHeatRecoveryRate > 0.451f)
                    {
                        fTemporaryValueZUL = 1;
                        fTemporaryValueABL = 2;
                        pP3ResUnit.fFacInterpolation = (pUnit.fHeatRecoveryRate - 0.45f) / 0.15f;
                        if (pP3ResUnit.fFacInterpolation < 0.001f)
                            pP3ResUnit.fFacInterpolation = 0;
                        if (pP3ResUnit.fFacInterpolation > 1)
                            pP3ResUnit.fFacInterpolation = 1;
                        pP3ResUnit.bInterpolate = true;
                    }
                    if (pUnit.fHeatRecoveryRate > 0.599f)
                    {
                        fTemporaryValueZUL = 2;
                        fTemporaryValueABL = 2;
                        pP3ResUnit.fFacInterpolation = 0;
                        pP3ResUnit.bInterpolate = false;
                    }
                    // Between 0.601 and 0.75 the factor runs over 0.15 starting at 0.6; e.g. 0.7
                    // gives 0.1/0.15 ≈ 0.67 between classes 2 and 3.
                    if (pUnit.fHeatRecoveryRate > 0.601f)
                    {
                        fTemporaryValueZUL = 2;
                        fTemporaryValueABL = 3;
                        pP3ResUnit.fFacInterpolation = (pUnit.fHeatRecoveryRate - 0.6f) / 0.15f;
                        if (pP3ResUnit.fFacInterpolation < 0.001f)
                            pP3ResUnit.fFacInterpolation = 0;
                        if (pP3ResUnit.fFacInterpolation > 1)
                            pP3ResUnit.fFacInterpolation = 1;
                        pP3ResUnit.bInterpolate = true;
                    }
                    // Above 0.75 the top class 3 is used for both bounds without interpolation;
                    // e.g. rate 0.8.
                    if (pUnit.fHeatRecoveryRate > 0.75f)
                    {
                        fTemporaryValueZUL = 3;
                        fTemporaryValueABL = 3;
                        pP3ResUnit.fFacInterpolation = 0;
                        pP3ResUnit.bInterpolate = false;
                    }
                }
            }

            // A unit without a defined humidifier type is treated as not humidifying, whatever its
            // zones asked for.
            if (pUnit.enTypeHumidification == HumidificationSystem.Undefined)
            {
                pP3ResUnit.bWithHumidification = false;
            }

            if (pP3ResUnit.bWithHumidification)
            {
                // The rh index is 2 for humidification without tolerance and 1 otherwise; it stays
                // 0 when the unit does not humidify.
                if (pP3ResUnit.bHumidificationWithoutTolerance)
                    iAdiabaticMoisture = 2;
                else
                    iAdiabaticMoisture = 1;


                switch (pUnit.enTypeHumidification)
                {
                    case HumidificationSystem.Undefined:
                        theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pUnit.strObjectID, pUnit.strName, 27, "P3_Calculator_Error_0018", true);
                        break;
                    case HumidificationSystem.NoHumidification:
                        iHumidification = 0;
                        pP3ResUnit.bWithHumidificationBySteam = false;
                        pP3ResUnit.bWithHumidificationByEvaporation = true;
                        break;
                    case HumidificationSystem.EvaporationHumidification:
                        iHumidification = 1;
                        pP3ResUnit.bWithHumidificationBySteam = false;
                        pP3ResUnit.bWithHumidificationByEvaporation = true;
                        break;
                    case HumidificationSystem.SteamHumidification:
                        iHumidification = 2;
                        pP3ResUnit.bWithHumidificationBySteam = true;
                        pP3ResUnit.bWithHumidificationByEvaporation = false;
                        break;
                }
            }
            else if (iHeatRecovery == 2)
            {
                iHeatRecovery = 1;  //da die interpolation über enP_sfp nur ABL- & ZUL-Interpolation mit einen Index - wird hier als fictiv für das Bypass der Dreherzahlregelung verwendet.
            }

            // The identifier is built as v_rh_humidification_recovery_class, and the recovery
            // control type is replaced by 0 when the lower class is 0. Example: no humidification,
            // HeatTransfer and rate 0.5 give lower v_0_0_1_1.
            pP3ResUnit.strSystemIDLowerBound = "v_" + iAdiabaticMoisture + "_" + iHumidification + "_" + (fTemporaryValueZUL == 0 ? 0 : iHeatRecovery) + "_" + fTemporaryValueZUL;
            // Without interpolation the upper identifier is emptied, so only the lower one carries
            // the class.
            if (pP3ResUnit.bInterpolate)
            {
                pP3ResUnit.strSystemIDLowerBound = "v_" + iAdiabaticMoisture + "_" + iHumidification + "_" + (fTemporaryValueZUL == 0 ? 0 : iHeatRecovery) + "_" + fTemporaryValueZUL;
                // The upper identifier always uses the actual recovery control type; e.g.
                // HeatTransfer at rate 0.3 gives lower v_0_0_0_0 and upper v_0_0_1_1, and rate 0.5
                // gives upper v_0_0_1_2.
                pP3ResUnit.strSystemIDUpperBound = "v_" + iAdiabaticMoisture + "_" + iHumidification + "_" + iHeatRecovery + "_" + fTemporaryValueABL;
            }
            else
            {
                pP3ResUnit.strSystemIDUpperBound = "";
            }
        }
    }
}
