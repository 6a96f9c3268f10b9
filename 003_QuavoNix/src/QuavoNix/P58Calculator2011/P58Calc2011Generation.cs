/*
 * Computes monthly heat and auxiliary energy for two generator kinds, a solar heating component
 * and a boiler, and writes the results into each component's ResultsEnergy and outgoing-demand
 * arrays. The solar path first runs the DHW solar calculation of the linked DHW unit. It then
 * either takes external simulation values or derives an annual yield from collector, storage and
 * demand ratios, spread over the months by a factor table. The boiler path sets parameters,
 * corrects efficiencies for operating temperatures and interpolates losses and auxiliary power
 * over each month's load ratio beta_h. Both paths read lookup tables through
 * theAdditionalInterfaces.
 */
using System;
using DIN18599DataModel;
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.P10BoundaryConditions;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599P58Calculator;

namespace QuavoNix.P58Calculator2011
{
	internal partial class P58Calc2011Generation : P58CalculatorGeneration
	{
		/// <summary>
		/// Each monthly solar yield is capped at that month's outgoing heating demand fQ_x_outg,
		/// whichever source the yield comes from.
		/// </summary>
		protected internal override void Calculate_Solar_heating(P58HeatGeneratorSolarComponent pSolar, P5OperatingData pOP, DIN18599Building pBuilding)
		{
			P8DHWGenerationUnit lLinkedDHWUnit = pSolar.LinkedDHWUnit;
			P8OperatingData oP = lLinkedDHWUnit.OperatingData;
			// The combined DHW calculation runs first, and the values it leaves on pSolar, such as
			// fQ_w_s_a and fQ_w_sol_a, are read further down.
			Calculate_Solar_DHW(pSolar, oP, pBuilding, bCombinedHeatingDHW: true);
			P58HeatGeneratorSolar pSolarOb = (P58HeatGeneratorSolar)pSolar.Generator;
			// AddUp runs before fValue is tested. Missing simulation data, or a non-positive
			// total, falls back to the method calculation in the else branch.
			if (pSolar.ExternalDataFromSimulation_Heating != null)
			{
				pSolar.ExternalDataFromSimulation_Heating.AddUp();
			}
			if (pSolar.ExternalDataFromSimulation_Heating != null && pSolar.ExternalDataFromSimulation_Heating.fValue > 0f)
			{
				for (short lMonth = 0; lMonth < 12; lMonth = (short)(lMonth + 1))
				{
					// For example, a simulated 500 against a demand of 300 stores 300.
					pSolar.fQ_h_sol[lMonth] = Math.Min(pSolar.ExternalDataFromSimulation_Heating[lMonth], pOP.Monthly[lMonth].fQ_x_outg);
				}
			}
			else
			{
				int[] lDaysPerMonth = new int[12];
				lDaysPerMonth = Utilities.GetDaysPerMonth();
				Parameter_Solar(pSolar, false, pOP.bIsNonResidential, 0f, 0f);
				// The reference storage volume is 70 per unit of collector area, so 10 m² of
				// collector gives 700.
				pSolar.fV_sol_ref = pSolar.fA_c * 70f;
				// Storage type 0 uses only the heating storage and type 1 pools heating and DHW
				// storage. Any other value leaves fUA_s_total as it was.
				switch (pSolar.enumStorageType)
				{
				case 0:
					if (pSolar.LinkedStorageHeating.fV_s > 0f)
					{
						// With fq_B_s 1.8 and fV_s 300, this gives 1800 / 45 / 24 / 300 ≈ 0.00556.
						pSolar.fUA_s_total = pSolar.LinkedStorageHeating.fq_B_s * 1000f / 45f / 24f / pSolar.LinkedStorageHeating.fV_s;
					}
					break;
				case 1:
				{
					float lSumV = pSolar.LinkedStorageHeating.fV_s + pSolar.LinkedStorageDHW.fV_s;
					if (lSumV > 0f)
					{
						pSolar.fUA_s_total = (pSolar.LinkedStorageHeating.fq_B_s * 1000f / 45f / 24f + pSolar.LinkedStorageDHW.fq_B_s * 1000f / 45f / 24f) / lSumV;
					}
					break;
				}
				}
				// The DHW operating-data object, read as a month record, carries the annual DHW
				// demand. Its Monthly array holds the months.
				pSolar.fQ_w_outg_a = ((P8OperatingDataMonth)pSolar.LinkedDHWUnit.OperatingData).fQ_w_outg;
				for (short lMonth2 = 0; lMonth2 < 12; lMonth2 = (short)(lMonth2 + 1))
				{
					pSolar.fQ_outg_g[lMonth2] = (float)Math.Max(0f, pOP.Monthly[lMonth2].fQ_x_outg + pSolar.LinkedDHWUnit.OperatingData.Monthly[lMonth2].fQ_w_outg);
				}
				// Without any annual demand this block is skipped, which avoids a division by
				// zero, and f_K_w and fslr keep their earlier values.
				if (pSolar.fQ_w_outg_a + ((P5OperatingDataMonth)pOP).fQ_x_outg > 0f)
				{
					// The DHW share of the total demand; 3000 DHW and 7000 heating give 0.3. The
					// monthly shares below use the same ratio, with 0 for months without demand.
					pSolar.f_K_w.fValue = pSolar.fQ_w_outg_a / (pSolar.fQ_w_outg_a + ((P5OperatingDataMonth)pOP).fQ_x_outg);
					for (short lMonth3 = 0; lMonth3 < 12; lMonth3 = (short)(lMonth3 + 1))
					{
						if (pSolar.LinkedDHWUnit.OperatingData.Monthly[lMonth3].fQ_w_outg + pOP.Monthly[lMonth3].fQ_x_outg > 0f)
						{
							pSolar.f_K_w.fValues[lMonth3] = pSolar.LinkedDHWUnit.OperatingData.Monthly[lMonth3].fQ_w_outg / (pSolar.LinkedDHWUnit.OperatingData.Monthly[lMonth3].fQ_w_outg + pOP.Monthly[lMonth3].fQ_x_outg);
						}
						else
						{
							pSolar.f_K_w.fValues[lMonth3] = 0f;
						}
					}
					// Collector area per annual demand, for example 20 / 10000 = 0.002, used as
					// the lookup key for f_slr and f_h_T.
					pSolar.fslr = pSolar.fA_c / (pSolar.fQ_w_outg_a + ((P5OperatingDataMonth)pOP).fQ_x_outg);
				}
				if (pSolar.bQ_sys_ExternalData)
				{
					pSolar.fQ_sys = pSolar.fQ_sys_External;
				}
				else
				{
					// Without an externally supplied system yield, a linear regression on the
					// collector coefficients is used and scaled by collector area.
					pSolar.fQ_sys = (271f * pSolarOb.feta_0 - 18.8f * pSolarOb.fk_1 - 653f * pSolarOb.fk_2 + 172f * pSolarOb.fIAM_50 - 0.792f * pSolarOb.fc - 20.7f) * pSolar.fA_c;
				}
				pSolar.ff_slr = theAdditionalInterfaces.theP58MethodParameters.Get_f_slr(pSolar.fslr, pSolar.f_K_w.fValue);
				// Ratio of the actual storage loss coefficient to a reference value built from the
				// annual DHW demand and the reference volume.
				pSolar.fR_s_loss = pSolar.fUA_s_total / ((0.0447f * (float)Math.Sqrt(pSolar.fQ_w_outg_a) + 0.14f * (float)Math.Sqrt(pSolar.fV_sol_ref)) / (0.10187f * pSolar.fQ_w_outg_a + pSolar.fV_sol_ref));
				// Linear in the ratio: a ratio of 0 gives 1.07 and a ratio of 1 gives 1.0.
				pSolar.ff_s_loss = 1.07f - (0.07f * pSolar.fR_s_loss);
				pSolar.ff_NA = theAdditionalInterfaces.theP58MethodParameters.Get_f_NA_P5(pSolar.fSlope, pSolar.fOrientation);
				// Mean of flow and return temperature; 55 and 45 give 50.
				pSolar.ftheta_h = (pOP.Configuration.ftheta_VA + pOP.Configuration.ftheta_RA) / 2f;
				pSolar.ff_h_T = theAdditionalInterfaces.theP58MethodParameters.Get_f_h_T(pSolar.ftheta_h, pSolar.fslr);
				// The annual yield is the system yield times the four correction factors, plus
				// fQ_w_s_a. It is clamped at zero, and the DHW solar share is subtracted to leave
				// the heating share.
				pSolar.fQ_K_sol_a = pSolar.fQ_sys * pSolar.ff_NA * pSolar.ff_slr * pSolar.ff_s_loss * pSolar.ff_h_T + pSolar.fQ_w_s_a;
				pSolar.fQ_K_sol_a = (float)Math.Max(0.0, pSolar.fQ_K_sol_a);
				pSolar.fQ_h_sol.fValue = (float)Math.Max(0.0, pSolar.fQ_K_sol_a - pSolar.fQ_w_sol_a);
				// The monthly distribution factors are used as given, not normalised by their sum.
				// Any climate scaling therefore also changes the annual total.
				pSolar.ff_M.ImportFloatArray(theAdditionalInterfaces.theP58MethodParameters.Get_f_M_P5());
				if (pSolar.bUseClimateForMonthlyContribution)
				{
					UseClimateForMonthlyContribution(pSolar, pBuilding.ResultsParameterBuilding.ClimaticZone);
				}
				// AddUp runs after the optional climate scaling, so the total includes it.
				pSolar.ff_M.AddUp();
				for (short lMonth4 = 0; lMonth4 < 12; lMonth4 = (short)(lMonth4 + 1))
				{
					pSolar.fQ_h_sol[lMonth4] = Math.Min(pSolar.fQ_h_sol.fValue * pSolar.ff_M[lMonth4], pOP.Monthly[lMonth4].fQ_x_outg);
				}
			}
			// The annual total is rebuilt from the capped months in both branches, so it can be
			// lower than the uncapped yield.
			pSolar.fQ_h_sol.AddUp();
			for (short lMonth5 = 0; lMonth5 < 12; lMonth5 = (short)(lMonth5 + 1))
			{
				// Results come from the heating operating data pOP, including its fQ_w_outg, and
				// overwrite the fQ_outg_g values filled above.
				pSolar.ResultsEnergy.fQ_x[lMonth5] = pSolar.fQ_h_sol[lMonth5];
				pSolar.fQ_outg_g[lMonth5] = pOP.Monthly[lMonth5].fQ_x_outg;
				pSolar.fQ_outg_h_g[lMonth5] = pOP.Monthly[lMonth5].fQ_x_outg;
				pSolar.fQ_outg_w_g[lMonth5] = pOP.Monthly[lMonth5].fQ_w_outg;
				// Auxiliary energy comes from external simulation data if present. Otherwise it is
				// 5 % of the monthly yield when the standard applies (400 gives 20), or else pump
				// power times pump hours / 1000 (50 × 200 gives 10).
				if (pSolar.ExternalDataFromSimulation_Aux_Heating != null)
				{
					pSolar.ResultsEnergy.fQ_x_aux[lMonth5] = pSolar.ExternalDataFromSimulation_Aux_Heating[lMonth5];
				}
				else if (pSolarOb.bQ_w_g_aux_Standard)
				{
					pSolar.ResultsEnergy.fQ_x_aux[lMonth5] = 0.05f * pSolar.fQ_h_sol[lMonth5];
				}
				else
				{
					pSolar.ResultsEnergy.fQ_x_aux[lMonth5] = 0.001f * pSolar.fP_P_sol * pSolar.ft_P_sol[lMonth5];
				}
			}
		}
		/// <summary>
		/// Scales each monthly factor by the ratio of the actual climate's radiation to the
		/// reference climate "c_RefClimate_Dtl", both read for the collector's orientation and
		/// slope. For example, 120 against 100 raises a month's factor by 1.2.
		/// </summary>
		private void UseClimateForMonthlyContribution(P58HeatGeneratorSolarComponent pSolar, P10ClimaticZone pClimate)
		{
			P0MonthlyValue lRefRad = new P0MonthlyValue();
			P0MonthlyValue lActRad = new P0MonthlyValue();
			lRefRad.ImportFloatArray(theAdditionalInterfaces.theP10MethodParameters.GetStandardClimaticZone("c_RefClimate_Dtl").GetRadiation(pSolar.fOrientation, pSolar.fSlope));
			lActRad.ImportFloatArray(pClimate.GetRadiation(pSolar.fOrientation, pSolar.fSlope));
			for (short lMonth = 0; lMonth < 12; lMonth = (short)(lMonth + 1))
			{
				pSolar.ff_M[lMonth] *= lActRad[lMonth] / lRefRad[lMonth];
			}
		}

