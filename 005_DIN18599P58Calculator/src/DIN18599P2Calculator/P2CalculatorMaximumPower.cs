using System;
using System.Collections;

namespace DIN18599P2Calculator
{
	/// <summary>
	/// Maximale Heiz- und Kühlleistung sowie Heiz- und Kühlzeiten.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.ComVisible(true)]
	internal class P2CalculatorMaximumPower
	{
	
		internal P2CalculatorMaximumPower()
		{
		}


		/// <summary>
		/// Maximum heating power
		/// </summary>
		/// <param name="pBuilding">The building.</param>
		/// <param name="pZone">The zone.</param>
		/// <param name="pIsForEnEV">if set to <c>true</c> [p is for en ev].</param>
		/// <param name="pForEnEV07">if set to <c>true</c> [p for en ev07].</param>
		/// <param name="pForEnEV09">if set to <c>true</c> [p for en ev09].</param>
		protected internal virtual void CalculateMaximumHeatingPower(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding
			, DIN18599DataModel.P0GeneralModel.P0Zone pZone, bool pIsForEnEV, bool pForEnEV07, bool pForEnEV09)
		{

			#region Initialisierungen/Deklarationen

			DIN18599DataModel.P2HeatingCooling.P2NetEnergyMaximumHeatingPower tempQdot_h_max = pZone.P2Results.Qdot_h_max;
			

			#endregion

			// Heating design case: outside design temperature against the zone's minimum inside
			// temperature. A negative difference is not clamped here, so it reduces the
			// transmission and ventilation terms.
			float ftheta_e = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Heating.ftheta_e;
			float ftheta_i_h_min = pZone.ResultsParameterZone.ftheta_i_h_min; // Temperatur im Mittelpunkt der Zone muss mindestens soviel sein
			float fDeltaTheta_HeatingSpaceHeatTransmissionRegulation = ftheta_i_h_min - ftheta_e;

			// Transmission is calculated before ventilation, and the total is formed only after
			// both have been written to tempQdot_h_max. fQdot_T_max is accumulated with +=, so the
			// caller must reset it to zero before each run.
			this.CalculateSinksAndSourcesTransmissionForMaxHeatingPower(pBuilding, pZone, ftheta_e, ftheta_i_h_min, fDeltaTheta_HeatingSpaceHeatTransmissionRegulation, tempQdot_h_max, pIsForEnEV, pForEnEV07, pForEnEV09);

			this.CalculateHeatTransferVentilationForMaxHeatingPower(pBuilding, pZone, ftheta_e, ftheta_i_h_min, fDeltaTheta_HeatingSpaceHeatTransmissionRegulation, tempQdot_h_max, pZone.ResultsParameterZone.IsVentilated);

			//Damit fQdot_h_max auch stimmt (d.h. es werden die korrekten Werte genutzt (Wbg/Wohngebäude), ist dies erst hier möglich
			tempQdot_h_max.fQdot_h_max = tempQdot_h_max.fQdot_T_max + tempQdot_h_max.fQdot_V_max;
			//Wärmebedarf mech. Vent. dazu...sonst wird es doppelt - bzw. gar nicht berücksichtigt
			tempQdot_h_max.fQdot_h_max_res = tempQdot_h_max.fQdot_h_max + tempQdot_h_max.fQdot_V_mech_min;
		}

		/// <summary>
		/// Sinks the and sources transmission for maximum heating power.
		/// </summary>
		/// <param name="pBuild">The pointer new building.</param>
		/// <param name="pZone">The p zone.</param>
		/// <param name="ptheta_e">The PTHETA_E.</param>
		/// <param name="ptheta_i_h_min">The PTHETA_I_H_MIN.</param>
		/// <param name="pdeltaT">The pdelta t.</param>
		/// <param name="pQdot_max">The pQdot_max.</param>
		/// <param name="pIsForEnEV">if set to <c>true</c> [p is for en ev].</param>
		/// <param name="pForEnEV07">if set to <c>true</c> [p for en ev07].</param>
		/// <param name="pForEnEV09">if set to <c>true</c> [p for en ev09].</param>
		protected internal void CalculateSinksAndSourcesTransmissionForMaxHeatingPower(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild
			, DIN18599DataModel.P0GeneralModel.P0Zone pZone, float ptheta_e, float ptheta_i_h_min, float pdeltaT
			, DIN18599DataModel.P2HeatingCooling.P2NetEnergyMaximumHeatingPower pQdot_max
			, bool pIsForEnEV, bool pForEnEV07, bool pForEnEV09)
		{

			#region ENEV2007 specials

			float fDelta_T_new = 0.0f;

			// The reference building for this flag uses only the zone's total H_T_h times the
			// temperature difference. For example, 200 W/K * 30 K * 0.001 = 6 kW. The method
			// returns before element-wise summation and thermal bridges, so neither is added in
			// this case.
			if (pForEnEV07 && pBuild.IsReferenceBuilding)
			{
				
				float H_T_h = ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pZone.P2Results.H_T_h).fValue;

				//H_T = HWB + UF +GF + WF+ G*A
				//Die Transmissionswärmeübergangskoeffizienten können einfach in diese Formel eingesetzt werden

				fDelta_T_new = ptheta_i_h_min - ptheta_e;
				// A non-positive difference gives zero transmission load instead of a negative
				// one.
				if (fDelta_T_new > 0.0f)
				{

					pZone.P2Results.Qdot_h_max.fQdot_T_max = H_T_h * fDelta_T_new * 0.001f;
				}
				else
				{
					pZone.P2Results.Qdot_h_max.fQdot_T_max = 0.0f;
				}

				return;

			}
			#endregion

			float delta_theta = 0.0f;
			DIN18599DataModel.P0GeneralModel.P0Zone rad_ad_zone;

			DIN18599DataModel.P2HeatingCooling.P2ResultsParameterConstructionElement ptempFs = null;
			DIN18599DataModel.P2HeatingCooling.P2ResultsTransmissionAndSolar pRes = null;

