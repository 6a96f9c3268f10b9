namespace DIN18599P2Calculator
{
using System;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P2HeatingCooling;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599Utilities = DIN18599DataModel.DIN18599Utilities;

	internal class P2CalculatorNetEnergy
	{
		internal P2CalculatorVentilation m_P2CalculatorVentilation;

		#region constructor

		/// <summary>
		/// creates an instance of a P2CalculatorNetEnergy class. This calculates the heating and cooling net energy demand.
		/// </summary>
		/// <param name="pP2CalculatorVentilation"></param>
		internal P2CalculatorNetEnergy(P2CalculatorVentilation pP2CalculatorVentilation)
		{
			m_P2CalculatorVentilation = pP2CalculatorVentilation;						
		}

		#endregion

		#region methods specific for 50001

		/// <summary>
		/// This method calculates the heating net energy demand per zone (but not the sum).
		/// </summary>
		/// <param name="pZone">The calculated zone</param>
		/// <param name="pP2Results">The calculated results class</param>
		/// <param name="pOperatingMode">Sets the operating mode which is calculated</param>
		protected internal virtual void Calculate_NetHeatingEnergyZone(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding, DIN18599DataModel.P0GeneralModel.P0Zone pZone, P2NetEnergyAnnual pP2Results, P2Enums.Operating pOperatingMode,int pIterationStep)
		{
			P2ResultsSinksAndSources actualSinksAndSource;

			P2NetEnergyPerMonth actualPerMonth;
			
			float fValueEnergy;
			float fSumValues = 0.0f;

			for (short i = 0; i < 12; i++)
			{

				if (pOperatingMode == P2Enums.Operating.operating)
					actualSinksAndSource = pP2Results.Q_b_mth[i].Q_b_we;
				else
					actualSinksAndSource = pP2Results.Q_b_mth[i].Q_b_nutz;
				

				actualSinksAndSource.Q_sink.Q_I_sink.AddUp();
				actualSinksAndSource.Q_sink.AddUp();

				actualSinksAndSource.Q_source.Q_I_source.AddUp();
				actualSinksAndSource.Q_source.AddUp();

				
				// eta must be set before the demand below uses it; the AddUp calls above must run
				// first so that Q_sink and Q_source hold the current totals.
				Determine_UtilizationFactor(pZone, i, actualSinksAndSource);

				//Determine final energy demand for heating
				if (pOperatingMode == P2Enums.Operating.operating)
				{
					// In operating mode the transfer must be computed before fValue, because
					// fdelta_Q_C_b is subtracted right after. It also writes fdelta_Q_C_sink into
					// the usage-day sink of the same month.
					DetermineTransferNonOperatingToOperatingForHeating(pBuilding, pZone, pP2Results, actualSinksAndSource, i);
					
					actualSinksAndSource.fValue = actualSinksAndSource.Q_sink.fValue - actualSinksAndSource.eta.fValue * actualSinksAndSource.Q_source.fValue - actualSinksAndSource.fdelta_Q_C_b;
					
					// Small or negative balances are clamped to 0, since a month never has a
					// negative heating demand.
					if (actualSinksAndSource.fValue < 0.00001f)
						actualSinksAndSource.fValue = 0.0f;
				}
				else //Heating or visiting
				{
					//Determine Net Energy demand for heating/non-operating time
					actualSinksAndSource.fValue = actualSinksAndSource.Q_sink.fValue - actualSinksAndSource.eta.fValue * actualSinksAndSource.Q_source.fValue;
					
					if (actualSinksAndSource.fValue < 0.00001f)
						actualSinksAndSource.fValue = 0.0f;                    

					//Summation of all heating energy demand
					actualPerMonth = pP2Results.Q_b_mth[i];
					// The monthly total is the daily value times day counts: e.g. 100 per usage
					// day × 22 days + 40 per non-usage day × 8 days = 2520.
					if (pZone.bHasNonOperatingTimes)
					{
						fValueEnergy = ((P0ResultsBaseClass)actualPerMonth.Q_b_nutz).fValue * pZone.ResultsParameterZone.d_nutz[i] +
							((P0ResultsBaseClass)actualPerMonth.Q_b_we).fValue * pZone.ResultsParameterZone.d_we[i];
					}
					else
					{
						fValueEnergy = ((P0ResultsBaseClass)actualPerMonth.Q_b_nutz).fValue * pZone.ResultsParameterZone.d_nutz[i];                       
					}
					((P0ResultsBaseClass)actualPerMonth).fValue = fValueEnergy;                                            

					fSumValues = fSumValues + fValueEnergy;
				}                				        
			}

			((P0ResultsBaseClass)pP2Results).AddUp();

			// Only the non-operating branch adds to fSumValues. A call in operating mode reports 0
			// for this iteration step.
			pBuilding.ResultsParameterBuilding.StatusOfCalculation.AddToNetEnergyHeatingForIterationStep(pIterationStep, fSumValues);

		}

		/// <summary>
		/// This method calculates the cooling net energy demand (for one zone only).
		/// </summary>
		/// <param name="pZone">The calculated zone</param>
		/// <param name="pP2Results">The P0Results class to write the results in</param>
		protected internal virtual void Calculate_NetCoolingEnergyZone(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding, DIN18599DataModel.P0GeneralModel.P0Zone pZone, P2NetEnergyAnnual pP2Results, int pIterationStep)
		{

			P2ResultsSinksAndSources actualSinksAndSource;

			P2ResultsSinksAndSources actualSinksAndSourceOperating;
			float fValue;
			float fSumValues = 0.0f;
			bool bCheckOperating = true;

			// For AC-cooled zones, non-usage days are dropped only if cooling and mechanical
			// ventilation are both switched off. For other zones, switching off cooling is enough.
			if (pZone.ResultsParameterZone.IsCooledByACSystem)
			{
				if (pZone.bCoolingSwitchedOffWhileNonOperatingTimes && pZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes)
				{
					bCheckOperating = false;
				}
			}
			else
			{
				if (pZone.bCoolingSwitchedOffWhileNonOperatingTimes)
				{
					bCheckOperating = false;
				}
			}


			if (pZone.bHasNonOperatingTimes && bCheckOperating)
			{

				for (short i = 0; i < 12; i++)
				{
					actualSinksAndSource = pP2Results.Q_b_mth[i].Q_b_nutz;
					
					actualSinksAndSource.Q_sink.Q_I_sink.AddUp();
					actualSinksAndSource.Q_sink.AddUp();

					actualSinksAndSource.Q_source.Q_I_source.AddUp();
					actualSinksAndSource.Q_source.AddUp();

					
					Determine_UtilizationFactor(pZone, i, actualSinksAndSource);

					//negative value here
					actualSinksAndSource.fValue = (1.0f - actualSinksAndSource.eta.fValue) * actualSinksAndSource.Q_source.fValue;

					actualSinksAndSourceOperating = pP2Results.Q_b_mth[i].Q_b_we;
					
					actualSinksAndSourceOperating.Q_sink.Q_I_sink.AddUp();
					actualSinksAndSourceOperating.Q_sink.AddUp();

					actualSinksAndSourceOperating.Q_source.Q_I_source.AddUp();
					actualSinksAndSourceOperating.Q_source.AddUp();

					Determine_UtilizationFactor(pZone, i, actualSinksAndSourceOperating);

					//negative value here
					actualSinksAndSourceOperating.fValue = (1.0f - actualSinksAndSourceOperating.eta.fValue) * actualSinksAndSourceOperating.Q_source.fValue;


					fValue = actualSinksAndSource.fValue * pZone.ResultsParameterZone.d_nutz[i] +
									 actualSinksAndSourceOperating.fValue * pZone.ResultsParameterZone.d_we[i];

					//here the external cooling energy is added up for the usage profile
					((P0ResultsBaseClass)pP2Results.Q_b_mth[i]).fValue = fValue;

					fSumValues = fSumValues + fValue;

				}
			}
			else
			{
				//calculate only the cooling of the usage days
				for (short i = 0; i < 12; i++)
				{
					actualSinksAndSource = pP2Results.Q_b_mth[i].Q_b_nutz;
					// When non-usage days are not calculated, stale values from earlier iterations
					// are cleared.
					pP2Results.Q_b_mth[i].Q_b_we.Reset();

					actualSinksAndSource.Q_sink.Q_I_sink.AddUp();
					actualSinksAndSource.Q_sink.AddUp();

					actualSinksAndSource.Q_source.Q_I_source.AddUp();
					actualSinksAndSource.Q_source.AddUp();


					Determine_UtilizationFactor(pZone, i, actualSinksAndSource);

					//negative value here
					actualSinksAndSource.fValue = (1.0f - actualSinksAndSource.eta.fValue) * actualSinksAndSource.Q_source.fValue;

					fValue = actualSinksAndSource.fValue * pZone.ResultsParameterZone.d_nutz[i];

					//here the external cooling energy is added up for the usage profile
					((P0ResultsBaseClass)pP2Results.Q_b_mth[i]).fValue = fValue;

					fSumValues = fSumValues + fValue;
				}
			}
			((P0ResultsBaseClass)pP2Results).AddUp();

			pBuilding.ResultsParameterBuilding.StatusOfCalculation.AddToNetEnergyCoolingForIterationStep(pIterationStep, fSumValues);

		}
		#endregion

		#region helper methods for P2

		/// <summary>
		/// Determine utilization factor for heating and cooling
		/// </summary>
		/// <param name="pZone"></param>
		/// <param name="pMonth"></param>
		/// <param name="pSinksAndSources"></param>
		protected internal void	Determine_UtilizationFactor(P0Zone pZone, int pMonth, P2ResultsSinksAndSources pSinksAndSources)
		{
			// With no sinks, gamma would be a division by zero, so eta is set to 0 and the
			// remaining checks (including the fan check) are skipped.
			if (DIN18599Utilities.Utilities.CompareFloats3(((P0ResultsBaseClass)pSinksAndSources.Q_sink).fValue, 0.0f)) //prevent crash if divided by zero
			{
				((P0ResultsBaseClass)pSinksAndSources.eta).fValue = 0.0f;
				return;
			}

			pSinksAndSources.eta.fgamma = ((P0ResultsBaseClass)pSinksAndSources.Q_source).fValue / ((P0ResultsBaseClass)pSinksAndSources.Q_sink).fValue;

			// Here a grows with the time constant: tau = 16 gives a = 2 and tau = 48 gives a = 4.
			pSinksAndSources.eta.fa = 1 + pSinksAndSources.eta.ftau / 16;

			// When gamma is 1 both the numerator and denominator of the general formula are 0. The
			// limit a/(a+1) is used instead, e.g. tau = 32 gives a = 3 and eta = 0.75.
			if (DIN18599Utilities.Utilities.CompareFloats3(pSinksAndSources.eta.fgamma , 1.0f)) //If gamma equals 1,0, then there will be problems with this equation, therfore a special solution for this case here (see description of [3.3.3.3-44])
				((P0ResultsBaseClass)pSinksAndSources.eta).fValue = pSinksAndSources.eta.fa / (pSinksAndSources.eta.fa + 1);
			else
			{
				//#20140220: if the result is NaN the answer is 0
				double op_1_value = (1.0f - Math.Pow(pSinksAndSources.eta.fgamma, pSinksAndSources.eta.fa));
				double op_2_value = (1 - Math.Pow(pSinksAndSources.eta.fgamma, pSinksAndSources.eta.fa + 1d));
				double temp_result = op_1_value / op_2_value;
				
				// Math.Pow with a negative base and a fractional exponent gives NaN, and the ratio
				// can also be NaN; such a result is taken as a utilization factor of 0. Note that
				// comparing with Equals is needed here, because NaN == NaN is always false.
				if (temp_result.Equals(double.NaN))
					temp_result = 0.0f;
				((P0ResultsBaseClass)pSinksAndSources.eta).fValue = (float)temp_result;
			}


			if (pSinksAndSources.enumTypeNetEnergy == NetEnergtType.heating)
			{
				// For heating, if eta*gamma is almost 1 the usable gains almost equal the sinks.
				// eta is then capped at 1/gamma so that sink - eta*source never goes below zero.
				if (1.0f - ((P0ResultsBaseClass)pSinksAndSources.eta).fValue * pSinksAndSources.eta.fgamma < 0.01f) ////Decides if the issue "Verlustverstärkung" is relevant - see documentation: [3.3.3.3-55] || [3.3.3.3-59]
				{
					((P0ResultsBaseClass)pSinksAndSources.eta).fValue = 1.0f / pSinksAndSources.eta.fgamma;
				}
			}
			else
			{
				// For cooling, if the unused share (1-eta)*gamma is below 0.01, eta is set to 1
				// and the cooling demand (1-eta)*source becomes 0.
				if ((1.0f - ((P0ResultsBaseClass)pSinksAndSources.eta).fValue) * pSinksAndSources.eta.fgamma < 0.01f)////Decides if the issue "Verlustverstärkung" is relevant - see documentation: [3.3.3.3-55] || [3.3.3.3-59]
				{
					((P0ResultsBaseClass)pSinksAndSources.eta).fValue = 1.0f;
				}
			}

			//#2017: this is a new check for hours with fans - if the fans have to be swichted on - utilization is not used
			if (pZone.ResultsParameterZone.IsCooled && pZone.ResultsParameterZone.IsVentilated)
			{
				// The denominator is the cooling setpoint minus the mechanical supply air
				// temperature. When it is at or below ~0, supply air cannot cool, and the fan
				// check is skipped to avoid dividing by zero or by a negative number.
				float denominator = pZone.BoundaryCondition.UserProfile.ftheta_i_c_setpoint - pSinksAndSources.H_V.ftheta_V_mech;

				if (denominator > 0.0001f)
				{
					// This is the air volume flow that would carry the maximum cooling load, using
					// 0.34 Wh/(m³K) for air heat capacity. If the monthly mechanical flow exceeds
					// it, eta is forced to 1.
					float lower_limit = (1000.0f * pZone.P2Results.Qdot_c_max.fQdot_c_max) / (0.34f * denominator);
					if (pZone.P3Results.ResultsAC_nutz[pMonth].fVdot_mech_b_m > lower_limit)
					{
						((P0ResultsBaseClass)pSinksAndSources.eta).fValue = 1.0f;
					}
				}
				
			}
			
		}

		
		/// <summary>
		/// Determines, how much of the utilization is limited and writes it in delta_Q_b of the utilization factor class
		/// </summary>
		/// <param name="pBuilding"></param>
		/// <param name="pZone"></param>
		/// <param name="pNetEnergy"></param>
		/// <param name="pSinksAndSources"></param>
		/// <param name="pMonth"></param>
		protected internal void DetermineTransferNonOperatingToOperatingForHeating(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding, P0Zone pZone, P2NetEnergyAnnual pNetEnergy, P2ResultsSinksAndSources pSinksAndSources, short pMonth)
		{
			float fValue;

			// No transfer happens if the month has no non-usage days. That also keeps a_we out of
			// the divisions below.
			if (pZone.ResultsParameterZone.d_we[pMonth] > 0.0001f)
			{
				if (pZone.ResultsParameterZone.ftheta_i_h_setpoint < pSinksAndSources.ftheta_i)
				{
					fValue = 0.0f;
				}
				else
				{
					//[4.2.9-14]
					fValue = pZone.P2Results.fC_wirk * 0.001f * 2 * (pZone.ResultsParameterZone.ftheta_i_h_setpoint - pSinksAndSources.ftheta_i) / pZone.ResultsParameterZone.a_we[pMonth];
					//[4.2.9-16]
					float fValue_2 = pZone.P2Results.fC_wirk * 0.001f * pZone.BoundaryCondition.UserProfile.fdelta_theta_i_NA / pZone.ResultsParameterZone.a_we[pMonth];

					// The transfer is the smallest of three values: the temperature-drop term, the
					// allowed setback term, and the remaining demand. It is then floored at 0.
					if (fValue > fValue_2)
						fValue = fValue_2;

					//[4.2.9-15]
					fValue_2 = pSinksAndSources.Q_sink.fValue - pSinksAndSources.eta.fValue * pSinksAndSources.Q_source.fValue;

					if (fValue > fValue_2)
						fValue = fValue_2;

					if (fValue < 0.0f)
						fValue = 0.0f;
				}
			}
			else
			{
				fValue = 0.0f; 
			}

			pSinksAndSources.fdelta_Q_C_b = fValue;

			//[4.2.9-17]
			if (pZone.ResultsParameterZone.d_nutz[pMonth] > 0.0001f)
			{
				// The amount per non-usage day is converted to usage days by the ratio of day
				// counts. E.g. 2 × 8 / 22 ≈ 0.727.
				pNetEnergy.Q_b_mth[pMonth].Q_b_nutz.Q_sink.fdelta_Q_C_sink = fValue * pZone.ResultsParameterZone.d_we[pMonth] / pZone.ResultsParameterZone.d_nutz[pMonth];
			}
			else
			{
				pNetEnergy.Q_b_mth[pMonth].Q_b_nutz.Q_sink.fdelta_Q_C_sink = 0.0f;
			}
		}

		/// <summary>
		/// This methods takes the results from the 7-step P7 method and distributes/'makes them available' in the associated 'fdelta' variables.
		/// </summary>
		/// <param name="pBuilding"></param>
		protected internal void DistributeInternalGainsForHeatinCoolingSystem(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
		{
			float fValueMonth;
			float fValueNutzung;
			float fValueWe;
			float fValue;
			P2ResultsUnconditionedZoneCaseHeating theta_u_h = null;
			P2ResultsUnconditionedZoneCaseCooling theta_u_c = null;
			float factor2 = 0;
			foreach (P0Zone zone in pBuilding.Zones.Values)
			{
				theta_u_h = zone.P2Results.Theta_u_h;
				theta_u_c = zone.P2Results.Theta_u_c;
				for (short i = 0; i < 12; i++)
				{
					fValueMonth = (float)DIN18599Utilities.Utilities.GetDaysPerMonth()[i];
					fValueNutzung = zone.ResultsParameterZone.d_nutz[i];
					fValueWe = zone.ResultsParameterZone.d_we[i];

					// This converts monthly energy to mean power: for 30 days, 1000/(30*24) ≈
					// 1.389. The monthly value times this gives W from kWh.
					factor2 = 1000.0f / (fValueMonth * 24.0f);


					// The zone's own demand records are filled first. The blocks below then copy
					// the same gains as power into the unconditioned-zone records.
					DistributeInternalGainsHVAC(zone, i, fValueMonth, fValueNutzung, fValueWe, zone.ResultsParameterZone.IsHeated, zone.ResultsParameterZone.IsCooled);

					//Zone is not heated and people are only cooling, heating energy will be treatet as temporary heat sinks or solar part is taking also as habitable
					if (!zone.ResultsParameterZone.IsHeated)
					{
						fValue = zone.P8ResultsDHW.Monthly[i].fQ_I_w * factor2;
						theta_u_h.theta_u_h[i].Phi_U.Phi_I_Source.Q_I_source_h.fQ_I_w = fValue;

						fValue = zone.P5ResultsHeating.Monthly[i].fQ_I_h * factor2;
						theta_u_h.theta_u_h[i].Phi_U.Phi_I_Source.Q_I_source_h.fQ_I_h = fValue;

						fValue = zone.P7ResultsAC.Monthly[i].fQ_I_vh * factor2;
						theta_u_h.theta_u_h[i].Phi_U.Phi_I_Source.Q_I_source_h.fQ_I_vh = fValue;

						fValue = zone.P7ResultsCooling.Monthly[i].fQ_I_ch * factor2;
						theta_u_h.theta_u_h[i].Phi_U.Phi_I_Source.Q_I_source_h.fQ_I_ch = fValue;

						fValue = zone.P7ResultsAC.Monthly[i].fQ_I_vc * factor2;
						theta_u_h.theta_u_h[i].Phi_U.Phi_I_sink.Q_I_sink_c.fQ_I_vc = fValue;

						fValue = zone.P7ResultsCooling.Monthly[i].fQ_I_cc * factor2;
						theta_u_h.theta_u_h[i].Phi_U.Phi_I_sink.Q_I_sink_c.fQ_I_c = fValue;

						theta_u_h.theta_u_h[i].Phi_U.Phi_I_Source.Q_I_source_h.AddUp();
						theta_u_h.theta_u_h[i].Phi_U.Phi_I_Source.AddUp();
						theta_u_h.theta_u_h[i].Phi_U.Phi_I_sink.Q_I_sink_c.AddUp();
						theta_u_h.theta_u_h[i].Phi_U.Phi_I_sink.AddUp();

					}
					//Zone is not cooled, heating energy will not be taken into account as temporary heat sinks and cooling energy will be treated as habitable part
					if (pBuilding.ResultsParameterBuilding.NumberOfZonesCooled > 0 && !zone.ResultsParameterZone.IsCooled && zone.ResultsParameterZone.IsConsideredForCalculationUncooledZones)
					{
						fValue = zone.P8ResultsDHW.Monthly[i].fQ_I_w * factor2;
						theta_u_c.theta_u_c[i].Phi_U.Phi_I_Source.Q_I_source_h.fQ_I_w = fValue;

						fValue = zone.P5ResultsHeating.Monthly[i].fQ_I_h * factor2;
						theta_u_c.theta_u_c[i].Phi_U.Phi_I_Source.Q_I_source_h.fQ_I_h = fValue;

						fValue = zone.P7ResultsAC.Monthly[i].fQ_I_vh * factor2;
						theta_u_c.theta_u_c[i].Phi_U.Phi_I_Source.Q_I_source_h.fQ_I_vh = fValue;

						fValue = zone.P7ResultsCooling.Monthly[i].fQ_I_ch * factor2;
						theta_u_c.theta_u_c[i].Phi_U.Phi_I_Source.Q_I_source_h.fQ_I_ch = fValue;

						fValue = zone.P7ResultsAC.Monthly[i].fQ_I_vc * factor2;
						theta_u_c.theta_u_c[i].Phi_U.Phi_I_sink.Q_I_sink_c.fQ_I_vc = fValue;

						fValue = zone.P7ResultsCooling.Monthly[i].fQ_I_cc * factor2;
						theta_u_c.theta_u_c[i].Phi_U.Phi_I_sink.Q_I_sink_c.fQ_I_c = fValue;

						theta_u_c.theta_u_c[i].Phi_U.Phi_I_Source.Q_I_source_h.AddUp();
						theta_u_c.theta_u_c[i].Phi_U.Phi_I_Source.AddUp();
						theta_u_c.theta_u_c[i].Phi_U.Phi_I_sink.Q_I_sink_c.AddUp();
						theta_u_c.theta_u_c[i].Phi_U.Phi_I_sink.AddUp();
					}
				}
			}
		}

		/// <summary>
		/// This method consists the algorithm which distributes all internal gains from HVAC - for one month - for zone
		/// </summary>
		/// <param name="pZone"></param>
		/// <param name="pMonth"></param>
		/// <param name="pd_mth"></param>
		/// <param name="pd_nutz"></param>
		/// <param name="pd_we"></param>
		/// <param name="pHasResHeat">indicates the need for this section for the heat for heating</param>
		/// <param name="pHasResCool">indicates the need for this section for the cool for cooling</param>
		protected internal void DistributeInternalGainsHVAC(P0Zone pZone, short pMonth, float pd_mth, float pd_nutz, float pd_we, bool pHasResHeat, bool pHasResCool)
		{
			//NOTE: never change something in this method to apply to some special cases - there are many, many special cases with different combinations. And this method in this combination is a main on in 18599 - everything done before is hand over with this method.

			if ((!pHasResHeat) && (!pHasResCool))
				return;

			float fValue, fValue2, fValue3;

			bool hasNutz = false;
			bool hasWe = false;
			bool hasNonOperatingTimes = pZone.ResultsParameterZone.bIsNonResidentialZone;

			// Day counts are treated as present only above 0.0001. Every division by pd_nutz or
			// pd_we below is guarded by these flags.
			if (pd_nutz > 0.0001f)
				hasNutz = true;
			if (pd_we > 0.0001f)
				hasWe = true;

			P2NetEnergyPerMonth Q_h_b_monthly_nutz = null;
			P2NetEnergyPerMonth Q_c_b_monthly_nutz = null;
			if (pHasResHeat)
				Q_h_b_monthly_nutz = pZone.P2Results.Q_h_b_a.Q_b_mth[pMonth];

			if (pHasResCool)
				Q_c_b_monthly_nutz = pZone.P2Results.Q_c_b_a.Q_b_mth[pMonth];			

			if (pHasResHeat)
			{
				if (pZone.ResultsParameterZone.d_nutz[pMonth] == 0.0f)
				{
					Q_h_b_monthly_nutz.Q_b_nutz.Q_source.Q_I_source.Q_I_source_h.fQ_I_w = 0.0f;
				}
				else if (hasNutz)
				{
					Q_h_b_monthly_nutz.Q_b_nutz.Q_source.Q_I_source.Q_I_source_h.fQ_I_w = pZone.P8ResultsDHW.Monthly[pMonth].fQ_I_w / (float)pd_nutz;
				}
			}
			if (pHasResCool)
			{
				if (hasNutz)
				{
					Q_c_b_monthly_nutz.Q_b_nutz.Q_source.Q_I_source.Q_I_source_h.fQ_I_w = pZone.P8ResultsDHW.Monthly[pMonth].fQ_I_w / (float)pd_nutz;
				}
			}
			
			
				
			fValue = pZone.P5ResultsHeating.Monthly[pMonth].fQ_I_h;
			if (fValue > 0.0001f)
			{
				fValue3 = 1.0f;
				if (pHasResHeat)
				{
					if ((((P0ResultsBaseClass)Q_h_b_monthly_nutz.Q_b_nutz).fValue + ((P0ResultsBaseClass)Q_h_b_monthly_nutz.Q_b_we).fValue) < 0.0001f) //#20131024: in case d_nutz=0, but d_WE?0 the result is wrong and in this case all have to assigned to the zone where hvac is. In this case we don't have to consider nonOperatingTimes.
					{
						fValue3 = 1.0f;
					}
					else
					{
						// This is the usage-day share of the heating demand weighted by days. The
						// remainder, 1 - fValue3, goes to non-usage days per pd_we.
						fValue3 = ((P0ResultsBaseClass)Q_h_b_monthly_nutz.Q_b_nutz).fValue * pd_nutz / (((P0ResultsBaseClass)Q_h_b_monthly_nutz.Q_b_nutz).fValue * pd_nutz + ((P0ResultsBaseClass)Q_h_b_monthly_nutz.Q_b_we).fValue * pd_we);

						if (((P0ResultsBaseClass)Q_h_b_monthly_nutz.Q_b_nutz).fValue * pd_nutz + ((P0ResultsBaseClass)Q_h_b_monthly_nutz.Q_b_we).fValue * pd_we == 0.0f)	//#20131028: special case at first test model
						{
							fValue3 = 1.0f; 
						}
					}

					//#20131029: special case: if Q_h_b is very low (0) then it can happen that fValue3 become 0 (0/0) - in this cases: assign all heat and cool sources and sinks to d_nutz
					if (((P0ResultsBaseClass)Q_h_b_monthly_nutz.Q_b_nutz).fValue * pd_nutz + ((P0ResultsBaseClass)Q_h_b_monthly_nutz.Q_b_we).fValue * pd_we < 0.0001f)
					{
						fValue3 = 1.0f;
					}

					if (fValue3 > 1.0f)
						fValue3 = 1.0f;
					if (fValue3 < 0.0f)
						fValue3 = 0.0f;

					
					if (hasNutz) //#2014 Fehler 264 - never do this calcuiculation if  pd_nutz = 0 - it is not nessesary - and it results in system crashes
						Q_h_b_monthly_nutz.Q_b_nutz.Q_source.Q_I_source.Q_I_source_h.fQ_I_h = fValue * fValue3 / (float)pd_nutz;

					if (hasWe)
						Q_h_b_monthly_nutz.Q_b_we.Q_source.Q_I_source.Q_I_source_h.fQ_I_h = fValue * (1.0f - fValue3) / (float)pd_we;
				}
				if (pHasResCool)
				{
					// If the zone is also heated, fValue3 from the heating split is reused for
					// cooling. Otherwise it is computed from the unweighted cooling demands.
					if (!pHasResHeat) //in this case Q_b_monthly_nutz.Q_b_....... is Ok
					{
						//#20131024: this case - it can happen that Q_h_are low or zero - so it is possible the calculation fails - test this case and assign that all energy to "d_nutz"
						if ((((P0ResultsBaseClass)Q_c_b_monthly_nutz.Q_b_nutz).fValue + ((P0ResultsBaseClass)Q_c_b_monthly_nutz.Q_b_we).fValue) < 0.0001f) //#20131024: in case d_nutz=0, but d_WE?0 the result is wrong
						{
							fValue3 = 1.0f; //#20131024: special case of heatings
						}
						else
						{
							fValue3 = ((P0ResultsBaseClass)Q_c_b_monthly_nutz.Q_b_nutz).fValue / (((P0ResultsBaseClass)Q_c_b_monthly_nutz.Q_b_nutz).fValue + ((P0ResultsBaseClass)Q_c_b_monthly_nutz.Q_b_we).fValue);

							if (((P0ResultsBaseClass)Q_c_b_monthly_nutz.Q_b_nutz).fValue + ((P0ResultsBaseClass)Q_c_b_monthly_nutz.Q_b_we).fValue == 0.0f)	//#20131024: special case
							{
								fValue3 = 1.0f;
							}
						}

						if (fValue3 > 1.0f)
							fValue3 = 1.0f;
						if (fValue3 < 0.0f)
							fValue3 = 0.0f;
					}

					if (hasNutz)
						Q_c_b_monthly_nutz.Q_b_nutz.Q_source.Q_I_source.Q_I_source_h.fQ_I_h = fValue * fValue3 / (float)pd_nutz;

					if (hasWe)
						Q_c_b_monthly_nutz.Q_b_we.Q_source.Q_I_source.Q_I_source_h.fQ_I_h = fValue * (1.0f - fValue3) / (float)pd_we;
				}
			}
			
			if (pZone.P3Results != null)
			{
				fValue = pZone.P7ResultsAC.Monthly[pMonth].fQ_I_vh;
				if (fValue > 0.0001f)
				{
					// If the zone has no positive total ventilation heating demand for the month,
					// all of fQ_I_vh goes to usage days.
					if (pZone.P3Results.fQ_V_h_b[pMonth] <= 0.0001f)
					{
						fValue3 = 1.0f;
					}
					else
					{
						fValue3 = pZone.P3Results.ResultsAC_nutz[pMonth].fQ_V_h_b * pd_nutz / (pZone.P3Results.fQ_V_h_b[pMonth] * (pd_nutz + pd_we));
						//#weird case at first test model
						if (pZone.P3Results.fQ_V_h_b[pMonth] * (pd_nutz + pd_we) == 0.0f)
						{
							fValue3 = 1.0f; //#20131029: normal case - fValue3 = 0/0 --
						}
					}

					if (fValue3 > 1.0f)
						fValue3 = 1.0f;
					if (fValue3 < 0.0f)
						fValue3 = 0.0f;

					if (pHasResHeat)
					{
						if (hasNutz)
							Q_h_b_monthly_nutz.Q_b_nutz.Q_source.Q_I_source.Q_I_source_h.fQ_I_vh = fValue * fValue3 / (float)pd_nutz;

						if (hasWe)
							Q_h_b_monthly_nutz.Q_b_we.Q_source.Q_I_source.Q_I_source_h.fQ_I_vh = fValue * (1.0f - fValue3) / (float)pd_we;
					}
					if (pHasResCool)
					{
						if (hasNutz)
							Q_c_b_monthly_nutz.Q_b_nutz.Q_source.Q_I_source.Q_I_source_h.fQ_I_vh = fValue * fValue3 / (float)pd_nutz;

						if (hasWe)
							Q_c_b_monthly_nutz.Q_b_we.Q_source.Q_I_source.Q_I_source_h.fQ_I_vh = fValue * (1.0f - fValue3) / (float)pd_we;
					}
				}
			}

			fValue3 = 1.0f;

			fValue = pZone.P7ResultsCooling.Monthly[pMonth].fQ_I_cc;
			fValue2 = pZone.P7ResultsCooling.Monthly[pMonth].fQ_I_ch;

			if (fValue < 0.0001f)
			{
				fValue = 0.0f;
			}
			if (fValue2 < 0.0001f)
			{
				fValue2 = 0.0f;
			}

			if (hasNonOperatingTimes)
			{
				if (fValue > 0.0001f || fValue2 > 0.0001f)
				{
					// Without cooling results this split can't happen, so all is assigned to
					// usage days.
					if (Q_c_b_monthly_nutz == null)
					{
						fValue3 = 1.0f;
					}
					else if (((P0ResultsBaseClass)Q_c_b_monthly_nutz.Q_b_nutz).fValue + ((P0ResultsBaseClass)Q_c_b_monthly_nutz.Q_b_we).fValue == 0.0f)
					{
						fValue3 = 1.0f;
					}
					else
					{
						fValue3 = ((P0ResultsBaseClass)Q_c_b_monthly_nutz.Q_b_nutz).fValue * pd_nutz / (((P0ResultsBaseClass)Q_c_b_monthly_nutz.Q_b_nutz).fValue * pd_nutz + ((P0ResultsBaseClass)Q_c_b_monthly_nutz.Q_b_we).fValue * pd_we);

						if (((P0ResultsBaseClass)Q_c_b_monthly_nutz.Q_b_nutz).fValue * pd_nutz + ((P0ResultsBaseClass)Q_c_b_monthly_nutz.Q_b_we).fValue * pd_we == 0.0f)
						{
							fValue3 = 1.0f;
						}

						if (fValue3 > 1.0f)
							fValue3 = 1.0f;
						if (fValue3 < 0.0f)
							fValue3 = 0.0f;
					}


					if (pHasResHeat)
					{
						if (hasNutz)
						{
							Q_h_b_monthly_nutz.Q_b_nutz.Q_sink.Q_I_sink.Q_I_sink_c.fQ_I_c = fValue * fValue3 / (float)pd_nutz;
							Q_h_b_monthly_nutz.Q_b_nutz.Q_source.Q_I_source.Q_I_source_h.fQ_I_ch = fValue2 * fValue3 / (float)pd_nutz;
						}

						if (hasWe)
						{
							Q_h_b_monthly_nutz.Q_b_we.Q_sink.Q_I_sink.Q_I_sink_c.fQ_I_c = fValue * (1.0f - fValue3) / (float)pd_we;
							Q_h_b_monthly_nutz.Q_b_we.Q_source.Q_I_source.Q_I_source_h.fQ_I_ch = fValue2 * (1.0f - fValue3) / (float)pd_we;
						}
					}
					if (pHasResCool)
					{
						if (hasNutz)
						{
							Q_c_b_monthly_nutz.Q_b_nutz.Q_sink.Q_I_sink.Q_I_sink_c.fQ_I_c = fValue * fValue3 / (float)pd_nutz;
							Q_c_b_monthly_nutz.Q_b_nutz.Q_source.Q_I_source.Q_I_source_h.fQ_I_ch = fValue2 * fValue3 / (float)pd_nutz;
						}

						if (hasWe)
						{
							Q_c_b_monthly_nutz.Q_b_we.Q_sink.Q_I_sink.Q_I_sink_c.fQ_I_c = fValue * (1.0f - fValue3) / (float)pd_we;
							Q_c_b_monthly_nutz.Q_b_we.Q_source.Q_I_source.Q_I_source_h.fQ_I_ch = fValue2 * (1.0f - fValue3) / (float)pd_we;
						}
					}
				}
			}

			if (hasNonOperatingTimes && pZone.P3Results != null)
			{
				fValue = pZone.P7ResultsAC.Monthly[pMonth].fQ_I_vc;
				if (fValue > 0.0001f)
				{
					if (pZone.P3Results.fQ_V_c_b[pMonth] > 0.0001f)
					{
						fValue3 = pZone.P3Results.ResultsAC_nutz[pMonth].fQ_V_c_b * pd_nutz / (pZone.P3Results.fQ_V_c_b[pMonth] * (pd_nutz + pd_we));
						//#weird case at first test model             
						if (pZone.P3Results.fQ_V_c_b[pMonth] * (pd_nutz + pd_we) == 0.0f)
						{
							fValue3 = 1.0f; //#20131029: normal case - fValue3 = 0/0
						}
					}
					else
					{
						// With no ventilation cooling demand the split is by days, e.g. 22 usage
						// days of 30 gives 0.733.
						fValue3 = pd_nutz / pd_mth;
						if (pd_mth == 0.0f)
                        {
							fValue3 = 1.0f;
						}
					}

					if (fValue3 > 1.0f)
						fValue3 = 1.0f;
					if (fValue3 < 0.0f)
						fValue3 = 0.0f;

					if (pHasResHeat)
					{
						if (hasNutz)
							Q_h_b_monthly_nutz.Q_b_nutz.Q_sink.Q_I_sink.Q_I_sink_c.fQ_I_vc = fValue * fValue3 / (float)pd_nutz;

						if (hasWe)
							Q_h_b_monthly_nutz.Q_b_we.Q_sink.Q_I_sink.Q_I_sink_c.fQ_I_vc = fValue * (1.0f - fValue3) / (float)pd_we;
					}
					if (pHasResCool)
					{
						if (hasNutz)
							Q_c_b_monthly_nutz.Q_b_nutz.Q_sink.Q_I_sink.Q_I_sink_c.fQ_I_vc = fValue * fValue3 / (float)pd_nutz;

						if (hasWe)
							Q_c_b_monthly_nutz.Q_b_we.Q_sink.Q_I_sink.Q_I_sink_c.fQ_I_vc = fValue * (1.0f - fValue3) / (float)pd_we;
					}
				}
			}
			// Component changes above only reach the totals after AddUp. The sink and source AddUp
			// in the net energy methods depend on this.
			if (pHasResHeat)
			{
				Q_h_b_monthly_nutz.Q_b_nutz.Q_source.Q_I_source.Q_I_source_h.AddUp();
				Q_h_b_monthly_nutz.Q_b_we.Q_source.Q_I_source.Q_I_source_h.AddUp();
				Q_h_b_monthly_nutz.Q_b_nutz.Q_sink.Q_I_sink.Q_I_sink_c.AddUp();
				Q_h_b_monthly_nutz.Q_b_we.Q_sink.Q_I_sink.Q_I_sink_c.AddUp();
			}
			if (pHasResCool)
			{
				Q_c_b_monthly_nutz.Q_b_nutz.Q_source.Q_I_source.Q_I_source_h.AddUp();
				Q_c_b_monthly_nutz.Q_b_we.Q_source.Q_I_source.Q_I_source_h.AddUp();
				Q_c_b_monthly_nutz.Q_b_nutz.Q_sink.Q_I_sink.Q_I_sink_c.AddUp();
				Q_c_b_monthly_nutz.Q_b_we.Q_sink.Q_I_sink.Q_I_sink_c.AddUp();
			}
		}
		#endregion
	}
}
