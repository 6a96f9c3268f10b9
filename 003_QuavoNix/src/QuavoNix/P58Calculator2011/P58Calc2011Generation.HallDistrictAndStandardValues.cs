/*
 * Computes monthly results for decentral hall heaters and district heating stations, and supplies
 * default values for generator parameters whenever the input is flagged as standard. The Standard_
 * methods here return the caller's value unchanged when the standard flag is off; otherwise they
 * pick a formula from type codes, generator age and nominal output. The Calculate_ methods fill
 * twelve monthly slots of a component's result arrays: losses, recoverable losses, auxiliary
 * energy and delivered output. Errors are reported only when theAdditionalInterfaces.theEvents is
 * not null. The heat pump correction builds on Equation_B2, a Carnot COP taken from sink and
 * source temperatures in degrees Celsius.
 */
using System;
using System.Linq;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.DIN18599Enumerations;
using static DIN18599DataModel.DIN18599Enumerations.P58Enums;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599P58Calculator;

namespace QuavoNix.P58Calculator2011
{
	partial class P58Calc2011Generation : DIN18599P58Calculator.P58CalculatorGeneration
	{
		/// <summary>
		/// The cast of pGenerator.Generator runs before the component type check, so it must hold a
		/// P5HeatGeneratorHallHeatingDecentral or the cast throws. If the component is not a hall
		/// heating component, only error 0029 is raised and no monthly results are written.
		/// Efficiency is chosen in this order: a given design value, then a month-dependent formula
		/// for two warm-air types, then a table value.
		/// </summary>
		protected internal override void Calculate_HallDecentral_heating(P58HeatGeneratorComponent pGenerator, P5OperatingData pOP)
		{
			P5HeatGeneratorHallHeatingDecentral generator = (P5HeatGeneratorHallHeatingDecentral) pGenerator.Generator;
			if (pGenerator is P58HeatGeneratorHallHeatingComponent)
			{
				P58HeatGeneratorHallHeatingComponent GeneratorDecentral = (P58HeatGeneratorHallHeatingComponent) pGenerator;
				// Any design efficiency above -0.5 counts as given and is used for all twelve
				// months; values at or below -0.5 fall through to the standard paths.
				if (generator.feta_h_gen_design > -0.5f)  // Equation B1
				{
					GeneratorDecentral.Eta_h_gen.SetConstantValues(generator.feta_h_gen_design);
					GeneratorDecentral.Eta_h_gen.AddUpAverage();
				}
				else
				{
					if ((generator.enumHallDecentralType == (short)EnumHallDecentralType.WarmAir) && ((generator.enumHallDecentralTypeDetailed == (short)EnumHallDecentralTypeDetailed.WarmAirDisplacementFloorWallHeightGreater5) || (generator.enumHallDecentralTypeDetailed == (short)EnumHallDecentralTypeDetailed.WarmAirWallHeighbiggerThan4_5m)))
					{
						// These assignments overwrite the generator's stored fields, so any values
						// entered there are replaced before the formula below reads them.
						generator.fV_Abluft_spez = 10; // Feste Werte lt. DIN/ TS 18599-5 in Anlehnung an VDI 2067 Beiblatt 23:2008-12
						generator.fc_p_Abluft = 0.00034f;
						switch (generator.enumHallDecentralTypeDetailed)
						{
							case (short)EnumHallDecentralTypeDetailed.WarmAirWallHeighbiggerThan4_5m:
								generator.ff_LR = 0.985f;
								break;
							case (short)EnumHallDecentralTypeDetailed.WarmAirDisplacementFloorWallHeightGreater5:
								generator.ff_LR = 1.015f;
								break;
						}
						float RoomHeight;
						// A room height of zero or less on the generator falls back to the zone
						// height from the operating data.
						if (generator.fRoomHeight <= 0)
							RoomHeight = pOP.fh_R;
						else
							RoomHeight = generator.fRoomHeight;
						for (short i = 0; i < 12; i++)
						{
							// Example with ff_LR 0.985, room height 8, set temperature 18 and
							// outdoor 2: 0.25*8 + 18 - 2 - 2 = 16, and 10*0.00034*16 = 0.0544,
							// giving 0.9306. With ff_LR 1.015 and a small temperature term the
							// result can pass 1 and is capped there.
							GeneratorDecentral.Eta_h_gen[i] = Math.Min(generator.ff_LR - (generator.fV_Abluft_spez * generator.fc_p_Abluft) * (0.25f * RoomHeight + pOP.ftheta_i_h_soll - 2 - pOP.Monthly[i].ftheta_e), 1);
						}
						GeneratorDecentral.Eta_h_gen.AddUpAverage();
					}
					else
					{
						// Relies on the numeric order of EnumHallDecentralTypeDetailed: only
						// detailed types ordered before LightRadiationIndirectExhaust have a table
						// value.
						if (generator.enumHallDecentralTypeDetailed < (short)EnumHallDecentralTypeDetailed.LightRadiationIndirectExhaust)
						{
							float Eta_h_gen = theAdditionalInterfaces.theP58MethodParameters.Get_eta_h_gen(generator.enumHallDecentralType, generator.enumHallDecentralTypeDetailed);

							if (Eta_h_gen < 0)
								if (theAdditionalInterfaces.theEvents != null)
									theAdditionalInterfaces.theEvents.TriggerError(generator.strObjectID, generator.strName, (short)AddType.Generator, "P58_Calculator_Error_0030", "Kombination nicht erlaubt nach Tabelle 50", true);

							// Anpassung bei Abweichung von Normleistung (DIN/TS 18599-5 Korr. 2:2008-08)
							if (!pGenerator.bQdot_N_Standard && (generator.enumHallDecentralType != (short)EnumHallDecentralType.WarmAir))
							{
								// Applies only for a non-standard nominal output on heaters other
								// than warm air. Below 25 the table value drops by 0.01, above 50
								// it rises by 0.01, and from 25 to 50 it stays unchanged. Example:
								// 0.93 at 20 becomes 0.92.
								if (pGenerator.fQdot_N < 25)
									Eta_h_gen -= 0.01f; // -0.01
								if (pGenerator.fQdot_N > 50)
									Eta_h_gen += 0.01f; // +0.01
							}

							GeneratorDecentral.Eta_h_gen.SetConstantValues(Eta_h_gen);
							GeneratorDecentral.Eta_h_gen.AddUpAverage();
						}
						else
						{
							if (theAdditionalInterfaces.theEvents != null)
								theAdditionalInterfaces.theEvents.TriggerError(generator.strObjectID, generator.strName, (short)AddType.Generator, "P58_Calculator_Error_0030", "enumHallDecentralTypeDetailed must not be LightRadiationIndirectExhaust for WarmAir or DarkRadiation", true);
						}
					}
				}
				// Calculation of eta_gen, Q_I_x, Q_x_aux
				for (short i = 0; i < 12; i++)
				{
					// Loss = (ff_HsHi / eta - 1) * monthly output. Example: ff_HsHi 1.11, eta 0.93
					// and output 1000 give (1.1935 - 1) * 1000 = 193.5.
					pGenerator.ResultsEnergy.fQ_x[i] = (pGenerator.ff_HsHi / GeneratorDecentral.Eta_h_gen[i] - 1) * pOP.Monthly[i].fQ_x_outg;
					// This generator type contributes no recoverable losses and no auxiliary
					// energy.
					pGenerator.ResultsEnergy.fQ_I_x[i] = 0;
					pGenerator.ResultsEnergy.fQ_x_aux[i] = 0;
					// The generator delivers exactly the monthly heat demand handed over in the
					// operating data.
					pGenerator.fQ_outg_g[i] = pOP.Monthly[i].fQ_x_outg;
					pGenerator.fQ_outg_h_g[i] = pOP.Monthly[i].fQ_x_outg;
				}
			}
			else if (theAdditionalInterfaces.theEvents != null)
				theAdditionalInterfaces.theEvents.TriggerError(pGenerator.strObjectID, pGenerator.strName, (short)AddType.Generator, "P58_Calculator_Error_0029", "", true);
		}

