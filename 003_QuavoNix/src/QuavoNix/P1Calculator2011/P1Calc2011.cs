/*
 * Monthly results of a building energy calculation are finished here, on top of the base
 * P1Calculator. FinalEnergyZoneByEnergySourceDHW books each zone's share of hot-water generator
 * energy into that zone's final energy, per energy source, and it resolves sources through
 * GetEnergySourceForGenerator. AddUpRenewableEnergies reads the zones' final energy by source,
 * splits the on-site renewable production into a part used for DHW and a part fed in, and writes
 * both into the building's final energy. DetermineAutomationClass takes the lowest zone automation
 * classes, and CalculateExpenditureFactor fills the input and output of each expenditure factor
 * before evaluating it.
 */
using System.Linq;
using BeldeRen;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using static DIN18599DataModel.DIN18599Enumerations.P1Enums;
using DIN18599DataModel.P6ResidentialVentilation;

namespace QuavoNix.P1Calculator2011
{
    // ReSharper disable once InconsistentNaming
    public class P1Calc2011 : DIN18599P1Calculator.P1Calculator
    {
        /// <summary>
        /// The zone and building loops use the same inputs: net energy is the output of both
        /// factors, and final and primary energy are their inputs. Each factor is set completely
        /// before GetExpenditureFactor is called, so the evaluation sees the current values.
        /// </summary>
        protected internal override void CalculateExpenditureFactor(DIN18599Building pBuilding)
        {                           
            foreach (var zone in pBuilding.Zones.Values)
            {
                zone.ResultsParameterZone.e_f.fOutput = zone.ResultsParameterZone.e_p.fOutput = zone.NetEnergy.fValue;
                zone.ResultsParameterZone.e_f.fInput = zone.FinalEnergy.TotalFinalEnergy.fValue;
                zone.ResultsParameterZone.e_p.fInput = zone.PrimaryEnergy.fValue;
                zone.ResultsParameterZone.e_f.GetExpenditureFactor();
                zone.ResultsParameterZone.e_p.GetExpenditureFactor();
            }
            pBuilding.ResultsParameterBuilding.e_f.fOutput = pBuilding.ResultsParameterBuilding.e_p.fOutput = pBuilding.NetEnergy.fValue;
            // At building level the input is read from Q_f_in of the total, while the zone loop
            // above uses the total's own fValue.
            pBuilding.ResultsParameterBuilding.e_f.fInput = pBuilding.FinalEnergy.TotalFinalEnergy.Q_f_in.fValue;
            pBuilding.ResultsParameterBuilding.e_p.fInput = pBuilding.PrimaryEnergy.Q_p_in.fValue;
            pBuilding.ResultsParameterBuilding.e_f.GetExpenditureFactor();
            pBuilding.ResultsParameterBuilding.e_p.GetExpenditureFactor();            
        }
        /// <summary>
        /// The building gets the lowest class found among heated zones, and separately among cooled
        /// zones. The start value 4 remains when no zone is heated or cooled. Example: two heated
        /// zones with heating classes 3 and 2 leave minAutClassHeating at 2.
        /// </summary>
        protected internal override void DetermineAutomationClass(DIN18599Building pBuilding)
        {
            short minAutClassHeating = 4;
            short minAutClassCooling = 4;
            foreach (var zone in pBuilding.Zones.Values)
            {
                if (zone.ResultsParameterZone.IsHeated)
                {
                    // Only heated zones get their heating class copied into their results, and
                    // only they take part in the minimum.
                    zone.ResultsParameterZone.AutomationClassForZone.enumAutomationClassHeating = zone.AutomationClassForZone.enumAutomationClassHeating;
                    if (minAutClassHeating > zone.AutomationClassForZone.enumAutomationClassHeating) minAutClassHeating = zone.AutomationClassForZone.enumAutomationClassHeating;
                }
                if (zone.ResultsParameterZone.IsCooled)
                {
                    zone.ResultsParameterZone.AutomationClassForZone.enumAutomationClassCooling = zone.AutomationClassForZone.enumAutomationClassCooling;
                    if (minAutClassCooling > zone.AutomationClassForZone.enumAutomationClassCooling) minAutClassCooling = zone.AutomationClassForZone.enumAutomationClassCooling;
                }
            }
            pBuilding.ResultsParameterBuilding.AutomationClassForBuilding.enumAutomationClassHeating = minAutClassHeating;
            pBuilding.ResultsParameterBuilding.AutomationClassForBuilding.enumAutomationClassCooling = minAutClassCooling;
        }

        public P1Calc2011(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces) : base(pAdditionalInterfaces, pCalculatorsInterfaces)
        {
            // Replaces the consistency check with P1CheckConsistency2011, built from the same
            // interfaces that are passed to the base class.
            CheckConsistency = new P1CheckConsistency2011(pAdditionalInterfaces, pCalculatorsInterfaces);
        }

