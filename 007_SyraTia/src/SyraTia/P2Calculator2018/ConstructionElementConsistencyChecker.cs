/*
 * Works out the transmission share of one construction element and its fenestration systems for
 * one zone under DIN 18599. It classifies the element into a heating case and a cooling case,
 * picks where its U-value comes from, computes Fx and H_T = A·U, and books H_T into the matching
 * heating and cooling buckets. Each fenestration system then copies the element's cases, gets its
 * own U, g and transmission values, and adds its H_T onto the element's combined CE-and-FS
 * results. Reporting and table lookups go through theAdditionalInterfaces. Further members add the
 * zone's thermal-bridge H_T and a reference U table per EnEV element type.
 */
using BeldeRen;

using DIN18599DataModel.P0GeneralModel;

using DIN18599DataModel.P2HeatingCooling;



using DIN18599DataModel.DIN18599Enumerations;
using static DIN18599DataModel.DIN18599Enumerations.P2Enums;


using DIN18599P2Calculator;



using BeldeRen.DIN13370Calculator;

namespace SyraTia.P2Calculator2018
{
    /// <summary>
    /// Specialises the base consistency check by overriding the element check, the thermal-bridge
    /// step and GetEpsilon, and adds the U-value and fenestration helpers those overrides call. It
    /// declares no fields. All reporting and lookups use theAdditionalInterfaces, which is not
    /// declared here and so belongs to the base class.
    /// </summary>
    internal class ConstructionElementConsistencyChecker : DIN18599P2Calculator.P2CheckConsistency
    {
        #region Internal auch von den Verwaltungsklassen aufgerufenen Konstruktoren


        /// <summary>
        /// Hands both collaborators straight to the base class and does nothing else, so every
        /// result of this class is written onto the building, zone, element and fenestration
        /// objects passed to its methods.
        /// </summary>
        internal ConstructionElementConsistencyChecker(AdditionalInterfaces pAdditionalInterface, Calculator13370LowerCompletion pTheCalculator13370LowerCompletion)
            : base(pAdditionalInterface, pTheCalculator13370LowerCompletion)
        {        }

        #endregion



        #region Methoden für CheckConstructionElementAndItsFenestrationSystemsAndGetA_U_etc_13789

        /// <summary>
        /// Handles one element for one zone. It classifies the element for heating and cooling,
        /// fills its U and solar data, gets Fx, computes H_T = A·U and books it by case, then
        /// repeats the work for each fenestration system on the element. Per-zone results are
        /// fetched with pZone.strObjectID, so an element between two zones can be passed once per
        /// zone. WithOverrulingForKfW is only forwarded to the GetCEValues_ helpers.
        /// </summary>
        protected internal override void CheckConstructionElementAndItsFenestrationSystemsAndGetA_U_etc_18599(DIN18599Building pBuilding,
                                    P0Zone pZone, P0ConstructionElement pCE, float pF_v_UP, bool WithOverrulingForKfW)  // pF_v_UP nur relevant für & genutzt beim Ermitteln der Orientierung.
        {
            // For the real building only, a conditioned zone whose element has no EnEV element
            // type is reported as an error. The method does not return after the report, so the
            // element is still classified and calculated.
            if (pBuilding.IsReferenceBuilding == false)
            {

                if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled == false && pCE.enumEnEV09ConstructionElementType == (short)EnEVEnums.EnEV09ConstructionElementType.none)
                {
                    // As with every report in this class, the event call is skipped when no event
                    // sink is set. The code after it runs either way.
                    if ((object)theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(
                                pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Error.falsch,
                                "P0_DataModel_Error_0065", true);
                    }
                }
            }

            // theResParamOfCE hangs on the element itself, while CEPartOfResultsPerZone is fetched
            // by this zone's id. Flags such as bHasSolarGains and fFx written here are therefore
            // shared across every zone the element is checked for.
            P2ResultsParameterConstructionElement theResParamOfCE = pCE.ResultsParameter;

            P2ResultsTransmissionAndSolar CEPartOfResultsPerZone = pCE.GetResultsForCe(pZone.strObjectID);

            // Areas below 0.0001, negative input included, are clamped to zero on the element
            // itself. The clamp persists for later calls, and every H_T built from this area
            // becomes zero.
            if (pCE.fA < 0.0001f)
            {
                pCE.fA = 0f;
            }

            // caseCalculationNeeded marks heating cases that the element's Fx settings may still
            // refine; it is reset and reused for cooling further down. UseValueOfDIN13370 selects
            // the ground heat-transfer value L_s instead of A·U, and is also stored on the
            // per-zone results.
            bool caseCalculationNeeded = false;
            bool UseValueOfDIN13370 = false;

            // Decided after the heating block. False means the cooling case is classified below.
            // True means enAdjacentToCaseCooling keeps whatever GetResultsForCe returned.
            bool blnShallBeConsidered = false;

            // Net and gross area both start as the element's own area; each fenestration system
            // later adds its area to fA_tot only. Example: a 20 m² wall with windows of 2 m² and 3
            // m² ends with fA_net 20 and fA_tot 25.
            theResParamOfCE.fA_net = theResParamOfCE.fA_tot = pCE.fA;

            #region Heating

            P0Zone pZoneOfCounterpart;
            // Heating classification from the entered adjacency. Only P0_DataModel_Data_0053,
            // P0_DataModel_Data_0054, a missing counterpart zone and a heated/unheated pair set
            // caseCalculationNeeded. Adjacency g and unlisted values leave enAdjacentToCaseHeating
            // as fetched, except that g sets it to f.
            switch (pCE.enumAdjacentTo)
            {
                case (short)AdjacentTo.P0_DataModel_Data_0041:
                    // The counterpart is looked up relative to this zone. If it is null, the
                    // method warns and books the element as case e with solar gains, just like
                    // P0_DataModel_Data_0053, including the later Fx refinement.
                    pZoneOfCounterpart = pCE.GetAdjacentZone(pZone.strObjectID);
                    if (pZoneOfCounterpart == null)
                    {
                        if ((object)theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(
                                pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Warning.falscheInformation,
                                "P2_Calculator_Warning_0024");
                        }

                        CEPartOfResultsPerZone.enAdjacentToCaseHeating = P2Enums.AdjacentTo.e;
                        theResParamOfCE.bHasSolarGains = true; // dann also wie Außenwand-verfahren..
                        caseCalculationNeeded = true;
                    }
                    else
                    {
                        // Both zones unheated gives case f. Both heated gives case c only when the
                        // building's zone interrelation says heat transfer between this pair is
                        // considered, otherwise f. Exactly one heated gives case d and asks for Fx
                        // refinement.
                        if (pZone.ResultsParameterZone.IsHeated == false
                            && pZoneOfCounterpart.ResultsParameterZone.IsHeated == false)
                        {
                            // eigentlich ist es dann die gleiche Situation wie ein 99z-Bauteil,
                            // d.h. jeder Umfassungblock darf das Bauteil für sich einmal komplett nehmen
                            // WICHTIG: in diesem Fall muss die Randbedingungen der unkonditionierten Zone genommen werden!

                            CEPartOfResultsPerZone.enAdjacentToCaseHeating = P2Enums.AdjacentTo.f;


                        }
                        else
                        {
                            if (pZone.ResultsParameterZone.IsHeated == true
                                    && pZoneOfCounterpart.ResultsParameterZone.IsHeated == true)
                            {
                                if (pBuilding.ZoneInterrelation.GetConsiderHeatTransferHeating(pZone.strObjectID,
                                                                                              pZoneOfCounterpart.strObjectID) == true)
                                {
                                    CEPartOfResultsPerZone.enAdjacentToCaseHeating = P2Enums.AdjacentTo.c;
                                }
                                else
                                {
                                    CEPartOfResultsPerZone.enAdjacentToCaseHeating = P2Enums.AdjacentTo.f;  // immer noch ein internes Bauteil, aber gemäß Userwunsch soll dieser von diesem Umfassungsblock nicht beachtet werden...
                                }
                            }
                            else
                            {
                                // In the mixed case the solar flag is changed only when the
                                // neighbour is neither heated nor cooled. A neighbour that is
                                // unheated but cooled leaves bHasSolarGains at the value the
                                // element already held.
                                CEPartOfResultsPerZone.enAdjacentToCaseHeating = P2Enums.AdjacentTo.d;

                                // selbst bei einer unkonditionierten Zone hat die Sonnenstrahlung hie einen Einfluss, falls sie darauf trifft..               
                                if (pZoneOfCounterpart.ResultsParameterZone.IsNeitherHeatedNorCooled == true)
                                {
                                    // An unconditioned neighbour of type P0_DataModel_Data_0276
                                    // blocks solar gains on this element; every other
                                    // unconditioned type lets them count.
                                    if (pZoneOfCounterpart.enumTypeUnconditionedZone
                                        == (short)TypeOfUnconditionedZone.P0_DataModel_Data_0276)
                                    {
                                        theResParamOfCE.bHasSolarGains = false;   // was trifft dann auf eine schräge Wand linker-hand-seitig, wenn das Treppenhaus dazwischen liegt... - wird hierbei zur falschen FX-Faktor führen. Aber asche auf mein Haupt einstweilen...
                                    }
                                    else
                                    {
                                        theResParamOfCE.bHasSolarGains = true;
                                    }
                                }

                                caseCalculationNeeded = true;
                            }

                        }

                    }
                    break;
                case (short)AdjacentTo.P0_DataModel_Data_0053:

                    // Booked as case e with solar gains, and open to Fx refinement when the zone
                    // is heated.
                    CEPartOfResultsPerZone.enAdjacentToCaseHeating = P2Enums.AdjacentTo.e;
                    theResParamOfCE.bHasSolarGains = true;  // impliziert, dass der Wärmedurchgangskoeffizient aus Außenwand-Setzungen erfolgt!
                    caseCalculationNeeded = true;
                    break;
                case (short)AdjacentTo.P0_DataModel_Data_0054:
                    // Booked as case b without solar gains and switched to the ground value. The
                    // flag is set both locally and on the per-zone results, because the guard
                    // further down reads the local copy and the heating and cooling distribution
                    // reads the stored one.
                    CEPartOfResultsPerZone.enAdjacentToCaseHeating = P2Enums.AdjacentTo.b;
                    theResParamOfCE.bHasSolarGains = false;
                    caseCalculationNeeded = true;
                    UseValueOfDIN13370 = true;
                    CEPartOfResultsPerZone.bUseValueOfDIN13370 = true;
                    break;
                // Adjacency g gives heating case f, which books nothing. If cooling also ends as
                // f, the method returns before any U or H_T is computed.
                case (short)AdjacentTo.g:
                    CEPartOfResultsPerZone.enAdjacentToCaseHeating = P2Enums.AdjacentTo.f;
                    break;
                default:
                    break;
            }

