/*
 * Works out how far a building meets the Supplement 2 requirements by turning its heat, cooling
 * and envelope results into a list of measures, each with a coverage share and a fulfillment
 * score. CalculateSupplement2 drives the run: it deep-copies the building, strips heat recovery
 * with a rate of 0.7 or more from the copy, reruns the EnEV calculation on both buildings through
 * virtual hooks, and picks the residential or non-residential result object. The copy's annual
 * output total becomes fQ_outg, which every share is divided by. Most collectors read generators
 * from the original building and append measures to m_Result.Measures. CalculateResults then
 * scores each measure by its type and adds up the scores, and a total of 1 or more counts as
 * fulfilled.
 */
using System;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P7Cooling;
using DIN18599DataModel.EnEV.Supplement2;
using DIN18599DataModel.EnEV.Supplement2.Measures;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.EnEV;

namespace FenraRio.Calculation
{
	/// <summary>
	/// Holds the original building, its working copy and the Supplement 2 input and result for one
	/// run. The EnEV hooks are empty here, so a subclass must supply them before a run can return
	/// true.
	/// </summary>
	internal class Supplement2Calculation
	{
		#region Private/protected variables

		/// <summary>
		/// The building passed in by the caller. It is recalculated in place, and most generator
		/// data is read from it.
		/// </summary>
		private DIN18599Building m_BuildingOriginal;
		/// <summary>
		/// Deep copy of m_BuildingOriginal with qualifying heat recovery removed. It supplies the
		/// reference demand fQ_outg, the cooling generators and the links used for the absorption
		/// chiller zeta.
		/// </summary>
		private DIN18599Building m_Building;
		/// <summary>
		/// Supplement 2 input taken from the original building's EnEV input. Its flags decide which
		/// collectors add measures.
		/// </summary>
		protected internal Supplement2Input m_Input;
		/// <summary>
		/// Result object inside m_EnEVResults, chosen by building type. Measures and scores are
		/// written into it.
		/// </summary>
		protected internal Supplement2Result m_Result;
		/// <summary>
		/// True when the building is treated as residential. It selects the branches in
		/// CollectDataEnEVFulfillment and CalculateMeasureEnEV.
		/// </summary>
		protected internal bool m_bResidential;
		/// <summary>
		/// Stores the EnEV 2016 switch passed to CalculateSupplement2.
		/// </summary>
		protected internal bool m_b2016;

		/// <summary>
		/// Set only by an override of SetEnEVResults. While it stays null, CalculateSupplement2
		/// returns false.
		/// </summary>
		protected ResultsEnEV09Building m_EnEVResults;

		/// <summary>
		/// Optional event sink for errors. Every use checks it and its theEvents for null before
		/// raising an error.
		/// </summary>
		internal BeldeRen.AdditionalInterfaces theAdditionalInterfaces;

		#endregion

		#region Constructor

		/// <summary>
		/// Keeps only the additional interfaces, which are used for error reporting.
		/// </summary>
		protected internal Supplement2Calculation(BeldeRen.AdditionalInterfaces pAdditionalInterfaces,
			object pNav)
		{
			theAdditionalInterfaces = pAdditionalInterfaces;
		}

		#endregion

		#region Interface

		/// <summary>
		/// Runs the whole Supplement 2 calculation. Returns true once scores are in m_Result, or
		/// false when no EnEV results are set or the building mixes residential and non-residential
		/// area. The last EnEV run on the copy must follow ParameterizeBuildingRemoveWRG, or the
		/// copy's results would still include the removed heat recovery.
		/// </summary>
		protected internal bool CalculateSupplement2(DIN18599Building pBuilding, bool pCalculateAccordingToEnEV16)
		{
			m_b2016 = pCalculateAccordingToEnEV16;
			m_BuildingOriginal = pBuilding;
			// The copy is changed below, so the caller's building keeps its heat recovery
			// settings.
			m_Building = CloneBuilding(m_BuildingOriginal);

			CalculateBuildingAccordingEnEV(m_Building, pCalculateAccordingToEnEV16);

			//-- calculate EnEV "Ist" values on cloned building
			//-- calculate results without wrg in kernel
			ParameterizeBuildingRemoveWRG(m_Building);

			//-- recalculate EnEV "Ist" values on uncloned building
			//-- in case the user uses the result of these calculations (e.g. view result of numeric EnEV or ANLAGE1 output)
			CalculateBuildingAccordingEnEV(m_BuildingOriginal, pCalculateAccordingToEnEV16);

			//-- recalculate EnEV "Ist" values on cloned building
			//-- this results are for the detailed output in supplement 1 and 2
			CalculateBuildingAccordingEnEV(m_Building, pCalculateAccordingToEnEV16);

			// Input is read from the caller's building, not from the copy.
			m_Input = pBuilding.InputEnEV.Supplement2;
			// Virtual hook. The base version sets nothing, so m_EnEVResults stays null unless an
			// override fills it.
			SetEnEVResults(pBuilding);

			if (m_EnEVResults == null)
				return false;

			// A building with near-zero non-residential area is treated as residential and one
			// with near-zero residential area as non-residential; any other mix only raises an
			// error and ends the calculation with false.
			if (m_Building.ResultsEnEV13.Residential != null && m_Building.ResultsEnEV13.NonResidential.fA < 0.0001f)
			{
				// Measures and scores written later land in this result object held by
				// m_EnEVResults.
				m_Result = m_EnEVResults.Residential.Supplement2;
				m_bResidential = true;
			}
			else if (m_Building.ResultsEnEV13.Residential != null && m_Building.ResultsEnEV13.Residential.fA < 0.0001f)
			{
				m_Result = m_EnEVResults.NonResidential.Supplement2;
				m_bResidential = false;
			}
			else
			{
				if (theAdditionalInterfaces != null && theAdditionalInterfaces.theEvents != null)
					theAdditionalInterfaces.theEvents.TriggerError((short)ValidationProcess.Supplement2Ph,
						"general_error_0001", //strErrorMsgResID,
						"Mixed buildings cannot be calculated yet.",
						true);
				return false;
			}

			// Must run before the collectors, because CollectDataHeatRecovery compares against
			// m_Result.fQ_outg and every scorer divides by it.
			GetAllQoutFromBuilding(m_Result);

			// Each collector appends zero or more measures to m_Result.Measures. Scoring waits
			// until all of them have run.
			CollectDataSolar();

			CollectDataKWKBiogas();

			CollectDataKWKOther();

			CollectDataBiomassBoiler();

			CollectDataHeatPump();

			CollectDataHeatRecovery();

			CollectDataCooling();

			// Reads envelope and primary energy values from the original building through
			// GetEnEVResults.
			CollectDataEnEVFulfillment(m_Building, pCalculateAccordingToEnEV16);

			CollectDataDistrictHeatCooling();

			// Scores every collected measure and sets the fulfilled flag.
			CalculateResults(m_Result);

			return true;
		}

		/// <summary>
		/// Override to set m_EnEVResults for the building; the base does nothing.
		/// </summary>
		protected internal virtual void SetEnEVResults(DIN18599Building pBuilding)
		{}

		/// <summary>
		/// Override to return the EnEV results of a building. The base returns null, so
		/// CollectDataEnEVFulfillment needs an override whenever the overfulfillment flag is set.
		/// </summary>
		protected internal virtual ResultsEnEV09Building GetEnEVResults(DIN18599Building pBuilding)
		{
			return null;
		}

		/// <summary>
		/// Override to run the EnEV calculation on the given building. It is called three times per
		/// run, on the copy and the original.
		/// </summary>
		protected internal virtual void CalculateBuildingAccordingEnEV(DIN18599Building pBuilding,
                bool pCalculateAccordingToEnEV16)
		{ }

		#endregion

		#region Collect Data

