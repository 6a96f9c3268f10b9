/*
 * Turns the per-system results of heating, hot water, ventilation, cooling and lighting into zone
 * and building balances of net, final and primary energy and CO2, plus transmission and mean
 * U-value figures. DistributeEnergiesFromHVACToZones first sets generator fractions and splits
 * each generation unit's monthly results over its linked zones, booking zone shares per energy
 * source. CollectNetAndFinalEnergyBeforeConsideringProducedEnergy then gathers net energy, totals
 * final energy per zone and source, and stamps each source with its factors.
 * CalculateFinalEnergyInAndPrimaryEnergy and CalculateBalancesAtSystemBoundaries read those
 * factors, so they must run afterwards.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599Utilities= DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;

namespace DIN18599P1Calculator
{
	#region P1Calculator
	/// <summary>
	/// AutoDual exposes the public members of this class to COM callers through a generated dual
	/// class interface, next to the IDIN18599P1Calculator interface it implements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
    public class P1Calculator: IDIN18599P1Calculator
	{
        /// <summary>
        /// Helper that receives the geometry, DHW demand, internal load and air flow steps below.
        /// It is built once in the constructor from the same two interface objects this class
        /// keeps.
        /// </summary>
        internal P1CheckConsistency CheckConsistency;
        /// <summary>
        /// Holds the optional event sink theEvents. Every warning and error raised below is sent
        /// only when that sink is not null, so a calculation without a sink runs silently.
        /// </summary>
        internal BeldeRen.AdditionalInterfaces theAdditionalInterfaces;
        /// <summary>
        /// Kept next to the additional interfaces and handed to P1CheckConsistency at construction.
        /// </summary>
        internal BeldeRen.CalculatorsInterfaces theCalculatorsInterfaces;

        #region Construction and Destruction
        /// <summary>
        /// Stores both interface objects and creates the consistency helper from them, so every
        /// delegated call below works against the same interfaces as this instance.
        /// </summary>
        public P1Calculator(BeldeRen.AdditionalInterfaces pAdditionalInterfaces, BeldeRen.CalculatorsInterfaces pCalculatorsInterfaces)
		{
            theAdditionalInterfaces = pAdditionalInterfaces;
            theCalculatorsInterfaces = pCalculatorsInterfaces;
            CheckConsistency = new P1CheckConsistency(pAdditionalInterfaces, pCalculatorsInterfaces);
        }

        #endregion


        #region Methods

        #region Methods for Parent
        
        /// <summary>
        /// Replaces the building's net, final and primary energy objects with new ones, dropping
        /// earlier results. Only the final energy object is built with the building passed in.
        /// </summary>
        protected internal virtual void ResetResultsEnergyBuilding(DIN18599Building pBuilding)
        {
            pBuilding.NetEnergy = new P1NetEnergy();
            pBuilding.FinalEnergy = new P1FinalEnergyBuilding(pBuilding);
            pBuilding.PrimaryEnergy = new P1PrimaryEnergyBuilding();
        }

        /// <summary>
        /// Gives the zone new net, final and primary energy objects and new P5, P7 and P8
        /// allocation results. This matters because the allocation and booking methods below only
        /// add onto these objects, so without a reset a second run would double the shares.
        /// </summary>
        protected internal virtual void ResetResultsEnergyZone(DIN18599Building pBuilding, P0Zone pZone)
        {
            pZone.NetEnergy = new P1NetEnergy();
            pZone.FinalEnergy = new P1FinalEnergy(pBuilding);
            pZone.PrimaryEnergy = new P1EnergySummary();
            pZone.P5ResultsHeating = new DIN18599DataModel.P58HeatingDHWSystems.P5ResultsEnergyHeat();
            pZone.P7ResultsAC = new DIN18599DataModel.P7Cooling.P7ResultsEnergyAC();
            pZone.P7ResultsCooling = new DIN18599DataModel.P7Cooling.P7ResultsEnergyCold();
            pZone.P8ResultsDHW = new DIN18599DataModel.P58HeatingDHWSystems.P8ResultsEnergyDHW();
        }

        /// <summary>
        /// Resets the building first and then every zone in Zones; nothing else in the model is
        /// cleared.
        /// </summary>
        protected internal virtual void ResetResultsEnergyBuildingAndZones(DIN18599Building pBuilding)
        {
            this.ResetResultsEnergyBuilding(pBuilding);
            foreach (P0Zone theZone in pBuilding.Zones.Values)
            {
                this.ResetResultsEnergyZone(pBuilding, theZone);
            }

        }
        
        /// <summary>
        /// Pure delegation to the consistency helper; no result is touched here.
        /// </summary>
        protected internal void SumUpBuildingGeometry(DIN18599Building pBuilding)
        {
            CheckConsistency.SumUpBuildingGeometry(pBuilding);
        }

        /// <summary>
        /// Pure delegation to the consistency helper for the zone's DHW demand.
        /// </summary>
        protected internal void GetDHWDemand(DIN18599Building pBuilding, P0Zone pZone)
        {
            CheckConsistency.GetDHWDemand(pBuilding, pZone);
        }


        /// <summary>
        /// Main collection pass: resets results, distributes the HVAC unit results to the zones,
        /// then per zone fills the twelve monthly net energies, books lighting and ventilation
        /// auxiliary energy into the electrical source and sums every per-source bucket into zone
        /// and building totals. At the end each building and zone per-source entry receives its
        /// primary energy factor, gross-to-net calorific ratio, CO2 factor and source type, which
        /// the primary energy and CO2 methods read later.
        /// </summary>
        protected internal virtual void CollectNetAndFinalEnergyBeforeConsideringProducedEnergy(DIN18599Building pBuilding)
        {
            // The reset has to come before the distribution and the loops below, because all of
            // them add onto the building and zone objects.
            this.ResetResultsEnergyBuilding(pBuilding);

            P1FinalEnergyValues BuildingFinalEnergy;

            // Zones must also be fresh before DistributeEnergiesFromHVACToZones adds each unit's
            // shares into their P5, P7 and P8 results.
            foreach (P0Zone TheZone in pBuilding.Zones.Values)
            {
                this.ResetResultsEnergyZone(pBuilding, TheZone);
            }

            // Fills the zones' allocated P5, P7 and P8 results and their per-source final energy
            // for heating, DHW, cooling and auxiliary energy; the monthly loop below reads these
            // results.
            this.DistributeEnergiesFromHVACToZones(pBuilding);

            // Taken as a reference to the building total after the reset; it is filled while the
            // zones are added and only totalled once every zone has been processed.
            BuildingFinalEnergy = pBuilding.FinalEnergy.TotalFinalEnergy;

            // Raises warning code 22 for each energy source whose gross-to-net calorific ratio is
            // below 0.99, e.g. 0.9; the check only reports and changes no value.
            foreach (DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource theEnergyScr in pBuilding.EnergySources.Values)
            {
                if (theEnergyScr.ff_HS_HI < 0.99f && theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, theEnergyScr.strObjectID, theEnergyScr.strName, 22, "P1_Calculator_Warning_0004");
                }
            }

            P1EnergySummary FinalZoneByESrc;
            DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource theESrc;

            foreach (P0Zone TheZone in pBuilding.Zones.Values)
            {
                // The electrical bucket of the zone, looked up by the building's configured
                // electrical source ID with the result parameter's electrical source given as
                // fallback. Lighting final energy and ventilation auxiliary energy of this zone
                // are booked into it below.
                FinalZoneByESrc = TheZone.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.GetEnergySourceOrDefault(
                    pBuilding.BuildingParameters.strEnergySourceIDForElectricalEnergy, pBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy));

                // Stays false unless the zone is non-residential, ventilated and has complete
                // mechanical ventilation results; only then does it take the flag that the air
                // system covers the entire cooling.
                bool IsCentralSupply = false;
                if (TheZone.ResultsParameterZone.bIsNonResidentialZone && TheZone.ResultsParameterZone.IsVentilated 
                    && TheZone.ZoneVentilation !=null && TheZone.ZoneVentilation.MechanicalVentilationForNonResZone !=null 
                    && TheZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation!=null)
                {
                    //cooling is only taken into consideration, if MAU is installed. the cooling for recirculation is taken from P7ResultsAC.
                    IsCentralSupply = TheZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.bIsVVS_VVS_ForEntireCooling;
                }
                
                
                // Month index runs 0 to 11; each month is copied or added on its own, and the
                // annual totals come from AddUp afterwards.
                for (short IMonth = 0; IMonth < 12; IMonth++)
				{
                    //Heat for heating
                    if (TheZone.ResultsParameterZone.IsHeated)
                    {
                        // Net heating demand is copied from the P2 monthly results only for heated
                        // zones; unheated zones keep the value from the reset.
                        TheZone.NetEnergy.Q_h_b[IMonth]
                            = TheZone.P2Results.Q_h_b_a.Q_b_mth[IMonth].fValue;
                    }

                    if (TheZone.ResultsParameterZone.IsCooled)
                    {
                        // When the air system supplies the cooling centrally, the P2 cooling
                        // demand is not copied and Q_c_b keeps its reset value for that month.
                        if (IsCentralSupply == false)
                        {
                            TheZone.NetEnergy.Q_c_b[IMonth]
                                = TheZone.P2Results.Q_c_b_a.Q_b_mth[IMonth].fValue;
                        }
                    }
                    // DHW net demand comes from the zone parameters whether or not the zone is
                    // heated or cooled.
                    TheZone.NetEnergy.Q_w_b[IMonth] = TheZone.ResultsParameterZone.fQ_w_b[IMonth];

                    // These read the b parts of the zone's P5 and P7 allocations, which
                    // DistributeEnergiesFromHVACToZones has just filled, so this loop depends on
                    // that call having run first.
                    TheZone.NetEnergy.Q_h_ac_b[IMonth] = TheZone.P5ResultsHeating.Monthly[IMonth].fQ_h_ac.b;
                    TheZone.NetEnergy.Q_rv_b[IMonth] = TheZone.P5ResultsHeating.Monthly[IMonth].fQ_rv.b;
                    TheZone.NetEnergy.Q_c_ac_b[IMonth] = TheZone.P7ResultsCooling.Monthly[IMonth].fQ_c_ac.b;


                    TheZone.NetEnergy.Q_h_r_b[IMonth] = TheZone.P5ResultsHeating.Monthly[IMonth].fQ_h_r.b;
                    // Zones without P3 results keep the reset value for the steam demand of the
                    // air handling.
                    if (TheZone.P3Results != null)
                    {
                        TheZone.NetEnergy.Q_st_ac_b[IMonth] = TheZone.P3Results.fQ_V_St_b[IMonth];
                    }

                    // Both helpers add month IMonth into net energy and into the electrical
                    // bucket; because they add rather than assign, they rely on the reset at the
                    // start of this method.
                    this.AssignResultsP4ToNetAndFinalEnergy(TheZone.NetEnergy, FinalZoneByESrc, TheZone.P4LightingResults, IMonth);
                    this.AssignResultsP3ToFinalEnergy(FinalZoneByESrc, TheZone.P3Results, IMonth);
				}

                // The zone's months are totalled before the zone is added into the building's net
                // energy, so the building sum receives current annual values.
                TheZone.NetEnergy.AddUp();
                pBuilding.NetEnergy += TheZone.NetEnergy;

                // When enabled, the zone's extra electrical demand Q_el is written into
                // AdditionalPower of the electrical bucket month by month and as annual value,
                // replacing any earlier value rather than adding.
                if (pBuilding.BuildingParameters.bConsiderAdditionalElectricalEnergyInFinalAndPrimaryEnergy == true)
                {
                    P1EnergySummary ElectricalEnergies = TheZone.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy);

                    float fValueAcrossMonth = 0;
                    for (short IMonth = 0; IMonth < 12; IMonth++)
                    {
                        fValueAcrossMonth = TheZone.ResultsParameterZone.Q_el[IMonth];
                        ElectricalEnergies.AdditionalPower[IMonth] = fValueAcrossMonth;
                    }
                    // The annual value is copied from Q_el's own total instead of being summed
                    // from the months written above.
                    fValueAcrossMonth = TheZone.ResultsParameterZone.Q_el.fValue;
                    ElectricalEnergies.AdditionalPower.fValue = fValueAcrossMonth;
                }


                // Every per-source bucket of the zone, not only the electrical one, is totalled
                // and added into the zone total, the building total and the building's per-source
                // entry.
                foreach (P1EnergySummary FinalZoneByESrc2 in TheZone.FinalEnergy.FinalEnergyByEnergySource.Values)
                {
                    this.AddUpFinalEnergyAndAddToFinalEnergyByEnergySource(pBuilding, TheZone, FinalZoneByESrc2);
                }

                // The zone's net and final energy are totalled once more after every booking of
                // this zone is done.
                TheZone.NetEnergy.AddUp();
                TheZone.FinalEnergy.AddUp();
            }

            // After all zones are in, each building per-source entry is totalled, then the
            // building net and final energy.
            foreach (P1FinalEnergyValues ValuesByEnergySource in pBuilding.FinalEnergy.FinalEnergyByEnergySource.Values)
            {
                ValuesByEnergySource.AddUp();
            }

            pBuilding.NetEnergy.AddUp();
            pBuilding.FinalEnergy.AddUp();

            // all additional energies are assigned, so addup of final enery can be done
            BuildingFinalEnergy.AddUp();

            // Building per-source entries take their factors from the matching energy source; an
            // entry whose source ID is not found keeps its defaults.
            foreach (P1FinalEnergyValues ValuesByEnergySource in pBuilding.FinalEnergy.FinalEnergyByEnergySource.Values)
            {
                theESrc = pBuilding.GetEnergySource(ValuesByEnergySource.strEnergySourceID);
                if (theESrc != null)
                {
                    ValuesByEnergySource.fConversionFactor = this.GetPrimaryEnergyFactor(pBuilding, theESrc);
                    ValuesByEnergySource.ff_HS_HI = theESrc.ff_HS_HI;
                    // A ratio below 0.1 counts as unset and becomes 1, so the later divisions by
                    // it leave factors unchanged; e.g. 0.05 becomes 1 while 1.11 stays as it is.
                    if (ValuesByEnergySource.ff_HS_HI < 0.1f)
                    {
                        ValuesByEnergySource.ff_HS_HI = 1f;
                    }
                    ValuesByEnergySource.fCO2 = this.GetCO2EmissionFactor(pBuilding, theESrc);
                    ValuesByEnergySource.enTypeOfEnergySource = theESrc.enTypeOfEnergySource;
                }
            }

            // Zone per-source buckets receive the same factors, so zone primary energy can be
            // formed the same way as the building's.
            foreach (P0Zone TheZone in pBuilding.Zones.Values)
            {
                foreach (P1EnergySummary ValuesByEnergySource in TheZone.FinalEnergy.FinalEnergyByEnergySource.Values)
                {
                    theESrc = pBuilding.GetEnergySource(ValuesByEnergySource.strEnergySourceID);
                    if (theESrc != null)
                    {
                        ValuesByEnergySource.fConversionFactor = this.GetPrimaryEnergyFactor(pBuilding, theESrc);
                        ValuesByEnergySource.ff_HS_HI = theESrc.ff_HS_HI;
                        if (ValuesByEnergySource.ff_HS_HI < 0.1f)
                        {
                            ValuesByEnergySource.ff_HS_HI = 1f;
                        }
                        ValuesByEnergySource.fCO2 = this.GetCO2EmissionFactor(pBuilding, theESrc);
                        ValuesByEnergySource.enTypeOfEnergySource = theESrc.enTypeOfEnergySource;
                    }
                }
            }
        }


        /// <summary>
        /// Builds delivered energy Q_f_in for each non-renewable source and the building's and
        /// zones' primary energy. It reads enTypeOfEnergySource, fConversionFactor and ff_HS_HI,
        /// which CollectNetAndFinalEnergyBeforeConsideringProducedEnergy sets, so it must run after
        /// that method. Renewable sources get no Q_f_in here and stay out of the building's
        /// EnergyIn total.
        /// </summary>
        protected internal virtual void CalculateFinalEnergyInAndPrimaryEnergy(DIN18599Building pBuilding)
        {
            // A reference into the building total, so AddEnergy below changes the building result
            // itself.
            P1EnergyIn EnergyIn = pBuilding.FinalEnergy.TotalFinalEnergy.Q_f_in;

            DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource theESrc;

            foreach (P1FinalEnergyValues ValuesByEnergySource in pBuilding.FinalEnergy.FinalEnergyByEnergySource.Values)
            {
                if (ValuesByEnergySource.enTypeOfEnergySource == DIN18599DataModel.DIN18599Enumerations.P1Enums.TypeOfEnergySource.non_renewable)
                {
                    // Q_f_in of the source is filled from its final energy Q_f before any scaling.
                    ValuesByEnergySource.Q_f_in.TransferEnergiesFrom_Q_f(ValuesByEnergySource.Q_f);
                    theESrc = pBuilding.GetEnergySource(ValuesByEnergySource.strEnergySourceID);
                    // For non-renewable local heat supply each month is scaled by its own entry of
                    // alpha_f_in, e.g. 1000 kWh with a factor of 1.05 gives 1050 kWh.
                    if (theESrc != null && theESrc.enumCategory == (short)DIN18599DataModel.DIN18599Enumerations.P1Enums.EnergySourceCategory.local_heat_supply
                        && theESrc.enTypeOfEnergySource == DIN18599DataModel.DIN18599Enumerations.P1Enums.TypeOfEnergySource.non_renewable)
                    {
                        ValuesByEnergySource.Q_f_in.MultiplyWithMonthlyFactor(ValuesByEnergySource.alpha_f_in.fValues);
                    }
                    ValuesByEnergySource.Q_f_in.AddUp();

                    EnergyIn.AddEnergy(ValuesByEnergySource.Q_f_in);
                }
            }
            // The building EnergyIn is totalled only after every non-renewable source has been
            // added.
            EnergyIn.AddUp();

            P1PrimaryEnergyBuilding PrimaryEnergyBuilding = pBuilding.PrimaryEnergy;
            // Start value only; each source below overwrites it with its own factor.
            float fConversionFactor = 1f;
            foreach (P1FinalEnergyValues ValuesByEnergySource in pBuilding.FinalEnergy.FinalEnergyByEnergySource.Values)
            {
                fConversionFactor = ValuesByEnergySource.fConversionFactor;
                // The factor is divided by the gross-to-net calorific ratio: 1.1 with a ratio of
                // 1.11 gives about 0.991. Ratios of 0.001 or less are skipped to keep the division
                // finite, and the collection pass has already raised values below 0.1 to 1.
                if (ValuesByEnergySource.ff_HS_HI > 0.001f)
                {
                    fConversionFactor /= ValuesByEnergySource.ff_HS_HI;
                }

                // The same factor converts delivered, final and exported energy into Q_p_in, Q_p
                // and Q_p_out, each summed over all sources of the building.
                PrimaryEnergyBuilding.Q_p_in.ImportAndAddP0MonthlyValueWithFactor(ValuesByEnergySource.Q_f_in, fConversionFactor);

                PrimaryEnergyBuilding.Q_p.ImportAndAddP0MonthlyValueWithFactor(ValuesByEnergySource.Q_f, fConversionFactor);

                PrimaryEnergyBuilding.Q_p_out.ImportAndAddP0MonthlyValueWithFactor(ValuesByEnergySource.Q_f_out, fConversionFactor);
            }

            // The three primary energy series are totalled once every source has been added.
            PrimaryEnergyBuilding.Q_p_in.AddUp();
            PrimaryEnergyBuilding.Q_p.AddUp();
            PrimaryEnergyBuilding.Q_p_out.AddUp();

            // Each zone adds every per-source bucket with that bucket's own factor, then totals
            // its primary energy.
            foreach (P0Zone TheZone in pBuilding.Zones.Values)
            {
                foreach (P1EnergySummary ValuesByEnergySource in TheZone.FinalEnergy.FinalEnergyByEnergySource.Values)
                {
                    fConversionFactor = ValuesByEnergySource.fConversionFactor;
                    if (ValuesByEnergySource.ff_HS_HI > 0.001f)
                    {
                        fConversionFactor /= ValuesByEnergySource.ff_HS_HI;
                    }

                    TheZone.PrimaryEnergy.ImportAndAddP0MonthlyValueWithFactor(ValuesByEnergySource, fConversionFactor);
                }

                TheZone.PrimaryEnergy.AddUp();
            }
        }


        /// <summary>
        /// The CO2 emissions at the system boundary in kg per month: the delivered energy of each
        /// carrier, converted as for its primary energy, times its emission factor in g/kWh.
        /// </summary>
        protected internal virtual void CalculateBalancesAtSystemBoundaries(DIN18599Building pBuilding)
        {
            // Reset first because the loop below only adds onto the monthly values.
            pBuilding.Co2BalanceAtSystemBoundary.Reset();
            foreach (P1FinalEnergyValues ValuesByEnergySource in pBuilding.FinalEnergy.FinalEnergyByEnergySource.Values)
            {
                // For fCO2 = 200 and a ratio of 1.1 the factor is 0.2 / 1.1 ≈ 0.182, so 1000 kWh
                // of Q_f_in give about 182 kg in that month.
                float fCO2Factor = ValuesByEnergySource.fCO2 * 0.001f;
                if (ValuesByEnergySource.ff_HS_HI > 0.001f)
                {
                    fCO2Factor /= ValuesByEnergySource.ff_HS_HI;
                }
                // Only Q_f_in is used; CalculateFinalEnergyInAndPrimaryEnergy fills it for
                // non-renewable sources, so that method must run first.
                for (short i = 0; i < 12; i++)
                {
                    pBuilding.Co2BalanceAtSystemBoundary[i] += ValuesByEnergySource.Q_f_in[i] * fCO2Factor;
                }
            }
            // The annual CO2 total is formed from the twelve months just summed.
            pBuilding.Co2BalanceAtSystemBoundary.AddUp();
        }


        #endregion

        #region Methods for Distribution

        /// <summary>
        /// Order matters: heating, DHW and residential ventilation units first, then AC and cooling
        /// units, then DistributeZoneToFinal, which copies the auxiliary energies that both earlier
        /// steps left in the zones into the electrical bucket.
        /// </summary>
        protected void DistributeEnergiesFromHVACToZones(DIN18599Building pBuilding)
        {
            this.DistributeEnergiesFromHVACToZonesP589(pBuilding);

            this.DistributeEnergiesFromHVACToZonesP7(pBuilding);

            this.DistributeZoneToFinal(pBuilding);
        }



        /// <summary>
        /// Sets generator fractions, then walks every zone relation of each DHW, heating and
        /// residential ventilation unit and adds that zone's share of the unit's results into the
        /// zone. The three local arrays collect the ratios per service, ratio kind and month.
        /// </summary>
        public void DistributeEnergiesFromHVACToZonesP589(DIN18599Building pBuilding)
        {
            float[,] fControlSum = new float[3, 12];
            float[, ,] fControlSum_PartA = new float[5, 3, 12];
            float[,] tControlSum_HU_outg = new float[3, 12];

            // Runs first so the generators carry current heating and DHW fractions before any
            // allocation.
            this.GetGeneratorFraction(pBuilding);

            // DHW units come first; each relation adds the zone's DHW share and books its DHW
            // final energy per source.
            foreach (DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit pUnit in pBuilding.UnitDHW.Values)
            {
                foreach (P0ZoneRelation Relation in pUnit.OperatingData.ZoneRelationDHW)
                {
                    this.AllocateResultsP8DHW(Relation, pUnit, pBuilding, fControlSum);
                }
            }

            // Each heating unit is allocated once per service list, with exactly one service flag
            // true per call; FinalEnergyZoneByEnergySourceHeating relies on that, as it only
            // honours the first true flag.
            foreach (DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit pUnit in pBuilding.UnitHeating.Values)
            {

                foreach (P0ZoneRelation Relation in pUnit.OperatingData.ZoneRelationHeatWater)
                {
                    this.AllocateResults(pBuilding, Relation, pUnit, true, false, false, false, false, fControlSum_PartA);
                }

                foreach (P0ZoneRelation Relation in pUnit.OperatingData.ZoneRelationHeatWaterAC)
                {
                    this.AllocateResults(pBuilding, Relation, pUnit, false, true, false, false, false, fControlSum_PartA);
                }

                foreach (P0ZoneRelation Relation in pUnit.OperatingData.ZoneRelationHeatWaterChiller)
                {
                    this.AllocateResults(pBuilding, Relation, pUnit, false, false, true, false, false, fControlSum_PartA);
                }

                foreach (P0ZoneRelation Relation in pUnit.OperatingData.ZoneRelationHeatWaterRV)
                {
                    this.AllocateResults(pBuilding, Relation, pUnit, false, false, false, true, false, fControlSum_PartA);
                }

                foreach (P0ZoneRelation Relation in pUnit.OperatingData.ZoneRelationHeatForDHW)
                {
                    this.AllocateResults(pBuilding, Relation, pUnit, false, false, false, false, true, fControlSum_PartA);
                }

            }

            // Residential ventilation units split their own results with the same area and
            // ventilation-part scheme.
            foreach (DIN18599DataModel.P6ResidentialVentilation.P6RVSystemUnit pUnit in pBuilding.UnitRV.Values)
            {
                foreach (P0ZoneRelation Relation in pUnit.OperatingData.ZoneRelationHeatAirRV)
                {
                    this.AllocateResultsPart6(pBuilding, Relation, pUnit, tControlSum_HU_outg);
                }
            }

        }

        /// <summary>
        /// For every generator sets the share of its unit's monthly and annual output that it
        /// covers, separately for heating and DHW. Heating units are done first, then DHW units, so
        /// a DHW generator linked to heating can overwrite the DHW fraction its linked heating
        /// generator got in the first pass. A fraction is 0 whenever the unit's demand in that
        /// month or year is zero.
        /// </summary>
        public void GetGeneratorFraction(DIN18599Building pBuilding)
        {
            // Scratch series reused for every unit; most are reset at the start of each unit's
            // pass.
            P0MonthlyValue fQ_h_Zone = new P0MonthlyValue();
            P0MonthlyValue fQ_w_Zone = new P0MonthlyValue();
            P0MonthlyValue fQ_h_sol_Result = new P0MonthlyValue();
            P0MonthlyValue fQ_w_sol_Result = new P0MonthlyValue();
            P0MonthlyValue fQ_h_outg = new P0MonthlyValue();
            P0MonthlyValue fQ_w_outg = new P0MonthlyValue();
            P0MonthlyValue fQ_h_outg_rv = new P0MonthlyValue();
            P0MonthlyValue fQ_w_outg_rv = new P0MonthlyValue();
            P0MonthlyValue fQ_h_b_CHP = new P0MonthlyValue();
            P0MonthlyValue fQ_w_b_CHP = new P0MonthlyValue();
            P0MonthlyValue fQ_h_outg_outg = new P0MonthlyValue();
            P0MonthlyValue fQ_w_outg_outg = new P0MonthlyValue();
            // Running sums of the fractions over all generators and units.
            P0MonthlyValue tSumFractionsHeating = new P0MonthlyValue();
            P0MonthlyValue tSumFractionsDHW = new P0MonthlyValue();

            foreach (DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit pUnit in pBuilding.UnitHeating.Values)
            {
                fQ_h_Zone.Reset();
                fQ_w_Zone.Reset();
                fQ_h_outg_outg.Reset();
                fQ_w_outg_outg.Reset();
                fQ_h_outg.Reset();
                fQ_w_outg.Reset();
                fQ_h_outg_rv.Reset();
                fQ_w_outg_rv.Reset();
                fQ_h_b_CHP.Reset();
                fQ_w_b_CHP.Reset();

                // The unit's total is the sum of the b, ce, d and s parts of all five services;
                // e.g. heating 800 kWh plus DHW 200 kWh gives 1000 kWh for the month.
                for (short IMonth = 0; IMonth < 12; IMonth++)
                {
                    fQ_h_Zone[IMonth]
                    = pUnit.ResultsEnergy.Monthly[IMonth].fQ_h.b
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_h.ce
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_h.d
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_h.s
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_h_ac.b
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_h_ac.ce
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_h_ac.d
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_h_ac.s
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_h_r.b
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_h_r.ce
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_h_r.d
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_h_r.s
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_rv.b
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_rv.ce
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_rv.d
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_rv.s
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_w.b
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_w.ce
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_w.d
                    + pUnit.ResultsEnergy.Monthly[IMonth].fQ_w.s;
                }

                // Forms the annual total of the unit demand, which the annual fractions below
                // divide by.
                fQ_h_Zone.AddUp();

                float fQ_gamma_CHP_reduction = 1; //Factor considering reduced heat Requirement of boiler through CHPs helping heat

                // Each CHP generator divides the factor by its feta_HN: one CHP at 0.9 gives about
                // 1.11, two at 0.9 give about 1.23. Without CHP it stays 1. It scales the heating
                // demand for CHP and default generators in heating units.
                foreach (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent Generator in pUnit.Generators)
                {
                    if (Generator.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.combined_heat_and_power)
                    {
                        DIN18599DataModel.P58HeatingDHWSystems.P9CombinedHeatPowerGeneration theCHP = Generator as DIN18599DataModel.P58HeatingDHWSystems.P9CombinedHeatPowerGeneration;
                        fQ_gamma_CHP_reduction /= theCHP.feta_HN;
                    }
                }

                foreach (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent Generator in pUnit.Generators)
                {
                    // Both fractions are cleared first so no generator keeps a value from an
                    // earlier run.
                    Generator.fGeneratorFractionHeating.Reset();
                    Generator.fGeneratorFractionDHW.Reset();

                    switch (Generator.enumGenerationType)
                    {
                        // Solar covers at most the demand: 300 kWh solar over 1000 kWh demand
                        // gives 0.3, while 1200 kWh solar gives 1.
                        case (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.solar_thermic:
                            {

                                DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSolarComponent theGeneratorC = Generator as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSolarComponent;
                                for (short IMonth = 0; IMonth < 12; IMonth++)
                                {
                                    if (fQ_h_Zone[IMonth] > 0)
                                    {
                                        fQ_h_sol_Result[IMonth] = (float)Math.Min(theGeneratorC.fQ_h_sol[IMonth], fQ_h_Zone[IMonth]);
                                        Generator.fGeneratorFractionHeating[IMonth] = fQ_h_sol_Result[IMonth] / fQ_h_Zone[IMonth];
                                    }
                                    else
                                    {
                                        fQ_h_sol_Result[IMonth] = 0;
                                        Generator.fGeneratorFractionHeating[IMonth] = 0;
                                    }
                                    tSumFractionsHeating[IMonth] += Generator.fGeneratorFractionHeating[IMonth];

                                    // The DHW side reads the b, ce, d and s parts of the solar
                                    // generator's linked DHW unit.
                                    DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit theDHWUnit = theGeneratorC.LinkedDHWUnit;
                                    fQ_w_Zone[IMonth] = theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.b 
                                        + theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.ce 
                                        + theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.d + theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.s;
                                    
                                    if (fQ_w_Zone[IMonth] > 0)
                                    {
                                        fQ_w_sol_Result[IMonth] = (float)Math.Min(theGeneratorC.fQ_w_sol[IMonth], fQ_w_Zone[IMonth]);
                                        Generator.fGeneratorFractionDHW[IMonth] = fQ_w_sol_Result[IMonth] / fQ_w_Zone[IMonth];
                                    }
                                    else
                                    {
                                        fQ_w_sol_Result[IMonth] = 0;
                                        Generator.fGeneratorFractionDHW[IMonth] = 0;
                                    }
                                    tSumFractionsDHW[IMonth] += Generator.fGeneratorFractionDHW[IMonth];
                                }

                                // Annual fractions come from annual sums rather than from
                                // averaging months: 600 kWh over 4000 kWh gives 0.15.
                                fQ_h_Zone.AddUp();
                                fQ_w_Zone.AddUp();
                                fQ_h_sol_Result.AddUp();
                                fQ_w_sol_Result.AddUp();

                                if (fQ_h_Zone.fValue > 0)
                                {
                                    Generator.fGeneratorFractionHeating.fValue = fQ_h_sol_Result.fValue / fQ_h_Zone.fValue;
                                }
                                else
                                {
                                    Generator.fGeneratorFractionHeating.fValue = 0;
                                }
                                tSumFractionsHeating.fValue += Generator.fGeneratorFractionHeating.fValue;

                                if (fQ_w_Zone.fValue > 0)
                                {
                                    Generator.fGeneratorFractionDHW.fValue = fQ_w_sol_Result.fValue / fQ_w_Zone.fValue;
                                }
                                else
                                {
                                    Generator.fGeneratorFractionDHW.fValue = 0;
                                }
                                tSumFractionsDHW.fValue += Generator.fGeneratorFractionDHW.fValue;
                            }
                            break;
                        case (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.heat_pumps_for_heat_and_water:
                            {

                                DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent theGeneratorC = Generator as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent;
                                for (short IMonth = 0; IMonth < 12; IMonth++)
                                {
                                    if (fQ_h_Zone[IMonth] > 0)
                                    {
                                        // Only the heat pump's own output counts: the back-up
                                        // share is subtracted and negatives are clipped to 0, e.g.
                                        // (900 − 150) / 1000 = 0.75.
                                        fQ_h_outg[IMonth] = (float)Math.Max(0, theGeneratorC.fQ_outg_h_g[IMonth]
                                            - theGeneratorC.fQ_h_outg_bu[IMonth]);

                                        Generator.fGeneratorFractionHeating[IMonth] = fQ_h_outg[IMonth] / fQ_h_Zone[IMonth];
                                    }
                                    else
                                    {
                                        Generator.fGeneratorFractionHeating[IMonth] = 0;
                                    }

                                    tSumFractionsHeating[IMonth] += Generator.fGeneratorFractionHeating[IMonth];

                                    // DHW fractions are only set when the heat pump names a linked
                                    // DHW unit; otherwise they stay at their reset value.
                                    if (theGeneratorC.strLinkedDHWUnitID != null && theGeneratorC.strLinkedDHWUnitID != "")
                                    {
                                        DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit theDHWUnit = theGeneratorC.LinkedDHWUnit;
                                        fQ_w_Zone[IMonth] = theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.b 
                                            + theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.ce 
                                            + theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.d + theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.s;

                                        if (fQ_w_Zone[IMonth] > 0)
                                        {
                                            fQ_w_outg[IMonth] = (float)Math.Max(0, theGeneratorC.fQ_outg_w_g[IMonth]
                                            - theGeneratorC.fQ_w_outg_bu[IMonth]);
                                        
                                            Generator.fGeneratorFractionDHW[IMonth] = fQ_w_outg[IMonth] / fQ_w_Zone[IMonth];

                                        }
                                        else
                                        {
                                            Generator.fGeneratorFractionDHW[IMonth] = 0;
                                        }
                                        tSumFractionsDHW[IMonth] += Generator.fGeneratorFractionDHW[IMonth];
                                    }

                                }

                                fQ_h_Zone.AddUp();
                                fQ_w_Zone.AddUp();
                                fQ_h_outg.AddUp();
                                fQ_w_outg.AddUp();

                                if (fQ_h_Zone.fValue > 0)
                                {
                                    Generator.fGeneratorFractionHeating.fValue = fQ_h_outg.fValue / fQ_h_Zone.fValue;
                                }
                                else
                                {
                                    Generator.fGeneratorFractionHeating.fValue = 0;
                                }
                                tSumFractionsHeating.fValue += Generator.fGeneratorFractionHeating.fValue;

                                if (fQ_w_Zone.fValue > 0)
                                {
                                    Generator.fGeneratorFractionDHW.fValue = fQ_w_outg.fValue / fQ_w_Zone.fValue;
                                }
                                else
                                {
                                    Generator.fGeneratorFractionDHW.fValue = 0;
                                }
                                tSumFractionsDHW.fValue += Generator.fGeneratorFractionDHW.fValue;
                            }
                            break;
                        case (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.heat_pumps_residential_ventilation:
                            {


                                DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent theGeneratorC = Generator as DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent;
                                for (short IMonth = 0; IMonth < 12; IMonth++)
                                {
                                    if (fQ_h_Zone[IMonth] > 0)
                                    {
                                        // Ventilation heat pumps use the same scheme, subtracting
                                        // fQ_h_outg_remaining instead of a back-up share.
                                        fQ_h_outg_rv[IMonth] =  (float)Math.Max(0, theGeneratorC.fQ_outg_h_g[IMonth]
                                            - theGeneratorC.fQ_h_outg_remaining[IMonth]);

                                        Generator.fGeneratorFractionHeating[IMonth] = fQ_h_outg_rv[IMonth] / fQ_h_Zone[IMonth];
                                    }
                                    else
                                    {
                                        Generator.fGeneratorFractionHeating[IMonth] = 0;
                                    }

                                    tSumFractionsHeating[IMonth] += Generator.fGeneratorFractionHeating[IMonth];

                                    if (theGeneratorC.strLinkedDHWUnitID != null && theGeneratorC.strLinkedDHWUnitID != "")
                                    {
                                        DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit theDHWUnit = theGeneratorC.LinkedDHWUnit;
                                        fQ_w_Zone[IMonth] = theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.b 
                                            + theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.ce 
                                            + theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.d + theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.s;

                                        if (fQ_w_Zone[IMonth] > 0)
                                        {
                                            fQ_w_outg_rv[IMonth] = (float)Math.Max(0, theGeneratorC.fQ_outg_w_g[IMonth] 
                                                - theGeneratorC.fQ_w_outg_remaining[IMonth]);

                                            Generator.fGeneratorFractionDHW[IMonth] = fQ_w_outg_rv[IMonth] / fQ_w_Zone[IMonth];

                                        }
                                        else
                                        {
                                            Generator.fGeneratorFractionDHW[IMonth] = 0;
                                        }
                                        tSumFractionsDHW[IMonth] += Generator.fGeneratorFractionDHW[IMonth];
                                    }
                                }

                                fQ_h_Zone.AddUp();
                                fQ_w_Zone.AddUp();
                                fQ_h_outg_rv.AddUp();
                                fQ_w_outg_rv.AddUp();

                                if (fQ_h_Zone.fValue > 0)
                                {
                                    Generator.fGeneratorFractionHeating.fValue = fQ_h_outg_rv.fValue / fQ_h_Zone.fValue;
                                }
                                else
                                {
                                    Generator.fGeneratorFractionHeating.fValue = 0;
                                }
                                tSumFractionsHeating.fValue += Generator.fGeneratorFractionHeating.fValue;

                                if (fQ_w_Zone.fValue > 0)
                                {
                                    Generator.fGeneratorFractionDHW.fValue = fQ_w_outg_rv.fValue / fQ_w_Zone.fValue;
                                }
                                else
                                {
                                    Generator.fGeneratorFractionDHW.fValue = 0;
                                }
                                tSumFractionsDHW.fValue += Generator.fGeneratorFractionDHW.fValue;
                            }
                            break;
                        case (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.combined_heat_and_power:
                            {
                                DIN18599DataModel.P58HeatingDHWSystems.P9CombinedHeatPowerGeneration theGeneratorC = Generator as DIN18599DataModel.P58HeatingDHWSystems.P9CombinedHeatPowerGeneration;

                                for (short IMonth = 0; IMonth < 12; IMonth++)
                                {
                                    if (fQ_h_Zone[IMonth] > 0)
                                    {
                                        fQ_h_b_CHP[IMonth] = theGeneratorC.fQ_h_outg_CHP[IMonth];

                                        // CHP heat is set against the demand scaled by the CHP
                                        // factor: 500 kWh over 1000 kWh with factor 1.11 gives
                                        // about 0.45.
                                        Generator.fGeneratorFractionHeating[IMonth] = fQ_h_b_CHP[IMonth] / (fQ_h_Zone[IMonth] * fQ_gamma_CHP_reduction);
                                    }
                                    else
                                    {
                                        Generator.fGeneratorFractionHeating[IMonth] = 0;
                                    }

                                    tSumFractionsHeating[IMonth] += Generator.fGeneratorFractionHeating[IMonth];

                                    if (theGeneratorC.strLinkedDHWUnitID != null && theGeneratorC.strLinkedDHWUnitID != "")
                                    {
                                        DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit theDHWUnit = theGeneratorC.LinkedDHWUnit;
                                        fQ_w_Zone[IMonth] = theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.b 
                                            + theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.ce 
                                            + theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.d + theDHWUnit.ResultsEnergy.Monthly[IMonth].fQ_w.s;

                                        if (fQ_w_Zone[IMonth] > 0)
                                        {
                                            fQ_w_b_CHP[IMonth] = theGeneratorC.fQ_w_outg_CHP[IMonth];
                                
                                            Generator.fGeneratorFractionDHW[IMonth] = fQ_w_b_CHP[IMonth] / (fQ_w_Zone[IMonth] * fQ_gamma_CHP_reduction);

                                        }
                                        else
                                        {
                                            Generator.fGeneratorFractionDHW[IMonth] = 0;
                                        }
                                        tSumFractionsDHW[IMonth] += Generator.fGeneratorFractionDHW[IMonth];
                                    }
                                }

                                fQ_h_Zone.AddUp();
                                fQ_w_Zone.AddUp();
                                fQ_h_b_CHP.AddUp();
                                fQ_w_b_CHP.AddUp();

                                if (fQ_h_Zone.fValue > 0)
                                {
                                    Generator.fGeneratorFractionHeating.fValue = fQ_h_b_CHP.fValue / (fQ_h_Zone.fValue * fQ_gamma_CHP_reduction);
                            
                                }
                                else
                                {
                                    Generator.fGeneratorFractionHeating.fValue = 0;
                                }
                                tSumFractionsHeating.fValue += Generator.fGeneratorFractionHeating.fValue;

                                if (fQ_w_Zone.fValue > 0)
                                {
                                    Generator.fGeneratorFractionDHW.fValue = fQ_w_b_CHP.fValue / (fQ_w_Zone.fValue * fQ_gamma_CHP_reduction);

                                }
                                else
                                {
                                    Generator.fGeneratorFractionDHW.fValue = 0;
                                }
                                tSumFractionsDHW.fValue += Generator.fGeneratorFractionDHW.fValue;
                            }
                            break;
                        default:
                            {
                                // Other generators use their heating output fQ_outg_h_g with the
                                // same CHP scaling and receive no DHW fraction in this pass.
                                for (short IMonth = 0; IMonth < 12; IMonth++)
                                {
                                    if (fQ_h_Zone[IMonth] > 0)
                                    {
                                        fQ_h_outg_outg[IMonth] = Generator.fQ_outg_h_g[IMonth];

                                        Generator.fGeneratorFractionHeating[IMonth] = fQ_h_outg_outg[IMonth] / (fQ_h_Zone[IMonth] * fQ_gamma_CHP_reduction);
                                    }
                                    else
                                    {
                                        Generator.fGeneratorFractionHeating[IMonth] = 0;
                                    }
                                    tSumFractionsHeating[IMonth] += Generator.fGeneratorFractionHeating[IMonth];
                                }

                                fQ_h_outg_outg.AddUp();

                                if (fQ_h_Zone.fValue > 0)
                                {
                                    Generator.fGeneratorFractionHeating.fValue = fQ_h_outg_outg.fValue / (fQ_h_Zone.fValue * fQ_gamma_CHP_reduction);
                                }
                                else
                                {
                                    Generator.fGeneratorFractionHeating.fValue = 0;
                                }
                                tSumFractionsHeating.fValue += Generator.fGeneratorFractionHeating.fValue;

                            }
                            break;
                    }
                }

            }

            // Second pass over DHW units, whose demand is only the b, ce, d and s parts of fQ_w.
            foreach (DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit pUnit in pBuilding.UnitDHW.Values)
            {
                fQ_w_Zone.Reset();
                fQ_w_sol_Result.Reset();
                fQ_w_outg.Reset();
                fQ_w_outg_rv.Reset();
                fQ_w_b_CHP.Reset();
                fQ_w_outg_outg.Reset();
                for (short IMonth = 0; IMonth < 12; IMonth++)
                {
                    fQ_w_Zone[IMonth]
                        = pUnit.ResultsEnergy.Monthly[IMonth].fQ_w.b
                        + pUnit.ResultsEnergy.Monthly[IMonth].fQ_w.ce
                        + pUnit.ResultsEnergy.Monthly[IMonth].fQ_w.d
                        + pUnit.ResultsEnergy.Monthly[IMonth].fQ_w.s;
                }

                fQ_w_Zone.AddUp();
                foreach (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent Generator in pUnit.Generators)
                {
                    Generator.fGeneratorFractionHeating.Reset();
                    Generator.fGeneratorFractionDHW.Reset();

                    switch (Generator.enumGenerationType)
                    {
                        case (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.solar_thermic:
                            {

                                DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSolarComponent theGeneratorC = Generator as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSolarComponent;

                                for (short IMonth = 0; IMonth < 12; IMonth++)
                                {
                                    if (fQ_w_Zone[IMonth] > 0)
                                    {
                                        // Solar again covers at most the month's DHW demand, e.g.
                                        // 150 kWh of 100 kWh demand gives 1.
                                        fQ_w_sol_Result[IMonth] = (float)Math.Min(theGeneratorC.fQ_w_sol[IMonth], fQ_w_Zone[IMonth]);
                                        Generator.fGeneratorFractionDHW[IMonth] = fQ_w_sol_Result[IMonth] / fQ_w_Zone[IMonth];
                                    }
                                    else
                                    {
                                        Generator.fGeneratorFractionDHW[IMonth] = 0;
                                    }
                                    tSumFractionsDHW[IMonth] += Generator.fGeneratorFractionDHW[IMonth];
                                }

                                fQ_w_Zone.AddUp();
                                fQ_w_sol_Result.AddUp();

                                if (fQ_w_Zone.fValue > 0)
                                {
                                    Generator.fGeneratorFractionDHW.fValue = fQ_w_sol_Result.fValue / fQ_w_Zone.fValue;
                                }
                                else
                                {
                                    Generator.fGeneratorFractionDHW.fValue = 0;
                                }
                                tSumFractionsDHW.fValue += Generator.fGeneratorFractionDHW.fValue;
                            }
                            break;
                        case (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.heat_pumps_for_heat_and_water:
                            {
                                DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent theGeneratorC = Generator as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent;
                                for (short IMonth = 0; IMonth < 12; IMonth++)
                                {
                                    if (fQ_w_Zone[IMonth] > 0)
                                    {
                                        // Heat pumps in DHW units count their DHW output less the
                                        // back-up share, clipped at 0.
                                        fQ_w_outg[IMonth] = (float)Math.Max(0, theGeneratorC.fQ_outg_w_g[IMonth]
                                            - theGeneratorC.fQ_w_outg_bu[IMonth]);

                                        Generator.fGeneratorFractionDHW[IMonth] = fQ_w_outg[IMonth] / fQ_w_Zone[IMonth];

                                    }
                                    else
                                    {
                                        Generator.fGeneratorFractionDHW[IMonth] = 0;
                                    }
                                    tSumFractionsDHW[IMonth] += Generator.fGeneratorFractionDHW[IMonth];
                                }

                                fQ_w_Zone.AddUp();
                                fQ_w_outg.AddUp();

                                if (fQ_w_Zone.fValue > 0)
                                {
                                    Generator.fGeneratorFractionDHW.fValue = fQ_w_outg.fValue / fQ_w_Zone.fValue;
                                }
                                else
                                {
                                    Generator.fGeneratorFractionDHW.fValue = 0;
                                }
                                tSumFractionsDHW.fValue += Generator.fGeneratorFractionDHW.fValue;
                            }
                            break;
                        case (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.heat_pumps_residential_ventilation:
                            {
                                DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent theGeneratorC = Generator as DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent;
                                for (short IMonth = 0; IMonth < 12; IMonth++)
                                {
                                    if (fQ_w_Zone[IMonth] > 0)
                                    {
                                        // Ventilation heat pumps subtract the remaining uncovered
                                        // DHW heat instead.
                                        fQ_w_outg_rv[IMonth] = (float)Math.Max(0, theGeneratorC.fQ_outg_w_g[IMonth]
                                            - theGeneratorC.fQ_w_outg_remaining[IMonth]);

                                        Generator.fGeneratorFractionDHW[IMonth] = fQ_w_outg_rv[IMonth] / fQ_w_Zone[IMonth];

                                    }
                                    else
                                    {
                                        Generator.fGeneratorFractionDHW[IMonth] = 0;
                                    }
                                    tSumFractionsDHW[IMonth] += Generator.fGeneratorFractionDHW[IMonth];
                                }

                                fQ_w_Zone.AddUp();
                                fQ_w_outg_rv.AddUp();

                                if (fQ_w_Zone.fValue > 0)
                                {
                                    Generator.fGeneratorFractionDHW.fValue = fQ_w_outg_rv.fValue / fQ_w_Zone.fValue;
                                }
                                else
                                {
                                    Generator.fGeneratorFractionDHW.fValue = 0;
                                }
                                tSumFractionsDHW.fValue += Generator.fGeneratorFractionDHW.fValue;
                            }
                            break;
                        case (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.combined_heat_and_power:
                            {
                                DIN18599DataModel.P58HeatingDHWSystems.P9CombinedHeatPowerGeneration theGeneratorC = Generator as DIN18599DataModel.P58HeatingDHWSystems.P9CombinedHeatPowerGeneration;

                                for (short IMonth = 0; IMonth < 12; IMonth++)
                                {
                                    if (fQ_w_Zone[IMonth] > 0)
                                    {
                                        // In DHW units CHP output is set against the plain demand,
                                        // without the CHP factor used in heating units.
                                        fQ_w_b_CHP[IMonth] = theGeneratorC.fQ_w_outg_CHP[IMonth];

                                        Generator.fGeneratorFractionDHW[IMonth] = fQ_w_b_CHP[IMonth] / fQ_w_Zone[IMonth];

                                    }
                                    else
                                    {
                                        Generator.fGeneratorFractionDHW[IMonth] = 0;
                                    }
                                    tSumFractionsDHW[IMonth] += Generator.fGeneratorFractionDHW[IMonth];
                                }

                                fQ_w_Zone.AddUp();
                                fQ_w_b_CHP.AddUp();

                                if (fQ_w_Zone.fValue > 0)
                                {
                                    Generator.fGeneratorFractionDHW.fValue = fQ_w_b_CHP.fValue / fQ_w_Zone.fValue;

                                }
                                else
                                {
                                    Generator.fGeneratorFractionDHW.fValue = 0;
                                }
                                tSumFractionsDHW.fValue += Generator.fGeneratorFractionDHW.fValue;
                            }
                            break;
                        default:
                            {

                                for (short IMonth = 0; IMonth < 12; IMonth++)
                                {
                                    if (fQ_w_Zone[IMonth] > 0)
                                    {
                                        // Default DHW generators use their general output
                                        // fQ_outg_g.
                                        fQ_w_outg_outg[IMonth] = Generator.fQ_outg_g[IMonth];

                                        Generator.fGeneratorFractionDHW[IMonth] = fQ_w_outg_outg[IMonth] / fQ_w_Zone[IMonth];

                                    }
                                    else
                                    {
                                        Generator.fGeneratorFractionDHW[IMonth] = 0;
                                    }
                                    tSumFractionsDHW[IMonth] += Generator.fGeneratorFractionDHW[IMonth];
                                }

                                fQ_w_outg_outg.AddUp();

                                if (fQ_w_Zone.fValue > 0)
                                {
                                    Generator.fGeneratorFractionDHW.fValue = fQ_w_outg_outg.fValue / fQ_w_Zone.fValue;
                                }
                                else
                                {
                                    Generator.fGeneratorFractionDHW.fValue = 0;
                                }
                                // After this, a generator linked to heating hands its monthly and
                                // annual DHW fractions on to its LinkedGenerator, replacing what
                                // that generator got in the heating-unit pass.
                                tSumFractionsDHW.fValue += Generator.fGeneratorFractionDHW.fValue;

                                //DHW from station
                                if (Generator is DIN18599DataModel.P58HeatingDHWSystems.P8DHWGeneratorLinkedToHeating)
                                {
                                    ((Generator as DIN18599DataModel.P58HeatingDHWSystems.P8DHWGeneratorLinkedToHeating).LinkedGenerator.fGeneratorFractionDHW).ImportFloatArray(Generator.fGeneratorFractionDHW.fValues);
                                    ((Generator as DIN18599DataModel.P58HeatingDHWSystems.P8DHWGeneratorLinkedToHeating).LinkedGenerator.fGeneratorFractionDHW).fValue = Generator.fGeneratorFractionDHW.fValue;
                                }
                                    
                                
                            }
                            break;
                    }
                }
            }

            tSumFractionsHeating.fValue = tSumFractionsHeating.fValue;
            tSumFractionsDHW.fValue = tSumFractionsDHW.fValue;
            tSumFractionsHeating[0] = tSumFractionsHeating[0];
            tSumFractionsDHW[0] = tSumFractionsDHW[0];

        }


        /// <summary>
        /// Adds one zone's share of a heating unit's monthly results for the service chosen by the
        /// flags. Three ratios apply: the user part (zone energy use over unit b) for b, ce and s;
        /// the area ratio (zone over unit floor area times contribution) for d; the outlet fraction
        /// (zone outg over unit outg) for generation, final and produced energy. Use of 250 of 1000
        /// kWh gives 0.25; 200 of 800 m² at contribution 1 gives 0.25.
        /// </summary>
        private void AllocateResults(DIN18599Building pBuilding, P0ZoneRelation pRelation, DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit pUnit,
        bool pHeatWater, bool pHeatWaterAC, bool pHeatWaterChiller, bool pHeatWaterRV, bool pHeatWaterForDHW, float[, ,] pControlSum)
        {
            DIN18599DataModel.P58HeatingDHWSystems.P5ResultsEnergyHeat TheResultsHVAC = pUnit.ResultsEnergy;
            P0Zone TheResultsZone = pBuilding.GetZone(pRelation.strZoneID);

            // Per-month ratio arrays, fresh for each call; months a branch skips stay 0, and
            // fZoneFractionunHeating is what the final energy booking uses at the end.
            float[] fUserPartHeating = new float[12];
            float[] fZoneRatioHeating = new float[12];
            float[] fZoneFractionunHeating = new float[12];
            float fQ_h_outg = 0;

            
            // f_rv_part = fA_k / fA_NGF, e.g. 60 over 120 m² gives 0.5; values below 0 or above 1
            // become 1, and a zero zone area gives infinity, which also becomes 1. It is stored on
            // the unit, so when fA_k is 0.01 or less the value left by an earlier relation
            // applies.
            if (pHeatWaterRV == true && TheResultsZone.BoundaryCondition.fA_k > 0.01f)
            {
                pUnit.OperatingData.f_rv_part = TheResultsZone.BoundaryCondition.fA_k / TheResultsZone.ResultsParameterZone.fA_NGF;
                if(pUnit.OperatingData.f_rv_part < 0)
                {
                    pUnit.OperatingData.f_rv_part =1f;
                }
                if(pUnit.OperatingData.f_rv_part >1)
                {
                    pUnit.OperatingData.f_rv_part  =1f;
                }
            }

            // The unit's totals are refreshed before its monthly values are shared out.
            TheResultsHVAC.AddUp();

            for (short IMonth = 0; IMonth < 12; IMonth++)
            {
                if (pHeatWater)
                {
                    //user (annual based) and with Q_h>0 (burner is running)
                    if (TheResultsHVAC.Monthly[IMonth].fQ_h.b * pUnit.OperatingData.fA_NGF > 0)
                    {
                        // The product test above excludes a zero unit demand or area, so these
                        // divisions only run with both non-zero.
                        fUserPartHeating[IMonth] = pRelation.fEnergyUse_h[IMonth] / TheResultsHVAC.Monthly[IMonth].fQ_h.b;
                        fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                            / pUnit.OperatingData.fA_NGF * pRelation.fContribution;
                        // CalcAllocation1 sets the zone's outg to this relation's share alone,
                        // which the fraction below then divides by the unit's outlet energy.
                        this.CalcAllocation1(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h
                            , TheResultsHVAC.Monthly[IMonth].fQ_h
                            , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth]);

                        fQ_h_outg = TheResultsHVAC.Monthly[IMonth].fQ_h.outg;

                        // At 0.0001 or below the unit has no usable outlet energy this month, so
                        // generation and auxiliary energy are not shared.
                        if (fQ_h_outg > 0.0001f)
                        {
                            fZoneFractionunHeating[IMonth] = TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h.outg / fQ_h_outg;
                            // The fraction has to be taken before CalcAllocation2, which
                            // recomputes the zone outg from the accumulated parts less produced
                            // energy.
                            this.CalcAllocation2(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h
                                , TheResultsHVAC.Monthly[IMonth].fQ_h
                                , fZoneFractionunHeating[IMonth]);
                                this.CalcAllocationAuxiliaryEnergiesP58(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h_aux
                                , TheResultsHVAC.Monthly[IMonth].fQ_h_aux
                                , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth], fZoneFractionunHeating[IMonth]);
                        }
                        else
                        {
                            fQ_h_outg = 0;
                        }
                    }

                    else
                    {
                        // With no demand but floor area, auxiliary energy of the pumps is still
                        // shared, using the area ratio in place of all three ratios.
                        fZoneRatioHeating[IMonth] = 0;
                        //user without Q_h but Area means pumps will need el. Energy
                        if (pUnit.OperatingData.fA_NGF > 0.0001f)
                        {
                            fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                                / pUnit.OperatingData.fA_NGF * pRelation.fContribution;
                        }
                        fZoneFractionunHeating[IMonth] = fZoneRatioHeating[IMonth];

                        this.CalcAllocationAuxiliaryEnergiesP58(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h_aux
                            , TheResultsHVAC.Monthly[IMonth].fQ_h_aux
                            , fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth]);

                        // For space heating the generation results are also shared by area in this
                        // case; the other services only share auxiliary energy without demand.
                        this.CalcAllocation2(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h
                            , TheResultsHVAC.Monthly[IMonth].fQ_h
                            , fZoneRatioHeating[IMonth]);
                    }
                    // Control sums per service, ratio kind and month, added over all relations of
                    // the call.
                    pControlSum[0, 0, IMonth] += fUserPartHeating[IMonth];
                    pControlSum[0, 1, IMonth] += fZoneRatioHeating[IMonth];
                    pControlSum[0, 2, IMonth] += fZoneFractionunHeating[IMonth];

                }
                if (pHeatWaterAC)
                {
                    //user (annual based) and with Q_h>0 (burner is running)
                    if (TheResultsHVAC.Monthly[IMonth].fQ_h_ac.b * pUnit.OperatingData.fA_NGF_ac > 0)
                    {
                        fUserPartHeating[IMonth] = pRelation.fEnergyUse_h_ac[IMonth] / TheResultsHVAC.Monthly[IMonth].fQ_h_ac.b;
                        fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                           / pUnit.OperatingData.fA_NGF_ac * pRelation.fContribution;
                        CalcAllocation1(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h_ac
                            , TheResultsHVAC.Monthly[IMonth].fQ_h_ac
                            , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth]);

                        fQ_h_outg = TheResultsHVAC.Monthly[IMonth].fQ_h_ac.outg;
                        if (fQ_h_outg > 0.0001f)
                        {
                            fZoneFractionunHeating[IMonth] = TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h_ac.outg / fQ_h_outg;
                            this.CalcAllocation2(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h_ac
                                , TheResultsHVAC.Monthly[IMonth].fQ_h_ac
                                , fZoneFractionunHeating[IMonth]);
                            this.CalcAllocationAuxiliaryEnergiesP58(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h_ac_aux
                                , TheResultsHVAC.Monthly[IMonth].fQ_h_ac_aux
                                , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth], fZoneFractionunHeating[IMonth]);
                        }
                        else
                        {
                            fQ_h_outg = 0;
                        }
                    }
                    else
                    {

                        fZoneRatioHeating[IMonth] = 0;
                        //user without Q_h but Area means pumps will need el. Energy
                        if (pUnit.OperatingData.fA_NGF_ac > 0.0001f)
                        {
                            fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                                / pUnit.OperatingData.fA_NGF_ac * pRelation.fContribution;
                        }

                        CalcAllocationAuxiliaryEnergiesP58(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h_ac_aux
                            , TheResultsHVAC.Monthly[IMonth].fQ_h_ac_aux
                            , fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth]);

                    }
                    pControlSum[1, 0, IMonth] += fUserPartHeating[IMonth];
                    pControlSum[1, 1, IMonth] += fZoneRatioHeating[IMonth];
                    pControlSum[1, 2, IMonth] += fZoneFractionunHeating[IMonth];
                }

                if (pHeatWaterChiller)
                {
                    //user (annual based) and with Q_h>0 (burner is running)
                    if (TheResultsHVAC.Monthly[IMonth].fQ_h_r.b * pUnit.OperatingData.fA_NGF_r > 0)
                    {
                        fUserPartHeating[IMonth] = pRelation.fEnergyUse_h[IMonth] / TheResultsHVAC.Monthly[IMonth].fQ_h_r.b;
                        fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                           / pUnit.OperatingData.fA_NGF_r * pRelation.fContribution;
                        CalcAllocation1(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h_r
                            , TheResultsHVAC.Monthly[IMonth].fQ_h_r
                            , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth]);

                        // For the chiller service the unit outlet includes produced energy f_prod,
                        // so the zone fraction is taken against outg plus f_prod.
                        fQ_h_outg = TheResultsHVAC.Monthly[IMonth].fQ_h_r.outg
                            + TheResultsHVAC.Monthly[IMonth].fQ_h_r.f_prod;

                        if (fQ_h_outg > 0.0001f)
                        {
                            fZoneFractionunHeating[IMonth] = TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h_r.outg / fQ_h_outg;
                            this.CalcAllocation2(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h_r
                                , TheResultsHVAC.Monthly[IMonth].fQ_h_r
                                , fZoneFractionunHeating[IMonth]);
                            this.CalcAllocationAuxiliaryEnergiesP58(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h_r_aux
                                , TheResultsHVAC.Monthly[IMonth].fQ_h_r_aux
                                , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth], fZoneFractionunHeating[IMonth]);
                        }
                        else
                        {
                            fQ_h_outg = 0;
                        }
                    }
                    else
                    {

                        fZoneRatioHeating[IMonth] = 0;
                        //user without Q_h but Area means pumps will need el. Energy
                        if (pUnit.OperatingData.fA_NGF_r > 0.0001f)
                        {
                            fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                                / pUnit.OperatingData.fA_NGF_r * pRelation.fContribution;
                        }

                        CalcAllocationAuxiliaryEnergiesP58(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_h_r_aux
                            , TheResultsHVAC.Monthly[IMonth].fQ_h_r_aux
                            , fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth]);
                        
                    }
                    pControlSum[2, 0, IMonth] += fUserPartHeating[IMonth];
                    pControlSum[2, 1, IMonth] += fZoneRatioHeating[IMonth];
                    pControlSum[2, 2, IMonth] += fZoneFractionunHeating[IMonth];
                }

                if (pHeatWaterRV)
                {
                    //user (annual based) and with Q_h>0 (burner is running)
                    if (TheResultsHVAC.Monthly[IMonth].fQ_rv.b * pUnit.OperatingData.fA_NGF_rv > 0)
                    {
                        fUserPartHeating[IMonth] = pRelation.fEnergyUse_h[IMonth] / TheResultsHVAC.Monthly[IMonth].fQ_rv.b;
                        fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                            / pUnit.OperatingData.fA_NGF_rv * pRelation.fContribution;
                        // The ventilation service scales every allocated part by f_rv_part as
                        // well.
                        CalcAllocation1(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_rv
                            , TheResultsHVAC.Monthly[IMonth].fQ_rv
                            , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth], pUnit.OperatingData.f_rv_part);

                        // Unit outlet including produced energy is scaled by f_rv_part too: (800 +
                        // 200) × 0.5 = 500 kWh.
                        fQ_h_outg = (TheResultsHVAC.Monthly[IMonth].fQ_rv.outg
                            + TheResultsHVAC.Monthly[IMonth].fQ_rv.f_prod)
                        * pUnit.OperatingData.f_rv_part;

                        if (fQ_h_outg > 0.0001f)
                        {
                            fZoneFractionunHeating[IMonth] = TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_rv.outg / fQ_h_outg;
                            this.CalcAllocation2(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_rv
                                , TheResultsHVAC.Monthly[IMonth].fQ_rv
                                , fZoneFractionunHeating[IMonth], pUnit.OperatingData.f_rv_part);
                            this.CalcAllocationAuxiliaryEnergiesP58(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_rv_aux
                                , TheResultsHVAC.Monthly[IMonth].fQ_rv_aux
                                , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth], fZoneFractionunHeating[IMonth], pUnit.OperatingData.f_rv_part);
                        }
                        else
                        {
                            fQ_h_outg = 0;
                        }
                    }
                    else
                    {
                        fZoneRatioHeating[IMonth] = 0;
                        //user without Q_h but Area means pumps will need el. Energy
                        if (pUnit.OperatingData.fA_NGF_rv > 0.0001f)
                        {
                            fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                                / pUnit.OperatingData.fA_NGF_rv * pRelation.fContribution;
                        }

                        CalcAllocationAuxiliaryEnergiesP58(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_rv_aux
                            , TheResultsHVAC.Monthly[IMonth].fQ_rv_aux
                            , fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth] ,pUnit.OperatingData.f_rv_part);
                    }
                    pControlSum[3, 0, IMonth] += fUserPartHeating[IMonth];
                    pControlSum[3, 1, IMonth] += fZoneRatioHeating[IMonth];
                    pControlSum[3, 2, IMonth] += fZoneFractionunHeating[IMonth];
                }


                if (pHeatWaterForDHW)
                {
                    // Heat for DHW: user part and fraction default to 1; with a positive unit DHW
                    // demand the user part becomes the relation's contribution, only d (in full)
                    // and s (by contribution) are added, and generation and auxiliary energy pass
                    // to the zone in full.
                    fUserPartHeating[IMonth] = 1f;
                    fZoneFractionunHeating[IMonth] = 1f; //No Fraction for HVAC System
                    //user (annual based) and with Q_h>0 (burner is running)
                    if (TheResultsHVAC.Monthly[IMonth].fQ_w.b > 0)
                    {
                        fUserPartHeating[IMonth] = pRelation.fContribution;
                        this.CalcAllocation1_ForStation(TheResultsZone.P8ResultsDHW.Monthly[IMonth].fQ_w
                            , TheResultsHVAC.Monthly[IMonth].fQ_w
                            , fUserPartHeating[IMonth], 1, 1);
                        this.CalcAllocation2(TheResultsZone.P8ResultsDHW.Monthly[IMonth].fQ_w
                            , TheResultsHVAC.Monthly[IMonth].fQ_w
                            , 1, 1);
                        CalcAllocationAuxiliaryEnergiesP58(
                            TheResultsZone.P8ResultsDHW.Monthly[IMonth].fQ_w_aux
                            , TheResultsHVAC.Monthly[IMonth].fQ_w_aux
                            , 1, 1, 1, 1);
                    }

                    pControlSum[3, 0, IMonth] += fUserPartHeating[IMonth];
                    pControlSum[3, 1, IMonth] += fZoneRatioHeating[IMonth];
                    pControlSum[3, 2, IMonth] += fZoneFractionunHeating[IMonth];

                }

            }

            float[] fPartA = new float[12];
            // Books the zone's heating final energy per source with the outlet fractions of this
            // call; fPartA collects the process ratios.
            this.FinalEnergyZoneByEnergySourceHeating(TheResultsZone, fZoneFractionunHeating, pUnit, pHeatWater, pHeatWaterAC, pHeatWaterChiller, pHeatWaterRV, pHeatWaterForDHW, fPartA, pBuilding);

            // AddUpMonth and then AddUp refresh the zone's P5 monthly and annual totals after the
            // shares were added.
            TheResultsZone.P5ResultsHeating.AddUpMonth();
            TheResultsZone.P5ResultsHeating.AddUp();

        }

        /// <summary>
        /// Same three-ratio scheme for a DHW unit on its fQ_w results, with the zone fraction
        /// capped at 1; afterwards the zone's DHW final energy is booked per source.
        /// </summary>
        private void AllocateResultsP8DHW(P0ZoneRelation pRelation, DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit pUnit, DIN18599Building pBuilding, float[,] pControlSum)
        {
            DIN18599DataModel.P58HeatingDHWSystems.P8ResultsEnergyDHW TheResultsHVAC = pUnit.ResultsEnergy;
            P0Zone TheResultsZone = pBuilding.GetZone(pRelation.strZoneID);

            float[] fUserPartHeating = new float[12];
            float[] fZoneRatioHeating = new float[12];
            float[] fZoneFractionunHeating = new float[12];
            float fQ_w_outg = 0;

            TheResultsHVAC.AddUp();

            DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit TheLinkedHeatingSystem = null;

            foreach (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent Generator in pUnit.Generators)
            {
                if (Generator.enGenerationType == DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.station)
                {
                    TheLinkedHeatingSystem = (Generator as DIN18599DataModel.P58HeatingDHWSystems.P8DHWGeneratorStationComponent).LinkedHeatingUnit;
                }
            }

            for (short IMonth = 0; IMonth < 12; IMonth++)
            {
                //user (annual based) and with Q_w>0 (burner is running)
                if (TheResultsHVAC.Monthly[IMonth].fQ_w.b * pUnit.OperatingData.fA_NGF > 0)
                {
                    fUserPartHeating[IMonth] = pRelation.fEnergyUse_h[IMonth] / TheResultsHVAC.Monthly[IMonth].fQ_w.b;
                    fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                        / pUnit.OperatingData.fA_NGF * pRelation.fContribution;
                    this.CalcAllocation1(TheResultsZone.P8ResultsDHW.Monthly[IMonth].fQ_w
                        , TheResultsHVAC.Monthly[IMonth].fQ_w
                        , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth]);

                    fQ_w_outg = TheResultsHVAC.Monthly[IMonth].fQ_w.outg;

                    if (fQ_w_outg > 0.0001f)
                    {
                        fZoneFractionunHeating[IMonth] = TheResultsZone.P8ResultsDHW.Monthly[IMonth].fQ_w.outg / fQ_w_outg;
                        // Capped at 1, e.g. a zone outg of 1200 kWh against a unit outg of 1000
                        // kWh gives 1.
                        if(fZoneFractionunHeating[IMonth]>1)
                        {
                            fZoneFractionunHeating[IMonth] = 1;
                        }
                        this.CalcAllocation2(TheResultsZone.P8ResultsDHW.Monthly[IMonth].fQ_w
                            , TheResultsHVAC.Monthly[IMonth].fQ_w
                            , fZoneFractionunHeating[IMonth]);
                        this.CalcAllocationAuxiliaryEnergiesP58(
                            TheResultsZone.P8ResultsDHW.Monthly[IMonth].fQ_w_aux
                            , TheResultsHVAC.Monthly[IMonth].fQ_w_aux
                            , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth], fZoneFractionunHeating[IMonth]);
                    }
                    else
                    {
                        fQ_w_outg = 0;
                    }
                }

                else
                {
                    // Without demand, DHW auxiliary energy is still shared by area alone.
                    fZoneRatioHeating[IMonth] = 0;
                    //user without Q_w but Area means pumps will need el. Energy
                    if (pUnit.OperatingData.fA_NGF > 0.0001f)
                    {
                        fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                            / pUnit.OperatingData.fA_NGF * pRelation.fContribution;
                    }

                    CalcAllocationAuxiliaryEnergiesP58(TheResultsZone.P8ResultsDHW.Monthly[IMonth].fQ_w_aux
                        , TheResultsHVAC.Monthly[IMonth].fQ_w_aux
                        , fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth]);
                }
                pControlSum[0, IMonth] += fUserPartHeating[IMonth];
                pControlSum[1, IMonth] += fZoneRatioHeating[IMonth];
                pControlSum[2, IMonth] += fZoneFractionunHeating[IMonth];

                
            }
            // Books DHW final energy per source using the zone fractions of this call.
            this.FinalEnergyZoneByEnergySourceDHW(TheResultsZone, fZoneFractionunHeating, pUnit, pBuilding);

            TheResultsZone.P8ResultsDHW.AddUpMonth();
            TheResultsZone.P8ResultsDHW.AddUp();
        }


        /// <summary>
        /// Splits a residential ventilation unit's fQ_rv results over its zones with the same
        /// f_rv_part scaling as the ventilation service of heating units, refreshing f_rv_part on
        /// the unit from this zone first. No final energy is booked here.
        /// </summary>
        private void AllocateResultsPart6(DIN18599Building pBuilding,P0ZoneRelation pRelation, DIN18599DataModel.P6ResidentialVentilation.P6RVSystemUnit pUnit, float[,] pControlSum)
        {
            DIN18599DataModel.P58HeatingDHWSystems.P5ResultsEnergyHeat TheResultsHVAC = pUnit.ResultsEnergy;
            P0Zone TheResultsZone = pBuilding.GetZone(pRelation.strZoneID);

            float[] fUserPartHeating = new float[12];
            float[] fZoneRatioHeating = new float[12];
            float[] fZoneFractionunHeating = new float[12];
            float fQ_w_outg = 0;

            if (TheResultsZone.BoundaryCondition.fA_k > 0.01f)
            {
                pUnit.OperatingData.f_rv_part = TheResultsZone.BoundaryCondition.fA_k / TheResultsZone.ResultsParameterZone.fA_NGF;
                if (pUnit.OperatingData.f_rv_part < 0)
                {
                    pUnit.OperatingData.f_rv_part = 1f;
                }
                if (pUnit.OperatingData.f_rv_part > 1)
                {
                    pUnit.OperatingData.f_rv_part = 1f;
                }
            }

            for (short IMonth = 0; IMonth < 12; IMonth++)
            {
                //user (annual based) and with Q_w>0 (burner is running)
                if (TheResultsHVAC.Monthly[IMonth].fQ_rv.b * pUnit.OperatingData.fA_NGF_rv > 0)
                {
                    // User part against the unit's ventilation heat demand, e.g. 100 of 400 kWh
                    // gives 0.25.
                    fUserPartHeating[IMonth] = pRelation.fEnergyUse_h[IMonth] / TheResultsHVAC.Monthly[IMonth].fQ_rv.b;
                    fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                        / pUnit.OperatingData.fA_NGF_rv * pRelation.fContribution;
                    this.CalcAllocation1(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_rv
                        , TheResultsHVAC.Monthly[IMonth].fQ_rv
                        , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth], pUnit.OperatingData.f_rv_part);

                    fQ_w_outg = (TheResultsHVAC.Monthly[IMonth].fQ_rv.outg
                        + TheResultsHVAC.Monthly[IMonth].fQ_rv.f_prod)
                        * pUnit.OperatingData.f_rv_part;

                    if (fQ_w_outg > 0.0001f)
                    {
                        fZoneFractionunHeating[IMonth] = TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_rv.outg / fQ_w_outg;
                        this.CalcAllocation2(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_rv
                            , TheResultsHVAC.Monthly[IMonth].fQ_rv
                            , fZoneFractionunHeating[IMonth], pUnit.OperatingData.f_rv_part);
                        this.CalcAllocationAuxiliaryEnergiesP58(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_rv_aux
                            , TheResultsHVAC.Monthly[IMonth].fQ_rv_aux
                            , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth], fZoneFractionunHeating[IMonth], pUnit.OperatingData.f_rv_part);
                    }
                    else
                    {
                        fQ_w_outg = 0;
                    }
                }
                else
                {
                    fZoneRatioHeating[IMonth] = 0;
                    //user without Q_w but Area means pumps will need el. Energy
                    if (pUnit.OperatingData.fA_NGF_rv > 0.0001f)
                    {
                        fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                            / pUnit.OperatingData.fA_NGF_rv * pRelation.fContribution;
                    }

                    CalcAllocationAuxiliaryEnergiesP58(TheResultsZone.P5ResultsHeating.Monthly[IMonth].fQ_rv_aux
                        , TheResultsHVAC.Monthly[IMonth].fQ_rv_aux
                        , fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth], pUnit.OperatingData.f_rv_part);
                }
                pControlSum[0, IMonth] += fUserPartHeating[IMonth];
                pControlSum[1, IMonth] += fZoneRatioHeating[IMonth];
                pControlSum[2, IMonth] += fZoneFractionunHeating[IMonth];

            }

            TheResultsZone.P5ResultsHeating.AddUpMonth();
            TheResultsZone.P5ResultsHeating.AddUp();
        }

        #endregion

        #region Methods for FinalEnergy
        /// <summary>
        /// For each generator with an energy source, books monthly final energy times the zone
        /// fraction into the DHW series of that source, and produced heat into the produced-energy
        /// source. Afterwards, for a DHW unit linked to a heating unit, combined CHP and heat pump
        /// generators of that heating unit add their DHW final energy too.
        /// </summary>
        protected internal virtual void FinalEnergyZoneByEnergySourceDHW(P0Zone pZone, float[] pRatioZone, DIN18599DataModel.P58HeatingDHWSystems.P8DHWGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            float[] Q_h_b_el = new float[12];
            float[] Q_h_prod_el = new float[12];
            float[] Q_prod = new float[12];
            float[] Heat_prod = new float[12];
            float[] Heat_prod_therm = new float[12];


            P1EnergySummary FinalZoneByESrc;

            P1EnergySummary FinalZoneByESrc_prod = null;

            foreach (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent g in pUnit.Generators)
            {
                // Virtual hook; a null source skips the generator completely, so it books nothing.
                string ESrcID = GetEnergySourceForGenerator(g, pBuilding);
                if (ESrcID != null)
                {
                    // The building's heating source is given as fallback when the generator's
                    // source is looked up.
                    FinalZoneByESrc = pZone.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.GetEnergySourceOrDefault(ESrcID, 
                        pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating));

                    // The produced-energy bucket uses the generator's production source, with the
                    // building's produced thermal energy source as fallback.
                    FinalZoneByESrc_prod = pZone.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.GetEnergySourceOrDefault(
                        g.strEnergySourceProd, pBuilding.ResultsParameterBuilding.EnergySourceIDForProducedThermalHeatingEnergy));

                    for (short IMonth = 0; IMonth < 12; IMonth++)
                    {
                        Q_prod[IMonth] = 0;
                        Heat_prod_therm[IMonth] = 0;
                        //Allocation of Values
                        if (g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.electric_heating)
                        {
                            // Electric heating books its losses fQ_x plus its output as final
                            // energy, with no produced heat.
                            Q_h_b_el[IMonth] = g.ResultsEnergy.fQ_x[IMonth] + g.fQ_outg_g[IMonth];
                            Heat_prod[IMonth] = 0;
                        }
                        else if (g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.combined_heat_and_power)
                        {
                            //Calculating Heat Dhw Part DHw and Heat generated by CHP needs to be generated in Heating
                            Q_h_b_el[IMonth] = (g as DIN18599DataModel.P58HeatingDHWSystems.P9CombinedHeatPowerGeneration).fQ_w_f[IMonth];
                            Heat_prod[IMonth] = 0;
                        }
                        else if (g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.heat_pumps_for_heat_and_water)
                        {
                            // Heat pumps book electrical input fQ_w_f as final energy and
                            // environmental heat fQ_w_in as produced heat.
                            Q_h_b_el[IMonth] = (g as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent).fQ_w_f[IMonth];
                            Heat_prod[IMonth] = (g as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent).fQ_w_in[IMonth];
                        }
                        else if (g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.heat_pumps_residential_ventilation)
                        {
                            Q_h_b_el[IMonth] = (g as DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent).fQ_rv_w_f_WP[IMonth];
                            Heat_prod[IMonth] = (g as DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent).fQ_rv_w_reg[IMonth];

                        }
                        else if (g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.solar_thermic)
                        {
                            // Solar books no final energy; only its DHW yield counts as produced
                            // heat.
                            Q_h_b_el[IMonth] = 0;
                            Q_prod[IMonth] = 0;
                            Heat_prod_therm[IMonth] = 0;
                            Heat_prod[IMonth] = (g as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSolarComponent).fQ_w_sol[IMonth];
                        }
                        else if(g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.district_heating)
                        {
                            // District heating books output plus losses, like electric heating.
                            Q_h_b_el[IMonth] = g.fQ_outg_g[IMonth] + g.ResultsEnergy.fQ_x[IMonth];
                            Heat_prod[IMonth] = 0;

                        }
                        else if (g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.sorption_heat_pump_gas)
                        {
                            //Sorption also Chiller
                            Q_h_b_el[IMonth] = g.fQ_outg_g[IMonth] + (g as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSorptionHeatPumpComponent).ResultsEnergyDHW.fQ_x[IMonth];
                            // Gas sorption heat pumps take output plus DHW losses as final energy
                            // and their produced part from the DHW results.
                            Heat_prod[IMonth] = (g as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSorptionHeatPumpComponent).ResultsEnergyDHW.fQ_x_prod[IMonth];
                        }
                        else
                        {
                            Q_h_b_el[IMonth] = 0;
                            Heat_prod[IMonth] = 0;
                            // Q_prod and Heat_prod_therm are cleared for each generator and month,
                            // so they hold only the current generator's values. A non-linked
                            // boiler's energy is only booked when the current generator has no
                            // electrical demand.
                            Q_prod[IMonth] += (g.ResultsEnergy.fQ_x[IMonth]); //Not Linked (Boiler)
                            Heat_prod_therm[IMonth] += g.fQ_outg_g[IMonth];
                        }

                        // Finalenergy to Zone * Ratio for Zone
                        FinalZoneByESrc.DHW[IMonth] += Q_h_b_el[IMonth] * pRatioZone[IMonth];
                        
                        // A boiler's input is added only when the generator has no electrical
                        // demand this month, i.e. always for the final branch above where Q_h_b_el
                        // is 0.
                        if (Q_h_b_el[IMonth] <= 0.001 
                            && (Q_prod[IMonth]) > 0)
                        {
                            FinalZoneByESrc.DHW[IMonth] += (Q_prod[IMonth] + Heat_prod_therm[IMonth]) * pRatioZone[IMonth];
                        }

                        // Produced heat of every generator type goes into the Prod.chp series of
                        // the produced-energy source.
                        if (FinalZoneByESrc_prod != null)
                        {
                            FinalZoneByESrc_prod.Prod.chp[IMonth] += Heat_prod[IMonth] * pRatioZone[IMonth];
                        }
                    }
                }
            }

            // A linked heating unit is only looked up when an ID is set, and only found units are
            // used.
            if (pUnit.OperatingData.strLinkingHeatUnitID != "")
            {
                DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit pLinkedUnit = pBuilding.GetUnitHeating(pUnit.OperatingData.strLinkingHeatUnitID);
                if (pLinkedUnit != null)
                {
                    foreach (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent g in pLinkedUnit.Generators)
                    {
                        if (g != null)
                        {
                            if (g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.combined_heat_and_power)
                            {
                                DIN18599DataModel.P58HeatingDHWSystems.P9CombinedHeatPowerGeneration theCHP = g as DIN18599DataModel.P58HeatingDHWSystems.P9CombinedHeatPowerGeneration;
                                // Only CHP generators flagged for combined heating and DHW add
                                // their DHW fuel demand here.
                                if (theCHP.bCombinedHeatingDHW == true)
                                {
                                    FinalZoneByESrc = pZone.FinalEnergy.GetFinalEnergyByEnergySource(
                                        pBuilding.GetEnergySourceOrDefault(g.strEnergySource, 
                                        pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating));

                                    for (short IMonth = 0; IMonth < 12; IMonth++)
                                    {
                                        Q_h_b_el[IMonth] = theCHP.fQ_w_f[IMonth];
                                        FinalZoneByESrc.DHW[IMonth] += Q_h_b_el[IMonth] * pRatioZone[IMonth];
                                    }
                                }
                            }
                            else if (g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.heat_pumps_for_heat_and_water)
                            {
                                DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent theHusP = g as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent;
                                if (theHusP.bCombinedHeatPump == true)
                                {
                                    FinalZoneByESrc = pZone.FinalEnergy.GetFinalEnergyByEnergySource(
                                        pBuilding.GetEnergySourceOrDefault(g.strEnergySource, 
                                        pBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy));

                                    for (short IMonth = 0; IMonth < 12; IMonth++)
                                    {
                                        Q_h_b_el[IMonth] = theHusP.fQ_w_f[IMonth];
                                        FinalZoneByESrc.DHW[IMonth] += Q_h_b_el[IMonth] * pRatioZone[IMonth];
                                    }

                                    // Fills in the production source on the generator itself when
                                    // missing, a change that stays in the model for later calls.
                                    if (g.strEnergySourceProd == null)
                                    {
                                        g.strEnergySourceProd = pBuilding.ResultsParameterBuilding.EnergySourceIDForProducedThermalHeatingEnergy.strObjectID;
                                    }

                                    // Looked up without fallback, so an unknown ID books no
                                    // produced heat.
                                    FinalZoneByESrc = pZone.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.GetEnergySource(g.strEnergySourceProd));
                                    if (FinalZoneByESrc != null)
                                    {
                                        for (short IMonth = 0; IMonth < 12; IMonth++)
                                        {
                                            Q_h_prod_el[IMonth] = theHusP.fQ_w_in[IMonth];
                                            FinalZoneByESrc.DHW[IMonth] += Q_h_prod_el[IMonth] * pRatioZone[IMonth];
                                        }
                                    }
                                }
                            }
                            else if (g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.heat_pumps_residential_ventilation)
                            {
                                DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent theHusP = g as DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent;
                                if (theHusP.bCombinedHeatPump == true)
                                {
                                    FinalZoneByESrc = pZone.FinalEnergy.GetFinalEnergyByEnergySource(
                                        pBuilding.GetEnergySourceOrDefault(g.strEnergySource, 
                                        pBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy));

                                    for (short IMonth = 0; IMonth < 12; IMonth++)
                                    {
                                        Q_h_b_el[IMonth] = theHusP.fQ_rv_w_f_WP[IMonth];
                                        FinalZoneByESrc.DHW[IMonth] += Q_h_b_el[IMonth] * pRatioZone[IMonth];
                                    }

                                    if (g.strEnergySourceProd == null)
                                    {
                                        g.strEnergySourceProd = pBuilding.ResultsParameterBuilding.EnergySourceIDForProducedThermalHeatingEnergy.strObjectID;
                                    }

                                    FinalZoneByESrc = pZone.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.GetEnergySource(g.strEnergySourceProd));
                                    if (FinalZoneByESrc != null)
                                    {
                                        for (short IMonth = 0; IMonth < 12; IMonth++)
                                        {
                                            Q_h_prod_el[IMonth] = theHusP.fQ_rv_w_reg[IMonth];
                                            FinalZoneByESrc.DHW[IMonth] += Q_h_prod_el[IMonth] * pRatioZone[IMonth];
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Virtual hook: returns the generator's own energy source; a null result makes both final
        /// energy methods skip the generator.
        /// </summary>
        protected internal virtual string GetEnergySourceForGenerator(DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent gen, DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
        {
            return gen.strEnergySource;
        }

        /// <summary>
        /// Books a heating unit's final energy into the zone per source for the single service
        /// flagged. Each generator's monthly final and produced energy is multiplied by the
        /// service's share of the unit's total outlet energy and by the zone fraction. Only the
        /// first true flag in the else-if chain is used.
        /// </summary>
        private void FinalEnergyZoneByEnergySourceHeating(P0Zone pZone, float[] pRatioZone, DIN18599DataModel.P58HeatingDHWSystems.P5HeatGenerationUnit pUnit,
            bool pHeatWater, bool pHeatWaterAC, bool pHeatWaterChiller, bool pHeatWaterRV, bool pHeatWaterforDHW, float[] pControlSum_Process, DIN18599Building pBuilding)
        {
            // Share of the flagged service in the unit's total outlet energy, recomputed each
            // month.
            float Ratio_in_Zone_Process = 0;
            float Q_h_outg_sum_Process = 0;
            float[] Q_h_b_el = new float[12];
            float[] Q_h_b_el_prod = new float[12];
            float[] Q_h_b_el_aux_therm = new float[12];
            float[] Q_h_b_el_aux_el = new float[12];
            P1EnergySummary FinalZoneByESrc;

            P1EnergySummary FinalZoneByESrc_prod;

            foreach (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorComponent g in pUnit.Generators)
            {
                string ESrcID = GetEnergySourceForGenerator(g, pBuilding);
                if (ESrcID != null)
                {
                    FinalZoneByESrc =
                        pZone.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.GetEnergySourceOrDefault(ESrcID, 
                        pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating));

                    FinalZoneByESrc_prod = pZone.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.GetEnergySourceOrDefault(
                        g.strEnergySourceProd , pBuilding.ResultsParameterBuilding.EnergySourceIDForProducedThermalHeatingEnergy));

                    for (short IMonth = 0; IMonth < 12; IMonth++)
                    {
                        Q_h_b_el_aux_therm[IMonth] = 0;
                        Q_h_b_el_prod[IMonth] = 0;
                        Q_h_b_el_aux_el[IMonth] = 0;

                        // Total outlet over all five services; e.g. heating 800 and DHW 200 give
                        // 1000, so heating gets 0.8.
                        Q_h_outg_sum_Process = pUnit.ResultsEnergy.Monthly[IMonth].fQ_h.outg
                            + pUnit.ResultsEnergy.Monthly[IMonth].fQ_h_ac.outg
                            + pUnit.ResultsEnergy.Monthly[IMonth].fQ_h_r.outg
                            + pUnit.ResultsEnergy.Monthly[IMonth].fQ_w.outg
                            + pUnit.ResultsEnergy.Monthly[IMonth].fQ_rv.outg;

                        //Allocation of Values
                        if (g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.electric_direct_heating)
                        {
                            // Electric direct heating books losses plus output as final energy.
                            Q_h_b_el[IMonth] = g.ResultsEnergy.fQ_x[IMonth] + g.fQ_outg_g[IMonth];

                        }
                        else if (g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.combined_heat_and_power)
                        {
                            //This energy is only produced Energy which will be multiplied later with Eta outg heat
                            Q_h_b_el[IMonth] = (g as DIN18599DataModel.P58HeatingDHWSystems.P9CombinedHeatPowerGeneration).fQ_h_f[IMonth];
                            
                        }
                        else if (g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.heat_pumps_for_heat_and_water)
                        {
                            // Heat pumps book electrical input as final energy and environmental
                            // heat as produced energy.
                            Q_h_b_el[IMonth] = (g as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent).fQ_h_f[IMonth];

                            Q_h_b_el_prod[IMonth] = (g as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent).fQ_h_in[IMonth];
                        }
                        else if (g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.sorption_heat_pump_gas )
                        {
                            Q_h_b_el[IMonth] = (g as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSorptionHeatPumpComponent).Qh_f[IMonth];

                            Q_h_b_el_prod[IMonth] = (g as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSorptionHeatPumpComponent).ResultsEnergy.fQ_x_prod[IMonth];
                        }
                        else if (g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.heat_pumps_residential_ventilation)
                        {
                            Q_h_b_el[IMonth] = (g as DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent).fQ_rv_h_f_WP[IMonth];
                            Q_h_b_el_prod[IMonth] = (g as DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent).fQ_rv_h_reg[IMonth];
                            // With electric reheating, the heat the ventilation heat pump leaves
                            // uncovered is added to its electrical final energy.
                            if ((g as DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent).bReheatingElectric == true)
                            {
                                Q_h_b_el[IMonth] += (g as DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPumpComponent).fQ_h_outg_remaining[IMonth];
                            }
                        }
                        else if (g.enumGenerationType == (short)DIN18599DataModel.DIN18599Enumerations.P58Enums.HgHeatGenerationType.solar_thermic)
                        {
                            

                            Q_h_b_el[IMonth] = 0;
                            Q_h_b_el_prod[IMonth] = (g as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorSolarComponent).fQ_h_sol[IMonth];
                        }
                        else
                        {
                            // Default generators book losses plus heating output, without produced
                            // energy.
                            Q_h_b_el[IMonth] = g.ResultsEnergy.fQ_x[IMonth] + g.fQ_outg_h_g[IMonth];
                        }

                        if (pHeatWater)
                        {
                            if (Q_h_outg_sum_Process > 0)
                            {
                                Ratio_in_Zone_Process = pUnit.ResultsEnergy.Monthly[IMonth].fQ_h.outg / Q_h_outg_sum_Process;
                            }
                            else
                            {
                                Ratio_in_Zone_Process = 0;
                            }

                            pControlSum_Process[IMonth] += Ratio_in_Zone_Process;
                            // Example: 2000 kWh final energy with a process ratio of 0.8 and a
                            // zone fraction of 0.25 gives 400 kWh in the zone.
                            FinalZoneByESrc.Heating.h[IMonth] += Q_h_b_el[IMonth] * Ratio_in_Zone_Process * pRatioZone[IMonth];
                            if (FinalZoneByESrc_prod != null)
                            {
                                FinalZoneByESrc_prod.Heating.h[IMonth] += Q_h_b_el_prod[IMonth] * Ratio_in_Zone_Process * pRatioZone[IMonth];
                            }

                        }
                        else if (pHeatWaterAC)
                        {
                            if (Q_h_outg_sum_Process > 0)
                            {
                                Ratio_in_Zone_Process = pUnit.ResultsEnergy.Monthly[IMonth].fQ_h_ac.outg / Q_h_outg_sum_Process;
                            }
                            else
                            {
                                Ratio_in_Zone_Process = 0;
                            }

                            pControlSum_Process[IMonth] += Ratio_in_Zone_Process;
                            FinalZoneByESrc.Heating.h_ac[IMonth] += Q_h_b_el[IMonth] * Ratio_in_Zone_Process * pRatioZone[IMonth];
                            if (FinalZoneByESrc_prod != null)
                            {
                                FinalZoneByESrc_prod.Heating.h_ac[IMonth] += Q_h_b_el_prod[IMonth] * Ratio_in_Zone_Process * pRatioZone[IMonth];
                            }
                        }
                        else if (pHeatWaterChiller)
                        {
                            if (Q_h_outg_sum_Process > 0)
                            {
                                Ratio_in_Zone_Process = pUnit.ResultsEnergy.Monthly[IMonth].fQ_h_r.outg / Q_h_outg_sum_Process;
                            }
                            else
                            {
                                Ratio_in_Zone_Process = 0;
                            }

                            pControlSum_Process[IMonth] += Ratio_in_Zone_Process;
                            // Heat for chillers is booked under Cooling.h_r rather than under
                            // Heating.
                            FinalZoneByESrc.Cooling.h_r[IMonth] += Q_h_b_el[IMonth] * Ratio_in_Zone_Process * pRatioZone[IMonth];
                            if (FinalZoneByESrc_prod != null)
                            {
                                FinalZoneByESrc_prod.Cooling.h_r[IMonth] += Q_h_b_el_prod[IMonth] * Ratio_in_Zone_Process * pRatioZone[IMonth];
                            }
                        }
                        else if (pHeatWaterRV)
                        {
                            if (Q_h_outg_sum_Process > 0)
                            {
                                Ratio_in_Zone_Process = pUnit.ResultsEnergy.Monthly[IMonth].fQ_rv.outg / Q_h_outg_sum_Process;
                            }
                            else
                            {
                                Ratio_in_Zone_Process = 0;
                            }

                            pControlSum_Process[IMonth] += Ratio_in_Zone_Process;
                            // The ventilation service is further scaled by the unit's f_rv_part,
                            // e.g. 400 kWh × 0.5 = 200 kWh.
                            FinalZoneByESrc.Heating.rv[IMonth] += Q_h_b_el[IMonth] * Ratio_in_Zone_Process * pRatioZone[IMonth] * pUnit.OperatingData.f_rv_part;
                            if (FinalZoneByESrc_prod != null)
                            {
                                FinalZoneByESrc_prod.Heating.rv[IMonth] += Q_h_b_el_prod[IMonth] * Ratio_in_Zone_Process * pRatioZone[IMonth] * pUnit.OperatingData.f_rv_part;
                            }
                        }
                        else if (pHeatWaterforDHW)
                        {
                            if (Q_h_outg_sum_Process > 0)
                            {
                                Ratio_in_Zone_Process = pUnit.ResultsEnergy.Monthly[IMonth].fQ_w.outg / Q_h_outg_sum_Process;
                            }
                            else
                            {
                                Ratio_in_Zone_Process = 0;
                            }

                            pControlSum_Process[IMonth] += Ratio_in_Zone_Process;
                            FinalZoneByESrc.DHW[IMonth] += Q_h_b_el[IMonth] * Ratio_in_Zone_Process * pRatioZone[IMonth];
                            if (FinalZoneByESrc_prod != null)
                            {
                                FinalZoneByESrc_prod.DHW[IMonth] += Q_h_b_el_prod[IMonth] * Ratio_in_Zone_Process * pRatioZone[IMonth];
                            }
                        }
                    }
                }
            }

        }

        

        /// <summary>
        /// With b 1000, ce 50, d 100, s 30, pRatio_b 0.25, pRatio_A 0.5 and pRatio_rv 1 the zone
        /// gains 250, 12.5, 50 and 7.5, and outg becomes 320. The parts add onto earlier relations,
        /// while outg holds this call's share alone.
        /// </summary>
        private void CalcAllocation1(DIN18599DataModel.P58HeatingDHWSystems.P58ResultsEnergy pResultsZone, DIN18599DataModel.P58HeatingDHWSystems.P58ResultsEnergy pResultsHVAC,float pRatio_b, float pRatio_A, float pRatio_rv = 1f)
        {
           
            pResultsZone.b += pResultsHVAC.b * pRatio_b * pRatio_rv;
            pResultsZone.ce += pResultsHVAC.ce * pRatio_b * pRatio_rv;
            pResultsZone.d += pResultsHVAC.d * pRatio_A * pRatio_rv;
            pResultsZone.s += pResultsHVAC.s * pRatio_b * pRatio_rv;

            
            pResultsZone.outg =  pResultsHVAC.b * pRatio_b * pRatio_rv + pResultsHVAC.ce * pRatio_b * pRatio_rv  + pResultsHVAC.d * pRatio_A * pRatio_rv  +pResultsHVAC.s * pRatio_b * pRatio_rv;
            
        }

        /// <summary>
        /// Station variant: only d and s are added, and outg becomes the zone's accumulated b + ce
        /// + d + s.
        /// </summary>
        private void CalcAllocation1_ForStation(DIN18599DataModel.P58HeatingDHWSystems.P58ResultsEnergy pResultsZone, DIN18599DataModel.P58HeatingDHWSystems.P58ResultsEnergy pResultsHVAC, float pRatio_b, float pRatio_A, float pRatio_rv = 1f)
        {

            pResultsZone.d += pResultsHVAC.d * pRatio_A * pRatio_rv;
            pResultsZone.s += pResultsHVAC.s * pRatio_b * pRatio_rv;


            pResultsZone.outg = pResultsZone.b + pResultsZone.ce + pResultsZone.d + pResultsZone.s;

        }

        /// <summary>
        /// Shares produced, generation, final and bonus energy by the outlet fraction. outg is
        /// recomputed from the zone's accumulated parts less accumulated produced energy, never
        /// below 0, e.g. 320 − 40 = 280.
        /// </summary>
        private void CalcAllocation2(DIN18599DataModel.P58HeatingDHWSystems.P58ResultsEnergy pResultsZone, DIN18599DataModel.P58HeatingDHWSystems.P58ResultsEnergy pResultsHVAC, float pRatio_outg, float pRatio_rv = 1)
        {
            pResultsZone.f_prod += pResultsHVAC.f_prod * pRatio_outg *pRatio_rv;

            pResultsZone.outg = (float)Math.Max(pResultsZone.b +pResultsZone.ce + pResultsZone.d +pResultsZone.s - (pResultsZone.f_prod  ), 0);


            pResultsZone.g += pResultsHVAC.g * pRatio_outg * pRatio_rv;


            pResultsZone.f_in += pResultsHVAC.f_in * pRatio_outg * pRatio_rv;
            pResultsZone.f_Bonus_CHP += pResultsHVAC.f_Bonus_CHP * pRatio_outg * pRatio_rv;
        }

        /// <summary>
        /// Copies each zone's allocated auxiliary energies from P5, P7 and P8 into the zone's
        /// electrical bucket per month, then totals that bucket.
        /// </summary>
        private void DistributeZoneToFinal(DIN18599Building pBuilding)
        {
            foreach (P0Zone TheZone in pBuilding.Zones.Values)
            {

                P1EnergySummary FinalZoneByESrc = TheZone.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.GetEnergySourceOrDefault(
                    pBuilding.BuildingParameters.strEnergySourceIDForElectricalEnergy, pBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy));

                for (short IMonth = 0; IMonth < 12; IMonth++)
                {
                    // Automation is cleared and every other series is assigned, not added, so this
                    // runs once after all allocations have finished.
                    FinalZoneByESrc.Aux.Automation[IMonth] = 0;
                    FinalZoneByESrc.Aux.Cooling.c[IMonth] = TheZone.P7ResultsCooling.Monthly[IMonth].fQ_c_aux.fValue;
                    FinalZoneByESrc.Aux.Cooling.c_ac[IMonth] = TheZone.P7ResultsCooling.Monthly[IMonth].fQ_c_ac_aux.fValue;
                    FinalZoneByESrc.Aux.Heating.h[IMonth] = TheZone.P5ResultsHeating.Monthly[IMonth].fQ_h_aux.fValue;
                    FinalZoneByESrc.Aux.Heating.h_ac[IMonth] = TheZone.P5ResultsHeating.Monthly[IMonth].fQ_h_ac_aux.fValue;
                    FinalZoneByESrc.Aux.Cooling.h_r[IMonth] = TheZone.P5ResultsHeating.Monthly[IMonth].fQ_h_r_aux.fValue;
                    FinalZoneByESrc.Aux.Cooling.c_rc[IMonth] = TheZone.P7ResultsCooling.Monthly[IMonth].fQ_c_rc_aux.fValue;
                    FinalZoneByESrc.Aux.Heating.rv[IMonth] = TheZone.P5ResultsHeating.Monthly[IMonth].fQ_rv_aux.fValue;
                    FinalZoneByESrc.Aux.Cooling.st[IMonth] = TheZone.P7ResultsAC.Monthly[IMonth].fQ_m_ac_aux.fValue;
                    FinalZoneByESrc.Aux.DHW[IMonth] = TheZone.P8ResultsDHW.Monthly[IMonth].fQ_w_aux.fValue;

                    
                }
                FinalZoneByESrc.AddUp();

            }
        }

        /// <summary>
        /// Shares auxiliary energy: ce and s by the user part, d by the area ratio, g by the outlet
        /// fraction, each times pRatio_rv.
        /// </summary>
        private void CalcAllocationAuxiliaryEnergiesP58(DIN18599DataModel.P58HeatingDHWSystems.P58ResultsAuxiliary pResultsZone, DIN18599DataModel.P58HeatingDHWSystems.P58ResultsAuxiliary pResultsHVAC, float pRatio_b, float pRatio_A, float pRatio_outg, float pRatio_rv =1f)
        {
            pResultsZone.ce_aux += pResultsHVAC.ce_aux * pRatio_b * pRatio_rv;
            pResultsZone.d_aux += pResultsHVAC.d_aux * pRatio_A * pRatio_rv;
            pResultsZone.s_aux += pResultsHVAC.s_aux * pRatio_b * pRatio_rv;
            pResultsZone.g_aux += pResultsHVAC.g_aux * pRatio_outg * pRatio_rv;
        }


        /// <summary>
        /// Splits AC units and cooling units over their zones; the two local arrays collect the
        /// ratios per service, ratio kind and month.
        /// </summary>
        protected void DistributeEnergiesFromHVACToZonesP7(DIN18599Building pBuilding)
        {
            float[, ,] fControlSum = new float[3, 4, 12];
            float[, ,] fControlSum_PartB = new float[2, 3, 12];

            foreach (DIN18599DataModel.P7Cooling.P7ACSystemUnit pUnit in pBuilding.UnitAC.Values)
            {
                foreach (P0ZoneRelation Relation in pUnit.OperatingData.ZoneRelationAir)
                {
                    // Each AC relation is allocated twice, heat first and cold second;
                    // humidification is only handled in the heat pass.
                    this.AllocateResults(pBuilding, Relation, pUnit, true, false, fControlSum);
                }
                foreach (P0ZoneRelation Relation in pUnit.OperatingData.ZoneRelationAir)
                {
                    this.AllocateResults(pBuilding, Relation, pUnit, false, true, fControlSum);
                }
            }
            foreach (DIN18599DataModel.P7Cooling.P7ColdGenerationUnit pUnit in pBuilding.UnitCooling.Values )
            {
                foreach (P0ZoneRelation Relation in pUnit.OperatingData.ZoneRelationColdWater)
                {
                    // Cooling units are allocated per service list, one flag true per call.
                    this.AllocateResults(pBuilding, Relation, pUnit, true, false, false, fControlSum_PartB);
                }
                foreach (P0ZoneRelation Relation in pUnit.OperatingData.ZoneRelationColdWaterForAC)
                {
                    this.AllocateResults(pBuilding, Relation, pUnit, false, true, false, fControlSum_PartB);
                }
                foreach (P0ZoneRelation Relation in pUnit.OperatingData.ZoneRelationCoolingRV)
                {
                    this.AllocateResults(pBuilding, Relation, pUnit, false, false, true, fControlSum_PartB);
                }
            }
        }

        /// <summary>
        /// Three-ratio split for a cooling unit, per flagged service: user part for b, ce and s,
        /// area ratio for d, outlet fraction for reg, final and generation auxiliary energy. Then
        /// the zone's cooling final energy is booked per source.
        /// </summary>
        protected internal void AllocateResults(DIN18599Building pBuilding, P0ZoneRelation pRelation, DIN18599DataModel.P7Cooling.P7ColdGenerationUnit pUnit,
           bool pColdWater, bool pColdWaterAC, bool bCoolingRV, float[, ,] pControlSum)
        {
            DIN18599DataModel.P7Cooling.P7ResultsEnergyCold TheResultsHVAC = pUnit.ResultsEnergy;
            P0Zone TheResultsZone = pBuilding.GetZone(pRelation.strZoneID);

            float[] fUserPartHeating = new float[12];
            float[] fZoneRatioHeating = new float[12];
            float[] fZoneFractionunHeating = new float[12];

            for (short IMonth = 0; IMonth < 12; IMonth++)
            {
                if (pColdWater)
                {
                    //user (annual based) and with Q_h>0 (burner is running)
                    if (TheResultsHVAC.Monthly[IMonth].fQ_c.b * pUnit.OperatingData.fA_NGF > 0)
                    {
                        fUserPartHeating[IMonth] = pRelation.fEnergyUse_c[IMonth] / TheResultsHVAC.Monthly[IMonth].fQ_c.b;
                        fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                            / pUnit.OperatingData.fA_NGF * pRelation.fContribution;
                        this.CalcAllocation1(TheResultsZone.P7ResultsCooling.Monthly[IMonth].fQ_c
                            , TheResultsHVAC.Monthly[IMonth].fQ_c
                            , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth]);

                        // Any positive unit outlet counts here, without the 0.0001 threshold used
                        // for heating.
                        if (TheResultsHVAC.Monthly[IMonth].fQ_c.outg > 0)
                        {
                            fZoneFractionunHeating[IMonth] = TheResultsZone.P7ResultsCooling.Monthly[IMonth].fQ_c.outg / TheResultsHVAC.Monthly[IMonth].fQ_c.outg;
                            this.CalcAllocation2(TheResultsZone.P7ResultsCooling.Monthly[IMonth].fQ_c
                                , TheResultsHVAC.Monthly[IMonth].fQ_c
                                , fZoneFractionunHeating[IMonth]);
                            this.CalcAllocation(TheResultsZone.P7ResultsCooling.Monthly[IMonth].fQ_c_aux
                                , TheResultsHVAC.Monthly[IMonth].fQ_c_aux
                                , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth], fZoneFractionunHeating[IMonth]);
                        }
                    }
                    else if (pUnit.OperatingData.fA_NGF > 0)
                    {
                        //user without Q_h but Area means pumps will need el. Energy
                        fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                            / pUnit.OperatingData.fA_NGF * pRelation.fContribution;

                        CalcAllocation(TheResultsZone.P7ResultsCooling.Monthly[IMonth].fQ_c_aux
                            , TheResultsHVAC.Monthly[IMonth].fQ_c_aux
                            , fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth]);
                    }
                    pControlSum[0, 0, IMonth] += fUserPartHeating[IMonth];
                    pControlSum[0, 1, IMonth] += fZoneRatioHeating[IMonth];
                    pControlSum[0, 2, IMonth] += fZoneFractionunHeating[IMonth];

                }
                if (pColdWaterAC)
                {
                    //user (annual based) and with Q_h>0 (burner is running)
                    if (TheResultsHVAC.Monthly[IMonth].fQ_c_ac.b * pUnit.OperatingData.fA_NGF_c_ac > 0)
                    {
                        fUserPartHeating[IMonth] = pRelation.fEnergyUse_c_ac[IMonth] / TheResultsHVAC.Monthly[IMonth].fQ_c_ac.b;
                        fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                           / pUnit.OperatingData.fA_NGF_c_ac * pRelation.fContribution;
                        CalcAllocation1(TheResultsZone.P7ResultsCooling.Monthly[IMonth].fQ_c_ac
                            , TheResultsHVAC.Monthly[IMonth].fQ_c_ac
                            , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth]);

                        if (TheResultsHVAC.Monthly[IMonth].fQ_c_ac.outg > 0)
                        {
                            fZoneFractionunHeating[IMonth] = TheResultsZone.P7ResultsCooling.Monthly[IMonth].fQ_c_ac.outg / TheResultsHVAC.Monthly[IMonth].fQ_c_ac.outg;
                            this.CalcAllocation2(TheResultsZone.P7ResultsCooling.Monthly[IMonth].fQ_c_ac
                                , TheResultsHVAC.Monthly[IMonth].fQ_c_ac
                                , fZoneFractionunHeating[IMonth]);
                            CalcAllocation(TheResultsZone.P7ResultsCooling.Monthly[IMonth].fQ_c_ac_aux
                                , TheResultsHVAC.Monthly[IMonth].fQ_c_ac_aux
                                , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth], fZoneFractionunHeating[IMonth]);
                        }
                    }
                    else if (pUnit.OperatingData.fA_NGF_c_ac > 0)
                    {
                        //user without Q_h but Area means pumps will need el. Energy
                        fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                            / pUnit.OperatingData.fA_NGF_c_ac * pRelation.fContribution;

                        CalcAllocation(TheResultsZone.P7ResultsCooling.Monthly[IMonth].fQ_c_ac_aux
                            , TheResultsHVAC.Monthly[IMonth].fQ_c_ac_aux
                            , fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth]);
                        
                    }
                    pControlSum[1, 0, IMonth] += fUserPartHeating[IMonth];
                    pControlSum[1, 1, IMonth] += fZoneRatioHeating[IMonth];
                    pControlSum[1, 2, IMonth] += fZoneFractionunHeating[IMonth];
                }

                if (bCoolingRV)
                {
                    //user (annual based) and with Q_h>0 (burner is running)
                    if (TheResultsHVAC.Monthly[IMonth].fQ_c_rc.b * pUnit.OperatingData.fA_NGF > 0)
                    {
                        // The user part divides by the operating data's monthly fQ_c_b and then
                        // multiplies by ff_c_limit and ff_c_part: 300 / 1000 × 0.8 × 0.5 = 0.12.
                        fUserPartHeating[IMonth] = pRelation.fEnergyUse_rc[IMonth] / pUnit.OperatingData.Monthly[IMonth].fQ_c_b
                            * pUnit.OperatingData.ff_c_limit * pUnit.OperatingData.ff_c_part;
                        fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                            / pUnit.OperatingData.fA_NGF * pRelation.fContribution;
                        CalcAllocation1(TheResultsZone.P7ResultsCooling.Monthly[IMonth].fQ_c_rc
                            , TheResultsHVAC.Monthly[IMonth].fQ_c_rc
                            , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth]);

                        if (TheResultsHVAC.Monthly[IMonth].fQ_c_rc.outg > 0)
                        {
                            fZoneFractionunHeating[IMonth] = TheResultsZone.P7ResultsCooling.Monthly[IMonth].fQ_c_rc.outg / TheResultsHVAC.Monthly[IMonth].fQ_c_rc.outg;
                            this.CalcAllocation2(TheResultsZone.P7ResultsCooling.Monthly[IMonth].fQ_c_rc
                                , TheResultsHVAC.Monthly[IMonth].fQ_c_rc
                                , fZoneFractionunHeating[IMonth]);
                            CalcAllocation(TheResultsZone.P7ResultsCooling.Monthly[IMonth].fQ_c_rc_aux
                                , TheResultsHVAC.Monthly[IMonth].fQ_c_rc_aux
                                , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth], fZoneFractionunHeating[IMonth]);
                        }
                    }
                    else if (pUnit.OperatingData.fA_NGF > 0)
                    {
                        //user without Q_h but Area means pumps will need el. Energy
                        fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                            / pUnit.OperatingData.fA_NGF * pRelation.fContribution;

                        CalcAllocation(TheResultsZone.P7ResultsCooling.Monthly[IMonth].fQ_c_rc_aux
                            , TheResultsHVAC.Monthly[IMonth].fQ_c_rc_aux
                            , fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth], fZoneRatioHeating[IMonth]);
                        
                    }
                    pControlSum[0, 0, IMonth] += fUserPartHeating[IMonth];
                    pControlSum[0, 1, IMonth] += fZoneRatioHeating[IMonth];
                    pControlSum[0, 2, IMonth] += fZoneFractionunHeating[IMonth];
                }
            }

            // Books cooling final energy with the outlet fractions of the one service flagged in
            // this call.
            FinalEnergyZoneByEnergySourceCooling(TheResultsZone, fZoneFractionunHeating, pUnit, pColdWater, pColdWaterAC, bCoolingRV);

            TheResultsZone.P7ResultsCooling.AddUp();
            TheResultsZone.P7ResultsCooling.AddUpMonth();
        }

        /// <summary>
        /// Splits an AC unit's air heating, air cooling and humidification results to one zone for
        /// the flagged pass, then books the steam humidifier's final energy in the heat pass.
        /// </summary>
        protected internal void AllocateResults(DIN18599Building pBuilding, P0ZoneRelation pRelation, DIN18599DataModel.P7Cooling.P7ACSystemUnit pUnit,
          bool pHeatAir, bool pColdAir, float[, ,] pControlSum)
        {
            DIN18599DataModel.P7Cooling.P7ResultsEnergyAC TheResultsHVAC = pUnit.ResultsEnergy;
            P0Zone TheResultsZone = pBuilding.GetZone(pRelation.strZoneID);

            float[] fUserPartHeating = new float[12];
            float[] fZoneRatioHeating = new float[12];
            float[] fZoneFractionunHeating = new float[12];
            float[] fControlSum_HU_outg = new float[12];
            for (short IMonth = 0; IMonth < 12; IMonth++)
            {

                // Air heating is shared only in the heat pass and only when the zone uses heat
                // that month; the V results carry b, ce and d and get no outlet share.
                if (TheResultsHVAC.Monthly[IMonth].fQ_vh.b * pUnit.OperatingData.fA_NGF_vh > 0 && pRelation.fEnergyUse_h[IMonth] > 0 & pHeatAir)
                {
                    fUserPartHeating[IMonth] = pRelation.fEnergyUse_h[IMonth] / TheResultsHVAC.Monthly[IMonth].fQ_vh.b;
                    fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                        / pUnit.OperatingData.fA_NGF_vh * pRelation.fContribution;
                    this.CalcAllocation1(TheResultsZone.P7ResultsAC.Monthly[IMonth].fQ_vh, TheResultsHVAC.Monthly[IMonth].fQ_vh
                        , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth]);


                    pControlSum[0, 0, IMonth] += fUserPartHeating[IMonth];
                    pControlSum[0, 1, IMonth] += fZoneRatioHeating[IMonth];
                }

                if (TheResultsHVAC.Monthly[IMonth].fQ_vc.b * pUnit.OperatingData.fA_NGF_vc > 0 && pRelation.fEnergyUse_c[IMonth] > 0 & pColdAir)
                {
                    fUserPartHeating[IMonth] = pRelation.fEnergyUse_c[IMonth] / TheResultsHVAC.Monthly[IMonth].fQ_vc.b;
                    fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                        / pUnit.OperatingData.fA_NGF_vc * pRelation.fContribution;
                    this.CalcAllocation1(TheResultsZone.P7ResultsAC.Monthly[IMonth].fQ_vc, TheResultsHVAC.Monthly[IMonth].fQ_vc
                        , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth]);


                    pControlSum[1, 0, IMonth] += fUserPartHeating[IMonth];
                    pControlSum[1, 1, IMonth] += fZoneRatioHeating[IMonth];
                }

                if (TheResultsZone.P3Results != null && TheResultsZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.bWithHumidification == true)
                {
                    if (TheResultsHVAC.Monthly[IMonth].fQ_m_ac.b * pUnit.OperatingData.fA_NGF_vm > 0 && pRelation.fEnergyUse_vm[IMonth] > 0 & pHeatAir)
                    {
                        fUserPartHeating[IMonth] = pRelation.fEnergyUse_vm[IMonth] / TheResultsHVAC.Monthly[IMonth].fQ_m_ac.b;
                        fZoneRatioHeating[IMonth] = TheResultsZone.ResultsParameterZone.fA_NGF
                            / pUnit.OperatingData.fA_NGF_vm * pRelation.fContribution;
                        this.CalcAllocation1(TheResultsZone.P7ResultsAC.Monthly[IMonth].fQ_m_ac, TheResultsHVAC.Monthly[IMonth].fQ_m_ac
                            , fUserPartHeating[IMonth], fZoneRatioHeating[IMonth]);

                        if (TheResultsHVAC.Monthly[IMonth].fQ_m_ac.outg > 0)
                        {
                            // The zone outg is replaced by its own humidification use plus
                            // allocated ce and d, e.g. 120 + 10 + 5 = 135, before the fraction
                            // against the unit outg is taken.
                            TheResultsZone.P7ResultsAC.Monthly[IMonth].fQ_m_ac.outg = pRelation.fEnergyUse_vm[IMonth] + TheResultsZone.P7ResultsAC.Monthly[IMonth].fQ_m_ac.ce + TheResultsZone.P7ResultsAC.Monthly[IMonth].fQ_m_ac.d;
                            fZoneFractionunHeating[IMonth] = TheResultsZone.P7ResultsAC.Monthly[IMonth].fQ_m_ac.outg / TheResultsHVAC.Monthly[IMonth].fQ_m_ac.outg;
                            this.CalcAllocation2(TheResultsZone.P7ResultsAC.Monthly[IMonth].fQ_m_ac
                                , TheResultsHVAC.Monthly[IMonth].fQ_m_ac
                                , fZoneFractionunHeating[IMonth]);
                            CalcAllocation(TheResultsZone.P7ResultsAC.Monthly[IMonth].fQ_m_ac_aux
                                , TheResultsHVAC.Monthly[IMonth].fQ_m_ac_aux
                                , fUserPartHeating[IMonth]);
                        }
                        else
                        {
                            fZoneFractionunHeating[IMonth] = 0;
                        }
                        pControlSum[2, 0, IMonth] += fUserPartHeating[IMonth];
                        pControlSum[2, 1, IMonth] += fZoneRatioHeating[IMonth];
                        pControlSum[2, 2, IMonth] += fZoneFractionunHeating[IMonth];
                    }
                }
                else
                {
                    if (TheResultsZone.P3Results != null && TheResultsZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.bWithHumidification == false & pHeatAir)
                    {
                        // Air flow share = larger of exhaust and supply flows over the unit's
                        // mechanical flow: max(1200, 1000) / 6000 = 0.2; it then serves as the
                        // ratio for all parts.
                        float fQ_V_dot_PT = (float)Math.Max(TheResultsZone.P3Results.fVdot_ac_ABL, TheResultsZone.P3Results.fVdot_ac_ZUL);

                        if (pUnit.OperatingData.Monthly[IMonth].fVdot_mech > 0)
                        {
                            fControlSum_HU_outg[IMonth] = fQ_V_dot_PT / pUnit.OperatingData.Monthly[IMonth].fVdot_mech;
                            this.CalcAllocation1(TheResultsZone.P7ResultsAC.Monthly[IMonth].fQ_m_ac, TheResultsHVAC.Monthly[IMonth].fQ_m_ac
                                , fControlSum_HU_outg[IMonth]);
                            this.CalcAllocation2(TheResultsZone.P7ResultsAC.Monthly[IMonth].fQ_m_ac
                                , TheResultsHVAC.Monthly[IMonth].fQ_m_ac
                                , fControlSum_HU_outg[IMonth]);
                            CalcAllocation(TheResultsZone.P7ResultsAC.Monthly[IMonth].fQ_m_ac_aux
                                , TheResultsHVAC.Monthly[IMonth].fQ_m_ac_aux
                                , fControlSum_HU_outg[IMonth]);
                        }
                        // This slot of the control sum collects the air flow shares per month.
                        pControlSum[2, 3, IMonth] += fControlSum_HU_outg[IMonth];


                    }
                }
            }

            // With two passes per relation, booking only in the heat pass adds the humidifier
            // energy once.
            if (pHeatAir)
            {
                FinalEnergyZoneByEnergySourceAC(TheResultsZone, fZoneFractionunHeating, pUnit, pHeatAir, pColdAir);
            }

            TheResultsZone.P7ResultsAC.AddUp();
            TheResultsZone.P7ResultsAC.AddUpMonth();

        }

        /// <summary>
        /// Books a cooling unit's final energy into the zone per generator and source for each
        /// flagged service, using the service's share of the unit's total outlet energy times the
        /// zone fraction.
        /// </summary>
        private void FinalEnergyZoneByEnergySourceCooling(P0Zone pZone, float[] pRatioZone, DIN18599DataModel.P7Cooling.P7ColdGenerationUnit pUnit ,
            bool pColdWater, bool pColdWaterAC, bool pCoolingRV)
        {
            float fRatio = 0;
            float Q_c_outg_sum = 0;

            P1EnergySummary FinalZoneByESrc;

            foreach (DIN18599DataModel.P7Cooling.P7ColdGeneratorComponent g in pUnit.Generators)
            {

                // The building's electrical source is given as fallback for the chiller's energy
                // source.
                DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource ES = pZone.Building.GetEnergySourceOrDefault(g.strEnergySource, pZone.Building.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy);
                FinalZoneByESrc = pZone.FinalEnergy.GetFinalEnergyByEnergySource(ES);

                for (short IMonth = 0; IMonth < 12; IMonth++)
                {
                    Q_c_outg_sum = pUnit.ResultsEnergy.Monthly[IMonth].fQ_c.outg
                        + pUnit.ResultsEnergy.Monthly[IMonth].fQ_c_ac.outg + pUnit.ResultsEnergy.Monthly[IMonth].fQ_c_rc.outg;

                    // Each service is checked on its own, not in an else-if chain, and only months
                    // with final energy for that service count.
                    if (pUnit.ResultsEnergy.Monthly[IMonth].fQ_c.f > 0 & pColdWater)
                    {
                        if (Q_c_outg_sum > 0)
                        {
                            fRatio = pUnit.ResultsEnergy.Monthly[IMonth].fQ_c.outg / Q_c_outg_sum;
                        }
                        // TypeT chillers book thermal final energy, all others electrical.
                        if (g.Generator.enumChiller == (short)DIN18599DataModel.DIN18599Enumerations.P7_1_Enums.HgHeatAbsorptionChillerType.TypeT)
                        {
                            FinalZoneByESrc.Cooling.c[IMonth] += g.fQ_C_f_therm[IMonth] * fRatio * pRatioZone[IMonth];
                        }
                        else //Electric
                        {
                            FinalZoneByESrc.Cooling.c[IMonth] += g.fQ_C_f_elektr[IMonth] * fRatio * pRatioZone[IMonth];
                        }
                    }
                    if (pUnit.ResultsEnergy.Monthly[IMonth].fQ_c_ac.f > 0 & pColdWaterAC)
                    {
                        if (Q_c_outg_sum > 0)
                        {
                            fRatio = pUnit.ResultsEnergy.Monthly[IMonth].fQ_c_ac.outg / Q_c_outg_sum;
                        }
                        if (g.Generator.enumChiller == (short)DIN18599DataModel.DIN18599Enumerations.P7_1_Enums.HgHeatAbsorptionChillerType.TypeT)
                        {
                            FinalZoneByESrc.Cooling.c_ac[IMonth] += g.fQ_C_f_therm[IMonth] * fRatio * pRatioZone[IMonth];
                        }
                        else
                        {
                            FinalZoneByESrc.Cooling.c_ac[IMonth] += g.fQ_C_f_elektr[IMonth] * fRatio * pRatioZone[IMonth];
                        }
                    }
                    if (pUnit.ResultsEnergy.Monthly[IMonth].fQ_c_rc.f > 0 & pCoolingRV) //Refrigeration Machine
                    {
                        if (Q_c_outg_sum > 0)
                        {
                            fRatio = pUnit.ResultsEnergy.Monthly[IMonth].fQ_c_rc.outg / Q_c_outg_sum;
                        }
                        if (g.Generator.enumChiller == (short)DIN18599DataModel.DIN18599Enumerations.P7_1_Enums.HgHeatAbsorptionChillerType.TypeT)
                        {
                            FinalZoneByESrc.Cooling.c_rc[IMonth] += g.fQ_C_f_therm[IMonth] * fRatio * pRatioZone[IMonth];
                        }
                        else
                        {
                            FinalZoneByESrc.Cooling.c_rc[IMonth] += g.fQ_C_f_elektr[IMonth] * fRatio * pRatioZone[IMonth];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Books only the steam humidifier: its monthly final energy times the zone fraction goes
        /// into Cooling.st when the zone has steam demand.
        /// </summary>
        private void FinalEnergyZoneByEnergySourceAC(P0Zone pZone, float[] pRatioZone, DIN18599DataModel.P7Cooling.P7ACSystemUnit pUnit,
            bool pHeatAir, bool pColdAir)
        {
            if (pUnit.SteamMoistener != null)
            {
                P1EnergySummary FinalZoneByESrc = pZone.FinalEnergy.GetFinalEnergyByEnergySource(pZone.Building.GetEnergySourceOrDefault(
                    pUnit.SteamMoistener.strEnergySource, pZone.Building.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy));

                for (short IMonth = 0; IMonth < 12; IMonth++)
                {
                    if (pUnit.ResultsEnergy.Monthly[IMonth].fQ_m_ac.f > 0 && pZone.P3Results!=null && pZone.P3Results.fQ_V_St_b[IMonth]>0 & pHeatAir)
                    {
                        FinalZoneByESrc.Cooling.st[IMonth] += pUnit.ResultsEnergy.Monthly[IMonth].fQ_m_ac.f * pRatioZone[IMonth];
                    }
                }
            }
        }

        /// <summary>
        /// Cooling variant of the first split: b, ce and s by the user part, d by the area ratio;
        /// outg holds this call's share.
        /// </summary>
        private void CalcAllocation1(DIN18599DataModel.P7Cooling.P7ResultsEnergyC pResultsZone, DIN18599DataModel.P7Cooling.P7ResultsEnergyC pResultsHVAC, float pRatio_b, float pRatio_A)
        {
            pResultsZone.b += pResultsHVAC.b * pRatio_b;
            pResultsZone.ce += pResultsHVAC.ce * pRatio_b;
            pResultsZone.d += pResultsHVAC.d * pRatio_A;

            pResultsZone.s += pResultsHVAC.s * pRatio_b;

            pResultsZone.outg = pResultsHVAC.b * pRatio_b + pResultsHVAC.ce * pRatio_b + pResultsHVAC.d * pRatio_A + pResultsHVAC.s * pRatio_b;
        }

        /// <summary>
        /// Second Allocation depending on Water outg or outg Energy Source
        /// </summary>
        /// <param name="pResultsZone"></param>
        /// <param name="pResultsHVAC"></param>
        /// <param name="pRatio_outg"></param>
        private void CalcAllocation2(DIN18599DataModel.P7Cooling.P7ResultsEnergyC pResultsZone, DIN18599DataModel.P7Cooling.P7ResultsEnergyC pResultsHVAC, float pRatio_outg)
        {
        // reg accumulates, and outg is recomputed as accumulated b + ce + d + s minus reg, which
        // unlike the heating version is not clipped at 0.
        pResultsZone.reg += pResultsHVAC.reg * pRatio_outg;

            pResultsZone.outg = pResultsZone.b + pResultsZone.ce + pResultsZone.d + pResultsZone.s
                - (pResultsZone.reg);
            pResultsZone.f += pResultsHVAC.f * pRatio_outg;

            
        }

        /// <summary>
        /// Cooling auxiliary split: ce and s by user part, d by area ratio, g by outlet fraction.
        /// </summary>
        private void CalcAllocation(DIN18599DataModel.P7Cooling.P7ResultsAuxiliaryC pResultsZone, DIN18599DataModel.P7Cooling.P7ResultsAuxiliaryC pResultsHVAC, float pRatio_b, float pRatio_A, float pRatio_outg)
        {
            pResultsZone.ce_aux += pResultsHVAC.ce_aux * pRatio_b;
            pResultsZone.d_aux += pResultsHVAC.d_aux * pRatio_A;
            pResultsZone.s_aux += pResultsHVAC.s_aux * pRatio_b;
            pResultsZone.g_aux += pResultsHVAC.g_aux * pRatio_outg;
            
        }


        /// <summary>
        /// Humidification split: b, ce and d all use one ratio, and outg holds this call's share.
        /// </summary>
        private void CalcAllocation1(DIN18599DataModel.P7Cooling.P7ResultsEnergyM pResultsZone, DIN18599DataModel.P7Cooling.P7ResultsEnergyM pResultsHVAC, float pRatio)
        {
            pResultsZone.b += pResultsHVAC.b * pRatio;
            pResultsZone.ce += pResultsHVAC.ce * pRatio;
            pResultsZone.d += pResultsHVAC.d * pRatio;
            pResultsZone.outg = pResultsHVAC.b * pRatio + pResultsHVAC.ce * pRatio + pResultsHVAC.d * pRatio;
        }

       

        private void CalcAllocation2(DIN18599DataModel.P7Cooling.P7ResultsEnergyM pResultsZone, DIN18599DataModel.P7Cooling.P7ResultsEnergyM pResultsHVAC,float pRatio)
        {
            // outg is the zone's accumulated b + ce + d, with no deduction.
            pResultsZone.outg = pResultsZone.b + pResultsZone.ce + pResultsZone.d;
            pResultsZone.f += pResultsHVAC.f * pRatio;
        }

        /// <summary>
        /// Only the humidification auxiliary energy is shared, by one ratio.
        /// </summary>
        private void CalcAllocation(DIN18599DataModel.P7Cooling.P7ResultsAuxiliaryM pResultsZone, DIN18599DataModel.P7Cooling.P7ResultsAuxiliaryM pResultsHVAC, float pRatio_V_dot_mech)
        {
            pResultsZone.mh_f_aux += pResultsHVAC.mh_f_aux * pRatio_V_dot_mech;
        }

        /// <summary>
        /// Air heating or cooling split: b and ce by user part, d by area ratio, no outlet value.
        /// </summary>
        private void CalcAllocation1(DIN18599DataModel.P7Cooling.P7ResultsEnergyV pResultsZone, DIN18599DataModel.P7Cooling.P7ResultsEnergyV pResultsHVAC, float pRatio_b, float pRatio_A)
        {
            pResultsZone.b += pResultsHVAC.b * pRatio_b;
            pResultsZone.ce += pResultsHVAC.ce * pRatio_b;
            pResultsZone.d += pResultsHVAC.d * pRatio_A;
        }

        #endregion

        /// <summary>
        /// Adds the zone's ventilation auxiliary energy for month pMonth into the electrical
        /// bucket; zones without P3 results add nothing.
        /// </summary>
        protected internal virtual void AssignResultsP3ToFinalEnergy(DIN18599DataModel.P1Navigator.P1EnergySummary pFinalZoneByESrc, DIN18599DataModel.P3AirConditioning.P3ResultsZone P3Results, int pMonth)
		{
            if( P3Results != null)
            {
				pFinalZoneByESrc.Aux.Ventilation[pMonth] += P3Results.fQ_V_E_m[pMonth];
			}
		}

		/// <summary>
		/// Adds month pMonth of lighting net demand and lighting final energy.
		/// </summary>
		protected internal virtual void AssignResultsP4ToNetAndFinalEnergy(DIN18599DataModel.P1Navigator.P1NetEnergy pNetEnergy, DIN18599DataModel.P1Navigator.P1EnergySummary pFinalZoneByESrc, 
            DIN18599DataModel.P4Lighting.P4Results theP4Results, int pMonth)
		{
			pNetEnergy.Q_l_b[pMonth] += theP4Results.Q_l_b.fValues[pMonth];
			pFinalZoneByESrc.Lighting[pMonth] += theP4Results.Q_l_f.fValues[pMonth];
		}


		/// <summary>
		/// Totals a zone's per-source bucket and adds it into the zone total, the building Q_f, the
		/// zone's non-renewable total when applicable, and the building's per-source entry.
		/// </summary>
		protected internal virtual void AddUpFinalEnergyAndAddToFinalEnergyByEnergySource(DIN18599Building pBuilding, P0Zone pZone
            , P1EnergySummary FinalZoneByESrc)
		{
			FinalZoneByESrc.AddUp();

 			pZone.FinalEnergy.TotalFinalEnergy += FinalZoneByESrc;
			pBuilding.FinalEnergy.TotalFinalEnergy.Q_f.AddUpFinalEnergyResultsFromZone(FinalZoneByESrc);

			if(FinalZoneByESrc.enTypeOfEnergySource == DIN18599DataModel.DIN18599Enumerations.P1Enums.TypeOfEnergySource.non_renewable)
			{
				pZone.FinalEnergy.NonRenewableFinalEnergy += FinalZoneByESrc;
			}

			DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource aESrc = pBuilding.GetEnergySource(FinalZoneByESrc.strEnergySourceID);

			// The building per-source entry for the same source receives the bucket too;
			// CalculateFinalEnergyInAndPrimaryEnergy later walks these entries.
			P1FinalEnergyValues FinalByESource = pBuilding.FinalEnergy.GetFinalEnergyByEnergySource(aESrc);
			FinalByESource.Q_f.AddUpFinalEnergyResultsFromZone(FinalZoneByESrc);
		}

        /// <summary>
        /// Caps the exported electricity Q_x of the building's electrical source, month by month,
        /// at the electrical demand, and writes the result into the building total as well.
        /// </summary>
        protected internal virtual void AddUpRenewableEnergies(DIN18599Building pBuilding)
        {    
            float fValue_W = 0;

            DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource IdESrcO = pBuilding.GetEnergySourceOrDefault(
                pBuilding.BuildingParameters.strEnergySourceIDForElectricalEnergy, pBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy);

            P1FinalEnergyValues E_sw_final_renewable_BuildingOnSite = pBuilding.FinalEnergy.GetFinalEnergyByEnergySource(
                IdESrcO.strObjectID, IdESrcO.enTypeOfEnergySource, IdESrcO.enCategory);

            E_sw_final_renewable_BuildingOnSite.AddUp();

            float fESr_fp = IdESrcO.ff_p;
            float fESr_fHSHI = IdESrcO.ff_HS_HI;

            if (fESr_fHSHI < 1.0f)
			{
			    fESr_fHSHI = 1.0f;
            }

            for (short IMonth = 0; IMonth < 12; IMonth++)
			{
                // Electrical demand of the month over heating, DHW, lighting, ventilation and
                // cooling.
                fValue_W = E_sw_final_renewable_BuildingOnSite.Q_f.Heating.fValues[IMonth]
				+ E_sw_final_renewable_BuildingOnSite.Q_f.DHW.fValues[IMonth]
				+ E_sw_final_renewable_BuildingOnSite.Q_f.Lighting.fValues[IMonth]
				+ E_sw_final_renewable_BuildingOnSite.Q_f.W.Ventilation.fValues[IMonth]
				+ E_sw_final_renewable_BuildingOnSite.Q_f.Cooling.fValues[IMonth];

                // Demand 300 with Q_x −500 sums to −200 < 0, so Q_x becomes −300; with Q_x −100
                // the sum is 200 and Q_x stays −100.
                if (fValue_W + E_sw_final_renewable_BuildingOnSite.Q_f.Q_x[IMonth] < 0)
                {
                    fValue_W = -fValue_W;
                }
                else 
                {
                    fValue_W = E_sw_final_renewable_BuildingOnSite.Q_f.Q_x[IMonth];
				}

				E_sw_final_renewable_BuildingOnSite.Q_f.Q_x[IMonth] = fValue_W;
                pBuilding.FinalEnergy.TotalFinalEnergy.Q_f.Q_x[IMonth] = fValue_W;

			}

			E_sw_final_renewable_BuildingOnSite.AddUp();

        }

        protected internal virtual void AddUpAdditionalElectricalPowerDemand(DIN18599Building pBuilding, P0Zone pZone)
        {
        }

        /// <summary>
        /// Returns the source's primary energy factor, blended with the factor of its biogenic
        /// component when it is non-renewable, has a biogenic share above 0.01 and names another
        /// source.
        /// </summary>
        protected internal virtual float GetPrimaryEnergyFactor(DIN18599Building pBuilding, DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource pESrc)
        {
            float fPrimaryEnergyFactor = pESrc.ff_p;

            // handling of renewable part, only for biomass
            if (pESrc.enTypeOfEnergySource == DIN18599DataModel.DIN18599Enumerations.P1Enums.TypeOfEnergySource.non_renewable  
                && pESrc.fa_bio > 0.01f
                && pESrc.strIDofEnergySourceforBiogenicComponent != null && pESrc.strIDofEnergySourceforBiogenicComponent != ""
                && pESrc.strObjectID != pESrc.strIDofEnergySourceforBiogenicComponent)
            {
                // Example: ff_p 1.1, fa_bio 0.3 and a biogenic factor of 0.5 give 1.1 × 0.7 + 0.5
                // × 0.3 = 0.92; shares above 1 are cut to 1, and an unknown biogenic ID keeps
                // ff_p.
                DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource theBiogenicESrc = pBuilding.GetEnergySource(pESrc.strIDofEnergySourceforBiogenicComponent);
                float FBio = pESrc.fa_bio;
                if (FBio > 1f) { FBio = 1f; }
                if (theBiogenicESrc != null)
                {
                    fPrimaryEnergyFactor = pESrc.ff_p * (1.0f - FBio)
                        + GetPrimaryEnergyFactor(pBuilding, theBiogenicESrc) * FBio;
                }

            }

            return fPrimaryEnergyFactor;
        }

        /// <summary>
        /// Same blending as for the primary energy factor, on fCO2: 250 × 0.7 + 40 × 0.3 = 187.
        /// </summary>
        protected internal virtual float GetCO2EmissionFactor(DIN18599Building pBuilding, DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource pESrc)
        {
            float fCO2EmissionFactor = pESrc.fCO2;
            // handling of renewable part, only for biomass

            if (pESrc.enTypeOfEnergySource == DIN18599DataModel.DIN18599Enumerations.P1Enums.TypeOfEnergySource.non_renewable
                && pESrc.fa_bio > 0.01f
                && pESrc.strIDofEnergySourceforBiogenicComponent != null && pESrc.strIDofEnergySourceforBiogenicComponent != ""
                && pESrc.strObjectID != pESrc.strIDofEnergySourceforBiogenicComponent)
            {
                DIN18599DataModel.DIN18599MethodParameters.P1Navigator.P1EnergySource theBiogenicESrc = pBuilding.GetEnergySource(pESrc.strIDofEnergySourceforBiogenicComponent);
                float FBio = pESrc.fa_bio;
                if (FBio > 1f) { FBio = 1f; }
                if (theBiogenicESrc != null)
                {
                    fCO2EmissionFactor = pESrc.fCO2 * (1.0f - FBio)
                        + GetCO2EmissionFactor(pBuilding, theBiogenicESrc) * FBio;
                }

            }

            return fCO2EmissionFactor;
        }

        /// <summary>
        /// Delegates to the consistency helper; failures do not stop the calculation.
        /// </summary>
        protected internal void DetermineInternalLoadsAndExternalAirFlow(DIN18599Building pBuild, P0Zone pZone)
        {
            try
            {
                CheckConsistency.DetermineInternalLoadsAndExternalAirFlow(pBuild, pZone);
			}
			catch(System.Exception theException) 
			{
				// DIN18599InternalException is swallowed silently; any other exception is reported
				// as error 42 with source, message and stack trace when an event sink exists.
				if(!(theException is DIN18599InternalException) && theAdditionalInterfaces.theEvents != null)
				{
                    theAdditionalInterfaces.theEvents.TriggerError((short)42, "general_error_0001",
                        theException.Source + ": " + theException.Message + "\r\n" + theException.StackTrace, false);
				}
			}
		}

        /// <summary>
        /// Same delegation and error handling for the zone's DHW net energy.
        /// </summary>
        protected internal void DetermineNetEnergyForDHW(DIN18599Building pBuild, P0Zone pZone)
        {
			try
			{
                CheckConsistency.DetermineNetEnergyForDHW(pBuild, pZone);
			}
			catch(System.Exception theException) 
			{
				if(!(theException is DIN18599InternalException) && theAdditionalInterfaces.theEvents != null)
				{
                    theAdditionalInterfaces.theEvents.TriggerError((short)42, "general_error_0001",
                        theException.Source + ": " + theException.Message + "\r\n" + theException.StackTrace, false);
				}
			}
        }

        protected internal virtual void DetermineAutomationClass(DIN18599Building pBuilding)
        {
        }

        protected internal virtual void CalculateExpenditureFactor(DIN18599Building pBuilding)
        {
        }

		/// <summary>
		/// Delegates the DHW net energy of the reference building.
		/// </summary>
		protected internal void DetermineNetEnergyForDHWForRefBuilding(DIN18599Building pBuilding)
		{
			this.CheckConsistency.DetermineNetEnergyForDHWForRefBuilding(pBuilding);
        }

        /// <summary>
        /// Converts final energy to the lower calorific basis only when the building asks for it.
        /// </summary>
        protected internal void CheckIfFinalEnergyShallBeBasedOnLowerCalorificValueAndConvertThem(DIN18599Building pBuilding)
        {
            if (pBuilding.BuildingParameters.bShowFinalEnergyBasedOnLowerCalorficValue == false)
            {
                return;
            }

            this.ConvertFinalEnergyToRelatedToLowerCalorificValue(pBuilding);
        }

        /// <summary>
        /// Each zone converts itself, then the building; the flag test repeats the caller's so
        /// direct callers are covered too.
        /// </summary>
        public void ConvertFinalEnergyToRelatedToLowerCalorificValue(DIN18599Building pBuilding)
        {
            if (pBuilding.BuildingParameters.bShowFinalEnergyBasedOnLowerCalorficValue == false)
            {
                return;
            }

            foreach (P0Zone TheZone in pBuilding.Zones.Values)
            {
                TheZone.FinalEnergy.ConvertFinalEnergyToRelatedToLowerCalorificValue();
            }
            pBuilding.FinalEnergy.ConvertFinalEnergyToRelatedToLowerCalorificValue();
        }

        /// <summary>
        /// Converts the zones back and clears the flag. The building-level final energy is
        /// converted back as well while the flag is set, as only then was it converted.
        /// </summary>
        public void ConvertFinalEnergyToRelatedToUpperCalorificValue(DIN18599Building pBuilding)
        {
            foreach (P0Zone TheZone in pBuilding.Zones.Values)
            {
                TheZone.FinalEnergy.ConvertFinalEnergyToRelatedToUpperCalorificValue();
            }
            if (pBuilding.BuildingParameters.bShowFinalEnergyBasedOnLowerCalorficValue)
            {
                pBuilding.FinalEnergy.ConvertFinalEnergyToRelatedToUpperCalorificValue();
            }
            pBuilding.BuildingParameters.bShowFinalEnergyBasedOnLowerCalorficValue = false;
        }

        #region Needed for EnEV 09
        /// <summary>
        /// Fills the mean U values first, then the relative transmission coefficients.
        /// </summary>
        public virtual void CalculateHtrelatedAndMeanUValue(DIN18599Building pBuilding)
        {
            this.GetMeanU(pBuilding);
            this.GetHt(pBuilding);
        }

        /// <summary>
        /// Relative transmission coefficient per zone and building: summed H_T over summed envelope
        /// area. A second sum weights parts by the element's Fx, giving fH_T_rel_IncludingFX.
        /// </summary>
        protected internal virtual void GetHt(DIN18599Building pBuilding)
        {
            float Ae_Sum = 0;
            float Ae = 0;

            float Sum_H_Tr_Teil = 0;
            float Sum_H_Tr_Teil_MitFx = 0;

            float Sum_H_Tr_fS_Teil = 0;
            float Sum_H_Tr_fS_Teil_MitFx = 0;

            float fx = 1;

            DIN18599DataModel.P2HeatingCooling.P2ResultsParameterConstructionElement val1HeatTransferCoefficient = null;
            DIN18599DataModel.P2HeatingCooling.P2ResultsTransmissionAndSolar val2HeatTransferCoefficient_Results = null;

            DIN18599DataModel.P2HeatingCooling.P2ResultsParameterFenestrationSystem val1HeatTransferCoefficient_Fen = null;
            DIN18599DataModel.P2HeatingCooling.P2ResultsTransmissionAndSolar val2HeatTransferCoefficient_Results_Fen = null;

            
            foreach (P0Zone theZone in pBuilding.Zones.Values)
            {
                if (theZone.ResultsParameterZone.IsNeitherHeatedNorCooled == false)
                {
                    // Each zone starts with its thermal bridge term in both sums.
                    Sum_H_Tr_Teil = theZone.P2Results.H_T_h.fH_T_WB;
                    Sum_H_Tr_Teil_MitFx = theZone.P2Results.H_T_h.fH_T_WB;

                    Ae = 0;
                    foreach (P0ConstructionElement val1CE in theZone.ConstructionElements.Values)
                    {
                        val1HeatTransferCoefficient = val1CE.ResultsParameter;
                        fx = val1HeatTransferCoefficient.fFx;
                        val2HeatTransferCoefficient_Results = val1CE.GetResultsForCe(theZone.strObjectID);
                        // Elements whose heating adjacency is bathroom add nothing, neither
                        // coefficients, area nor windows.
                        if (val2HeatTransferCoefficient_Results.enAdjacentToCaseHeating != DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.bathroom)
                        {
                            Sum_H_Tr_Teil += val2HeatTransferCoefficient_Results.Heating.fH_T_D;
                            Sum_H_Tr_Teil_MitFx += val2HeatTransferCoefficient_Results.Heating.fH_T_D;

                            Sum_H_Tr_Teil += val2HeatTransferCoefficient_Results.Heating.fH_T_iu;
                            // Parts via unheated spaces are weighted by Fx only in the second sum.
                            Sum_H_Tr_Teil_MitFx += fx * val2HeatTransferCoefficient_Results.Heating.fH_T_iu;

                            // Ground parts are unweighted when bUseValueOfDIN13370 is set;
                            // otherwise both sums weight them by Fx.
                            if (val2HeatTransferCoefficient_Results.bUseValueOfDIN13370)
                            {
                                Sum_H_Tr_Teil += val2HeatTransferCoefficient_Results.Heating.fH_T_s;
                                Sum_H_Tr_Teil_MitFx += val2HeatTransferCoefficient_Results.Heating.fH_T_s;
                            }
                            else
                            {
                                Sum_H_Tr_Teil += fx * val2HeatTransferCoefficient_Results.Heating.fH_T_s;
                                Sum_H_Tr_Teil_MitFx += fx * val2HeatTransferCoefficient_Results.Heating.fH_T_s;
                            }

                            // Envelope area includes the element and its windows.
                            Ae += val1CE.fA;

                            foreach (P0FenestrationSystem val1CE_Fen in val1CE.FenestrationSystems)
                            {
                                val1HeatTransferCoefficient_Fen = val1CE_Fen.ResultsParameter;
                                val2HeatTransferCoefficient_Results_Fen = val1CE_Fen.GetResultsForFs(theZone.strObjectID);

                                Sum_H_Tr_Teil += val2HeatTransferCoefficient_Results_Fen.Heating.fH_T_D;
                                Sum_H_Tr_Teil_MitFx += val2HeatTransferCoefficient_Results_Fen.Heating.fH_T_D;

                                Sum_H_Tr_Teil += val2HeatTransferCoefficient_Results_Fen.Heating.fH_T_iu;
                                Sum_H_Tr_Teil_MitFx += fx * val2HeatTransferCoefficient_Results_Fen.Heating.fH_T_iu;

                                Ae += val1CE_Fen.fA;
                            }
                        }
                    }
                    // Example: 150 W/K over 300 m² gives 0.5; zones with no area keep their
                    // previous values.
                    if (Ae > 0.0001f)
                    {
                        theZone.ResultsParameterZone.fH_T_rel_18599 = Sum_H_Tr_Teil / Ae;
                        theZone.ResultsParameterZone.fH_T_rel_IncludingFX = Sum_H_Tr_Teil_MitFx / Ae;
                    }

                    Ae_Sum += Ae;
                    Sum_H_Tr_fS_Teil += Sum_H_Tr_Teil;
                    Sum_H_Tr_fS_Teil_MitFx += Sum_H_Tr_Teil_MitFx;
                }
            }

            // Building values use the sums over all heated or cooled zones.
            if (Ae_Sum > 0.0001f)
            {
                pBuilding.ResultsParameterBuilding.fH_T_rel_18599 = Sum_H_Tr_fS_Teil / Ae_Sum;
                pBuilding.ResultsParameterBuilding.fH_T_rel_IncludingFX = Sum_H_Tr_fS_Teil_MitFx / Ae_Sum;
            }
        }

        /// <summary>
        /// Mean U values per zone and for low- and normal-temperature summaries, split into opaque
        /// elements, transparent windows, curtain walls and rooflights. Each is the area-weighted
        /// mean of U times an adjacency correction.
        /// </summary>
        protected internal virtual void GetMeanU(DIN18599Building pBuilding)
        {
            DIN18599DataModel.EnEV.ResultsEnEV09MeanUandA Results_SummaryLow = pBuilding.ResultsParameterBuilding.MeanUValueLowTemperature;
            DIN18599DataModel.EnEV.ResultsEnEV09MeanUandA Results_SummaryHighTemperature = pBuilding.ResultsParameterBuilding.MeanUValueNormalTemperature;

            DIN18599DataModel.EnEV.ResultsEnEV09MeanUandA ResultssumModelLowTemperature = null;

            DIN18599DataModel.EnEV.ResultsEnEV09MeanUandA Results_zone = null;

            foreach (P0Zone theZone in pBuilding.Zones.Values)
            {
                // Only zones that are heated or cooled with a heating setpoint of at least 12 °C
                // count; below 19 °C they go to the low-temperature summary, e.g. 17 °C low, 20 °C
                // normal.
                if (theZone.ResultsParameterZone.IsNeitherHeatedNorCooled == false && theZone.ResultsParameterZone.ftheta_i_h_setpoint >= 12f)
                {
                    if (theZone.ResultsParameterZone.ftheta_i_h_setpoint < 19f)
                    {
                        ResultssumModelLowTemperature = Results_SummaryLow;
                    }
                    else
                    {
                        ResultssumModelLowTemperature = Results_SummaryHighTemperature;
                    }
                    Results_zone = theZone.ResultsParameterZone.MeanUValue;
                    ResultssumModelLowTemperature.alConsideredZones.Add(theZone.strObjectID);

                    Results_zone.ftheta_i_h_setpoint = theZone.ResultsParameterZone.ftheta_i_h_setpoint;

                    float fAcorr = 1.0f;
                    bool bSelect = false;
                    float fA = 0;
                    float fUkorr = 0;
                    float fUmax = 0;
                    float fSumA = 0;
                    float fSumUmultA = 0;

                    DIN18599DataModel.P2HeatingCooling.P2ResultsParameterConstructionElement TheEnEVResCE = null;
                    DIN18599DataModel.P2HeatingCooling.P2ResultsTransmissionAndSolar TheResultsHVAC = null;
                    foreach (P0ConstructionElement val1CE in theZone.ConstructionElements.Values)
                    {
                        TheEnEVResCE = val1CE.ResultsParameter;
                        TheResultsHVAC = val1CE.GetResultsForCe(theZone.strObjectID);

                        if (TheResultsHVAC.enAdjacentToCaseHeating != DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.bathroom)
                        {
                            bSelect = false;
                            // U values below 0.0001 count as 0.
                            fUkorr = TheEnEVResCE.fU;
                            if (fUkorr < 0.0001f)
                            {
                                fUkorr = 0;
                            }
                            switch (TheResultsHVAC.enAdjacentToCaseHeating)
                            {
                                // Undefined adjacency skips the element, its windows included.
                                case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.undefined:
                                    continue;
                                case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.outdoor_air:
                                    fAcorr = 1.0f;
                                    break;
                                // Toward unheated rooms, external walls, roofs and glass facades
                                // count fully, other elements half.
                                case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.unheated_room:
                                    if (val1CE.Fx.enumConstructionElementType == (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.TypeOfConstructionElement.external_wall
                             || val1CE.Fx.enumConstructionElementType == (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.TypeOfConstructionElement.roof
                             || val1CE.Fx.enumConstructionElementType == (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.TypeOfConstructionElement.external_wall_curtain_wall_or_glass_facade)
                                    {
                                        fAcorr = 1.0f;
                                    }
                                    else
                                    {
                                        fAcorr = 0.5f;
                                    }
                                    break;
                                // Ground elements count half, can drop
                                // fSubtractionAreaForEnEV09_CEsToGround_MoreThan5m from their
                                // area, and use fUValueForUMean_CEsToGround when flagged and set.
                                case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.grond:
                                    bSelect = (val1CE.fSubtractionAreaForEnEV09_CEsToGround_MoreThan5m > 0.0001f);
                                    if (TheResultsHVAC.bUseValueOfDIN13370 && val1CE.fUValueForUMean_CEsToGround > 0.0001f)
                                    {
                                        fUkorr = val1CE.fUValueForUMean_CEsToGround;
                                    }
                                    fAcorr = 0.5f;
                                    break;
                                case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.heated_room:
                                    break;
                            }

                            fA = val1CE.fA;
                            if (bSelect == true)
                            {
                                fA -= val1CE.fSubtractionAreaForEnEV09_CEsToGround_MoreThan5m;
                            }

                            if (fA < 0.0001f)
                            {
                                fA = 0;
                            }
                            // fSumA actually holds A × U × correction, e.g. 50 m² × 0.4 × 0.5 =
                            // 10.
                            fSumA = fA * fUkorr * fAcorr;


                            fUmax = TheEnEVResCE.fU_Max;

                            if (fUkorr < 0.0001f)
                            {
                                fUkorr = 0;
                            }
                            fSumUmultA = fA * fUmax;


                            // These two element types contribute no opaque area or product, though
                            // their windows are still counted.
                            if (val1CE.enumEnEV09ConstructionElementType == (short)DIN18599DataModel.EnEV.Enumerations.EnEV09_1_Enum.EnEV09ConstructionElementType.Other_Not_Applicable)
                            {
                                fA = 0;
                                fSumA = 0;
                                fSumUmultA = 0;
                            }

                            if (val1CE.enumEnEV09ConstructionElementType == (short)DIN18599DataModel.EnEV.Enumerations.EnEV09_1_Enum.EnEV09ConstructionElementType.Glass_Facade)
                            {
                                fA = 0;
                                fSumA = 0;
                                fSumUmultA = 0;
                            }

                            // Zone and temperature-class summaries receive area and product; the
                            // sums are added to, not reset here.
                            Results_zone.OpaqueCEsToOutside.fSumA += fA;
                            Results_zone.OpaqueCEsToOutside.fSumUmultA += fSumA;

                            ResultssumModelLowTemperature.OpaqueCEsToOutside.fSumA += fA;
                            ResultssumModelLowTemperature.OpaqueCEsToOutside.fSumUmultA += fSumA;

                            //FENESTRATION
                            foreach (P0FenestrationSystem val1CEFen in val1CE.FenestrationSystems)
                            {
                                // Windows use their own area and U but the correction of their
                                // parent element.
                                fA = val1CEFen.fA;
                                if (fA < 0.0001f) { fA = 0; }

                                fUkorr = val1CEFen.ResultsParameter.fU;
                                if (fUkorr < 0.0001f)
                                {
                                    fUkorr = 0;
                                }

                                fSumA = fA * fUkorr * fAcorr;

                                fUmax = val1CEFen.ResultsParameter.fU_Max;

                                if (fUkorr < 0.0001f)
                                {
                                    fUkorr = 0;
                                }
                                fSumUmultA = fA * fUmax;


                                // Window types decide the category; unlisted and no-fenestration
                                // types add nothing.
                                switch (val1CEFen.enumEnEV09FenestrationSystemType)
                                {
                                    case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.FensterYpesEnEV.vorhangfassade_glaslose_verglasung_parallel:
                                    case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.FensterYpesEnEV.vorhangfassade_glaslose_verglasung_senkrecht:
                                        Results_zone.CurtainWalls.fSumA += fA;
                                        Results_zone.CurtainWalls.fSumUmultA += fSumA;

                                        ResultssumModelLowTemperature.CurtainWalls.fSumA += fA;
                                        ResultssumModelLowTemperature.CurtainWalls.fSumUmultA += fSumA;
                                        break;

                                    case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.FensterYpesEnEV.oberlicht:
                                    case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.FensterYpesEnEV.lichtkuppel_HF:
                                    case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.FensterYpesEnEV.kegeloberlicht_WRG:
                                        Results_zone.Rooflights.fSumA += fA;
                                        Results_zone.Rooflights.fSumUmultA += fSumA;

                                        ResultssumModelLowTemperature.Rooflights.fSumA += fA;
                                        ResultssumModelLowTemperature.Rooflights.fSumUmultA += fSumA;
                                        break;

                                    case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.FensterYpesEnEV.fenster_einseitig:
                                    case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.FensterYpesEnEV.fensterkasten:
                                    case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.FensterYpesEnEV.fenster_einseitig_WRG:
                                    case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.FensterYpesEnEV.fensterkasten_WRG:
                                        Results_zone.TransparentFenestrationSystems.fSumA += fA;
                                        Results_zone.TransparentFenestrationSystems.fSumUmultA += fSumA;

                                        ResultssumModelLowTemperature.TransparentFenestrationSystems.fSumA += fA;
                                        ResultssumModelLowTemperature.TransparentFenestrationSystems.fSumUmultA += fSumA;
                                        break;
                                    case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.FensterYpesEnEV.OtherNotUsedForDimx:
                                        break;
                                    case (short)DIN18599DataModel.DIN18599Enumerations.P2Enums.FensterYpesEnEV.NoFenestration:
                                        break;
                                }
                            }

                        }
                    }

                    // Mean U = summed product / summed area, rounded by RoundF2ValueDigits: (30 +
                    // 10) / 150 ≈ 0.27; empty categories get 0.
                    if (Results_zone.OpaqueCEsToOutside.fSumA > 0.0001f)
                    {
                        Results_zone.OpaqueCEsToOutside.MeanUValue = DIN18599DataModel.DIN18599Utilities.Utilities.RoundF2ValueDigits(Results_zone.OpaqueCEsToOutside.fSumUmultA / Results_zone.OpaqueCEsToOutside.fSumA);
                    }
                    else
                    {
                        Results_zone.OpaqueCEsToOutside.MeanUValue = 0;
                    }

                    if (Results_zone.TransparentFenestrationSystems.fSumA > 0.0001f)
                    {
                        Results_zone.TransparentFenestrationSystems.MeanUValue =
                           DIN18599DataModel.DIN18599Utilities.Utilities.RoundF2ValueDigits(Results_zone.TransparentFenestrationSystems.fSumUmultA / Results_zone.TransparentFenestrationSystems.fSumA);
                    }
                    else
                    {
                        Results_zone.TransparentFenestrationSystems.MeanUValue = 0;
                    }

                    if (Results_zone.CurtainWalls.fSumA > 0.0001f)
                    {
                        Results_zone.CurtainWalls.MeanUValue =
                           DIN18599DataModel.DIN18599Utilities.Utilities.RoundF2ValueDigits(Results_zone.CurtainWalls.fSumUmultA / Results_zone.CurtainWalls.fSumA);
                    }
                    else
                    {
                        Results_zone.CurtainWalls.MeanUValue = 0;
                    }

                    if (Results_zone.Rooflights.fSumA > 0.0001f)
                    {
                        Results_zone.Rooflights.MeanUValue = 
                            DIN18599DataModel.DIN18599Utilities.Utilities.RoundF2ValueDigits(Results_zone.Rooflights.fSumUmultA / Results_zone.Rooflights.fSumA);
                    }
                    else
                    {
                        Results_zone.Rooflights.MeanUValue = 0;
                    }


                }
            }

            // Summary means follow the same rule over all zones assigned to each temperature
            // class.
            if (Results_SummaryLow.OpaqueCEsToOutside.fSumA > 0.0001f)
            {
                Results_SummaryLow.OpaqueCEsToOutside.MeanUValue =
                   DIN18599DataModel.DIN18599Utilities.Utilities.RoundF2ValueDigits(Results_SummaryLow.OpaqueCEsToOutside.fSumUmultA / Results_SummaryLow.OpaqueCEsToOutside.fSumA);
            }
            else
            {
                Results_SummaryLow.OpaqueCEsToOutside.MeanUValue = 0;
            }

            if (Results_SummaryHighTemperature.OpaqueCEsToOutside.fSumA > 0.0001f)
            {
                Results_SummaryHighTemperature.OpaqueCEsToOutside.MeanUValue =
                   DIN18599DataModel.DIN18599Utilities.Utilities.RoundF2ValueDigits
                   (Results_SummaryHighTemperature.OpaqueCEsToOutside.fSumUmultA / Results_SummaryHighTemperature.OpaqueCEsToOutside.fSumA);
            }
            else
            {
                Results_SummaryHighTemperature.OpaqueCEsToOutside.MeanUValue = 0;
            }

            if (Results_SummaryLow.TransparentFenestrationSystems.fSumA > 0.0001f)
            {
                Results_SummaryLow.TransparentFenestrationSystems.MeanUValue =
                   DIN18599DataModel.DIN18599Utilities.Utilities.RoundF2ValueDigits(Results_SummaryLow.TransparentFenestrationSystems.fSumUmultA / Results_SummaryLow.TransparentFenestrationSystems.fSumA);
            }
            else
            {
                Results_SummaryLow.TransparentFenestrationSystems.MeanUValue = 0;
            }

            if (Results_SummaryHighTemperature.TransparentFenestrationSystems.fSumA > 0.0001f)
            {
                Results_SummaryHighTemperature.TransparentFenestrationSystems.MeanUValue =
                   DIN18599DataModel.DIN18599Utilities.Utilities.RoundF2ValueDigits
                   (Results_SummaryHighTemperature.TransparentFenestrationSystems.fSumUmultA / Results_SummaryHighTemperature.TransparentFenestrationSystems.fSumA);
            }
            else
            {
                Results_SummaryHighTemperature.TransparentFenestrationSystems.MeanUValue = 0;
            }

            if (Results_SummaryLow.CurtainWalls.fSumA > 0.0001f)
            {
                Results_SummaryLow.CurtainWalls.MeanUValue =
                   DIN18599DataModel.DIN18599Utilities.Utilities.RoundF2ValueDigits(Results_SummaryLow.CurtainWalls.fSumUmultA / Results_SummaryLow.CurtainWalls.fSumA);
            }
            else
            {
                Results_SummaryLow.CurtainWalls.MeanUValue = 0;
            }

            if (Results_SummaryHighTemperature.CurtainWalls.fSumA > 0.0001f)
            {
                Results_SummaryHighTemperature.CurtainWalls.MeanUValue =
                   DIN18599DataModel.DIN18599Utilities.Utilities.RoundF2ValueDigits
                   (Results_SummaryHighTemperature.CurtainWalls.fSumUmultA / Results_SummaryHighTemperature.CurtainWalls.fSumA);
            }
            else
            {
                Results_SummaryHighTemperature.CurtainWalls.MeanUValue = 0;
            }

            if (Results_SummaryLow.Rooflights.fSumA > 0.0001f)
            {
                Results_SummaryLow.Rooflights.MeanUValue =
                   DIN18599DataModel.DIN18599Utilities.Utilities.RoundF2ValueDigits(Results_SummaryLow.Rooflights.fSumUmultA / Results_SummaryLow.Rooflights.fSumA);
            }
            else
            {
                Results_SummaryLow.Rooflights.MeanUValue = 0;
            }

            if (Results_SummaryHighTemperature.Rooflights.fSumA > 0.0001f)
            {
                Results_SummaryHighTemperature.Rooflights.MeanUValue =
                   DIN18599DataModel.DIN18599Utilities.Utilities.RoundF2ValueDigits
                   (Results_SummaryHighTemperature.Rooflights.fSumUmultA / Results_SummaryHighTemperature.Rooflights.fSumA);
            }
            else
            {
                Results_SummaryHighTemperature.Rooflights.MeanUValue = 0;
            }
        }


        #endregion


        #endregion
    }
	#endregion
}