            // The Fx refinement runs only when the case above asked for it, the zone is heated and
            // the element requests the Fx method for heating. It can override the case and the
            // solar flag, and can switch the ground value back off. Example: a
            // P0_DataModel_Data_0054 element with Fx type BodenplatteMitRanddaemmung stays case b
            // but now uses A·U instead of L_s.
            if (caseCalculationNeeded == true && pZone.ResultsParameterZone.IsHeated == true && pCE.Fx.bCalculateCaseHeatingWithFx == true)
            {
                CEPartOfResultsPerZone.bCalculateWithFXCaseHeating = true;
                switch (pCE.Fx.enumConstructionElementType)
                {
                    case (short)enumBBEnum.Innenwand:
                        // Innenwand as Fx type is warned about and then handled like the inner
                        // window and door types: case e with solar gains.
                        if ((object)theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(
                                    pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Warning.falscheInformation,
                                    "P2_Calculator_Warning_0017");
                        }
                        CEPartOfResultsPerZone.enAdjacentToCaseHeating = P2Enums.AdjacentTo.e;
                        theResParamOfCE.bHasSolarGains = true;  // gem. Shifteinstellung DIN18599-2, S.62.: "Wand mit Außenluft ..." (note: zusätzlich kann sie noch in der Insel stehen, diese ist hier aber nicht weiter modelliert. D.h. wie "Wand als Grenze zur Außenluft

                        break;
                    case (short)enumBBEnum.Innenfenster:
                    case (short)enumBBEnum.Innentuer:
                        CEPartOfResultsPerZone.enAdjacentToCaseHeating = P2Enums.AdjacentTo.e;
                        theResParamOfCE.bHasSolarGains = true;  // gem. Shifteinstellung DIN18599-2, S.62.: "Wand mit Außenluft ..." (note: zusätzlich kann sie noch in der Insel stehen, diese ist hier aber nicht weiter modelliert. D.h. wie "Wand als Grenze zur Außenluft

                        break;
                    // These Fx types turn the element into case d without solar gains; the
                    // ground-value flag is left as it was.
                    case (short)enumBBEnum.niedrigereBBwegenUnterbauungOderNiedrigererUnbeheitzerZone:
                    case (short)enumBBEnum.NeuGegennachbarsBBaufHoeheAndereZone:
                    case (short)enumBBEnum.ObenKeinPunktmehrhoeherAlsUnteresEndedesFensters:
                    case (short)enumBBEnum.UntebKeinPunktmehrtieferAlsDOberkannteDesFensters:
                        CEPartOfResultsPerZone.enAdjacentToCaseHeating = P2Enums.AdjacentTo.d;
                        theResParamOfCE.bHasSolarGains = false;

                        break;
                    // These Fx types also give case d, but with solar gains counted.
                    case (short)enumBBEnum.AussenormalGegennachbarsBBaufHoeheAndereZone:
                    case (short)enumBBEnum.Boden:
                    case (short)enumBBEnum.WandzuNebengebaeude:
                        CEPartOfResultsPerZone.enAdjacentToCaseHeating = P2Enums.AdjacentTo.d;
                        theResParamOfCE.bHasSolarGains = true;

                        break;
                    // All ground and encapsulated Fx types give case b without solar gains. Both
                    // copies of the ground flag are cleared, so case b is then booked from A·U.
                    case (short)enumBBEnum.GegenErdreich:
                    case (short)enumBBEnum.AussenwandmitGekapseltemMassiv:
                    case (short)enumBBEnum.InnenwandmitGekapseltemMassiv:
                    case (short)enumBBEnum.KellerwandGegenErdreich:
                    case (short)enumBBEnum.BodenplatteGegenErdreich:
                    case (short)enumBBEnum.KellerbodenGegenErdreich:
                    case (short)enumBBEnum.benachbarteZonungBBzu:
                    case (short)enumBBEnum.BodenplatteMitRanddaemmung:
                    case (short)enumBBEnum.BodenplatteOhneRanddaemmung:
                    case (short)enumBBEnum.AufgestaenderterBoden:
                    case (short)enumBBEnum.KellerdeckeGegenErdreich:
                        CEPartOfResultsPerZone.enAdjacentToCaseHeating = P2Enums.AdjacentTo.b;
                        theResParamOfCE.bHasSolarGains = false;
                        UseValueOfDIN13370 = false;
                        CEPartOfResultsPerZone.bUseValueOfDIN13370 = false;
                        break;
                    // These two give case d with no solar gains and no ground value. Fx types not
                    // listed in this switch keep the classification from the adjacency switch.
                    case (short)enumBBEnum.ObererBereigHoeheObererBerich:
                    case (short)enumBBEnum.UntererBereichHoeheUnteresEndedesFensters:
                        CEPartOfResultsPerZone.enAdjacentToCaseHeating = P2Enums.AdjacentTo.d;
                        UseValueOfDIN13370 = false;  // da als adiabat angenommen wird..
                        CEPartOfResultsPerZone.bUseValueOfDIN13370 = false;
                        theResParamOfCE.bHasSolarGains = false;
                        break;
                    default:
                        break;
                }


            }

            if (pCE.Fx.enumConstructionElementType == (short)enumBBEnum.Innenwand)
            {
                theResParamOfCE.fFx = 1;
            }



            // Decides whether cooling is classified. With no cooled zone in the building it is
            // skipped, and a cooled zone is always classified. An uncooled zone is classified only
            // when uncooled zones enter the calculation (Theta_u_c set and the zone flagged for
            // it) and its summer heat protection is not fulfilled; otherwise it is skipped.
            if (pBuilding.ResultsParameterBuilding.NumberOfZonesCooled > 0)
            {
                if (pZone.ResultsParameterZone.IsCooled == true)
                {
                    blnShallBeConsidered = false;
                }
                else
                {
                    bool bUncooledZonesSomeKindOfConsideredInCalculation = false;

                    if ((object)pZone.P2Results.Theta_u_c != null && pZone.ResultsParameterZone.IsConsideredForCalculationUncooledZones == true)
                    {
                        bUncooledZonesSomeKindOfConsideredInCalculation = true;
                    }

                    if (bUncooledZonesSomeKindOfConsideredInCalculation == true)
                    {

                        if (pZone.bSummerlyHeatProtectionAccordingDIN4108_2Fullfilled == true)
                        {
                            blnShallBeConsidered = true;
                        }
                        else
                        {
                            blnShallBeConsidered = false;
                        }
                    }
                    else
                    {
                        blnShallBeConsidered = true;
                    }
                }
            }
            else
            {
                blnShallBeConsidered = true;
            }

            #endregion


            #region Fallunterscheidungen für die FX-faktorErmittlung hinsichtlich des Kühlfall

            // From here caseCalculationNeeded means the cooling case was fixed by the Fx type.
            // While it stays false, the adjacency switch decides instead.
            caseCalculationNeeded = false;
            if (blnShallBeConsidered == false)
            {
                // Fx-based cooling classification, only for a cooled zone whose element asks for
                // the Fx method in cooling. Unlike heating, it is checked before the adjacency. It
                // reads enConstructionElementType, not the enumConstructionElementType used for
                // heating.
                if (pZone.ResultsParameterZone.IsCooled == true
                && pCE.Fx.bCalculateCaseCoolingWithFx == true)
                {
                    // The first and third groups give case d and the second gives case b. Every
                    // matched type sets bCalculateWithFXCaseCooling. Unmatched types fall through
                    // to the adjacency switch.
                    switch (pCE.Fx.enConstructionElementType)
                    {
                        case P2Enums.ConstructionElementType.Außenwand_gegenUngekühltesAngrenzendesGebäude:
                        case P2Enums.ConstructionElementType.Außenwand_gegenBeheiztenBereichImUnbeheizten:
                        case P2Enums.ConstructionElementType.Außenwand_gegenUnbeheiztesAngrenzendesGebäude:
                        case P2Enums.ConstructionElementType.AussenwandmitGekapseltemMassiv:
                        case P2Enums.ConstructionElementType.Kellerwand_gegenUnbeheizt:
                        case P2Enums.ConstructionElementType.Moertelfuge_gegenUnbeheizt:
                        case P2Enums.ConstructionElementType.HeizungKuehlungWandflaeche_gegenUnbeheizt:
                        case P2Enums.ConstructionElementType.Geschossdecke_gegenUnbeheizt:
                        case P2Enums.ConstructionElementType.Fenster_gegenUnbeheiztesAngrenzendesGebaeude:
                            CEPartOfResultsPerZone.enAdjacentToCaseCooling = P2Enums.AdjacentTo.d;
                            CEPartOfResultsPerZone.bCalculateWithFXCaseCooling = true;
                            caseCalculationNeeded = true;
                            break;
                        case P2Enums.ConstructionElementType.Erdreich_gegenBeheiztenBereichImUnbeheizten:
                        case P2Enums.ConstructionElementType.Dach_gegenBeheiztenBereichImUnbeheizten:
                        case P2Enums.ConstructionElementType.Dach_gegenUngekuehltesAngrenzendesGebaeude:
                        case P2Enums.ConstructionElementType.Dach_gegenUnbeheiztesAngrenzendesGebaeude:
                        case P2Enums.ConstructionElementType.Fenster_gegenBeheiztenBereichImUnbeheizten:
                        case P2Enums.ConstructionElementType.NeubauDecke_gegenUnbeheizt:
                        case P2Enums.ConstructionElementType.HeizungKuehlungDecke_gegenUnbeheizt:
                        case P2Enums.ConstructionElementType.NeubauWand_gegenUnbeheizt:
                        case P2Enums.ConstructionElementType.HeizungKuehlungWand_gegenUnbeheizt:
                        case P2Enums.ConstructionElementType.Innentuer_zuUnterwaermeren:

                            CEPartOfResultsPerZone.enAdjacentToCaseCooling = P2Enums.AdjacentTo.b;
                            CEPartOfResultsPerZone.bCalculateWithFXCaseCooling = true;
                            caseCalculationNeeded = true;
                            break;
                        case P2Enums.ConstructionElementType.JakobsstabWand:
                        case P2Enums.ConstructionElementType.kellerwandGegenErdreich:
                            CEPartOfResultsPerZone.enAdjacentToCaseCooling = P2Enums.AdjacentTo.d;
                            CEPartOfResultsPerZone.bCalculateWithFXCaseCooling = true;
                            caseCalculationNeeded = true;
                            break;
                        default:
                            break;
                    }
                }

                if (caseCalculationNeeded == false)
                {
                    // Cooling classification from the adjacency. It follows the heating switch but
                    // sets no solar flag and has no Fx step afterwards.
                    switch (pCE.enumAdjacentTo)
                    {
                        case (short)AdjacentTo.P0_DataModel_Data_0041:
                            pZoneOfCounterpart = pCE.GetAdjacentZone(pZone.strObjectID);
                            // A missing counterpart is warned about and booked as case e. Unlike
                            // heating, the solar flag is not touched here.
                            if (pZoneOfCounterpart == null)
                            {
                                // wird wie eine Außenwand gerechnet, allerdings ohne "HasSolarGains"...
                                if ((object)theAdditionalInterfaces.theEvents != null)
                                {
                                    theAdditionalInterfaces.theEvents.TriggerWarning(
                                        pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Warning.falscheInformation,
                                        "P2_Calculator_Warning_0024");
                                }

                                CEPartOfResultsPerZone.enAdjacentToCaseCooling = P2Enums.AdjacentTo.e;
                            }
                            else
                            {
                                // Both zones uncooled gives cooling case f.
                                if (pZone.ResultsParameterZone.IsCooled == false
                                    && pZoneOfCounterpart.ResultsParameterZone.IsCooled == false)
                                {
                                    // eigentlich ist es dann die gleiche Situation wie ein 99z-Bauteil,
                                    // d.h. jeder Umfassungblock darf das Bauteil für sich einmal komplett nehmen
                                    // WICHTIG: in diesem Fall muss die Randbedingungen der unkonditionierten Zone genommen werden!

                                    CEPartOfResultsPerZone.enAdjacentToCaseCooling = P2Enums.AdjacentTo.f;
                                }
                                else
                                {
                                    // Both zones cooled gives c or f, depending on the cooling
                                    // heat-transfer setting for the pair. In a mixed pair the
                                    // element becomes f if either uncooled side has its summer
                                    // heat protection fulfilled, and d otherwise. Example: this
                                    // zone cooled and the neighbour uncooled without fulfilled
                                    // protection gives d.
                                    if (pZone.ResultsParameterZone.IsCooled == true
                                        && pZoneOfCounterpart.ResultsParameterZone.IsCooled == true)
                                    {
                                        if (pBuilding.ZoneInterrelation.GetConsiderHeatTransferCooling(pZone.strObjectID,
                                                                                                      pZoneOfCounterpart.strObjectID) == true)
                                        {
                                            CEPartOfResultsPerZone.enAdjacentToCaseCooling = P2Enums.AdjacentTo.c;
                                        }
                                        else
                                        {
                                            CEPartOfResultsPerZone.enAdjacentToCaseCooling = P2Enums.AdjacentTo.f;  // immer noch ein internes Bauteil, aber gemäß Userwunsch soll dieser von diesem Umfassungsblock nicht beachtet werden...
                                        }
                                    }
                                    else
                                    {
                                        // eine Zone im Kühlfall ungekühlt, eine Zone aber gekühlt!


                                        if (pZone.ResultsParameterZone.IsCooled == false
                                            && pZone.bSummerlyHeatProtectionAccordingDIN4108_2Fullfilled == true)
                                        {
                                            CEPartOfResultsPerZone.enAdjacentToCaseCooling = P2Enums.AdjacentTo.f;

                                        }
                                        else
                                        {
                                            if (pZoneOfCounterpart.ResultsParameterZone.IsCooled == false
                                                && pZoneOfCounterpart.bSummerlyHeatProtectionAccordingDIN4108_2Fullfilled == true)
                                            {
                                                CEPartOfResultsPerZone.enAdjacentToCaseCooling = P2Enums.AdjacentTo.f;
                                            }
                                            else
                                            {
                                                //Kann sein, dass wir mit 12599 rechnen, wo wir ein Bauteil separat auch von der nachbzone angereichnet haben,
                                                // oder dass es nicht gekühlte soll...
                                                // zzt keine andere Möglichkeit gefunden, als dann einfach als einzelnes anzurechnen...
                                                CEPartOfResultsPerZone.enAdjacentToCaseCooling = P2Enums.AdjacentTo.d;
                                            }
                                        }
                                    }
                                }
                            }

                            break;
                        case  (short)AdjacentTo.P0_DataModel_Data_0053:
                            // Booked as case e for cooling.
                            CEPartOfResultsPerZone.enAdjacentToCaseCooling = P2Enums.AdjacentTo.e;
                            break;
                        // Booked as case b and turns the ground value on. The per-zone flag is
                        // shared, so a heating case b is also booked from L_s afterwards, even if
                        // the heating Fx step had switched it off.
                        case (short)AdjacentTo.P0_DataModel_Data_0054:
                            CEPartOfResultsPerZone.enAdjacentToCaseCooling = P2Enums.AdjacentTo.b;
                            UseValueOfDIN13370 = true;
                            CEPartOfResultsPerZone.bUseValueOfDIN13370 = true;
                            break;
                        case (short)AdjacentTo.g:
                            CEPartOfResultsPerZone.enAdjacentToCaseCooling = P2Enums.AdjacentTo.f;
                            break;
                        default:
                            break;
                    }
                }
            }