		/// <summary>
		/// pOP is cast to P5OperatingData for heating and to P8OperatingData for DHW, so it must
		/// match pType. Losses scale a station loss coefficient by temperature difference and the
		/// share of the year in each month.
		/// </summary>
		protected internal override void Calculate_District_heating_DHW(P58HeatGeneratorDistrictComponent pDistrict, P58OperatingData pOP, HeatingDHW pType)
		{
			int[] DaysPerMonth = new int[12];
			DaysPerMonth = Utilities.GetDaysPerMonth();

			P5OperatingData TypeHeating;
			P8OperatingData TypeDHW;

			if ((pType == HeatingDHW.heating) && (pDistrict.LinkedGenerator != null))
			{
				// Example: station 80 and linked generator 120 give 120. DHW, or heating without a
				// linked generator, uses the station's own nominal output.
				pDistrict.fphi_DS = Math.Max(pDistrict.fQdot_N, pDistrict.LinkedGenerator.fQdot_N);  // Equation Annex K.1
			}
			else
				pDistrict.fphi_DS = pDistrict.fQdot_N;
			
			switch (pType)
			{
				case HeatingDHW.heating:
					TypeHeating = (P5OperatingData)pOP;
					for (short i = 0; i < 12; i++)
					{
						// A monthly circuit temperature at or below 0.0001 counts as missing, and
						// the set indoor temperature is used in its place.
						if (TypeHeating.Monthly[i].ftheta_HK_UESV > 0.0001f)
						{
							pDistrict.Theta_sek_DS[i] = TypeHeating.Monthly[i].ftheta_HK_UESV;
						}
						else
						{
							pDistrict.Theta_sek_DS[i] = TypeHeating.ftheta_i_h_soll;
						}
					}
					break;
				case HeatingDHW.DHW:
					pDistrict.Theta_sek_DS.SetConstantValues(theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_storage());
					break;
			}
			// The loop below reads fH_DS and Theta_DS, which this method does not set itself, so
			// they come from this call or from earlier state. Theta_sek_DS must therefore be
			// filled first.
			Parameter_DistrictHeatingDHW(pDistrict, pDistrict.Theta_sek_DS);

			for (short i = 0; i < 12; i++)
			{
				switch (pType)
				{
					case HeatingDHW.heating:
						TypeHeating = (P5OperatingData)pOP;
						// Example: fH_DS 2.0, Theta_DS 60, ambient 20 and 31 days give 2.0 * 40 *
						// 31 / 365 = 6.79. All of this loss is counted as recoverable.
						pDistrict.ResultsEnergy.fQ_x[i] = pDistrict.fH_DS * (float)(pDistrict.Theta_DS[i] - pDistrict.AmbientTemperature.ftheta_i[i]) * (float)DaysPerMonth[i] / 365;
						pDistrict.ResultsEnergy.fQ_I_x[i] = pDistrict.ResultsEnergy.fQ_x[i];
						pDistrict.fQ_outg_g[i] = TypeHeating.Monthly[i].fQ_x_outg;
						pDistrict.fQ_outg_h_g[i] = TypeHeating.Monthly[i].fQ_x_outg;
						break;
					case HeatingDHW.DHW:
						TypeDHW = (P8OperatingData)pOP;
						// With a linked generator the station's DHW losses and auxiliary energy
						// are set to zero here, and only the output share is recorded.
						if (pDistrict.LinkedGenerator == null) // no generator
						{
							pDistrict.ResultsEnergy.fQ_x[i] = pDistrict.fH_DS * (float)(pDistrict.Theta_DS[i] - pDistrict.AmbientTemperature.ftheta_i[i]) * (float)DaysPerMonth[i] / 365;
							pDistrict.ResultsEnergy.fQ_I_x[i] = pDistrict.ResultsEnergy.fQ_x[i];
						}
						else
						{
							pDistrict.ResultsEnergy.fQ_x[i] = 0;
							pDistrict.ResultsEnergy.fQ_x_aux[i] = 0;
							pDistrict.ResultsEnergy.fQ_I_x[i] = 0;
						}
						pDistrict.fQ_outg_g[i] = TypeDHW.Monthly[i].fQ_w_outg;
						pDistrict.fQ_outg_w_g[i] = TypeDHW.Monthly[i].fQ_w_outg;
						break;
				} // switch
				//calculation of aux energy 
				if (pDistrict.bControlInsideStation)
				{
					if ((pType == HeatingDHW.DHW) && (pDistrict.LinkedGenerator != null))
					{
						pDistrict.ResultsEnergy.fQ_x_aux[i] = 0;
					}
					else
					{ 
						pDistrict.ResultsEnergy.fQ_x_aux[i] = 10;
					}
				}
				else
				{
					pDistrict.ResultsEnergy.fQ_x_aux[i] = 0;
				}
			}
		}

