/*
 * Decides which mapping steps run for the loaded building model and then runs them, going by what
 * the model holds: counts of units and circuits, the types of heat and cold generators, renewable
 * generators and the project's visibility flags. DoChecks is the entry point: it clears
 * m_dictDesignation, refreshes the visibility flags, stores the reciprocal of the net floor area
 * in fA_NGF_reciproc, and then runs the sections in a fixed order: building, HVAC, DHW, cooling,
 * air conditioning, renewables. Each section tests its conditions and calls DoChecks* methods,
 * most of which forward to mapping routines in other parts of this partial class, while several
 * are empty. DoChecksBuildingCharacteristics only ever sets flags on the project's building
 * characteristics to true, taking them from every heating generator, heat water circuit and
 * unit-circuit link. CopyResults copies the parts of a net-energy value into an
 * EnergyResultsWithShares object.
 */
using System;
using System.Linq;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P7Cooling;
using GG18599Supplement3DataModel;

namespace GG18599Supplement3DataMapping
{
	public partial class Supplement3DataMapping : IGG18599Supplement3DataMapping
	{
		#region Private Methoden

		/// <summary>
		/// Kopiert die Attribute aus dem Werteobjekt in das Dokumenten-Objekt.
		/// </summary>
		/// <param name="rRes">Dokumenten-Objekt</param>
		/// <param name="netEnergy">Werteobjekt</param>
		private void CopyResults(EnergyResultsWithShares rRes, P1NetEnergy netEnergy)
		{
			// Copies only the fValue of each source; the overall value and the heating and cooling
			// totals come from netEnergy and its Heating and Cooling children, while the AC-only
			// shares, DHW, lighting and humidification come from the separate Q_*_b values.
			rRes.Total = netEnergy.fValue;
			rRes.HeatingTotal = netEnergy.Heating.fValue;
			rRes.HeatingOnlyAC = netEnergy.Q_h_ac_b.fValue;
			rRes.CoolingTotal = netEnergy.Cooling.fValue;
			rRes.CoolingOnlyAC = netEnergy.Q_c_ac_b.fValue;
			rRes.DHW = netEnergy.Q_w_b.fValue;
			rRes.Lighting = netEnergy.Q_l_b.fValue;
			rRes.Humidification = netEnergy.Q_st_ac_b.fValue;
		}

		/// <summary>
		/// Weist den Dokumentenobjekten alle nötigen Informationen zu,
		/// von denen auch abhängt, welche Checks ausgeführt werden sollen.
		/// </summary>
		private void DoChecks()
		{
			// Clearing first means that entries from an earlier call of DoChecks are not in
			// m_dictDesignation during this run.
			m_dictDesignation.Clear();

			// Runs before any Visibilities flag is read, because DoChecksBuilding and DoChecksHVAC
			// decide by IsHeated, HasDHW, IsCooled and IsMechanicallyVentilated.
			m_modelProject.DoVisibilitiesCheck();

			// Kehrwert von 1/A_NGF - mathematischer Trick, um zu verhindern, dass das Rechenwerk überfüllt wird.
			// Konkret bei großen Flächenbezugsbasen. ( > 16 Millionen m³ ).
			fA_NGF_reciproc = 1.0f / m_modelBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF;

			// The building section comes first and ends with
			// DoChecksBuildingCharacteristicsGeneral, which has no condition, so the energy
			// network and technical system characteristics are set even for a model without
			// heating.
			DoChecksBuilding();
			DoChecksHVAC();
			DoChecksDHW();
			DoChecksCooling();
			DoChecksAirConditioning();
			// Renewables come last; their electricity balance also runs when only Q_gridneed of
			// the renewable unit is positive.
			DoChecksRenew();
		}

		/// <summary>
		/// Weist den Dokumentenobjekten zu allen Trinkwarmwasser bezogenen Punkten alle nötigen Informationen zu,
		/// von denen auch abhängt, welche Checks ausgeführt werden sollen.
		/// </summary>
		private void DoChecksDHW()
		{
			// Generation needs at least one DHW unit, but distribution also runs for DHW circuits
			// alone: with zero DHW units and one DHW circuit, only DoChecksDHWDistribution is
			// called.
			if (m_modelBuilding.UnitDHW.Values.Count > 0)
			{
				DoChecksDHWGeneration();
			}

			if (m_modelBuilding.UnitDHW.Values.Count > 0 || m_modelBuilding.CircuitDHW.Values.Count > 0)
			{
				DoChecksDHWDistribution();
			}
		}

