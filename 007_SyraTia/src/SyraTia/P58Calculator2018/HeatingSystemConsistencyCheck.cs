/*
 * Checks a building's heating, DHW and PV input data before calculation, extending the base P58
 * checks. CheckConsistency and the generation unit and generator checks call their base versions
 * first, then add their own rules. Most rules only report errors or warnings through
 * theAdditionalInterfaces.theEvents, and each report is skipped when theEvents is null. A few
 * checks also write derived values: a hall's room height, the unit's bivalent stove flag and
 * share, and the heat pump's combined flag. Heat pump checks branch on standard versus tabulated
 * bin data and on heating versus DHW use.
 */
using System;
using DIN18599P58Calculator;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P4Lighting;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Enumerations;
using static DIN18599DataModel.DIN18599Enumerations.P58Enums;
using HgHeatGenerationType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType;
using BeldeRen;

namespace SyraTia.P58Calculator2018
{
    internal class HeatingSystemConsistencyCheck : P58CheckConsistency
    {
        // constructor
        protected internal HeatingSystemConsistencyCheck(AdditionalInterfaces pAdditionalInterfaces)
            : base(pAdditionalInterfaces)
        {
        }

        /// <summary>
        /// Base checks run before the PV generator check.
        /// </summary>
        protected internal override void CheckConsistency(DIN18599Building pBuilding)
        {
            base.CheckConsistency(pBuilding);
            CheckConsistencyPV(pBuilding);
        }