		/// <summary>
		/// Results are divided by 1000, so the coefficients in the formulas come out in thousandths
		/// of the final unit. Types and ages that match no branch, and biomass burner types outside
		/// 0 to 3, return 0.
		/// </summary>
		protected internal override float Standard_P_aux_100(bool pStandard, float pP_aux_100, short pType, short pTypeAdditional, short pGeneratorAge, float pQdot_N, short pCondensingBurnerType, short pBiomassBurnerType, bool pBiomassBoilerAutomaticNoBufferStorage)
		{
			float P_aux_100 = 0;
			if (pStandard)
			{
				if (pGeneratorAge >= 1994)
				{
					if ((((pType == 2) || (pType == 3)) && ((pTypeAdditional == 1) || (pTypeAdditional == 2))) || (pType == (short)EnumHeatGeneratorComponentType.GasEngineDriewnHeatPump && pCondensingBurnerType == 0))
					{
						// Example: 24 nominal gives 45 * 24^0.48 / 1000 ≈ 45 * 4.597 / 1000 ≈
						// 0.207.
						P_aux_100 = 45 * ((float)Math.Pow(pQdot_N, 0.48)) / 1000; // Equation 58
					}
					else if ((((pType == 2) || (pType == 3)) && (pTypeAdditional == 0)) || (pType == (float)EnumHeatGeneratorComponentType.GasEngineDriewnHeatPump && pCondensingBurnerType == (short)EnumCondensingBurnerType.CondensingBurner) || (pType == (short)EnumHeatGeneratorComponentType.HeatGenPiping))
					{
						// At exactly 250 the result is (87.5 + 40) / 1000 = 0.1275. Just above 250
						// the second formula gives about 0.255, so the value jumps at this
						// threshold.
						if (pQdot_N <= 250)
							P_aux_100 = (0.35f * pQdot_N + 40) / 1000; // Equation 59
						else
							P_aux_100 = (0.7f * pQdot_N + 80) / 1000; // Equation 60
					}
					else if (pType == (short)EnumHeatGeneratorComponentType.BiomassBoiler)
						switch (pBiomassBurnerType)
						{
							// Burner types 1 and 3 are 1.4 times types 0 and 2. Example: 20
							// nominal gives 0.08 for type 0 and 0.112 for type 1.
							case 0: P_aux_100 = (2 * pQdot_N + 40) / 1000; break;
							case 1: P_aux_100 = (2 * pQdot_N + 40) / 1000 * 1.4f; break;
							case 2: P_aux_100 = (2.6f * pQdot_N + 60) / 1000; break;
							case 3: P_aux_100 = (2.6f * pQdot_N + 60) / 1000 * 1.4f; break;
						}
				}
				else
				{
					if ((pType == (short)EnumHeatGeneratorComponentType.LiquidCondensingBoiler) || (((pType == 3)) && ((pTypeAdditional == 1) || (pTypeAdditional == 2))) || (pType == (short)EnumHeatGeneratorComponentType.BioEngineDriewnHeatPump || pType == 7 || pType == 4))
					{
						// Same value as the 45 * Q^0.48 / 1000 form above, written with the
						// division already applied.
						P_aux_100 = 0.045f * ((float)Math.Pow(pQdot_N, 0.48)); // Equation 58
					}
					else if ((pType == (short)EnumHeatGeneratorComponentType.HotAirHeater) || (pType == (short)EnumHeatGeneratorComponentType.BiomassBoiler))
					{
						P_aux_100 = 0.015f; //W/(2q = 10W)
					}
					else if ((pType == (short)EnumHeatGeneratorComponentType.CompressorAirConditioner) || (pType == (short)EnumHeatGeneratorComponentType.PumpAirConditioner))
					{
						if (pTypeAdditional == (short)EnumAirConditionerType.SplitComplete)
						{
							// Returns at once; any other air conditioner subtype falls through and
							// returns 0.
							return (0.148f * pQdot_N + 40) / 1000; // Equation 59
						}
					}
				}
				return P_aux_100;
			}
			else
				return pP_aux_100;

		}