		/// <summary>
		/// Weist den Dokumentenobjekten zu allen Heizungs- und Lüftungs bezogenen Punkten alle nötigen Informationen zu,
		/// von denen auch abhängt, welche Checks ausgeführt werden sollen.
		/// </summary>
		private void DoChecksHVAC()
		{
			// Both heat generation and heat distribution depend only on the IsHeated visibility
			// flag that DoVisibilitiesCheck refreshed, not on unit or circuit counts.
			if (m_modelProject.Visibilities.IsHeated)
			{
				DoChecksHeatingGeneration();
			}

			if (m_modelProject.Visibilities.IsHeated)
			{
				// Heating distribution is mapped through MapHeatingData.
				DoChecksHeatingDistribution();
			}

			// The same air-circuit count also gates DoChecksVentilationAirSystem and
			// DoChecksCoolingAirSystem further down, so removing all air circuits skips all three.
			if (m_modelBuilding.CircuitAir.Values.Count > 0)
			{
				DoChecksHeatingAirSystem();
			}

			// Likewise, heat-recovery air circuits gate the heating, ventilation and cooling
			// heat-recovery steps.
			if (m_modelBuilding.CircuitHeatAirRV.Values.Count > 0)
			{
				DoChecksHeatingAirHeatRecovery();
			}

			// Where(...).Any() is true as soon as one unit has at least one HeaterBoilerBioth or
			// HeaterBoiler generator, even among other generator types; Cast<T> throws
			// InvalidCastException if a value is not a P5HeatGenerationUnit or a generator is not
			// a P58HeatGeneratorComponent.
			if (m_modelBuilding.UnitHeating.Values.Count > 0 &&
				m_modelBuilding.UnitHeating.Values.Cast<P5HeatGenerationUnit>().Where(rUnit => rUnit.Generators
					.Cast<P58HeatGeneratorComponent>().Any(rGen =>
						rGen.enGenerationType == P58Enums.HgHeatGenerationType.HeaterBoilerBioth ||
						rGen.enGenerationType == P58Enums.HgHeatGenerationType.HeaterBoiler)).Any())
			{
				DoChecksHeatingBoiler();
			}

			// Only water, air and sorption heat pumps count here; HeatPumpExhaust and
			// HeatPumpCalibration generators do not trigger this step.
			if (m_modelBuilding.UnitHeating.Values.Count > 0 &&
				m_modelBuilding.UnitHeating.Values.Cast<P5HeatGenerationUnit>().Where(rUnit => rUnit.Generators
					.Cast<P58HeatGeneratorComponent>().Any(rGen =>
						rGen.enGenerationType == P58Enums.HgHeatGenerationType.HeatPumpWater ||
						rGen.enGenerationType == P58Enums.HgHeatGenerationType.HeatPumpAir ||
						rGen.enGenerationType == P58Enums.HgHeatGenerationType.HeatPumpSorption)).Any())
			{
				DoChecksHeatingHeatPump();
			}

			if (m_modelBuilding.CircuitAir.Values.Count > 0)
			{
				DoChecksVentilationAirSystem();
			}

			if (m_modelBuilding.CircuitHeatAirRV.Values.Count > 0)
			{
				DoChecksVentilationHeatRecovery();
			}

			// Because && binds tighter than ||, each half carries its own count guard; a unit with
			// a CHP generator or one with a FuelCell generator is enough.
			if (m_modelBuilding.UnitHeating.Values.Count > 0 &&
				m_modelBuilding.UnitHeating.Values.Cast<P5HeatGenerationUnit>().Where(rUnit => rUnit.Generators
					.Cast<P58HeatGeneratorComponent>().Any(rGen =>
						rGen.enGenerationType == P58Enums.HgHeatGenerationType.CHP)).Any() ||
				m_modelBuilding.UnitHeating.Values.Count > 0 &&
				m_modelBuilding.UnitHeating.Values.Cast<P5HeatGenerationUnit>().Where(rUnit => rUnit.Generators
					.Cast<P58HeatGeneratorComponent>().Any(rGen =>
						rGen.enGenerationType == P58Enums.HgHeatGenerationType.FuelCell)).Any())
			{
				DoChecksHeatingCHP();
			}
		}