            #endregion


            // An element that is case f for both heating and cooling adds nothing to this zone.
            // The method leaves before U, Fx or H_T are computed, and its fenestration systems are
            // not processed.
            if (CEPartOfResultsPerZone.enAdjacentToCaseHeating == P2Enums.AdjacentTo.f
                && CEPartOfResultsPerZone.enAdjacentToCaseCooling == P2Enums.AdjacentTo.f)
            {
                return;
            }

            // The ground heat-transfer object is needed only when L_s is used. The reference
            // building reads its own property instead.
            if (UseValueOfDIN13370 == true)
            {
                P2HeatTransmissionCoefficientDIN13370 H_TOfCE = pCE.HeatTransferToGroundProperty;
                if (pBuilding.IsReferenceBuilding == true)
                {
                    H_TOfCE = pCE.HeatTransferToGroundProperty_ReferenceBuilding;
                }

                // The error is raised and the element is not processed further when H_TOfCE is
                // null.
                if (H_TOfCE == null)
                {
                    if ((object)theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(
                            pBuilding.strObjectID, pZone.strObjectID, pZone.strName, Error.fehlendeInformation,
                            "P2_Calculator_Error_0001", true);
                    }
                    return;
                }


                // An L_s near zero only triggers a warning, and only when the element's DIN13370
                // ground data does not mark it as not needing consideration. Processing then
                // continues with that value.
                if (H_TOfCE.fL_s < 0.0001f
                    && pCE.DIN13370Ground.bNotNecessaryToBeConsidered == false)
                {
                    if ((object)theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerWarning(
                            pBuilding.strObjectID, pZone.strObjectID, pZone.strName,
                            Warning.falscheInformation,
                            "P2_Calculator_Warning_0001", "Bauteil: " + pCE.strName + " (" + pCE.strObjectID + ")");
                    }
                }
            }

            // Chooses the source of U: the construction, the entered design value, or for
            // AutomatischYNachEnEV a choice driven by the EnEV element type. An unlisted setting
            // calls none of them, so fU keeps whatever the element's parameters held before.
            switch (pCE.enumUseWhichHeatTransferCoefficient)
            {
                case (short)UseWhichHeatTransferCoefficient.UWertBaukonstruktio:
                    GetCEValues_Construction(pBuilding, pZone, pCE, pF_v_UP, theResParamOfCE, WithOverrulingForKfW);

                    break;
                case (short)UseWhichHeatTransferCoefficient.UWertDirekteingabe:
                    GetCEValues_Defaults(pBuilding, pZone, pCE, pF_v_UP, theResParamOfCE, WithOverrulingForKfW);

                    break;
                case (short)UseWhichHeatTransferCoefficient.AutomatischYNachEnEV:

                    // Same missing-type error as at the start of the method, but on this path it
                    // is raised for the reference building too, and for the real building it can
                    // fire a second time.
                    if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled == false
                        && pCE.enumEnEV09ConstructionElementType == (short)EnEVEnums.EnEV09ConstructionElementType.none)
                    {
                        if ((object)theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerError(
                                    pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Error.falsch,
                                    "P0_DataModel_Error_0065", true);
                        }
                    }

                    // Bei einer Dach-,Decke- oder Bodententyp, der unter die Regelungen der verbesserten R-Werte fällt, seien auch
                    // konditionierte Zonen automatisch zu Gunsten des Nutzers vorbelegt.
                    bool blnCheckingPropability13789ForCe = false;

                    // Facade types and none, plus opaque doors in residential zones, are checked
                    // for an own value below. All other EnEV types take the tabulated reference U
                    // via GetCEValues_Reference.
                    switch (pCE.enEnEV09ConstructionElementType)
                    {
                        case EnEVEnums.EnEV09ConstructionElementType.none:
                        case EnEVEnums.EnEV09ConstructionElementType.OpakeFassadenbauteile:
                        case EnEVEnums.EnEV09ConstructionElementType.OpakeFassadenbauteilePassive:
                            blnCheckingPropability13789ForCe = true;
                            break;
                        case EnEVEnums.EnEV09ConstructionElementType.OpakeTuerenANGEGLEICHTBAUANsEaltePassivNurTuren:
                            if (pZone.ResultsParameterZone.bIsNonResidentialZone == false)
                            {
                                blnCheckingPropability13789ForCe = true;
                            }
                            break;
                        default:
                            break;
                    }

                    if (blnCheckingPropability13789ForCe == true)
                    {
                        // A design U above 0.1 is used as entered, via GetCEValues_Defaults;
                        // otherwise the construction's U is used. Example: fU_design 0.24 takes
                        // the defaults path, and 0.0 takes the construction path.
                        if (pCE.fU_design > 0.1)  // das Criterium ist genau gleich anvisiert... bzw. im Model vorhandenen Methoden...
                        {
                            GetCEValues_Defaults(pBuilding, pZone, pCE, pF_v_UP, theResParamOfCE, WithOverrulingForKfW);
                        }
                        else
                        {
                            GetCEValues_Construction(pBuilding, pZone, pCE, pF_v_UP, theResParamOfCE, WithOverrulingForKfW);
                        }
                    }
                    else
                    {
                        GetCEValues_Reference(pBuilding, pZone, pCE, pF_v_UP, theResParamOfCE, WithOverrulingForKfW);
                    }

                    break;
                default:
                    break;
            }

            // Every element that reaches this point gets Fx from the method parameters, computed
            // with its final U and Fx settings. This value replaces any fFx set earlier in the
            // method.
            theResParamOfCE.fFx = theAdditionalInterfaces.theP2MethodParameters.GetFx(pBuilding, pCE,
                                               pCE.Fx.enumConstructionElementType, pCE.Fx.fB, theResParamOfCE.fU,
                                               pZone.strObjectID);

            // H_T is the element's own area times U, without the windows. Example: 12 m² × 0.28 =
            // 3.36. Net and total stay equal unless case b with the ground value replaces them
            // below.
            CEPartOfResultsPerZone.fH_T_net = pCE.fA * theResParamOfCE.fU;
            CEPartOfResultsPerZone.fH_T_tot = CEPartOfResultsPerZone.fH_T_net;


            // Heating distribution: c goes to fH_T_iz, e to fH_T_D, d to fH_T_iu and b to fH_T_s.
            // Cases f and unknown book nothing.
            switch (CEPartOfResultsPerZone.enAdjacentToCaseHeating)
            {
                case P2Enums.AdjacentTo.c:
                    CEPartOfResultsPerZone.Heating.fH_T_iz = CEPartOfResultsPerZone.fH_T_tot;

                    break;
                case P2Enums.AdjacentTo.e:
                    CEPartOfResultsPerZone.Heating.fH_T_D = CEPartOfResultsPerZone.fH_T_tot;

                    break;
                case P2Enums.AdjacentTo.d:
                    CEPartOfResultsPerZone.Heating.fH_T_iu = CEPartOfResultsPerZone.fH_T_tot;

                    break;
                case P2Enums.AdjacentTo.b:
                    if (CEPartOfResultsPerZone.bUseValueOfDIN13370 == true)
                    {
                        // With the ground value, fH_T_s is L_s rather than A·U, taken from the
                        // reference property for the reference building. Net and total are
                        // overwritten with it, so the cooling buckets and the later transfer start
                        // from that figure.
                        CEPartOfResultsPerZone.Heating.fH_T_s = pCE.GetHeatTransferToGround().fL_s;

                        if (pBuilding.IsReferenceBuilding == true)
                        {
                            CEPartOfResultsPerZone.Heating.fH_T_s = pCE.HeatTransferToGroundProperty_ReferenceBuilding.fL_s;
                        }

                        CEPartOfResultsPerZone.fH_T_tot = CEPartOfResultsPerZone.fH_T_net = CEPartOfResultsPerZone.Heating.fH_T_s;
                    }
                    else
                    {
                        CEPartOfResultsPerZone.Heating.fH_T_s = CEPartOfResultsPerZone.fH_T_tot;
                    }
                    break;
                case P2Enums.AdjacentTo.unknown:
                default:
                    break;
            }