		/// <summary>
		/// Part-load counterpart of Standard_P_aux_100 with smaller coefficients. For ages from
		/// 1994 on, any type not matched earlier, including a biomass boiler flagged automatic
		/// without buffer storage, falls to the final else and uses Equation 63 instead of 0.
		/// </summary>
		protected internal override float Standard_P_aux_pl(bool pStandard, float pP_aux_pl, short pType, short pTypeAdditional, short pGeneratorAge, float pQdot_N, short pCondensingBurnerType, short pBiomassBurnerType, bool pBiomassBoilerAutomaticNoBufferStorage)
		{
			float P_aux_pl = 0;
			if (pStandard)
			{
				if (pGeneratorAge >= 1994)
				{
					if ((((pType == 2) || (pType == 3)) && ((pTypeAdditional == 1) || (pTypeAdditional == 2))) || (pType == (short)EnumHeatGeneratorComponentType.GasEngineDriewnHeatPump && pCondensingBurnerType == 0))
					{
						P_aux_pl = 15 * ((float)Math.Pow(pQdot_N, 0.48)) / 1000; // Equation 63
					}
					else if ((((pType == 2) || (pType == 3)) && (pTypeAdditional == 0)) || (pType == (float)EnumHeatGeneratorComponentType.GasEngineDriewnHeatPump && pCondensingBurnerType == (short)EnumCondensingBurnerType.CondensingBurner) || (pType == (short)EnumHeatGeneratorComponentType.HeatGenPiping))
					{
						// Example: 100 nominal gives (10 + 20) / 1000 = 0.03. 300 gives (60 + 40)
						// / 1000 = 0.1.
						if (pQdot_N <= 250)
							P_aux_pl = (0.1f * pQdot_N + 20) / 1000; // Equation 64
						else
							P_aux_pl = (0.2f * pQdot_N + 40) / 1000; // Equation 65
					}
					else if ((pType == (short)EnumHeatGeneratorComponentType.BiomassBoiler) && (!pBiomassBoilerAutomaticNoBufferStorage))
						switch (pBiomassBurnerType)
						{
							case 0: P_aux_pl = (1.8f * pQdot_N + 40) / 1000; break;
							case 1: P_aux_pl = (1.8f * pQdot_N + 40) / 1000 * 1.4f; break;
							case 2: P_aux_pl = (2.2f * pQdot_N + 70) / 1000; break;
							case 3: P_aux_pl = (2.2f * pQdot_N + 70) / 1000 * 1.4f; break;
						}
					else
					{
						P_aux_pl = 15 * ((float)Math.Pow(pQdot_N, 0.48)) / 1000;// Equation 63
					}
				}
				else
				{
					if ((pType == (short)EnumHeatGeneratorComponentType.LiquidCondensingBoiler) || (((pType == 3)) && ((pTypeAdditional == 1) || (pTypeAdditional == 2))) || (pType == (short)EnumHeatGeneratorComponentType.BioEngineDriewnHeatPump || pType == 7 || pType == 4))
					{
						P_aux_pl = 0.015f * ((float)Math.Pow(pQdot_N, 0.48));
					}
					else if ((pType == (short)EnumHeatGeneratorComponentType.HotAirHeater) || (pType == (short)EnumHeatGeneratorComponentType.BiomassBoiler))
					{
						P_aux_pl = 0.015f; //W/(2q = 10W)
					}
					else if ((pType == (short)EnumHeatGeneratorComponentType.CompressorAirConditioner) || (pType == (short)EnumHeatGeneratorComponentType.PumpAirConditioner))
					{
						if (pTypeAdditional == (short)EnumAirConditionerType.SplitComplete)
						{
							P_aux_pl = (0.148f * pQdot_N + 40) / 1000; // Equation 63
						}
					}
				}
				return P_aux_pl;
			}
			else
				return pP_aux_pl;
		}