        /// <summary>
        /// Adds one regenerative cooling measure per ground probe or ground water generator on the
        /// copy's cooling units, using that generator's regenerative cold output. No input flag
        /// gates it.
        /// </summary>
        private void CollectDataCooling()
        {
			foreach (P7ColdGenerationUnit lUnit in m_Building.UnitCooling.Values)
			{
				foreach (P7ColdGeneratorComponent lGen in lUnit.Generators)
				{
					if (lGen is P7ColdGeneratorComponentGroundProbes)
					{
						Supplement2MeasureRegCooling lMeasure = new Supplement2MeasureRegCooling(m_Input.bIsExistingPublicBuilding);
						lMeasure.fQ_outg_regK = ((P7ColdGeneratorComponentGroundProbes)lGen).QC_reg_GS.fValue;
						m_Result.Measures.Add(lMeasure);
					}
					else if (lGen is P7ColdGeneratorComponentGroundWater)
					{
						Supplement2MeasureRegCooling lMeasure = new Supplement2MeasureRegCooling(m_Input.bIsExistingPublicBuilding);
						lMeasure.fQ_outg_regK = ((P7ColdGeneratorComponentGroundWater)lGen).QC_reg_GW.fValue;
						m_Result.Measures.Add(lMeasure);
					}
				}
			}
        }

		/// <summary>
		/// Runs only when the input states that the building qualifies for overfulfillment. It
		/// copies actual and reference values from the original building's EnEV results into one
		/// EnEV measure.
		/// </summary>
		private void CollectDataEnEVFulfillment(DIN18599Building pBuilding, bool pCalculateAccordingToEnEV16)
		{
			ResultsEnEV09Building lResEnEV09 = GetEnEVResults(m_BuildingOriginal);
			if (m_Input.bBuildingFulfillsRequirementsForEnEVOverfulfillment)
			{
				Supplement2MeasureEnEV lMeasure = new Supplement2MeasureEnEV(m_Input.bIsExistingPublicBuilding,
					m_Input.bIsNewPublicBuilding);
				if (m_bResidential)
				{
					// Residential buildings carry a transmission maximum as well as the reference.
					// Non-residential buildings have no maximum and supply mean U-value categories
					// instead.
					lMeasure.fHT_Ist = lResEnEV09.Residential.fH_T_exist;
					lMeasure.fHT_Max = lResEnEV09.Residential.fH_T_max;
					lMeasure.fHT_Ref = lResEnEV09.Residential.fH_T_Ref_KfW;
					lMeasure.fQP_Ist = lResEnEV09.Residential.fQ_p_exist;
					lMeasure.fQP_Ref = lResEnEV09.Residential.fQ_p_max;
				}
				else
				{
					lMeasure.fQP_Ist = lResEnEV09.NonResidential.fQ_p_exist;
					lMeasure.fQP_Ref = lResEnEV09.NonResidential.fQ_p_max;
					lMeasure.fHT_Ist = lResEnEV09.NonResidential.fH_T_exist;
					lMeasure.fHT_Ref = lResEnEV09.NonResidential.fH_T_Ref_KfW;
					lMeasure.MeanUValueLowTemperature =
						lResEnEV09.NonResidential.MeanUValueLowTemperature;
					lMeasure.MeanUValueNormalTemperature =
						lResEnEV09.NonResidential.MeanUValueNormalTemperature;
					// The NotTightened category feeds this field, which CalculateMeasureEnEV
					// checks for null before use.
					lMeasure.MeanUValueNormalTemperatureRoomHeightOver4mAndDecentralHallHeating =
						lResEnEV09.NonResidential.MeanUValueNormalTemperatureNotTightened;
				}
				m_Result.Measures.Add(lMeasure);
			}
		}


		/// <summary>
		/// Runs only when the original has any heat recovery. The original's demand total, with
		/// recovery, is measured against the copy's total, without it.
		/// </summary>
		private void CollectDataHeatRecovery()
		{
			if (BuildingHasWRG())
			{
				Supplement2MeasureHeatRecovery lMeasure = new Supplement2MeasureHeatRecovery(m_Input.bIsExistingPublicBuilding);
				lMeasure.fQ_outg_mitWRG = GetQoutgFromBuilding(m_BuildingOriginal);
				// Added only when recovery lowers demand. For example, a copy total of 100 000 and
				// an original total of 85 000 give a measure whose share later comes out as 0.15.
				if (lMeasure.fQ_outg_mitWRG < m_Result.fQ_outg)
					m_Result.Measures.Add(lMeasure);
            }
		}


