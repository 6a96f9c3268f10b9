/*
 * Works out how far renewable energy and substitute measures cover a building's energy needs, for
 * a building whose GEG calculation has already run, and writes the outcome into the building's own
 * results. Calculate picks the residential or non-residential result object and sums the total
 * generated output into fQ_outg. The CollectData methods then walk the heating, DHW, cooling, AC,
 * ventilation and renewable units and add measure objects for qualifying generators or
 * building-wide measures. EvaluateMeasures turns each measure into a share of fQ_outg, adds the
 * shares per category, and marks the supplement fulfilled when their sum reaches 1. Outside BEG21
 * mode, when heat recovery is present, the totals come from a cloned building with heat recovery
 * removed and recalculated by the kernel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.EnEV.Supplement2;
using DIN18599DataModel.P7Cooling;
using DIN18599DataModel.EnEV.Supplement2.Measures;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.EnEV;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P6ResidentialVentilation;
using GalriMex;
using static DIN18599DataModel.DIN18599Enumerations.P1Enums;

namespace UseOfRenewableEnergies
{
    /// <summary>
    /// Holds per-run state. Calculate sets the building references, input and result objects, and
    /// the CollectData and Evaluate methods read them. Those methods therefore depend on a
    /// preceding Calculate call, and a second Calculate call overwrites the state.
    /// </summary>
    internal class RenewableEnergyEvaluator
    {
        /// <summary>
        /// Codes compared against P1EnergySource.enumCategory in the biomass, CHP and district
        /// methods. For a boiler component whose source matches none of the tested codes, no
        /// biomass boiler measure is added.
        /// </summary>
        private const int EnergySourceNonRenewable = 0;
        private const int EnergySourceGasWithBioShare = 5;
        private const int EnergySourceOilWithBioShare = 6;
        private const int EnergySourceSolidFuel = 7;
        private const int EnergySourceBiogas = 8;
        private const int EnergySourceBioOil = 9;
        private const int EnergySourceWood = 10;
        /// <summary>
        /// Compared with a CHP's enumCHPType. The result is passed as a flag to the
        /// Supplement2MeasureCoGenOther constructor.
        /// </summary>
        private const int CHPTypeStirling = 4;
        /// <summary>
        /// Compared with enumTypeHeatRecovery of AC units. RemoveHeatRecovery also writes it back
        /// to switch recovery off on the clone.
        /// </summary>
        private const short NoHeatRecovery = 0;

        DIN18599Building originalBuilding; //Wurzelcontainerobjekt mit allen Eingaben und den Rechenergebnissen
        DIN18599Building calculationBuilding; //Gebäude für die Berechnung, bei Wärmerückgewinnung eine Kopie ohne Wärmerückgewinnung
        protected internal Supplement2Input supplement2Input; //Eingabedaten für die EE-Nachweise, vorher bedienerseitig eingegeben
        /// <summary>
        /// Points at the UseOfRenewableEnergies object inside the residential or non-residential
        /// GEG results. Measures and sums are therefore written directly into the building's
        /// results, not into a separate copy.
        /// </summary>
        protected Supplement2Result supplement2Result; //Ausgabedaten
        protected bool isResidential; //gibt an ob Wohngebäude (true) oder Nichtwohngebäude (false)
        /// <summary>
        /// Set only for residential buildings. When several zones qualify, the last one met in
        /// Calculate's zone loop is kept, and CollectDataSolar reads its sn_we to choose the
        /// collector-area requirement.
        /// </summary>
        protected P0Zone residentialZone; //Wohnzone für den Solarnachweis
        protected DIN18599DataModel.EnEV.ResultsGEG20Building resultsGeg20; //Zusammenfassung der Ergebnisse der GEG-Berechnung
        /// <summary>
        /// Used to recalculate the cloned building and to report errors when cloning fails.
        /// </summary>
        internal KernelGEG20 kernel; //Zugriff auf den Rechenkern

        /// <summary>
        /// Adds one Supplement2MeasureRegCooling per ground-probe or groundwater cold generator,
        /// taking that generator's annual regenerative cold (QC_reg_GS or QC_reg_GW). It reads
        /// calculationBuilding, so outside BEG21 mode with heat recovery these values come from the
        /// recalculated clone. Other cold generator types are skipped, and a building without
        /// cooling units adds nothing.
        /// </summary>
        private void CollectDataRegenerativeCooling()
        {
            //Nachweis regenerativer Kälte
            foreach (P7ColdGenerationUnit item in calculationBuilding.UnitCooling.Values)
            {
                foreach (P7ColdGeneratorComponent item2 in item.Generators)
                {
                    if (item2 is P7ColdGeneratorComponentGroundProbes)
                    {
                        // Each qualifying generator gets its own measure, and EvaluateRegCooling
                        // later adds their shares together.
                        var probe = new Supplement2MeasureRegCooling(supplement2Input.bIsExistingPublicBuilding);
                        probe.fQ_outg_regK = ((P7ColdGeneratorComponentGroundProbes)item2).QC_reg_GS.fValue;
                        supplement2Result.Measures.Add(probe);
                    }
                    else if (item2 is P7ColdGeneratorComponentGroundWater)
                    {
                        var water = new Supplement2MeasureRegCooling(supplement2Input.bIsExistingPublicBuilding);
                        water.fQ_outg_regK = ((P7ColdGeneratorComponentGroundWater)item2).QC_reg_GW.fValue;
                        supplement2Result.Measures.Add(water);
                    }
                }
            }
        }

        /// <summary>
        /// Adds at most one Supplement2MeasureElectricity. Outside BEG21 mode it needs annual
        /// on-site production above zero, and then records either the installed PV power or the
        /// used PV energy. In BEG21 mode it always adds a measure. Its credited energy is, month by
        /// month, the lesser of available production and the electricity demand covered by on-site
        /// renewable sources.
        /// </summary>
        private void CollectDataElectricity()
        {
            // bIsForBEG21 switches between two rule sets throughout this class. Here it chooses
            // between the annual GEG test below and the monthly credit in the else branch.
            if (!originalBuilding.ResultsGEG20.bIsForBEG21)
            {
                if (originalBuilding.UnitRenewable.ResultsEnergy.Q_f_prod.fValue > 0)
                {
                    //IsWohngebäude
                    if (this.isResidential)
                    {
                        // Size test: installed PV power must exceed 0.03 times fA_N divided by
                        // sn_G. Example: fA_N 500 and sn_G 2 give a threshold of 7.5, so fP_total
                        // 10 takes this branch, and EvaluateElectricity then gives the measure a
                        // full credit. fP_total 6 falls back to the energy-based share.
                        if (originalBuilding.ResultsGEG20.Residential.PVResults.fP_total > originalBuilding.ResultsGEG20.Residential.fA_N * 0.03f / originalBuilding.BuildingGeometry.sn_G)
                        {
                            var pv = new Supplement2MeasureElectricity();
                            pv.fP_Total = originalBuilding.ResultsGEG20.Residential.PVResults.fP_total;
                            this.supplement2Result.Measures.Add(pv);
                        }
                        else
                        {
                            var pv = new Supplement2MeasureElectricity();
                            // Only the PV electricity actually used in the building counts here;
                            // EvaluateElectricity divides it by fQ_outg.
                            pv.fQ_outg_PV = originalBuilding.FinalEnergy.TotalFinalEnergy.Q_f_prod_used.Q_f_prod_PV.fValue;
                            this.supplement2Result.Measures.Add(pv);
                        }

                    }
                    else
                    {
                        // Non-residential buildings have no size test and go by the used PV
                        // energy.
                        var pv = new Supplement2MeasureElectricity();
                        pv.fQ_outg_PV = originalBuilding.FinalEnergy.TotalFinalEnergy.Q_f_prod_used.Q_f_prod_PV.fValue;
                        this.supplement2Result.Measures.Add(pv);
                    }

                }
            }
            else
            {
                // BEG21 path: the measure is built up from monthly series and is added even when
                // nothing is produced.
                var pv = new Supplement2MeasureElectricity();
                //final energiy source
                foreach (P1FinalEnergyValues item in originalBuilding.FinalEnergy.FinalEnergyByEnergySource.Values)
                {
                    // Only electricity entries count, and of those only entries whose energy
                    // source has the category RenewableProducedOnSite. Entries whose source ID
                    // can't be resolved are skipped.
                    if (item.enTypeOfEnergySource == TypeOfEnergySource.Electricity)
                    {
                        P1EnergySource ene = originalBuilding.GetEnergySource(item.strEnergySourceID);
                        if (ene != null)
                        {
                            //renewable energy source
                            if (ene.enCategory == CategoryEnergySource.RenewableProducedOnSite)
                            {
                                // The seven listed Q_f series are accumulated into PVAnrechenbar;
                                // other Q_f members are not included in the chargeable demand.
                                pv.PVAnrechenbar += item.Q_f.Q_w;
                                pv.PVAnrechenbar += item.Q_f.Q_h;
                                pv.PVAnrechenbar += item.Q_f.Q_h_r;
                                pv.PVAnrechenbar += item.Q_f.Q_rv;
                                pv.PVAnrechenbar += item.Q_f.Q_h_ac;
                                pv.PVAnrechenbar += item.Q_f.Q_c;
                                pv.PVAnrechenbar += item.Q_f.Q_c_ac;
                            }
                        }

                    }
                }
                // Available production is the renewable unit's Q_f_prod series.
                pv.PVVerfuegbar = originalBuilding.UnitRenewable.ResultsEnergy.Q_f_prod;
                // Twelve entries are processed. For each, the credited value is the smaller of
                // production and chargeable demand. Example: available 300 and chargeable 200
                // credit 200; available 150 and chargeable 200 credit 150. A month with surplus
                // production can't offset a month with a shortfall.
                for (int i = 0; i < 12; i++)
                {
                    if (pv.PVVerfuegbar[i] > pv.PVAnrechenbar[i])
                    {
                        pv.PVAngerechnet[i] = pv.PVAnrechenbar[i];//von PV verfügbaren ANRechenbaren Anteil anrechnen
                    }
                    else
                    {
                        pv.PVAngerechnet[i] = pv.PVVerfuegbar[i];//gesamte Produktion anrechnen
                    }
                }
                // AddUp totals the entries, so that fValue can be taken as the annual credited PV
                // energy.
                pv.PVAngerechnet.AddUp();
                pv.fQ_outg_PV = pv.PVAngerechnet.fValue;
                this.supplement2Result.Measures.Add(pv);
            }
        }

        /// <summary>
        /// Nachweis Unterschreitung der Anforderungen an den baulichen Wärmeschutz
        /// </summary>
        /// <param name="building"></param>
        private void CollectDataEnEV(DIN18599Building building)
        {
            // A single EnEV measure is added only when the input flag confirms the requirement is
            // met. It carries the raw comparison values, and EvaluateEnEV does the comparison.
            if (supplement2Input.bBuildingFulfillsRequirementsForEnEVOverfulfillment)
            {
                var m = new DIN18599DataModel.EnEV.Supplement2.Measures.Supplement2MeasureEnEV(supplement2Input.bIsExistingPublicBuilding, supplement2Input.bIsNewPublicBuilding);
                //IsWohngebäude
                if (isResidential)
                {
                    // Residential buildings pass the existing H_T and the reference value;
                    // EvaluateEnEV forms ratios from these two.
                    m.fHT_Ist = originalBuilding.ResultsGEG20.Residential.fH_T_exist;
                    m.fHT_Ref = originalBuilding.ResultsGEG20.Residential.fH_T_Ref_KfW;

                }
                else
                {
                    // Non-residential buildings pass the mean U-value results for low- and
                    // normal-temperature zones, from which EvaluateEnEV reads eight categories.
                    // The third set is cleared and isn't read there.
                    m.MeanUValueLowTemperature = originalBuilding.ResultsGEG20.NonResidential.MeanUValueLowTemperature;
                    m.MeanUValueNormalTemperature = originalBuilding.ResultsGEG20.NonResidential.MeanUValueNormalTemperature;
                    m.MeanUValueNormalTemperatureRoomHeightOver4mAndDecentralHallHeating = null;
                }
                // Existing public buildings also pass the actual primary energy and the maximum
                // for new buildings, which EvaluateEnEV uses to form fDG_QP.
                if (supplement2Input.bIsExistingPublicBuilding)
                {
                    //IsWohngebäude
                    if (this.isResidential)
                    {
                        m.fQP_Ist = originalBuilding.ResultsGEG20.Residential.fQ_p_exist;
                        m.fQP_Ref = originalBuilding.ResultsGEG20.Residential.fQ_p_max_NewBuildings;
                    }
                    else
                    {
                        m.fQP_Ist = originalBuilding.ResultsGEG20.NonResidential.fQ_p_exist;
                        m.fQP_Ref = originalBuilding.ResultsGEG20.NonResidential.fQ_p_max_NewBuildings;
                    }

                }
                this.supplement2Result.Measures.Add(m);
            }
        }

        /// <summary>
        /// Credits heat recovery only when the original building has it. fQ_outg_mitWRG is the
        /// output of the original building. supplement2Result.fQ_outg was summed from
        /// calculationBuilding, which is the clone without recovery in this case. The measure is
        /// added only when recovery lowers the output, e.g. 80 000 against 100 000.
        /// </summary>
        private void CollectDataHeatRecovery()
        {
            if (HasHeatRecovery())
            {
                var m = new Supplement2MeasureHeatRecovery(supplement2Input.bIsExistingPublicBuilding);
                m.fQ_outg_mitWRG = CalculateTotalHeatOutput(originalBuilding);
                if (m.fQ_outg_mitWRG < supplement2Result.fQ_outg)
                {
                    this.supplement2Result.Measures.Add(m);
                }
            }
        }

        /// <summary>
        /// When the input confirms the heat pumps meet the requirements, this adds one
        /// Supplement2MeasureHeatPump per heat pump generator in heating units, then one per heat
        /// pump generator in DHW units. Three component types are handled, each with its own way of
        /// removing output that the heat pump itself doesn't supply; other generators are skipped.
        /// </summary>
        private void CollectDataHeatPumps()
        {
            //Wärmepumpen
            if (supplement2Input.bHeatPumpFulfillsRequirements)
            {
                /// Heizung
                foreach (P5HeatGenerationUnit generationunit in originalBuilding.UnitHeating.Values)
                {
                    foreach (P58HeatGeneratorComponent heatgenerator in generationunit.Generators)
                    {
                        // Electric heat pump: output is heating plus DHW, and a backup that is not
                        // integrated is deducted. Example: heating 20 000, DHW 5 000, a
                        // non-integrated heating backup of 2 000 and an integrated DHW backup give
                        // fQ_outg_WP 23 000.
                        if (heatgenerator is P58HeatGeneratorHeatPumpComponent)
                        {
                            DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent hpgenerator = (DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent)heatgenerator;
                            var m = new Supplement2MeasureHeatPump(supplement2Input.bIsExistingPublicBuilding);
                            m.strGeneratorID = heatgenerator.strObjectID;
                            m.strGeneratorName = heatgenerator.strName;
                            m.fQ_outg_WP = heatgenerator.fQ_outg_h_g.fValue + heatgenerator.fQ_outg_w_g.fValue;
                            if (!hpgenerator.bIntegratedBackupSystemHeating)
                            {
                                m.fQ_outg_WP -= hpgenerator.fQ_h_outg_bu.fValue;
                            }
                            if (!hpgenerator.bIntegratedBackupSystemDHW)
                            {
                                m.fQ_outg_WP -= hpgenerator.fQ_w_outg_bu.fValue;
                            }
                            if (this.originalBuilding.ResultsGEG20.bIsForBEG21)
                            {
                                // In BEG21 mode the renewable part is the heat the pump takes in,
                                // fQ_h_in plus fQ_w_in.
                                m.fQ_outg_renewable_BEG = hpgenerator.fQ_h_in.fValue + hpgenerator.fQ_w_in.fValue;
                            }

                            this.supplement2Result.Measures.Add(m);
                        }
                        else if (heatgenerator is P58HeatGeneratorSorptionHeatPumpComponent)
                        {
                            // Sorption heat pump: the full heating and DHW output counts for
                            // fQ_outg_WP, with no backup deduction.
                            P58HeatGeneratorSorptionHeatPumpComponent hpgenerator = (P58HeatGeneratorSorptionHeatPumpComponent)heatgenerator;
                            var m = new Supplement2MeasureHeatPump(supplement2Input.bIsExistingPublicBuilding);
                            m.strGeneratorID = heatgenerator.strObjectID;
                            m.strGeneratorName = heatgenerator.strName;
                            m.fQ_outg_WP = heatgenerator.fQ_outg_h_g.fValue + heatgenerator.fQ_outg_w_g.fValue;

                            if (this.originalBuilding.ResultsGEG20.bIsForBEG21)
                            {
                                // The renewable part per use is output minus final energy and
                                // auxiliary energy, floored at zero per use, so a negative heating
                                // part can't reduce the DHW part. Example: heating 10 000 − 6 000
                                // − 500 gives 3 500.
                                m.fQ_outg_renewable_BEG = Math.Max(0, heatgenerator.fQ_outg_h_g.fValue - hpgenerator.Qh_f.fValue - hpgenerator.Qh_aux.fValue);
                                m.fQ_outg_renewable_BEG += Math.Max(0, heatgenerator.fQ_outg_w_g.fValue - hpgenerator.Qw_f.fValue - hpgenerator.Qw_aux.fValue);
                            }

                            this.supplement2Result.Measures.Add(m);
                        }
                        else if (heatgenerator is P6HeatGeneratorHeatPumpComponent)
                        {
                            // P6HeatGeneratorHeatPumpComponent: the remaining heat is deducted
                            // from the output unless bReheatingElectric is set.
                            P6HeatGeneratorHeatPumpComponent hpgenerator = (P6HeatGeneratorHeatPumpComponent)heatgenerator;
                            var m = new Supplement2MeasureHeatPump(supplement2Input.bIsExistingPublicBuilding);
                            m.strGeneratorID = heatgenerator.strObjectID;
                            m.strGeneratorName = heatgenerator.strName;
                            m.fQ_outg_WP = heatgenerator.fQ_outg_h_g.fValue + heatgenerator.fQ_outg_w_g.fValue;
                            if (!hpgenerator.bReheatingElectric)
                            {
                                m.fQ_outg_WP -= hpgenerator.fQ_h_outg_remaining.fValue;
                                m.fQ_outg_WP -= hpgenerator.fQ_w_outg_remaining.fValue;
                            }

                            if (this.originalBuilding.ResultsGEG20.bIsForBEG21)
                            {
                                // The heating part also deducts the generator's auxiliary energy
                                // fQ_x_aux, while the DHW part below doesn't; each part is floored
                                // at zero.
                                m.fQ_outg_renewable_BEG = Math.Max(0, heatgenerator.fQ_outg_h_g.fValue - hpgenerator.fQ_h_outg_remaining.fValue - hpgenerator.fQ_rv_h_f_WP.fValue - heatgenerator.ResultsEnergy.fQ_x_aux.fValue);
                                m.fQ_outg_renewable_BEG += Math.Max(0, heatgenerator.fQ_outg_w_g.fValue - hpgenerator.fQ_w_outg_remaining.fValue - hpgenerator.fQ_rv_w_f_WP.fValue);
                            }
                            this.supplement2Result.Measures.Add(m);
                        }
                    }
                }
                /// TWW
                foreach (P8DHWGenerationUnit generationunit in originalBuilding.UnitDHW.Values)
                {
                    foreach (P58HeatGeneratorComponent dhwgenerator in generationunit.Generators)
                    {
                        // DHW units count only fQ_outg_w_g, with the same deductions as the
                        // heating loop applied to the DHW quantities.
                        if (dhwgenerator is P58HeatGeneratorHeatPumpComponent)
                        {
                            if (dhwgenerator is P58HeatGeneratorHeatPumpComponent)
                            {
                                P58HeatGeneratorHeatPumpComponent hpgenerator = (P58HeatGeneratorHeatPumpComponent)dhwgenerator;
                                var m = new Supplement2MeasureHeatPump(supplement2Input.bIsExistingPublicBuilding);

                                m.strGeneratorID = dhwgenerator.strObjectID;
                                m.strGeneratorName = dhwgenerator.strName;
                                m.fQ_outg_WP = dhwgenerator.fQ_outg_w_g.fValue;
                                if (!hpgenerator.bIntegratedBackupSystemDHW)
                                {
                                    m.fQ_outg_WP -= hpgenerator.fQ_w_outg_bu.fValue;
                                }
                                if (this.originalBuilding.ResultsGEG20.bIsForBEG21)
                                {
                                    // Only the DHW heat input counts as renewable here.
                                    m.fQ_outg_renewable_BEG = hpgenerator.fQ_w_in.fValue;
                                }
                                this.supplement2Result.Measures.Add(m);
                            }

                        }
                        else if (dhwgenerator is P58HeatGeneratorSorptionHeatPumpComponent)
                        {
                            P58HeatGeneratorSorptionHeatPumpComponent hpgenerator = (P58HeatGeneratorSorptionHeatPumpComponent)dhwgenerator;
                            var m = new Supplement2MeasureHeatPump(supplement2Input.bIsExistingPublicBuilding);
                            m.strGeneratorID = dhwgenerator.strObjectID;
                            m.strGeneratorName = dhwgenerator.strName;
                            m.fQ_outg_WP = dhwgenerator.fQ_outg_w_g.fValue;

                            if (this.originalBuilding.ResultsGEG20.bIsForBEG21)
                            {
                                // Same floored difference as for heating units, using the DHW
                                // quantities only.
                                m.fQ_outg_renewable_BEG = Math.Max(0, dhwgenerator.fQ_outg_w_g.fValue - hpgenerator.Qw_f.fValue - hpgenerator.Qw_aux.fValue);
                            }
                            this.supplement2Result.Measures.Add(m);
                        }
                        else if (dhwgenerator is P6HeatGeneratorHeatPumpComponent)
                        {
                            P6HeatGeneratorHeatPumpComponent hpgenerator = (P6HeatGeneratorHeatPumpComponent)dhwgenerator;
                            var m = new Supplement2MeasureHeatPump(supplement2Input.bIsExistingPublicBuilding);
                            m.strGeneratorID = dhwgenerator.strObjectID;
                            m.strGeneratorName = dhwgenerator.strName;
                            m.fQ_outg_WP = dhwgenerator.fQ_outg_w_g.fValue;
                            if (!hpgenerator.bReheatingElectric)
                            {
                                m.fQ_outg_WP -= hpgenerator.fQ_w_outg_remaining.fValue;
                            }
                            if (this.originalBuilding.ResultsGEG20.bIsForBEG21)
                            {
                                // The remaining DHW heat and the fQ_rv_w_f_WP term are deducted
                                // before flooring at zero.
                                m.fQ_outg_renewable_BEG = Math.Max(0, dhwgenerator.fQ_outg_w_g.fValue - hpgenerator.fQ_w_outg_remaining.fValue - hpgenerator.fQ_rv_w_f_WP.fValue);
                            }

                            this.supplement2Result.Measures.Add(m);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// When the input confirms the boiler is best available technology, this adds biomass
        /// boiler measures for heating and DHW generators. A boiler component counts only with a
        /// matching source category and, for oil and gas, the matching condensing flag. Fuels with
        /// a bio share store the output together with fa_Bio, and EvaluateBiomassBoiler applies
        /// fa_Bio as a weight.
        /// </summary>
        private void CollectDataBiomass()
        {
            //Biomasse
            if (supplement2Input.bBoilerIsBestAvailableTech)
            {
                foreach (P5HeatGenerationUnit generationunit in originalBuilding.UnitHeating.Values)
                {
                    foreach (P58HeatGeneratorComponent heatgenerator in generationunit.Generators)
                    {
                        if (heatgenerator is P58HeatGeneratorBoilerComponent)
                        {
                            P58HeatGeneratorBoiler generator = originalBuilding.GetHeatGeneratorBoiler(heatgenerator.strGeneratorID);
                            var m = new Supplement2MeasureBiomassBoiler(supplement2Input.bIsExistingPublicBuilding);
                            P1EnergySource generatorEnergySource = originalBuilding.GetEnergySource(heatgenerator.strEnergySource);
                            m.strGeneratorID = heatgenerator.strObjectID;
                            m.strGeneratorName = heatgenerator.strName;
                            float ratioCooling = 0;
                            if (generationunit.ResultsEnergy.Annual.fValue > 0)
                            {
                                ratioCooling = generationunit.ResultsEnergy.Annual.fQ_h_r.outg / generationunit.ResultsEnergy.Annual.fValue;
                            }

                            // fZeta_AV is the output-weighted zeta of absorption chillers fed by
                            // this generation unit, or 0 when none are linked.
                            m.fZeta_AV = GetSupplyFactorAbsorptionCooling(heatgenerator, generationunit);
                            // Wood counts in full under fQ_outg_Bio_fest in both modes.
                            if (generatorEnergySource.enumCategory == EnergySourceWood)
                            {
                                m.fQ_outg_Bio_fest = heatgenerator.fQ_outg_g.fValue;
                            }
                            else if (generatorEnergySource.enumCategory == EnergySourceBioOil && ((P58HeatGeneratorBoilerComponent)heatgenerator).bCondensingBoilerLiquid)
                            {
                                // In BEG21 mode bio oil gets no output, yet the measure is still
                                // added below with its oil fields left as constructed.
                                if (!originalBuilding.ResultsGEG20.bIsForBEG21)
                                {
                                    m.fQ_outg_Bio_Oel = heatgenerator.fQ_outg_g.fValue;
                                    m.fa_Bio = 1;
                                }
                            }
                            else if (generatorEnergySource.enumCategory == EnergySourceOilWithBioShare && generatorEnergySource.fa_bio > 0 && ((P58HeatGeneratorBoilerComponent)heatgenerator).bCondensingBoilerLiquid)
                            {
                                if (!originalBuilding.ResultsGEG20.bIsForBEG21)
                                {
                                    m.fQ_outg_Bio_Oel = heatgenerator.fQ_outg_g.fValue;
                                    m.fa_Bio = generatorEnergySource.fa_bio;
                                }
                            }
                            else if (generatorEnergySource.enumCategory == EnergySourceBiogas && ((P58HeatGeneratorBoilerComponent)heatgenerator).bCondensingBoilerGas)
                            {
                                // fa_non_bio stays 1 unless the source names a biogenic component
                                // and has a bio share strictly between 0 and 1; then it is 1 −
                                // fa_bio. Example: fa_bio 0.3 gives 0.7.
                                float fa_non_bio = 1;
                                if (generatorEnergySource.strIDofEnergySourceforBiogenicComponent != null
                                        && generatorEnergySource.strIDofEnergySourceforBiogenicComponent != null
                                        && generatorEnergySource.fa_bio > 0
                                        && generatorEnergySource.fa_bio < 1)
                                {
                                    fa_non_bio = 1 - generatorEnergySource.fa_bio;
                                }



                                // In BEG21 mode the output is scaled by fa_non_bio and also stored
                                // as fa_Bio, and EvaluateBiomassBoiler multiplies by fa_Bio again.
                                // Example: 10 000 with 0.7 is stored as 7 000 and enters fDG_gas's
                                // numerator as 4 900.
                                if (this.originalBuilding.ResultsGEG20.bIsForBEG21)
                                {
                                    m.fQ_outg_Bio_gas = heatgenerator.fQ_outg_g.fValue * fa_non_bio;
                                    m.fa_Bio = fa_non_bio;
                                }
                                else
                                {
                                    m.fQ_outg_Bio_gas = heatgenerator.fQ_outg_g.fValue;
                                    m.fa_Bio = fa_non_bio;
                                }

                            }
                            else if (generatorEnergySource.enumCategory == EnergySourceGasWithBioShare && generatorEnergySource.fa_bio > 0 && ((P58HeatGeneratorBoilerComponent)heatgenerator).bCondensingBoilerGas)
                            {
                                // Gas with a bio share: outside BEG21 the full output is stored
                                // and fa_Bio scales it at evaluation. In BEG21 the output is
                                // already multiplied by fa_bio, and fa_Bio is set as well.
                                if (!originalBuilding.ResultsGEG20.bIsForBEG21)
                                {
                                    m.fQ_outg_Bio_gas = heatgenerator.fQ_outg_g.fValue;
                                    m.fa_Bio = generatorEnergySource.fa_bio;
                                }
                                else
                                {
                                    m.fQ_outg_Bio_gas = heatgenerator.fQ_outg_g.fValue * generatorEnergySource.fa_bio;
                                    m.fa_Bio = generatorEnergySource.fa_bio;
                                }
                            }
                            else
                            {
                                // Any other source, or a boiler without the required condensing
                                // flag, adds no measure.
                                continue;
                            }
                            this.supplement2Result.Measures.Add(m);
                        }
                        else if (heatgenerator is P5HeatGeneratorBiomassManuallyComponent)
                        {
                            // Manually fed biomass generators need no condensing flag and have no
                            // skip branch. A measure is therefore added for each such generator,
                            // with no output set when the source is neither wood, bio oil nor
                            // biogas. Bio oil here uses the source's fa_bio instead of 1.
                            var m = new Supplement2MeasureBiomassBoiler(supplement2Input.bIsExistingPublicBuilding);
                            P1EnergySource generatorEnergySource = originalBuilding.GetEnergySource(heatgenerator.strEnergySource);
                            m.strGeneratorID = heatgenerator.strObjectID;
                            m.strGeneratorName = heatgenerator.strName;
                            if (generatorEnergySource.enumCategory == EnergySourceWood)
                            {
                                m.fQ_outg_Bio_fest = heatgenerator.fQ_outg_g.fValue;
                            }
                            else if (generatorEnergySource.enumCategory == EnergySourceBioOil)
                            {
                                if (!originalBuilding.ResultsGEG20.bIsForBEG21)
                                {
                                    m.fQ_outg_Bio_Oel = heatgenerator.fQ_outg_g.fValue;
                                    m.fa_Bio = generatorEnergySource.fa_bio;
                                }
                            }
                            else if (generatorEnergySource.enumCategory == EnergySourceBiogas)
                            {
                                float fa_non_bio = 1;
                                if (generatorEnergySource.strIDofEnergySourceforBiogenicComponent != null
                                        && generatorEnergySource.strIDofEnergySourceforBiogenicComponent != null
                                        && generatorEnergySource.fa_bio > 0
                                        && generatorEnergySource.fa_bio < 1)
                                {
                                    fa_non_bio = 1 - generatorEnergySource.fa_bio;
                                }


                                if (this.originalBuilding.ResultsGEG20.bIsForBEG21)
                                {
                                    m.fQ_outg_Bio_gas = heatgenerator.fQ_outg_g.fValue * fa_non_bio;
                                    m.fa_Bio = fa_non_bio;

                                }
                                else
                                {
                                    m.fQ_outg_Bio_gas = heatgenerator.fQ_outg_g.fValue;
                                    m.fa_Bio = fa_non_bio;
                                }
                            }
                            this.supplement2Result.Measures.Add(m);
                        }
                    }
                }
                /// TWW
                foreach (P8DHWGenerationUnit generationunit in originalBuilding.UnitDHW.Values)
                {
                    // DHW boilers follow the heating rules with three differences: biogas counts
                    // in full with fa_Bio 1 in both modes, no zeta is determined, and in BEG21
                    // mode gas with a bio share leaves fa_Bio as constructed.
                    foreach (P58HeatGeneratorComponent dhwgenerator in generationunit.Generators)
                    {
                        if (dhwgenerator is P58HeatGeneratorBoilerComponent)
                        {
                            P58HeatGeneratorBoiler generator = originalBuilding.GetHeatGeneratorBoiler(dhwgenerator.strGeneratorID);
                            var m = new Supplement2MeasureBiomassBoiler(supplement2Input.bIsExistingPublicBuilding);
                            P1EnergySource generatorEnergySource = originalBuilding.GetEnergySource(dhwgenerator.strEnergySource);
                            m.strGeneratorID = dhwgenerator.strObjectID;
                            m.strGeneratorName = dhwgenerator.strName;
                            if (generatorEnergySource.enumCategory == EnergySourceWood)
                            {
                                m.fQ_outg_Bio_fest = dhwgenerator.fQ_outg_g.fValue;
                            }
                            else if (generatorEnergySource.enumCategory == EnergySourceBioOil && ((P58HeatGeneratorBoilerComponent)dhwgenerator).bCondensingBoilerLiquid)
                            {
                                if (!originalBuilding.ResultsGEG20.bIsForBEG21)
                                {
                                    m.fQ_outg_Bio_Oel = dhwgenerator.fQ_outg_g.fValue;
                                    m.fa_Bio = 1;
                                }
                            }
                            else if (generatorEnergySource.enumCategory == EnergySourceOilWithBioShare && generatorEnergySource.fa_bio > 0 && ((P58HeatGeneratorBoilerComponent)dhwgenerator).bCondensingBoilerLiquid)
                            {
                                if (!originalBuilding.ResultsGEG20.bIsForBEG21)
                                {
                                    m.fQ_outg_Bio_Oel = dhwgenerator.fQ_outg_g.fValue;
                                    m.fa_Bio = generatorEnergySource.fa_bio;
                                }
                            }
                            else if (generatorEnergySource.enumCategory == EnergySourceBiogas && ((P58HeatGeneratorBoilerComponent)dhwgenerator).bCondensingBoilerGas)
                            {
                                m.fQ_outg_Bio_gas = dhwgenerator.fQ_outg_g.fValue;
                                m.fa_Bio = 1;
                            }
                            else if (generatorEnergySource.enumCategory == EnergySourceGasWithBioShare && generatorEnergySource.fa_bio > 0 && ((P58HeatGeneratorBoilerComponent)dhwgenerator).bCondensingBoilerGas)
                            {
                                if (!originalBuilding.ResultsGEG20.bIsForBEG21)
                                {
                                    m.fQ_outg_Bio_gas = dhwgenerator.fQ_outg_g.fValue;
                                    m.fa_Bio = generatorEnergySource.fa_bio;
                                }
                                else
                                {
                                    m.fQ_outg_Bio_gas = dhwgenerator.fQ_outg_g.fValue * generatorEnergySource.fa_bio;
                                }
                            }
                            else
                            {
                                continue;
                            }
                            this.supplement2Result.Measures.Add(m);
                        }
                    }
                }
            }
        }

        //KWK mit Biogas bzw. biogenem Anteil
        private void CollectDataCoGenBiogas()
        {
            // When the input confirms the CHP is highly efficient, this adds
            // Supplement2MeasureCoGenBiogas for CHP generators burning biogas or gas with a bio
            // share. It must run before CollectDataKWKOther, which skips every generator already
            // recorded here.
            if (supplement2Input.bCoGenIsHighEfficient)
            {
                float bioMassWeightFactor = 0;
                //Raumheizung
                P1EnergySource generatorEnergySource = null;
                foreach (P5HeatGenerationUnit generationunit in originalBuilding.UnitHeating.Values)
                {
                    foreach (P58HeatGeneratorComponent heatgenerator in generationunit.Generators)
                    {
                        if (heatgenerator is P9CombinedHeatPowerGeneration)
                        {
                            generatorEnergySource = originalBuilding.GetEnergySource(heatgenerator.strEnergySource);

                            // BEG21 weight: biogas counts with 1, or with 1 − fa_bio when a
                            // biogenic component is named and fa_bio lies strictly between 0 and
                            // 1. Gas with a bio share counts with fa_bio under the same condition.
                            // Any other case leaves 0, and no measure is added.
                            if (this.originalBuilding.ResultsGEG20.bIsForBEG21)
                            {
                                bioMassWeightFactor = 0;
                                if (generatorEnergySource.enumCategory == EnergySourceBiogas)
                                {
                                    bioMassWeightFactor = 1;
                                    if (generatorEnergySource.strIDofEnergySourceforBiogenicComponent != null
                                        && generatorEnergySource.strIDofEnergySourceforBiogenicComponent != null
                                        && generatorEnergySource.fa_bio > 0
                                        && generatorEnergySource.fa_bio < 1)
                                    {
                                        bioMassWeightFactor = 1 - generatorEnergySource.fa_bio;
                                    }
                                }
                                if (generatorEnergySource.enumCategory == EnergySourceGasWithBioShare)
                                {
                                    if (generatorEnergySource.strIDofEnergySourceforBiogenicComponent != null
                                   && generatorEnergySource.strIDofEnergySourceforBiogenicComponent != null
                                   && generatorEnergySource.fa_bio > 0
                                   && generatorEnergySource.fa_bio < 1)
                                    {
                                        bioMassWeightFactor = generatorEnergySource.fa_bio;
                                    }
                                }
                                if (bioMassWeightFactor > 0)
                                {
                                    var chp = (P9CombinedHeatPowerGeneration)heatgenerator;
                                    var m = new Supplement2MeasureCoGenBiogas(supplement2Input.bIsExistingPublicBuilding);
                                    m.strGeneratorID = heatgenerator.strObjectID;
                                    m.strGeneratorName = heatgenerator.strName;
                                    m.fZeta_AV = GetSupplyFactorAbsorptionCooling(heatgenerator, generationunit);
                                    // Share of the unit's annual output that goes to heat for
                                    // absorption chillers. The cooling share is weighted by zeta,
                                    // and the rest counts as heat. Example: CHP output 50 000,
                                    // ratio 0.2, zeta 0.7 and weight 1 give 7 000 on the cold side
                                    // and 40 000 on the heat side.
                                    m.fRatioAbsorptionCooling = generationunit.ResultsEnergy.Annual.fQ_h_r.outg / generationunit.ResultsEnergy.Annual.fValue;
                                    m.fQ_c_outg_Bio_gas = chp.fQ_h_outg_CHP_a * m.fRatioAbsorptionCooling * m.fZeta_AV * bioMassWeightFactor;
                                    m.fQ_outg_CHP = chp.fQ_h_outg_CHP_a * (1 - m.fRatioAbsorptionCooling) * bioMassWeightFactor;
                                    m.fa_Bio = bioMassWeightFactor;

                                    this.supplement2Result.Measures.Add(m);
                                }
                            }
                            else
                            {
                                // Outside BEG21 mode biogas weighs 1 and gas with a bio share
                                // weighs fa_bio, capped at 1. A weight of 0.01 or less adds no
                                // measure.
                                float bioMassWeightFactor2 = 0;
                                if (generatorEnergySource.enumCategory == EnergySourceBiogas)
                                {
                                    bioMassWeightFactor2 = 1;
                                }
                                if (generatorEnergySource.enumCategory == EnergySourceGasWithBioShare && generatorEnergySource.fa_bio > 0)
                                {
                                    bioMassWeightFactor2 = generatorEnergySource.fa_bio;
                                }
                                if (bioMassWeightFactor2 > 1)
                                {
                                    bioMassWeightFactor2 = 1;
                                }
                                if (bioMassWeightFactor2 > 0.01) //Biogas bzw. biogener Anteil
                                {
                                    var chp = (P9CombinedHeatPowerGeneration)heatgenerator;
                                    var m = new Supplement2MeasureCoGenBiogas(supplement2Input.bIsExistingPublicBuilding);
                                    m.strGeneratorID = heatgenerator.strObjectID;
                                    m.strGeneratorName = heatgenerator.strName;
                                    m.fZeta_AV = GetSupplyFactorAbsorptionCooling(heatgenerator, generationunit);
                                    m.fRatioAbsorptionCooling = generationunit.ResultsEnergy.Annual.fQ_h_r.outg / generationunit.ResultsEnergy.Annual.fValue;
                                    m.fQ_c_outg_Bio_gas = chp.fQ_h_outg_CHP_a * m.fRatioAbsorptionCooling * m.fZeta_AV * bioMassWeightFactor2;
                                    m.fQ_outg_CHP = chp.fQ_h_outg_CHP_a * (1 - m.fRatioAbsorptionCooling) * bioMassWeightFactor2;
                                    m.fa_Bio = bioMassWeightFactor2;

                                    this.supplement2Result.Measures.Add(m);
                                }
                            }
                        }
                    }
                }
                /// TWW
                foreach (P8DHWGenerationUnit generationunit in originalBuilding.UnitDHW.Values)
                {
                    foreach (P58HeatGeneratorComponent dhwgenerator in generationunit.Generators)
                    {
                        // The energy source is fetched for every DHW generator, before the CHP
                        // type check.
                        generatorEnergySource = originalBuilding.GetEnergySource(dhwgenerator.strEnergySource);
                        if (this.originalBuilding.ResultsGEG20.bIsForBEG21)
                        {
                            // DHW CHPs have no absorption-cooling split: the whole CHP heat output
                            // is weighted.
                            if (dhwgenerator is P9CombinedHeatPowerGeneration)
                            {
                                if (generatorEnergySource.enumCategory == EnergySourceBiogas || generatorEnergySource.enumCategory == EnergySourceGasWithBioShare)
                                {
                                    P9CombinedHeatPowerGeneration chp = (P9CombinedHeatPowerGeneration)dhwgenerator;
                                    var m = new Supplement2MeasureCoGenBiogas(supplement2Input.bIsExistingPublicBuilding);
                                    m.strGeneratorID = dhwgenerator.strObjectID;
                                    m.strGeneratorName = dhwgenerator.strName;
                                    bioMassWeightFactor = 1;
                                    if (generatorEnergySource.strIDofEnergySourceforBiogenicComponent != null
                                            && generatorEnergySource.strIDofEnergySourceforBiogenicComponent != null
                                            && generatorEnergySource.fa_bio > 0
                                            && generatorEnergySource.fa_bio < 1)
                                    {
                                        bioMassWeightFactor = 1 - generatorEnergySource.fa_bio;

                                    }
                                    m.fQ_outg_CHP = chp.fQ_h_outg_CHP_a * bioMassWeightFactor;
                                    m.fa_Bio = bioMassWeightFactor;
                                    this.supplement2Result.Measures.Add(m);
                                }
                            }
                        }
                        else
                        {
                            // Outside BEG21 mode only pure biogas DHW CHPs count, with full output
                            // and fa_Bio left as constructed.
                            if (dhwgenerator is P9CombinedHeatPowerGeneration && generatorEnergySource.enumCategory == EnergySourceBiogas)
                            {
                                P9CombinedHeatPowerGeneration chp = (P9CombinedHeatPowerGeneration)dhwgenerator;
                                var m = new Supplement2MeasureCoGenBiogas(supplement2Input.bIsExistingPublicBuilding);
                                m.strGeneratorID = dhwgenerator.strObjectID;
                                m.strGeneratorName = dhwgenerator.strName;
                                m.fQ_outg_CHP = chp.fQ_h_outg_CHP_a;
                                this.supplement2Result.Measures.Add(m);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear search of the recorded measures for a biogas CHP measure with this generator ID.
        /// CollectDataKWKOther uses it so that one CHP isn't counted twice.
        /// </summary>
        private bool IsCoGenBiogasMeasure(string strGeneratorID)
        {
            foreach (Supplement2Measure item in supplement2Result.Measures)
            {
                if (item is Supplement2MeasureCoGenBiogas && item.strGeneratorID == strGeneratorID)
                {
                    return true;
                }
            }
            return false;
        }

        //KWK sonstige 
        protected internal virtual void CollectDataKWKOther()
        {
            // For highly efficient CHPs that are not already recorded as biogas CHP and don't burn
            // biogas, this adds a Supplement2MeasureCoGenOther. The source category decides
            // whether the output goes to the solid, oil or gas field; categories not listed add a
            // measure without output. Heating CHPs split their output by absorption-cooling ratio,
            // while DHW CHPs use the full output.
            if (supplement2Input.bCoGenIsHighEfficient)
            {
                P1EnergySource generatorEnergySource = null;
                float bioMassWeightFactor = 0;
                foreach (P5HeatGenerationUnit generationunit in originalBuilding.UnitHeating.Values)
                {
                    foreach (P58HeatGeneratorComponent heatgenerator in generationunit.Generators)
                    {
                        //bereits als Biogas-KWK erfasst
                        if (this.IsCoGenBiogasMeasure(heatgenerator.strObjectID))
                        {
                            continue;
                        }
                        if (heatgenerator is P9CombinedHeatPowerGeneration)
                        {
                            generatorEnergySource = originalBuilding.GetEnergySource(heatgenerator.strEnergySource);
                            if (generatorEnergySource.enumCategory != EnergySourceBiogas)
                            {
                                // Holds 1 − fa_bio when fa_bio lies strictly between 0 and 1, else
                                // 0. The bio-share branches below test this value before replacing
                                // it with fa_bio.
                                bioMassWeightFactor = 0;
                                if (generatorEnergySource.fa_bio > 0 && generatorEnergySource.fa_bio < 1)
                                {
                                    bioMassWeightFactor = 1 - generatorEnergySource.fa_bio;
                                }
                                var chp = (P9CombinedHeatPowerGeneration)heatgenerator;
                                var m = new Supplement2MeasureCoGenOther(supplement2Input.bIsExistingPublicBuilding, chp.enumCHPType == CHPTypeStirling);
                                m.strGeneratorID = heatgenerator.strObjectID;
                                m.strGeneratorName = heatgenerator.strName;
                                m.IsForHeating = true;
                                m.fZeta_AV = GetSupplyFactorAbsorptionCooling(heatgenerator, generationunit);
                                m.fRatioAbsorptionCooling = generationunit.ResultsEnergy.Annual.fQ_h_r.outg / generationunit.ResultsEnergy.Annual.fValue;
                                if (generatorEnergySource.enumCategory == EnergySourceWood)
                                {
                                    // Heating CHP output is reduced for the part sent to
                                    // absorption chillers, using the factor ratio × zeta + (1 −
                                    // ratio). Example: ratio 0.2 and zeta 0.7 give 0.14 + 0.8 =
                                    // 0.94.
                                    m.fQ_outg_SolidKWK = chp.fQ_h_outg_CHP_a * ((m.fRatioAbsorptionCooling * m.fZeta_AV) + (1 - m.fRatioAbsorptionCooling));

                                }
                                else if (generatorEnergySource.enumCategory == EnergySourceBioOil)
                                {
                                    if (!originalBuilding.ResultsGEG20.bIsForBEG21)
                                    {
                                        m.fQ_outg_OilKWK = chp.fQ_h_outg_CHP_a * ((m.fRatioAbsorptionCooling * m.fZeta_AV) + (1 - m.fRatioAbsorptionCooling));

                                    }
                                }
                                else if (generatorEnergySource.enumCategory == EnergySourceNonRenewable)
                                {
                                    // Non-renewable fuel is recorded in the oil field.
                                    m.fQ_outg_OilKWK = chp.fQ_h_outg_CHP_a * ((m.fRatioAbsorptionCooling * m.fZeta_AV) + (1 - m.fRatioAbsorptionCooling));
                                }
                                else if (generatorEnergySource.enumCategory == EnergySourceGasWithBioShare)
                                {
                                    // BEG21: no measure when 1 − fa_bio is below 0.01, which
                                    // covers fa_bio at or below 0, at or above 1, and above 0.99.
                                    // Otherwise the output is scaled by fa_bio. Example: fa_bio
                                    // 0.3 gives a check value of 0.7, which passes, and the output
                                    // is multiplied by 0.3.
                                    if (this.originalBuilding.ResultsGEG20.bIsForBEG21)
                                    {
                                        if (bioMassWeightFactor < 0.01)
                                        {
                                            continue;
                                        }
                                        bioMassWeightFactor = generatorEnergySource.fa_bio;
                                        m.fQ_outg_GasKWK = chp.fQ_h_outg_CHP_a * ((m.fRatioAbsorptionCooling * m.fZeta_AV) + (1 - m.fRatioAbsorptionCooling)) * bioMassWeightFactor;
                                    }
                                    else
                                    {
                                        m.fQ_outg_GasKWK = chp.fQ_h_outg_CHP_a * ((m.fRatioAbsorptionCooling * m.fZeta_AV) + (1 - m.fRatioAbsorptionCooling));
                                    }

                                }
                                else if (generatorEnergySource.enumCategory == EnergySourceOilWithBioShare)
                                {
                                    // Oil with a bio share follows the same BEG21 test and scaling
                                    // as gas, stored in the oil field.
                                    if (this.originalBuilding.ResultsGEG20.bIsForBEG21)
                                    {
                                        if (bioMassWeightFactor < 0.01)
                                        {
                                            continue;
                                        }
                                        bioMassWeightFactor = generatorEnergySource.fa_bio;
                                        m.fQ_outg_OilKWK = chp.fQ_h_outg_CHP_a * ((m.fRatioAbsorptionCooling * m.fZeta_AV) + (1 - m.fRatioAbsorptionCooling)) * bioMassWeightFactor;
                                    }
                                    else
                                    {
                                        m.fQ_outg_OilKWK = chp.fQ_h_outg_CHP_a * ((m.fRatioAbsorptionCooling * m.fZeta_AV) + (1 - m.fRatioAbsorptionCooling));
                                    }
                                }
                                else if (generatorEnergySource.enumCategory == EnergySourceSolidFuel)
                                {
                                    m.fQ_outg_SolidKWK = chp.fQ_h_outg_CHP_a * ((m.fRatioAbsorptionCooling * m.fZeta_AV) + (1 - m.fRatioAbsorptionCooling));
                                }

                                // fa_Bio is not set in the heating loop, so EvaluateCoGenOther
                                // uses whatever fa_Bio the new measure holds.
                                this.supplement2Result.Measures.Add(m);
                            }
                        }
                    }
                }
                /// TWW
                foreach (P8DHWGenerationUnit generationunit in originalBuilding.UnitDHW.Values)
                {
                    foreach (P58HeatGeneratorComponent dhwgenerator in generationunit.Generators)
                    {
                        //bereits als Biogas-KWK erfasst
                        if (this.IsCoGenBiogasMeasure(dhwgenerator.strObjectID))
                        {
                            continue;
                        }
                        if (dhwgenerator is P9CombinedHeatPowerGeneration)
                        {
                            generatorEnergySource = originalBuilding.GetEnergySource(dhwgenerator.strEnergySource);
                            if (generatorEnergySource.enumCategory != EnergySourceBiogas)
                            {
                                bioMassWeightFactor = 0;
                                if (generatorEnergySource.fa_bio > 0 && generatorEnergySource.fa_bio < 1)
                                {
                                    bioMassWeightFactor = 1 - generatorEnergySource.fa_bio;
                                }
                                var chp = (P9CombinedHeatPowerGeneration)dhwgenerator;
                                var m = new Supplement2MeasureCoGenOther(supplement2Input.bIsExistingPublicBuilding, chp.enumCHPType == CHPTypeStirling);
                                m.strGeneratorID = dhwgenerator.strObjectID;
                                m.strGeneratorName = dhwgenerator.strName;
                                // DHW CHPs use the whole fQ_h_outg_CHP_a, without an
                                // absorption-cooling split.
                                m.IsForDHW = true;
                                if (generatorEnergySource.enumCategory == EnergySourceWood)
                                {
                                    m.fQ_outg_SolidKWK = chp.fQ_h_outg_CHP_a;
                                }
                                else if (generatorEnergySource.enumCategory == EnergySourceBioOil)
                                {
                                    if (!originalBuilding.ResultsGEG20.bIsForBEG21)
                                    {
                                        m.fQ_outg_OilKWK = chp.fQ_h_outg_CHP_a;
                                    }
                                }
                                else if (generatorEnergySource.enumCategory == EnergySourceNonRenewable)
                                {
                                    m.fQ_outg_OilKWK = chp.fQ_h_outg_CHP_a;
                                }
                                else if (generatorEnergySource.enumCategory == EnergySourceGasWithBioShare)
                                {
                                    if (this.originalBuilding.ResultsGEG20.bIsForBEG21)
                                    {
                                        // In DHW units, this tests 1 − fa_bio of this generator's
                                        // own source, or 0.
                                        if (bioMassWeightFactor < 0.01)
                                        {
                                            continue;
                                        }
                                        bioMassWeightFactor = generatorEnergySource.fa_bio;
                                        m.fQ_outg_GasKWK = chp.fQ_h_outg_CHP_a * bioMassWeightFactor;
                                    }
                                    else
                                    {
                                        m.fQ_outg_GasKWK = chp.fQ_h_outg_CHP_a;
                                    }
                                }
                                else if (generatorEnergySource.enumCategory == EnergySourceOilWithBioShare)
                                {
                                    if (this.originalBuilding.ResultsGEG20.bIsForBEG21)
                                    {
                                        if (bioMassWeightFactor < 0.01)
                                        {
                                            continue;
                                        }
                                        bioMassWeightFactor = generatorEnergySource.fa_bio;
                                        m.fQ_outg_OilKWK = chp.fQ_h_outg_CHP_a * bioMassWeightFactor;
                                    }
                                    else
                                    {
                                        m.fQ_outg_OilKWK = chp.fQ_h_outg_CHP_a;
                                    }

                                }
                                else if (generatorEnergySource.enumCategory == EnergySourceSolidFuel)
                                {
                                    m.fQ_outg_SolidKWK = chp.fQ_h_outg_CHP_a;
                                }
                                // Unlike the heating loop, DHW measures carry the source's fa_bio,
                                // which EvaluateCoGenOther applies as (1 − fa_Bio) to the gas
                                // field only.
                                m.fa_Bio = generatorEnergySource.fa_bio;
                                this.supplement2Result.Measures.Add(m);
                            }
                        }
                    }
                }
            }
        }

        //Solarthermie
        private void CollectDataSolar()
        {
            // When bSolarKeymark is set, this adds one solar measure per solar generator with its
            // yields and sums the collector areas. For residential buildings outside BEG21 mode it
            // adds one more measure if the total area meets the requirement per m² of fA_N.
            if (supplement2Input.bSolarKeymark)
            {
                float collectorAreaTot = 0;
                foreach (P5HeatGenerationUnit generationunit in originalBuilding.UnitHeating.Values)
                {
                    foreach (P58HeatGeneratorComponent heatgenerator in generationunit.Generators)
                    {
                        if (heatgenerator is P58HeatGeneratorSolarComponent)
                        {
                            var m = new Supplement2MeasureSolar();
                            P58HeatGeneratorSolarComponent solarheatgenerator = (P58HeatGeneratorSolarComponent)heatgenerator;
                            m.strGeneratorID = heatgenerator.strObjectID;
                            m.strGeneratorName = heatgenerator.strName;
                            m.fZeta_AV = GetSupplyFactorAbsorptionCooling(heatgenerator, generationunit);
                            // Solar heating yield is split like CHP output: (1 − ratio) counts as
                            // heat and ratio × zeta as cold. Example: fQ_h_sol 4 000, ratio 0.25
                            // and zeta 0.6 give 3 000 heat and 600 cold.
                            m.fRatioAbsorptionCooling = generationunit.ResultsEnergy.Annual.fQ_h_r.outg / generationunit.ResultsEnergy.Annual.fValue;
                            m.fQ_w_sol = solarheatgenerator.fQ_w_sol.fValue;
                            m.fQ_h_sol = solarheatgenerator.fQ_h_sol.fValue * (1 - m.fRatioAbsorptionCooling);
                            m.fQ_c_outg_sol = solarheatgenerator.fQ_h_sol.fValue * m.fRatioAbsorptionCooling * m.fZeta_AV;

                            supplement2Result.Measures.Add(m);
                            // fA_c of every solar generator in heating and DHW units goes into one
                            // total for the area test below.
                            collectorAreaTot += solarheatgenerator.fA_c;
                        }
                    }
                }
                /// TWW
                foreach (P8DHWGenerationUnit generationunit in originalBuilding.UnitDHW.Values)
                {
                    foreach (P58HeatGeneratorComponent dhwgenerator in generationunit.Generators)
                    {
                        if (dhwgenerator is P58HeatGeneratorSolarComponent)
                        {
                            var m = new Supplement2MeasureSolar();
                            P58HeatGeneratorSolarComponent solardhwgenerator = (P58HeatGeneratorSolarComponent)dhwgenerator;
                            m.strGeneratorID = dhwgenerator.strObjectID;
                            m.strGeneratorName = dhwgenerator.strName;
                            m.fQ_w_sol = solardhwgenerator.fQ_w_sol.fValue;
                            supplement2Result.Measures.Add(m);
                            collectorAreaTot += solardhwgenerator.fA_c;
                        }
                    }
                }

                // Area test, only for residential buildings outside BEG21 mode, and only when
                // Calculate found a residential zone.
                if (isResidential && !originalBuilding.ResultsGEG20.bIsForBEG21 && residentialZone != null)
                {
                    // sn_we of 2 or less: 0.04 m² of collector per m² of fA_N. Example: fA_N 150
                    // requires 6 m²; 7 m² adds the area measure, 5 m² adds none, and the
                    // per-generator measures stay either way.
                    if (residentialZone.Geometry.sn_we <= 2)
                    {
                        //Solar 0,04 qm pro qm Nutzfläche
                        if (collectorAreaTot >= resultsGeg20.Residential.fA_N * 0.04f)
                        {
                            var m = new Supplement2MeasureSolar();
                            m.fA_c_total = collectorAreaTot;
                            m.fA_c_required = resultsGeg20.Residential.fA_N * 0.04f;
                            this.supplement2Result.Measures.Add(m);
                        }
                    }
                    else
                    {
                        //Solar 0,03 qm pro qm Nutzfläche
                        if (collectorAreaTot >= resultsGeg20.Residential.fA_N * 0.03f)
                        {
                            // Above 2, the requirement is 0.03 m² per m², so fA_N 150 requires 4.5
                            // m².
                            var m = new Supplement2MeasureSolar();
                            m.fA_c_total = collectorAreaTot;
                            m.fA_c_required = resultsGeg20.Residential.fA_N * 0.03f;
                            this.supplement2Result.Measures.Add(m);
                        }
                    }
                }
            }
        }

        //Fernwärme/-kälte
        private void CollectDataDistrictHeatingCooling()
        {
            //Raumheizung
            foreach (P5HeatGenerationUnit generationunit in originalBuilding.UnitHeating.Values)
            {
                // Adds a district measure for every district-heating generator in heating and DHW
                // units and for every compression chiller flagged as district cooling. In BEG21
                // mode the renewable share fEG comes from the source's fa_bio. Otherwise it comes
                // from the source's GEG value when bUseEnergySourcesEG is set, and from the user's
                // district heating or cooling value when it isn't.
                foreach (P58HeatGeneratorComponent heatgenerator in generationunit.Generators)
                {
                    if (heatgenerator is P58HeatGeneratorDistrictComponent)
                    {
                        var m = new Supplement2MeasureDistrictHeatingCooling();
                        m.IsForHeating = true;
                        m.strGeneratorID = heatgenerator.strObjectID;
                        m.strGeneratorName = heatgenerator.strName;
                        m.fQ_outg_NFW = heatgenerator.fQ_outg_g.fValue;

                        if (originalBuilding.ResultsGEG20.bIsForBEG21)
                        {
                            P1EnergySource generatorEnergySource = this.originalBuilding.GetEnergySource(heatgenerator.strEnergySource);
                            if (generatorEnergySource != null)
                            {
                                m.fEG = generatorEnergySource.fa_bio;
                            }
                            else
                            {
                                m.fEG = 0;
                            }
                        }
                        else if (supplement2Input.bUseEnergySourcesEG)
                        {
                            P1EnergySource generatorEnergySource = originalBuilding.GetEnergySource(heatgenerator.strEnergySource);
                            // If the source is not found, fEG keeps the value the new measure
                            // holds.
                            if (generatorEnergySource != null)
                            {
                                m.fEG = generatorEnergySource.fEGforGEGforDistrictHeatingCooling;
                            }
                        }
                        else
                        {
                            m.fEG = supplement2Input.fEG_DistrictHeating;
                        }

                        // Heating measures are kept only with a positive fEG; the DHW and cooling
                        // loops below add theirs without this test.
                        if (m.fEG > 0)
                        {
                            supplement2Result.Measures.Add(m);
                        }
                    }
                }
            }

            /// TWW
            foreach (P8DHWGenerationUnit generationunit in originalBuilding.UnitDHW.Values)
            {
                foreach (P58HeatGeneratorComponent dhwgenerator in generationunit.Generators)
                {
                    if (dhwgenerator is P58HeatGeneratorDistrictComponent)
                    {
                        var m = new Supplement2MeasureDistrictHeatingCooling();
                        m.IsForDHW = true;
                        m.strGeneratorID = dhwgenerator.strObjectID;
                        m.strGeneratorName = dhwgenerator.strName;
                        m.fQ_outg_NFW = dhwgenerator.fQ_outg_g.fValue;

                        if (originalBuilding.ResultsGEG20.bIsForBEG21)
                        {
                            P1EnergySource generatorEnergySource = this.originalBuilding.GetEnergySource(dhwgenerator.strEnergySource);
                            if (generatorEnergySource != null)
                            {
                                m.fEG = generatorEnergySource.fa_bio;
                            }
                            else
                            {
                                m.fEG = 0;
                            }
                        }
                        else if (supplement2Input.bUseEnergySourcesEG)
                        {
                            P1EnergySource generatorEnergySource = originalBuilding.GetEnergySource(dhwgenerator.strEnergySource);
                            if (generatorEnergySource != null)
                            {
                                m.fEG = generatorEnergySource.fEGforGEGforDistrictHeatingCooling;
                            }
                        }
                        else
                        {
                            m.fEG = supplement2Input.fEG_DistrictHeating;
                        }

                        supplement2Result.Measures.Add(m);
                    }
                }
            }

            //Klimakälte
            foreach (P7ColdGenerationUnit generationunit in calculationBuilding.UnitCooling.Values)
            {
                // Cooling is read from calculationBuilding, while heating and DHW are read from
                // originalBuilding.
                foreach (P7ColdGeneratorComponent coldgenerator in generationunit.Generators)
                {
                    if (coldgenerator is P7ColdGeneratorComponentCompressionChiller)
                    {
                        if (((P7ColdGeneratorComponentCompressionChiller)coldgenerator).bIsDistrictCooling)
                        {
                            var m = new Supplement2MeasureDistrictHeatingCooling();
                            m.IsForCooling = true;
                            m.fQ_outg_FK = coldgenerator.fQ_C_outg.fValue;
                            if (originalBuilding.ResultsGEG20.bIsForBEG21)
                            {
                                P1EnergySource generatorEnergySource = this.originalBuilding.GetEnergySource(coldgenerator.strEnergySource);
                                if (generatorEnergySource != null)
                                {
                                    m.fEG = generatorEnergySource.fa_bio;
                                }
                                else
                                {
                                    m.fEG = 0;
                                }
                            }
                            else if (supplement2Input.bUseEnergySourcesEG)
                            {
                                P1EnergySource generatorEnergySource = originalBuilding.GetEnergySource(coldgenerator.strEnergySource);
                                if (generatorEnergySource != null)
                                {
                                    m.fEG = generatorEnergySource.fEGforGEGforDistrictHeatingCooling;
                                }
                            }
                            else
                            {
                                m.fEG = supplement2Input.fEG_DistrictCooling;
                            }
                            supplement2Result.Measures.Add(m);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends each measure to its Evaluate method by type, and each method adds its share to a
        /// per-category fEG field of the result. The fQ_outg_renewable_BEG values of all but EnEV
        /// and heat-recovery measures are summed. The method needs fQ_outg from
        /// CalculateTotalOutput. Because of the else-if chain, a measure is evaluated once, by the
        /// first type it matches.
        /// </summary>
        private void EvaluateMeasures(DIN18599Building mBuildingOriginal, Supplement2Result mSupplement2Result)
        {
            foreach (Supplement2Measure item in mSupplement2Result.Measures)
            {
                if (item is Supplement2MeasureBiomassBoiler)
                {
                    this.EvaluateBiomassBoiler(item as Supplement2MeasureBiomassBoiler, mSupplement2Result);
                    mSupplement2Result.fQ_outg_Renewable += (item as Supplement2MeasureBiomassBoiler).fQ_outg_renewable_BEG;
                }
                else if (item is Supplement2MeasureCoGenBiogas)
                {
                    this.EvaluateCoGenBiogas(item as Supplement2MeasureCoGenBiogas, mSupplement2Result);
                    mSupplement2Result.fQ_outg_Renewable += (item as Supplement2MeasureCoGenBiogas).fQ_outg_renewable_BEG;
                }
                else if (item is Supplement2MeasureCoGenOther)
                {
                    this.EvaluateCoGenOther(item as Supplement2MeasureCoGenOther, mSupplement2Result);
                    mSupplement2Result.fQ_outg_Renewable += (item as Supplement2MeasureCoGenOther).fQ_outg_renewable_BEG;
                }
                else if (item is Supplement2MeasureEnEV)
                {
                    this.EvaluateEnEV(item as Supplement2MeasureEnEV, mSupplement2Result);
                }
                else if (item is Supplement2MeasureHeatPump)
                {
                    this.EvaluateHeatPump(item as Supplement2MeasureHeatPump, mSupplement2Result);
                    mSupplement2Result.fQ_outg_Renewable += (item as Supplement2MeasureHeatPump).fQ_outg_renewable_BEG;
                }
                else if (item is Supplement2MeasureHeatRecovery)
                {
                    this.EvaluateHeatRecovery(item as Supplement2MeasureHeatRecovery, mSupplement2Result);
                }
                else if (item is Supplement2MeasureRegCooling)
                {
                    this.EvaluateRegCooling(item as Supplement2MeasureRegCooling, mSupplement2Result);
                    mSupplement2Result.fQ_outg_Renewable += (item as Supplement2MeasureRegCooling).fQ_outg_renewable_BEG;
                }
                else if (item is Supplement2MeasureSolar)
                {
                    this.EvaluateSolar(mBuildingOriginal, item as Supplement2MeasureSolar, mSupplement2Result);
                    mSupplement2Result.fQ_outg_Renewable += (item as Supplement2MeasureSolar).fQ_outg_renewable_BEG;
                }
                else if (item is Supplement2MeasureDistrictHeatingCooling)
                {
                    EvaluateDistrictHeatingCooling(item as Supplement2MeasureDistrictHeatingCooling, mSupplement2Result);
                    mSupplement2Result.fQ_outg_Renewable += (item as Supplement2MeasureDistrictHeatingCooling).fQ_outg_renewable_BEG;
                }
                else if (item is Supplement2MeasureElectricity)
                {
                    this.EvaluateElectricity(item as Supplement2MeasureElectricity, mSupplement2Result);
                    mSupplement2Result.fQ_outg_Renewable += (item as Supplement2MeasureElectricity).fQ_outg_renewable_BEG;
                }
            }
            // Twelve category shares are summed, and the supplement is fulfilled at 1 or more.
            // Example: fEG_WP 0.6 and fEG_Solar 0.5 give 1.1, which is fulfilled.
            mSupplement2Result.fEG_total = mSupplement2Result.fEG_Bio_fest + mSupplement2Result.fEG_Bio_gasKWK + mSupplement2Result.fEG_Bio_oel + mSupplement2Result.fEG_EnEV + mSupplement2Result.fEG_FK + mSupplement2Result.fEG_KWK + mSupplement2Result.fEG_NFW + mSupplement2Result.fEG_regK + mSupplement2Result.fEG_Solar + mSupplement2Result.fEG_WP + mSupplement2Result.fEG_Electricity + mSupplement2Result.fEG_WRG;
            mSupplement2Result.bSupplement2Fulfilled = mSupplement2Result.fEG_total >= 1f;
            //öffentliche Gebäude mit Ausnahme
            if (supplement2Input.bIsExistingPublicBuilding && supplement2Input.bPublicBuildingWithException)
            {
                // An existing public building with an exception counts as fulfilled whatever the
                // sum.
                mSupplement2Result.bSupplement2Fulfilled = true;
            }
            // In BEG21 mode the renewable ratio is formed only when fQ_outg exceeds 0.01;
            // otherwise fRatio_Renewable is left unchanged.
            if (this.originalBuilding.ResultsGEG20.bIsForBEG21 && mSupplement2Result.fQ_outg > 0.01f)
            {
                mSupplement2Result.fRatio_Renewable = mSupplement2Result.fQ_outg_Renewable / mSupplement2Result.fQ_outg;
            }
        }

        //Fernwärme und Fernkälte
        private void EvaluateDistrictHeatingCooling(Supplement2MeasureDistrictHeatingCooling m, Supplement2Result mSupplement2Result)
        {
            // Heating and cooling parts are evaluated alike: the share of fQ_outg times fEG,
            // counted only when fEG exceeds 0.5. Example: fQ_outg_NFW 30 000, fQ_outg 100 000 and
            // fEG 0.8 give fDG_NFW 0.3 and add 0.24 to fEG_NFW. With fEG exactly 0.5, nothing is
            // added and the note is set.
            m.fDG_NFW = m.fQ_outg_NFW / mSupplement2Result.fQ_outg;
            m.fQ_outg_renewable_NFW = m.fQ_outg_NFW * m.fEG;
            if (m.fEG > 0.5)
            {
                mSupplement2Result.fEG_NFW += m.fDG_NFW * m.fEG;
            }
            else
            {
                m.strAdditionalInformation = "Anteil erneuerbarer Energien aus dem Wärmenetz erfüllt nicht den Mindestanteil von 50% nach GEG §44";
            }

            m.fDG_FK = m.fQ_outg_FK / mSupplement2Result.fQ_outg;
            m.fQ_outg_renewable_FK = m.fQ_outg_FK * m.fEG;
            if (m.fEG > 0.5)
            {
                mSupplement2Result.fEG_FK += m.fDG_FK * m.fEG;
            }
            else
            {
                m.strAdditionalInformation = "Anteil erneuerbarer Energien aus dem Kältenetz erfüllt nicht den Mindestanteil von 50% nach GEG §44";
            }

            // fDG is the sum of both parts, and fPA is the reciprocal of fEG, e.g. 1.25 for fEG
            // 0.8.
            m.fDG = m.fDG_FK + m.fDG_NFW;
            m.fPA = 1f / m.fEG;
        }

        //Solarthermie
        private void EvaluateSolar(DIN18599Building mBuildingOriginal, Supplement2MeasureSolar m, Supplement2Result mSupplement2Result)
        {
            // BEG21: every solar measure counts by its yield share divided by fPA.
            // CollectDataSolar adds no area measure in this mode.
            if (mBuildingOriginal.ResultsGEG20.bIsForBEG21)
            {
                m.fQ_Solar = m.fQ_h_sol + m.fQ_w_sol + m.fQ_c_outg_sol;
                m.fDG = m.fQ_Solar / mSupplement2Result.fQ_outg;
                mSupplement2Result.fEG_Solar += m.fDG / m.fPA;
                return;
            }
            // Area measure: meeting the area requirement lifts fEG_Solar to at least 1, and a
            // larger yield sum is kept. Because the area measure is added last, a yield sum of 0.4
            // ends at 1, while 1.3 stays 1.3.
            if (m.fA_c_total > 0)
            {
                m.fDG = m.fPA;
                if (mSupplement2Result.fEG_Solar < 1)
                {
                    mSupplement2Result.fEG_Solar = 1;
                }
            }
            else
            {
                // Yield measure: heat, DHW and absorption-cold yields over fQ_outg. Example: 9 000
                // over 60 000 gives fDG 0.15.
                m.fQ_Solar = m.fQ_h_sol + m.fQ_w_sol + m.fQ_c_outg_sol;
                m.fDG = m.fQ_Solar / mSupplement2Result.fQ_outg;
                mSupplement2Result.fEG_Solar += m.fDG / m.fPA;
            }
        }

        //Strom aus Erneuerbaren Energien
        private void EvaluateElectricity(Supplement2MeasureElectricity m, Supplement2Result mSupplement2Result)
        {
            // A measure carrying installed power (it passed the size test in
            // CollectDataElectricity) gets fDG = fPA and so adds fPA / fPA. Otherwise the used or
            // credited PV energy is taken as a share of fQ_outg.
            if (m.fP_Total > 0)
            {
                m.fDG = m.fPA;
                mSupplement2Result.fEG_Electricity += m.fDG / m.fPA;
            }
            else
            {
                m.fDG = m.fQ_outg_PV / mSupplement2Result.fQ_outg;
                mSupplement2Result.fEG_Electricity += m.fDG / m.fPA;
            }
        }

        //Regenerative Kühlung
        private void EvaluateRegCooling(Supplement2MeasureRegCooling m, Supplement2Result mSupplement2Result)
        {
            // Regenerative cold as a share of fQ_outg, divided by fPA; several ground-source
            // generators add up.
            m.fDG = m.fQ_outg_regK / mSupplement2Result.fQ_outg;
            mSupplement2Result.fEG_regK += m.fDG / m.fPA;
        }

        //Wärmepumpen
        private void EvaluateHeatPump(Supplement2MeasureHeatPump m, Supplement2Result mSupplement2Result)
        {
            // Example: fQ_outg_WP 23 000 over fQ_outg 50 000 gives fDG 0.46, which adds 0.46 / fPA
            // to fEG_WP.
            m.fDG = m.fQ_outg_WP / mSupplement2Result.fQ_outg;
            mSupplement2Result.fEG_WP += m.fDG / m.fPA;
        }

        //Abwärmenutzung/Wärmerückgewinnung
        private void EvaluateHeatRecovery(Supplement2MeasureHeatRecovery m, Supplement2Result mSupplement2Result)
        {
            // Share of output saved by heat recovery. Example: 100 000 without recovery and 80 000
            // with it give 0.2.
            m.fDG = (mSupplement2Result.fQ_outg - m.fQ_outg_mitWRG) / mSupplement2Result.fQ_outg;
            mSupplement2Result.fEG_WRG += m.fDG / m.fPA;
        }

        /// <summary>
        /// Unterschreitung der Anforderungen an den baulichen Wärmeschutz
        /// </summary>
        /// <param name="m"></param>
        /// <param name="mSupplement2Result"></param>
        protected internal void EvaluateEnEV(Supplement2MeasureEnEV m, Supplement2Result mSupplement2Result)
        {
            // Existing public buildings: the largest U ratio (or the H_T ratio for residential
            // buildings) and the primary energy share decide. The result replaces fEG_EnEV instead
            // of adding to it.
            if (supplement2Input.bIsExistingPublicBuilding)
            {
                float UMax = 0;
                // Only non-residential measures set MeanUValue data, so residential measures use
                // the H_T ratio instead.
                if (isResidential)
                {
                    UMax = m.fHT_Ist / m.fHT_Ref;
                }
                else
                {
                    UMax = GetMaxUValueRatio(UMax, m.MeanUValueLowTemperature.OpaqueCEsToOutside);
                    UMax = GetMaxUValueRatio(UMax, m.MeanUValueLowTemperature.Rooflights);
                    UMax = GetMaxUValueRatio(UMax, m.MeanUValueLowTemperature.TransparentFenestrationSystems);
                    UMax = GetMaxUValueRatio(UMax, m.MeanUValueLowTemperature.CurtainWalls);
                    UMax = GetMaxUValueRatio(UMax, m.MeanUValueNormalTemperature.OpaqueCEsToOutside);
                    UMax = GetMaxUValueRatio(UMax, m.MeanUValueNormalTemperature.Rooflights);
                    UMax = GetMaxUValueRatio(UMax, m.MeanUValueNormalTemperature.TransparentFenestrationSystems);
                    UMax = GetMaxUValueRatio(UMax, m.MeanUValueNormalTemperature.CurtainWalls);
                }

                // fDG_QP is the primary energy saving against the new-building limit: 90 against
                // 100 gives 0.1. Above the limit it is negative.
                m.fDG_QP = 1 - (m.fQP_Ist / m.fQP_Ref);

                // A U ratio of at most 1 together with primary energy within the limit gets fEG_HT
                // 1, and fDG_HT keeps the measure's existing value.
                if (UMax <= 1 && m.fDG_QP >= 0)
                {
                    m.fDG_HT = m.fDG_HT;
                    m.fEG_HT = 1;
                }
                else if (UMax < 1)
                {
                    // Reached only when fDG_QP is negative and UMax is below 1. The U-value margin
                    // then counts proportionally: UMax 0.8 gives fDG_HT 0.2.
                    m.fDG_HT = 1 - UMax;
                    m.fEG_HT = m.fDG_HT / m.fPA_HT;
                }
                // The bPublicBuildingOtherFulfillment flag overrides both outcomes with fEG_HT 1.
                if (supplement2Input.bPublicBuildingOtherFulfillment)
                {
                    m.fDG_HT = m.fPA_HT;
                    m.fEG_HT = 1;
                }
                m.fDG = m.fDG_HT;
                mSupplement2Result.fEG_EnEV = m.fEG_HT;
            }
            else
            {
                if (isResidential)
                {
                    // Outside existing public buildings, residential: 1 − the H_T ratio, e.g. 0.30
                    // against 0.40 gives 0.25, which is divided by fPA_HT. A zero or negative
                    // value leaves the result untouched.
                    m.fDG_HT = 1f - m.fHT_Ist / m.fHT_Ref;
                    m.fEG_HT = m.fDG_HT / m.fPA_HT;
                    if (m.fDG_HT > 0f)
                    {
                        m.fDG = m.fDG_HT;
                        mSupplement2Result.fEG_EnEV = m.fEG_HT;
                    }
                }
                else
                {
                    // Non-residential: the largest mean-U-to-maximum ratio over eight categories,
                    // skipping categories without area or limit. If all are skipped the ratio
                    // stays 0 and fDG becomes 1. Example: ratios 0.8 and 0.9 give fDG 0.1.
                    float fUmaxTot = 0;
                    fUmaxTot = GetMaxUValueRatio(fUmaxTot, m.MeanUValueLowTemperature.OpaqueCEsToOutside);
                    fUmaxTot = GetMaxUValueRatio(fUmaxTot, m.MeanUValueLowTemperature.Rooflights);
                    fUmaxTot = GetMaxUValueRatio(fUmaxTot, m.MeanUValueLowTemperature.TransparentFenestrationSystems);
                    fUmaxTot = GetMaxUValueRatio(fUmaxTot, m.MeanUValueLowTemperature.CurtainWalls);
                    fUmaxTot = GetMaxUValueRatio(fUmaxTot, m.MeanUValueNormalTemperature.OpaqueCEsToOutside);
                    fUmaxTot = GetMaxUValueRatio(fUmaxTot, m.MeanUValueNormalTemperature.Rooflights);
                    fUmaxTot = GetMaxUValueRatio(fUmaxTot, m.MeanUValueNormalTemperature.TransparentFenestrationSystems);
                    fUmaxTot = GetMaxUValueRatio(fUmaxTot, m.MeanUValueNormalTemperature.CurtainWalls);
                    if (fUmaxTot < 1)
                    {
                        m.fDG = 1f - fUmaxTot;
                        mSupplement2Result.fEG_EnEV += m.fDG / m.fPA_HT;
                    }
                }
            }
        }

        //KWK sonstige
        private void EvaluateCoGenOther(Supplement2MeasureCoGenOther m, Supplement2Result mSupplement2Result)
        {
            // Gas output counts only its non-bio part (1 − fa_Bio), while oil and solid output
            // count in full. Example: gas 20 000, fa_Bio 0.25 and fQ_outg 100 000 give fDG 0.15.
            m.fDG = ((1 - m.fa_Bio) * m.fQ_outg_GasKWK / mSupplement2Result.fQ_outg) + (m.fQ_outg_OilKWK / mSupplement2Result.fQ_outg) + (m.fQ_outg_SolidKWK / mSupplement2Result.fQ_outg);
            mSupplement2Result.fEG_KWK += m.fDG / m.fPA;
        }

        //KWK Biogas
        private void EvaluateCoGenBiogas(Supplement2MeasureCoGenBiogas m, Supplement2Result mSupplement2Result)
        {
            // Cold-side and heat-side biogas CHP output are summed and weighted by fa_Bio. The
            // result goes to fEG_Bio_gasKWK, which the gas part of biomass boilers also feeds.
            m.fQ_outg_Gas_KWK = m.fQ_c_outg_Bio_gas + m.fQ_outg_CHP;
            m.fDG = m.fa_Bio * m.fQ_outg_Gas_KWK / mSupplement2Result.fQ_outg;
            mSupplement2Result.fEG_Bio_gasKWK += m.fDG / m.fPA;
        }

        //Biomassekessel
        private void EvaluateBiomassBoiler(Supplement2MeasureBiomassBoiler m, Supplement2Result mSupplement2Result)
        {
            // Solid, oil and gas parts are each taken as a share of fQ_outg, with oil and gas
            // weighted by fa_Bio. The gas part is divided by fPA_gas and booked under
            // fEG_Bio_gasKWK; the other two are divided by fPA and booked under their own fields.
            m.fDG_fest = m.fQ_outg_Bio_fest / mSupplement2Result.fQ_outg;
            m.fDG_oel = (m.fa_Bio * m.fQ_outg_Bio_Oel) / mSupplement2Result.fQ_outg;
            m.fDG_gas = (m.fa_Bio * m.fQ_outg_Bio_gas) / mSupplement2Result.fQ_outg;
            mSupplement2Result.fEG_Bio_fest += m.fDG_fest / m.fPA;
            mSupplement2Result.fEG_Bio_oel += m.fDG_oel / m.fPA;
            mSupplement2Result.fEG_Bio_gasKWK += m.fDG_gas / m.fPA_gas;
            m.fDG = m.fDG_fest + m.fDG_oel + m.fDG_gas;
        }

        /// <summary>
        /// Running maximum: returns the larger of z and MeanUValue / MaxMeanUValue. A category
        /// whose area or limit is below 0.0001 leaves z unchanged, which also keeps the division
        /// away from zero. Example: z 0.8, mean 0.27 and maximum 0.3 give 0.9.
        /// </summary>
        protected internal float GetMaxUValueRatio(float z, ResultsEnEV09MeanUandASingleCategory resultsEnEV09MeanUandASingleCategory)
        {
            if (resultsEnEV09MeanUandASingleCategory.fSumA < 0.0001f || resultsEnEV09MeanUandASingleCategory.MaxMeanUValue < 0.0001f)
            {
                return z;
            }
            else
            {
                //Verhältnis mittlerer U-Wert zu Höchstwert
                float fCons = resultsEnEV09MeanUandASingleCategory.MeanUValue / resultsEnEV09MeanUandASingleCategory.MaxMeanUValue;
                return Math.Max(z, fCons);
            }
        }

        /// <summary>
        /// Finds the chiller-feeding heat-water circuits linked to the given generation unit and
        /// follows each emission to its cooling unit. It returns the mean fzeta_AV of those units'
        /// cold generators, weighted by cold output times both contribution shares. Example:
        /// outputs 1 000 and 3 000 with zeta 0.7 and 0.5 and full contributions give 2 200 / 4 000
        /// = 0.55.
        /// </summary>
        private float GetSupplyFactorAbsorptionCooling(P58HeatGeneratorComponent item1, P58GenerationUnit item2)
        {
            float zetaProd = 0;
            float QCtot = 0;

            foreach (P0UnitCircuitInterrelationElement pai in calculationBuilding.UnitCircuitInterrelation.Interrelations.Values)
            {
                if (pai.strIDUnit == item2.strObjectID)
                {
                    // The as-cast yields null for circuits of other types, which are skipped.
                    P5HeatWaterForChillerCircuit circpchw = calculationBuilding.CircuitHeatWaterChiller[pai.strIDCircuit] as P5HeatWaterForChillerCircuit;
                    if (circpchw != null)
                    {
                        float fContCono = pai.fContribution;
                        foreach (P5HeatEmissionComponent item3 in circpchw.Emissions)
                        {
                            float fEmiCon = item3.fContribution;

                            P7ColdGenerationUnit unitCOOL = calculationBuilding.GetUnitCooling(item3.strIDLink);

                            foreach (P7ColdGeneratorComponent item4 in unitCOOL.Generators)
                            {
                                zetaProd += item4.fzeta_AV * item4.fQ_C_outg.fValue * fContCono * fEmiCon;
                                QCtot += item4.fQ_C_outg.fValue * fContCono * fEmiCon;
                            }
                        }
                    }
                }
            }
            // With no linked chillers, or all zeta at zero, the method returns 0, which also
            // avoids dividing 0 by 0.
            if (zetaProd == 0)
            {
                return 0;
            }
            return zetaProd / QCtot;
        }

        /// <summary>
        /// Works on the clone: switches off recovery in every AC unit with a recovery type set and
        /// in every RV unit with an active exchanger, so that the kernel rerun gives the output
        /// without recovery. Returns whether anything changed.
        /// </summary>
        private bool RemoveHeatRecovery(DIN18599Building building)
        {
            bool changed = false;

            foreach (P7ACSystemUnit item in building.UnitAC.Values)
            {
                // AC units are reset by type alone, even with a zero rate, whereas HasHeatRecovery
                // also requires a rate above 0.0001.
                if (item.enumTypeHeatRecovery != NoHeatRecovery)
                {
                    item.fHeatRecoveryRate = 0f;
                    item.enumTypeHeatRecovery = NoHeatRecovery;
                    changed = true;
                }
            }
            foreach (P6RVSystemUnit item in building.UnitRV.Values)
            {
                if (item.bRVHeatExchanger && item.feta_WRG > 0.0001f)
                {
                    item.bRVHeatExchanger = false;
                    item.feta_WRG = 0f;
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>
        /// Reads the original building. Returns true at the first AC unit with a recovery type and
        /// a rate above 0.0001, or the first RV unit with an exchanger and feta_WRG above 0.0001.
        /// </summary>
        private bool HasHeatRecovery()
        {
            foreach (P7ACSystemUnit item in originalBuilding.UnitAC.Values)
            {
                if (item.enumTypeHeatRecovery != NoHeatRecovery && item.fHeatRecoveryRate > 0.0001f)
                {
                    return true;
                }
            }
            foreach (P6RVSystemUnit item in originalBuilding.UnitRV.Values)
            {
                if (item.bRVHeatExchanger && item.feta_WRG > 0.0001f)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sums the same output terms as CalculateTotalOutput into one number, so that the output
        /// with heat recovery can be compared with fQ_outg.
        /// </summary>
        private float CalculateTotalHeatOutput(DIN18599Building mBuildingClone)
        {
            float totalOutput = 0f;
            List<P5HeatGenerationUnit> allHeatGenerationUnits = mBuildingClone.GetAllHeatGenerationUnits();
            foreach (P5HeatGenerationUnit heatGenerationUnit in allHeatGenerationUnits)
            {
                totalOutput += heatGenerationUnit.ResultsEnergy.Annual.fQ_h.b + heatGenerationUnit.ResultsEnergy.Annual.fQ_h.d + heatGenerationUnit.ResultsEnergy.Annual.fQ_h.ce + heatGenerationUnit.ResultsEnergy.Annual.fQ_h.s + heatGenerationUnit.ResultsEnergy.Annual.fQ_h_r.outg + heatGenerationUnit.ResultsEnergy.Annual.fQ_h_ac.b + heatGenerationUnit.ResultsEnergy.Annual.fQ_h_ac.d + heatGenerationUnit.ResultsEnergy.Annual.fQ_h_ac.ce + heatGenerationUnit.ResultsEnergy.Annual.fQ_h_ac.s + heatGenerationUnit.ResultsEnergy.Annual.fQ_rv.b + heatGenerationUnit.ResultsEnergy.Annual.fQ_rv.d + heatGenerationUnit.ResultsEnergy.Annual.fQ_rv.ce + heatGenerationUnit.ResultsEnergy.Annual.fQ_rv.s;
                totalOutput += heatGenerationUnit.ResultsEnergy.Annual.fQ_w.d + heatGenerationUnit.ResultsEnergy.Annual.fQ_w.ce + heatGenerationUnit.ResultsEnergy.Annual.fQ_w.s;
            }
            List<P8DHWGenerationUnit> allDHWGenerationUnits = mBuildingClone.GetAllDHWGenerationUnits();
            foreach (P8DHWGenerationUnit dhwGenerationUnit in allDHWGenerationUnits)
            {
                totalOutput += dhwGenerationUnit.ResultsEnergy.Annual.fQ_w.b + dhwGenerationUnit.ResultsEnergy.Annual.fQ_w.d + dhwGenerationUnit.ResultsEnergy.Annual.fQ_w.ce + dhwGenerationUnit.ResultsEnergy.Annual.fQ_w.s;
            }
            List<P7ColdGenerationUnit> allColdGenerationUnits = mBuildingClone.GetAllColdGenerationUnits();
            foreach (P7ColdGenerationUnit coldGenerationUnit in allColdGenerationUnits)
            {
                totalOutput += coldGenerationUnit.ResultsEnergy.Annual.fQ_c.outg + coldGenerationUnit.ResultsEnergy.Annual.fQ_c_ac.outg + coldGenerationUnit.ResultsEnergy.Annual.fQ_c_rc.outg;
            }
            // AC-unit output is read from calculationBuilding, not from the building passed in.
            List<P7ACSystemUnit> allACUnits = calculationBuilding.GetAllACUnits();
            foreach (P7ACSystemUnit acUnit in allACUnits)
            {
                totalOutput += acUnit.ResultsEnergy.Annual.fQ_m_ac.outg;
            }
            return totalOutput;
        }

        /// <summary>
        /// Clears the result, then sums the annual output of calculationBuilding per use into the
        /// result's fQ_*_outg fields and their total fQ_outg. fQ_outg is the denominator of every
        /// share in the Evaluate methods, and CollectDataHeatRecovery compares against it, so this
        /// must run before those.
        /// </summary>
        private void CalculateTotalOutput(Supplement2Result mSupplement2Result)
        {
            mSupplement2Result.Clear();
            List<P5HeatGenerationUnit> allHeatGenerationUnits = calculationBuilding.GetAllHeatGenerationUnits();
            foreach (P5HeatGenerationUnit item in allHeatGenerationUnits)
            {
                mSupplement2Result.fQ_h_outg += item.ResultsEnergy.Annual.fQ_h.b + item.ResultsEnergy.Annual.fQ_h.d + item.ResultsEnergy.Annual.fQ_h.ce + item.ResultsEnergy.Annual.fQ_h.s + item.ResultsEnergy.Annual.fQ_h_r.outg;
                mSupplement2Result.fQ_h_ac_outg += item.ResultsEnergy.Annual.fQ_h_ac.b + item.ResultsEnergy.Annual.fQ_h_ac.d + item.ResultsEnergy.Annual.fQ_h_ac.ce + item.ResultsEnergy.Annual.fQ_h_ac.s;
                mSupplement2Result.fQ_rv_outg += item.ResultsEnergy.Annual.fQ_rv.b + item.ResultsEnergy.Annual.fQ_rv.d + item.ResultsEnergy.Annual.fQ_rv.ce + item.ResultsEnergy.Annual.fQ_rv.s;
                // DHW output of heat generation units omits the b term, while the DHW units below
                // include it.
                mSupplement2Result.fQ_w_outg += item.ResultsEnergy.Annual.fQ_w.d + item.ResultsEnergy.Annual.fQ_w.ce + item.ResultsEnergy.Annual.fQ_w.s;
            }
            List<P8DHWGenerationUnit> allDHWGenerationUnits = calculationBuilding.GetAllDHWGenerationUnits();
            foreach (P8DHWGenerationUnit item2 in allDHWGenerationUnits)
            {
                mSupplement2Result.fQ_w_outg += item2.ResultsEnergy.Annual.fQ_w.b + item2.ResultsEnergy.Annual.fQ_w.d + item2.ResultsEnergy.Annual.fQ_w.ce + item2.ResultsEnergy.Annual.fQ_w.s;
            }
            List<P7ColdGenerationUnit> allColdGenerationUnits = calculationBuilding.GetAllColdGenerationUnits();
            foreach (P7ColdGenerationUnit item3 in allColdGenerationUnits)
            {
                mSupplement2Result.fQ_c_outg += item3.ResultsEnergy.Annual.fQ_c.outg;
                mSupplement2Result.fQ_c_ac_outg += item3.ResultsEnergy.Annual.fQ_c_ac.outg;
                mSupplement2Result.fQ_rc_outg += item3.ResultsEnergy.Annual.fQ_c_rc.outg;
            }
            List<P7ACSystemUnit> allACUnits = calculationBuilding.GetAllACUnits();
            foreach (P7ACSystemUnit item4 in allACUnits)
            {
                mSupplement2Result.fQ_m_outg += item4.ResultsEnergy.Annual.fQ_m_ac.outg;
            }
            mSupplement2Result.fQ_outg = mSupplement2Result.fQ_h_outg + mSupplement2Result.fQ_h_ac_outg + mSupplement2Result.fQ_c_outg + mSupplement2Result.fQ_c_ac_outg + mSupplement2Result.fQ_w_outg + mSupplement2Result.fQ_m_outg + mSupplement2Result.fQ_rv_outg + mSupplement2Result.fQ_rc_outg;
        }

        /// <summary>
        /// Returns a copy of the building for the recalculation without heat recovery. It uses
        /// CloneThis when the building's settings ask for the copy constructor, and otherwise a
        /// BinaryFormatter round trip through memory. A failure in serialising or deserialising is
        /// reported through the kernel's event interface, if present, and returns null, which makes
        /// Calculate return false.
        /// </summary>
        protected DIN18599Building CloneBuilding(DIN18599Building building)
        {
            if (building.Settings.UseCopyConstructorForCloning)
            {
                return building.CloneThis();
            }
            System.IO.MemoryStream memoryStream = null;
            // The Simple assembly style writes type names without full assembly version details.
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter
            {
                AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple
            };
            try
            {
                memoryStream = new System.IO.MemoryStream();
                // The whole object graph reachable from the building is serialised; any exception
                // is caught and reported.
                binaryFormatter.Serialize(memoryStream, building);
            }
            catch (Exception ex)
            {
                if (this.kernel.GetAdditionalInterfaces() != null && this.kernel.GetAdditionalInterfaces().theEvents != null)
                {
                    this.kernel.GetAdditionalInterfaces().theEvents.TriggerError(42, "general_error_0001", ex.Message + '\r' + '\n' + ex.StackTrace, bSilently: false);
                }
                memoryStream.Close();
                return null;
            }
            object obj = null;
            try
            {
                // Rewinds the stream so that deserialisation reads from the start.
                memoryStream.Position = 0L;
                obj = binaryFormatter.Deserialize(memoryStream);
            }
            catch (Exception ex2)
            {
                if (this.kernel.GetAdditionalInterfaces() != null && this.kernel.GetAdditionalInterfaces().theEvents != null)
                {
                    this.kernel.GetAdditionalInterfaces().theEvents.TriggerError(42, "general_error_0001", ex2.Message + '\r' + '\n' + ex2.StackTrace, bSilently: false);
                }
                memoryStream.Close();
                return null;
            }
            memoryStream.Close();
            return (DIN18599Building)obj;
        }

        /// <summary>
        /// Only stores the kernel; all other state is set by Calculate.
        /// </summary>
        protected internal RenewableEnergyEvaluator(KernelGEG20 theKernel)
        {
            this.kernel = theKernel;
        }

        /// <summary>
        /// Entry point. Returns false when GEG results are missing, when cloning fails, or when the
        /// building is neither purely residential nor purely non-residential. Otherwise it fills
        /// supplement2Result and returns true.
        /// </summary>
        protected internal bool Calculate(DIN18599Building mBuildingOriginal)
        {
            this.originalBuilding = mBuildingOriginal;

            if (this.originalBuilding.ResultsGEG20 == null)
            {
                return false;
            }
            // Heat recovery is detected on the original before any clone is made; in BEG21 mode it
            // doesn't lead to a clone.
            bool hasHeatRecovery = this.HasHeatRecovery();
            if (!this.originalBuilding.ResultsGEG20.bIsForBEG21)
            {
                if (hasHeatRecovery)
                {
                    // If cloning fails, CloneBuilding returns null, and the calculation stops.
                    this.calculationBuilding = this.CloneBuilding(this.originalBuilding);
                    if (this.calculationBuilding == null)
                    {
                        return false;
                    }
                    // The clone loses its heat recovery and is recalculated, so its results show
                    // the output without recovery, while the original keeps its own results.
                    this.RemoveHeatRecovery(this.calculationBuilding);
                    this.RunKernelCalculation(this.calculationBuilding);
                }
                else
                {
                    this.calculationBuilding = this.originalBuilding;
                }
            }
            else
            {
                this.calculationBuilding = this.originalBuilding;
            }

            //Eingabedaten für die EE-Nachweise, vorher bedienerseitig eingegeben
            this.supplement2Input = mBuildingOriginal.InputEnEV.Supplement2;
            //Zusammenfassung der Ergebnisse der GEG-Berechnung
            this.resultsGeg20 = this.originalBuilding.ResultsGEG20;
            if (this.resultsGeg20 == null)
            {
                return false;
            }
            // Residential when the non-residential net floor area is practically zero,
            // non-residential when the residential fA_N is. A building with both areas, or with no
            // residential result object, returns false.
            if (resultsGeg20.Residential != null && resultsGeg20.NonResidential.fA_NGF < 0.0001f)
            {
                supplement2Result = resultsGeg20.Residential.UseOfRenewableEnergies;
                isResidential = true;
                // The last zone that is not a non-residential zone and is heated or cooled becomes
                // residentialZone.
                foreach (P0Zone item in originalBuilding.Zones.Values)
                {
                    if (!item.ResultsParameterZone.bIsNonResidentialZone && !item.ResultsParameterZone.IsNeitherHeatedNorCooled)
                    {
                        this.residentialZone = item;
                    }
                }
            }
            else if (resultsGeg20.Residential != null && resultsGeg20.Residential.fA_N < 0.0001f)
            {
                supplement2Result = resultsGeg20.NonResidential.UseOfRenewableEnergies;
                isResidential = false;
            }
            else
            {
                return false;
            }

            // Order matters. Totals come first, because later steps compare with or divide by
            // fQ_outg. Biogas CHP runs before other CHP, because the latter skips generators the
            // former recorded. Evaluation runs last.
            this.CalculateTotalOutput(supplement2Result);
            this.CollectDataSolar();
            this.CollectDataElectricity();
            this.CollectDataHeatPumps();
            this.CollectDataBiomass();
            this.CollectDataCoGenBiogas();
            this.CollectDataRegenerativeCooling();
            // Heat recovery and thermal protection are credited outside BEG21 mode only.
            if (!originalBuilding.ResultsGEG20.bIsForBEG21)
            {
                this.CollectDataHeatRecovery();
            }
            this.CollectDataKWKOther();

            this.CollectDataDistrictHeatingCooling();
            if (!originalBuilding.ResultsGEG20.bIsForBEG21)
            {
                this.CollectDataEnEV(this.calculationBuilding);
            }

            // Evaluation works on the same result object that the CollectData methods filled.
            EvaluateMeasures(mBuildingOriginal, supplement2Result);
            return true;
        }

        /// <summary>
        /// Recalculates the given building with the kernel while errors and warnings are switched
        /// off, then switches them back on, so the clone's rerun raises no messages.
        /// </summary>
        protected void RunKernelCalculation(DIN18599Building building)
        {
            this.kernel.GetEventHandling().SwitchOffErrorsAndWarnings(true);
            this.kernel.CalculateForGEG20(building);
            this.kernel.GetEventHandling().SwitchOffErrorsAndWarnings(false);
        }
    }
}