            CEPartOfResultsPerZone.Heating.AddUp();


            // Nun kommen die Kühl-Belegungen

            switch (CEPartOfResultsPerZone.enAdjacentToCaseCooling)
            {
                case P2Enums.AdjacentTo.c:
                    CEPartOfResultsPerZone.Cooling.fH_T_iz = CEPartOfResultsPerZone.fH_T_tot;

                    break;
                case P2Enums.AdjacentTo.e:
                    CEPartOfResultsPerZone.Cooling.fH_T_D = CEPartOfResultsPerZone.fH_T_tot;

                    break;
                case P2Enums.AdjacentTo.d:
                    CEPartOfResultsPerZone.Cooling.fH_T_iu = CEPartOfResultsPerZone.fH_T_tot;

                    break;
                case P2Enums.AdjacentTo.b:
                    if (CEPartOfResultsPerZone.bUseValueOfDIN13370 == true)
                    {
                        // Cooling case b with the ground value first assigns L_s (or the reference
                        // L_s) to the cooling bucket, net and total. The last assignment then sets
                        // net and total from Heating.fH_T_s.
                        CEPartOfResultsPerZone.fH_T_tot = CEPartOfResultsPerZone.fH_T_net = CEPartOfResultsPerZone.Cooling.fH_T_s = pCE.GetHeatTransferToGround().fL_s;

                        if (pBuilding.IsReferenceBuilding == true)
                        {
                            CEPartOfResultsPerZone.fH_T_tot = CEPartOfResultsPerZone.fH_T_net = CEPartOfResultsPerZone.Cooling.fH_T_s = pCE.HeatTransferToGroundProperty_ReferenceBuilding.fL_s;
                        }

                        CEPartOfResultsPerZone.fH_T_tot = CEPartOfResultsPerZone.fH_T_net = CEPartOfResultsPerZone.Heating.fH_T_s;
                    }
                    else
                    {
                        CEPartOfResultsPerZone.Cooling.fH_T_s = CEPartOfResultsPerZone.fH_T_tot;
                    }
                    break;
                case P2Enums.AdjacentTo.unknown:
                default:
                    break;
            }

            CEPartOfResultsPerZone.Cooling.AddUp();


            // Transferieren nun auf FS-/CE-Ebene
            TransferResultsFromCEToCeAndFS(CEPartOfResultsPerZone, pCE.GetResultsForCeAndFs(pZone.strObjectID));

