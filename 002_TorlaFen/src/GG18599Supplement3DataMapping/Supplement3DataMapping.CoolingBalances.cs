/*
 * Maps the cooling results of a DIN 18599 building model onto the Supplement 3 project's cooling
 * systems. SaveCoolingData rebuilds the water-based system: generators and an optional storage for
 * each cold generation unit, then a distribution for each cold water circuit and a
 * control/emission entry for each of its emissions, linked by index designations and Link()
 * references. Four balance methods fill building-level air and water balances on the AC system.
 * Each sums the floor area of the zones that pass its filter and hands every cooling unit's annual
 * results to TransferEnergyResults. SaveCoolingDataAir adds air circuits and their emissions to
 * that same AC system.
 */
namespace GG18599Supplement3DataMapping
{
	using System.Collections.Generic;
	using DIN18599DataModel.P0GeneralModel;
	using DIN18599DataModel.P7Cooling;
	using GG18599Supplement3DataModel;
	using System.Linq;

	public partial class Supplement3DataMapping : IGG18599Supplement3DataMapping
	{
		#region Cooling


		/// <summary>
		/// Generation, storage, distribution and emission lists are assigned new empty lists here,
		/// so a repeated call replaces earlier entries rather than appending to them.
		/// </summary>
		private void SaveCoolingData()
		{

			/************************************************************************/
			/* Basic Properties
			/************************************************************************/

			#region 7.3.9 Heating system

			HVACSystem coolingsystem = Sup3Prj.Building.CoolingSystem;

			// A new system is created only when none exists, so properties already set on an
			// existing system survive while its lists are replaced below.
			if (coolingsystem == null)
			{
				coolingsystem = Sup3Prj.Building.CoolingSystem = new HVACSystem();
			}

			// indexGeneration numbers generators across all units (1, 2, 3...), while
			// indexHandover numbers the units themselves. The generators' IsPartOf and the
			// storage's EnergyFrom both use indexHandover, which ties them to the same KLA unit
			// designation.
			int indexGeneration = 1;
			int indexHandover = 1;
			coolingsystem.ListGeneration = new List<Generation>();
			coolingsystem.ListStorage = new List<Storage>();

			foreach (P7ColdGenerationUnit generationUnit in DinBuilding.UnitCooling.Values)
			{


				// The energy figures below come from the unit's annual results, not from the
				// generator, so every generator of one unit carries the same figures. Name, ID,
				// auxiliary energy, energy carrier and recooling type come from the generator.
				foreach (var generator in generationUnit.Generators)
				{
					{
						#region Generation

						// Generator loss is fixed at zero here, so TotalFinalEnergy equals
						// outg*fAG and FinalEnergyIn reduces to (outg - reg)*fAG.
						int Qdot_g_d_j_ce_tp = 0;


						// COP is outg / (outg + loss - reg) when that denominator exceeds 0.1,
						// else 0, and the expenditure number is its reciprocal. For example, outg
						// 100 and reg 20 give a denominator of 80, COP 1.25 and expenditure 0.8.
						// Both ratios use unscaled values, because scaling by fAG would cancel
						// out. The energy carrier is looked up only when strEnergySource is set.
						// Recooling type and construction date are filled only when Generator is
						// set.
						coolingsystem.ListGeneration.Add(new Generation
						{
							Index = indexGeneration++,
							Prefix = enumCodePrefix.KLE,
							ObjectID = generator.strObjectID,
							Name = generator.strName,

							SystemInfo = new SystemInfo()
							{
								Description = generator.strName,
							},

							Integration = new Integration()
							{
								IsPartOf = new Designation()
								{
									Index = indexHandover,
									Prefix = enumCodePrefix.KLA,
									Name = generationUnit.strName
								},
								Contribution = 1f,
							},

							BalancingOfGeneratedEnergy = new BalancingOfGeneratedEnergy()
							{
								GeneratorLoss = Qdot_g_d_j_ce_tp,
								EnergyOutput = generationUnit.ResultsEnergy.Annual.fQ_c.outg * fAG,
								TotalFinalEnergy = (generationUnit.ResultsEnergy.Annual.fQ_c.outg + Qdot_g_d_j_ce_tp) * fAG,
								ProducedEnergy = generationUnit.ResultsEnergy.Annual.fQ_c.reg * fAG,
								FinalEnergyIn = (generationUnit.ResultsEnergy.Annual.fQ_c.outg + Qdot_g_d_j_ce_tp - generationUnit.ResultsEnergy.Annual.fQ_c.reg) * fAG
							},

							EnergyResults = new HVACEnergyResults()
							{
								HeatLoss = Qdot_g_d_j_ce_tp,
								AuxiliaryEnergy = generator.Q_aux_C_f_therm.fValue * fAG,
								COP = ((generationUnit.ResultsEnergy.Annual.fQ_c.outg + Qdot_g_d_j_ce_tp - generationUnit.ResultsEnergy.Annual.fQ_c.reg) > 0.1f) 
								? generationUnit.ResultsEnergy.Annual.fQ_c.outg / (generationUnit.ResultsEnergy.Annual.fQ_c.outg + Qdot_g_d_j_ce_tp - generationUnit.ResultsEnergy.Annual.fQ_c.reg) : 0f,
								ExpenditureNumber = ((generationUnit.ResultsEnergy.Annual.fQ_c.outg + Qdot_g_d_j_ce_tp - generationUnit.ResultsEnergy.Annual.fQ_c.reg) > 0.1f) 
								? (1f / (generationUnit.ResultsEnergy.Annual.fQ_c.outg / (generationUnit.ResultsEnergy.Annual.fQ_c.outg + Qdot_g_d_j_ce_tp - generationUnit.ResultsEnergy.Annual.fQ_c.reg))) : 0f
							},

							TechnicalCharacteristic = new TechnicalCharacteristic()
							{
								EnergyCarrier = generator.strEnergySource != null ? DinBuilding.GetEnergySource(generator.strEnergySource).strName : null,
								Power = generationUnit.OperatingData.fQdot_c_x_max,
								TypeOfRecooling = generator.Generator != null ? GetRefrigerationString(generator.Generator.enumRecooling) : null
							},

							Specification = generator.Generator != null ? new Specification() { ConstructionDate = $"{generator.Generator.sGeneratorAge}" } : null,

							SuppliedAreaGeometry = TransferGeometry(new CharacteristicGeometry(), generationUnit.Geometry)

						});


					}
					#endregion Generation
				}

				#region Storages

				// The storage counter is declared inside the unit loop, so it starts at 1 again
				// for each unit.
				int indexStorage = 1;

				// A storage entry is written only when the unit's storage type is not Unset. Its
				// loss and auxiliary energy are scaled by fAG, while its expenditure number is
				// copied unchanged.
				if (generationUnit.enumCoolingStorageType != (short)DIN18599DataModel.enumCoolingStorageType.Unset)
				{
					coolingsystem.ListStorage.Add(new Storage()
					{
						Index = indexStorage++,
						Prefix = enumCodePrefix.KLS,

						SystemInfo = new SystemInfo()
						{
							Description = "Speicher von " + generationUnit.strName,
						},

						Integration = new Integration()
						{
							EnergyFrom = new Designation()
							{
								Index = indexHandover,
								Prefix = enumCodePrefix.KLA,
								Name = generationUnit.strName
							}
						},

						EnergyResults = new HVACEnergyResults()
						{
							HeatLoss = generationUnit.ResultsEnergy.Annual.fQ_c.s * fAG,
							AuxiliaryEnergy = generationUnit.ResultsEnergy.Annual.fQ_c_aux.s_aux * fAG,
							ExpenditureNumber = generationUnit.ExpenditureNumbers.e_s.fe
						}
					});
				}

				#endregion Storages

				// This is incremented after the generators and the storage are written, so both
				// refer to the current unit's number and the next unit gets the next one.
				indexHandover++;

			}

			/************************************************************************/
			/* Body Distribution
			/************************************************************************/

			int indexControlAndEmission = 1;
			// Distribution indices restart at 1 and count cold water circuits, while emission
			// indices keep running across all circuits.
			indexHandover = 1;
			coolingsystem.ListDistribution = new List<Distribution>();
			coolingsystem.ListControlAndEmission = new List<ControlAndEmission>();

			foreach (DIN18599DataModel.P7Cooling.P7ColdWaterCircuit circuit in DinBuilding.CircuitColdWater.Values)
			{

				#region Distribution

				coolingsystem.ListDistribution.Add(new Distribution
				{
					Name = circuit.strName,
					Index = indexHandover++,
					Prefix = enumCodePrefix.KLT,

					SystemInfo = new SystemInfo()
					{
						Description = circuit.strName,
					},

					EnergyResults = new HVACEnergyResults()
					{
						HeatLoss = circuit.ResultsEnergy.Annual.fQ_c.d * fAG,
						AuxiliaryEnergy = circuit.ResultsEnergy.Annual.fQ_c_aux.d_aux * fAG,
						ExpenditureNumber = circuit.ExpenditureNumbers.e_d.fe
					},

					SuppliedAreaGeometry = TransferGeometry(new CharacteristicGeometry(), circuit.Geometry),

					TechnicalCharacteristic = new TechnicalCharacteristic()
					{
						Network = new Network(),
						PumpPower = 0f,
					},

					Specification = new Specification()
					{
						ReturnTemperature = circuit.OperatingData.ftheta_RL,
						SupplyTemperature = circuit.OperatingData.ftheta_VL
					}
				});


				// This fetches the entry just added, so pipe data can be mapped onto it and the
				// emissions below can link to it.
				var distribution = coolingsystem.ListDistribution.LastOrDefault();

				MapPipeSpecificationsToDistribution(circuit, distribution);

				if (distribution.TechnicalCharacteristic.Network != null)
				{
					// Pipe length per unit of the circuit's fA_NGF. For example, connection 50,
					// distribution 30 and risers 20 over an area of 400 give 0.25.
					distribution.TechnicalCharacteristic.LengthPerArea = 
						(distribution.TechnicalCharacteristic.Network.Connection + 
						distribution.TechnicalCharacteristic.Network.Distribution + 
						distribution.TechnicalCharacteristic.Network.Risers) / circuit.Geometry.fA_NGF;
				}


				#endregion Distribution

				#region Emission

				// Each emission points back to this circuit's distribution and forward to its
				// zone. EnergyTo stays null when no zone has the emission's strIDLink.
				foreach (P7EmissionComponent emission in circuit.Emissions)
				{
					// The expenditure number is (loss + demand) / demand, using the unscaled cold
					// loss and fQ_c_b. For example, loss 10 and fQ_c_b 100 give 1.1.
					coolingsystem.ListControlAndEmission.Add(new ControlAndEmission()
					{
						Name = emission.strName,
						Prefix = enumCodePrefix.KLR,
						Index = indexControlAndEmission++,

						SystemInfo = new SystemInfo()
						{
							Description = emission.strName
						},

						Integration = new Integration()
						{
							EnergyFrom = distribution.Link(),
							EnergyTo = Sup3Prj.Building.GetZoneByID(emission.strIDLink) != null ? Sup3Prj.Building.GetZoneByID(emission.strIDLink).Link() : null,
							Contribution = emission.fContribution
						},

						EnergyResults = new HVACEnergyResults()
						{
							HeatLoss = emission.ResultsEnergyCold.fQ_x.fValue * fAG,
							AuxiliaryEnergy = emission.ResultsEnergyCold.fQ_x_aux.fValue * fAG,
							ExpenditureNumber = (emission.ResultsEnergyCold.fQ_x.fValue + emission.OperatingData.fQ_c_b) / emission.OperatingData.fQ_c_b
						}
					});

				}

				#endregion Emission

			}

			#endregion
		} // SaveCoolingData


