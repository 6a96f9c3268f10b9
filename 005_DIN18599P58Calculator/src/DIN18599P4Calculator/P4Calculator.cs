using System;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using System.Runtime.InteropServices;
using DIN18599DataModel.P4Lighting;
using BeldeRen;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599P4Calculator
{
	/// <summary>
	/// Container class for calculation of DIN 18599 Part 4. The class invokes the specialized calculation classes.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class P4Calculator : IDIN18599P4Calculator
	{
		internal P4ArtificialLightingCalculator m_ArtificialLightingCalculator;
		internal P4DaylightCalculator m_DaylightCalculator;
		internal P4CheckConsistency m_CheckConsistency;
		internal P4ExpenditureFactor m_CalcExpenditureFactor;
		internal AdditionalInterfaces theAdditionalInterfaces;

		/// <summary>
		/// Share of the year per month, e.g. 31 / 365 ≈ 0.0849, turning annual hours into monthly
		/// energy. The factor 0.001 converts Wh to kWh.
		/// </summary>
		float[] FractionDaysPerMonth = new float[12];

		/// <summary>
		/// Public constructor
		/// </summary>
		/// <param name="pAdditionalInterfaces">Additional interfaces</param>
		public P4Calculator(AdditionalInterfaces pAdditionalInterfaces) : base()
		{
			theAdditionalInterfaces = pAdditionalInterfaces;

			// Filled before any calculation, since Calculate_Q_LPerLightingDomain reads it per
			// month.
			for (int i = 0; i < 12; i++)
				FractionDaysPerMonth[i] = (float)Utilities.GetDaysPerMonth()[i] / 365;

			m_ArtificialLightingCalculator = new P4ArtificialLightingCalculator(theAdditionalInterfaces);
			m_DaylightCalculator = new P4DaylightCalculator(theAdditionalInterfaces);
			m_CheckConsistency = new P4CheckConsistency(theAdditionalInterfaces);
			m_CalcExpenditureFactor = new P4ExpenditureFactor(theAdditionalInterfaces);
		}

		/// <summary>
		/// Key method for calculation of electricity demand of artificial lighting. Results are stored in the building data model.
		/// </summary>
		/// <param name="pBuild">The building</param>
		/// <param name="l_ZO">The zone</param>
		/// <param name="pForEnEV">Boolean parameter. If <c>true</c> daylight is not calculated. Otherwise it is.</param>
		/// <param name="pForEnEV07">Boolean parameter. If <c>true</c> daylight is not calculated. Otherwise it is.</param>
		protected internal virtual void Calculate_Q_L(DIN18599Building pBuild, P0Zone l_ZO, bool pForEnEV, bool pForEnEV07)
		{
			// Zones without lighting domains, or residential zones, keep their lighting results
			// untouched.
			if (l_ZO.LightingDomains == null || l_ZO.LightingDomains.Count == 0)	//	no lighting domains in zone
				return;

			if (!l_ZO.ResultsParameterZone.bIsNonResidentialZone)	// update R_6 03/2011
				return;
			

			foreach(P4LightingDomain l_LD in l_ZO.LightingDomains.Values)
			{
				Calculate_Q_LPerLightingDomain(pBuild, l_ZO, l_LD, pForEnEV, pForEnEV07);
			}

			// Update of the zone results
			l_ZO.P4LightingResults.Q_l_b.AddUp();
			// The loop only adds monthly values, so the yearly totals are summed afterwards. Zone
			// monthly values are accumulated with +=, so they must be reset before this runs.
			l_ZO.P4LightingResults.Q_l_f.AddUp();
		}

		/// <summary>
		/// Key method for calculation of electricity demand of one lighting domain. Results are stored in the building data model.
		/// </summary>
		/// <param name="pBuild">The building</param>
		/// <param name="l_ZO">The zone</param>
		/// <param name="l_LD">The lighting domain</param>
		/// <param name="pForEnEV">Boolean parameter. If <c>true</c> daylight is not calculated. Otherwise it is.</param>
		/// <param name="pForEnEV07">Boolean parameter. If <c>true</c> daylight is not calculated. Otherwise it is.</param>
		protected internal void Calculate_Q_LPerLightingDomain(DIN18599Building pBuild, P0Zone l_ZO, P4LightingDomain l_LD, bool pForEnEV, bool pForEnEV07)
		{
			float[] l_July				= new float[12];
			float rA_kTL_div_ATL					= 0.0f;
			// The result of one typical room is multiplied with the number of typical rooms.
			short l_multiplier = 1;

			m_ArtificialLightingCalculator.CalculateArtificialLighting(l_LD);

			if (l_LD.enumMode == P4LDMode.ExternallySetMonthlyFactors)
			{
				l_July = Calculate_Ql_If_AtlandFTLareCalculated_External(pBuild, l_ZO, l_LD);
			}
			else
			{
				//  Daylight
				m_DaylightCalculator.CalculateDaylight(pBuild, l_ZO, l_LD, pForEnEV, pForEnEV07);
				// Must run after CalculateDaylight, which sets the fA_TL and daylight areas read
				// here.
				l_July = GetMonthlyPartialLoadFactorDaylight(l_ZO, l_LD);
			}

			//	Preference conditioning owing to lack of daylight (präferenzbedingte Konditionierung wegen Tageslichtmangel) Formula 57
			l_LD.ResultsParameterLightingDomain.fC_Prae_kon = theAdditionalInterfaces.theP4MethodParameters.fC_Prae_kon(l_LD.LightingControl.enumC_prae_kon, l_LD.fC_A, l_ZO.BoundaryCondition.UserProfile.strObjectID);

			//	Modification factor for t_eff with respect to preference-related conditioning depending on technical usefulness and daylight utilization (Abminderungsfaktor für t_eff in Bezug auf die präferenzbedingte Konditionierung in Abhängigkeit von technischer Nutzbarkeit und Tageslichtnutzung)
			rA_kTL_div_ATL = 1.0f - l_LD.fC_A * l_LD.ResultsParameterLightingDomain.fC_Prae_kon;

			l_LD.t_eff_Tag_KTl	= l_LD.ft_Tag * rA_kTL_div_ATL;
			l_LD.t_eff_Nacht	= l_LD.ft_Nacht * rA_kTL_div_ATL;

			l_multiplier = l_LD.sMultiplierForTypicalRooms;

			// A zero or negative room count would zero or negate the result, so it is clamped to
			// 1.
			if(l_multiplier < 1)	//	check correctness of input 
				l_multiplier = 1;

			// For each month
			for (int i=0; i<12; i++)
			{
				// Daylit-area effective day hours are scaled monthly by l_July, which holds
				// partial-load factors or externally set light factors. Night hours and the
				// non-daylit area get no monthly scaling.
				l_LD.t_eff_Tag_Tl[i]	= l_LD.ft_Tag * l_July[i] * rA_kTL_div_ATL;

				// Calculation of the electricity the artificial lighting demands monthly (Berechnung des monatlich für die künstliche Lichtbeleuchtung benötigten Stroms) -- Formula 56
				l_LD.ResultsParameterLightingDomain.ResultEnergy.Q_l_b.fValues[i] = l_LD.ResultsParameterLightingDomain.ResultEnergy.Q_l_f.fValues[i]
					= l_multiplier * 0.001f * FractionDaysPerMonth[i] * l_LD.fF_t * l_LD.fp *
					(l_LD.fA_TL * (l_LD.t_eff_Tag_Tl[i] + l_LD.t_eff_Nacht) + 
 					l_LD.fA_k_TL * (l_LD.t_eff_Tag_KTl + l_LD.t_eff_Nacht)) * l_LD.ResultsParameterLightingDomain.fF_KL;

				// Update l_ZO results
				l_ZO.P4LightingResults.Q_l_b.fValues[i] += l_LD.ResultsParameterLightingDomain.ResultEnergy.Q_l_b.fValues[i];
				// Adds onto the zone's monthly values, which rely on a prior reset. Repeated calls
				// without one would double count.
				l_ZO.P4LightingResults.Q_l_f.fValues[i] += l_LD.ResultsParameterLightingDomain.ResultEnergy.Q_l_f.fValues[i];

			}

			// Update of the lighting domain results
			l_LD.ResultsParameterLightingDomain.ResultEnergy.Q_l_b.AddUp();
			l_LD.ResultsParameterLightingDomain.ResultEnergy.Q_l_f.AddUp();
		}

		/// <summary>
		/// Calculation of electricity demand if the input monthly factors are used.
		/// </summary>
		/// <param name="pBuild">the building</param>
		/// <param name="l_ZO">the zone</param>
		/// <param name="l_LD">the lighting domain</param>
		/// <returns></returns>
		float[] Calculate_Ql_If_AtlandFTLareCalculated_External(DIN18599Building pBuild, P0Zone l_ZO, P4LightingDomain l_LD)
		{
			//	Check threshold for equivalent surface area (Grenzwertprüfung für äquivalente Fläche)
			if (l_LD.fA_TL_design < 0.0001f)
			{
				if (theAdditionalInterfaces.theEvents != null)
					theAdditionalInterfaces.theEvents.TriggerError(pBuild.strObjectID, l_LD.strObjectID, l_LD.strName, (short)P4.P4Functions.CalculateFsResults, "P4_Calculator_Error_0007", true);
			}

			//	Check threshold for light factor (Grenzwertprüfung für Tageslichtfaktor)
			l_LD.F_TL_design.AddUp();
			// AddUp fills fValue from the monthly design factors before the threshold check.
			if (l_LD.F_TL_design.fValue < 0.0001f)
			{
				if (theAdditionalInterfaces.theEvents != null)
					theAdditionalInterfaces.theEvents.TriggerError(pBuild.strObjectID, l_LD.strObjectID, l_LD.strName, (short)P4.P4Functions.CalculateFsResults, "P4_Calculator_Error_0008", true);
			}

			//	Atl can't be greater than A
			if (l_LD.fA_TL_design > l_LD.fA)
			{
				if (theAdditionalInterfaces.theEvents != null)
					theAdditionalInterfaces.theEvents.TriggerError(pBuild.strObjectID, l_LD.strObjectID, l_LD.strName, (short)P4.P4Functions.CalculateFsResults, "P4_Calculator_Error_0009", true);
			}
			else
			{
				//  A_kTL =      whole Area - fA_TL_design
				l_LD.fA_TL	= l_LD.fA_TL_design;
				// The non-daylit area is the rest of the domain area, so fA_TL + fA_k_TL = fA.
				l_LD.fA_k_TL	= l_LD.fA - l_LD.fA_TL_design;
			}

			//	Atl was given externally
			if (theAdditionalInterfaces.theEvents != null)
				theAdditionalInterfaces.theEvents.TriggerWarning(pBuild.strObjectID, l_LD.strObjectID, l_LD.strName, (short)P4.P4Functions.CalculateQlExternal, "P4_Calculator_Warning_0004");

			//	Monthly light factor
			float[] l_July	= new float[12];
			for(int i = 0; i < 12; i++)
				l_July[i]	= l_LD.F_TL_design[i];

			return l_July;
		}


		/// <summary>
		/// Calculation of the monthly partial load factors due to daylight utilization.
		/// </summary>
		/// <param name="pZone">Zone</param>
		/// <param name="pLD">Lighting domain</param>
		/// <returns>an array of 12 floats with partial load factors for each month</returns>
		protected internal virtual float[] GetMonthlyPartialLoadFactorDaylight(P0Zone pZone, P4LightingDomain pLD)
		{
			float tmpC_TL_kon = 0.0f;
			float[] temp_Fs_Results_Df_by_M	= new float[12];
			float[] tmpMResults	= new float[12];
			float tmpAdded_F_TL_by_M = 0f;

			for(int i=0; i<12; i++)
			{
				temp_Fs_Results_Df_by_M[i]	= 0.0f;
			}

			if (pLD.fA_TL > 0.0f)
			{
				if(pLD.enumMode == P4LDMode.Simple2D)
				{
					if(pLD.alFsSubstitutesForSimple2D != null)
					{
						foreach(P4FenestrationSystemSubstituteForSimple2D l_s4fs2d in pLD.alFsSubstitutesForSimple2D)
						{
							if(l_s4fs2d.DaylightArea == null)
								continue;
							
							// The control factor depends on the penetration class, the mapped
							// maintenance illuminance and the daylight control, and is then scaled
							// by fC_TL_Vers of the same daylight area.
							tmpC_TL_kon = theAdditionalInterfaces.theP4MethodParameters.fC_TL_kon(
								l_s4fs2d.DaylightArea.iDaylightPenetrationClassification, 
								theAdditionalInterfaces.theP4MethodParameters.MapE_M(pLD.ResultsParameterLightingDomain.fE_m), 
								pLD.LightingControl.enumDaylightDependingControl) * l_s4fs2d.DaylightArea.fC_TL_Vers;

						

							// Substitutes are always passed as non-rooflights, with their own
							// orientation.
							tmpMResults = MonthlyRedistribution(pLD.strObjectID, l_s4fs2d.strObjectID, l_s4fs2d.strName, false, l_s4fs2d.ShadingSystem, tmpC_TL_kon, l_s4fs2d.enumOrientation);

							//	Daylight area of substitutes
							tmpAdded_F_TL_by_M += l_s4fs2d.DaylightArea.fA_TL;
							for(int i=0; i<12; i++)
							{
                                temp_Fs_Results_Df_by_M[i] += (1.0f - tmpMResults[i]) * l_s4fs2d.DaylightArea.fA_TL;
							}
						}
					}
				}
				else
				{
					if(pLD.ConstructionElements != null)
					{
						bool l_IsRooflight;
						foreach(P0ConstructionElement l_CE in pLD.ConstructionElements)
						{
							if (l_CE.ConsiderIncludedFenestrationSystemsForDaylightCalculation(pLD.ParentZone.strObjectID))
                            {
								if (l_CE.FenestrationSystems != null)
								{
									foreach (P0FenestrationSystem l_FS in l_CE.FenestrationSystems)
									{
										if (l_FS.DaylightArea == null)
											continue;

										// Dome and shed rooflights are the only types flagged as
										// rooflights for fny_mth. Every other fenestration system
										// counts as a façade opening.
										l_IsRooflight = false;
										if (l_FS is P0RoofLightDome)
											l_IsRooflight = true;
										if (l_FS is P0RoofLightShed)
											l_IsRooflight = true;

										tmpC_TL_kon = theAdditionalInterfaces.theP4MethodParameters.fC_TL_kon(
											l_FS.DaylightArea.iDaylightPenetrationClassification,
											theAdditionalInterfaces.theP4MethodParameters.MapE_M(pLD.ResultsParameterLightingDomain.fE_m),
											pLD.LightingControl.enumDaylightDependingControl) * l_FS.DaylightArea.fC_TL_Vers;

										// The orientation set on the construction element for this
										// calculation takes precedence. Only the preset marker
										// falls back to the element's own orientation.
										short enumOrient = l_CE.enumOptionalOrientationOfFenestrationSystemsForCalculationAccordingPart4;
										if (enumOrient == P0Orientation.vPresetInPart4)
											enumOrient = l_CE.enumOrientation;

										tmpMResults = MonthlyRedistribution(pLD.strObjectID, l_FS.strObjectID, l_FS.strName, l_IsRooflight, l_FS.ShadingSystem, tmpC_TL_kon, enumOrient);

										//	Daylight area
										tmpAdded_F_TL_by_M += l_FS.DaylightArea.fA_TL;
										for (int i = 0; i < 12; i++)
										{
                                            temp_Fs_Results_Df_by_M[i] += (1.0f - tmpMResults[i]) * l_FS.DaylightArea.fA_TL;
										}
									}
								}
							}
						}
					}
				}

				//	Calculation of the monthly partial load factor (Bestimmung des monatlichen Teillastfaktors)
				for(int i=0; i<12; i++)
				{
					// Area-weighted mean of (1 - redistributed factor) over all daylight areas. If
					// none was summed, tmpAdded_F_TL_by_M stays 0 and the result is NaN or
					// infinity. Example: 10 m² at 0.6 and 30 m² at 0.2 give (4 + 24) / 40 = 0.7.
					temp_Fs_Results_Df_by_M[i] = temp_Fs_Results_Df_by_M[i] / tmpAdded_F_TL_by_M;
				}
			}
			else	// no daylight area: daylight calculation doesn't have to be done
			{
				// A factor of 1 means no daylight reduction, so the daylit time counts in full as
				// artificial-lighting time.
				for(int i=0; i<12; i++)
				{
					temp_Fs_Results_Df_by_M[i] = 1.0f;
				}
			}
			return temp_Fs_Results_Df_by_M;
		}

		/// <summary>
		/// Calculates the monthly transmitted daylight factors through results of <c>fny_MTH</c> methods.
		/// </summary>
		/// <param name="pLD_ID">ID of the lighting domain</param>
		/// <param name="pFs_id">ID of the fenestration system</param>
		/// <param name="pFs_Name">Name of the fenestration system</param>
		/// <param name="bIsRooflight">True if the fenestration system is a rooflight system</param>
		/// <param name="pShadingSystem">Shading system of the fenestration system</param>
		/// <param name="pfC_TL">Monthly light factor</param>
		/// <param name="pOrientation">Orientation of the fenestration system</param>
		/// <returns>an array of 12 floats</returns>
		protected float[] MonthlyRedistribution(string pLD_ID, string pFs_id, string pFs_Name, 
			bool bIsRooflight, P0ShadingSystem pShadingSystem, float pfC_TL, short pOrientation)
		{
			float[] l_return = new float[12];

			float tmpAdditionalShadingFactor = 0.0f;
			int l_numberOfValuesGreaterThanOne = 0;
			short	l_shading;
			bool notYetChecked = true;

            if (pShadingSystem != null)
                l_shading = (short)pShadingSystem.iType;
            else
                l_shading = (short)P0ShadingType.Independent;

			for (int i = 0; i < 12; i++)
			{
				l_return[i] = pfC_TL * theAdditionalInterfaces.theP4MethodParameters.fny_mth(pLD_ID, pFs_id, pFs_Name, bIsRooflight, l_shading, pOrientation, (short)i);
			}
			// Redistributes any monthly value above 1 evenly over the months still below 1, so the
			// 12 values keep their sum while each is capped at 1. Example: eleven months at 0.9
			// and one at 1.22 gives an excess of 0.22, so each of the eleven gets 0.02 and all
			// twelve end at 0.92.
			while (notYetChecked)
			{
				
				notYetChecked = false;
				l_numberOfValuesGreaterThanOne = 0;
				tmpAdditionalShadingFactor = 0.0f;

				for (int i = 0; i < 12; i++)
				{
					if (l_return[i] > 1)
					{
						tmpAdditionalShadingFactor += l_return[i] - 1;
						l_return[i] = 1.0f;
						l_numberOfValuesGreaterThanOne += 1;
						notYetChecked = true;
					}
				}
				// Only months strictly below 1 receive a share. A share can push one of them above
				// 1 again, so the loop repeats until a full pass caps nothing.
				if (notYetChecked)
				{
					for (int i = 0; i < 12; i++)
					{
						if (l_return[i] < 1)
						{
							// The divisor counts only the months capped in this pass. If all 12
							// exceeded 1 it would be zero, but then no month is below 1 and the
							// division never runs.
							l_return[i] += tmpAdditionalShadingFactor / (12 - l_numberOfValuesGreaterThanOne);
						}
					}
				}
			}
			return l_return;
		}

		/// <summary>
		/// Calculation of <c>fLP_c_Pel_ref_new_norm</c> und <c>fLP_c_Pel_ref_new</c>
		/// </summary>
		/// <param name="pLD">The lighting domain</param>
		public void CalculateInstalledPowerInLightingDomain(P4LightingDomain pLD)
		{
			try
			{
				m_ArtificialLightingCalculator.CalculateArtificialLighting(pLD);
			}
			catch (System.Exception e)
			{
				// DIN18599InternalException is swallowed without a new event. Any other exception
				// is reported as a general error with its stack trace.
				if (!(e is DIN18599InternalException))
					if (theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError((short)P4.P4Functions.CalcluateInstalledPower, "general_error_0001", e.Source + ": " + e.Message + "\r\n" + e.StackTrace, false);
			}
		}

		/// <summary>
		/// Calculation of the maintenance illuminance within the zone. The values are stored in the building data model.
		/// </summary>
		/// <param name="pBuilding">The building</param>
		/// <param name="pZone">The zone</param>
		public void CheckLightingDomainAndGetParameters(DIN18599Building pBuilding, P0Zone pZone)
		{
			if (!pZone.ResultsParameterZone.bIsNonResidentialZone)	// updated R_6 03/2011
				return;

			foreach (P4LightingDomain l_LD in pZone.LightingDomains.Values)
			{
				m_CheckConsistency.CheckLightingDomainAndGetParameters(pBuilding, pZone, l_LD);
			}
		}

		/// <summary>
		/// This method calculates the area of the boundary polygon of a lighting domain.
		/// In mode <c>Simple2D</c>, <c>RF</c> and <c>ExternallySetMonthlyFactors</c> it returns -1.
		/// In all other cases the result is <c>fA</c>.
		/// </summary>
		/// <param name="pLD">The lighting domain</param>
		/// <returns>The area in square meters</returns>
		public float GetAreaOfPolygonalLightingDomain(P4LightingDomain pLD)
		{
			try
			{
				// -1 marks modes with no bounding polygon, and also any failure in the try block,
				// so callers cannot tell the two apart.
				if (pLD == null
					|| pLD.enumMode == P4LDMode.Simple2D
					|| pLD.enumMode == P4LDMode.RF
					|| pLD.enumMode == P4LDMode.ExternallySetMonthlyFactors)
					return -1f;

				m_DaylightCalculator.CheckConsistency(pLD);
				pLD.BoundingPolygon = m_DaylightCalculator.BuildBoundingPolygon(pLD, pLD.ConstructionElements);
				// fA is overwritten with the polygon area as a side effect.
				pLD.fA = pLD.BoundingPolygon.Area();
				return pLD.fA;
			}
			catch
			{
				return -1f;
			}
		}

		/// <summary>
		/// Calculation of the expenditure factor for daylight utilization in relation to the reference. The values are stored in the building data model.
		/// </summary>
		/// <param name="pBuilding">The building</param>
		/// <param name="pZone">The zone</param>
		protected internal void CalculateExpenditureFactor(DIN18599Building pBuilding, P0Zone pZone)
		{
			if (!pZone.ResultsParameterZone.bIsNonResidentialZone)	// updated R_6 03/2011
				return;

			// Reset zone overall electricity demand [kWh] for lighting
			pZone.P4LightingResults.Q_l_b.Reset();

			foreach(P4LightingDomain l_LD in pZone.LightingDomains.Values)
			{
				m_CalcExpenditureFactor.CalculateExpenditureFactor(pBuilding, pZone, l_LD);
			}
		}
	}
}