		/// <summary>
		/// Resolves each collector parameter to its standard or entered value and writes the result
		/// back into the generator and the component. The collector area is computed last from
		/// collector type, geometry and DHW demand, then checked. An area of 0.001 or less raises
		/// error 0009.
		/// </summary>
		protected void Parameter_Solar(P58HeatGeneratorSolarComponent pSolar, bool bIsDHWOnly, bool pIsNonResidential, float fQ_w_b_day, float pd_op_a)
		{
			P58HeatGeneratorSolar solar = (P58HeatGeneratorSolar)pSolar.Generator;

			solar.feta_0 = Standard_eta_0(solar.beta_0_Standard, solar.feta_0, solar.enumCollectorType, solar.sGeneratorAge);
			solar.fk_1 = Standard_k_1(solar.bk_1_Standard, solar.fk_1, solar.enumCollectorType, solar.sGeneratorAge);
			solar.fk_2 = Standard_k_2(solar.bk_2_Standard, solar.fk_2, solar.enumCollectorType, solar.sGeneratorAge);
			solar.fIAM_50 = Standard_IAM_50(solar.bIAM_50_Standard, solar.fIAM_50, solar.enumCollectorType);
			solar.fc = Standard_c(solar.bc_Standard, solar.fc, solar.enumCollectorType);
			pSolar.fSlope = Standard_Slope(pSolar.bSlope_Standard, pSolar.fSlope);
			pSolar.fOrientation = Standard_Orientation(pSolar.bOrientation_Standard, pSolar.fOrientation);
			pSolar.fA_c = Standard_A_c(pSolar.bA_c_Standard, pSolar.fA_c, solar.enumCollectorType, pSolar.Geometry, pIsNonResidential, bIsDHWOnly, fQ_w_b_day, pd_op_a);

			if ((pSolar.fA_c <= 0.001) && (theAdditionalInterfaces.theEvents != null))
				theAdditionalInterfaces.theEvents.TriggerError(pSolar.strObjectID, pSolar.strName, (short)AddType.Generator, "P58_Calculator_Error_0009", "Solaranlage: Kollektorfläche A_c nicht angegeben, notwendig für Berechnung.", true);
		}