		/// <summary>
		/// Weist den Dokumentenobjekten zu allen Kälte bezogenen Punkten alle nötigen Informationen zu,
		/// von denen auch abhängt, welche Checks ausgeführt werden sollen.
		/// </summary>
		private void DoChecksCooling()
		{
			if (m_modelBuilding.UnitCooling.Values.Count > 0 &&
				m_modelBuilding.UnitCooling.Values.Cast<P7ColdGenerationUnit>().Where(rUnit => rUnit.Generators
					.Cast<P7ColdGeneratorComponent>().Any(rGen =>
						rGen.enGenerationType == P7Enums.CgColdGenerationType.CompressionChiller)).Any())
			{
				DoChecksCoolingCompressionChiller();
			}

			// Distribution runs if any cold generator is of a type other than DirectEvaporation,
			// or if any cold water circuit exists; a model whose only cold generators are direct
			// evaporators and that has no cold water circuits skips it.
			if (m_modelBuilding.UnitCooling.Values.Count > 0 &&
				m_modelBuilding.UnitCooling.Values.Cast<P7ColdGenerationUnit>().Where(rUnit => rUnit.Generators
					.Cast<P7ColdGeneratorComponent>().Any(rGen =>
						rGen.enGenerationType != P7Enums.CgColdGenerationType.DirectEvaporation)).Any() ||
				m_modelBuilding.CircuitColdWater.Values.Count > 0)
			{
				DoChecksCoolingColdWaterDistribution();
			}

			if (m_modelBuilding.UnitCooling.Values.Count > 0 &&
				m_modelBuilding.UnitCooling.Values.Cast<P7ColdGenerationUnit>().Where(rUnit => rUnit.Generators
					.Cast<P7ColdGeneratorComponent>().Any(rGen =>
						rGen.enGenerationType == P7Enums.CgColdGenerationType.AbsorptionChiller)).Any())
			{
				DoChecksCoolingAbsorptionChiller();
			}

			if (m_modelBuilding.UnitCooling.Values.Count > 0 &&
				m_modelBuilding.UnitCooling.Values.Cast<P7ColdGenerationUnit>().Where(rUnit => rUnit.Generators
					.Cast<P7ColdGeneratorComponent>().Any(rGen =>
						rGen.enGenerationType == P7Enums.CgColdGenerationType.DistrictCooling)).Any())
			{
				DoChecksCoolingDistrictCooling();
			}

			if (m_modelBuilding.UnitCooling.Values.Count > 0 &&
				m_modelBuilding.UnitCooling.Values.Cast<P7ColdGenerationUnit>().Where(rUnit => rUnit.Generators
					.Cast<P7ColdGeneratorComponent>().Any(rGen =>
						rGen.enGenerationType == P7Enums.CgColdGenerationType.ReversibleHeatPump)).Any())
			{
				DoChecksCoolingHeatPump();
			}

			if (m_modelBuilding.UnitCooling.Values.Count > 0 &&
				m_modelBuilding.UnitCooling.Values.Cast<P7ColdGenerationUnit>().Where(rUnit => rUnit.Generators
					.Cast<P7ColdGeneratorComponent>().Any(rGen =>
						rGen.enGenerationType == P7Enums.CgColdGenerationType.DirectEvaporation)).Any())
			{
				DoChecksCoolingDirectEvaporation();
			}

			if (m_modelBuilding.CircuitAir.Values.Count > 0)
			{
				DoChecksCoolingAirSystem();
			}

			if (m_modelBuilding.CircuitHeatAirRV.Values.Count > 0)
			{
				DoChecksCoolingAirHeatRecovery();
			}

			// Either a FreeCooling generator or at least one AC cold water circuit is enough to
			// run this step.
			if (m_modelBuilding.UnitCooling.Values.Count > 0 &&
				m_modelBuilding.UnitCooling.Values.Cast<P7ColdGenerationUnit>().Where(rUnit => rUnit.Generators
					.Cast<P7ColdGeneratorComponent>().Any(rGen =>
						rGen.enGenerationType == P7Enums.CgColdGenerationType.FreeCooling)).Any() ||
				m_modelBuilding.CircuitColdWaterAC.Values.Count > 0)
			{
				DoChecksCoolingAirConditioningColdWater();
			}
		}

