/*
 * Maps one calculated building project onto the supplement-3 data model. Project-level data is
 * read from the objProject field and written into the objSupplement3Project field, and
 * building-level data goes into the objBuilding that is passed in. The work runs in one pass in
 * this order: project type, standard edition and building state, then software and climate,
 * geometry and floor areas, characteristics, energy results, and last the envelope elements. For
 * energy results, each energy source is routed into one slot that is filled in parallel in the
 * final, primary and CO2 trees. Electrical differences and total aggregates are derived after
 * that. Nothing is written when the project has no building results parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorlaFen.GG18599Supplement3DataMapping;

namespace GG18599Supplement3DataMapping
{
    public partial class Supplement3DataMapping : IGG18599Supplement3DataMapping
    {
        /// <summary>
        /// Expects objProject and objSupplement3Project to be set before the call.
        /// objSupplement3Project.Building, objProject.InputEnEV, BuildingGeometry,
        /// BuildingAreaAndVolume, Zones and FinalEnergy must be non-null, because they are
        /// dereferenced without checks. objBuilding is filled in place with geometry,
        /// characteristics, energy results and envelope elements.
        /// </summary>
        private void MapBuilding(GG18599Supplement3DataModel.Building objBuilding) {
            // This check must stay first, because every branch below reads
            // ResultsParameterBuilding; returning here leaves both targets untouched.
            if (objProject.ResultsParameterBuilding == null)
                return;
            objSupplement3Project.Name = objProject.strName;
            objSupplement3Project.FullName = objProject.strName;
            objSupplement3Project.Variant = new GG18599Supplement3DataModel.ProjectVariant();
            // The chained assignment writes strName into the variant name and writes it into
            // FullName once more, so both end equal to the project name.
            objSupplement3Project.Variant.Name = objSupplement3Project.FullName = objProject.strName;
            objSupplement3Project.TypeOfProject = new GG18599Supplement3DataModel.TypeOfProject();
            // A calculation tag containing EnEV or GEG counts as an energy performance
            // certificate, and any other tag is treated as energy advice. When the tag contains
            // both words, the GEG check runs last, so the edition ends as 2018-09.
            if(objProject.ResultsParameterBuilding.enumCalculationDoneAccordingTo.Contains("EnEV") || objProject.ResultsParameterBuilding.enumCalculationDoneAccordingTo.Contains("GEG")) {
                objSupplement3Project.TypeOfProject.EPC=true;

                // Only the EPC branch can mark a variant as reference building; the advice branch
                // always forces the flag to false.
                if(objProject.IsReferenceBuilding)
                    objSupplement3Project.Variant.IsReferenceBuilding=true;

                if(objProject.ResultsParameterBuilding.enumCalculationDoneAccordingTo.Contains("EnEV")) {
                    // EnEV maps to the 2011-12 edition, and the GEG check right below maps to
                    // 2018-09.
                    objSupplement3Project.CalculatedBasedOn18599Edition=@"DIN V 18599:2011-12";
                }
                if(objProject.ResultsParameterBuilding.enumCalculationDoneAccordingTo.Contains("GEG")) {
                    objSupplement3Project.CalculatedBasedOn18599Edition=@"DIN V 18599:2018-09";
                }
            } else {
                // Advice projects are never reference buildings here and always count as building
                // assessment, whatever IsReferenceBuilding says on the project.
                objSupplement3Project.TypeOfProject.EnergyAdvice=true;
                objSupplement3Project.Variant.IsReferenceBuilding=false;
                objSupplement3Project.Variant.IsBuildingAssessment=true;

                // The three year checks run in this order and the last match wins, so a tag
                // containing both 2018 and 2007 ends as the 2007-02 edition. If none matches,
                // CalculatedBasedOn18599Edition keeps whatever value it had before the call.
                if(objProject.ResultsParameterBuilding.enumCalculationDoneAccordingTo.Contains("2011")) {
                    objSupplement3Project.CalculatedBasedOn18599Edition=@"DIN V 18599:2011-12";
                }
                if(objProject.ResultsParameterBuilding.enumCalculationDoneAccordingTo.Contains("2018")) {
                    objSupplement3Project.CalculatedBasedOn18599Edition=@"DIN V 18599:2018-09";
                }
                if(objProject.ResultsParameterBuilding.enumCalculationDoneAccordingTo.Contains("2007")) {
                    objSupplement3Project.CalculatedBasedOn18599Edition=@"DIN V 18599:2007-02";
                }

            }

            // A reference building is also flagged as building assessment, so after this line
            // IsBuildingAssessment is true whenever IsReferenceBuilding is. Other EPC variants
            // keep the flag that the new ProjectVariant started with.
            if(objSupplement3Project.Variant.IsReferenceBuilding)
                objSupplement3Project.Variant.IsBuildingAssessment=objSupplement3Project.Variant.IsReferenceBuilding;

            // New and existing are written as a pair, so exactly one of them is true, driven only
            // by bIsExistingBuilding.
            if(objProject.InputEnEV.bIsExistingBuilding) {
                objSupplement3Project.TypeOfProject.NewBuilding=false;
                objSupplement3Project.TypeOfProject.ExistingBuilding=true;
            } else {
                objSupplement3Project.TypeOfProject.NewBuilding=true;
                objSupplement3Project.TypeOfProject.ExistingBuilding=false;
            }

            // The version is read from the executing assembly, the one containing this mapping
            // code, so it follows that assembly's build rather than the calling application.
            objSupplement3Project.Software=new GG18599Supplement3DataModel.ProjectSoftware() {
                Name="solretec18599kernel - Rechenkern zur DIN 18599",
                SoftwareManufacturer="Bravavex-Institut für Bauphyik (SOLRETEC)",
                SoftwareVersion=System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()
            };

            objSupplement3Project.BuildingContext=new GG18599Supplement3DataModel.BuildingContext();
            // A missing climatic zone yields an empty name and a non-reference climate instead of
            // an exception. IsReferenceClimate is a case-sensitive substring test, so any zone
            // name containing "Referenz" anywhere counts.
            if(objProject.ResultsParameterBuilding.ClimaticZone != null) {
                objSupplement3Project.BuildingContext.NameOfClimate=objProject.ResultsParameterBuilding.ClimaticZone.strName;
                objSupplement3Project.BuildingContext.IsReferenceClimate=objProject.ResultsParameterBuilding.ClimaticZone.strName.Contains("Referenz");
            } else {
                objSupplement3Project.BuildingContext.NameOfClimate="";
                objSupplement3Project.BuildingContext.IsReferenceClimate=false;
            }

            // This writes into objSupplement3Project.Building, which must already exist. The cast
            // drops any fraction of sn_G, so 3.7 becomes 3.
            objSupplement3Project.Building.NumberOfFullFloors=(int)objProject.BuildingGeometry.sn_G;

            // Utilization gets empty TypeOfBuildingUse and ModelType objects; this method sets
            // none of their fields.
            objSupplement3Project.Building.Utilization=new GG18599Supplement3DataModel.Utilization() {
                TypeOfBuildingUse=new GG18599Supplement3DataModel.TypeOfBuildingUse(),
                ModelType=new GG18599Supplement3DataModel.ModelType()
            };
            // This local ends up holding total net floor area minus thermally conditioned net
            // floor area, which is the part of the building that is not conditioned.
            float? fThermalEnvelopeArea=0F;

            objBuilding.Geometry=new GG18599Supplement3DataModel.BuildingGeometry() {
                NetFloorAreaTotal=objProject.BuildingAreaAndVolume.AreaVolume_total.fA_NGF,
                NetFloorAreaOnlyThermallyConditioned=objProject.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF
            };
            fThermalEnvelopeArea=objProject.BuildingAreaAndVolume.AreaVolume_total.fA_NGF-objProject.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF;
            // Differences under 0.01, including negative ones, are reported as 0. Total 500 and
            // conditioned 480 give 20, while total 500 and conditioned 500.004 give -0.004, which
            // is clamped to 0.
            objBuilding.Geometry.NetFloorAreaOnlyNotThermallyConditioned=(fThermalEnvelopeArea < 0.01F ? 0:(float)fThermalEnvelopeArea);
            // TotalAreas always carries the total net floor area, while the conditioned and
            // not-conditioned blocks below depend on the split.
            objBuilding.Geometry.TotalAreas=new GG18599Supplement3DataModel.ConditionedAreaQuantities() {
                NetArea=objProject.BuildingAreaAndVolume.AreaVolume_total.fA_NGF
            };
            // A conditioned area of 0.01 or less leaves ThermalConditionedAreas null; when
            // present, it is the block marked as reference area.
            if(objProject.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF > 0.01f) {
                objBuilding.Geometry.ThermalConditionedAreas=new GG18599Supplement3DataModel.ConditionedAreaQuantities() {
                    NetArea=objProject.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF,
                    IsReferenceArea=true
                };
            }
            // NotConditionedAreas is always created and may carry 0 after the clamp above.
            objBuilding.Geometry.NotConditionedAreas=new GG18599Supplement3DataModel.ConditionedAreaQuantities() {
                NetArea=objBuilding.Geometry.NetFloorAreaOnlyNotThermallyConditioned
            };

            // CalculatedArea is set only when GEG residential results exist and report fA_N above
            // 0.1; otherwise it stays null.
            if(objProject.ResultsGEG20 != null && objProject.ResultsGEG20.Residential != null && objProject.ResultsGEG20.Residential.fA_N > 0.1F) {
                objBuilding.Geometry.CalculatedArea=new GG18599Supplement3DataModel.ConditionedAreaQuantities() {
                    NetArea=objProject.ResultsGEG20.Residential.fA_N
                };
            }

            float fLivingArea=0.0F;
            // Sums fA_NGF over the zones whose results do not flag them as non-residential, giving
            // 0 when there are none. The typed range variable makes the query cast each dictionary
            // value to P0Zone.
            fLivingArea=(from DIN18599DataModel.P0GeneralModel.P0Zone objZone in objProject.Zones.Values where !objZone.ResultsParameterZone.bIsNonResidentialZone select objZone.Geometry.fA_NGF).Sum();


            // LivingArea appears only for a positive residential area, and NumberOfLivingUnits is
            // then written as 0 rather than counted.
            if(fLivingArea > 0) {
                objBuilding.Geometry.LivingArea=new GG18599Supplement3DataModel.ConditionedAreaQuantities() {
                    NetArea=fLivingArea
                };
                objBuilding.Geometry.NumberOfLivingUnits=0;
            }

            bool bIsSimplifiedEntry=false;

            // The assignment inside the initializer sets bIsSimplifiedEntry to true only when a
            // simplified geometry with at least one construction element exists; the conditional
            // yields that same value either way. Object initializers assign in written order, so
            // IsDetailedEntryOfConstructionElements reads the updated flag and always holds the
            // opposite value. The two length and width flags are likewise always opposite.
            objBuilding.Characteristics=new GG18599Supplement3DataModel.BuildingCharacteristics() {
                IsSimplifiedEntryOfConstructionElements=((bIsSimplifiedEntry=objProject.SimplifiedGeometryAssigningFromBuilding != null && objProject.SimplifiedGeometryAssigningFromBuilding.ConstructionElements.Count>0) ?bIsSimplifiedEntry:false),
                IsDetailedEntryOfConstructionElements=!bIsSimplifiedEntry,
                IsCharacteristicLengthAndWidthApproximation=objProject.BuildingGeometry.bGetLandBFromSimplificationP1,
                IsCharacteristicLengthAndWidthStandard=!objProject.BuildingGeometry.bGetLandBFromSimplificationP1
            };
            // EnergyResults

            objBuilding.EnergyResults=new GG18599Supplement3DataModel.EnergyResults() {
                NetEnergy=new GG18599Supplement3DataModel.EnergyResult() {
                    Absolute=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
                }
            };

            // The net-energy container is created in the initializer above, so CopyResults is
            // handed a non-null target along with objProject.NetEnergy as source.
            CopyResults(objBuilding.EnergyResults.NetEnergy.Absolute, objProject.NetEnergy);

            // The three result trees start empty. Their sub-slots stay null until the loop below,
            // or the defaults after it, create them.
            objBuilding.EnergyResults.FinalEnergy=new GG18599Supplement3DataModel.EnergyResultFinalEnergy();
            objBuilding.EnergyResults.PrimaryEnergy=new GG18599Supplement3DataModel.EnergyResultPrimaryEnergyCO2();
            objBuilding.EnergyResults.CO2=new GG18599Supplement3DataModel.EnergyResultPrimaryEnergyCO2();


            // These locals point at the Absolute containers of the current slot. They are cleared
            // at the start of each iteration, so a skipped source never writes through a previous
            // source's targets.
            GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers objFinalData=null;

            GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers objPrimaryData=null;
            GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers objCO2Data=null;

            DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource objCurrSource=null;

            bool bIsElectricity;

            float fConversionFactorFinalToPrimary=0.0F;
            float fConversionFactorFinalToCO2=0.0F;

            // Each energy source's final-energy values are routed into one or two slots. The same
            // slot is written in the final, primary and CO2 trees together, so the three trees
            // stay aligned per carrier.
            foreach(DIN18599DataModel.P1Navigator.P1FinalEnergyValues objFinalEnergyValues in objProject.FinalEnergy.FinalEnergyByEnergySource.Values) {
                objFinalData=null;
                objPrimaryData=null;
                objCO2Data=null;

                // The factors are reset to 1 per source, but they are only passed on after the
                // source's own factors replace them below.
                fConversionFactorFinalToPrimary=1.0F;
                fConversionFactorFinalToCO2=1.0F;

                // Values whose source ID resolves to no energy source are skipped entirely and
                // appear in no slot.
                objCurrSource=objProject.GetEnergySource(objFinalEnergyValues.strEnergySourceID);

                if(objCurrSource != null) {
                    bIsElectricity=false;
                    bool bIsHeat=false;
                    bool bIsCooling=false;

                    // Both factors come from the resolved source and are passed to every
                    // conversion mapping in this iteration, so one carrier's primary and CO2
                    // entries always use the same pair.
                    fConversionFactorFinalToPrimary=objCurrSource.GetConversionFactorFromFinalEnergyToPrimaryOnlyRenewable();
                    fConversionFactorFinalToCO2=objCurrSource.GetConversionFactorFromFinalEnergyToCO2();

                    // Electrical energy from an additional source goes to the Need and In slots,
                    // and other electrical energy goes to OtherEnergySources; both end the
                    // iteration with continue. Only heat-source thermal energy breaks out to the
                    // produced-energy block after the switch, and every other type is skipped.
                    switch (objFinalEnergyValues.enTypeOfEnergySource) {
                        case DIN18599DataModel.DIN18599Enumerations.P1Enums.TypeOfEnergySource.ElectricalEnergy:
                            bIsElectricity=true;
                            // An additional source is written twice for the same carrier: once
                            // through the plain mappers into the Need slot, and once through the
                            // In mappers into the In slot.
                            if(objCurrSource.enCategory==DIN18599DataModel.DIN18599Enumerations.P1Enums.CategoryEnergySource.AdditionalEnergySource) {
                                // The first carrier of a slot creates its containers; each
                                // carrier adds its entry and its values to the slot's totals.
                                objBuilding.EnergyResults.FinalEnergy.ElectricalEnergyEnergyNeed??=new GG18599Supplement3DataModel.EnergyResult();
                                objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyNeed??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();
                                objBuilding.EnergyResults.CO2.ElectricalEnergyNeed??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();

                                // The ??= operator returns the stored container, either the one
                                // left by an earlier carrier or the one just created, so these
                                // locals always point at the slot's shared Absolute object.
                                objFinalData=objBuilding.EnergyResults.FinalEnergy.ElectricalEnergyEnergyNeed.Absolute??=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers();
                                objPrimaryData=objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyNeed.Absolute??=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();
                                objCO2Data=objBuilding.EnergyResults.CO2.ElectricalEnergyNeed.Absolute??=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();

                                if(objFinalData == null)
                                    continue;
                                // The final-energy mapper gets a factor of 1, and each carrier
                                // list is created on first use so the helpers always receive a
                                // non-null list. The conversion call then fills the primary and
                                // CO2 lists together, using the source factors.
                                GG18599Supplement3DataModel.EnergyResultsWithShares rfinal=SOLRETEC18599supplement3HelperMethods.Map_P1FinalEnergyValues_To_EnergyResultsWithShares(objFinalData.ByEnergyCarrier??=new List<GG18599Supplement3DataModel.EnergyResultsWithShares>(),objFinalData,objFinalEnergyValues,1F);
                                SOLRETEC18599supplement3HelperMethods.Map_P1FinalEnergyValues_To_EnergyResultsConversion(objPrimaryData.ByEnergyCarrier??=new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),objPrimaryData,objCO2Data.ByEnergyCarrier??=new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),objCO2Data,objFinalEnergyValues,fConversionFactorFinalToPrimary,fConversionFactorFinalToCO2);

                                // The same carrier goes through the In mappers into the
                                // ElectricalEnergyIn slot; after the loop, these In values are
                                // subtracted from the Need values.
                                objBuilding.EnergyResults.FinalEnergy.ElectricalEnergyEnergyIn??=new GG18599Supplement3DataModel.EnergyResult();
                                objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyIn??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();
                                objBuilding.EnergyResults.CO2.ElectricalEnergyIn??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();

                                objFinalData=objBuilding.EnergyResults.FinalEnergy.ElectricalEnergyEnergyIn.Absolute??=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers();
                                objPrimaryData=objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyIn.Absolute??=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();
                                objCO2Data=objBuilding.EnergyResults.CO2.ElectricalEnergyIn.Absolute??=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();

                                if(objFinalData == null)
                                    continue;
                                GG18599Supplement3DataModel.EnergyResultsWithShares rdefault=SOLRETEC18599supplement3HelperMethods.Map_P1FinalEnergyValuesIn_To_EnergyResultsWithShares(objFinalData.ByEnergyCarrier??=new List<GG18599Supplement3DataModel.EnergyResultsWithShares>(),objFinalData,objFinalEnergyValues,1F);
                                SOLRETEC18599supplement3HelperMethods.Map_P1FinalEnergyValuesIn_To_EnergyResultsConversion(objPrimaryData.ByEnergyCarrier??=new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),objPrimaryData,objCO2Data.ByEnergyCarrier??=new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),objCO2Data,objFinalEnergyValues,fConversionFactorFinalToPrimary,fConversionFactorFinalToCO2);

                                // This continue skips the produced-energy block, so electrical
                                // sources never reach ElectricalEnergyProduced or
                                // ProducedAndUsedThermalEnergies.
                                continue;
                            } else {
                                // Electrical energy from any other category lands in
                                // OtherEnergySources, using the same In mappers as the
                                // ElectricalEnergyIn slot.
                                objBuilding.EnergyResults.FinalEnergy.OtherEnergySources??=new GG18599Supplement3DataModel.EnergyResult();
                                objBuilding.EnergyResults.PrimaryEnergy.OtherEnergySources??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();
                                objBuilding.EnergyResults.CO2.OtherEnergySources??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();

                                objFinalData=objBuilding.EnergyResults.FinalEnergy.OtherEnergySources.Absolute??=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers();
                                objPrimaryData=objBuilding.EnergyResults.PrimaryEnergy.OtherEnergySources.Absolute??=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();
                                objCO2Data=objBuilding.EnergyResults.CO2.OtherEnergySources.Absolute??=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();

                                if(objFinalData == null)
                                    continue;
                                GG18599Supplement3DataModel.EnergyResultsWithShares rfinalother=SOLRETEC18599supplement3HelperMethods.Map_P1FinalEnergyValuesIn_To_EnergyResultsWithShares(objFinalData.ByEnergyCarrier??=new List<GG18599Supplement3DataModel.EnergyResultsWithShares>(),objFinalData,objFinalEnergyValues,1F);
                                SOLRETEC18599supplement3HelperMethods.Map_P1FinalEnergyValuesIn_To_EnergyResultsConversion(objPrimaryData.ByEnergyCarrier??=new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),objPrimaryData,objCO2Data.ByEnergyCarrier??=new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),objCO2Data,objFinalEnergyValues,fConversionFactorFinalToPrimary,fConversionFactorFinalToCO2);

                                continue;
                            }
                        // Heat-source thermal energy is the only type that leaves the switch with
                        // break and reaches the block below.
                        case DIN18599DataModel.DIN18599Enumerations.P1Enums.TypeOfEnergySource.ThermalEnergyHeatSource:
                            bIsHeat=true;
                            break;

                        default:
                            continue;
                    } // switch (objFinalEnergyValues.enTypeOfEnergySource)

                    // The split is a case-sensitive substring test on the source object ID. An ID
                    // containing "Electrical" goes to ElectricalEnergyProduced, and any other ID
                    // goes to ProducedAndUsedThermalEnergies.
                    if(objCurrSource.strObjectID.Contains(@"Electrical")) {
                        objBuilding.EnergyResults.FinalEnergy.ElectricalEnergyEnergyProduced??=new GG18599Supplement3DataModel.EnergyResult();
                        objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyProduced??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();
                        objBuilding.EnergyResults.CO2.ElectricalEnergyProduced??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();

                        objFinalData=objBuilding.EnergyResults.FinalEnergy.ElectricalEnergyEnergyProduced.Absolute??=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers();
                        objPrimaryData=objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyProduced.Absolute??=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();
                        objCO2Data=objBuilding.EnergyResults.CO2.ElectricalEnergyProduced.Absolute??=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();

                        if(objFinalData != null) {
                            // The produced-energy slot uses the ProductionAndFeedInOnly mappers,
                            // with factor 1 for final energy and the source factors for primary
                            // and CO2.
                            GG18599Supplement3DataModel.EnergyResultsWithShares rproduced=SOLRETEC18599supplement3HelperMethods.Map_P1FinalEnergyValues_To_EnergyResultsWithShares_ProductionAndFeedInOnly(objFinalData.ByEnergyCarrier??=new List<GG18599Supplement3DataModel.EnergyResultsWithShares>(),objFinalData,objFinalEnergyValues,1F);
                            SOLRETEC18599supplement3HelperMethods.Map_P1FinalEnergyValues_To_EnergyResultsConversion_ProductionAndFeedInOnly(objPrimaryData.ByEnergyCarrier??=new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),objPrimaryData,objCO2Data.ByEnergyCarrier??=new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),objCO2Data,objFinalEnergyValues,fConversionFactorFinalToPrimary,fConversionFactorFinalToCO2);
                        }
                    } else {
                        objBuilding.EnergyResults.FinalEnergy.ProducedAndUsedThermalEnergies??=new GG18599Supplement3DataModel.EnergyResult();
                        objBuilding.EnergyResults.PrimaryEnergy.ProducedAndUsedThermalEnergies??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();
                        objBuilding.EnergyResults.CO2.ProducedAndUsedThermalEnergies??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion();

                        objFinalData=objBuilding.EnergyResults.FinalEnergy.ProducedAndUsedThermalEnergies.Absolute??=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers();
                        objPrimaryData=objBuilding.EnergyResults.PrimaryEnergy.ProducedAndUsedThermalEnergies.Absolute??=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();
                        objCO2Data=objBuilding.EnergyResults.CO2.ProducedAndUsedThermalEnergies.Absolute??=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers();

                        if(objFinalData != null) {
                            // Thermal production uses the same mappers and factors as the
                            // electrical branch above; only the target slot differs.
                            GG18599Supplement3DataModel.EnergyResultsWithShares rthermal=SOLRETEC18599supplement3HelperMethods.Map_P1FinalEnergyValues_To_EnergyResultsWithShares_ProductionAndFeedInOnly(objFinalData.ByEnergyCarrier??=new List<GG18599Supplement3DataModel.EnergyResultsWithShares>(),objFinalData,objFinalEnergyValues,1F);
                            SOLRETEC18599supplement3HelperMethods.Map_P1FinalEnergyValues_To_EnergyResultsConversion_ProductionAndFeedInOnly(objPrimaryData.ByEnergyCarrier??=new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),objPrimaryData,objCO2Data.ByEnergyCarrier??=new List<GG18599Supplement3DataModel.EnergyResultsConversion>(),objCO2Data,objFinalEnergyValues,fConversionFactorFinalToPrimary,fConversionFactorFinalToCO2);
                        }
                    }
                }
            } // foreach (DIN18599P1.P1FinalEnergyValues objFinalEnergyValues in this.objProject.FinalEnergy.FinalEnergyByEnergySource.Values)

            // UsedProduced is rebuilt fresh on every call. The ??= defaults below only create
            // Need, In and Produced slots that the loop left null, each with an empty Absolute, so
            // the subtractions that follow never dereference null.
            objBuilding.EnergyResults.FinalEnergy.ElectricalEnergyEnergyUsedProduced=new GG18599Supplement3DataModel.EnergyResult() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
            };
            objBuilding.EnergyResults.FinalEnergy.ElectricalEnergyEnergyIn??=new GG18599Supplement3DataModel.EnergyResult() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
            };
            objBuilding.EnergyResults.FinalEnergy.ElectricalEnergyEnergyNeed??=new GG18599Supplement3DataModel.EnergyResult() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
            };
            objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyIn??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
            };
            objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyNeed??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
            };
            objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyProduced??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
            };
            objBuilding.EnergyResults.CO2.ElectricalEnergyIn??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion() {
               Absolute=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
            };
            objBuilding.EnergyResults.CO2.ElectricalEnergyNeed??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
            };
            objBuilding.EnergyResults.CO2.ElectricalEnergyProduced??=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
            };

            // Net electricity is Need minus In, so Need.Total 1200 and In.Total 300 give a
            // UsedProduced total of 900. With no additional electrical source, both operands come
            // from the empty default containers.
            objBuilding.EnergyResults.FinalEnergy.ElectricalEnergyEnergyUsedProduced.Absolute.Total=objBuilding.EnergyResults.FinalEnergy.ElectricalEnergyEnergyNeed.Absolute.Total-(objBuilding.EnergyResults.FinalEnergy.ElectricalEnergyEnergyIn != null ? objBuilding.EnergyResults.FinalEnergy.ElectricalEnergyEnergyIn.Absolute.Total : 0.0F);
            objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyUsedProduced=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
            };
            // The primary tree applies the same difference separately to FinalEnergy and
            // PrimaryEnergyOrCO2. For example, FinalEnergy is 1200 minus 300, giving 900, and
            // PrimaryEnergyOrCO2 is 2160 minus 540, giving 1620.
            objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyUsedProduced.Absolute.FinalEnergy=objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyNeed.Absolute.FinalEnergy-(objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyIn != null ? objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyIn.Absolute.FinalEnergy : 0.0f);
            objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyUsedProduced.Absolute.PrimaryEnergyOrCO2=objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyNeed.Absolute.PrimaryEnergyOrCO2-(objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyIn != null ? objBuilding.EnergyResults.PrimaryEnergy.ElectricalEnergyIn.Absolute.PrimaryEnergyOrCO2 : 0.0f);
            objBuilding.EnergyResults.CO2.ElectricalEnergyUsedProduced=new GG18599Supplement3DataModel.EnergyResultAbsoluteOrRelatedToAreaConversion() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultConversionSharesAndListOfEnergyCarriers()
            };
            // The CO2 tree repeats the same two differences on its own Need and In containers.
            objBuilding.EnergyResults.CO2.ElectricalEnergyUsedProduced.Absolute.FinalEnergy=objBuilding.EnergyResults.CO2.ElectricalEnergyNeed.Absolute.FinalEnergy-(objBuilding.EnergyResults.CO2.ElectricalEnergyIn != null ? objBuilding.EnergyResults.CO2.ElectricalEnergyIn.Absolute.FinalEnergy : 0.0f);
            objBuilding.EnergyResults.CO2.ElectricalEnergyUsedProduced.Absolute.PrimaryEnergyOrCO2=objBuilding.EnergyResults.CO2.ElectricalEnergyNeed.Absolute.PrimaryEnergyOrCO2-(objBuilding.EnergyResults.CO2.ElectricalEnergyIn != null ? objBuilding.EnergyResults.CO2.ElectricalEnergyIn.Absolute.PrimaryEnergyOrCO2 : 0.0f);

            // Six final-energy aggregates follow. The three WithoutEnvironmental variants are
            // mapped from TotalFinalEnergy.Q_f_in, and the three IncludingEnvironmental variants
            // from TotalFinalEnergy.Q_f. Each target is created just before its helper call and
            // replaces any earlier value.
            objBuilding.EnergyResults.FinalEnergy.FinalEnergyWithoutEnvironmentalWithoutAux=new GG18599Supplement3DataModel.EnergyResult() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
            };
            SOLRETEC18599supplement3HelperMethods.Map_P1EnergyIn_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList("",objBuilding.EnergyResults.FinalEnergy.FinalEnergyWithoutEnvironmentalWithoutAux.Absolute,objProject.FinalEnergy.TotalFinalEnergy.Q_f_in);

            objBuilding.EnergyResults.FinalEnergy.FinalEnergyWithoutEnvironmentalOnlyAux=new GG18599Supplement3DataModel.EnergyResult() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
            };
            SOLRETEC18599supplement3HelperMethods.Map_ElectricalEnergyIn_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList("",objBuilding.EnergyResults.FinalEnergy.FinalEnergyWithoutEnvironmentalOnlyAux.Absolute,objProject.FinalEnergy.TotalFinalEnergy.Q_f_in);

            objBuilding.EnergyResults.FinalEnergy.FinalEnergyWithoutEnvironmentalIncludingAux=new GG18599Supplement3DataModel.EnergyResult() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
            };
            SOLRETEC18599supplement3HelperMethods.Map_WithoutElectricalEnergyIn_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList("",objBuilding.EnergyResults.FinalEnergy.FinalEnergyWithoutEnvironmentalIncludingAux.Absolute,objProject.FinalEnergy.TotalFinalEnergy.Q_f_in);

            objBuilding.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalWithoutAux=new GG18599Supplement3DataModel.EnergyResult() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
            };
            SOLRETEC18599supplement3HelperMethods.Map_P1EnergyTotalValues_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList("",objBuilding.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalWithoutAux.Absolute,objProject.FinalEnergy.TotalFinalEnergy.Q_f);

            objBuilding.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalOnlyAux=new GG18599Supplement3DataModel.EnergyResult() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
            };
            SOLRETEC18599supplement3HelperMethods.Map_P1ElectricalEnergyTotalValues_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList("",objBuilding.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalOnlyAux.Absolute,objProject.FinalEnergy.TotalFinalEnergy.Q_f);

            // Only this aggregate is given an empty MonthlyValues list before its helper runs; the
            // other five keep MonthlyValues as their new container sets it.
            objBuilding.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalIncludingAux=new GG18599Supplement3DataModel.EnergyResult() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers() {
                    MonthlyValues=new List<GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers>()
                }
            };
            SOLRETEC18599supplement3HelperMethods.Map_P1TotalEnergyTotalValues_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList("",objBuilding.EnergyResults.FinalEnergy.FinalEnergyIncludingEnvironmentalIncludingAux.Absolute,objProject.FinalEnergy.TotalFinalEnergy.Q_f);

            // The primary tree gets only the three WithoutEnvironmental aggregates. They are
            // mapped from objProject.PrimaryEnergy.Q_p_in with the same three helpers used on
            // Q_f_in above.
            objBuilding.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalWithoutAux=new GG18599Supplement3DataModel.EnergyResult() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
            };
            SOLRETEC18599supplement3HelperMethods.Map_P1EnergyIn_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList("",objBuilding.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalWithoutAux.Absolute,objProject.PrimaryEnergy.Q_p_in);

            objBuilding.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalOnlyAux=new GG18599Supplement3DataModel.EnergyResult() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
            };
            SOLRETEC18599supplement3HelperMethods.Map_ElectricalEnergyIn_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList("",objBuilding.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalOnlyAux.Absolute,objProject.PrimaryEnergy.Q_p_in);

            objBuilding.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalIncludingAux=new GG18599Supplement3DataModel.EnergyResult() {
                Absolute=new GG18599Supplement3DataModel.EnergyResultsWithSharesAndListOfEnergyCarriers()
            };
            SOLRETEC18599supplement3HelperMethods.Map_WithoutElectricalEnergyIn_To_EnergyResultsWithSharesAndListOfEnergyCarriers_No_CategoryList("",objBuilding.EnergyResults.PrimaryEnergy.FinalEnergyWithoutEnvironmentalIncludingAux.Absolute,objProject.PrimaryEnergy.Q_p_in);

            // EnvelopeElements
            objBuilding.EnvelopeElements=new GG18599Supplement3DataModel.LisOfElementsAndTotals();

            // Each construction element and each window gets a new object, so no envelope entry is
            // shared between collections.
            GG18599Supplement3DataModel.EnvelopeElement objEnvelopeElement=null;
            GG18599Supplement3DataModel.EnvelopeElement objEnvelopeElementWindow=null;
            GG18599Supplement3DataModel.ElementCollection objElementCollection=null;

            float fTempWindow=0.0F;
            DIN18599DataModel.P2HeatingCooling.P2ResultsParameterConstructionElement objTransCoeffEnvelope=null;

            DIN18599DataModel.P2HeatingCooling.P2ResultsParameterFenestrationSystem objTransCoeffWindow=null;

            // The envelope part runs only when a simplified geometry exists, and its construction
            // elements are the source of every envelope and window element.
            if(objProject.SimplifiedGeometryAssigningFromBuilding != null) {
                foreach(DIN18599DataModel.P0GeneralModel.P0ConstructionElement objCurrConstructionElement in objProject.SimplifiedGeometryAssigningFromBuilding.ConstructionElements.Values) {
                    objEnvelopeElement=new GG18599Supplement3DataModel.EnvelopeElement();

                    objEnvelopeElement.ReferenceID=objCurrConstructionElement.strObjectID;
                    // Every element and every window gets the TI prefix, and ReferenceID copies
                    // the source object's ID.
                    objEnvelopeElement.Prefix=GG18599Supplement3DataModel.enumCodePrefix.TI;
                    objEnvelopeElement.Name=objCurrConstructionElement.strName;
                    objEnvelopeElement.Area=objCurrConstructionElement.fA;
                    objEnvelopeElement.Orientiation=SOLRETEC18599supplement3HelperMethods.GetReadableOrientationAsString37(objCurrConstructionElement.enOrientation);
                    objEnvelopeElement.Inclination=SOLRETEC18599supplement3HelperMethods.GetReadableInclineAsString(objCurrConstructionElement.enIncline);

                    // One element calculated with Fx is enough to set the building flag, and
                    // nothing in this loop resets it to false.
                    if(objCurrConstructionElement.Fx.bCalculateCaseHeatingWithFx)
                        objBuilding.Characteristics.IsHeatFlowToSoilWithTemperatureCorrectionFactors=true;

                    // When an element has no results, its U-value and temperature correction
                    // factor are exported as 0 rather than left unset.
                    objTransCoeffEnvelope=SOLRETEC18599supplement3HelperMethods.GetResultsParameterFromConstructionElement(objProject,objCurrConstructionElement.strObjectID);

                    if(objTransCoeffEnvelope != null) {
                        objEnvelopeElement.UValue=objTransCoeffEnvelope.fU;
                        objEnvelopeElement.TemperatureCorrectionFactor=objTransCoeffEnvelope.fFx;
                    } else {
                        objEnvelopeElement.UValue=0;
                        objEnvelopeElement.TemperatureCorrectionFactor=0;
                    }

                    // Only elements with positive area are added, and only when the helper finds a
                    // collection for them; a null collection drops the element. Windows below are
                    // processed even when their host element has no area.
                    if(objCurrConstructionElement.fA > 0) {
                        objElementCollection=SOLRETEC18599supplement3HelperMethods.GetEnvelopeCollectionFromConstructionElement(objBuilding,objProject,false,objCurrConstructionElement);
                        if(objElementCollection != null)
                            objElementCollection.ListOfElements.Add(objEnvelopeElement);
                    }

                    foreach(DIN18599DataModel.P0GeneralModel.P0FenestrationSystem objCurrFenestrationSystem in objCurrConstructionElement.FenestrationSystems) {
                        objEnvelopeElementWindow=new GG18599Supplement3DataModel.EnvelopeElement();

                        objEnvelopeElementWindow.ReferenceID=objCurrFenestrationSystem.strObjectID;
                        objEnvelopeElementWindow.Prefix=GG18599Supplement3DataModel.enumCodePrefix.TI;
                        objEnvelopeElementWindow.Name=objCurrFenestrationSystem.strName;
                        objEnvelopeElementWindow.Area=objCurrFenestrationSystem.fA;

                        fTempWindow+=objCurrFenestrationSystem.fA;

                        // Windows take the orientation, inclination and, further down, the
                        // temperature correction factor of their host element.
                        objEnvelopeElementWindow.Orientiation=objEnvelopeElement.Orientiation;
                        objEnvelopeElementWindow.Inclination=objEnvelopeElement.Inclination;

                        // Window results are looked up by the fenestration system's object ID,
                        // like the element results above.
                        objTransCoeffWindow=SOLRETEC18599supplement3HelperMethods.GetResultsParameterFromFenestrationSystem(objProject,objCurrFenestrationSystem.strObjectID);

                        if(objTransCoeffWindow != null) {
                            objEnvelopeElementWindow.UValue=objTransCoeffWindow.fU;
                            objEnvelopeElementWindow.TotalSolarTransmission=objTransCoeffWindow.fg;
                            objEnvelopeElementWindow.taud65=objTransCoeffWindow.ftau_D_65_SNA;

                            objEnvelopeElementWindow.TotalSolarTransmissionWinter=objTransCoeffWindow.g_eff_winter_heating.fg_tot;
                            // The summer g value comes from the summer results only when the
                            // window has separate winter and summer shading; otherwise it copies
                            // the winter value.
                            if(objCurrFenestrationSystem.bDifferentShadingSystemsForWinterAndSummer) {
                                objEnvelopeElementWindow.TotalSolarTransmissionSummer=objTransCoeffWindow.g_eff_summer_heating.fg_tot;
                            } else {
                                objEnvelopeElementWindow.TotalSolarTransmissionSummer=objEnvelopeElementWindow.TotalSolarTransmissionWinter;
                            }
                        } else {
                            // Without window results, every thermal and optical value is exported
                            // as 0.
                            objEnvelopeElementWindow.UValue=0;
                            objEnvelopeElementWindow.TotalSolarTransmission=0;
                            objEnvelopeElementWindow.taud65=0;

                            objEnvelopeElementWindow.TotalSolarTransmissionWinter=0;
                            objEnvelopeElementWindow.TotalSolarTransmissionSummer=0;
                        }

                        objEnvelopeElementWindow.TemperatureCorrectionFactor=objEnvelopeElement.TemperatureCorrectionFactor;

                        // Only StandardValue and the detailed projection mode set a flag, and
                        // other modes leave both flags unchanged. Windows in both modes leave both
                        // flags true.
                        switch ((DIN18599DataModel.DIN18599Enumerations.P2Enums.CalculationModeShadingByBuildings)objCurrFenestrationSystem.enumCalculationShadingByBuildings) {
                            case DIN18599DataModel.DIN18599Enumerations.P2Enums.CalculationModeShadingByBuildings.StandardValue:
                                objBuilding.Characteristics.AreShadingCorrectionFactorsForLightingFromStandardValues=true;
                                break;

                            case DIN18599DataModel.DIN18599Enumerations.P2Enums.CalculationModeShadingByBuildings.DetailedCalculationWithParallelAndOrthogonalProjection:
                                objBuilding.Characteristics.AreShadingCorrectionFactorsForLightingFreeEntry=true;
                                break;
                        } // switch (objCurrFenestrationSystem.enumCalculationShadingByBuildings)

                        // The window's collection is looked up with both the host element and the
                        // window. Windows are added without the area check used for their host.
                        objElementCollection=SOLRETEC18599supplement3HelperMethods.GetEnvelopeCollectionFromConstructionElement(objBuilding,objProject,false,objCurrConstructionElement,objCurrFenestrationSystem);
                        if(objElementCollection != null)
                            objElementCollection.ListOfElements.Add(objEnvelopeElementWindow);
                    }
                }
            }
        }
    }
}