		/// <summary>
		/// Compares the Carnot COP at each month's conditions with that at the first DHW bin
		/// record, so DataPerBinDHW needs at least one entry. The ratio scales the standard COP and
		/// heating capacity. The single and combined results are kept identical.
		/// </summary>
		protected internal override void CalculateCorrectionWithFixedExergeticEfficiency(DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent pHeatPump, float pQdot_w_max)
		{
			P58HeatGeneratorHeatPump hp = (P58HeatGeneratorHeatPump)pHeatPump.Generator;
			float theta_w_m_storage = theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_storage();
			float fCondenser_Temp = theAdditionalInterfaces.theP58MethodParameters.Get_theta_k();
			float ftheta_upper_hp = (pHeatPump.Generator as DIN18599DataModel.P58HeatingDHWSystems.P58HeatGeneratorHeatPump).ftheta_upper_hp;
			P58HeatGeneratorHeatPumpDataPerBin standardDataDHW = (P58HeatGeneratorHeatPumpDataPerBin)(hp.DataPerBinDHW[0]);
			pHeatPump.fCOP_C_standard_g_i = Equation_B2(standardDataDHW.ftheta_sink_i, standardDataDHW.ftheta_source_i);
			for (short i = 0; i < 12; i++)
			{
				// The sink is the lower of the heat pump's upper limit and the storage
				// temperature, provided the lift is at least 10 K. Example: limit 55, storage 50,
				// source 5 give sink 50 and COP_C 323.15 / 45 ≈ 7.18. With source 45 the lift
				// falls below 10, so source + 10 is used instead.
				if (Math.Min(ftheta_upper_hp, theta_w_m_storage) - pHeatPump.binDHW.ftheta_source_i[i] >= 10)
					pHeatPump.binDHW.fCOP_C_eff_g_i[i] = Equation_B2(Math.Min(ftheta_upper_hp, theta_w_m_storage), pHeatPump.binDHW.ftheta_source_i[i]);
				else
					pHeatPump.binDHW.fCOP_C_eff_g_i[i] = Equation_B2(pHeatPump.binDHW.ftheta_source_i[i] + 10, pHeatPump.binDHW.ftheta_source_i[i]);
				pHeatPump.binDHW.ff_T_g_i[i] = (pHeatPump.binDHW.fCOP_C_eff_g_i[i] / pHeatPump.fCOP_C_standard_g_i); // Equation B5
				pHeatPump.binDHW.fCOP_sin_i[i] = standardDataDHW.fCOP_w_t_i * pHeatPump.binDHW.ff_T_g_i[i]; // Equation 92
				// A relative capacity is scaled by the maximum DHW load pQdot_w_max. An absolute
				// capacity is only scaled by the temperature factor.
				if (hp.bOutputCapacityIsRelative)
					pHeatPump.binDHW.P_gen_sng[i] = standardDataDHW.fPhi_g_rel_i * pHeatPump.binDHW.ff_T_g_i[i] * pQdot_w_max; // Equation B7 // Umrechnung mit Wärmeabgabe neben "charakteristische Kenngrößen"
				else
					pHeatPump.binDHW.P_gen_sng[i] = standardDataDHW.fPhi_g_rel_i * pHeatPump.binDHW.ff_T_g_i[i];
				pHeatPump.binDHW.P_gen_combi[i] = pHeatPump.binDHW.P_gen_sng[i];
				pHeatPump.binDHW.fCOP_combi_i[i] = pHeatPump.binDHW.fCOP_sin_i[i];
			}
		}
		protected float Equation_B8(float ptheta_cw, float ptheta_hw, float ptheta_si, float ptheta_so, float pdeltatheta)
		{
			return 0;
		}
		/// <summary>
		/// The sink temperature is converted to kelvin. Example: sink 35 and source 0 give 308.15 /
		/// 35 ≈ 8.80. When the sink is not warmer than the source, 0 is returned.
		/// </summary>
		protected float Equation_B2(float ptheta_si, float ptheta_so)
		{
			if (ptheta_si > ptheta_so)
				return (ptheta_si + 273.15f) / (ptheta_si - ptheta_so);
			else
				return 0;
		}