		/// <summary>
		/// Weist den Dokumentenobjekten zu allen RLT bezogenen Punkten alle nötigen Informationen zu,
		/// von denen auch abhängt, welche Checks ausgeführt werden sollen.
		/// </summary>
		private void DoChecksAirConditioning()
		{
			// Runs when at least one AC unit has bHumidification set.
			if (m_modelBuilding.UnitAC.Values.Count > 0 &&
				m_modelBuilding.UnitAC.Values.Cast<P7ACSystemUnit>().Where(rUnit => rUnit.bHumidification).Any())
			{
				DoChecksAirConditioningHumidification();
			}
		}

		/// <summary>
		/// Weist den Dokumentenobjekten zu allen erneuerbaren Energien bezogenen Punkten alle nötigen Informationen zu,
		/// von denen auch abhängt, welche Checks ausgeführt werden sollen.
		/// </summary>
		private void DoChecksRenew()
		{
			if (m_modelBuilding.UnitRenewable.GetPVGenerators().Count > 0)
			{
				DoChecksRenewablePhotovoltaics();
			}

			if (m_modelBuilding.UnitRenewable.bHasBattery)
			{
				DoChecksRenewableBattery();
			}

			// The electricity balance runs with PV or wind generators, or without them when
			// Q_gridneed is above zero; a grid need of exactly 0 with no PV and no wind skips it.
			if (m_modelBuilding.UnitRenewable.GetPVGenerators().Count > 0 ||
				m_modelBuilding.UnitRenewable.GetWindGenerators().Count > 0 ||
				m_modelBuilding.UnitRenewable.ResultsEnergy.Q_gridneed.fValue > 0.0f)
			{
				DoChecksRenewableElectricity();
			}

			if (m_modelBuilding.UnitRenewable.GetWindGenerators().Count > 0)
			{
				DoChecksRenewableWind();
			}

			// The typed range variable in the query casts each generator to
			// P58HeatGeneratorComponent; select yields a unit once per matching generator, but Any
			// only asks whether there is at least one.
			if (m_modelBuilding.UnitHeating.Values.Count > 0 &&
				(from rUnit in m_modelBuilding.UnitHeating.Values.Cast<P5HeatGenerationUnit>()
					from P58HeatGeneratorComponent rGenComponent in rUnit.Generators
					where rGenComponent.enGenerationType == P58Enums.HgHeatGenerationType.Solar
					select rUnit).Any())
			{
				DoChecksRenewableSolarThermal();
			}

			// Only the CHP type counts here, while the HVAC condition for DoChecksHeatingCHP also
			// accepts FuelCell.
			if (m_modelBuilding.UnitHeating.Values.Count > 0 &&
				(from rUnit in m_modelBuilding.UnitHeating.Values.Cast<P5HeatGenerationUnit>()
					from P58HeatGeneratorComponent rGenComponent in rUnit.Generators
					where rGenComponent.enGenerationType == P58Enums.HgHeatGenerationType.CHP
					select rUnit).Any())
			{
				DoChecksRenewableCHP();
			}
		}

		/// <summary>
		/// Weist den Dokumentenobjekten zu allen Gebäude bezogenen Punkten alle nötigen Informationen zu,
		/// von denen auch abhängt, welche Checks ausgeführt werden sollen.
		/// </summary>
		private void DoChecksBuilding()
		{
			if (m_modelProject.Visibilities.IsHeated)
			{
				DoChecksBuildingCharacteristics();
			}

			if (m_modelProject.Visibilities.HasDHW)
			{
				DoChecksBuildingCharacteristicsDHW();
			}

			if (m_modelProject.Visibilities.IsCooled)
			{
				DoChecksBuildingCharacteristicsCooling();
			}

			if (m_modelProject.Visibilities.IsMechanicallyVentilated)
			{
				DoChecksBuildingCharacteristicsMechanicalVentilation();
			}

			// Uses the same three heat pump types as the HVAC heat pump condition, written as a
			// query instead of a method chain.
			if (m_modelBuilding.UnitHeating.Values.Count > 0 &&
				(from rUnit in m_modelBuilding.UnitHeating.Values.Cast<P5HeatGenerationUnit>()
					from P58HeatGeneratorComponent rGenComponent in rUnit.Generators
					where rGenComponent.enGenerationType == P58Enums.HgHeatGenerationType.HeatPumpWater ||
						rGenComponent.enGenerationType == P58Enums.HgHeatGenerationType.HeatPumpAir ||
						rGenComponent.enGenerationType == P58Enums.HgHeatGenerationType.HeatPumpSorption
					select rUnit).Any())
			{
				DoChecksBuildingCharacteristicsHeatPump();
			}

			// Runs unconditionally, after all flag-based steps.
			DoChecksBuildingCharacteristicsGeneral();
		}