		/// <summary>
		/// This always replaces CoolingSystem_AC with a new system, dropping anything already on
		/// it. The other AC methods here create that system only when it is missing, so this one
		/// must run before them or their output is lost. The serviced area counts every zone cooled
		/// by an AC system, residential or not.
		/// </summary>
		void SaveBalanceColdAndHeatAirNonRes()
		{

			Sup3Prj.Building.CoolingSystem_AC = new HVACSystem();

			HVACEnergyBalanceAtBuildingLevel balance = Sup3Prj.Building.CoolingSystem_AC.EnergyBalanceAirNonRes = new HVACEnergyBalanceAtBuildingLevel();
			balance.EnergyAbsolute = new HVACEnergyForConditionedAreas();

			// The conditioned area is the whole thermally conditioned net floor area, and the
			// serviced area below is the part that passes the zone filter.
			balance.TotalConditionedArea = DinBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF;

			float fSuppliedArea = 0f;
			foreach (P0Zone zone in DinBuilding.Zones.Values)
			{
				if (zone.ResultsParameterZone.IsCooledByACSystem)
					fSuppliedArea += zone.Geometry.fA_NGF;
			}
			balance.TotalServicedArea = fSuppliedArea;

			// Each cooling unit's annual fQ_c_ac results are passed to TransferEnergyResults with
			// the same target object, once per unit.
			foreach (var unito in DinBuilding.UnitCooling.Values)
			{
				TransferEnergyResults(unito.ResultsEnergy.Annual.fQ_c_ac, balance.EnergyAbsolute);
			}
		}