			foreach(DIN18599DataModel.P0GeneralModel.P0ConstructionElement part in pZone.ConstructionElements.Values)
			{
				ptempFs = part.ResultsParameter;
				pRes = part.GetResultsForCeAndFs(pZone.strObjectID);

				if (pRes.enAdjacentToCaseHeating != DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.NotAdjacent)
				{
					if (pRes.bCalculateWithFXCaseHeating)
					{
						// For Fx elements the full inside-outside difference is scaled by the
						// element's temperature-correction factor. For example, Fx 0.5 with 20 -
						// (-12) gives 16 K.
						delta_theta = ptempFs.fFx * (ptheta_i_h_min - ptheta_e);
						//Temperaturunterschiede
						pQdot_max.fQdot_T_max += pRes.fH_T_tot * delta_theta * 0.001f;
					}
					else
					{//Gem ISO 13790 (8.2.1)
						switch (pRes.enAdjacentToCaseHeating)
						{
								#region NotAdjacent
							case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.NotAdjacent:
								break;
								#endregion
								#region Adjacent_unheated_room (heated space)
							case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.Adjacent_unheated_zone:
								//adjacent zone
								rad_ad_zone = part.GetAdjacentZone(pZone.strObjectID);
								// A missing adjacent zone contributes nothing, so no exception is
								// raised for incomplete zone links.
								if (rad_ad_zone == null)
								{
									break;
								}
								//Temperaturdifferenzen
								delta_theta = ptheta_i_h_min - rad_ad_zone.ResultsParameterZone.ftheta_i_h_min;
								// Only heat flowing out of the zone counts. An adjacent zone kept
								// at an equal or higher minimum temperature adds no load.
								if (delta_theta <= 0.0f)
								{
									break;
								}

								pQdot_max.fQdot_T_max += pRes.fH_T_tot * delta_theta * 0.001f;
								break;
								#endregion
								#region Adjacent_external_atmosphere
							case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.ExternalAir:
								pQdot_max.fQdot_T_max += pRes.fH_T_tot * pdeltaT * 0.001f;//Nach DIN 13790 gleich
								break;
								#endregion
								#region adjacent_zone
							case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.adjacent_zone:
								//adjacent zone
								rad_ad_zone = part.GetAdjacentZone(pZone.strObjectID);
								if (rad_ad_zone == null)
								{
									break;
								}
								//Achtung, ich kann nicht rad_ad_zone.P2Results.Theta_u_h.theta_u_h_beh nutzen, da diese Information zu diesem Zeitpunkt (beim Berechnen einer anderen Zone) nicht zur Verfügung steht
								pQdot_max.fQdot_T_max += pRes.fH_T_tot * (ptheta_i_h_min - ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)rad_ad_zone.P2Results.Theta_u_h.theta_u_h_MaxHeatingPower).fValue) * 0.001f;
								break;
								#endregion
								#region  Adjacent_ground
							case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.Adjacent_ground:

								DIN18599DataModel.P2HeatingCooling.P2HeatTransmissionCoefficientDIN13370 pHeatTransferToGround = part.HeatTransferToGroundProperty;		
		
								//Neu für EnEV2009 (ISO 13370)
								if (pForEnEV09)
								{
									// The reference-building ground coefficient replaces the
									// normal one only when both the EnEV09 flag and the
									// reference-building flag are set. Otherwise the actual
									// building's coefficient is used.
									if (pBuild.IsReferenceBuilding)
									{
										pHeatTransferToGround = part.HeatTransferToGroundProperty_ReferenceBuilding;		
									}
								}

								// The ground steady-state coefficient L_s is applied to the full
								// outside design difference, not to a ground temperature.
								pQdot_max.fQdot_T_max += pHeatTransferToGround.fL_s * pdeltaT * 0.001f;
								break;
								#endregion
						}//switch
					}
				}	
			}

			//Wärmebrücken

			//Gem ISO 13790 eingearbeitet
			pQdot_max.fQdot_T_max += pZone.P2Results.H_T_h.fH_T_WB * (ptheta_i_h_min - ptheta_e) * 0.001f;

		}



		/// <summary>
		/// Calculates the heat transfer ventilation for maximum heating power.
		/// </summary>
		/// <param name="pBuild">The pointer new building.</param>
		/// <param name="pZone">The pointer new zone.</param>
		/// <param name="ptheta_e">The PTHETA_E.</param>
		/// <param name="ptheta_i_h_min">The PTHETA_I_H_MIN.</param>
		/// <param name="pdeltaT">The pdelta t.</param>
		/// <param name="pQdot_max">The pQdot_max.</param>
		/// <param name="bWithMechanicalVentilation">if set to <c>true</c> [b with mechanical ventilation].</param>
		protected internal virtual void CalculateHeatTransferVentilationForMaxHeatingPower(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild
			, DIN18599DataModel.P0GeneralModel.P0Zone pZone, float ptheta_e, float ptheta_i_h_min, float pdeltaT
			, DIN18599DataModel.P2HeatingCooling.P2NetEnergyMaximumHeatingPower pQdot_max
			, bool bWithMechanicalVentilation)
		{

			// Month index 11 is the last of the twelve monthly entries. Its infiltration and
			// window coefficients are taken as representative for the design case. This line
			// assigns with = and resets fQdot_V_max, and the zone-to-zone terms below are then
			// added on top.
			pQdot_max.fQdot_V_max = ( ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pZone.P2Results.Q_h_b_a [11].Q_b_nutz.H_V.H_V_inf).fValue 

				+ ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pZone.P2Results.Q_h_b_a [11].Q_b_nutz.H_V.H_V_win).fValue )  * pdeltaT * 0.001f;

			DIN18599DataModel.P2HeatingCooling.P2ZoneInterrelationElement[] allElementsForVentilation = pBuild.ZoneInterrelation.GetAllZoneInterrelationElementsForVentilation (pZone.strObjectID);

			if (allElementsForVentilation != null)
			{
				foreach(DIN18599DataModel.P2HeatingCooling.P2ZoneInterrelationElement element in allElementsForVentilation)
				{
					// Only interrelations flagged for heating contribute. A zone ID that cannot be
					// resolved is skipped.
					if  (element.bConsiderForHeating)
					{
						DIN18599DataModel.P0GeneralModel.P0Zone otherZone = pBuild.GetZone(element.GetOtherZoneID(pZone.strObjectID));
						if (otherZone != null)
						{
							float thetaDiff = 0.0f;

							// A heated neighbour is assumed to be at its minimum inside
							// temperature. An unheated one uses its design temperature for maximum
							// heating power, which must already have been calculated.
							if (otherZone.ResultsParameterZone.IsHeated)
							{
								thetaDiff = ptheta_i_h_min - otherZone.ResultsParameterZone.ftheta_i_h_min;
							}
							else
							{
								//Hier habe ich evtl. ein Problem, wenn die Temp. (theta) nicht bekannt ist....(also zu diesem Zeitpunkt evtl. nicht schon berechnet ist)
								thetaDiff = ptheta_i_h_min - ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)otherZone.P2Results.Theta_u_h.theta_u_h_MaxHeatingPower).fValue;
							}
							

							pQdot_max.fQdot_V_max += ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pZone.P2Results.Q_h_b_a[11].Q_b_nutz.H_V.H_V_z).fValue * thetaDiff * 0.001f;
						}
					}
				}
			}

			//Werte müssen sowieso durch Monate UND werte gejagt werden... dann kommt der Luftwechsel in 1/h hier NUR zurück.
			if (bWithMechanicalVentilation)
			{
				//Für Wohngebäude werden bereits die die bei einer Mittelung über den Nutzungs- und 
				//Bezugszeitraum anzusetzenden Luftwechselraten berücksichtigt
				//für Nicht-Wohngebäude müssen die Werte hier ermittelt werden
				//Hier muss aber der Luftvolumenstrom (nicht in 1/h) übergeben werden, d.h. wieder zurückrechnen

				//Update Mai 2009: vorher immer fHV_mech --> ist bei reduzierter mech. Vent. aber falsch!
				//Variable mit verwendetem Volumenstrom muss genutzt werden
				float fVdot_mech_m = 0.0f;
				// The flow comes from a different source depending on zone type. Non-residential
				// zones use the air-conditioning result and residential zones use the value
				// averaged over usage periods. Both read the last month entry (index 11).
				if (pZone.ResultsParameterZone.bIsNonResidentialZone)
				{
					fVdot_mech_m = pZone.P3Results.ResultsAC_nutz [11].fVdot_mech_m;
				}
				else
				{
					fVdot_mech_m = pZone.P2Results.H_V_mech_nutz [11].fVdot_mech_b;
				}

				// 0.34 Wh/(m³K) is the volumetric heat capacity of air. For example, 1000 m³/h *
				// 0.34 * (20 - 5) K * 0.001 = 5.1 kW. The result is clamped at zero when supply
				// air is warmer than the zone.
				pQdot_max.fQdot_V_mech_min = fVdot_mech_m * 0.34f * (ptheta_i_h_min - pQdot_max.ftheta_V_mech_MaxHeatingPower) * 0.001f;

				if (pQdot_max.fQdot_V_mech_min < 0.0f)
				{
					pQdot_max.fQdot_V_mech_min = 0.0f;
				}
			}
			else
			{
				pQdot_max.fQdot_V_mech_min = 0.0f;
			}
			
		}

		/// <summary>
		/// Heizzeit
		/// </summary>
		/// <param name="pBuilding">The pointer building.</param>
		/// <param name="pZone">The pointer zone.</param>
		protected internal void CalculateHeatingTime(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding, DIN18599DataModel.P0GeneralModel.P0Zone pZone)
		{
			// Unheated zones return immediately, so any earlier t_x values stay unchanged.
			if (!pZone.ResultsParameterZone.IsHeated)
			{
				return;
			}

			DIN18599DataModel.P2HeatingCooling.P2NetEnergyAnnual tempQ_h_b_a = pZone.P2Results.Q_h_b_a;

			float fQdot_h_max_res = pZone.P2Results.Qdot_h_max.fQdot_h_max_res;

			float fQ_nutz_final_M = 0.0f;
			float fQ_we_final_M = 0.0f;

			float t_x_mon;
			

			//Wenn nicht nur statisch geheizt wird (d.h. aktiv durch z.B. RLT)
			if (!pZone.ResultsParameterZone.IsHeatedByStaticSystem && pZone.ResultsParameterZone.IsHeatedByACSystem && pZone.P3Results != null)
			{
				//worstcase
				//heizzeit wird entweder durch statisches System oder auch (bzw. immer) durch System bestimmt
				fQdot_h_max_res += pZone.P3Results.fQdot_h_ac_max;

				//Heizzeiten nach Monaten
				for (short iDIN18599_5_month1to12=0; iDIN18599_5_month1to12<12; iDIN18599_5_month1to12++)
				{

					//Nutzenergie 
					//Darf nur mit Wert von "E" gerechnet werden, der nicht durch die Anlage (z.B. durch RLT/Kälte) vorher verwendet worden ist
					//Daher fQ_V_nutz nutzen. Für Wohngebäude wäre es aber auch so gegangen
					if (fQdot_h_max_res > 0.0001f)
					{
						// The ratio compares monthly demand with one full day at peak load. Above
						// 0.05 every usage day counts as 24 h. Below that, hours scale linearly,
						// so 20 * ratio reaches 1 exactly at 0.05. For example, a ratio of 0.025
						// with 10 days gives 10 * 24 * 0.5 = 120 h.
						fQ_nutz_final_M = ( ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)tempQ_h_b_a.Q_b_mth[iDIN18599_5_month1to12].Q_b_nutz).fValue + pZone.P3Results.ResultsAC_nutz[iDIN18599_5_month1to12].fQ_V_h_b ) / (fQdot_h_max_res * 24.0f); //48-->Tage 40-->Nutzungstage

						if (fQ_nutz_final_M > 0.05f)
						{
							t_x_mon = pZone.ResultsParameterZone.d_nutz[iDIN18599_5_month1to12] * 24.0f;
						}
						else
						{
							t_x_mon = pZone.ResultsParameterZone.d_nutz[iDIN18599_5_month1to12] * 24.0f * fQ_nutz_final_M * 20.0f;
						}
					}
					else
					{
						t_x_mon = 0.0f;
					}

					tempQ_h_b_a.t_x_nutz[iDIN18599_5_month1to12] = t_x_mon;
					// t_x first takes the usage hours and then has the standby hours added, so the
					// nutz assignment must come before the += for we.
					tempQ_h_b_a.t_x[iDIN18599_5_month1to12] = t_x_mon;

					//Wärmebereitstellungsenergie
					if (fQdot_h_max_res > 0.0001f)
					{
						fQ_we_final_M = ( ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)tempQ_h_b_a.Q_b_mth[iDIN18599_5_month1to12].Q_b_we).fValue + pZone.P3Results.ResultsAC_we[iDIN18599_5_month1to12].fQ_V_h_b ) / (fQdot_h_max_res * 24.0f); //48-->Tage 40-->Nutzungstage

						if (fQ_we_final_M > 0.05f)
						{
							t_x_mon = pZone.ResultsParameterZone.d_we[iDIN18599_5_month1to12] * 24.0f;
						}
						else
						{
							t_x_mon = pZone.ResultsParameterZone.d_we[iDIN18599_5_month1to12] * 24.0f * fQ_we_final_M * 20.0f;
						}
					}
					else
					{
						t_x_mon = 0.0f;
					}

					tempQ_h_b_a.t_x_we[iDIN18599_5_month1to12] = t_x_mon;
					tempQ_h_b_a.t_x[iDIN18599_5_month1to12] += t_x_mon;
				}
			}
			else
			{

				//Heizzeiten nach Monaten

				for (short iDIN18599_5_month1to12=0; iDIN18599_5_month1to12<12; iDIN18599_5_month1to12++)
				{

					//112004 immer der gleiche Wert E_nutz
					//Darf nutr mit Wert von "E" gerechnet werden, der nicht durch die Anlage (zB durch RLT/Kälte) vorher verwendet worden ist
					//Daher fQ_V_nutz nutzen. Für Wohngebäude wäre es aber auch so gegangen
					if (fQdot_h_max_res > 0.0001f)
					{
						fQ_nutz_final_M = (((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)tempQ_h_b_a.Q_b_mth[iDIN18599_5_month1to12].Q_b_nutz).fValue) / (fQdot_h_max_res * 24.0f); //48-->Tage 40-->Nutzungstage

						if (fQ_nutz_final_M > 0.05f)
						{
							t_x_mon = pZone.ResultsParameterZone.d_nutz[iDIN18599_5_month1to12] * 24.0f;
						}
						else
						{
							t_x_mon = pZone.ResultsParameterZone.d_nutz[iDIN18599_5_month1to12] * 24.0f * fQ_nutz_final_M * 20.0f;
						}
					}
					else
					{
						t_x_mon = 0.0f;
					}

					tempQ_h_b_a.t_x_nutz[iDIN18599_5_month1to12] = t_x_mon;
					tempQ_h_b_a.t_x[iDIN18599_5_month1to12] = t_x_mon;


					//Wärmebereitstellungsenergie
					if (fQdot_h_max_res > 0.0001f)
					{
						fQ_we_final_M = ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)tempQ_h_b_a.Q_b_mth[iDIN18599_5_month1to12].Q_b_we).fValue / (fQdot_h_max_res * 24.0f); // maximale Heizlast Maß für die Dimension: in Stunden

						if (fQ_we_final_M > 0.05f)
						{
							t_x_mon = pZone.ResultsParameterZone.d_we[iDIN18599_5_month1to12] * 24.0f;
						}
						else
                        {
							t_x_mon = pZone.ResultsParameterZone.d_we[iDIN18599_5_month1to12] * 24.0f * fQ_we_final_M * 20.0f;
						}
					}
					else
					{
						t_x_mon = 0.0f;
					}

					tempQ_h_b_a.t_x_we[iDIN18599_5_month1to12] = t_x_mon;
					tempQ_h_b_a.t_x[iDIN18599_5_month1to12] += t_x_mon;
				};

				};

			

			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)tempQ_h_b_a.t_x_nutz).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)tempQ_h_b_a.t_x_we).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)tempQ_h_b_a.t_x).AddUp();

		}

		/// <summary>
		/// Berechnet die den maximal möglichen Wärmestrom ohne mechanische Lüfung
		/// </summary>
		/// <param name="pBuilding">The pointer new building.</param>
		/// <param name="pForEnEV">if set to <c>true</c> [p for en ev].</param>
		/// <param name="pForEnEV07">if set to <c>true</c> [p for en ev07].</param>
		/// <param name="pForEnEV09">if set to <c>true</c> [p for en ev09].</param>
		protected internal void CalculateMaximumCoolingPowerWithoutMechVent(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding
			, bool pForEnEV, bool pForEnEV07, bool pForEnEV09)
		{

			// Cooled zones are gathered in a first pass, and ftheta_i_c_max_d is set for all of
			// them before any zone is calculated. Neighbouring zones read that value during the
			// second pass, so the two passes must not be merged.
			ArrayList arCooledZones = new ArrayList ();

			float fScheinbare_Raumtemperatur = 0.0f;

			float fMaxKuehlungsVorlauftemperatur_JULY = 0.0f;
			float fMaxKuehlungsVorlauftemperatur_SEPTEMBER = 0.0f;

			DIN18599DataModel.P2HeatingCooling.P2NetEnergyMaximumCoolingPowerCase tempJuly,tempSept;

			float deltaT_JULY, deltaT_SEPT;

			//Nur Zonen die gekühlt werden 
			foreach(DIN18599DataModel.P0GeneralModel.P0Zone part in pBuilding.Zones.Values)
			{
				//nur gekühlte zonen
					if (part.ResultsParameterZone.IsCooled )
					{
						//Annahme: Scheinbare Raumtemperatur ergibt sich aus dem Mittelwert aus der max. Ausblastemp.
						//und  Zonensetptemperatur -2K
						part.P2Results.Qdot_c_max.ftheta_i_c_max_d = (part.BoundaryCondition.UserProfile.ftheta_i_c_max + part.BoundaryCondition.UserProfile.ftheta_i_c_setpoint - 2f) *0.5f;	
						arCooledZones.Add(part);
					}
			}


			//Berechnung der gekühlten Zonen
			foreach(DIN18599DataModel.P0GeneralModel.P0Zone part in arCooledZones)
			{


				
				#region Initialisierungen/Deklarationen

				fScheinbare_Raumtemperatur = part.P2Results.Qdot_c_max.ftheta_i_c_max_d;

				tempJuly = part.P2Results.Qdot_c_max.Qdot_c_max_july;
				tempSept = part.P2Results.Qdot_c_max.Qdot_c_max_sept;

					//Neue Werte für dimenisonierende Aussentempertur
				fMaxKuehlungsVorlauftemperatur_JULY = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_July.ftheta_e;
				deltaT_JULY = fScheinbare_Raumtemperatur - fMaxKuehlungsVorlauftemperatur_JULY;

				fMaxKuehlungsVorlauftemperatur_SEPTEMBER = pBuilding.ResultsParameterBuilding.ClimaticZone.Dimensioning_Cooling_September.ftheta_e;
				deltaT_SEPT = fScheinbare_Raumtemperatur - fMaxKuehlungsVorlauftemperatur_SEPTEMBER;

				#endregion	

				#region Wärmetransport, Nachträgliche Referenzen auf das Gebäude und damit erstmalige Ausrichung der Temp
				//Wärmetransmission
				this.CalculateHeatTransferVentilationForMaxCoolingLoad(pBuilding, part, fScheinbare_Raumtemperatur, fMaxKuehlungsVorlauftemperatur_JULY, deltaT_JULY, tempJuly, fMaxKuehlungsVorlauftemperatur_SEPTEMBER, deltaT_SEPT, tempSept);

				//Wärmequellen- und senken
				this.CalculateSinksAndSourcesTransmissionForMaxCoolingLoad(pBuilding, part, fScheinbare_Raumtemperatur
					, fMaxKuehlungsVorlauftemperatur_JULY, deltaT_JULY, tempJuly
					, fMaxKuehlungsVorlauftemperatur_SEPTEMBER, deltaT_SEPT, tempSept
					, pForEnEV, pForEnEV07, pForEnEV09);

				#endregion
				#region Zeitkonstante
				//Tau = (innere Speicherfähigkeit)/(Transmission+Lüftung)
				part.P2Results.Qdot_c_max.ftau = part.P2Results.fC_wirk 
					/ ( ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)part.P2Results.H_T_c).fValue 
					+ ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)part.P2Results.Qdot_c_max.H_V.H_V_inf).fValue 
					+ ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)part.P2Results.Qdot_c_max.H_V.H_V_win).fValue );
				#endregion
				// This step must come after both sink/source calculations for this zone, because
				// CalculateQ_dot_c_max totals the July and September sink and source structures
				// and reads H_V, which those steps fill.
				this.CalculateQ_dot_c_max(tempJuly, tempSept, part.P2Results, part.P2Results.fC_wirk, part.BoundaryCondition.UserProfile.fdelta_theta_i_NA, part.BoundaryCondition.UserProfile.ft_v_op_d);
				
		
				// Negative or near-zero results are clamped to 0, so a zone whose sinks exceed its
				// sources reports no cooling load rather than a negative one.
				if (tempJuly.fQdot_c_max <0.0001)
				{
					tempJuly.fQdot_c_max=0;
				}

				if (tempSept.fQdot_c_max <0.0001)
				{
					tempSept.fQdot_c_max=0;
				}
			

				/*Eind2010: Abgeschaltete Anlage soll nicht berücksichtigt weden - wird in  DF Berechnung behandelt*/
				if (tempJuly.fQdot_c_max > tempSept.fQdot_c_max)
				{
					part.P2Results.Qdot_c_max.fQdot_c_max = tempJuly.fQdot_c_max;
					part.P2Results.Qdot_c_max.fQdot_c_max_res = tempJuly.fQdot_c_max;
				}
				else
				{
					part.P2Results.Qdot_c_max.fQdot_c_max = tempSept.fQdot_c_max;
					part.P2Results.Qdot_c_max.fQdot_c_max_res = tempSept.fQdot_c_max;
				}
			}
		}



		protected internal void CalculateQ_dot_c_max( DIN18599DataModel.P2HeatingCooling.P2NetEnergyMaximumCoolingPowerCase pJuly, DIN18599DataModel.P2HeatingCooling.P2NetEnergyMaximumCoolingPowerCase pSept
			, DIN18599DataModel.P2HeatingCooling.P2ResultsZone pResP2, float pC_wirk, float pdelta_theta, float pT_c_op_d)
		{

			// The passed-in pdelta_theta is always overwritten with 2, so the caller's value has
			// no effect and the pC_wirk/60 term further down always evaluates to zero.
			pdelta_theta = 2.0f; //Hartcodiert lt Blatt


			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pJuly.Qdot_sink_max.Q_I_sink).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pJuly.Qdot_sink_max.Q_S).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pJuly.Qdot_sink_max.Q_T).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pJuly.Qdot_sink_max.Q_V).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pJuly.Qdot_sink_max).AddUp();

			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pJuly.Qdot_source_max.Q_I_source).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pJuly.Qdot_source_max.Q_S).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pJuly.Qdot_source_max.Q_T).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pJuly.Qdot_source_max.Q_V).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pJuly.Qdot_source_max).AddUp();

			//Wärmekapazität - Tansmission - Lüftung
			pResP2.Qdot_c_max.ftau = pC_wirk / ( ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pResP2.H_T_c).fValue + ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pResP2.Qdot_c_max.H_V).fValue );
						
			// July design cooling load: 80 % of (sources minus sinks), raised by up to 30 %
			// through exp(-tau/120), so a small tau (for example 0) gives the full factor 1.3 and
			// a large tau tends towards 1.0. The first capacity term vanishes while pdelta_theta
			// is 2, and the last term is zero when pT_c_op_d is 12 and negative above 12.
			// pT_c_op_d must not be zero.
			pJuly.fQdot_c_max = 0.8f * (((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pJuly.Qdot_source_max).fValue - ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pJuly.Qdot_sink_max).fValue)
				* (1.0f + 0.3f * (float)System.Math.Exp(-pResP2.Qdot_c_max.ftau / 120.0f)) //T=3600s T_J nat (Sekunden?)
				//Kuehltemperatur // rausnivelliert mit thetaact und 0.8f...ich lass mal die temp drinlassen
				- pC_wirk/(60.0f) * (pdelta_theta - 2.0f) * 0.001f // Kommt erst introduziert, wenn es in die eigentlich Berechnung geht!!
				+ pC_wirk/(40.0f) * (12.0f / pT_c_op_d - 1.0f) * 0.001f;
						
			//Sommermonat, durch Umgebungstemp
			//Kapazitätswerte mit 24h statt Betriebszeit multiplizieren
			//Temperaturen werden extra eingelesen --> theta_e

			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pSept.Qdot_sink_max.Q_I_sink).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pSept.Qdot_sink_max.Q_S).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pSept.Qdot_sink_max.Q_T).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pSept.Qdot_sink_max.Q_V).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pSept.Qdot_sink_max).AddUp();

			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pSept.Qdot_source_max.Q_I_source).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pSept.Qdot_source_max.Q_S).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pSept.Qdot_source_max.Q_T).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pSept.Qdot_source_max.Q_V).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pSept.Qdot_source_max).AddUp();

			//Alle Werte sind handakkurat an Excel - auch mit benutzter Zeitkonstante!! (0.3f und %0.001f ist so weil im Excel so gemacht)
			//AS 06/05:Achtung: Umwelttemperatur ist  jeweils dimensionierende

			pSept.fQdot_c_max = 0.8f * (((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pSept.Qdot_source_max).fValue - ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pSept.Qdot_sink_max).fValue) * (1.0f + 0.3f 
				* (float)System.Math.Exp(-pResP2.Qdot_c_max.ftau / 120.0f)) //T=3600s T_J nat (Sekunden?)
				//Kuehltemperatur // rausnivelliert mit thetaact und 0.8f...ich lass die is also gleich
				- pC_wirk/(60.0f) * (pdelta_theta - 2.0f) * 0.001f // Kommt erst introduziert, wenn es in die eigentlich Berechnung geht!!
				+ pC_wirk/(40.0f) * (12.0f / pT_c_op_d - 1.0f) * 0.001f;
		}

		/// <summary>
		/// Auswahl höchster Wert und dazu Berechnung
		/// </summary>
		/// <param name="pBuilding">The pointer new building.</param>
		/// <param name="pZone">The zone.</param>
		protected internal void Calculate_MaximumCoolingPower_Final(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding, DIN18599DataModel.P0GeneralModel.P0Zone pZone)
		{


			DIN18599DataModel.P2HeatingCooling.P2NetEnergyMaximumCoolingPowerCase tempJuly, tempSept;
			
			tempJuly = pZone.P2Results.Qdot_c_max.Qdot_c_max_july;
			tempSept = pZone.P2Results.Qdot_c_max.Qdot_c_max_sept;

			// Only cooled non-residential zones with air conditioning have their result reduced by
			// the mechanical air supply. Other zones keep the _res value set in
			// CalculateMaximumCoolingPowerWithoutMechVent.
			if (pZone.ResultsParameterZone.bIsNonResidentialZone && pZone.ResultsParameterZone.IsCooledByACSystem)
			{
				//bei NWG, die gekühlt werden, kann mechanische Lüftung berücksichtigt werden
				tempJuly.fQdot_c_max_res = tempJuly.fQdot_c_max 
					- pZone.P3Results.ResultsAC_nutz[11].fVdot_mech_m * 0.34f 
					* (pZone.P2Results.Qdot_c_max.ftheta_i_c_max_d - tempJuly.ftheta_V_mech_MaxCoolingPower) * 0.001f;
				// The reduced load is clamped at zero, so supply air colder than the zone cannot
				// create a negative demand.
				if (tempJuly.fQdot_c_max_res < 0.0001)
				{
					tempJuly.fQdot_c_max_res = 0;
				}


				tempSept.fQdot_c_max_res = tempSept.fQdot_c_max 
					- pZone.P3Results.ResultsAC_nutz[11].fVdot_mech_m * 0.34f 
					* (pZone.P2Results.Qdot_c_max.ftheta_i_c_max_d - tempSept.ftheta_V_mech_MaxCoolingPower) * 0.001f;
				if (tempSept.fQdot_c_max_res < 0.0001)
				{
				tempSept.fQdot_c_max_res = 0;
				}
				if (tempJuly.fQdot_c_max_res > tempSept.fQdot_c_max_res)
				{
					pZone.P2Results.Qdot_c_max.fQdot_c_max_res = tempJuly.fQdot_c_max_res;
				}
				else
				{
					pZone.P2Results.Qdot_c_max.fQdot_c_max_res = tempSept.fQdot_c_max_res;
				}
			}

		}

		protected internal void CalculateSinksAndSourcesTransmissionForMaxCoolingLoad(
			DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild
			, DIN18599DataModel.P0GeneralModel.P0Zone pZone, float ptheta_i, float ptheta_e_jul, float pdeltaTJuly
			, DIN18599DataModel.P2HeatingCooling.P2NetEnergyMaximumCoolingPowerCase pJuly, float ptheta_e_sept
			, float pdeltaTSept, DIN18599DataModel.P2HeatingCooling.P2NetEnergyMaximumCoolingPowerCase pSept
			, bool pIsForEnEV, bool pForEnEV07, bool pForEnEV09)
		{

			//set to old - then after temperatur-calc must i overwrite it
			float deltaT_HWOC_JULY = pdeltaTJuly;
			float deltaT_HWOC_SEPT = pdeltaTSept;
			//Hier wirken intern unterschiedliche Temperaturen - an einigen Stellen ist die dimensionierung
			//Tjul-tint (HCoolingSpace...) an anderen aber auch Tsept-tint
			//Hier nun der Rahmen für HOCH

			//=> Regelgröße für Heizlast und Transmission - Raum-Ist-Temperatur

			#region ENEV2007 specials

			if (pForEnEV07 && pBuild.IsReferenceBuilding)
			{
				// The EnEV07 reference building splits its transmission by sign. A positive
				// difference is a sink. A non-positive difference is written to the source as a
				// positive value, using the same -0.001 factor as the element loop below.
				float H_T = ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pZone.P2Results.H_T_c).fValue;
				//transmission
				if (pdeltaTJuly > 0.0f)
				{
					((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pJuly.Qdot_sink_max.Q_T).fValue = H_T * pdeltaTJuly * 0.001f;
				}
				else
				{
					((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pJuly.Qdot_source_max.Q_T).fValue = H_T * pdeltaTJuly * -0.001f;
				}

				if (pdeltaTSept > 0.0f)
				{
					((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pSept.Qdot_sink_max.Q_T).fValue = H_T * pdeltaTSept * 0.001f;
				}
				else
				{
					((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)pSept.Qdot_source_max.Q_T).fValue = H_T * pdeltaTSept * -0.001f;
				}

				return;

			}
			#endregion
			DIN18599DataModel.P2HeatingCooling.P2ResultsParameterConstructionElement ptempFs =null;
			DIN18599DataModel.P2HeatingCooling.P2ResultsTransmissionAndSolar pRes =null;
			DIN18599DataModel.P0GeneralModel.P0Zone rad_ad_zone;


			foreach (DIN18599DataModel.P0GeneralModel.P0ConstructionElement part in pZone.ConstructionElements.Values)
			{
				ptempFs = part.ResultsParameter;
				pRes = part.GetResultsForCeAndFs(pZone.strObjectID);

				if (pRes.enAdjacentToCaseCooling != DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.NotAdjacent)
				{
					// The differences are reset for each element, so an Fx scaling or
					// neighbour-specific value from the previous element does not carry over.
					deltaT_HWOC_JULY = pdeltaTJuly;
					deltaT_HWOC_SEPT = pdeltaTSept;

					if (pRes.bCalculateWithFXCaseCooling)
					{
	
						deltaT_HWOC_JULY = ptempFs.fFx * pdeltaTJuly;
						//Juni/Spetember
						deltaT_HWOC_SEPT = ptempFs.fFx * pdeltaTSept;
					
						switch (pRes.enAdjacentToCaseCooling)
						{
							case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.NotAdjacent:
								break;
							#region Adjacent_external_atmosphere
							case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.ExternalAir:
						
								// The element loop uses the sink/source split convention. Heat
								// leaving the zone is a sink, and incoming heat is stored as a
								// positive source through the factor -0.001.
								if (deltaT_HWOC_JULY > 0.0f)
								{
									pJuly.Qdot_sink_max.Q_T.fQ_T_e += pRes.fH_T_tot * deltaT_HWOC_JULY * 0.001f;
								}
								else
								{
									pJuly.Qdot_source_max.Q_T.fQ_T_e += pRes.fH_T_tot * deltaT_HWOC_JULY * -0.001f;
								}

								if (deltaT_HWOC_SEPT > 0.0f)
								{
									pSept.Qdot_sink_max.Q_T.fQ_T_e += pRes.fH_T_tot * deltaT_HWOC_SEPT * 0.001f;
								}
								else
								{
									pSept.Qdot_source_max.Q_T.fQ_T_e += pRes.fH_T_tot * deltaT_HWOC_SEPT * -0.001f;
								}
							
								break;
							#endregion
							#region adjacent_zone
							case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.adjacent_zone:
								if (deltaT_HWOC_JULY > 0.0f)
								{
									pJuly.Qdot_sink_max.Q_T.fQ_T_u += pRes.fH_T_tot * deltaT_HWOC_JULY * 0.001f;
								}
								else
								{
									pJuly.Qdot_source_max.Q_T.fQ_T_u += pRes.fH_T_tot * deltaT_HWOC_JULY * -0.001f;
								}
							
								if (deltaT_HWOC_SEPT > 0.0f)
								{
									pSept.Qdot_sink_max.Q_T.fQ_T_u += pRes.fH_T_tot * deltaT_HWOC_SEPT * 0.001f;
								}
								else
								{
									pSept.Qdot_source_max.Q_T.fQ_T_u += pRes.fH_T_tot * deltaT_HWOC_SEPT * -0.001f;
								}
								break;
							#endregion
							#region Adjacent_ground
							case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.Adjacent_ground:

								if (deltaT_HWOC_JULY > 0.0f)
								{
									pJuly.Qdot_sink_max.Q_T.fQ_T_s += pRes.fH_T_tot * deltaT_HWOC_JULY * 0.001f;
								}
								else
								{
									pJuly.Qdot_source_max.Q_T.fQ_T_s += pRes.fH_T_tot * deltaT_HWOC_JULY * -0.001f;
								}
							
							
								if (deltaT_HWOC_SEPT > 0.0f)
								{
									pSept.Qdot_sink_max.Q_T.fQ_T_s += pRes.fH_T_tot * deltaT_HWOC_SEPT * 0.001f;
								}
								else
								{
									pSept.Qdot_source_max.Q_T.fQ_T_s += pRes.fH_T_tot * deltaT_HWOC_SEPT * -0.001f;
								}
								break;
							#endregion
						}//switch
					}
					else
					{
						switch (pRes.enAdjacentToCaseCooling)
						{
							case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.NotAdjacent:
								break;
							#region Adjacent_unheated_room (heated space)
							case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.Adjacent_unheated_zone:
								rad_ad_zone = part.GetAdjacentZone(pZone.strObjectID);

								if (rad_ad_zone == null)
								{
									break;
								}

								//Achtung, Ankoppel-Zone kann (noch) aktiv gekühlt werden, oder auch passiv ein Temperatur besitzen (ungekühlt)
								//Für die Berechnung wird die max. Temperatur der Anrainer-Zone gewählt, die im Kühlfall auftritt.....d.h. bei aktiv gekühlten Zonen die Setpoint-Raumtemperatur gewählt
								deltaT_HWOC_JULY = ptheta_i - (rad_ad_zone.BoundaryCondition.UserProfile.ftheta_i_c_max + rad_ad_zone.BoundaryCondition.UserProfile.ftheta_i_c_setpoint - 2f) *0.5f;
								deltaT_HWOC_SEPT = ptheta_i - (rad_ad_zone.BoundaryCondition.UserProfile.ftheta_i_c_max + rad_ad_zone.BoundaryCondition.UserProfile.ftheta_i_c_setpoint - 2f) *0.5f;

								if (deltaT_HWOC_JULY > 0.0f)
								{
									//Temperaturdifferenzen
									pJuly.Qdot_sink_max.Q_T.fQ_T_z += pRes.fH_T_tot * deltaT_HWOC_JULY * 0.001f;
								}
								else
								{
									//Temperaturdifferenzen
									pJuly.Qdot_source_max.Q_T.fQ_T_z += pRes.fH_T_tot * deltaT_HWOC_JULY * -0.001f;
								}

								if (deltaT_HWOC_SEPT > 0.0f)
								{
									pSept.Qdot_sink_max.Q_T.fQ_T_z += pRes.fH_T_tot * deltaT_HWOC_SEPT * 0.001f;
								}
								else
								{
									pSept.Qdot_source_max.Q_T.fQ_T_z += pRes.fH_T_tot * deltaT_HWOC_SEPT * -0.001f;
								}

								break;
							#endregion
							#region Adjacent_external_atmosphere
							case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.ExternalAir:
								if (deltaT_HWOC_JULY > 0.0f)
								{
									pJuly.Qdot_sink_max.Q_T.fQ_T_e += pRes.fH_T_tot * deltaT_HWOC_JULY * 0.001f;
								}
								else
								{
									pJuly.Qdot_source_max.Q_T.fQ_T_e += pRes.fH_T_tot * deltaT_HWOC_JULY * -0.001f;
								}
							
								if (deltaT_HWOC_SEPT > 0.0f)
								{
									pSept.Qdot_sink_max.Q_T.fQ_T_e += pRes.fH_T_tot * deltaT_HWOC_SEPT * 0.001f;
								}
								else
								{
									pSept.Qdot_source_max.Q_T.fQ_T_e += pRes.fH_T_tot * deltaT_HWOC_SEPT * -0.001f;
								}
								break;
							#endregion
							#region adjacent_zone
							case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.adjacent_zone:
								rad_ad_zone = part.GetAdjacentZone(pZone.strObjectID);

								if (rad_ad_zone == null)
								{
									break;
								}

								//Achtung, ich kann nicht rad_ad_zone.P2Results.Theta_u_h.theta_u_h_beh nutzen, da diese Information zu diesem Zeitpunkt (beim Berechnen einer anderen Zone) nicht zur Verfügung steht
								deltaT_HWOC_JULY = ptheta_i -  ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)rad_ad_zone.P2Results.Theta_u_c.theta_u_c_Max_CoolingPower_July).fValue;
								deltaT_HWOC_SEPT = ptheta_i -  ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)rad_ad_zone.P2Results.Theta_u_c.theta_u_c_Max_CoolingPower_September).fValue;

								if (deltaT_HWOC_JULY > 0.0f)
								{
									pJuly.Qdot_sink_max.Q_T.fQ_T_u += pRes.fH_T_tot * deltaT_HWOC_JULY * 0.001f;
								}
								else
								{
									pJuly.Qdot_source_max.Q_T.fQ_T_u += pRes.fH_T_tot * deltaT_HWOC_JULY * -0.001f;
								}

								if (deltaT_HWOC_SEPT > 0.0f)
								{
									pSept.Qdot_sink_max.Q_T.fQ_T_u += pRes.fH_T_tot * deltaT_HWOC_SEPT * 0.001f;
								}
								else
								{
									pSept.Qdot_source_max.Q_T.fQ_T_u += pRes.fH_T_tot * deltaT_HWOC_SEPT * -0.001f;
								}

								break;
							#endregion
							#region  Adjacent_ground
							case DIN18599DataModel.DIN18599Enumerations.P2Enums.AdjacentTo.Adjacent_ground:

								DIN18599DataModel.P2HeatingCooling.P2HeatTransmissionCoefficientDIN13370 pHeatTransferToGround = part.HeatTransferToGroundProperty;


								//Neu für EnEV2009 (ISO 13370)
								if (pForEnEV09)
								{
									if (pBuild.IsReferenceBuilding)
									{
										pHeatTransferToGround = part.HeatTransferToGroundProperty_ReferenceBuilding;		
									}
								}

								//Hartcodiert montag
								//Einfache kapazität zum Anrainer ist auch negativ (ja wirklich) (zum Boden weil Winter)
								if (pdeltaTJuly > 0.0f)
								{
									pJuly.Qdot_sink_max.Q_T.fQ_T_s += pHeatTransferToGround.fL_s * pdeltaTJuly * 0.001f;
								}
								else
								{
									pJuly.Qdot_sink_max.Q_T.fQ_T_s += pHeatTransferToGround.fL_s * pdeltaTJuly * -0.001f;
								}

								if (pdeltaTSept > 0.0f)
								{
									pSept.Qdot_sink_max.Q_T.fQ_T_s += pHeatTransferToGround.fL_s * pdeltaTSept * 0.001f;
								}
								else
								{
									pSept.Qdot_sink_max.Q_T.fQ_T_s += pHeatTransferToGround.fL_s * pdeltaTSept * -0.001f;
								}
								break;
							#endregion
						}//switch
					}
				}
			}

		//	Gem ISO 13790 eingearbeitet	

			pJuly.Qdot_source_max.Q_T.fQ_T_WB = pZone.P2Results.H_T_c.fH_T_WB * pdeltaTJuly * 0.001f;
			pSept.Qdot_source_max.Q_T.fQ_T_WB = pZone.P2Results.H_T_h.fH_T_WB * pdeltaTSept * 0.001f;

		}



		/***********************************************************************
		Lüftung zur Dimensionierung
			Hier werden die Fälle abfangen, bei denen durch Lüftung gekühlt werden kann
			Das ist der Fall sobalf T außen kleiner ist als die Innentemperatur
			Da hier aber ohne Sonne gepanscht wird (Dimensioniert) kann einfach mit dem fix eingegebenen Wert der Stunden und der Temperaturdifferenz
			gerechnet werden.
			ACHTUNG alles stundenweise bei der Umrechnung in Wh! daraus folgt dass man nur eine Stunde ab ein/zurechnen kann
		*/
		protected internal void CalculateHeatTransferVentilationForMaxCoolingLoad(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuild
			, DIN18599DataModel.P0GeneralModel.P0Zone pZone, float ptheta_i, float ptheta_e_jul, float pdeltaTJuly
			, DIN18599DataModel.P2HeatingCooling.P2NetEnergyMaximumCoolingPowerCase pJuly, float ptheta_e_sept
			, float pdeltaTSept, DIN18599DataModel.P2HeatingCooling.P2NetEnergyMaximumCoolingPowerCase pSept)
		{
		
			float tempWert;

			DIN18599DataModel.P2HeatingCooling.P2HeatTransferCoefficientVentilation tempTransferCoefficientVentilation 
				= pZone.P2Results.Qdot_c_max.H_V;


			#region Infiltration
			// The infiltration air change is n50 times the wind-shielding factor. H = n * V *
			// 0.34, for example 0.07 * 500 m³ * 0.34 = 11.9 W/K.
			tempTransferCoefficientVentilation.H_V_inf.fn_inf = pZone.ResultsParameterZone.fn_50 * pZone.ResultsParameterZone.fe_wind;

			tempWert = tempTransferCoefficientVentilation.H_V_inf.fn_inf * pZone.ResultsParameterZone.fV * 0.34f;
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)tempTransferCoefficientVentilation.H_V_inf).fValue = tempWert;

			//July
			if (pdeltaTJuly > 0.0f)
			{
				pJuly.Qdot_sink_max.Q_V.fQ_V_inf = tempWert * pdeltaTJuly * 0.001f;
			}
			else
			{
				pJuly.Qdot_source_max.Q_V.fQ_V_inf = tempWert * pdeltaTJuly * -0.001f;
			}

			//Sept
			if (pdeltaTSept > 0.0f)
			{
				pSept.Qdot_sink_max.Q_V.fQ_V_inf = tempWert * pdeltaTSept * 0.001f;
			}
			else
			{
				pSept.Qdot_source_max.Q_V.fQ_V_inf = tempWert * pdeltaTSept * -0.001f;
			}

			#endregion
			#region Fenster
			// The window air change is fixed at 0.1 for every zone in the cooling design case.
			tempTransferCoefficientVentilation.H_V_win.fn_win =  0.1f; //Annahme: 0,1 Wechsel pro Tag...ist fest! für alle!

			tempWert = tempTransferCoefficientVentilation.H_V_win.fn_win * pZone.ResultsParameterZone.fV* 0.34f;
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)tempTransferCoefficientVentilation.H_V_win).fValue = tempWert;

			//July
			if (pdeltaTJuly > 0.0f)
			{
				pJuly.Qdot_sink_max.Q_V.fQ_V_win = tempWert * pdeltaTJuly * 0.001f;
			}
			else
			{
				pJuly.Qdot_source_max.Q_V.fQ_V_win = tempWert * pdeltaTJuly * -0.001f;
			}

			//Sept
			if (pdeltaTSept > 0.0f)
			{
				pSept.Qdot_sink_max.Q_V.fQ_V_win = tempWert * pdeltaTSept * 0.001f;
			}
			else
			{
				pSept.Qdot_source_max.Q_V.fQ_V_win = tempWert * pdeltaTSept * -0.001f;
			}
			#endregion
			#region Lüftung Zwischen Zonen
			//Zonen-Zonen Interrelations durchgehen wegen Innentemperaturen

			//Ventilating-Elementen heraussuchen
			DIN18599DataModel.P2HeatingCooling.P2ZoneInterrelationElement[] allElementsForVentilation = pBuild.ZoneInterrelation.GetAllZoneInterrelationElementsForVentilation (pZone.strObjectID);

			if (allElementsForVentilation != null)
			{
				foreach(DIN18599DataModel.P2HeatingCooling.P2ZoneInterrelationElement element in allElementsForVentilation)
				{
					// Zone-to-zone air exchange counts only when the cooling setpoints differ by
					// more than 4 K.
					if  (element.fTemperatureDifference_SetPointTemperatures_Cooling > 4.0f)
					{
						DIN18599DataModel.P0GeneralModel.P0Zone otherZone = pBuild.GetZone(element.GetOtherZoneID(pZone.strObjectID));

						//Auf den ersten Blick macht es für KUEH und LUEft wenig Sinn bei dF = 4k zu filtern, aber der Wert hat schon seine Berechtigung
						//Dieser Wert wird von mechanischer Lüftung nur überschritten, wenn ein anderer interner/externer Lastfall außen ist. Zuvor (bei kleineren Temp.Unterschiede der Regelgrößen)
						//dringe ich nur in den GT des Bilanzraumes ein.


						tempWert = tempTransferCoefficientVentilation.H_V_z.fn_z_ZUL *pZone.ResultsParameterZone.fV* 0.34f;

						float deltaT_HWOC_JULY;

						//Temperatur der anderen Zone (auch AlgorithmusBestimmung in vor Transfer-Teil)
						//wenn die nebenanliegende Zone als "gekühlt" bekannt ist (andere ENEV-Berechnung ist eingeklinkt) dann muss das Delta aus
						//der anderen zonen temp raus (zonenweise)
						if (otherZone.ResultsParameterZone.IsCooled)
						{
							deltaT_HWOC_JULY = ptheta_i - otherZone.P2Results.Qdot_c_max.ftheta_i_c_max_d;
						}
						else 
						{
							// When the non-cooled neighbour meets the summer heat-protection
							// criterion, its difference is set to 0. That adds zero through the
							// source branch.
							if (otherZone.bSummerlyHeatProtectionAccordingDIN4108_2Fullfilled)
							{
								deltaT_HWOC_JULY = 0f; //if we have have enough heat protection in the non-heated/non-cooled zone, we should calculate like we are into non-heated zone
							}
							else
							{
								//Achtung, andere Zone kann auch gekühlt werden...dann ist diese Information (obwohl aktuell berechnet) im aktuellen Berechnungsaufruf nicht verfügbar...muss also je nachdem aus unterschiedliche ort bezogen werden
								deltaT_HWOC_JULY = ptheta_i - (otherZone.BoundaryCondition.UserProfile.ftheta_i_c_max + otherZone.BoundaryCondition.UserProfile.ftheta_i_c_setpoint - 2.0f) * 0.5f;

							}


							//Temperaturdifferenzen
							if (deltaT_HWOC_JULY > 0.0f)
							{
								pJuly.Qdot_sink_max.Q_V.fQ_V_z += tempWert * deltaT_HWOC_JULY * 0.001f;
								//Temperaturdifferenzen
								pSept.Qdot_sink_max.Q_T.fQ_T_z += tempWert * deltaT_HWOC_JULY * 0.001f;
							}
							else
							{
								pJuly.Qdot_source_max.Q_T.fQ_T_z += tempWert * deltaT_HWOC_JULY * -0.001f;
								//Temperaturdifferenzen
								pSept.Qdot_source_max.Q_T.fQ_T_z += tempWert * deltaT_HWOC_JULY * -0.001f;
							}
					
						}
					}
				}
			}

			
			#endregion
			
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)tempTransferCoefficientVentilation).AddUp();
		}

		/// <summary>
		/// Kühlzeit zur Dimensionierung
		/// </summary>
		/// <param name="pBuilding">The pointer building.</param>
		/// <param name="pZone">The pointer zone.</param>
		protected internal void CalculateCoolingTime(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding, DIN18599DataModel.P0GeneralModel.P0Zone pZone)
		{

			// Uncooled zones return early and keep their existing time values.
			if (!pZone.ResultsParameterZone.IsCooled)
			{
				return;
			}

			DIN18599DataModel.P2HeatingCooling.P2NetEnergyAnnual tempQ_c_b_a = pZone.P2Results.Q_c_b_a;

			float fQdot_c_max_res = pZone.P2Results.Qdot_c_max.fQdot_c_max_res;

			float fQ_nutz_final_M = 0;
			float t_x_mon;

			//Viel berücksichtigung von abgeschaltetem Betrieb oder auch Betrieb außerhalb der Normalbetriebszeiten
			//nicht noch die Formel zur dynamik anwenden
			//Nur bei aktivierter Kühlung werden auch die Kühlzeiten berücksichtigt
			float fQuotientLimit = 0.15f; //According to EN ISO 13790 Nomenclature of used variables: min value of function of dynamic parameters
			float fNonOperatingPeriod_h_a;
			if (pZone.bCoolingAlsoOutsideOperatingTimes)
			{
				fNonOperatingPeriod_h_a = 24.0f;
			}
			else
			{
				// The daily operating hours divide the monthly energy below. A value of zero with
				// a non-zero load gives infinity or NaN.
				fNonOperatingPeriod_h_a = pZone.BoundaryCondition.UserProfile.ft_v_op_d;//is a float and divider below!!
			}

			if (pZone.bCoolingSystemIsDemandDependent)
			{
				if (pZone.ResultsParameterZone.bIsNonResidentialZone && pZone.ResultsParameterZone.IsCooledByACSystem)
				{
					//KFM bedarfsgesteuert=Anlage taktet
					fQuotientLimit = 0.6f;
				}
				else
				{
					fQuotientLimit = 0.3f; 
				}
			}



			//Kühlzeiten nach Monaten
			for (short iDIN18599_5_month1to12=0; iDIN18599_5_month1to12<12; iDIN18599_5_month1to12++)
			{
				float tempVal;			
				if (fQdot_c_max_res > 0.0001f)
				{
					//Nutzenergie
					fQ_nutz_final_M = ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)tempQ_c_b_a.Q_b_mth[iDIN18599_5_month1to12].Q_b_nutz).fValue / (fQdot_c_max_res * fNonOperatingPeriod_h_a);
					//für die formel 24 / 48 Stunden maßgeblich ( duch gleiche monate ergibt es sich)// d.h. fQdot_l_max in KW,123 in Stunden
					if (fQ_nutz_final_M > fQuotientLimit)
					{
						// Above the limit, each usage day counts with the full daily hours. For
						// example, 20 days * 12 h = 240 h. A ratio of half the limit gives 120 h.
						tempVal = pZone.ResultsParameterZone.d_nutz[iDIN18599_5_month1to12] * fNonOperatingPeriod_h_a; //Nach Excel ohne 0.7
					}
					else
					{
						tempVal = pZone.ResultsParameterZone.d_nutz[iDIN18599_5_month1to12] * fNonOperatingPeriod_h_a
							* fQ_nutz_final_M / fQuotientLimit;//ohne 0.7
					}
				}
				else
				{
					tempVal = 0.0f;
				}

				tempQ_c_b_a.t_x_nutz[iDIN18599_5_month1to12] = tempVal;
				tempQ_c_b_a.t_x[iDIN18599_5_month1to12] = tempVal;


				// The standby period counts only when cooling is not switched off outside
				// operating times. Otherwise the standby hours are 0 and t_x holds only the usage
				// hours.
				if (!pZone.bCoolingSwitchedOffWhileNonOperatingTimes)
				{//Bei nicht abgeschaltetem Betrieb muss auch die Kühlenergie Nicht-Wohngebäude mit betrachtet werden.

					if (fQdot_c_max_res > 0.0001f)
					{
						//Wärmebereitstellungsenergie
						//für die formel 24 / 48 Stunden maßgeblich // d.h. fQdot_l_max in KW,123 in Stunden
						fQ_nutz_final_M = ((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)tempQ_c_b_a.Q_b_mth[iDIN18599_5_month1to12].Q_b_we).fValue / (fQdot_c_max_res * fNonOperatingPeriod_h_a);

						if (fQ_nutz_final_M > fQuotientLimit)
						{
							tempVal = pZone.ResultsParameterZone.d_we[iDIN18599_5_month1to12] * fNonOperatingPeriod_h_a;
						}
						else
						{
							tempVal = pZone.ResultsParameterZone.d_we[iDIN18599_5_month1to12] * fNonOperatingPeriod_h_a * fQ_nutz_final_M / fQuotientLimit;
						}
					}
					else
					{
						tempVal = 0.0f;
					}

					tempQ_c_b_a.t_x_we[iDIN18599_5_month1to12] = tempVal;
					tempQ_c_b_a.t_x[iDIN18599_5_month1to12] += tempVal;
				}
				else
				{
					tempQ_c_b_a.t_x_we[iDIN18599_5_month1to12] = 0.0f;
				}
			}

			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)tempQ_c_b_a.t_x_nutz).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)tempQ_c_b_a.t_x_we).AddUp();
			((DIN18599DataModel.P0GeneralModel.P0ResultsBaseClass)tempQ_c_b_a.t_x).AddUp();
		}
	}
}