		/// <summary>
		/// Weist den Informationen zum Gebäude zu allen HLK-Konzept bezogenen Punkten alle nötigen Informationen zu,
		/// von denen auch abhängt, welche Checks ausgeführt werden sollen.
		/// </summary>
		private void DoChecksBuildingCharacteristics()
		{
			// Every assignment below sets a flag to true and none resets one, so flags add up over
			// all generators: one generator with standard efficiency values and one with product
			// values leave both efficiency flags true.
			BuildingCharacteristics rBuildingCharacteristics = m_modelProject.Building.Characteristics;

			foreach (P5HeatGenerationUnit unit in m_modelBuilding.UnitHeating.Values)
			{
				foreach (P58HeatGeneratorComponent rGen in unit.Generators)
				{
					switch (rGen.enGenerationType)
					{
						case P58Enums.HgHeatGenerationType.HeaterBoilerBioth:
							// Casts the generator twice, to the boiler component and then to its
							// boiler; a boiler type of 5 sets the wood flag and any other value
							// sets the gas-or-oil flag.
							if (((P58HeatGeneratorBoiler) ((P58HeatGeneratorBoilerComponent) rGen).Generator)
								.enumBoilerType == 5)
							{
								rBuildingCharacteristics.HasHeatGenerationBoilerWood = true;
							}
							else
							{
								rBuildingCharacteristics.HasHeatGenerationBoilerGasOrOil = true;
							}

							// Both standard flags must be true for the standard-efficiency flag;
							// with bP_aux_Pn_Standard true and bP_aux_pint_Standard false, the
							// product-values flag is set instead.
							if (((P58HeatGeneratorBoilerComponent) rGen).bP_aux_Pn_Standard &&
								((P58HeatGeneratorBoilerComponent) rGen).bP_aux_pint_Standard)
							{
								rBuildingCharacteristics.AreHeatingGeneratorEfficiencyParametersStandard = true;
							}
							else
							{
								rBuildingCharacteristics.AreHeatingGeneratorEfficiencyParametersFromProductValues =
									true;
							}

							break;
						case P58Enums.HgHeatGenerationType.HeatTransferStation:
							rBuildingCharacteristics.HasHeatGenerationLocalOrDistrictHeating = true;

							break;
						case P58Enums.HgHeatGenerationType.HeaterBoiler:

							rBuildingCharacteristics.HasHeatGenerationBoilerWood = true;

							break;
						case P58Enums.HgHeatGenerationType.Onsite:
							rBuildingCharacteristics.HasHeatGenerationOther = true;

							break;
						case P58Enums.HgHeatGenerationType.Electric:
							rBuildingCharacteristics.HasHeatGenerationElectrical = true;

							break;
						// This generator is cast to the residential-ventilation heat pump type,
						// not the P58 heat pump used for HeatPumpWater; a Generator of another
						// type throws InvalidCastException.
						case P58Enums.HgHeatGenerationType.HeatPumpExhaust:
							rBuildingCharacteristics.HasHeatGenerationHeatPump = true;

							if (((DIN18599DataModel.P6ResidentialVentilation.P6HeatGeneratorHeatPump) rGen.Generator)
								.bDataPerBin_Standard)
							{
								rBuildingCharacteristics.AreHeatingGeneratorEfficiencyParametersStandard = true;
							}
							else
							{
								rBuildingCharacteristics.AreHeatingGeneratorEfficiencyParametersFromProductValues =
									true;
							}

							break;
						case P58Enums.HgHeatGenerationType.HeatPumpWater:
							rBuildingCharacteristics.HasHeatGenerationHeatPump = true;

							if (((P58HeatGeneratorHeatPump) rGen.Generator).bDataPerBin_Standard)
							{
								rBuildingCharacteristics.AreHeatingGeneratorEfficiencyParametersStandard = true;
							}
							else
							{
								rBuildingCharacteristics.AreHeatingGeneratorEfficiencyParametersFromProductValues =
									true;
							}

							break;
						case P58Enums.HgHeatGenerationType.HeatPumpSorption:
							rBuildingCharacteristics.HasHeatGenerationHeatPump = true;

							if (((P58HeatGeneratorSorptionHeatPump) rGen.Generator).bDataPerBin_Standard)
							{
								rBuildingCharacteristics.AreHeatingGeneratorEfficiencyParametersStandard = true;
							}
							else
							{
								rBuildingCharacteristics.AreHeatingGeneratorEfficiencyParametersFromProductValues =
									true;
							}

							break;
						// CHP has no standard-value check, so it always marks efficiency
						// parameters as taken from product values.
						case P58Enums.HgHeatGenerationType.CHP:
							rBuildingCharacteristics.HasHeatGenerationCHP = true;
							rBuildingCharacteristics.AreHeatingGeneratorEfficiencyParametersFromProductValues =
								true;

							break;
						case P58Enums.HgHeatGenerationType.Solar:
							rBuildingCharacteristics.HasHeatGenerationSolarThermal = true;

							if (((P58HeatGeneratorSolar) rGen.Generator).beta_0_Standard)
							{
								rBuildingCharacteristics.AreHeatingGeneratorEfficiencyParametersStandard = true;
							}
							else
							{
								rBuildingCharacteristics.AreHeatingGeneratorEfficiencyParametersFromProductValues =
									true;
							}

							if (((P58HeatGeneratorSolarComponent) rGen).bA_c_Standard)
							{
								rBuildingCharacteristics.IsHeatingSolarCollectorAreaStandard = true;
							}
							else
							{
								rBuildingCharacteristics.IsHeatingSolarCollectorFreeEntry = true;
							}

							break;
						case P58Enums.HgHeatGenerationType.HallHeating:
							rBuildingCharacteristics.HasHeatGenerationHallHeaters = true;

							// A negative design efficiency counts as standard: -1 sets the
							// standard flag, while 0 or 0.9 set the product-values flag.
							if (((P5HeatGeneratorHallHeatingDecentral) rGen.Generator).feta_h_gen_design < 0.0f)
							{
								rBuildingCharacteristics.AreHeatingGeneratorEfficiencyParametersStandard = true;
							}
							else
							{
								rBuildingCharacteristics.AreHeatingGeneratorEfficiencyParametersFromProductValues =
									true;
							}

							break;
						// FuelCell and HeatPumpCalibration set no type flag, as does any type not
						// listed, but these generators still reach the power and DHW link checks
						// after the switch.
						case P58Enums.HgHeatGenerationType.FuelCell:
							break;
						case P58Enums.HgHeatGenerationType.HeatPumpCalibration:
							break;
					}

					// The rated-power flag is taken from every generator, whatever its type.
					if (rGen.bQdot_N_Standard)
					{
						rBuildingCharacteristics.IsHeatingGeneratorPowerStandard = true;
					}
					else
					{
						rBuildingCharacteristics.IsHeatingGeneratorPowerProductValue = true;
					}

					// Generators linked to a DHW unit also have their DHW generator
					// characteristics set through SetDHWGeneratorCharacteristics.
					if (rGen.LinkedDHWUnit != null)
					{
						DoChecksBuildingCharacteristicsHeatingDHWLinked(rGen);
					}
				}

				// A unit with two or more generators marks the standard contribution factors; the
				// detailed-planning counterpart comes from the interrelations below.
				if (unit.Generators.Count > 1)
				{
					rBuildingCharacteristics.AreHeatingContributionFactorsForMultiGeneratorSystemsStandard = true;
				}
			}

			foreach (P5HeatWaterCircuit circuit in m_modelBuilding.CircuitHeatWater.Values)
			{
				// A circuit with no distribution counts as decentral; otherwise it counts as
				// central and only the pipes of its first distribution, cast to
				// P5HeatDistribution, are inspected, so pipes with mixed standard and planned
				// lengths set both flags.
				if (circuit.Distributions.Count == 0)
				{
					rBuildingCharacteristics.HasHeatingDistributionDecentral = true;
				}
				else
				{
					rBuildingCharacteristics.HasHeatingDistributionCentral = true;

					foreach (P58CircuitPipeComponent rPipeCircuit in ((P5HeatDistribution) circuit.Distributions[0])
						.Pipes)
					{
						if (rPipeCircuit.bL_Standard)
						{
							rBuildingCharacteristics.AreHeatingDistributionPipeLengthStandard = true;
						}
						else
						{
							rBuildingCharacteristics.AreHeatingDistributionPipeLengthFromDetailedPlanning = true;
						}
					}
				}
			}

			// A link counts only if its unit is a heat generation unit and it supplies less than
			// the whole: a contribution of 0.6 sets the flag, 1.0 does not; is yields false when
			// GetUnitSafe returns null.
			foreach (P0UnitCircuitInterrelationElement rInterrelationElement in m_modelBuilding.UnitCircuitInterrelation
				.Interrelations.Values)
			{
				if (m_modelBuilding.GetUnitSafe(rInterrelationElement.strIDUnit) is P5HeatGenerationUnit &&
					rInterrelationElement.fContribution < 1.0f)
				{
					rBuildingCharacteristics.AreHeatingContributionFactorsForMultiGeneratorSystemsFromDetailedPlanning =
						true;
				}
			}
		}