		/// <summary>
		/// This is the residential air balance. It counts zones that are not non-residential and
		/// are heated by an AC system, and it takes each unit's fQ_c_rc results.
		/// </summary>
		void SaveBalanceColdAndHeatAirRes()
		{
			if (Sup3Prj.Building.CoolingSystem_AC == null)
			{
				Sup3Prj.Building.CoolingSystem_AC = new HVACSystem();
			}

			HVACEnergyBalanceAtBuildingLevel balance = Sup3Prj.Building.CoolingSystem_AC.EnergyBalanceAirRes = new HVACEnergyBalanceAtBuildingLevel();
			balance.EnergyAbsolute = new HVACEnergyForConditionedAreas();

			balance.TotalConditionedArea = DinBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF;

			float fSuppliedArea = 0f;
			foreach (P0Zone zone in DinBuilding.Zones.Values)
			{

				// The filter tests IsHeatedByACSystem, not IsCooledByACSystem as in the
				// non-residential balance.
				if (!zone.ResultsParameterZone.bIsNonResidentialZone && zone.ResultsParameterZone.IsHeatedByACSystem)
				{
					fSuppliedArea += zone.Geometry.fA_NGF;
				}
			}
			balance.TotalServicedArea = fSuppliedArea;

			foreach (var unito in DinBuilding.UnitCooling.Values)
			{
				TransferEnergyResults(unito.ResultsEnergy.Annual.fQ_c_rc, balance.EnergyAbsolute);
			}
		}