        protected internal virtual void CheckConsistencyPV(DIN18599Building pBuilding)
        {
            foreach (DIN18599DataModel.P9Renewable.P9RenewableGeneratorPV tempPV in pBuilding.UnitRenewable.GetPVGenerators())
            {
                // A PV generator is reported only when all four conditions hold: negative design
                // peak power, no design production data, a type value above 1, and available
                // events.
                if (tempPV.fP_pk_design < 0 && tempPV.Q_f_prod_PV_design == null && (int)tempPV.enumPVType > 1 && theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, tempPV.strName, tempPV.strObjectID,
                                                                    17, "P9_DataModel_Error_0001", true);

            }
        }
        /// <summary>
        /// Overrides the base emission check without calling it; only P5EmissionData emissions are
        /// examined.
        /// </summary>
        protected internal override void CheckConsistencyEmission(P58EmissionComponent lEmission, DIN18599Building pBuilding)
        {
            if (lEmission.Emission is P5EmissionData)
            {
                P5EmissionData Em = (P5EmissionData)lEmission.Emission;

                // Floor heating with on/off control produces a warning, not an error.
                if (Em.enumEmissionType == EmEmissionType.FloorHeating && Em.enumControlType == EmControlType.OnOff
                    && theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, lEmission.strName, lEmission.strObjectID,
                                                            30, "P58_Calculator_Warning_0008");
                }
                if (Em.enumEmissionType == EmEmissionType.Hall)
                {
                    P5HeatEmissionHall EmHall = Em as P5HeatEmissionHall;
                    // A hall with room height below 0.0001 takes the height fh_G of the zone named
                    // by a non-empty strIDLink, if that zone exists; a height already set is kept.
                    if (EmHall.fRoomHeight < 0.0001f
                        && lEmission.strIDLink != "" && pBuilding.GetZone(lEmission.strIDLink) != null)
                    {
                        // set Room Height = Zone Height
                        EmHall.fRoomHeight = pBuilding.GetZone(lEmission.strIDLink).Geometry.fh_G;
                    }
                }
            }
        }
        protected internal override void CheckConsistencyGenerationUnit(P5HeatGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            base.CheckConsistencyGenerationUnit(pUnit, pBuilding);

            // Reset first so a unit without a stove, or with a single generator, does not keep a
            // stale true.
            pUnit.OperatingData.bBivalentStoveInUnit = false;

            // Only units with more than one generator can be bivalent with a stove; with several
            // stoves, the last one in the list sets the share.
            if (pUnit.Generators.Count > 1)
            {
                foreach (P58HeatGeneratorComponent gen in pUnit.Generators)
                {
                    if (gen.enGenerationType == HgHeatGenerationType.P5HeatGeneratorFuelDecentral)
                    {
                        P5HeatGeneratorFuelDecentral GenD = gen.Generator as P5HeatGeneratorFuelDecentral;
                        if (GenD.enumFuelDecentralType == HgHeatGeneratorFuelDecentralType.OldStove || GenD.enumFuelDecentralType == HgHeatGeneratorFuelDecentralType.NewStove)
                        {
                            pUnit.OperatingData.bBivalentStoveInUnit = true;
                            // A negative design share becomes 0.1, while 0 and positive values are
                            // taken as given.
                            pUnit.OperatingData.fStove_alpha_h_gen_direkt = GenD.falpha_h_gen_direct_design < 0 ? 0.1f : GenD.falpha_h_gen_direct_design;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The type tests are independent, so each matching specific check runs after the base
        /// generator check.
        /// </summary>
        protected internal override void CheckConsistencyGenerator(P58HeatGeneratorComponent pGen, DIN18599Building pBuilding, Boolean pbDHW){
            base.CheckConsistencyGenerator(pGen, pBuilding, pbDHW);

            if (pGen is P58HeatGeneratorHeatPumpComponent)
            {
                CheckConsistencyHeatPump(pGen as P58HeatGeneratorHeatPumpComponent, pBuilding, pbDHW);
            }
            if (pGen is DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent)
            {
                CheckConsistencyHeatPumpVent(pGen as DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent, pBuilding, pbDHW);
            }
            if (pGen is P58HeatGeneratorSolarComponent)
            {
                CheckConsistencySolar(pGen as P58HeatGeneratorSolarComponent, pBuilding, pbDHW);
            }

        }

        /// <summary>
        /// Empty override: no CHP checks run here, and the base version is not called.
        /// </summary>
        protected internal override void CheckConsistencyCHP(P9CombinedHeatPowerGeneration pGen, DIN18599Building pBuilding)
        {
        }
        private void CheckConsistencySolar(P58HeatGeneratorSolarComponent pSol, DIN18599Building pBuilding, Boolean pbDHW)
        {
            // Own-calculation solar sizing needs simulation data for DHW or heating; having
            // neither is an error.
            if (pSol.enumSolarSize == HgSolarSize.SolarSizeOwnCalculation && pSol.ExternalDataFromSimulation_DHW == null
                    && pSol.ExternalDataFromSimulation_Heating == null && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pSol.strObjectID, pSol.strName, 31,
                                                                    "P58_Calculator_Error_0028", "", true);
            }
            // For a heating check, the two simulation data sets must be both present or both
            // absent. DHW data with null heating data makes the two sides differ and raises an
            // error.
            if (!pbDHW && ((pSol.ExternalDataFromSimulation_DHW == null) !=
                         (pSol.ExternalDataFromSimulation_Heating == null)) && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pSol.strObjectID, pSol.strName, 11,
                                                                    "P58_DataModel_Error_0019", "", true);
            }
            //if an external solar storage is linked, it must be there
            if (pSol.strLinkedStorageDHWID == "" || pSol.strLinkedStorageDHWID == null || pSol.LinkedStorageDHW == null)
            {
                if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(pSol.strObjectID, pSol.strName, 11,
                                                               "P58_DataModel_Error_0020", "", true);
                }
            }

            //if a DHW-unit is linked, it must be there(not required)
            if (pSol.LinkedDHWUnit == null && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pSol.strObjectID, pSol.strName, 31,
                                                               "P58_Calculator_Error_0047", "", true);
            }
        }

        private void CheckConsistencyHeatPumpVent(DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent pHeatPump, DIN18599Building pBuilding, Boolean pbDHW)
        {
        }

        /// <summary>
        /// Marks the heat pump combined when its linked DHW unit ID resolves to a
        /// P8DHWGenerationUnit. Then checks gas motor control and bivalent temperatures. Finally
        /// requires the bin data classes that fit how the data are given and whether this is a
        /// heating or DHW check.
        /// </summary>
        private void CheckConsistencyHeatPump(P58HeatGeneratorHeatPumpComponent pHeatPump, DIN18599Building pBuilding, Boolean pbDHW)
        {
            P58HeatGeneratorHeatPump GenHP = pHeatPump.Generator as P58HeatGeneratorHeatPump;
            // bCombinedHeatPump is only ever set true here; a heat pump not linked to a DHW unit
            // keeps its previous value.
            object unit = pBuilding.UnitDHW[pHeatPump.strLinkedDHWUnitID];
            if (unit != null && unit is P8DHWGenerationUnit)
            {
                pHeatPump.bCombinedHeatPump = true;
            }

            // Gas motor heat pumps must use constant-run control; any other control type is an
            // error.
            if (GenHP.enumHeatPumpDrive == HpHeatPumpDrive.GasMotor && GenHP.enumControlTypeHeatPump != HpHeatPumpControlType.ConstantRun && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pHeatPump.strObjectID, pHeatPump.strName, 11,
                                                                    "P58_DataModel_Error_0017", "Für Gasmotorwärmepumpen kann kein Teillastverhalten berechnet werden.", true);
            }
            // Bivalent temperature limits are checked only for bivalent heating with a user-given,
            // non-standard temperature.
            if (pHeatPump.bBivalentOperationHeating && pHeatPump.btheta_bp_standard == false)
            {
                // Example: -15 is below -13 and raises the too-low error.
                if (pHeatPump.ftheta_bp < -13 && theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(pHeatPump.strObjectID, pHeatPump.strName, 11,
                                                                        "P58_DataModel_Error_0025", "Bivalenztemperatur zu niedrig.", true);
                }
                // Compared with ftheta_HG only when that temperature is entered rather than
                // calculated; a bivalent point above it raises the too-high error.
                if (pHeatPump.bCalculate_theta_HG == false && pHeatPump.ftheta_bp > pHeatPump.ftheta_HG && theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(pHeatPump.strObjectID, pHeatPump.strName, 11,
                                                                       "P58_DataModel_Error_0025", "Bivalenztemperatur zu hoch.", true);
                }
                if (pHeatPump.btheta_bp_standard == true && pHeatPump.ftheta_bp > 15 && theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(pHeatPump.strObjectID, pHeatPump.strName, 11,
                                                                       "P58_DataModel_Error_0025", "Bivalenztemperatur zu hoch.", true);
                }
            }
            // Standard power paired with a non-standard bivalent temperature only warns,
            // recommending -7 °C.
            if (pHeatPump.bQdot_N_Standard == true && pHeatPump.btheta_bp_standard == false && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, pHeatPump.strName, pHeatPump.strObjectID, 10,
                                                                      "P58_DataModel_Warning_0005",
                                                                      "Wenn mit Standard-Leistung gerechnet wird, sollte eine Bivalenztemperatur vom -7°C angesetzt werden.");
            }
            // With standard bin data, heating checks only reject a combined heat pump in combi
            // operation, and DHW checks do nothing.
            if (GenHP.bDataPerBin_Standard)
            { //standard_data
                if (pbDHW == false)
                {                   
                    //Kombibetrieb
                    if (pHeatPump.bCombinedHeatPump == true && pHeatPump.enumCombinedOperation == P58CombinedHeatPumpOperation.Combi && theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(pHeatPump.strObjectID, pHeatPump.strName, 11,
                                                                       "P58_DataModel_Error_0017", "Standardwerte sind nur für alternativen Betrieb (Heizung und Trinkwarmwasser) verfügbar. Für den Kombibetrieb müssen Kenngrößen nach DIN EN 15316 vorhanden sein.", true);
                    }
                }
                else
                {
                    //DHW standard data
                }
            }
            else
            {
                if (pbDHW == false)
                {
                    // heating
                    switch ((HpHeatPumpExternalDataType)GenHP.enumControlTypeHeatPump)
                    {
                        case HpHeatPumpExternalDataType.ConstantRun: //EN15316
                            checkWPHasDataClass(pHeatPump, GenHP, HpHeatPumpDataClassType.Cold);
                            break;

                        case HpHeatPumpExternalDataType.DataClass: //EN14511
                            checkWPHasDataClass(pHeatPump, GenHP, HpHeatPumpDataClassType.Hot);
                            checkWPHasDataClass(pHeatPump, GenHP, HpHeatPumpDataClassType.Medium);
                            break;

                        case HpHeatPumpExternalDataType.DataClassMedium: //EN16147
                            checkWPHasDataClass(pHeatPump, GenHP, HpHeatPumpDataClassType.Hot);
                            // SuperHot and Medium are optional and are validated only when
                            // present, while Hot is always required in this case.
                            if (GenHP.GetDataClassPerBin((short)HpHeatPumpDataClassType.SuperHot) != null)
                                checkWPHasDataClass(pHeatPump, GenHP, HpHeatPumpDataClassType.SuperHot);
                            if (GenHP.GetDataClassPerBin((short)HpHeatPumpDataClassType.Medium) != null)
                                checkWPHasDataClass(pHeatPump, GenHP, HpHeatPumpDataClassType.Medium);
                            break;
                    }

                    // A combined heat pump in combi operation also needs the Combibetrieb class,
                    // whatever the data type.
                    if (pHeatPump.bCombinedHeatPump == true && pHeatPump.enumCombinedOperation == P58CombinedHeatPumpOperation.Combi)
                        checkWPHasDataClass(pHeatPump, GenHP, HpHeatPumpDataClassType.Combibetrieb);

                }
                if (pbDHW == true)
                {
                    //DHW
                    checkWPHasDataClass(pHeatPump, GenHP, HpHeatPumpDataClassType.DHW);
                }
            }            
        }        

        /// <summary>
        /// Reports an error carrying the class name when the class is missing or has no bins.
        /// Otherwise, for any class except DHW, inspects the sink temperatures of its bins.
        /// </summary>
        private void checkWPHasDataClass(P58HeatGeneratorHeatPumpComponent pHeatPump, P58HeatGeneratorHeatPump pGenerator, HpHeatPumpDataClassType pClassType)
        {
            P58HeatGeneratorHeatPumpDataClass tClass = pGenerator.GetDataClassPerBin((short)pClassType);
            if (tClass != null && tClass.DataPerBin.Count > 0)
            {
                if (pClassType != HpHeatPumpDataClassType.DHW)
                {
                    Boolean bDataHot = false;
                    Boolean bDataMedium = false;

                    // A bin at exactly 35 °C sink temperature counts as hot and any other as
                    // medium; bins at 35 and 55 set both flags, while bins only at 35 set only
                    // bDataHot.
                    foreach (P58HeatGeneratorHeatPumpDataPerBin tBin in tClass.DataPerBin)
                    {
                        if (tBin.ftheta_sink_i == 35)
                            bDataHot = true;
                        else
                            bDataMedium = true;
                    }
                    // Both flags are enforced only for electrical air, ground and
                    // water-over-ground heat pumps; other drives or types pass with any bins.
                    if (pGenerator.enumHeatPumpDrive == HpHeatPumpDrive.Electrical)
                    {
                        if (pGenerator.enumHeatPumpType == HpHeatPumpType.Air || pGenerator.enumHeatPumpType == HpHeatPumpType.Ground || pGenerator.enumHeatPumpType == HpHeatPumpType.WaterOverGround)
                        {
                            if (bDataHot == false && theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerError(pHeatPump.strObjectID, pHeatPump.strName, 11,
                                                                       "P58_DataModel_Error_0018", "Diese Tabellenwerte müssen mindestens für die in DIN EN 14511 definierten Senkentemperaturen (35 °C, tx) vorliegen.", true);
                            }
                            if (bDataMedium == false && theAdditionalInterfaces.theEvents != null)
                            {
                                theAdditionalInterfaces.theEvents.TriggerError(pHeatPump.strObjectID, pHeatPump.strName, 11,
                                                                "P58_DataModel_Error_0018", "Es müssen mindestens zwei Temperaturklassen übergeben werden.", true);
                            }
                        }
                    }
                }
            } else
            {
                if (theAdditionalInterfaces.theEvents != null)
                    theAdditionalInterfaces.theEvents.TriggerError(pHeatPump.strObjectID, pHeatPump.strName, 11,
                                                                       "P58_DataModel_Error_0018", pClassType.ToString(), true);
            }
        }
        /// <summary>
        /// Overrides the base DHW generator check without calling it.
        /// </summary>
        protected internal override void CheckConsistencyGeneratorDHW(P58HeatGeneratorComponent pGen,
                                                                      P8DHWGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            // For a heated storage generator, looks up the storage named by strLinkedStorageID in
            // the DHW unit given by strParentUnitID, and raises an error when it is not found.
            if (pGen.enumGenerationType == DHWGenerationType.P8DHWGeneratorHeatedStorage
                && pBuilding.GetUnitDHW((pGen as P8DHWGeneratorHeatedStorageComponent).strParentUnitID).GetStorage((pGen as P8DHWGeneratorHeatedStorageComponent).strLinkedStorageID) == null
                && theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGen.strObjectID, pGen.strName, 31,
                                                               "P58_Calculator_Error_0046", "", true);
            }
            if (pGen.enumGenerationType == DHWGenerationType.P8DHWGeneratorStation)
            {
                // A DHW station needs a linked heating circuit and must be the only generator in
                // its unit.
                if ((pGen as P8DHWGeneratorStationComponent).strLinkedHeatingCircuitID == null && theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGen.strObjectID, pGen.strName, 11,
                                                                   "P58_DataModel_Error_0022",
                                                                   "DHWGenerationType: P8DHWGeneratorStation", true);
                }
                if (pUnit.Generators.Count > 1 && theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pGen.strObjectID, pGen.strName, 11,
                                                                   "P58_DataModel_Error_0023",
                                                                   "DHWGenerationType: P8DHWGeneratorStation", true);
                }
            }
        }

    }
}