		/// <summary>
		/// Runs only when the input confirms that the heat pumps meet the requirements. It adds one
		/// measure per heat pump and counts only output the pump itself delivers.
		/// </summary>
		private void CollectDataHeatPump()
		{
			if (m_Input.bHeatPumpFulfillsRequirements)
			{
				foreach (P5HeatGenerationUnit lUnit in m_BuildingOriginal.UnitHeating.Values)
				{
					foreach (P58HeatGeneratorComponent lGen in lUnit.Generators)
					{
						if (lGen is P58HeatGeneratorHeatPumpComponent)
						{
							P58HeatGeneratorHeatPumpComponent lGenHP = (P58HeatGeneratorHeatPumpComponent)lGen;
							Supplement2MeasureHeatPump lMeasure = new Supplement2MeasureHeatPump(m_Input.bIsExistingPublicBuilding);
							lMeasure.strGeneratorID = lGen.strObjectID;
							lMeasure.strGeneratorName = lGen.strName;
							// Electric heat pump: heating plus DHW output, less any backup output
							// that is not integrated. For example, 10 000 + 2 000 with a separate
							// heating backup of 1 500 gives 10 500.
							lMeasure.fQ_outg_WP = lGen.fQ_outg_h_g.fValue + lGen.fQ_outg_w_g.fValue;
							if (!lGenHP.bIntegratedBackupSystemHeating)
								lMeasure.fQ_outg_WP -= lGenHP.fQ_h_outg_bu.fValue;
							if (!lGenHP.bIntegratedBackupSystemDHW)
								lMeasure.fQ_outg_WP -= lGenHP.fQ_w_outg_bu.fValue;
							m_Result.Measures.Add(lMeasure);
						}
						else if (lGen is P58HeatGeneratorSorptionHeatPumpComponent)
						{
							P58HeatGeneratorSorptionHeatPumpComponent lGenHP = (P58HeatGeneratorSorptionHeatPumpComponent)lGen;
							Supplement2MeasureHeatPump lMeasure = new Supplement2MeasureHeatPump(m_Input.bIsExistingPublicBuilding);
							lMeasure.strGeneratorID = lGen.strObjectID;
							lMeasure.strGeneratorName = lGen.strName;
							// Sorption heat pumps count their full heating and DHW output.
							lMeasure.fQ_outg_WP = lGen.fQ_outg_h_g.fValue + lGen.fQ_outg_w_g.fValue;
							m_Result.Measures.Add(lMeasure);
						}
						else if (lGen is P6HeatGeneratorHeatPumpComponent)
						{
							P6HeatGeneratorHeatPumpComponent lGenHP = (P6HeatGeneratorHeatPumpComponent)lGen;
							Supplement2MeasureHeatPump lMeasure = new Supplement2MeasureHeatPump(m_Input.bIsExistingPublicBuilding);
							lMeasure.strGeneratorID = lGen.strObjectID;
							lMeasure.strGeneratorName = lGen.strName;
							lMeasure.fQ_outg_WP = lGen.fQ_outg_h_g.fValue + lGen.fQ_outg_w_g.fValue;
							// Remaining heating and DHW output is deducted only when reheating is
							// not electric.
							if (!lGenHP.bReheatingElectric)
							{
								lMeasure.fQ_outg_WP -= lGenHP.fQ_h_outg_remaining.fValue;
								lMeasure.fQ_outg_WP -= lGenHP.fQ_w_outg_remaining.fValue;
							}
							m_Result.Measures.Add(lMeasure);
						}
					}
				}
				// DHW units count only electric heat pumps, using total output less any
				// non-integrated DHW backup.
				foreach (P8DHWGenerationUnit lUnit in m_BuildingOriginal.UnitDHW.Values)
				{
					foreach (P58HeatGeneratorComponent lGen in lUnit.Generators)
					{
						if (lGen is P58HeatGeneratorHeatPumpComponent && lGen is P58HeatGeneratorHeatPumpComponent)
						{
							P58HeatGeneratorHeatPumpComponent lGenHP = (P58HeatGeneratorHeatPumpComponent)lGen;
							Supplement2MeasureHeatPump lMeasure = new Supplement2MeasureHeatPump(m_Input.bIsExistingPublicBuilding);
							lMeasure.strGeneratorID = lGen.strObjectID;
							lMeasure.strGeneratorName = lGen.strName;
							lMeasure.fQ_outg_WP = lGen.fQ_outg_g.fValue;
							if (!lGenHP.bIntegratedBackupSystemDHW)
								lMeasure.fQ_outg_WP -= lGenHP.fQ_w_outg_bu.fValue;
							m_Result.Measures.Add(lMeasure);
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs only when the input says the boiler is best available technology. It covers boiler
		/// components in heating and DHW units and manually entered biomass generators in heating
		/// units.
		/// </summary>
		private void CollectDataBiomassBoiler()
		{
			if (m_Input.bBoilerIsBestAvailableTech)
			{
				foreach (P5HeatGenerationUnit lUnit in m_BuildingOriginal.UnitHeating.Values)
				{
					foreach (P58HeatGeneratorComponent lGen in lUnit.Generators)
					{
						if (lGen is P58HeatGeneratorBoilerComponent)
						{
							P58HeatGeneratorBoiler lBoiler = m_BuildingOriginal.GetHeatGeneratorBoiler(lGen.strGeneratorID);
							Supplement2MeasureBiomassBoiler lMeasure = new Supplement2MeasureBiomassBoiler(m_Input.bIsExistingPublicBuilding);
							P1EnergySource lEnergySource =
								m_BuildingOriginal.GetEnergySource(lGen.strEnergySource);

							lMeasure.strGeneratorID = lGen.strObjectID;
							lMeasure.strGeneratorName = lGen.strName;

							Single fRatioOverheadLossesGenerator = 0;
							if (lUnit.ResultsEnergy.Annual.fValue > 0)
								fRatioOverheadLossesGenerator = lUnit.ResultsEnergy.Annual.fQ_h_r.outg / lUnit.ResultsEnergy.Annual.fValue;

							lMeasure.fZeta_AV = GetZetaFromAttachedAbsorptionMachine(lGen, lUnit);

							// Feste Biomasse (keine, Holzpellets, Scheitholz, Hackschnitzel)
							if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.Solid)
							{
								lMeasure.fQ_outg_Bio_fest = lGen.fQ_outg_g.fValue;
							}
							else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.LiquidBiomass)
							{
								// Liquid biomass keeps fa_Bio so that only the biogenic part of
								// the output is scored.
								lMeasure.fQ_outg_Bio_Oel = lGen.fQ_outg_g.fValue;
								lMeasure.fa_Bio = lEnergySource.fa_bio;
							}
							else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.GaseousBiomass &&
							         (m_Input.bIsExistingPublicBuilding || m_Input.bIsNewPublicBuilding) &&
							         lEnergySource.fa_bio > 0.0f)
							{
								// Gaseous biomass counts only for public buildings and only with a
								// positive biomass fraction. fa_Bio later scales this output in
								// CalculateMeasureBiomassBoiler.
								lMeasure.fQ_outg_Bio_gas = lGen.fQ_outg_g.fValue;
								lMeasure.fa_Bio = lEnergySource.fa_bio;
							}
							else
							{
								// -> skip feste Brennstoffe, oder im Unterschied zur EEWärmeG, wird auch nicht
								// Wärmepumpe ihre Antriebsenergie anteilig aus Biomasse bereit gestellt
								continue;
							}
							// Reached only for the three biomass categories, since every other
							// category hits continue.
							m_Result.Measures.Add(lMeasure);
						}
						else if (lGen is P5HeatGeneratorBiomassManuallyComponent)
						{
							// Manual biomass generators have no continue branch. A category
							// outside the three still adds a measure with none of its outputs
							// assigned here, and the gaseous case does not need a positive biomass
							// fraction.
							Supplement2MeasureBiomassBoiler lMeasure = new Supplement2MeasureBiomassBoiler(m_Input.bIsExistingPublicBuilding);
							var lEnergySource = m_BuildingOriginal.GetEnergySource(lGen.strEnergySource);
							lMeasure.strGeneratorID = lGen.strObjectID;
							lMeasure.strGeneratorName = lGen.strName;

							// Feste Biomasse (keine, Holzpellets, Scheitholz, Hackschnitzel)
							if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.Solid)
								lMeasure.fQ_outg_Bio_fest = lGen.fQ_outg_g.fValue;
							else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.LiquidBiomass)
							{
								lMeasure.fQ_outg_Bio_Oel = lGen.fQ_outg_g.fValue;
								lMeasure.fa_Bio = lEnergySource.fa_bio;
							}
							else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.GaseousBiomass && (m_Input.bIsExistingPublicBuilding || m_Input.bIsNewPublicBuilding))
							{
								lMeasure.fQ_outg_Bio_gas = lGen.fQ_outg_g.fValue;
								lMeasure.fa_Bio = lEnergySource.fa_bio;
							}
							m_Result.Measures.Add(lMeasure);
						}
					}
				}
				// DHW boilers follow the same category rules as heating boilers, but without the
				// absorption chiller zeta.
				foreach (P8DHWGenerationUnit lUnit in m_BuildingOriginal.UnitDHW.Values)
				{
					foreach (P58HeatGeneratorComponent lGen in lUnit.Generators)
					{
						if (lGen is P58HeatGeneratorBoilerComponent)
						{
							P58HeatGeneratorBoiler lBoiler = m_BuildingOriginal.GetHeatGeneratorBoiler(lGen.strGeneratorID);
							Supplement2MeasureBiomassBoiler lMeasure = new Supplement2MeasureBiomassBoiler(m_Input.bIsExistingPublicBuilding);
							P1EnergySource lEnergySource =
								m_BuildingOriginal.GetEnergySource(lGen.strEnergySource);

							lMeasure.strGeneratorID = lGen.strObjectID;
							lMeasure.strGeneratorName = lGen.strName;

							// Feste Biomasse (keine, Holzpellets, Scheitholz, Hackschnitzel)
							if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.Solid)
							{
								lMeasure.fQ_outg_Bio_fest = lGen.fQ_outg_g.fValue;
                            }
							else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.LiquidBiomass)
							{
								lMeasure.fQ_outg_Bio_Oel = lGen.fQ_outg_g.fValue;
								lMeasure.fa_Bio = lEnergySource.fa_bio;
							}
							else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.GaseousBiomass &&
							         (m_Input.bIsExistingPublicBuilding || m_Input.bIsNewPublicBuilding) &&
							         lEnergySource.fa_bio > 0.0f)
							{
								lMeasure.fQ_outg_Bio_gas = lGen.fQ_outg_g.fValue;
								lMeasure.fa_Bio = lEnergySource.fa_bio;
							}
							else
							{
								// -> skip feste Brennstoffe, oder im Unterschied zur EEWärmeG, wird auch nicht
								// Wärmepumpe ihre Antriebsenergie anteilig aus Biomasse bereit gestellt
								continue;
							}
							m_Result.Measures.Add(lMeasure);
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs only when the input marks the CHP as highly efficient. It handles CHP units burning
		/// gaseous biomass and leaves all other CHP units to CollectDataKWKOther.
		/// </summary>
		private void CollectDataKWKBiogas()
		{
			if (m_Input.bCoGenIsHighEfficient)
			{
				foreach (P5HeatGenerationUnit unit in m_BuildingOriginal.UnitHeating.Values)
				{
					foreach (P58HeatGeneratorComponent gen in unit.Generators)
					{
						if (gen is P9CombinedHeatPowerGeneration)
						{
							P1EnergySource lEnergySource =
								m_BuildingOriginal.GetEnergySource(gen.strEnergySource);
							if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.GaseousBiomass)
							{
								P9CombinedHeatPowerGeneration lGenCHP = (gen as P9CombinedHeatPowerGeneration);
								Supplement2MeasureCoGenBiogas lMeasure = new Supplement2MeasureCoGenBiogas(m_Input.bIsExistingPublicBuilding);
								lMeasure.strGeneratorID = gen.strObjectID;
								lMeasure.strGeneratorName = gen.strName;
								lMeasure.fZeta_AV = GetZetaFromAttachedAbsorptionMachine(gen, unit);
								// Share of the unit's annual output that goes to the absorption
								// chiller feed. For example, 200 out of 1 000 gives 0.2.
								lMeasure.fRatioAbsorptionCooling = unit.ResultsEnergy.Annual.fQ_h_r.outg / unit.ResultsEnergy.Annual.fValue;
								// Splits the CHP heat output: the chiller share is scaled by zeta,
								// and the rest stays heat. With output 1 000, ratio 0.2 and zeta
								// 0.75 this gives 150 and 800.
								lMeasure.fQ_c_outg_Bio_gas = lGenCHP.fQ_h_outg_CHP_a * lMeasure.fRatioAbsorptionCooling * lMeasure.fZeta_AV;
								lMeasure.fQ_outg_CHP = lGenCHP.fQ_h_outg_CHP_a * (1 - lMeasure.fRatioAbsorptionCooling);
								lMeasure.fa_Bio = lEnergySource.fa_bio;
								m_Result.Measures.Add(lMeasure);
							}
						}
					}
				}
				// DHW CHP units count their whole output, with no chiller split.
				foreach (P8DHWGenerationUnit unit in m_BuildingOriginal.UnitDHW.Values)
				{
					foreach (P58HeatGeneratorComponent gen in unit.Generators)
					{
						var lEnergySource =
							m_BuildingOriginal.GetEnergySource(gen.strEnergySource);
						if ((gen is P9CombinedHeatPowerGeneration) &&
						    (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.GaseousBiomass))
						{
							P9CombinedHeatPowerGeneration lGenCHP = (gen as P9CombinedHeatPowerGeneration);
							Supplement2MeasureCoGenBiogas lMeasure = new Supplement2MeasureCoGenBiogas(m_Input.bIsExistingPublicBuilding);
							lMeasure.strGeneratorID = gen.strObjectID;
							lMeasure.strGeneratorName = gen.strName;
							lMeasure.fQ_outg_CHP = lGenCHP.fQ_h_outg_CHP_a;
							lMeasure.fa_Bio = m_BuildingOriginal.GetEnergySource(gen.strEnergySource).fa_bio;
							m_Result.Measures.Add(lMeasure);
						}
					}
				}
			}
		}