		/// <summary>
		/// This is the non-residential water balance. Only non-residential zones cooled by an AC
		/// system count, and each unit's fQ_c_ac results are transferred.
		/// </summary>
		void SaveBalanceColdAndHeatWaterForACNonRes()
		{
			if (Sup3Prj.Building.CoolingSystem_AC == null)
			{
				Sup3Prj.Building.CoolingSystem_AC = new HVACSystem();
			}

			HVACEnergyBalanceAtBuildingLevel balance = Sup3Prj.Building.CoolingSystem_AC.EnergyBalanceWaterForACNonRes = new HVACEnergyBalanceAtBuildingLevel();
			balance.EnergyAbsolute = new HVACEnergyForConditionedAreas();

			balance.TotalConditionedArea = DinBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF;

			float fSuppliedArea = 0f;
			foreach (P0Zone zone in DinBuilding.Zones.Values)
			{

				if (zone.ResultsParameterZone.bIsNonResidentialZone && zone.ResultsParameterZone.IsCooledByACSystem)
				{
					fSuppliedArea += zone.Geometry.fA_NGF;
				}
			}
			balance.TotalServicedArea = fSuppliedArea;

			foreach (var unito in DinBuilding.UnitCooling.Values)
			{
				TransferEnergyResults(unito.ResultsEnergy.Annual.fQ_c_ac, balance.EnergyAbsolute);
			}
		}

		/// <summary>
		/// It uses the same zone filter and the same fQ_c_rc source as
		/// SaveBalanceColdAndHeatAirRes, but stores the result in EnergyBalanceWaterForACRes.
		/// </summary>
		void SaveBalanceColdAndHeatWaterForACRes()
		{
			if (Sup3Prj.Building.CoolingSystem_AC == null)
			{
				Sup3Prj.Building.CoolingSystem_AC = new HVACSystem();
			}

			HVACEnergyBalanceAtBuildingLevel balance = Sup3Prj.Building.CoolingSystem_AC.EnergyBalanceWaterForACRes = new HVACEnergyBalanceAtBuildingLevel();
			balance.EnergyAbsolute = new HVACEnergyForConditionedAreas();

			balance.TotalConditionedArea = DinBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF;

			float fSuppliedArea = 0f;
			foreach (P0Zone zone in DinBuilding.Zones.Values)
			{
				if (!zone.ResultsParameterZone.bIsNonResidentialZone && zone.ResultsParameterZone.IsHeatedByACSystem)
					fSuppliedArea += zone.Geometry.fA_NGF;
			}
			balance.TotalServicedArea = fSuppliedArea;


			foreach (var unito in DinBuilding.UnitCooling.Values)
			{
				TransferEnergyResults(unito.ResultsEnergy.Annual.fQ_c_rc, balance.EnergyAbsolute);
			}
		}