            // The element's per-zone results are first handed to TransferResultsFromCEToCeAndFS
            // together with the combined CE-and-FS container. Each fenestration system then reads
            // the adjacency cases and Fx flags from that container and adds its area and H_T onto
            // it, so the transfer has to come before this loop.
            foreach (P0FenestrationSystem theFenestrationSystem in pCE.FenestrationSystems)
            {
                CheckFenestrationSystemAndAddUpResults(pBuilding, pZone, pCE, theFenestrationSystem, pBuilding.IsReferenceBuilding, pF_v_UP);
            }
        }

        /// <summary>
        /// Fills the element's parameters from its construction, including the reference U-values
        /// and the solar surface data when solar gains apply. A missing construction is reported,
        /// and the method then returns.
        /// </summary>
        protected internal virtual void GetCEValues_Construction(DIN18599Building pBuilding,
                                    P0Zone pZone, P0ConstructionElement pCE,
                                    float pF_v_UP, P2ResultsParameterConstructionElement pResParamCE,
                                    bool pCalculateEnEV13ForKfW = false)
        {
            // Without a construction nothing is filled, so U, the reference values and the solar
            // data keep their previous contents for this element.
            if (pCE.Construction == null)
            {
                if ((object)theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Error.falsch,
                            "P0_DataModel_Error_0001", true);
                }
                return;
            }

            float fU_min;
            float fU_max;
            
            
            // The table lookup receives "setpoint at least 19" as the negation of
            // btheta_i_h_setpointIsBelow19. Its return value decides whether the real U passes
            // through to the reference building.
            pResParamCE.bPassThroughForReferenceBuilding = GetReferenceUValuesForCe(pCE.enEnEV09ConstructionElementType,
                                                                                    pZone.ResultsParameterZone.bIsNonResidentialZone,
                                                                                    !pZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19,
                                                                                    out fU_min, out fU_max);

            pResParamCE.fU_Ref = fU_min;
            pResParamCE.fU_Max = fU_max;

            // U is the construction's own value. With pass-through it also replaces the tabulated
            // reference U.
            pResParamCE.fU = pCE.Construction.fU;
            if (pResParamCE.bPassThroughForReferenceBuilding == true)
            {
                pResParamCE.fU_Ref = pResParamCE.fU;
            }

            // With transparent insulation, R_e, F_F, g_TI and F_w are taken from the construction
            // or defaulted with a warning when at most 0.0001. Without it, emissivity and R_se are
            // set, and R_se falls back to 0.040 without a warning.
            if (pResParamCE.bHasSolarGains == true)  // nur nötig falls sehr wohl ein Strahlungsanteil einfällt...
            {
                pResParamCE.fAlpha = GetAlpha(pCE);

                if (pCE.Construction.bHasTransparentThermalInsulation == true)
                {
                    if (pCE.Construction.fR_e > 0.0001f)
                    {
                        pResParamCE.fR_e = pCE.Construction.fR_e;
                    }
                    else
                    {
                        if ((object)theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Warning.falscheInformation,
                                "P2_Calculator_Warning_0025", "R_e");
                        }

                        pResParamCE.fR_e = 0.040f;
                    }


                    if (pCE.Construction.fF_F > 0.0001f)
                    {
                        pResParamCE.fF_F = pCE.Construction.fF_F;
                    }
                    else
                    {
                        if ((object)theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Warning.falscheInformation,
                                "P2_Calculator_Warning_0025", "F_f");
                        }

                        pResParamCE.fF_F = 1.0f;
                    }

                    if (pCE.Construction.fg_TI > 0.0001f)
                    {
                        pResParamCE.fg_TI = pCE.Construction.fg_TI;
                    }
                    else
                    {
                        if ((object)theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Warning.falscheInformation,
                                "P2_Calculator_Warning_0025", "g_TI");
                        }

                        pResParamCE.fg_TI = 0.350f;
                    }


                    // When F_w is already contained in g_TI, both F_w and fAlpha are set to 1,
                    // overriding the value GetAlpha returned just above.
                    if (pCE.Construction.bF_wAlreadyConsideredInG_TI == true)
                    {
                        pResParamCE.fF_w = 1f;
                        pResParamCE.fAlpha = 1f;
                    }
                    else
                    {
                        if (pCE.Construction.fF_w > 0.0001f)
                        {
                            pResParamCE.fF_w = pCE.Construction.fF_w;
                        }
                        else
                        {
                            if ((object)theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Warning.falscheInformation,
                                    "P2_Calculator_Warning_0025", "g_TI");
                            }

                            pResParamCE.fF_w = 0.9f;
                        }

                    }
                }
                else
                {
                    pResParamCE.fepsilon = GetEpsilon(pCE);


                    if (pCE.Construction.fR_se > 0.0001f)
                    {
                        pResParamCE.fR_se = pCE.Construction.fR_se;
                    }
                    else
                    {
                        pResParamCE.fR_se = 0.040f;
                    }

                }
            }
        }



        /// <summary>
        /// Like the construction path, but U is the entered design value. A design U below 0.0001
        /// is reported and still copied. Alpha comes from the EnEV defaults. Emissivity and R_se
        /// are set whenever solar gains apply, and the construction is used only if present. There
        /// is no transparent-insulation branch.
        /// </summary>
        protected internal virtual void GetCEValues_Defaults(DIN18599Building pBuilding,
                                    P0Zone pZone, P0ConstructionElement pCE,
                                    float pF_v_UP, P2ResultsParameterConstructionElement pResParamCE,
                                    bool pCalculateEnEV13ForKfW)
        {
           

            float fU_min;
            float fU_max;

            pResParamCE.bPassThroughForReferenceBuilding = GetReferenceUValuesForCe(pCE.enEnEV09ConstructionElementType,
                                                                                    pZone.ResultsParameterZone.bIsNonResidentialZone,
                                                                                    !pZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19,
                                                                                    out fU_min, out fU_max);

            pResParamCE.fU_Ref = fU_min;
            pResParamCE.fU_Max = fU_max;

            // The error is raised only when an event sink exists. The following copy of fU_design
            // happens in any case, so a zero design U gives a zero H_T.
            if (pCE.fU_design < 0.0001f && (object)theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Error.falsch,
                        "P0_DataModel_Error_0064", true);
            }


            pResParamCE.fU = pCE.fU_design;

            if (pResParamCE.bPassThroughForReferenceBuilding == true)  // sind Fenster, opake Türen etc. enthalten, die eh nicht kleiner werden müssen, als vorgegeben...
            {
                pResParamCE.fU_Ref = pResParamCE.fU;
            }

            if (pResParamCE.bHasSolarGains == true)  // nur nötig falls sehr wohl ein Strahlungsanteil einfällt...
            {
                pResParamCE.fAlpha = GetAlphaDefaultsFromEnEV(pCE);


                pResParamCE.fepsilon = GetEpsilon(pCE);



                if (pCE.Construction != null &&
                    pCE.Construction.fR_se > 0.0001f)
                {
                    pResParamCE.fR_se = pCE.Construction.fR_se;
                }
                else
                {
                    pResParamCE.fR_se = 0.040f;
                }

            }
        }

        /// <summary>
        /// U is the tabulated reference U, so the real and reference values start equal. Solar data
        /// follow the construction path, but here a missing construction is allowed and alpha comes
        /// from the EnEV defaults.
        /// </summary>
        protected internal virtual void GetCEValues_Reference(DIN18599Building pBuilding,
                                    P0Zone pZone, P0ConstructionElement pCE,
                                    float pF_v_UP, P2ResultsParameterConstructionElement pResParamCE,
                                    bool pCalculateEnEV13ForKfW)
        {


            float fU_min;
            float fU_max;

            pResParamCE.bPassThroughForReferenceBuilding = GetReferenceUValuesForCe(pCE.enEnEV09ConstructionElementType,
                                                                                    pZone.ResultsParameterZone.bIsNonResidentialZone,
                                                                                    !pZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19,
                                                                                    out fU_min, out fU_max);

            pResParamCE.fU = pResParamCE.fU_Ref = fU_min;
            pResParamCE.fU_Max = fU_max;
 
            
            if (pResParamCE.bPassThroughForReferenceBuilding == true)  // sind Fenster, opake Türen etc. enthalten, die eh nicht kleiner werden müssen, als vorgegeben...
            {
                pResParamCE.fU_Ref = pResParamCE.fU;
            }

            if (pResParamCE.bHasSolarGains == true)  // nur nötig falls sehr wohl ein Strahlungsanteil einfällt...
            {
                pResParamCE.fAlpha = GetAlphaDefaultsFromEnEV(pCE);

                // Transparent insulation is read only when a construction exists. Otherwise the
                // method takes the emissivity branch, where R_se falls back to 0.040.
                if (pCE.Construction != null && pCE.Construction.bHasTransparentThermalInsulation == true)
                {
                    if (pCE.Construction.fR_e > 0.0001f)
                    {
                        pResParamCE.fR_e = pCE.Construction.fR_e;
                    }
                    else
                    {
                        if ((object)theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Warning.falscheInformation,
                                "P2_Calculator_Warning_0025", "R_e");
                        }

                        pResParamCE.fR_e = 0.040f;
                    }

                    if (pCE.Construction.fF_F > 0.0001f)
                    {
                        pResParamCE.fF_F = pCE.Construction.fF_F;
                    }
                    else
                    {
                        if ((object)theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Warning.falscheInformation,
                                "P2_Calculator_Warning_0025", "F_f");
                        }

                        pResParamCE.fF_F = 1.0f;
                    }

                    if (pCE.Construction.fg_TI > 0.0001f)
                    {
                        pResParamCE.fg_TI = pCE.Construction.fg_TI;
                    }
                    else
                    {
                        if ((object)theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Warning.falscheInformation,
                                "P2_Calculator_Warning_0025", "g_TI");
                        }

                        pResParamCE.fg_TI = 0.350f;
                    }


                    if (pCE.Construction.bF_wAlreadyConsideredInG_TI == true)
                    {
                        pResParamCE.fF_w = 1f;
                        pResParamCE.fAlpha = 1f;
                    }
                    else
                    {
                        if (pCE.Construction.fF_w > 0.0001f)
                        {
                            pResParamCE.fF_w = pCE.Construction.fF_w;
                        }
                        else
                        {
                            if ((object)theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Warning.falscheInformation,
                                    "P2_Calculator_Warning_0025", "g_TI");
                            }

                            pResParamCE.fF_w = 0.9f;
                        }
                    }
                }

                else
                {
                    pResParamCE.fepsilon = GetEpsilon(pCE);




                    if (pCE.Construction != null &&
                        pCE.Construction.fR_se > 0.0001f)
                    {
                        pResParamCE.fR_se = pCE.Construction.fR_se;
                    }
                    else
                    {
                        pResParamCE.fR_se = 0.040f;
                    }

                }
            }
        }
        #endregion
        #region Subfallbetrachtung für FenestrationSystem

        /// <summary>
        /// Processes one fenestration system of an element for one zone. It inherits the element's
        /// cases, Fx, solar flag and iteration flag, fills U, g and transmission data, computes H_T
        /// = A·U, and adds it to its own buckets and to the element's combined results. The element
        /// must already have been checked for the same zone, since those values are read from the
        /// element's results.
        /// </summary>
        internal void CheckFenestrationSystemAndAddUpResults(DIN18599Building pBuilding,
                                    P0Zone pZone,
                                    P0ConstructionElement pCE,
                                    P0FenestrationSystem pFS,
                                    bool pIsReferenceBuilding,
                                    float pF_v_UP)
        {
            // The missing fenestration type is reported only for the real building in a
            // conditioned zone. The error carries the element's id and name, not the fenestration
            // system's.
            if (pIsReferenceBuilding == false)
            {
                if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled == false && pFS.enumEnEV09FenestrationSystemType == (short)EnEVEnums.EnEV09FenestrationSystemType.none)
                {
                    if ((object)theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(
                                pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Error.falsch,
                                "P0_DataModel_Error_0065", true);
                    }
                }
            }

            P2ResultsParameterConstructionElement theResCEPart = pCE.ResultsParameter;
            P2ResultsParameterFenestrationSystem theResParamOfFS = pFS.ResultsParameter;

            P2ResultsTransmissionAndSolar FSPartOfResultsPerZone = pFS.GetResultsForFs(pZone.strObjectID);
            P2ResultsTransmissionAndSolar CEAndFsResultsPerZone = pCE.GetResultsForCeAndFs(pZone.strObjectID);

            // These copies give the fenestration system the element's classification, so it lands
            // in the same heating and cooling buckets and shares the element's Fx factor and solar
            // flag.
            FSPartOfResultsPerZone.bCalculateWithFXCaseHeating = CEAndFsResultsPerZone.bCalculateWithFXCaseHeating;
            FSPartOfResultsPerZone.bCalculateWithFXCaseCooling = CEAndFsResultsPerZone.bCalculateWithFXCaseCooling;

            theResParamOfFS.bConsiderThisCEForFurtherIterations = theResCEPart.bConsiderThisCEForFurtherIterations;

            FSPartOfResultsPerZone.enAdjacentToCaseHeating = CEAndFsResultsPerZone.enAdjacentToCaseHeating;
            FSPartOfResultsPerZone.enAdjacentToCaseCooling = CEAndFsResultsPerZone.enAdjacentToCaseCooling;

            theResParamOfFS.fFx = theResCEPart.fFx;
            theResParamOfFS.bHasSolarGains = theResCEPart.bHasSolarGains;

            // Areas below 0.0001 are clamped to zero on the fenestration system itself, and the
            // clamp persists for later calls.
            if (pFS.fA < 0.0001f)
            {
                pFS.fA = 0f;
            }
            theResParamOfFS.fA_net = theResParamOfFS.fA_tot = pFS.fA;

            // The window area is added to the element's gross area only; the element's fA_net
            // stays its own area. Calling this twice for one system in the same pass would add the
            // area twice.
            theResCEPart.fA_tot += pFS.fA;

            if (theResParamOfFS.bHasSolarGains == true)  // ist nur relevant, falls sehr wohl ein Strahlungsanteil einfällt...
            {
                // F_V is the system's own value above 0.01, otherwise pF_v_UP. The value helpers
                // below can overwrite fF_V again with their own fallback chain.
                if (pFS.fF_V > 0.01f)
                {
                    theResParamOfFS.fF_V = pFS.fF_V;
                }
                else
                {
                    theResParamOfFS.fF_V = pF_v_UP;  // nach hier kommt nur, falls der UserProfil 0 nich vernünftiges fF_v hat!
                }
            }

            

            // Chooses the value source as the element check does: the window data, direct entry,
            // or for AutomatischYNachEnEV a choice by fenestration type and residential status.
            switch (pFS.enumUseWhichHeatTransferCoefficient)
            {
                case (short)UseWhichHeatTransferCoefficient.UWertBaukonstruktio:
                    GetFSValues_Window(pBuilding, pZone, pCE, pFS, theResParamOfFS, pF_v_UP);

                    break;
                case (short)UseWhichHeatTransferCoefficient.UWertDirekteingabe:
                    GetFSValues_DirectEntry(pBuilding, pZone, pCE, pFS, theResParamOfFS, pF_v_UP);

                    break;
                case (short)UseWhichHeatTransferCoefficient.AutomatischYNachEnEV:
                    if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled == false
                        && pFS.enumEnEV09FenestrationSystemType == (short)EnEVEnums.EnEV09FenestrationSystemType.none)
                    {
                        if ((object)theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerError(
                                    pBuilding.strObjectID, pCE.strObjectID, pCE.strName, Error.falsch,
                                    "P0_DataModel_Error_0065", true);
                        }
                    }

                    // In residential zones the listed ventilation and normal window types use the
                    // window's own values, and the opaque and special glazing types use the
                    // reference table. Types in neither list get no values from this switch, so U
                    // and g keep their previous contents.
                    if (pZone.ResultsParameterZone.bIsNonResidentialZone == false)
                    {
                        switch (pFS.enumEnEV09FenestrationSystemType)
                        {
                            case (short)EnEVEnums.EnEV09FenestrationSystemType.iclPassivhaus:
                            case (short)EnEVEnums.EnEV09FenestrationSystemType.windowVentilationHavingZero7_window:
                            case (short)EnEVEnums.EnEV09FenestrationSystemType.volumeFlowControlledMechanical_or_expectedInfiltration:
                            case (short)EnEVEnums.EnEV09FenestrationSystemType.normalWindow:
                            case (short)EnEVEnums.EnEV09FenestrationSystemType.windowVentilationHavingZero7_window_oldSanitation:
                            case (short)EnEVEnums.EnEV09FenestrationSystemType.decentralWindowVentilationHavingZero7Window:
                            case (short)EnEVEnums.EnEV09FenestrationSystemType.decentralWindowVentilationHavingZero7WindowOldSanitation:
                                GetFSValues_Window(pBuilding, pZone, pCE, pFS, theResParamOfFS, pF_v_UP);
                                break;

                            case (short)EnEVEnums.EnEV09FenestrationSystemType.normalizedrOpake:
                            case (short)EnEVEnums.EnEV09FenestrationSystemType.NormalizedrOpakeSpecialRules:
                            case (short)EnEVEnums.EnEV09FenestrationSystemType.FensterTypen:
                            case (short)EnEVEnums.EnEV09FenestrationSystemType.SonderverglasungTypen:
                                GetFSValues_Reference(pBuilding, pZone, pCE, pFS, theResParamOfFS, pF_v_UP);
                                break;
                        }
                    }
                    else
                    {
                        // In non-residential zones only the two decentral window ventilation types
                        // use the window's own values; every other type, none included, takes the
                        // reference table.
                        if (pFS.enumEnEV09FenestrationSystemType == (short)EnEVEnums.EnEV09FenestrationSystemType.decentralWindowVentilationHavingZero7Window
                            || pFS.enumEnEV09FenestrationSystemType == (short)EnEVEnums.EnEV09FenestrationSystemType.decentralWindowVentilationHavingZero7WindowOldSanitation)
                        {
                            GetFSValues_Window(pBuilding, pZone, pCE, pFS, theResParamOfFS, pF_v_UP);
                        }
                        else
                        {
                            GetFSValues_Reference(pBuilding, pZone, pCE, pFS, theResParamOfFS, pF_v_UP);
                        }
                    }

                    break;
                default:
                    break;
            }


            // The system's H_T is its area times U. Example: 2.5 m² × 1.3 = 3.25.
            FSPartOfResultsPerZone.fH_T_net = pFS.fA * theResParamOfFS.fU;
            FSPartOfResultsPerZone.fH_T_tot = FSPartOfResultsPerZone.fH_T_net;


            // Each heating case writes the system's H_T into its own bucket and fValue, and adds
            // it to the same bucket of the element's combined results. Case b, f and unknown add
            // nothing for a fenestration system.
            switch (FSPartOfResultsPerZone.enAdjacentToCaseHeating)
            {
                case P2Enums.AdjacentTo.c:
                    FSPartOfResultsPerZone.Heating.fValue = FSPartOfResultsPerZone.Heating.fH_T_iz = FSPartOfResultsPerZone.fH_T_tot;

                    // Addieren auf CE-Ebene
                    CEAndFsResultsPerZone.Heating.fH_T_iz += FSPartOfResultsPerZone.fH_T_tot;
                    break;
                case P2Enums.AdjacentTo.e:
                    FSPartOfResultsPerZone.Heating.fValue = FSPartOfResultsPerZone.Heating.fH_T_D = FSPartOfResultsPerZone.fH_T_tot;

                    // Addieren auf CE-Ebene
                    CEAndFsResultsPerZone.Heating.fH_T_D += FSPartOfResultsPerZone.fH_T_tot;
                    break;
                case P2Enums.AdjacentTo.d:
                    FSPartOfResultsPerZone.Heating.fValue = FSPartOfResultsPerZone.Heating.fH_T_iu = FSPartOfResultsPerZone.fH_T_tot;

                    // Addieren auf CE-Ebene
                    CEAndFsResultsPerZone.Heating.fH_T_iu += FSPartOfResultsPerZone.fH_T_tot;
                    break;
                case P2Enums.AdjacentTo.unknown:
                default:
                    break;
            }

            CEAndFsResultsPerZone.Heating.AddUp();


            // Nun kommen die Kühl-Belegungen

            switch (FSPartOfResultsPerZone.enAdjacentToCaseCooling)
            {
                case P2Enums.AdjacentTo.c:
                    FSPartOfResultsPerZone.Cooling.fValue = FSPartOfResultsPerZone.Cooling.fH_T_iz = FSPartOfResultsPerZone.fH_T_tot;

                    // Addieren auf CE-Ebene
                    CEAndFsResultsPerZone.Cooling.fH_T_iz += FSPartOfResultsPerZone.fH_T_tot;
                    break;
                case P2Enums.AdjacentTo.e:
                    FSPartOfResultsPerZone.Cooling.fValue = FSPartOfResultsPerZone.Cooling.fH_T_D = FSPartOfResultsPerZone.fH_T_tot;

                    // Addieren auf CE-Ebene
                    CEAndFsResultsPerZone.Cooling.fH_T_D += FSPartOfResultsPerZone.fH_T_tot;
                    break;
                case P2Enums.AdjacentTo.d:
                    FSPartOfResultsPerZone.Cooling.fValue = FSPartOfResultsPerZone.Cooling.fH_T_iu = FSPartOfResultsPerZone.fH_T_tot;

                    // Addieren auf CE-Ebene
                    CEAndFsResultsPerZone.Cooling.fH_T_iu += FSPartOfResultsPerZone.fH_T_tot;
                    break;
                case P2Enums.AdjacentTo.unknown:
                default:
                    break;
            }

            CEAndFsResultsPerZone.Cooling.AddUp();



            // Summation der dann bekannten Ergebnisse auf CE (& etwas darüber!)-Ebene

            CEAndFsResultsPerZone.fH_T_tot += FSPartOfResultsPerZone.fH_T_tot;
            // Total, net and thermal-bridge H_T of the system are added to the element's combined
            // results. fH_T_wb is not set in this method, so whatever the system's results already
            // hold is added.
            CEAndFsResultsPerZone.fH_T_net += FSPartOfResultsPerZone.fH_T_net;
            CEAndFsResultsPerZone.fH_T_wb += FSPartOfResultsPerZone.fH_T_wb;


            // Marks the system as checked. The method has no early return, so the flag is set on
            // every call.
            theResParamOfFS.bConsistencyCheckDone = true;

            return;
        }


        /// <summary>
        /// Uses the window's own values, falling back to the tabulated reference values. A missing
        /// Window is reported and the method returns. A missing U-value is written back into
        /// pFS.Window.fU.
        /// </summary>
        internal virtual void GetFSValues_Window(DIN18599Building pBuilding,
                                    P0Zone pZone, P0ConstructionElement pCE, P0FenestrationSystem pFS,
                                    P2ResultsParameterFenestrationSystem pResFS, float pF_v_UP)

        {
            // The zero starts are overwritten, because GetRefValueForFs must assign all four out
            // parameters.
            float fU_min = 0f;
            float fU_max = 0f;
            float fg_Winter = 0f;
            float ftau_Winter = 0f;
            if (pFS.Window == null)
            {
                if ((object)theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pFS.strObjectID, pFS.strName, Error.falsch,
                            "P0_DataModel_Error_0008", true);
                }
                return;
            }

            // The reference lookup depends on zone type, setpoint, whether the calculation follows
            // EnEV16, whether the building exists, an extension flagged on both building and zone,
            // and tall zones with decentral hall heating. Its return value marks pass-through to
            // the reference building.
            pResFS.bPassThroughForReferenceBuilding = theAdditionalInterfaces.theEnEV09MethodParameters.GetRefValueForFs
                                                                                                     (pFS.enumEnEV09FenestrationSystemType,
                                                                                                      pZone.ResultsParameterZone.bIsNonResidentialZone,
                                                                                                      !pZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19,
                                                                                                      pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "EnEV16",
                                                                                                      pBuilding.InputEnEV.bIsExistingBuilding,
                                                                                                      pBuilding.InputEnEV.bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5 == true
                                                                                                      && pZone.InputForEnEV.bIsExtensionAccordingEnEVArticle9Chapter5 == true,
                                                                                                      pZone.ResultsParameterZone.IsZoneHigherThan4mAndHasDecentralHallHeating,
                                                                                                      out fU_min,
                                                                                                      out fg_Winter,
                                                                                                      out ftau_Winter,
                                                                                                      out fU_max);
            pResFS.fU_Ref = fU_min;
            pResFS.fU_Max = fU_max;
            pResFS.ftau_D_65_SNA_Ref = ftau_Winter;
            pResFS.fg_Ref = fg_Winter;

            // A U below 0.01 is warned about and replaced by the tabulated U. The table value is
            // also written back into the window, so later calls read it as the window's own U.
            if (pFS.Window.fU < 0.01f)
            {
                if ((object)theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName,
                            Warning.falscheInformation,
                            "P2_Calculator_Warning_0025", "U");
                }

                pResFS.fU = pFS.Window.fU = fU_min;
            }
            else
            {
                pResFS.fU = pFS.Window.fU;
            }

            if (pResFS.bHasSolarGains == true)  // ist nur relevant, falls sehr wohl ein Strahlungsanteil einfällt...
            {
                /* bzzt DIN / TRNSys technical background.doc  in MasterFolder: fF_F = (AF-AV)/AF * (1-AL/(A-AL)) + AL/(AF-AL) * 0.9
                */

                if (pFS.Window.fF_F > 0.0001f)
                {
                    pResFS.fF_F = pFS.Window.fF_F;
                }
                else
                {
                    if ((object)theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName, Warning.falscheInformation,
                            "P2_Calculator_Warning_0025", "f_F");
                    }

                    pResFS.fF_F = 0.7f;
                }

                // g and tau below 0.01 fall back, with a warning, to the winter values returned by
                // the table.
                if (pFS.Window.fg_perpendicular < 0.01f)
                {
                    if ((object)theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName,
                            Warning.falscheInformation,
                            "P2_Calculator_Warning_0025", "g_senkrecht");
                    }

                    pResFS.fg = fg_Winter;
                }
                else
                {
                    pResFS.fg = pFS.Window.fg_perpendicular;
                }

                if (pFS.Window.ftau_D65_SNA < 0.01f)
                {
                    if ((object)theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName,
                            Warning.falscheInformation,
                            "P2_Calculator_Warning_0025", "tau_D65_SNA");
                    }

                    pResFS.ftau_D_65_SNA = ftau_Winter;
                }
                else
                {
                    pResFS.ftau_D_65_SNA = pFS.Window.ftau_D65_SNA;
                }

                // g_tot starts from the system's value, or from its reference value for the
                // reference building when that is above 0.0001. Cooled and uncooled zones follow
                // the same steps in this method.
                if (pZone.ResultsParameterZone.IsCooled == true)
                {
                    pResFS.fg_tot = pFS.fg_tot;
                    if (pBuilding.IsReferenceBuilding == true && pFS.fg_tot_Reference > 0.0001f)
                    {
                        pResFS.fg_tot = pFS.fg_tot_Reference;
                    }

                    // With separate winter and summer shading, the winter value is written first
                    // and then replaced by the summer step, so a summer value of at least 0.01
                    // wins. Example: winter 0.30 and summer 0.20 give 0.20. With summer 0, the
                    // winter 0.30 is replaced by pFS.fg_tot.
                    if (pFS.bDifferentShadingSystemsForWinterAndSummer == true)
                    {
                        if (pFS.fg_tot_Winter < 0.01f)
                        {
                            if ((object)theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName,
                                    Warning.falscheInformation,
                                    "P2_Calculator_Warning_0025", "g_tot_Winter");
                            }

                            if (pResFS.fg_tot < 0.01f)
                            {
                                pResFS.fg_tot = fg_Winter;
                            }
                            else
                            {
                                pResFS.fg_tot = pFS.fg_tot;
                            }
                        }
                        else
                        {
                            pResFS.fg_tot = pFS.fg_tot_Winter;
                        }

                        if (pFS.fg_tot_Summer < 0.01f)
                        {
                            if ((object)theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName,
                                    Warning.falscheInformation,
                                    "P2_Calculator_Warning_0025", "g_tot_Summer");
                            }

                            if (pResFS.fg_tot < 0.01f)
                            {
                                pResFS.fg_tot = fg_Winter;
                            }
                            else
                            {
                                pResFS.fg_tot = pFS.fg_tot;
                            }
                        }
                        else
                        {
                            pResFS.fg_tot = pFS.fg_tot_Summer;
                        }

                    }
                    else
                    {
                        if (pResFS.fg_tot < 0.01f)
                        {
                            if ((object)theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName,
                                    Warning.falscheInformation,
                                    "P2_Calculator_Warning_0025", "g_tot");
                            }

                            pResFS.fg_tot = fg_Winter;
                        }
                    }
                }
                else
                {
                    pResFS.fg_tot = pFS.fg_tot;
                    if (pBuilding.IsReferenceBuilding == true && pFS.fg_tot_Reference > 0.0001f)
                    {
                        pResFS.fg_tot = pFS.fg_tot_Reference;
                    }

                    if (pFS.bDifferentShadingSystemsForWinterAndSummer == true)
                    {
                        if (pFS.fg_tot_Winter < 0.01f)
                        {
                            if ((object)theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName,
                                    Warning.falscheInformation,
                                    "P2_Calculator_Warning_0025", "g_tot_Winter");
                            }

                            if (pResFS.fg_tot < 0.01f)
                            {
                                pResFS.fg_tot = fg_Winter;
                            }
                            else
                            {
                                pResFS.fg_tot = pFS.fg_tot;
                            }
                        }
                        else
                        {
                            pResFS.fg_tot = pFS.fg_tot_Winter;
                        }

                        if (pFS.fg_tot_Summer < 0.01f)
                        {
                            if ((object)theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName,
                                    Warning.falscheInformation,
                                    "P2_Calculator_Warning_0025", "g_tot_Summer");
                            }

                            if (pResFS.fg_tot < 0.01f)
                            {
                                pResFS.fg_tot = fg_Winter;
                            }
                            else
                            {
                                pResFS.fg_tot = pFS.fg_tot;
                            }
                        }
                        else
                        {
                            pResFS.fg_tot = pFS.fg_tot_Summer;
                        }

                    }
                    else
                    {
                        if (pResFS.fg_tot < 0.01f)
                        {
                            if ((object)theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName,
                                    Warning.falscheInformation,
                                    "P2_Calculator_Warning_0025", "g_tot");
                            }

                            pResFS.fg_tot = fg_Winter;
                        }
                    }
                }



                // F_V fallback chain: the system's value, then the zone user profile's value, then
                // 0.9. It overwrites whatever the calling fenestration step stored.
                if (pFS.fF_V > 0.0001f)
                {
                    pResFS.fF_V = pFS.fF_V;
                }
                else
                {
                    if (pZone.BoundaryCondition.UserProfile != null)
                    {
                        if (pZone.BoundaryCondition.UserProfile.fF_v > 0.0001f)
                        {
                            pResFS.fF_V = pZone.BoundaryCondition.UserProfile.fF_v;
                        }
                        else
                        {
                            pResFS.fF_V = 0.9f;
                        }
                    }
                    else
                    {
                        pResFS.fF_V = 0.9f;
                    }
                }

                // Effective transmission is tau times the window's three k factors. Example: 0.70
                // × 0.9 × 0.95 × 1.0 = 0.5985.
                pResFS.ftau_eff_D65_SNA = pResFS.ftau_D_65_SNA * pFS.Window.fk_1 * pFS.Window.fk_2 * pFS.Window.fk_3;
            }

            // With pass-through, the real U and g replace the tabulated reference values.
            if (pResFS.bPassThroughForReferenceBuilding == true)
            {
                pResFS.fU_Ref = pResFS.fU;
                pResFS.fg_Ref = pResFS.fg;
            }
        }


        /// <summary>
        /// Uses the entered design U, g and tau directly. Each one below 0.0001 is reported as an
        /// error but copied anyway. The reference table still supplies the reference values and the
        /// g_tot fallback.
        /// </summary>
        internal virtual void GetFSValues_DirectEntry(DIN18599Building pBuilding,
                                    P0Zone pZone, P0ConstructionElement pCE, P0FenestrationSystem pFS,
                                    P2ResultsParameterFenestrationSystem pResFS, float pF_v_UP)

        {
            float fU_min = 0f;
            float fU_max = 0f;
            float fg_Winter = 0f;
            float ftau_Winter = 0f;

            if (pFS.fU_design < 0.0001f && (object)theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pFS.strObjectID, pFS.strName, Error.falsch,
                        "P0_DataModel_Error_0064", true);
            }

            if (pFS.fg_design < 0.0001f && (object)theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pFS.strObjectID, pFS.strName, Error.falsch,
                        "P0_DataModel_Error_0066", true);
            }

            if (pFS.ftau_d_65_SNA_design < 0.0001f && (object)theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pFS.strObjectID, pFS.strName, Error.falsch,
                        "P0_DataModel_Error_0067", true);
            }

            pResFS.bPassThroughForReferenceBuilding = theAdditionalInterfaces.theEnEV09MethodParameters.GetRefValueForFs
                                                                                         (pFS.enumEnEV09FenestrationSystemType,
                                                                                          pZone.ResultsParameterZone.bIsNonResidentialZone,
                                                                                          !pZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19,
                                                                                          pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "EnEV16",
                                                                                          pBuilding.InputEnEV.bIsExistingBuilding,
                                                                                          pBuilding.InputEnEV.bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5 == true
                                                                                          && pZone.InputForEnEV.bIsExtensionAccordingEnEVArticle9Chapter5 == true,
                                                                                          pZone.ResultsParameterZone.IsZoneHigherThan4mAndHasDecentralHallHeating,
                                                                                          out fU_min,
                                                                                          out fg_Winter,
                                                                                          out ftau_Winter,
                                                                                          out fU_max);
            pResFS.fU_Ref = fU_min;
            pResFS.fU_Max = fU_max;
            pResFS.ftau_D_65_SNA_Ref = ftau_Winter;
            pResFS.fg_Ref = fg_Winter;

            pResFS.fU = pFS.fU_design;
            pResFS.fg = pFS.fg_design;
            pResFS.ftau_D_65_SNA = pFS.ftau_d_65_SNA_design;

            // Effective tau uses fixed factors 0.7 × 0.9 × 0.85 = 0.5355 instead of window k
            // factors, and is set even without solar gains. Example: tau 0.60 gives 0.3213.
            pResFS.ftau_eff_D65_SNA = pResFS.ftau_D_65_SNA * 0.7f * 0.9f * 0.85f;

            if (pResFS.bHasSolarGains == true)  // ist nur relevant, falls sehr wohl ein Strahlungsanteil einfällt...
            {
                // The frame factor is fixed at 0.7 here; no window data is read.
                pResFS.fF_F = 0.7f;

                // g_tot is the system's value, or its reference value for the reference building,
                // and falls back to the table's winter g below 0.01. F_V is set here only for
                // uncooled zones, so a cooled zone keeps the value the calling step stored.
                if (pZone.ResultsParameterZone.IsCooled == true)
                {
                    pResFS.fg_tot = pFS.fg_tot;

                    if (pBuilding.IsReferenceBuilding == true && pFS.fg_tot_Reference > 0.0001f)
                    {
                        pResFS.fg_tot = pFS.fg_tot_Reference;
                    }

                    if (pResFS.fg_tot < 0.01f)
                    {
                        if ((object)theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName,
                                Warning.falscheInformation,
                                "P2_Calculator_Warning_0025", "g_tot");
                        }

                        pResFS.fg_tot = fg_Winter;
                    }
                }
                else
                {
                    pResFS.fg_tot = pFS.fg_tot;
                    if (pBuilding.IsReferenceBuilding == true && pFS.fg_tot_Reference > 0.0001f)
                    {
                        pResFS.fg_tot = pFS.fg_tot_Reference;
                    }

                    if (pResFS.fg_tot < 0.01f)
                    {
                        if ((object)theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName,
                                Warning.falscheInformation,
                                "P2_Calculator_Warning_0025", "g_tot");
                        }

                        pResFS.fg_tot = fg_Winter;
                    }

                    if (pFS.fF_V > 0.0001f)
                    {
                        pResFS.fF_V = pFS.fF_V;
                    }
                    else
                    {
                        if (pZone.BoundaryCondition.UserProfile != null)
                        {
                            if (pZone.BoundaryCondition.UserProfile.fF_v > 0.0001f)
                            {
                                pResFS.fF_V = pZone.BoundaryCondition.UserProfile.fF_v;
                            }
                            else
                            {
                                pResFS.fF_V = 0.9f;
                            }
                        }
                        else
                        {
                            pResFS.fF_V = 0.9f;
                        }
                    }
                }
            }

            if (pResFS.bPassThroughForReferenceBuilding == true)
            {
                pResFS.fU_Ref = pResFS.fU;
                pResFS.fg_Ref = pResFS.fg;
            }
        }


        /// <summary>
        /// Takes U, g and tau entirely from the reference table, so the real and reference values
        /// coincide. Only the frame factor, g_tot and F_V come from the system's own data when
        /// present.
        /// </summary>
        internal virtual void GetFSValues_Reference(DIN18599Building pBuilding,
                                    P0Zone pZone, P0ConstructionElement pCE, P0FenestrationSystem pFS,
                                    P2ResultsParameterFenestrationSystem pResFS, float pF_v_UP)

        {
            float fU_min = 0f;
            float fU_max = 0f;
            float fg_Winter = 0f;
            float ftau_Winter = 0f;
            pResFS.bPassThroughForReferenceBuilding = pResFS.bPassThroughForReferenceBuilding = theAdditionalInterfaces.theEnEV09MethodParameters.GetRefValueForFs
                                                                                         (pFS.enumEnEV09FenestrationSystemType,
                                                                                          pZone.ResultsParameterZone.bIsNonResidentialZone,
                                                                                          !pZone.ResultsParameterZone.btheta_i_h_setpointIsBelow19,
                                                                                          pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "EnEV16",
                                                                                          pBuilding.InputEnEV.bIsExistingBuilding,
                                                                                          pBuilding.InputEnEV.bIsBuildingWithExtensionAccordingEnEVArticle9Chapter5 == true
                                                                                          && pZone.InputForEnEV.bIsExtensionAccordingEnEVArticle9Chapter5 == true,
                                                                                          pZone.ResultsParameterZone.IsZoneHigherThan4mAndHasDecentralHallHeating,
                                                                                          out fU_min,
                                                                                          out fg_Winter,
                                                                                          out ftau_Winter,
                                                                                          out fU_max);
            pResFS.fU = pResFS.fU_Ref = fU_min;
            pResFS.fU_Max = fU_max;
            pResFS.fg = fg_Winter;
            pResFS.fg_Ref = fg_Winter;
            pResFS.ftau_D_65_SNA = ftau_Winter;
            pResFS.ftau_D_65_SNA_Ref = ftau_Winter;

            // Same fixed factor product as direct entry, applied to the tabulated tau. Example:
            // 0.75 × 0.5355 = 0.401625.
            pResFS.ftau_eff_D65_SNA = ftau_Winter * 0.7f * 0.9f * 0.85f;

            if (pResFS.bHasSolarGains == true)  // ist nur relevant, falls sehr wohl ein Strahlungsanteil einfällt...
            {
                // The window is optional here. Without it, or with a frame factor near zero, the
                // 0.7 fallback is used with a warning.
                if (pFS.Window != null && pFS.Window.fF_F > 0.0001f)
                {
                    pResFS.fF_F = pFS.Window.fF_F;
                }
                else
                {
                    if ((object)theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName, Warning.falscheInformation,
                            "P2_Calculator_Warning_0025", "f_F");
                    }

                    pResFS.fF_F = 0.7f;
                }



                // With separate shading, the summer g_tot fills both summer slots and the winter
                // g_tot fills both winter slots. Each uses the reference variant for the reference
                // building when that is above 0.0001, and drops to 0 below 0.01. Without separate
                // shading, all four slots get the one g_tot.
                if (pFS.bDifferentShadingSystemsForWinterAndSummer == true)
                {
                    pResFS.fg_tot = pFS.fg_tot_Summer;
                    if (pBuilding.IsReferenceBuilding == true && pFS.fg_tot_Reference_Summer > 0.0001f)
                    {
                        pResFS.fg_tot = pFS.fg_tot_Reference_Summer;
                    }

                    if (pResFS.fg_tot < 0.01f)
                    {
                        if ((object)theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName,
                                Warning.falscheInformation,
                                "P2_Calculator_Warning_0025", "g_tot_summer");
                        }

                        pResFS.fg_tot = 0f;  // da ansonsten als bei Fensterwerten ein kleiner Wert gefordert wird...
                    }
                    pResFS.g_eff_summer_cooling.fg_tot = pResFS.g_eff_summer_heating.fg_tot = pResFS.fg_tot;

                    float fg_Winter_temp = pFS.fg_tot_Winter;
                    if (pBuilding.IsReferenceBuilding == true && pFS.fg_tot_Reference_Winter > 0.0001f)
                    {
                        fg_Winter_temp = pFS.fg_tot_Reference_Winter;
                    }

                    if (fg_Winter_temp < 0.01f)
                    {
                        if ((object)theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName,
                                Warning.falscheInformation,
                                "P2_Calculator_Warning_0025", "g_tot");
                        }

                        fg_Winter_temp = 0f;
                    }
                    pResFS.g_eff_winter_cooling.fg_tot = pResFS.g_eff_winter_heating.fg_tot = fg_Winter_temp;
                }
                else
                {
                    pResFS.fg_tot = pFS.fg_tot;
                    if (pBuilding.IsReferenceBuilding == true && pFS.fg_tot_Reference > 0.0001f)
                    {
                        pResFS.fg_tot = pFS.fg_tot_Reference;
                    }

                    if (pResFS.fg_tot < 0.01f)
                    {
                        if ((object)theAdditionalInterfaces.theEvents != null)
                        {
                            theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pFS.strObjectID, pFS.strName,
                                Warning.falscheInformation,
                                "P2_Calculator_Warning_0025", "g_tot");
                        }

                        pResFS.fg_tot = 0f;
                    }
                    pResFS.g_eff_summer_cooling.fg_tot = pResFS.g_eff_summer_heating.fg_tot = pResFS.g_eff_winter_cooling.fg_tot = pResFS.g_eff_winter_heating.fg_tot = pResFS.fg_tot;
                }

                // Same F_V fallback chain as the window path: the system's value, then the user
                // profile's, then 0.9.
                if (pFS.fF_V > 0.0001f)
                {
                    pResFS.fF_V = pFS.fF_V;
                }
                else
                {
                    if (pZone.BoundaryCondition.UserProfile != null)
                    {
                        if (pZone.BoundaryCondition.UserProfile.fF_v > 0.0001f)
                        {
                            pResFS.fF_V = pZone.BoundaryCondition.UserProfile.fF_v;
                        }
                        else
                        {
                            pResFS.fF_V = 0.9f;
                        }
                    }
                    else
                    {
                        pResFS.fF_V = 0.9f;
                    }
                }
            }

            if (pResFS.bPassThroughForReferenceBuilding == true)
            {
                pResFS.fU_Ref = pResFS.fU;
                pResFS.fg_Ref = pResFS.fg;
            }
        }

        #endregion

        #region Methoden für WB- und Sonstiges

        /// <summary>
        /// Builds the zone's thermal-bridge H_T from a ΔU surcharge times the zone's reference
        /// area, or from a directly calculated H_T. Optional linear bridges of the zone's elements
        /// are added. The result is stored in the zone's heating and cooling results.
        /// </summary>
        public override void GetThermalBrigdesForHeatTransferringArea(DIN18599Building pBuilding, P0Zone pZone)
        {
            float aWBH = 0f;
            bool CalculateTheConcreteValue = true;

            // Each mode sets a fixed ΔU or the zone's calculated ΔU. P0_DataModel_Data_0720 takes
            // the calculated H_T itself and skips the multiplication. An unlisted mode leaves
            // fDelta_U_WB as it was and still multiplies it.
            switch (pZone.enumModeThermalBridge)
            {
                case P2Enums.ConsiderationOfThermalBridges.P0_DataModel_Data_0715:
                    pZone.ResultsParameterZone.fDelta_U_WB = 0.0f;
                    break;
                case P2Enums.ConsiderationOfThermalBridges.P0_DataModel_Data_0716:
                    pZone.ResultsParameterZone.fDelta_U_WB = 0.1f;
                    break;
                case P2Enums.ConsiderationOfThermalBridges.P0_DataModel_Data_0717:
                    pZone.ResultsParameterZone.fDelta_U_WB = 0.15f;
                    break;
                case P2Enums.ConsiderationOfThermalBridges.P0_DataModel_Data_0718:
                    pZone.ResultsParameterZone.fDelta_U_WB = 0.05f;
                    break;
                case P2Enums.ConsiderationOfThermalBridges.P0_DataModel_Data_0722:
                    pZone.ResultsParameterZone.fDelta_U_WB = 0.03f;
                    break;
                case P2Enums.ConsiderationOfThermalBridges.P0_DataModel_Data_0719:
                    pZone.ResultsParameterZone.fDelta_U_WB = pZone.fdelta_U_wb_calculated;
                    break;
                case P2Enums.ConsiderationOfThermalBridges.P0_DataModel_Data_0720:
                    aWBH = pZone.fHT_wb_calculated;
                    CalculateTheConcreteValue = false;
                    break;
                case P2Enums.ConsiderationOfThermalBridges.P2_DataModel_Data_0462:
                    pZone.ResultsParameterZone.fDelta_U_WB = 0.1f;
                    break;
                default:
                    break;
            }

            if (CalculateTheConcreteValue == true)
            {
                // Example: ΔU 0.05 × area 400 = 20.
                aWBH = pZone.ResultsParameterZone.fDelta_U_WB * pZone.ResultsParameterZone.fA_for_WBCalculation;
            }

            // Each linear bridge adds fL × fPhi; only positive products count, so a negative entry
            // never lowers the total. Example: 20 + 5 × 0.1 = 20.5.
            if (pZone.bConsiderLinearThermalBridgesPerConstructionElementAdditionalToDelta_U_wb == true)
            {
                var thehelpervalue = 0.0f;
                foreach (P0ConstructionElement theCE in pZone.ConstructionElements.Values)
                {
                    if (theCE.LinearThermalBridges != null && theCE.LinearThermalBridges.Count > 0)
                    {
                        foreach (P2LinearThermalBridge theLinearThermalBridge in theCE.LinearThermalBridges)
                        {
                            thehelpervalue = theLinearThermalBridge.fL * theLinearThermalBridge.fPhi;

                            if (thehelpervalue > 0)
                            {
                                aWBH += thehelpervalue;
                            }
                        }
                    }
                }
            }

            // A zone that is both heated and cooled gets the same value in both results; a zone
            // that is neither gets none.
            if (pZone.ResultsParameterZone.IsHeated == true)
            {
                pZone.P2Results.H_T_h.fH_T_WB = aWBH;
            }

            if (pZone.ResultsParameterZone.IsCooled == true)
            {
                pZone.P2Results.H_T_c.fH_T_WB = aWBH;
            }
        }
        #endregion

        #region Methoden für Berechnung der U-Wert-verfahren

        /// <summary>
        /// Returns the reference U and the maximum U for an EnEV element type. Returns true when
        /// the element's own value should pass through to the reference building. Both outputs
        /// start at zero, so paths that set nothing report 0.
        /// </summary>
        public bool GetReferenceUValuesForCe(DIN18599DataModel.DIN18599Enumerations.EnEVEnums.EnEV09ConstructionElementType pConstructionType, 
                                                    bool pIsNonResidentialBuilding, bool pIsSetpointAtLeast19, 
                                                    out float outfU, out float outfU_max)
        {
            outfU = 0f;
            outfU_max = 0f;

            switch (pConstructionType)
            {
        
				case EnEVEnums.EnEV09ConstructionElementType.b:
                    {
                        // Non-residential zones choose between two value pairs by setpoint.
                        // Residential zones take the first U with no maximum (0). Example: type e,
                        // non-residential, setpoint at least 19 gives 0.35 and 0.35 and returns
                        // false.
                        if (pIsNonResidentialBuilding == true)
                        {
                            if (pIsSetpointAtLeast19 == true)
                            {
                                outfU = 0.28f;
                                outfU_max = 0.35f;
                            }
                            else
                            {
                                outfU = 0.35f;
                                outfU_max = 0.50f;
                            }
                        }
                        else
                        {
                            outfU = 0.28f;
                            outfU_max = 0.0f;
                        }
                        return false;
                    }
                case EnEVEnums.EnEV09ConstructionElementType.e:
                    {
                        if (pIsNonResidentialBuilding == true)
                        {
                            if (pIsSetpointAtLeast19 == true)
                            {
                                outfU = 0.35f;
                                outfU_max = 0.35f;
                            }
                            else
                            {
                                outfU = 0.35f;
                                outfU_max = 0.50f;
                            }
                        }
                        else
                        {
                            outfU = 0.35f;
                            outfU_max = 0.0f;
                        }
                        return false;
                    }
                case EnEVEnums.EnEV09ConstructionElementType.AussenwandPassive:
                    {
                        if (pIsNonResidentialBuilding == true)
                        {
                            if (pIsSetpointAtLeast19 == true)
                            {
                                outfU = 0.2f;
                                outfU_max = 0.35f;
                            }
                            else
                            {
                                outfU = 0.35f;
                                outfU_max = 0.50f;
                            }
                        }
                        else
                        {
                            outfU = 0.2f;
                            outfU_max = 0.0f;
                        }
                        return false;
                    }
                // Glazed passive surfaces set no maximum U in any branch; only the reference U
                // depends on zone type and setpoint.
                case EnEVEnums.EnEV09ConstructionElementType.VerglasteFlaechenPassive:
                    {
                        if (pIsNonResidentialBuilding == true)
                        {
                            if (pIsSetpointAtLeast19 == true)
                            {
                                outfU = 1.80f;
                                outfU_max = 0.0f;
                            }
                            else
                            {
                                outfU = 2.90f;
                                outfU_max = 0.0f;
                            }
                        }
                        else
                        {
                            outfU = 1.80f;
                            outfU_max = 0.0f;
                        }
                        return false;
                    }
                // Opaque doors return pass-through in residential zones and leave both outputs at
                // 0. Non-residential zones get table values and no pass-through.
                case EnEVEnums.EnEV09ConstructionElementType.OpakeTuerenANGEGLEICHTBAUANsEaltePassivNurTuren:
                    {
                        if (pIsNonResidentialBuilding == true)
                        {
                            if (pIsSetpointAtLeast19 == true)
                            {
                                outfU = 1.80f;
                                outfU_max = 0.35f;
                            }
                            else
                            {
                                outfU = 2.90f;
                                outfU_max = 0.50f;
                            }
                            return false;
                        }
                        return true;
                    }
                case EnEVEnums.EnEV09ConstructionElementType.NormalFensterDachflaechenfenster:
                    {
                        if (pIsNonResidentialBuilding == true)
                        {
                            if (pIsSetpointAtLeast19 == true)
                            {
                                outfU = 1.80f;
                                outfU_max = 0.35f;
                            }
                            else
                            {
                                outfU = 2.90f;
                                outfU_max = 0.50f;
                            }
                        }
                        else
                        {
                            outfU = 1.80f;
                            outfU_max = 0.0f;
                        }
                        return false;
                    }
                // none and every unlisted type return pass-through with both outputs at 0, so the
                // element's own U becomes its reference U.
                case EnEVEnums.EnEV09ConstructionElementType.none:
                default:
                    return true;

            }
        }


        /// <summary>
        /// Returns the element's own emissivity when it is above 0.0001, so zero or negative input
        /// falls back to 0.9.
        /// </summary>
        protected internal override float GetEpsilon(P0ConstructionElement pCE)
        {
            if (pCE.fepsilon > 0.0001f)
            {
                return pCE.fepsilon;
            }
            else
            {
                return 0.9f;  // DIN 4108-3, Tab. 3 für Dach, Decke und Wand
            }
        }
        #endregion
    }
}