		/// <summary>
		/// Monthly losses are interpolated piecewise linearly over beta_h: standby loss at 0,
		/// part-load loss at fbeta_k_pl and full-load loss at 1.
		/// </summary>
		protected internal override void Calculate_Boiler_heating(P58HeatGeneratorBoilerComponent pBoiler, P5OperatingData pOP, P58GenerationUnit pUnit)
		{
			// The days per month are used in the auxiliary-energy hours at the end of the month
			// loop.
			int[] lDaysPerMonth = new int[12];
			lDaysPerMonth = Utilities.GetDaysPerMonth();
			// For boiler type 5, enumBoilerTypeAdditional temporarily holds the biomass burner
			// type while Parameter_BoilerHeatingDHW runs. The original value is restored right
			// after.
			short lBoilerType = ((P58HeatGeneratorBoiler)pBoiler.Generator).enumBoilerTypeAdditional;
			if (((P58HeatGeneratorBoiler)pBoiler.Generator).enumBoilerType == 5)
			{
				((P58HeatGeneratorBoiler)pBoiler.Generator).enumBoilerTypeAdditional = ((P58HeatGeneratorBoiler)pBoiler.Generator).enumBiomassBurnerType;
			}
			Parameter_BoilerHeatingDHW(pBoiler);
			((P58HeatGeneratorBoiler)pBoiler.Generator).enumBoilerTypeAdditional = lBoilerType;
			// When the distribution's pump-management factor is above 0.99, the generator factor
			// is forced to 1. With that factor the later adjustment leaves fQ_x unchanged.
			pBoiler.ff_g_PM = theAdditionalInterfaces.theP58MethodParameters.Get_f_g_PM(pBoiler.enumPumpmanagement);
			if (pOP.Configuration.ff_d_PM > 0.99)
			{
				pBoiler.ff_g_PM = 1f;
			}
			// Stops at the first month whose load ratio exceeds 1.
			bool lbQ_B_Larger1 = false;
			for (short lMonth = 0; lMonth < 12; lMonth = (short)(lMonth + 1))
			{
				if (((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth] > 1f)
				{
					lbQ_B_Larger1 = true;
					break;
				}
			}
			// A warning is raised only for a non-standard capacity and only when an event sink
			// exists. The warning code depends on whether the object ID equals
			// "EnEV_HeatUnit_Generator".
			if (lbQ_B_Larger1 && !pBoiler.bQdot_N_Standard)
			{
				if (pBoiler.strObjectID != "EnEV_HeatUnit_Generator")
				{
					if (theAdditionalInterfaces.theEvents != null)
					{
						theAdditionalInterfaces.theEvents.TriggerWarning(pBoiler.strObjectID, pBoiler.strName, 30, "P58_Calculator_Warning_0002", "Standardkessel: Belastungsgrad > 1. 'Die Heizkesselleistung ist so festzulegen, dass sich immer Belastungsgrade beta_h kleiner gleich 1 ergeben.'");
					}
				}
				else if (theAdditionalInterfaces.theEvents != null)
				{
					theAdditionalInterfaces.theEvents.TriggerWarning(pBoiler.strObjectID, pBoiler.strName, 30, "P58_Calculator_Warning_0001", "Standardkessel: Belastungsgrad > 1. 'Die Heizkesselleistung ist so festzulegen, dass sich immer Belastungsgrade beta_h kleiner gleich 1 ergeben.'");
				}
			}
			for (short lMonth2 = 0; lMonth2 < 12; lMonth2 = (short)(lMonth2 + 1))
			{
				// Months where efficiency, capacity or part-load ratio is not positive are
				// skipped, so their loss and auxiliary results are not written in this loop.
				if (pBoiler.feta_k_Pn * ((P58HeatGeneratorComponent)pBoiler).fQdot_N * pBoiler.fbeta_k_pl <= 0f)
				{
					continue;
				}
				float ltheta_HK = pOP.Monthly[lMonth2].ftheta_HK;
				float ltheta_HK_UESV = pOP.Monthly[lMonth2].ftheta_HK_UESV;
				// Automatic biomass boilers use a fixed 70 for both boiler temperatures instead of
				// the monthly values.
				if (pBoiler.bBiomassBoilerAutomatic)
				{
					ltheta_HK = (ltheta_HK_UESV = 70f);
				}
				// The efficiency moves by fFaktor_G per degree that the boiler temperature is
				// below the test temperature; 0.9 + 0.002 × (70 − 55) = 0.93.
				pBoiler.feta_k_100_Betrieb[lMonth2] = pBoiler.feta_k_Pn + pBoiler.fFaktor_G * (pBoiler.ftheta_g_test_100 - ltheta_HK_UESV);
				// Condensing boilers correct part-load efficiency with the return temperature,
				// other boilers with the boiler temperature.
				if (pBoiler.bCondensingBoilerLiquid || pBoiler.bCondensingBoilerGas)
				{
					pBoiler.feta_k_pl_Betrieb[lMonth2] = pBoiler.feta_k_Pint + pBoiler.fFaktor_H * (pBoiler.ftheta_g_test_pl - pOP.Monthly[lMonth2].ftheta_RL_UESV);
				}
				else
				{
					pBoiler.feta_k_pl_Betrieb[lMonth2] = pBoiler.feta_k_Pint + pBoiler.fFaktor_H * (pBoiler.ftheta_g_test_pl - ltheta_HK);
				}
				// Loss is (ff_HsHi − eta) / eta times the load; ff_HsHi 1.11, eta 1.0, beta_pl 0.3
				// and Qdot_N 20 give 0.11 × 0.3 × 20 = 0.66.
				pBoiler.fQdot_V_g_pl[lMonth2] = (((P58HeatGeneratorComponent)pBoiler).ff_HsHi - pBoiler.feta_k_pl_Betrieb[lMonth2]) / pBoiler.feta_k_pl_Betrieb[lMonth2] * pBoiler.fbeta_k_pl * ((P58HeatGeneratorComponent)pBoiler).fQdot_N;
				pBoiler.fQdot_V_g_100[lMonth2] = (((P58HeatGeneratorComponent)pBoiler).ff_HsHi - pBoiler.feta_k_100_Betrieb[lMonth2]) / pBoiler.feta_k_100_Betrieb[lMonth2] * ((P58HeatGeneratorComponent)pBoiler).fQdot_N;
				// Standby loss is scaled by the temperature difference over 50; fq_B70 0.01 at 60
				// against 20 ambient gives 0.008.
				pBoiler.fq_B_theta_h[lMonth2] = pBoiler.fq_B70 * (ltheta_HK_UESV - ((P58HeatGeneratorComponent)pBoiler).AmbientTemperature.ftheta_i[lMonth2]) / 50f;
				pBoiler.fQdot_B_h[lMonth2] = pBoiler.fq_B_theta_h[lMonth2] * ((P58HeatGeneratorComponent)pBoiler).fQdot_N / pBoiler.feta_k_Pn * ((P58HeatGeneratorComponent)pBoiler).ff_HsHi;
				// With beta_pl 0.3 and beta_h 0.15, the loss is halfway between standby and
				// part-load loss. Values below 0 or above 1 extrapolate the upper segment, and
				// exactly 0 gives no loss. The loss rate is multiplied by heating hours minus DHW
				// hours.
				if (((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] > 0f && ((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] <= pBoiler.fbeta_k_pl)
				{
					pBoiler.fQ_h_g_v[lMonth2] = (((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] / pBoiler.fbeta_k_pl * (pBoiler.fQdot_V_g_pl[lMonth2] - pBoiler.fQdot_B_h[lMonth2]) + pBoiler.fQdot_B_h[lMonth2]) * (pOP.Monthly[lMonth2].ft_h_rL_d - pOP.Monthly[lMonth2].ft_w_100);
				}
				else if (((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] <= 1f && ((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] > pBoiler.fbeta_k_pl)
				{
					pBoiler.fQ_h_g_v[lMonth2] = ((((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] - pBoiler.fbeta_k_pl) / (1f - pBoiler.fbeta_k_pl) * (pBoiler.fQdot_V_g_100[lMonth2] - pBoiler.fQdot_V_g_pl[lMonth2]) + pBoiler.fQdot_V_g_pl[lMonth2]) * (pOP.Monthly[lMonth2].ft_h_rL_d - pOP.Monthly[lMonth2].ft_w_100);
				}
				else if (((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] < 0f || ((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] > 1f)
				{
					pBoiler.fQ_h_g_v[lMonth2] = ((((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] - pBoiler.fbeta_k_pl) / (1f - pBoiler.fbeta_k_pl) * (pBoiler.fQdot_V_g_100[lMonth2] - pBoiler.fQdot_V_g_pl[lMonth2]) + pBoiler.fQdot_V_g_pl[lMonth2]) * (pOP.Monthly[lMonth2].ft_h_rL_d - pOP.Monthly[lMonth2].ft_w_100);
				}
				else
				{
					pBoiler.fQ_h_g_v[lMonth2] = 0f;
				}
				// In a multi-generator plant with principle 1, a sequence position above 0 and
				// water-flow separation, the loss is additionally weighted by beta_h.
				if (pOP.Configuration.bMultiGeneratorPlant && pUnit.enumMultiGeneratorPrinciple == 1 && ((P58HeatGeneratorComponent)pBoiler).sMultiGeneratorSequence > 0 && ((P58HeatGeneratorComponent)pBoiler).bWaterFlowSeparation)
				{
					((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_x[lMonth2] = pBoiler.fQ_h_g_v[lMonth2] * pOP.Monthly[lMonth2].fd_h_rB * ((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2];
				}
				else
				{
					((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_x[lMonth2] = pBoiler.fQ_h_g_v[lMonth2] * pOP.Monthly[lMonth2].fd_h_rB;
				}
				((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_x[lMonth2] = ((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_x[lMonth2] * pBoiler.ff_g_PM + ((P58HeatGeneratorComponent)pBoiler).fQ_outg_h_g[lMonth2] * (pBoiler.ff_g_PM - 1f);
				// The line above adds fQ_outg_h_g × (f_g_PM − 1), which lowers the loss when the
				// factor is below 1. A negative result is clamped to zero.
				if (((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_x[lMonth2] < 0f)
				{
					((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_x[lMonth2] = 0f;
				}
				// The recoverable share of standby loss is 0.5 for atmospheric gas boilers and
				// 0.75 otherwise.
				if (pBoiler.bAtmosphericGasBoiler)
				{
					pBoiler.fq_s_theta_h[lMonth2] = 0.5f * pBoiler.fq_B_theta_h[lMonth2];
				}
				else
				{
					pBoiler.fq_s_theta_h[lMonth2] = 0.75f * pBoiler.fq_B_theta_h[lMonth2];
				}
				// Months without heating output lose their computed loss, which is set to zero
				// here.
				if (((P58HeatGeneratorComponent)pBoiler).fQ_outg_h_g[lMonth2] <= 0.0001f)
				{
					((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_x[lMonth2] = 0f;
				}
				// Recoverable losses are only computed when there are heating running hours, and
				// they get the same multi-generator weighting as the loss.
				if (pOP.Monthly[lMonth2].ft_h_rL_d > 0.0001f)
				{
					if (pOP.Configuration.bMultiGeneratorPlant && pUnit.enumMultiGeneratorPrinciple == 1 && ((P58HeatGeneratorComponent)pBoiler).sMultiGeneratorSequence > 0 && ((P58HeatGeneratorComponent)pBoiler).bWaterFlowSeparation)
					{
						((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_I_x[lMonth2] = pBoiler.fq_s_theta_h[lMonth2] * ((P58HeatGeneratorComponent)pBoiler).fQdot_N / pBoiler.feta_k_Pn * (pOP.Monthly[lMonth2].ft_h_rL_d - pBoiler.ft_w_100[lMonth2]) * pOP.Monthly[lMonth2].fd_h_rB * ((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2];
					}
					else
					{
						((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_I_x[lMonth2] = pBoiler.fq_s_theta_h[lMonth2] * ((P58HeatGeneratorComponent)pBoiler).fQdot_N / pBoiler.feta_k_Pn * (pOP.Monthly[lMonth2].ft_h_rL_d - pBoiler.ft_w_100[lMonth2]) * pOP.Monthly[lMonth2].fd_h_rB;
					}
				}
				else
				{
					((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_I_x[lMonth2] = 0f;
				}
				// Automatic biomass boilers without buffer storage scale part-load auxiliary power
				// by beta_pl / beta_h, capped at 3; 0.3 / 0.05 = 6 becomes 3.
				if (pBoiler.bBiomassBoilerAutomatic && pBoiler.bBiomassBoilerAutomaticNoBufferStorage)
				{
					if (((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] > 0.0001f)
					{
						pBoiler.ff_beta_Bio[lMonth2] = pBoiler.fbeta_k_pl / ((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2];
					}
					else
					{
						pBoiler.ff_beta_Bio[lMonth2] = 0f;
					}
					pBoiler.fP_aux_pl_Bio_korr[lMonth2] = pBoiler.fP_aux_Pint * (float)Math.Min(pBoiler.ff_beta_Bio[lMonth2], 3f);
				}
				else
				{
					pBoiler.fP_aux_pl_Bio_korr[lMonth2] = pBoiler.fP_aux_Pint;
				}
				// Auxiliary power is interpolated like the losses: fP_aux_P0 at 0, the corrected
				// part-load value at fbeta_k_pl and fP_aux_Pn at 1.
				if (((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] > 0f && ((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] <= pBoiler.fbeta_k_pl)
				{
					pBoiler.fP_h_g_aux[lMonth2] = ((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] / pBoiler.fbeta_k_pl * (pBoiler.fP_aux_pl_Bio_korr[lMonth2] - pBoiler.fP_aux_P0) + pBoiler.fP_aux_P0;
				}
				else if (((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] <= 1f && ((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] > pBoiler.fbeta_k_pl)
				{
					// beta_h exactly 1 is included here and yields fP_aux_Pn.
					pBoiler.fP_h_g_aux[lMonth2] = (((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] - pBoiler.fbeta_k_pl) / (1f - pBoiler.fbeta_k_pl) * (pBoiler.fP_aux_Pn - pBoiler.fP_aux_pl_Bio_korr[lMonth2]) + pBoiler.fP_aux_pl_Bio_korr[lMonth2];
				}
				else if (((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] < 0f || ((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] > 1f)
				{
					pBoiler.fP_h_g_aux[lMonth2] = (((P58HeatGeneratorComponent)pBoiler).fbeta_h[lMonth2] - pBoiler.fbeta_k_pl) / (1f - pBoiler.fbeta_k_pl) * (pBoiler.fP_aux_Pn - pBoiler.fP_aux_pl_Bio_korr[lMonth2]) + pBoiler.fP_aux_pl_Bio_korr[lMonth2];
				}
				else
				{
					pBoiler.fP_h_g_aux[lMonth2] = 0f;
				}
				// The corrected part-load power is kept only for automatic biomass boilers; for
				// all others it is zeroed after use.
				if (!pBoiler.bBiomassBoilerAutomatic)
				{
					pBoiler.fP_aux_pl_Bio_korr[lMonth2] = 0f;
				}
				((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_x_aux[lMonth2] = pBoiler.fP_h_g_aux[lMonth2] * (pOP.Monthly[lMonth2].ft_h_rL - pBoiler.ft_w_100[lMonth2] * (float)lDaysPerMonth[lMonth2] * pOP.fd_nutz_a / 365f) + pBoiler.fP_aux_P0 * (24f * (float)lDaysPerMonth[lMonth2] - pOP.Monthly[lMonth2].ft_h_rL);
				// The line above charges interpolated power for the running hours minus a share of
				// DHW hours, and standby power for the rest of the month (744 hours in 31 days). A
				// negative total becomes zero.
				if (((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_x_aux[lMonth2] < 0f)
				{
					((P58HeatGeneratorComponent)pBoiler).ResultsEnergy.fQ_x_aux[lMonth2] = 0f;
				}
			}
			// This runs for all twelve months, including those skipped above. It sets the total
			// outgoing demand to heating plus the DHW demand from pOP.
			for (short lMonth3 = 0; lMonth3 < 12; lMonth3 = (short)(lMonth3 + 1))
			{
				((P58HeatGeneratorComponent)pBoiler).fQ_outg_g[lMonth3] = ((P58HeatGeneratorComponent)pBoiler).fQ_outg_h_g[lMonth3] + pOP.Monthly[lMonth3].fQ_w_outg;
				((P58HeatGeneratorComponent)pBoiler).fQ_outg_h_g[lMonth3] = ((P58HeatGeneratorComponent)pBoiler).fQ_outg_h_g[lMonth3];
				((P58HeatGeneratorComponent)pBoiler).fQ_outg_w_g[lMonth3] = pOP.Monthly[lMonth3].fQ_w_outg;
			}
		}
	}
}