		/// <summary>
		/// An existing AC system is reused, so balances set by the methods above are kept. Its
		/// non-residential distribution and emission lists are replaced.
		/// </summary>
		void SaveCoolingDataAir()
		{
			/************************************************************************/
			/* Basic Properties
			/************************************************************************/

			if (Sup3Prj.Building.CoolingSystem_AC == null)
			{
				Sup3Prj.Building.CoolingSystem_AC = new HVACSystem();
			}

			HVACSystem opsystem = Sup3Prj.Building.CoolingSystem_AC;

			int indexControlAndEmission = 1;
			// Distribution indices count air circuits, while emission indices keep running across
			// all circuits.
			int indexHandover = 1;
			opsystem.ListControlAndEmissionNonRes = new List<ControlAndEmission>();
			opsystem.ListDistributionNonRes = new List<Distribution>();

			/************************************************************************/
			/* Body Distribution
			/************************************************************************/

			foreach (P7AirCircuit circuit in DinBuilding.CircuitAir.Values)
			{

				#region Distribution

				// Heat loss comes from fQ_vh.d scaled by fAG. The outdoor duct surface is read
				// from the first distribution only, and TechnicalCharacteristic stays null for a
				// circuit without distributions.
				opsystem.ListDistributionNonRes.Add(new Distribution
				{
					Name = circuit.strName,
					Index = indexHandover++,
					Prefix = enumCodePrefix.NAA,

					SystemInfo = new SystemInfo()
					{
						Description = circuit.strName,
					},

					EnergyResults = new HVACEnergyResults()
					{
						HeatLoss = circuit.ResultsEnergy.Annual.fQ_vh.d * fAG,
						ExpenditureNumber = circuit.ExpenditureNumbers.e_d.fe,
					},

					TechnicalCharacteristic = circuit.Distributions.Count > 0 ? new TechnicalCharacteristic()
					{
						OutdoorDuctSurface = (circuit.Distributions[0] as P7AirDistribution).fA_K_A
					} : null
				});
	
				#endregion Distribution

				#region Emission

				// EnergyFrom links to the distribution just added for this circuit, since it is
				// the last in the list. SupplyTo stays null when no zone matches strIDLink.
				foreach (P7EmissionComponent emission in circuit.Emissions)
				{
					// Heating-side results are used here. The expenditure number is (fQ_x +
					// fQ_h_ac_b) / fQ_h_ac_b, so for example a loss of 5 and a demand of 50 give
					// 1.1.
					opsystem.ListControlAndEmissionNonRes.Add(new ControlAndEmission()
					{
						Name = emission.strName,
						Prefix = enumCodePrefix.NAD,
						Index = indexControlAndEmission++,
						ObjectID = emission.strObjectID,

						SystemInfo = new SystemInfo()
						{
							Description = emission.strName
						},

						Integration = new Integration()
						{
							EnergyFrom = opsystem.ListDistributionNonRes.LastOrDefault().Link(),
							SupplyTo = Sup3Prj.Building.GetZoneByID(emission.strIDLink) != null ? Sup3Prj.Building.GetZoneByID(emission.strIDLink).Link() : null,
							Contribution = emission.fContribution
						},

						EnergyResults = new HVACEnergyResults()
						{
							HeatLoss = emission.ResultsEnergyHeat.fQ_x.fValue * fAG,
							AuxiliaryEnergy = emission.ResultsEnergyHeat.fQ_x_aux.fValue * fAG,
							ExpenditureNumber = (emission.ResultsEnergyHeat.fQ_x.fValue + emission.OperatingData.fQ_h_ac_b) / emission.OperatingData.fQ_h_ac_b
						}
					});
				}

				#endregion Emission

			}


		} // SaveCoolingDataAir

		#endregion
	}

}