		// Each section fills its document objects with the mapping the pieces hold for it. The
		// balance of a system comes before its parts, because the balance creates the system.
		private void DoChecksBuildingCharacteristicsHeatingDHWLinked(P58HeatGeneratorComponent rGen) => SetDHWGeneratorCharacteristics(rGen);
		/// <summary>
		/// The energy network characteristics are set before the technical system characteristics.
		/// </summary>
		private void DoChecksBuildingCharacteristicsGeneral()
		{
			SetBuildingCharacteristicsEnergyNetwork();
			SetBuildingCharacteristicsTechnicalSystem();
		}
		private void DoChecksHeatingDistribution() => MapHeatingData();
		/// <summary>
		/// Runs three mapping routines in the order shown, and only when air circuits exist, see
		/// DoChecksHVAC.
		/// </summary>
		private void DoChecksHeatingAirSystem()
		{
			MapCoolingDataDIN();
			MapCoolingDataDIN_WaterAC();
			AddHeatingSystems();
		}
		private void DoChecksHeatingAirHeatRecovery()
		{
			MapCoolingDataDIN_ACRes();
			MapCoolingDataDIN_WaterRes();
		}
		private void DoChecksVentilationAirSystem() => MapCoolingAirSystemWithDistAndControlAndEmission();
		private void DoChecksVentilationHeatRecovery() => AddVentilationSystems();
		private void DoChecksHeatingCHP() => MapCHP();
		/// <summary>
		/// Cooling systems are added before their data is saved.
		/// </summary>
		private void DoChecksCoolingColdWaterDistribution()
		{
			AddCoolingSystems();
			SaveCoolingData();
		}
		private void DoChecksCoolingAirSystem()
		{
			SaveBalanceColdAndHeatAirNonRes();
			SaveCoolingDataAir();
		}
		private void DoChecksCoolingAirHeatRecovery()
		{
			SaveBalanceColdAndHeatAirRes();
			MapVentilationHeatGenerators();
		}
		private void DoChecksCoolingAirConditioningColdWater()
		{
			SaveBalanceColdAndHeatWaterForACNonRes();
			SaveBalanceColdAndHeatWaterForACRes();
			MapCooling();
		}
		private void DoChecksAirConditioningHumidification() => MapMoisturer();
		/// <summary>
		/// Runs only when the renewable unit has PV generators.
		/// </summary>
		private void DoChecksRenewablePhotovoltaics() => MapELectricalSystem();
		private void DoChecksRenewableBattery() => MapBatteryStorage();
		private void DoChecksRenewableElectricity() => MapElectricBalance();
		private void DoChecksRenewableWind() => MapMicroWindPower();

		// The project holds no data of its own for these kinds of generators: their flags are set
		// with the building characteristics and their generators are mapped with the rest of their
		// system above.
		private void DoChecksBuildingCharacteristicsCooling() { }
		/// <summary>
		/// These methods are still called under the conditions in the dispatchers, so code added to
		/// one takes effect only then: DoChecksHeatingBoiler, for example, runs only when a unit
		/// has a boiler generator.
		/// </summary>
		private void DoChecksBuildingCharacteristicsHeatPump() { }
		private void DoChecksHeatingBoiler() { }
		private void DoChecksHeatingHeatPump() { }
		private void DoChecksCoolingCompressionChiller() { }
		private void DoChecksCoolingAbsorptionChiller() { }
		private void DoChecksCoolingDistrictCooling() { }
		private void DoChecksCoolingHeatPump() { }
		private void DoChecksCoolingDirectEvaporation() { }
		private void DoChecksRenewableSolarThermal() { }
		private void DoChecksRenewableCHP() { }

		#endregion Private Methoden
	}
}