        /// <summary>
        /// Splits the building's on-site renewable production month by month into a part capped by
        /// energyDHW and a surplus Q_ver. The capped part is booked as produced energy on the
        /// electrical energy source, and the surplus may be booked as feed-in.
        /// </summary>
        protected internal override void AddUpRenewableEnergies(DIN18599Building pBuilding)
        {
            if (pBuilding.IsReferenceBuilding) return;
            //kick out the renewable energy sources in the reference building so that the efficiency 
            //classes are based on the non renewable energies only
            var energyDHW = new P0MonthlyValue(); // this is energy for DHW in the building which must be satisfied with renewable energy sources for a certain fraction
            // Production must be summed before the 0.1 test below; when it falls under that value,
            // the method returns without changing any result.
            pBuilding.UnitRenewable.ResultsEnergy.AddUp();
            if (pBuilding.UnitRenewable.ResultsEnergy.Q_f_prod.fValue < 0.1f) return;
            foreach (var zone in pBuilding.Zones.Values)
            {
                foreach (var source in zone.FinalEnergy.FinalEnergyByEnergySource.Values)
                {
                    var energySource = pBuilding.GetEnergySource(source.strEnergySourceID);
                    if (energySource == null || energySource.enCategory != CategoryEnergySource.RenewableON_siteProduction) continue;
                    // Adds the monthly values of every zone source whose category is
                    // RenewableON_siteProduction. Sources that GetEnergySource cannot resolve are
                    // skipped.
                    for (short i = 0; i < 12; i++) energyDHW.fValues[i] += source.fValues[i];
                }
            }
            energyDHW.AddUp();

            var energymax = new P0MonthlyValue(energyDHW);
            var q_res = new P0MonthlyValue();
            for (short i = 0; i < 12; i++) q_res.fValues[i] = pBuilding.UnitRenewable.ResultsEnergy.Q_f_prod[i];
            q_res.AddUp();
            var Q_DHW = new P0MonthlyValue();
            var Q_ver = new P0MonthlyValue();
            for (short i = 0; i < 12; i++)
            {
                // The production is capped by energymax. Example: with q_res 50 and energymax 30,
                // Q_DHW is 30 and Q_ver is 20. With q_res 10, Q_DHW is 10 and Q_ver is 0.
                if (q_res[i] > energymax[i])
                {
                    Q_DHW[i] = energymax[i];
                    Q_ver[i] = q_res[i] - energymax[i];
                }
                else
                {
                    Q_DHW[i] = q_res[i];
                    Q_ver[i] = 0;
                }
                // for simulation reasons the values are rounded
                if (Q_DHW[i] < 0.1f) Q_DHW[i] = 0;
                // Values under 0.1 are set to zero. For example, a surplus of 0.05 becomes 0, so
                // no feed-in is booked for that month.
                if (Q_ver[i] < 0.1f) Q_ver[i] = 0;
            }
            Q_DHW.AddUp();
            Q_ver.AddUp();

            var sumRenewable2 = false;
            // sumRenewable2 is true only for the calculation methods "EnEV09", "EnEV13" and
            // "EnEV16". It stops the feed-in booking further down.
            switch (pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo)
            {
                case "EnEV09":
                case "EnEV13":
                case "EnEV16":
                    sumRenewable2 = true;
                    break;
            }
            //if all produced energy of renewables is consumed, nothing is fed in
            if (sumRenewable2 && Q_ver.fValue < 0.1f) sumRenewable2 = false;

            // Q_DHW is added month by month to this value, which is taken from Q_prod_x of the
            // building's total final energy.
            var reg_timestepEnergy = pBuilding.FinalEnergy.TotalFinalEnergy.Q_f.Q_prod_x;
            P1EnergyTotalValues regEnergyLoc = null;
            if (pBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy != null)
            {
                regEnergyLoc = pBuilding.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.ResultsParameterBuilding.EnergySourceIDForElectricalEnergy).Q_f;
                // The chained assignment sets the electrical source's Q_prod_x to Q_DHW and adds
                // the same amount to reg_timestepEnergy. It runs only when an electrical energy
                // source ID is set.
                for (short i = 0; i < 12; i++) reg_timestepEnergy[i] += regEnergyLoc.Q_prod_x[i] = Q_DHW[i];
                // The AddUp calls go from the monthly value outward to the totals that contain it.
                regEnergyLoc.Q_prod_x.AddUp();
                regEnergyLoc.AddUp();
            }