		/// <summary>
		/// Collector types other than 0 and 1 give an area of 0. Non-residential heating with DHW
		/// has no formula: it reports error 0031 and returns 0.
		/// </summary>
		public float Standard_A_c(bool pStandard, float pA_c, short pCollectorType, P0Geometry pGeometry, bool pIsNonResidential, bool pIsOnlyDHW, float fQ_w_b_day, float pd_op_a)
		{
			float A_c = 0;
			if (pStandard)
			{
				if (pIsNonResidential)
				{
					if (pIsOnlyDHW)
					{
						switch (pCollectorType)
						{
							// Non-residential sizing scales with daily DHW demand times operating
							// days divided by 15, raised to 0.8.
							case 0: A_c = 0.095f * (float) Math.Pow((fQ_w_b_day * pd_op_a / 15), 0.8f); // actually correct equation
								break;
							case 1: A_c = 0.070f * (float) Math.Pow((fQ_w_b_day * pd_op_a / 15), 0.8f); // Equation B16
								break;
							default: A_c = 0;
								break;
						}
					}
					else
					{
						if (theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerError(null, null, null, (short)AddType.Generator, "P58_Calculator_Error_0031", true);
					}
				}
				else
				{
					// A missing floor area only triggers a warning. The formulas then raise 0 to
					// 0.8 and return an area of 0.
					if (pGeometry.fA_NGF < 0.0001)
					{
						if (theAdditionalInterfaces.theEvents != null)
							theAdditionalInterfaces.theEvents.TriggerError(String.Empty, String.Empty, String.Empty, (short)DIN18599DataModel.DIN18599Enumerations.P0Enums.AddType.Zone, "P0_DataModel_Warning_0013", "A_NGF des Versorgungsbereichs", false);
					}
					if (pIsOnlyDHW)
					{
						switch (pCollectorType)
						{
							// Example: A_NGF 150 gives 150^0.8 ≈ 55.07, so type 0 gets 0.095 *
							// 55.07 ≈ 5.23. The combined heating and DHW branch below doubles each
							// coefficient, giving about 10.46.
							case 0: A_c = 0.095f * (float)Math.Pow(pGeometry.fA_NGF, 0.8f);
								break;
							case 1: A_c = 0.070f * (float)Math.Pow(pGeometry.fA_NGF, 0.8f);
								break;
							default: A_c = 0;
								break;
						}
					}
					else
					{
						switch (pCollectorType)
						{
							case 0: A_c = 0.190f * (float)Math.Pow(pGeometry.fA_NGF, 0.8f);
								break;
							case 1: A_c = 0.140f * (float)Math.Pow(pGeometry.fA_NGF, 0.8f);
								break;
							default: A_c = 0;
								break;
						}
					}
				}
			}
			else
				A_c = pA_c;
			return A_c;
		}

		/// <summary>
		/// The standard case returns a new monthly object with the same value in every month. The
		/// non-standard case returns the caller's own instance, so later changes to the result also
		/// change the input.
		/// </summary>
		protected internal override P0MonthlyValue Standard_eta_WUET(bool pStandard, P0MonthlyValue pInput, bool pGroundAirHeatExchange)
		{
			P0MonthlyValue Output = new P0MonthlyValue();
			if (pStandard)
			{
				if (pGroundAirHeatExchange) // TABLE 27
				{
					Output.SetConstantValues(0.59f);
					return Output;
				}
				else
				{
					Output.SetConstantValues(0.53f);
					return Output;
				}
			}
			else
				return pInput;
		}

		/// <summary>
		/// A standard temperature difference needs standard per-bin data: age 2010 or later gives
		/// 5, older gives 10. Without that data, error 0032 is raised and 0 is returned.
		/// </summary>
		public float Standard_deltatheta_M(P58HeatGeneratorHeatPump pHPtype)
		{
			if (pHPtype.bdeltatheta_M_Standard)
			{
				if (pHPtype.bDataPerBin_Standard)
				{
					if (pHPtype.sGeneratorAge >= 2010)
						return 5;
					else
						return 10;
				}
				else
				{
					if (theAdditionalInterfaces.theEvents != null)
						theAdditionalInterfaces.theEvents.TriggerError(String.Empty, pHPtype.strObjectID, pHPtype.strName, (short)AddType.Generator, "P58_Calculator_Error_0032", true);
					//Fehler: Bei der Standardannahme für deltatheta_M müssen die Elementdaten zu den Frequenzklassen vorliegen
					return 0;
				}
			}
			else
				return pHPtype.fdeltatheta_M;
		}

		protected internal override float Standard_Qdot_N(bool pStandard, float pQdot_N, HeatingDHW pType, float pQdot_h_max, short pGeneratorAge, float pQ_w_b_d, bool pCombinedHeatingDHW, short pMultiProcessPrinciple, bool pCombinedBoiler)
		{

			float Qdot_h = 0;
			float Qdot_w = 0;
			float Pneu = 0;
			if (pStandard)
			{
				
				// The sizing factor Pneu is 1.1 for ages from 2012 and 1.5 for older generators.
				if (pGeneratorAge >=2012)
				{
					Pneu = (float)1.1; //2012-05-29
				}
				else
				{
					Pneu = (float)1.5;//2012-05-29
				}
				
				// heating
				if (pType == HeatingDHW.heating || pCombinedHeatingDHW)
				{
					Qdot_h = pQdot_h_max;
					if (!pCombinedHeatingDHW) 
						return (Qdot_h) * Pneu; // Equation 100 and Equation 110 
				}
				// DHW
				if (pType == HeatingDHW.DHW || pCombinedHeatingDHW)
				{
					// Example: a daily demand of 3.6 gives 0.42 * 100^0.7 ≈ 0.42 * 25.12 ≈ 10.55,
					// or 11.6 after the factor 1.1. A combined boiler uses a fixed 24 instead.
					if (pCombinedBoiler)
						Qdot_w = (float)24; // Equation B18
					else
						Qdot_w = 0.42f * (float)Math.Pow(pQ_w_b_d / 0.036f, 0.7); // Equation B17, Convert from Wh/d to kWh/d

					if (!pCombinedHeatingDHW) 
						return (Qdot_w) * Pneu;
				}
				else
					return 0;				

				// Combined heating and DHW 
				if (pMultiProcessPrinciple == (float)generatorMultiProcessPrinciple.Indirect)
					return Pneu * (Qdot_h + Qdot_w); // Equation 116
				if (pMultiProcessPrinciple == (float)generatorMultiProcessPrinciple.Direct)
				{
					return Pneu * (float)Math.Max(Qdot_h, Qdot_w); // Equation 115
				}

				return 0;
			}
			else
				return pQdot_N;
		}
		
		/// <summary>
		/// The standard value is 0.3 for every generator, whatever the biomass automatic flag.
		/// </summary>
		protected internal override float Standard_beta_k_pl(bool pStandard, float pbeta_k_pl, bool pBiomassBoilerAutomatic)
		{
			if (pStandard)
				/*Sonderregelung für Holzheizkessel naturkonvektiv mit Pufferspeicher (2012-02-07, vorher: beta_k_pl = 0.3 für Wassermengen < 50 l; beta_k_pl = 0.15 bei V_w > 1000l oder bei Heizwasservolumen > 600l)*/
				return 0.3f;

			return pbeta_k_pl;
		}
	}
}