		/// <summary>
		/// Virtual counterpart of CollectDataKWKBiogas for every CHP that does not burn gaseous
		/// biomass. The weighted output goes into a solid, oil or gas bucket by carrier category. A
		/// category not listed still adds a measure with no bucket assigned here.
		/// </summary>
		protected internal virtual void CollectDataKWKOther()
		{
			if (m_Input.bCoGenIsHighEfficient)
			{
				foreach (P5HeatGenerationUnit lUnit in m_BuildingOriginal.UnitHeating.Values)
				{
					foreach (P58HeatGeneratorComponent lGen in lUnit.Generators)
					{
						if (lGen is P9CombinedHeatPowerGeneration)
						{
							P1EnergySource lEnergySource =
								m_BuildingOriginal.GetEnergySource(lGen.strEnergySource);
							if (lEnergySource.enumCategory != P1EnergySource.CarrierCategory.GaseousBiomass)
							{
								P9CombinedHeatPowerGeneration lGenCHP = (lGen as P9CombinedHeatPowerGeneration);
								Supplement2MeasureCoGenOther lMeasure = new Supplement2MeasureCoGenOther(m_Input.bIsExistingPublicBuilding, false);
								lMeasure.strGeneratorID = lGen.strObjectID;
								lMeasure.strGeneratorName = lGen.strName;
								lMeasure.fZeta_AV = GetZetaFromAttachedAbsorptionMachine(lGen, lUnit);
								lMeasure.fRatioAbsorptionCooling = lUnit.ResultsEnergy.Annual.fQ_h_r.outg / lUnit.ResultsEnergy.Annual.fValue;
								// Weighted output is ratio × zeta + (1 − ratio) times the CHP heat
								// output, so 1 000 with ratio 0.2 and zeta 0.75 gives 950. Liquid
								// biomass and fossil liquid waste gas share the oil bucket, and
								// fossil solid waste gas uses the solid one.
								if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.Solid)
									lMeasure.fQ_outg_SolidKWK = lGenCHP.fQ_h_outg_CHP_a * (lMeasure.fRatioAbsorptionCooling * lMeasure.fZeta_AV + (1 - lMeasure.fRatioAbsorptionCooling));
								else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.LiquidBiomass)
									lMeasure.fQ_outg_OilKWK = lGenCHP.fQ_h_outg_CHP_a * (lMeasure.fRatioAbsorptionCooling * lMeasure.fZeta_AV + (1 - lMeasure.fRatioAbsorptionCooling));
								else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.Oil)
									lMeasure.fQ_outg_OilKWK = lGenCHP.fQ_h_outg_CHP_a * (lMeasure.fRatioAbsorptionCooling * lMeasure.fZeta_AV + (1 - lMeasure.fRatioAbsorptionCooling));
								else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.Gas)
									lMeasure.fQ_outg_GasKWK = lGenCHP.fQ_h_outg_CHP_a * (lMeasure.fRatioAbsorptionCooling * lMeasure.fZeta_AV + (1 - lMeasure.fRatioAbsorptionCooling));
								else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.FossilLiquidWasteGas)
									lMeasure.fQ_outg_OilKWK = lGenCHP.fQ_h_outg_CHP_a * (lMeasure.fRatioAbsorptionCooling * lMeasure.fZeta_AV + (1 - lMeasure.fRatioAbsorptionCooling));
								else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.FossilSolidWasteGas)
									lMeasure.fQ_outg_SolidKWK = lGenCHP.fQ_h_outg_CHP_a * (lMeasure.fRatioAbsorptionCooling * lMeasure.fZeta_AV + (1 - lMeasure.fRatioAbsorptionCooling));
								m_Result.Measures.Add(lMeasure);
							}
						}
					}
				}
				foreach (P8DHWGenerationUnit lUnit in m_BuildingOriginal.UnitDHW.Values)
				{
					foreach (P58HeatGeneratorComponent lGen in lUnit.Generators)
					{
						if (lGen is P9CombinedHeatPowerGeneration)
						{
							P1EnergySource lEnergySource =
								m_BuildingOriginal.GetEnergySource(lGen.strEnergySource);
							if (lEnergySource.enumCategory != P1EnergySource.CarrierCategory.GaseousBiomass)
							{
								P9CombinedHeatPowerGeneration lGenCHP = (lGen as P9CombinedHeatPowerGeneration);
								Supplement2MeasureCoGenOther lMeasure = new Supplement2MeasureCoGenOther(m_Input.bIsExistingPublicBuilding, false);
								lMeasure.strGeneratorID = lGen.strObjectID;
								lMeasure.strGeneratorName = lGen.strName;
								// The DHW side uses the whole CHP output without weighting.
								if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.Solid)
									lMeasure.fQ_outg_SolidKWK = lGenCHP.fQ_h_outg_CHP_a;
								else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.LiquidBiomass)
									lMeasure.fQ_outg_OilKWK = lGenCHP.fQ_h_outg_CHP_a;
								else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.Oil)
									lMeasure.fQ_outg_OilKWK = lGenCHP.fQ_h_outg_CHP_a;
								else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.Gas)
									lMeasure.fQ_outg_GasKWK = lGenCHP.fQ_h_outg_CHP_a;
								else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.FossilLiquidWasteGas)
									lMeasure.fQ_outg_OilKWK = lGenCHP.fQ_h_outg_CHP_a;
								else if (lEnergySource.enumCategory == P1EnergySource.CarrierCategory.FossilSolidWasteGas)
									lMeasure.fQ_outg_SolidKWK = lGenCHP.fQ_h_outg_CHP_a;
								// fa_Bio sets what fraction of the gas bucket
								// CalculateMeasureCoGenOther leaves out.
								lMeasure.fa_Bio = lEnergySource.fa_bio;
								m_Result.Measures.Add(lMeasure);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs only with the solar keymark flag. It adds one measure per solar generator in
		/// heating and DHW units.
		/// </summary>
		private void CollectDataSolar()
		{
			// solar
			if (m_Input.bSolarKeymark)
			{
				foreach (P5HeatGenerationUnit lUnit in m_BuildingOriginal.UnitHeating.Values)
				{
					foreach (P58HeatGeneratorComponent lGen in lUnit.Generators)
					{
						if (lGen is P58HeatGeneratorSolarComponent)
						{
							Supplement2MeasureSolar lMeasure = new Supplement2MeasureSolar();
							P58HeatGeneratorSolarComponent lGenSol =
								(lGen as P58HeatGeneratorSolarComponent);
							lMeasure.strGeneratorID = lGen.strObjectID;
							lMeasure.strGeneratorName = lGen.strName;
							lMeasure.fZeta_AV = GetZetaFromAttachedAbsorptionMachine(lGen, lUnit);
							lMeasure.fRatioAbsorptionCooling = lUnit.ResultsEnergy.Annual.fQ_h_r.outg / lUnit.ResultsEnergy.Annual.fValue;
							lMeasure.fQ_w_sol = lGenSol.fQ_w_sol.fValue;
							// Solar heating output is split like CHP heat: the unit's chiller-feed
							// ratio goes to cooling, scaled by zeta, and the rest stays heating.
							// DHW output is taken whole.
							lMeasure.fQ_h_sol = lGenSol.fQ_h_sol.fValue * (1 - lMeasure.fRatioAbsorptionCooling);
							lMeasure.fQ_c_outg_sol = lGenSol.fQ_h_sol.fValue * lMeasure.fRatioAbsorptionCooling * lMeasure.fZeta_AV;
							m_Result.Measures.Add(lMeasure);
						}
					}
				}
				// DHW units contribute only solar DHW output.
				foreach (P8DHWGenerationUnit lUnit in m_BuildingOriginal.UnitDHW.Values)
				{
					foreach (P58HeatGeneratorComponent lGen in lUnit.Generators)
					{
						if (lGen is P58HeatGeneratorSolarComponent)
						{
							Supplement2MeasureSolar lMeasure = new Supplement2MeasureSolar();
							P58HeatGeneratorSolarComponent lGenSol =
								(lGen as P58HeatGeneratorSolarComponent);
							lMeasure.strGeneratorID = lGen.strObjectID;
							lMeasure.strGeneratorName = lGen.strName;
							lMeasure.fQ_w_sol = lGenSol.fQ_w_sol.fValue;
							m_Result.Measures.Add(lMeasure);
						}
					}
				}
			}
		}

		/// <summary>
		/// No input flag gates this. District heating for heating and DHW units comes from the
		/// original building, and district cooling comes from compression chillers on the copy that
		/// are flagged as district cooling.
		/// </summary>
		private void CollectDataDistrictHeatCooling()
		{
			foreach (P5HeatGenerationUnit lUnit in m_BuildingOriginal.UnitHeating.Values)
			{
				foreach (P58HeatGeneratorComponent lGen in lUnit.Generators)
				{
					if (lGen is P58HeatGeneratorDistrictComponent)
					{
						Supplement2MeasureDistrictHeatingCooling lMeasure = new Supplement2MeasureDistrictHeatingCooling();
						lMeasure.IsForHeating = true;
						lMeasure.strGeneratorID = lGen.strObjectID;
						lMeasure.strGeneratorName = lGen.strName;
						lMeasure.fQ_outg_NFW = lGen.fQ_outg_g.fValue;
						m_Result.Measures.Add(lMeasure);
					}
				}
			}
			foreach (P8DHWGenerationUnit lUnit in m_BuildingOriginal.UnitDHW.Values)
			{
				foreach (P58HeatGeneratorComponent lGen in lUnit.Generators)
				{
					if (lGen is P58HeatGeneratorDistrictComponent)
					{
						Supplement2MeasureDistrictHeatingCooling lMeasure = new Supplement2MeasureDistrictHeatingCooling();
						lMeasure.IsForDHW = true;
						lMeasure.strGeneratorID = lGen.strObjectID;
						lMeasure.strGeneratorName = lGen.strName;
						lMeasure.fQ_outg_NFW = lGen.fQ_outg_g.fValue;
						m_Result.Measures.Add(lMeasure);
					}
				}
			}
			foreach (P7ColdGenerationUnit lUnit in m_Building.UnitCooling.Values)
			{
				foreach (P7ColdGeneratorComponent lGen in lUnit.Generators)
				{
					if (lGen is P7ColdGeneratorComponentCompressionChiller &&
						(lGen as P7ColdGeneratorComponentCompressionChiller).bIsDistrictCooling)
					{
						Supplement2MeasureDistrictHeatingCooling lMeasure = new Supplement2MeasureDistrictHeatingCooling();
						lMeasure.IsForCooling = true;
						// Cooling measures carry no generator ID or name.
						lMeasure.fQ_outg_FK = lGen.fQ_C_outg.fValue;
						m_Result.Measures.Add(lMeasure);
					}
				}
			}
		}
		#endregion

		#region Calculate Results

        /// <summary>
        /// Sends each measure to its scorer. The scorer stores a share fDG on the measure and adds
        /// to one of the fEG_ sums on the result.
        /// </summary>
        private void CalculateResults(Supplement2Result pResult)
        {
			foreach (Supplement2Measure lMeasure in pResult.Measures)
			{
				if (lMeasure is Supplement2MeasureBiomassBoiler)
					CalculateMeasureBiomassBoiler((Supplement2MeasureBiomassBoiler)lMeasure, pResult);
				else if (lMeasure is Supplement2MeasureCoGenBiogas)
					CalculateMeasureCoGenBiogas((Supplement2MeasureCoGenBiogas)lMeasure, pResult);
				else if (lMeasure is Supplement2MeasureCoGenOther)
					CalculateMeasureCoGenOther((Supplement2MeasureCoGenOther)lMeasure, pResult);
				else if (lMeasure is Supplement2MeasureEnEV)
					CalculateMeasureEnEV((Supplement2MeasureEnEV)lMeasure, pResult);
				else if (lMeasure is Supplement2MeasureHeatPump)
					CalculateMeasureHeatPump((Supplement2MeasureHeatPump)lMeasure, pResult);
				else if (lMeasure is Supplement2MeasureHeatRecovery)
					CalculateMeasureHeatRecovery((Supplement2MeasureHeatRecovery)lMeasure, pResult);
				else if (lMeasure is Supplement2MeasureRegCooling)
					CalculateMeasureRegCooling((Supplement2MeasureRegCooling)lMeasure, pResult);
				else if (lMeasure is Supplement2MeasureSolar)
					CalculateMeasureSolar((Supplement2MeasureSolar)lMeasure, pResult);
				else if (lMeasure is Supplement2MeasureDistrictHeatingCooling)
					CalculateMeasureDistrictHeatingCooling((Supplement2MeasureDistrictHeatingCooling)lMeasure, pResult);
			}
			// Total score over all measure kinds. For example, solar 0.6 and heat pump 0.5 give
			// 1.1, so the flag below is set.
			pResult.fEG_total = pResult.fEG_Bio_fest + pResult.fEG_Bio_gasKWK + pResult.fEG_Bio_oel + pResult.fEG_EnEV + pResult.fEG_FK + pResult.fEG_KWK + pResult.fEG_NFW + pResult.fEG_regK + pResult.fEG_Solar + pResult.fEG_WP + pResult.fEG_WRG;
			// Fulfilled at a total score of exactly 1 or more.
			pResult.bSupplement2Fulfilled = (pResult.fEG_total >= 1f);
        }

		/// <summary>
		/// Computes both the heating and the cooling share for every measure, although the
		/// collector assigns only one of fQ_outg_NFW and fQ_outg_FK per measure. Unlike the other
		/// scorers, the share is weighted by a factor from the input rather than divided by fPA.
		/// </summary>
		private void CalculateMeasureDistrictHeatingCooling(Supplement2MeasureDistrictHeatingCooling pMeasure,
			Supplement2Result pResult)
		{
			pMeasure.fDG_NFW = pMeasure.fQ_outg_NFW / pResult.fQ_outg;
			pResult.fEG_NFW = pResult.fEG_NFW + (pMeasure.fDG_NFW * m_Input.fEG_DistrictHeating);
			pMeasure.fDG_FK = pMeasure.fQ_outg_FK / pResult.fQ_outg;
			pResult.fEG_FK = pResult.fEG_FK + (pMeasure.fDG_FK * m_Input.fEG_DistrictCooling);
		}

		/// <summary>
		/// The score is the solar share of total demand divided by the measure's fPA. For example,
		/// 1 500 out of 10 000 gives 0.15, and with fPA 0.15 the score is 1.
		/// </summary>
		private void CalculateMeasureSolar(Supplement2MeasureSolar pMeasure, Supplement2Result pResult)
		{

			pMeasure.fQ_Solar = pMeasure.fQ_h_sol + pMeasure.fQ_w_sol + pMeasure.fQ_c_outg_sol;
			pMeasure.fDG = pMeasure.fQ_Solar / pResult.fQ_outg;
			pResult.fEG_Solar = pResult.fEG_Solar + (pMeasure.fDG / pMeasure.fPA);
		}

		private void CalculateMeasureRegCooling(Supplement2MeasureRegCooling pMeasure, Supplement2Result pResult)
		{
			// Regenerative cold output over total demand, scored against fPA.
			pMeasure.fDG = pMeasure.fQ_outg_regK / pResult.fQ_outg;
			pResult.fEG_regK = pResult.fEG_regK + (pMeasure.fDG / pMeasure.fPA);
		}

		private void CalculateMeasureHeatPump(Supplement2MeasureHeatPump pMeasure, Supplement2Result pResult)
		{
			// Heat pump output over total demand, scored against fPA.
			pMeasure.fDG = pMeasure.fQ_outg_WP / pResult.fQ_outg;
			pResult.fEG_WP = pResult.fEG_WP + (pMeasure.fDG / pMeasure.fPA);
		}

		/// <summary>
		/// The share is the demand saved by heat recovery. For example, 100 000 without and 85 000
		/// with gives 0.15.
		/// </summary>
		private void CalculateMeasureHeatRecovery(Supplement2MeasureHeatRecovery pMeasure, Supplement2Result pResult)
		{
			pMeasure.fDG = (pResult.fQ_outg - pMeasure.fQ_outg_mitWRG) / pResult.fQ_outg;
			pResult.fEG_WRG = pResult.fEG_WRG + (pMeasure.fDG / pMeasure.fPA);
		}


		/// <summary>
		/// Public and residential buildings need both the primary energy share and the transmission
		/// share to be positive. They then take the smaller of each and overwrite fEG_EnEV rather
		/// than adding to it.
		/// </summary>
		protected internal virtual void CalculateMeasureEnEV(Supplement2MeasureEnEV pMeasure, Supplement2Result pResult)
		{
			if (m_Input.bIsExistingPublicBuilding || m_Input.bIsNewPublicBuilding)
			{
				// For example, an actual value of 80 against a reference of 100 gives a share of
				// 0.2.
				pMeasure.fDG_QP = 1 - pMeasure.fQP_Ist / pMeasure.fQP_Ref;
				pMeasure.fEG_QP = pMeasure.fDG_QP / pMeasure.fPA;
				// Existing public buildings compare against 1.4 times the reference. For example,
				// an actual value of 0.5 against 1.4 × 0.45 = 0.63 gives about 0.21.
				if (m_Input.bIsExistingPublicBuilding)
					pMeasure.fDG_HT = 1 - pMeasure.fHT_Ist / (1.4f * pMeasure.fHT_Ref);
				else
					pMeasure.fDG_HT = 1 - pMeasure.fHT_Ist / (pMeasure.fHT_Ref);
				pMeasure.fEG_HT = pMeasure.fDG_HT / pMeasure.fPA_HT;
				if (pMeasure.fDG_QP > 0 && pMeasure.fDG_HT > 0)
				{
					pMeasure.fDG = Math.Min(pMeasure.fDG_QP, pMeasure.fDG_HT);
					pResult.fEG_EnEV = Math.Min(pMeasure.fEG_QP, pMeasure.fEG_HT);
				}
			}
			else if (m_bResidential)
			{
				pMeasure.fDG_QP = 1 - pMeasure.fQP_Ist / pMeasure.fQP_Ref;
				pMeasure.fEG_QP = pMeasure.fDG_QP / pMeasure.fPA;
				// Residential buildings compare transmission loss against the maximum, not the
				// reference.
				pMeasure.fDG_HT = 1 - pMeasure.fHT_Ist / pMeasure.fHT_Max;
				pMeasure.fEG_HT = pMeasure.fDG_HT / pMeasure.fPA_HT;
				if (pMeasure.fDG_QP > 0 && pMeasure.fDG_HT > 0)
				{
					pMeasure.fDG = Math.Min(pMeasure.fDG_QP, pMeasure.fDG_HT);
					pResult.fEG_EnEV = Math.Min(pMeasure.fEG_QP, pMeasure.fEG_HT);
				}
			}
			else
			{
				pMeasure.fDG_QP = 1 - pMeasure.fQP_Ist / pMeasure.fQP_Ref;
				pMeasure.fEG_QP = pMeasure.fDG_QP / pMeasure.fPA;
				// Non-residential buildings take the worst ratio among primary energy and all mean
				// U-value categories, starting from actual over reference primary energy. For
				// example, 0.8 with U ratios of 0.85 and 0.9 ends at 0.9 and gives a share of 0.1.
				float lRatioHiggest = (1 - pMeasure.fDG_QP);
				lRatioHiggest = GetBetterRatio(lRatioHiggest, pMeasure.MeanUValueLowTemperature.OpaqueCEsToOutside);
				lRatioHiggest = GetBetterRatio(lRatioHiggest, pMeasure.MeanUValueLowTemperature.Rooflights);
				lRatioHiggest = GetBetterRatio(lRatioHiggest, pMeasure.MeanUValueLowTemperature.TransparentFenestrationSystems);
				lRatioHiggest = GetBetterRatio(lRatioHiggest, pMeasure.MeanUValueLowTemperature.CurtainWalls);
				lRatioHiggest = GetBetterRatio(lRatioHiggest, pMeasure.MeanUValueNormalTemperature.OpaqueCEsToOutside);
				lRatioHiggest = GetBetterRatio(lRatioHiggest, pMeasure.MeanUValueNormalTemperature.Rooflights);
				lRatioHiggest = GetBetterRatio(lRatioHiggest, pMeasure.MeanUValueNormalTemperature.TransparentFenestrationSystems);
				lRatioHiggest = GetBetterRatio(lRatioHiggest, pMeasure.MeanUValueNormalTemperature.CurtainWalls);
				if (pMeasure.MeanUValueNormalTemperatureRoomHeightOver4mAndDecentralHallHeating != null)
				{
					lRatioHiggest = GetBetterRatio(lRatioHiggest, pMeasure.MeanUValueNormalTemperatureRoomHeightOver4mAndDecentralHallHeating.OpaqueCEsToOutside);
					lRatioHiggest = GetBetterRatio(lRatioHiggest, pMeasure.MeanUValueNormalTemperatureRoomHeightOver4mAndDecentralHallHeating.Rooflights);
					lRatioHiggest = GetBetterRatio(lRatioHiggest, pMeasure.MeanUValueNormalTemperatureRoomHeightOver4mAndDecentralHallHeating.TransparentFenestrationSystems);
					lRatioHiggest = GetBetterRatio(lRatioHiggest, pMeasure.MeanUValueNormalTemperatureRoomHeightOver4mAndDecentralHallHeating.CurtainWalls);
                }
				// Only a worst ratio below 1 scores, and in this branch the score is added to
				// fEG_EnEV.
				if (lRatioHiggest < 1)
				{
					pMeasure.fDG = 1 - lRatioHiggest;
					pResult.fEG_EnEV = pResult.fEG_EnEV + (pMeasure.fDG / pMeasure.fPA);
                }
			}
		}

		private void CalculateMeasureCoGenOther(Supplement2MeasureCoGenOther pMeasure, Supplement2Result pResult)
		{
			// Gas output counts only its non-biomass part, 1 − fa_Bio, while the oil and solid
			// buckets count whole.
			pMeasure.fDG = ((1 - pMeasure.fa_Bio) * (pMeasure.fQ_outg_GasKWK / pResult.fQ_outg)) +
			               (pMeasure.fQ_outg_OilKWK / pResult.fQ_outg) +
			               (pMeasure.fQ_outg_SolidKWK / pResult.fQ_outg);
			pResult.fEG_KWK = pResult.fEG_KWK + (pMeasure.fDG / pMeasure.fPA);
        }

		private void CalculateMeasureCoGenBiogas(Supplement2MeasureCoGenBiogas pMeasure, Supplement2Result pResult)
		{
			// Adds the chiller-feed and heat parts back together before scaling by the biomass
			// fraction. For example, 150 + 800 with fa_Bio 0.5 over 10 000 gives 0.0475.
			pMeasure.fQ_outg_Gas_KWK = pMeasure.fQ_c_outg_Bio_gas + pMeasure.fQ_outg_CHP;
			pMeasure.fDG = pMeasure.fa_Bio * pMeasure.fQ_outg_Gas_KWK / pResult.fQ_outg;
			pResult.fEG_Bio_gasKWK = pResult.fEG_Bio_gasKWK + (pMeasure.fDG / pMeasure.fPA);
        }

		private void CalculateMeasureBiomassBoiler(Supplement2MeasureBiomassBoiler pMeasure, Supplement2Result pResult)
		{
			// Solid biomass counts whole, while the liquid and gaseous outputs are scaled by
			// fa_Bio.
			pMeasure.fDG_fest = pMeasure.fQ_outg_Bio_fest / pResult.fQ_outg;
			pMeasure.fDG_oel = (pMeasure.fa_Bio * pMeasure.fQ_outg_Bio_Oel) / pResult.fQ_outg;
			pMeasure.fDG_gas = (pMeasure.fa_Bio * pMeasure.fQ_outg_Bio_gas) / pResult.fQ_outg;
			pResult.fEG_Bio_fest += pMeasure.fDG_fest / pMeasure.fPA;
			pResult.fEG_Bio_oel += pMeasure.fDG_oel / pMeasure.fPA;
			// The gaseous biomass score uses fPA_gas and goes into the same fEG_Bio_gasKWK sum as
			// biogas CHP measures.
			pResult.fEG_Bio_gasKWK += pMeasure.fDG_gas / pMeasure.fPA_gas;
			pMeasure.fDG = pMeasure.fDG_fest + pMeasure.fDG_oel + pMeasure.fDG_gas;
        }

		#endregion

		#region Helpers

		/// <summary>
		/// Despite the name, returns the larger of the running ratio and this category's mean U
		/// over its maximum, so the worst ratio survives. Categories with near-zero area or
		/// near-zero maximum are ignored.
		/// </summary>
		protected internal float GetBetterRatio(float pBestRatio, ResultsEnEV09MeanUandASingleCategory pMeanUCat)
		{
			if (pMeanUCat.fSumA < 0.0001f || pMeanUCat.MaxMeanUValue < 0.0001f)
				return pBestRatio;
			float lRatioNow = pMeanUCat.MeanUValue / pMeanUCat.MaxMeanUValue;
			return Math.Max(pBestRatio, lRatioNow);
		}

		/// <summary>
		/// Output-weighted mean zeta_AV of the cold generators fed by chiller heat circuits linked
		/// to this unit. Each weight is the generator's cold output times the unit's contribution
		/// to the circuit and the emission's contribution. For example, chillers of 100 at 0.6 and
		/// 300 at 0.8, with all fractions 1, give 0.75.
		/// </summary>
		private float GetZetaFromAttachedAbsorptionMachine(P58HeatGeneratorComponent pGen, P58GenerationUnit pUnit)
		{
			float lAdditionalLosses = 0;
			float lOutg = 0;
			foreach (P0UnitCircuitInterrelationElement lElement in m_Building.UnitCircuitInterrelation.Interrelations.Values)
			{
				if (lElement.strIDUnit == pUnit.strObjectID)
				{
					// Circuits whose entry is not a P5HeatWaterForChillerCircuit give null and are
					// skipped.
					P5HeatWaterForChillerCircuit lCircuit = m_Building.CircuitHeatWaterChiller[lElement.strIDCircuit] as P5HeatWaterForChillerCircuit;
					if (lCircuit != null)
					{
						float lElementFraction = lElement.fContribution;
						foreach (P5HeatEmissionComponent lEmission in lCircuit.Emissions)
						{
							float lEmissionFraction = lEmission.fContribution;
							P7ColdGenerationUnit lColdUnit = m_Building.GetUnitCooling(lEmission.strIDLink);
							foreach(P7ColdGeneratorComponent lColdGen in lColdUnit.Generators)
							{
								lAdditionalLosses += lColdGen.fzeta_AV * lColdGen.fQ_C_outg.fValue *
								                     lElementFraction * lEmissionFraction;
								lOutg += lColdGen.fQ_C_outg.fValue * lElementFraction * lEmissionFraction;
							}
						}
					}
				}
			}
			// With no accumulated losses the result is 0, which also covers units with no linked
			// chiller.
			if (lAdditionalLosses == 0)
				return 0;
			return lAdditionalLosses / lOutg;
		}

		/// <summary>
		/// Removes heat recovery from AC units with a rate of 0.7 or more on the given building.
		/// The tolerance makes 0.69995 count as 0.7, while 0.65 is kept. The parameter hides the
		/// field of the same name.
		/// </summary>
		private void ParameterizeBuildingRemoveWRG(DIN18599Building m_Building)
		{
			foreach (P7ACSystemUnit lUnit in m_Building.UnitAC.Values)
			{
				if (lUnit.enumTypeHeatRecovery != P7ACSystemUnit.TypeHeatRecovery.None &&
				    lUnit.fHeatRecoveryRate - 0.7f > -0.0001f)
				{
					lUnit.fHeatRecoveryRate = 0;
					lUnit.enumTypeHeatRecovery = P7ACSystemUnit.TypeHeatRecovery.None;
				}
			}
		}

		/// <summary>
		/// Reads the original building. Any AC unit with heat recovery and a rate above 0.0001
		/// counts, even below the 0.7 used for removal.
		/// </summary>
		private bool BuildingHasWRG()
		{
			foreach (P7ACSystemUnit lUnit in m_BuildingOriginal.UnitAC.Values)
			{
				if (lUnit.enumTypeHeatRecovery != P7ACSystemUnit.TypeHeatRecovery.None &&
				    lUnit.fHeatRecoveryRate > 0.0001f)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same demand total as GetAllQoutFromBuilding, but for any building and as a single
		/// number, so the two must be kept in step. It adds the cooling, fQ_c_rc and
		/// humidification terms.
		/// </summary>
		private float GetQoutgFromBuilding(DIN18599Building pBuilding)
		{
			// Heat
			float lAnnualEnergyUse = 0;

			// Uses the same terms as fQ_h_outg, fQ_h_ac_outg and fQ_rv_outg in
			// GetAllQoutFromBuilding, summed into one value.
			foreach (P5HeatGenerationUnit lUnit in pBuilding.GetAllHeatGenerationUnits())
				lAnnualEnergyUse += lUnit.ResultsEnergy.Annual.fQ_h.b + lUnit.ResultsEnergy.Annual.fQ_h.d + lUnit.ResultsEnergy.Annual.fQ_h.ce + lUnit.ResultsEnergy.Annual.fQ_h.s + lUnit.ResultsEnergy.Annual.fQ_h_r.outg +
				                    lUnit.ResultsEnergy.Annual.fQ_h_ac.b + lUnit.ResultsEnergy.Annual.fQ_h_ac.d + lUnit.ResultsEnergy.Annual.fQ_h_ac.ce + lUnit.ResultsEnergy.Annual.fQ_h_ac.s +
				                    lUnit.ResultsEnergy.Annual.fQ_rv.b + lUnit.ResultsEnergy.Annual.fQ_rv.d + lUnit.ResultsEnergy.Annual.fQ_rv.ce + lUnit.ResultsEnergy.Annual.fQ_rv.s;

			foreach (P8DHWGenerationUnit lUnit in pBuilding.GetAllDHWGenerationUnits())
				lAnnualEnergyUse += lUnit.ResultsEnergy.Annual.fQ_w.b + lUnit.ResultsEnergy.Annual.fQ_w.d + lUnit.ResultsEnergy.Annual.fQ_w.ce + lUnit.ResultsEnergy.Annual.fQ_w.s;

			foreach (P7ColdGenerationUnit lUnit in pBuilding.GetAllColdGenerationUnits())
			{
				lAnnualEnergyUse += lUnit.ResultsEnergy.Annual.fQ_c.outg + lUnit.ResultsEnergy.Annual.fQ_c_ac.outg + lUnit.ResultsEnergy.Annual.fQ_c_rc.outg;
			}

			// ACUnits are NOT in UnitHeat
			foreach (P7ACSystemUnit lUnit in pBuilding.GetAllACUnits())
			{
				//-- humidification outg Annual
				lAnnualEnergyUse += lUnit.ResultsEnergy.Annual.fQ_m_ac.outg;
			}

			return lAnnualEnergyUse;
		}

		/// <summary>
		/// Resets the result, then fills each demand term from the copy's annual results. The terms
		/// are summed into fQ_outg, the denominator of every share in the scorers.
		/// </summary>
		private void GetAllQoutFromBuilding(Supplement2Result pResult)
		{
			pResult.Clear();
			foreach (P5HeatGenerationUnit lUnit in m_Building.GetAllHeatGenerationUnits())
			{
				pResult.fQ_h_outg += lUnit.ResultsEnergy.Annual.fQ_h.b + lUnit.ResultsEnergy.Annual.fQ_h.d + lUnit.ResultsEnergy.Annual.fQ_h.ce + lUnit.ResultsEnergy.Annual.fQ_h.s + lUnit.ResultsEnergy.Annual.fQ_h_r.outg;
				pResult.fQ_h_ac_outg += lUnit.ResultsEnergy.Annual.fQ_h_ac.b + lUnit.ResultsEnergy.Annual.fQ_h_ac.d + lUnit.ResultsEnergy.Annual.fQ_h_ac.ce + lUnit.ResultsEnergy.Annual.fQ_h_ac.s;
				pResult.fQ_rv_outg += lUnit.ResultsEnergy.Annual.fQ_rv.b + lUnit.ResultsEnergy.Annual.fQ_rv.d + lUnit.ResultsEnergy.Annual.fQ_rv.ce + lUnit.ResultsEnergy.Annual.fQ_rv.s;
			}

			//-- Aux nicht anrechnen

			foreach (P8DHWGenerationUnit lUnit in m_Building.GetAllDHWGenerationUnits())
			{
				pResult.fQ_w_outg += lUnit.ResultsEnergy.Annual.fQ_w.b + lUnit.ResultsEnergy.Annual.fQ_w.d + lUnit.ResultsEnergy.Annual.fQ_w.ce + lUnit.ResultsEnergy.Annual.fQ_w.s;
			}


			foreach (P7ColdGenerationUnit lUnit in m_Building.GetAllColdGenerationUnits())
			{
				pResult.fQ_c_outg += lUnit.ResultsEnergy.Annual.fQ_c.outg;
				pResult.fQ_c_ac_outg += lUnit.ResultsEnergy.Annual.fQ_c_ac.outg;
				pResult.fQ_rc_outg += lUnit.ResultsEnergy.Annual.fQ_c_rc.outg;
			}

			//-- Aux nicht anrechnen

			// ACUnits are NOT in UnitHeat
			foreach (P7ACSystemUnit lUnit in m_Building.GetAllACUnits())
			{
				//-- humidification outg Annual
				pResult.fQ_m_outg += lUnit.ResultsEnergy.Annual.fQ_m_ac.outg;
			}

			//-- Aux nicht anrechnen

			pResult.fQ_outg = pResult.fQ_h_outg + pResult.fQ_h_ac_outg + pResult.fQ_c_outg +
								pResult.fQ_c_ac_outg + pResult.fQ_w_outg + pResult.fQ_m_outg +
			                  pResult.fQ_rv_outg + pResult.fQ_rc_outg;
		}


		/// <summary>
		/// Deep-copies the building by a BinaryFormatter round trip through a memory stream, so
		/// every object in the graph must be serializable. On failure it raises a non-fatal error
		/// event and returns null instead of throwing.
		/// </summary>
		internal DIN18599Building CloneBuilding(DIN18599Building pBuilding)
		{
			System.IO.MemoryStream theMemoryStream = null;

			System.Runtime.Serialization.IFormatter theFormatter =
				new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

			((System.Runtime.Serialization.Formatters.Binary.BinaryFormatter)theFormatter).AssemblyFormat =
				System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

			try
			{
				theMemoryStream = new System.IO.MemoryStream();
				theFormatter.Serialize(theMemoryStream, pBuilding);
			}
			catch (System.Exception ex)
			{
				if (theAdditionalInterfaces != null && theAdditionalInterfaces.theEvents != null)
				{
					theAdditionalInterfaces.theEvents.TriggerError((short)ValidationProcess.Supplement2Ph,
						"general_error_0001", //strErrorMsgResID,
						ex.Message + System.Environment.NewLine + ex.StackTrace,
						false);
				}

				theMemoryStream.Close();
				return null; //do not throw, stop calculation
			}

			object theObject = null;
			try
			{
				// Rewinds after writing; otherwise deserialization would start at the end of the
				// stream.
				theMemoryStream.Position = 0;
				theObject = theFormatter.Deserialize(theMemoryStream);
			}
			catch (System.Exception ex)
			{
				if (theAdditionalInterfaces != null && theAdditionalInterfaces.theEvents != null)
				{
					theAdditionalInterfaces.theEvents.TriggerError((short)ValidationProcess.Supplement2Ph,
						"general_error_0001", //strErrorMsgResID,
						ex.Message + System.Environment.NewLine + ex.StackTrace,
						false);
				}

				theMemoryStream.Close();
				return null; //do not throw, stop calculation
			}
			theMemoryStream.Close();

			DIN18599Building lBuildingReturn = (DIN18599Building) theObject;
			return (DIN18599Building) theObject;
		}

		#endregion

	}
}