            pBuilding.FinalEnergy.TotalFinalEnergy.Q_f.AddUp();
            // The feed-in is written only when sumRenewable2 is false and a feed-in source ID is
            // set. The surplus Q_ver goes into Q_f_out_PV of that source.
            if (!sumRenewable2 && pBuilding.ResultsParameterBuilding.EnergySourceIDForFeedInPVOrWind != null)
            {
                //remove feed-in electrical energies from final energy and count them as feed-in energy
                var feedEnergyLoc = pBuilding.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.ResultsParameterBuilding.EnergySourceIDForFeedInPVOrWind).Q_f_out;
                for (short i = 0; i < 12; i++)
                {
                    feedEnergyLoc.Q_f_out_PV[i] = Q_ver.fValues[i];
                }
                feedEnergyLoc.AddUp();
            }
            pBuilding.FinalEnergy.AddUp();
            pBuilding.FinalEnergy.TotalFinalEnergy.AddUp();
        }

        /// <summary>
        /// Each generator of the DHW unit is processed in turn. Each month, its DHW final energy
        /// q_w_f is scaled by pRatioZone and added to the DHW entry of the zone's final-energy
        /// record for the generator's energy source. When the generator has no source,
        /// EnergySourceIDForHeating is used instead.
        /// </summary>
        protected internal override void FinalEnergyZoneByEnergySourceDHW(P0Zone pZone, float[] pRatioZone, P8DHWGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            var q_w_f = new float[12];
            var qHG = new float[12];
            var qout = new float[12];

            foreach (var gen in pUnit.Generators)
            {                
                var energySourcesDHW = pZone.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.GetEnergySourceOrDefault(GetEnergySourceForGenerator(gen, pBuilding),pBuilding.ResultsParameterBuilding.EnergySourceIDForHeating));
                var energySourcesProd = pZone.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.GetEnergySourceOrDefault(gen.strEnergySourceProd,pBuilding.ResultsParameterBuilding.EnergySourceIDForProducedThermalHeatingEnergy));
                for (short i = 0; i < 12; i++)
                {
                    // qHG and qout are reset every month, so only the last branch can make qHG
                    // positive. That makes the condition further down true only for generators of
                    // that branch.
                    qHG[i] = 0;
                    qout[i] = 0;
                    //energies from the generator
                    if (gen.enumGenerationType == 8)
                    {
                        // Type 8 and type 1 both take the generator's fQ_x plus its losses
                        // fQ_outg_g. Types 6, 5, 12 and 13 read a monthly value from their own
                        // component type.
                        q_w_f[i] = gen.ResultsEnergy.fQ_x[i] + gen.fQ_outg_g[i];
                    }
                    else if (gen.enumGenerationType == 6)
                    {
                        q_w_f[i] = ((P9CombinedHeatPowerGeneration)gen).fQ_w_f[i];
                    }
                    else if (gen.enumGenerationType == 5)
                    {
                        q_w_f[i] = ((P58HeatGeneratorHeatPumpComponent)gen).fQ_w_f[i];
                    }
                    else if (gen.enumGenerationType == 12)
                    {
                        q_w_f[i] = ((P6HeatGeneratorHeatPumpComponent)gen).fQ_rv_w_f_WP[i];
                    }
                    else if (gen.enumGenerationType == 7)
                    {
                        //DHW is supplied by heating water (calculated later on)
                        q_w_f[i] = 0;
                        qHG[i] = 0;
                        qout[i] = 0;
                    }
                    else if (gen.enumGenerationType == 1)
                    {
                        //provision of dhw with heating generator:losses + heating left over                          
                        q_w_f[i] = gen.fQ_outg_g[i] + gen.ResultsEnergy.fQ_x[i];
                    }
                    else if (gen.enumGenerationType == 13)
                    {
                        q_w_f[i] = ((P58HeatGeneratorSorptionHeatPumpComponent)gen).Qw_f[i];
                    }
                    else // steam or cooling
                    {
                        q_w_f[i] = 0;
                        // qHG and qout are reset for every generator, so only this generator's
                        // energy and losses are collected here.
                        qHG[i] += gen.ResultsEnergy.fQ_x[i];
                        qout[i] += gen.fQ_outg_g[i];
                    }

                    energySourcesDHW.DHW[i] += q_w_f[i] * pRatioZone[i];
                    // Here q_w_f is zero, so generator energy plus losses is booked instead.
                    // Example: qHG 100, qout 10 and a ratio of 0.5 add 55.
                    if ((q_w_f[i] <= 0.001) && (qHG[i] > 0))
                    {
                        energySourcesDHW.DHW[i] += (qHG[i] + qout[i]) * pRatioZone[i];
                    }
                }
            }

            // single generators which are on the heating system and not only on the DHW unit
            if (pUnit.OperatingData.strLinkingHeatUnitID != "")
            {
                var heatGenerationUnit = pBuilding.GetUnitHeating(pUnit.OperatingData.strLinkingHeatUnitID);
                if (heatGenerationUnit != null)
                {
                    foreach (var gen in heatGenerationUnit.Generators)
                    {
                        // Null entries in the heating unit's generator list are skipped.
                        if (gen == null) continue;
                        if (gen.enumGenerationType == 6)
                        {
                            var chpHUnit = (P9CombinedHeatPowerGeneration)gen;
                            //only if linked to a supply system whoch provides the heat within the DHW unit
                            if (chpHUnit.bCombinedHeatingDHW)
                            {
                                // Type 6 resolves its source through GetEnergySourceForGenerator,
                                // so it may get the per-generator source built there. Types 5, 12
                                // and 13 use strEnergySource directly.
                                var strEnS = GetEnergySourceForGenerator(gen, pBuilding);                                
                                var energySourcesDHW = pZone.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.GetEnergySource(strEnS));
                                for (short i = 0; i < 12; i++)
                                {
                                    q_w_f[i] = chpHUnit.fQ_w_f[i];
                                    energySourcesDHW.DHW[i] += q_w_f[i] * pRatioZone[i];
                                }
                            }
                        }
                        //single heatpumps which deliver heat for heating and DHW
                        else if (gen.enumGenerationType == 5)
                        {
                            var hpHUnit = (P58HeatGeneratorHeatPumpComponent)gen;
                            //only if linked to a supply system whoch provides the heat within the DHW unit
                            if (hpHUnit.bCombinedHeatPump)
                            {
                                var energySourcesDHW = pZone.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.GetEnergySource(gen.strEnergySource));
                                for (short i = 0; i < 12; i++)
                                {
                                    q_w_f[i] = hpHUnit.fQ_w_f[i];
                                    energySourcesDHW.DHW[i] += q_w_f[i] * pRatioZone[i];
                                }
                            }
                        }
                        //single heatpumps which deliver heat for heating and DHW
                        else if (gen.enumGenerationType == 12)
                        {
                            var hpHUnit = (P6HeatGeneratorHeatPumpComponent)gen;
                            //only if linked to a supply system whoch provides the heat within the DHW unit
                            if (hpHUnit.bCombinedHeatPump)
                            {
                                var energySourcesDHW = pZone.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.GetEnergySource(gen.strEnergySource));
                                for (short i = 0; i < 12; i++)
                                {
                                    q_w_f[i] = hpHUnit.fQ_rv_w_f_WP[i];
                                    energySourcesDHW.DHW[i] += q_w_f[i] * pRatioZone[i];
                                }
                            }
                        }
                        //sorption heat pumps which deliveres heat and provides cooling for heating and DHW
                        else if (gen.enumGenerationType == 13)
                        {
                            var spUnit = (P58HeatGeneratorSorptionHeatPumpComponent)gen;
                            // Sorption heat pumps count only when they have a linked DHW unit.
                            if (spUnit.LinkedDHWUnit != null)
                            {
                                var energySourcesDHW = pZone.FinalEnergy.GetFinalEnergyByEnergySource(pBuilding.GetEnergySource(gen.strEnergySource));
                                for (short i = 0; i < 12; i++)
                                {
                                    q_w_f[i] = spUnit.Qw_f[i];
                                    energySourcesDHW.DHW[i] += q_w_f[i] * pRatioZone[i];
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A P9CombinedHeatPowerGeneration generator that does not have
        /// bAccountElectricalEnergyCHPInP1 set gets its own energy source, whose ID is "CoGen_"
        /// plus the generator's object ID. All other generators return their strEnergySource.
        /// </summary>
        protected internal override string GetEnergySourceForGenerator(P58HeatGeneratorComponent gen, DIN18599Building pBuilding)
        {

            if (gen is P9CombinedHeatPowerGeneration)
            {
                var chpGen = gen as P9CombinedHeatPowerGeneration;
                if (chpGen.bAccountElectricalEnergyCHPInP1)
                {
                    return gen.strEnergySource;
                }

                var energySource = pBuilding.GetEnergySource("CoGen_"+gen.strObjectID);
                // The source is created on the first call, with chpGen.ff_p as both factors. Later
                // calls only overwrite the two factors, so the source follows the generator's
                // current ff_p and is never created twice.
                if (energySource == null)
                {                   
                    energySource = pBuilding.NewEnergySource("CoGen_"+gen.strObjectID, "Primärenergiefaktor "+gen.strName, CategoryEnergySource.NotRenewable,
                        TypeOfEnergySource.productionOnSite, chpGen.ff_p, chpGen.ff_p, 1);
                }
                else
                {
                    energySource.ff_p_notRenewable = chpGen.ff_p;
                    energySource.ff_p_total = chpGen.ff_p;
                }
                return energySource.strObjectID;
            }
            return gen.strEnergySource;
        }
    }
}
