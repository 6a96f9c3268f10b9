/*
 * Supplies default (standard) values for heat generators, thermal solar collectors, district
 * heating, heat pumps and ventilation fans. Most methods follow one pattern: when the standard
 * flag is true they return a constant, a formula result or a value looked up through
 * theAdditionalInterfaces.theP58MethodParameters or theP6MethodParameters, and otherwise they
 * return the caller's input unchanged. Several defaults take another default as input, so the
 * dependency has to be resolved first: eta_Betrieb before eta_GZ, and Qdot_N_max before
 * Qdot_N_min, Q_N_GZ, Q_aux_GZ and f_el_Betrieb. The heat pump part builds lists of per-bin
 * performance records and regroups them by sink temperature. Unsupported drive or source
 * combinations raise error events when an event handler is present.
 */
using System;
using System.Collections;
using DIN18599DataModel;
using DIN18599DataModel.DIN18599Enumerations;
using BeldeRen;

using DIN18599DataModel.P0GeneralModel;
using static DIN18599DataModel.DIN18599Enumerations.P58Enums;
using DIN18599DataModel.DIN18599Utilities;
using static DIN18599DataModel.DIN18599Enumerations.P6Enums;
using P0GeneralModel = DIN18599DataModel.P0GeneralModel;
using P58HeatingDHWSystems = DIN18599DataModel.P58HeatingDHWSystems;


namespace DIN18599P58Calculator
{

	internal partial class P58CalculatorGeneration
	{
		//heat generator 

		//Heat generator: heat flow at 70 deg and 30 deg constant part -> DIN V 4701-10, Tab. C.4-10
		protected internal float Standard_q_B_70(bool pStandard, float pq_B_70, short pType, short pTypeAdditional, short pGeneratorAge, float pQdot_N)
		{
			float E = 0;
			float F = 0;

			// Coefficients E and F come from the method-parameter tables, keyed by type,
			// additional type and generator age. Both lookups run before the standard flag is
			// checked.
			E = theAdditionalInterfaces.theP58MethodParameters.Get_q_B_70_E(pType, pTypeAdditional, pGeneratorAge);
			F = theAdditionalInterfaces.theP58MethodParameters.Get_q_B_70_F(pType, pTypeAdditional, pGeneratorAge);

			if (pStandard)
			{
				// Type codes 6 and 7 take E as the value itself; every other type scales it by the
				// rated output. Example: E = 8, F = -0.4 and pQdot_N = 20 give 20^-0.4 ≈ 0.302, so
				// 8 × 0.302 / 100 ≈ 0.024.
				if (pType == 6 || pType == 7)
				{
					return E;
				}
				else
				{
					return E * (float)Math.Pow(pQdot_N, F) / 100;
				}
			}
			else
			{
				return pq_B_70;
			}
		}

		//Heat generator: Burner starts relative to heat-on periods.-> DIN V 4701-10:2003, Tab. C11		
		protected internal virtual float Standard_beta_k_pl(bool pStandard, float pbeta_k_pl, bool pBiomassBoilerAutomatic)
		{
			if (pStandard)
			{
				// Automatic biomass boilers get 0.5 and every other generator 0.3. The flag has no
				// effect when pStandard is false.
				if (pBiomassBoilerAutomatic)
				{
					return 0.5F;
				}
				return 0.3F;
			}
			else
			{
				return pbeta_k_pl;
			}
		}

		//Heat generator: Auxiliary electricity requirement of heat generator at full load. -> DIN V 4701-10:2003, Tab. C.4-8
		protected internal virtual float Standard_P_aux_100(bool pStandard, float pP_aux_100,
			short pType,
			short pTypeAdditional,
			short pGeneratorAge,
			float pQdot_N,
			short pCondensingBurnerType,
			short pBiomassBurnerType,
			bool pBiomassBoilerAutomaticNoBufferStorage)
		{
			float calcP_aux_100 = 0;

			if (pStandard)
			{
				// Generators of age 1994 or later use the power-law and linear formulas below, and
				// older ones use the else branch. && binds tighter than ||, so the first test
				// reads (type 2 or 3 with additional type 1 or 2) or (type 4 with condensing
				// burner type 0).
				if (pGeneratorAge >= 1994)
				{
					if ((pType == 2 || pType == 3) && (pTypeAdditional == 1 || pTypeAdditional == 2) || (pType == 4 && pCondensingBurnerType == 0))
					{
						// For pQdot_N = 20, 20^0.48 ≈ 4.21, so 45 × 4.21 / 1000 ≈ 0.19.
						calcP_aux_100 = 45 * (float)Math.Pow(pQdot_N, 0.48) / 1000;
					}
					else if ((pType == 2 || pType == 3) && (pTypeAdditional == 0) || ((pType == 4) && (pCondensingBurnerType == 1) || (pType == 1)))
					{
						// The linear formula changes slope and offset above 250. pQdot_N = 20
						// gives (7 + 40) / 1000 = 0.047, and pQdot_N = 300 gives (210 + 80) / 1000
						// = 0.29.
						if (pQdot_N <= 250)
						{
							calcP_aux_100 = (0.35f * pQdot_N + 40) / 1000;
						}
						else
						{
							calcP_aux_100 = (0.7f * pQdot_N + 80) / 1000;
						}
					}
					else if (pType == 5 && !pBiomassBoilerAutomaticNoBufferStorage)
					{
						// Type 5 gets a value only when the automatic-without-buffer flag is
						// false. Burner types 1 and 3 are the type 0 and type 2 formulas times
						// 1.4, so pQdot_N = 20 gives 0.08 for type 0 and 0.112 for type 1. Burner
						// types outside 0–3 leave the result at 0.
						if (pBiomassBurnerType == 0)
						{
							calcP_aux_100 = (2 * pQdot_N + 40) / 1000;
						}
						else if (pBiomassBurnerType == 1)
						{
							calcP_aux_100 = (2 * pQdot_N + 40) / 1000 * 1.4f;
						}
						else if (pBiomassBurnerType == 2)
						{
							calcP_aux_100 = (2.6f * pQdot_N + 60) / 1000;
						}
						else if (pBiomassBurnerType == 3)
						{
							calcP_aux_100 = (2.6f * pQdot_N + 60) / 1000 * 1.4f;
						}
					}
				}
				else
				{
					// Pre-1994 grouping is type 0, or type 2 with additional type 1 or 2, or type
					// 6, 7 or 4. The coefficient 0.045, with no division by 1000, equals the
					// 45/1000 of the newer formula.
					if (pType == 0 || pType == 2 && (pTypeAdditional == 1 || pTypeAdditional == 2) || (pType == 6 || pType == 7 || pType == 4))
					{
						calcP_aux_100 = 0.045f * (float)Math.Pow(pQdot_N, 0.48);
					}
					else if (pType == 1 || pType == 5)
					{
						calcP_aux_100 = 0;
					}
					else if (pType == 2 || pType == 3)
					{
						// Type 2 or 3 with additional type 0 returns at once. Type 3 with another
						// additional type, and any code not matched above, falls through with 0.
						if (pTypeAdditional == 0)
						{
							return (0.148f * pQdot_N + 40) / 1000;
						}
					}

				}

				return calcP_aux_100;
			}
			else
			{
				return pP_aux_100;
			}
		}

		//Heat generator: Auxiliary electricity requirement of heat generator at part load. -> DIN V 4701-10:2003, Tab. C.4-8
		protected internal virtual float Standard_P_aux_pl(bool pStandard, float pP_aux_pl,
			short pType,
			short pTypeAdditional,
			short pGeneratorAge,
			float pQdot_N,
			short pCondensingBurnerType,
			short pBiomassBurnerType,
			bool pBiomassBoilerAutomaticNoBufferStorage
)
		{
			float calcP_aux_pl = 0;

			if (pStandard)
			{
				// Branches mirror Standard_P_aux_100 with part-load coefficients. The one
				// difference is that a post-1994 code matching no branch falls back to 15 × Q^0.48
				// / 1000 instead of 0.
				if (pGeneratorAge >= 1994)
				{
					if ((pType == 2 || pType == 3) && (pTypeAdditional == 1 || pTypeAdditional == 1) || (pType == 4 && pCondensingBurnerType == 0))
					{
						// For pQdot_N = 20 this gives 15 × 4.21 / 1000 ≈ 0.063, a third of the
						// matching full-load value.
						calcP_aux_pl = 15 * (float)Math.Pow(pQdot_N, 0.48) / 1000;
					}
					else if ((pType == 2 || pType == 3) && (pTypeAdditional == 0) || ((pType == 4) && (pCondensingBurnerType == 1) || (pType == 1)))
					{
						// pQdot_N = 20 gives (2 + 20) / 1000 = 0.022, and pQdot_N = 300 gives (60
						// + 40) / 1000 = 0.1.
						if (pQdot_N <= 250)
						{
							calcP_aux_pl = (0.1f * pQdot_N + 20) / 1000;
						}
						else
						{
							calcP_aux_pl = (0.2f * pQdot_N + 40) / 1000;
						}
					}
					else if (pType == 5 && !pBiomassBoilerAutomaticNoBufferStorage)
					{
						// With pQdot_N = 20, burner type 0 gives (36 + 40) / 1000 = 0.076 and type
						// 1 gives 0.076 × 1.4 ≈ 0.106. Types outside 0–3 stay at 0.
						if (pBiomassBurnerType == 0)
						{
							calcP_aux_pl = (1.8f * pQdot_N + 40) / 1000;
						}
						else if (pBiomassBurnerType == 1)
						{
							calcP_aux_pl = (1.8f * pQdot_N + 40) / 1000 * 1.4f;
						}
						else if (pBiomassBurnerType == 2)
						{
							calcP_aux_pl = (2.2f * pQdot_N + 70) / 1000;
						}
						else if (pBiomassBurnerType == 3)
						{
							calcP_aux_pl = (2.2f * pQdot_N + 70) / 1000 * 1.4f;
						}
					}
					else
					{
						calcP_aux_pl = 15 * (float)Math.Pow(pQdot_N, 0.48) / 1000;
					}
				}
				else
				{
					if (pType == 0 || pType == 2 && (pTypeAdditional == 1 || pTypeAdditional == 2) || (pType == 6 || pType == 7 || pType == 4))
					{
						calcP_aux_pl = 0.015f * (float)Math.Pow(pQdot_N, 0.48);
					}
					else if (pType == 1 || pType == 5)
					{
						calcP_aux_pl = 0;
					}
					else if (pType == 2 || pType == 3)
					{
						// Pre-1994 type 2 or 3 with additional type 0 uses the same linear term as
						// at full load, so part load and full load coincide there.
						if (pTypeAdditional == 0)
						{
							calcP_aux_pl = (0.148f * pQdot_N + 40) / 1000;
						}
					}
				}

				return calcP_aux_pl;
			}
			else
			{
				return pP_aux_pl;
			}
		}

		//Heat generator: Auxiliary electricity requirement during heating standby./betriebsbereitschaft
		// -> DIN V 4701-10:2003, Tab. C.4-9
		// E16 and other heat pumps are not listed in Tab. C.4-9 -> assume SoliduelLow as used for P_aux_pl
		protected internal virtual float Standard_P_aux_SB(bool pStandard, float pP_aux_SB, bool pElectricBoilerControl, short pGeneratorAge, float pQdot_N, short pType, short pBiomassBurnerType)
		{
			if (pStandard)
			{
				// Without the control flag, standby demand is 0. With it, 0.015 applies, except
				// for pre-1994 type 0, which gets 0.02.
				if (pElectricBoilerControl)
				{
					if (pGeneratorAge >= 1994)
					{
						return 0.015F;
					}
					else
					{
						if (pType == 0)
						{
							return 0.02F;
						}
						else
						{
							return 0.015F;
						}
					}
				}
				else
				{
					return 0.0F;
				}
			}
			else
			{
				return pP_aux_SB;
			}
		}

		//Heat generator: Overall efficiency ratio at full load -> DIN V 4701-10:2003, Annex B.1
		protected internal float Standard_eta_Betrieb(bool pStandard, float peta_Betrieb)
		{
			if (pStandard)
			{
				return 0.7f;
			}
			else
			{
				return peta_Betrieb;
			}
		}

		//Heat generator: Efficiency of the standstill heat loss -> DIN V 4701-10:2003, Tab C.4-5
		protected internal float Standard_eta_GZ(bool pStandard, float peta_GZ, float peta_Betrieb)
		{
			if (pStandard)
			{
				// This scales whatever full-load efficiency is passed in. With the 0.7 default of
				// Standard_eta_Betrieb it gives 0.85 × 0.7 = 0.595.
				return 0.85f * peta_Betrieb;
			}
			else
			{
				return peta_GZ;
			}
		}

		//Heat generator: Ratio of heating water flow -> DIN V 4701-10:2003, Annex A.4.2.6
		protected internal float Standard_z_HK_m(bool pStandard, float pz_HK_m)
		{
			if (pStandard)
			{
				return 0.4f;
			}
			else
			{
				return pz_HK_m;
			}
		}

		//Heat generator: Maximum storage temperature -> DIN V 4701-10:2003, Annex A.4.2.6
		protected internal float Standard_theta_h_s_max(bool pStandard, float ptheta_h_s_max)
		{
			if (pStandard)
			{
				return 85f;
			}
			else
			{
				return ptheta_h_s_max;
			}
		}

		//Heat generator: Rated heat output -> DIN V 4701-10:2003, Annex A.4.2.5
		protected internal float Standard_Qdot_N_max(bool pStandard, float pQdot_N_max, float pQdot_h_max)
		{
			if (pStandard)
			{
				// Math.Max clamps a negative heat load to 0. Example: pQdot_h_max = 10 gives 13.
				return (float)Math.Max(0, 1.3f * pQdot_h_max);
			}
			else
			{
				return pQdot_N_max;
			}
		}

		//Heat generator: Heat generator output at stop -> DIN V 4701-10:2003, Annex A.4.2.5
		protected internal float Standard_Qdot_N_min(bool pStandard, float pQdot_N_min, float pQdot_N_max)
		{
			if (pStandard)
			{
				// Derived from the already resolved maximum output, so a maximum of 13 gives 11.7.
				return 0.9f * pQdot_N_max;
			}
			else
			{
				return pQdot_N_min;
			}
		}

		//Heat generator: Basic heat loss at switch-off of burner -> DIN V 4701-10:2003, Annex A.4.2.5
		protected internal float Standard_Q_N_GZ(bool pStandard, float pQ_N_GZ, float pQdot_N_max)
		{
			if (pStandard)
			{
				// A maximum output of 13 gives 19.5.
				return 1.5f * pQdot_N_max;
			}
			else
			{
				return pQ_N_GZ;
			}
		}

		//Heat generator: Heat generator auxiliary energy at switch-off of burner
		protected internal float Standard_Q_aux_GZ(bool pStandard, float pQ_aux_GZ, float pQdot_N_max, short pBiomassControl)
		{
			if (pStandard)
			{
				// Control code 0 and any unknown code give 0, and code 1 gives the constant 0.05.
				// Code 2 grows with output: a maximum of 13 gives 0.02 + 0.26 = 0.28.
				switch (pBiomassControl)
				{
					case 0:
						{
							return 0;
						}
					case 1:
						{
							return 0.05f;
						}
					case 2:
						{
							return 0.02f + 0.02f * pQdot_N_max;
						}
					default:
						{
							return 0;
						}
				}

			}
			else
			{
				return pQ_aux_GZ;
			}
		}

		//Heat generator: Electrical energy during heating operation
		protected internal float Standard_f_el_Betrieb(bool pStandard, float pf_el_Betrieb, float pQdot_N_max, short pBiomassControl)
		{
			if (pStandard)
			{
				// Uses the same control codes as Standard_Q_aux_GZ. Code 2 with a maximum of 13
				// gives 0.011 × 13 = 0.143, and codes other than 1 and 2 give 0.
				switch (pBiomassControl)
				{
					case 0:
						{
							return 0;
						}
					case 1:
						{
							return 0.001f;
						}
					case 2:
						{
							return 0.011f * pQdot_N_max;
						}
					default:
						{
							return 0;
						}
				}
			}
			else
			{
				return pf_el_Betrieb;
			}
		}

		//Heat generator: Heat case buffer -> DIN V 4701-10:2003 Part 4, Annex A.4.2.6
		protected internal float Standard_V_HK(bool pStandard, float pV_HK, P0GeneralModel.P0Geometry pGeometry)
		{
			if (pStandard)
			{
				// The result is proportional to the product of the three geometry fields. Example:
				// 10 × 12 × 2 = 240 gives 192.
				return 0.8f * pGeometry.fL * pGeometry.fB * pGeometry.sn_G;
			}
			else
			{
				return pV_HK;
			}
		}

		// electrical heater

		//Electric heater: Ratio of electrical immersion heater capacity
		protected internal float Standard_Ratio_A(bool pStandard, float pRatio_A)
		{
			if (pStandard)
			{
				return 0.2F;
			}
			else
			{
				return pRatio_A;
			}
		}

		//Thermal solar array: conversion factor-> DIN V 4701-10:2003 Tab. C.4-15
		protected internal float Standard_eta_0(bool pStandard, float peta_0, short pCollectorType, short pGeneratorAge)
		{
			if (pStandard)
			{
				// Collector type and generator age select the table entry. Standard_k_1 and
				// Standard_k_2 use the same key.
				return theAdditionalInterfaces.theP58MethodParameters.Get_eta_0(pCollectorType, pGeneratorAge);
			}
			else
			{
				return peta_0;
			}
		}

		//Thermal solar array: Collector heat loss coefficient -> DIN V 4701-10:2003 Tab. C.4-15
		protected internal float Standard_k_1(bool pStandard, float pk_1, short pCollectorType, short pGeneratorAge)
		{
			if (pStandard)
			{
				return theAdditionalInterfaces.theP58MethodParameters.Get_k_1(pCollectorType, pGeneratorAge);
			}
			else
			{
				return pk_1;
			}
		}

		//Thermal solar array: Temperature dependent heat loss coefficient -> DIN V 4701-10:2003 Tab. C.4-15
		protected internal float Standard_k_2(bool pStandard, float pk_2, short pCollectorType, short pGeneratorAge)
		{
			if (pStandard)
			{
				return theAdditionalInterfaces.theP58MethodParameters.Get_k_2(pCollectorType, pGeneratorAge);
			}
			else
			{
				return pk_2;
			}
		}

		//Thermal solar array: modifiers for direct radiation incidence angle -> DIN V 4701-10:2003 Tab. C.4-16
		protected internal float Standard_IAM_50(bool pStandard, float pIAM_50, short pCollectorType)
		{
			if (pStandard)
			{
				// The incidence angle modifier is keyed by collector type only, not by age.
				return theAdditionalInterfaces.theP58MethodParameters.Get_IAM_50(pCollectorType);
			}
			else
			{
				return pIAM_50;
			}
		}

		//Thermal solar array: effective specific heat storage capacity -> DIN V 4701-10:2003 Tab. C.4-17
		protected internal float Standard_c(bool pStandard, float pc, short pCollectorType)
		{
			if (pStandard)
			{
				return theAdditionalInterfaces.theP58MethodParameters.Get_c(pCollectorType);
			}
			else
			{
				return pc;
			}
		}

		// orientation

		//Thermal solar array: Collector inclination -> DIN V 4701-10:2003 Part 7, Section 8.3.3.2 
		protected internal float Standard_Slope(bool pStandard, float pSlope)
		{
			if (pStandard)
			{
				// Slope and orientation defaults take no collector argument, so every collector
				// gets the same table value.
				return theAdditionalInterfaces.theP58MethodParameters.Get_Slope();
			}
			else
			{
				return pSlope;
			}
		}

		//Themal solar array: collector orientation -> DIN V 4701-10:2003 Part 7, Section 8.3.3.2
		protected internal virtual float Standard_Orientation(bool pStandard, float pOrientation)
		{
			if (pStandard)
			{
				return theAdditionalInterfaces.theP58MethodParameters.Get_Orientation();
			}
			else
			{
				return pOrientation;
			}
		}

		// collector surface

		//Thermal solar array: collector surface -> DIN V 4701-10:2003 Part 7, Section 8.3.3.2
		protected internal float Standard_A_c(bool pStandard, float pA_c, short pCollectorType, P0GeneralModel.P0Geometry pGeometry, bool pIsNonResidential)
		{
			float local_A_c = 0;

			if (pStandard)
			{
				// Area grows with the geometry product to the power 0.8. A product of 240 gives
				// 240^0.8 ≈ 80.2, hence about 7.2 for type 0 and 5.3 for type 1; other types give
				// 0.
				switch (pCollectorType)
				{
					case 0:
						{
							local_A_c = 0.09f * (float)Math.Pow(pGeometry.fL * pGeometry.fB * pGeometry.sn_G, 0.8);
						} break;
					case 1:
						{
							local_A_c = 0.066f * (float)Math.Pow(pGeometry.fL * pGeometry.fB * pGeometry.sn_G, 0.8);
						} break;
					default: { local_A_c = 0; } break;
				}

				// Residential buildings double the area, so type 0 with a product of 240 becomes
				// about 14.4. A zero area stays zero.
				if (pIsNonResidential == false)
				{
					local_A_c = local_A_c * 2.0f;
				}

			}
			else
			{
				local_A_c = pA_c;
			}

			return local_A_c;
		}

		/// <summary>
		/// Returns the fixed full-load efficiency 0.82 for heated storage when defaults apply, and
		/// the caller's value otherwise.
		/// </summary>
		protected internal float Standard_eta_k_100_HeatedStorage(bool pStandard, float peta_k_100)
		{
			if (pStandard)
			{
				return 0.82f;
			}
			else
			{
				return peta_k_100;
			}
		}

		//Thermal solar array: temperature difference of ambient temperature -> DIN V 4701-10:2003 Part 7, Section 8.3
		protected internal virtual float Standard_deltatheta_M(bool pStandard, float pInput)
		{
			if (pStandard)
			{
				return 10f;
			}
			else
			{
				return pInput;
			}
		}

		//Disctrict Heating: Auxiliary electricity requirement power load-> DIN V 4701-10:2003 Part 4, Annex (C.13), Tab. C.4-18 "Übergabestation bis zum Jahr 1980"
		protected internal float Standard_Phi_aux(bool pStandard, float pInput, float pdeltap, float pVdot, float peta_aux)
		{
			// A non-positive peta_aux makes the method return pInput even when defaults are
			// requested, which keeps the division defined. Example: pdeltap 36000, pVdot 1 and
			// peta_aux 0.5 give 36000 / 1800 = 20.
			if ((pStandard) && (peta_aux > 0))
			{
				return pdeltap * pVdot / (peta_aux * 3600);
			}
			else
			{
				return pInput;
			}
		}


		//Heat pump: calculate default values for heat pump capacity

		//heat side flow 
		protected internal virtual float Standard_Vdot_prim(P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent pPump, P58HeatingDHWSystems.P58HeatGeneratorHeatPump lType, P58HeatingDHWSystems.P5OperatingData pOP)
		{
			// The standard flag is read from the heat pump type object, not passed as a parameter.
			if (lType.bVdot_prim_Standard)
			{
				// The cast requires pOP to be a P5OperatingDataMonth at run time; otherwise it
				// throws InvalidCastException.
				float tdeltatheta_HK_calc = ((P58HeatingDHWSystems.P5OperatingDataMonth)pOP).fdeltatheta_HK;
				// Heat pump type codes 2 and 3 replace the operating temperature spread with 3.
				if ((lType.enumHeatPumpType == 2) || (lType.enumHeatPumpType == 3))
				{
					tdeltatheta_HK_calc = 3;
				}
				// Combined heat pumps size the flow for 1.3 times the maximum load. Example:
				// fQdot_x_max = 10 with spread 3 gives 10 / 3.45 ≈ 2.90, or about 3.77 when
				// combined.
				if (pPump.bCombinedHeatPump)
				{
					return pOP.fQdot_x_max * 1.3f / (1.15f * tdeltatheta_HK_calc);
				}
				else
				{
					return pOP.fQdot_x_max / (1.15f * tdeltatheta_HK_calc);
				}
			}
			else
			{
				return lType.fVdot_prim;
			}
		}

		//heat source flux
		protected internal virtual float Standard_Vdot_sek(P58HeatingDHWSystems.P58HeatGeneratorHeatPumpComponent pPump, P58HeatingDHWSystems.P58HeatGeneratorHeatPump lType, P58HeatingDHWSystems.P5OperatingData pOP)
		{
			if (lType.bVdot_sek_Standard)
			{
				// Mirrors Standard_Vdot_prim, with the same 1.3 factor and cast. It always takes
				// the operating spread fdeltatheta_HK, with no substitution for type codes 2 and
				// 3.
				if (pPump.bCombinedHeatPump)
				{
					return pOP.fQdot_x_max * 1.3f / (1.15f * ((P58HeatingDHWSystems.P5OperatingDataMonth)pOP).fdeltatheta_HK);
				}
				else
				{
					return pOP.fQdot_x_max / (1.15f * ((P58HeatingDHWSystems.P5OperatingDataMonth)pOP).fdeltatheta_HK);
				}
			}
			else
			{
				return lType.fVdot_sek;
			}
		}

		//pressure loss in the rating point
		protected internal float Standard_p_rd_mot(bool pStandard, float pInput)
		{
			if (pStandard)
			{
				return 0.4f;
			}
			else
			{
				return pInput;
			}
		}


		//monthly efficiency of heat extraction
		protected internal virtual P0GeneralModel.P0MonthlyValue Standard_eta_WUET(bool pStandard, P0GeneralModel.P0MonthlyValue pInput, bool pGroundAirHeatExchange)
		{
			// A new monthly value is built on every call. When pStandard is false, the caller's
			// pInput object itself is returned instead.
			P0GeneralModel.P0MonthlyValue eta_WUET = new P0GeneralModel.P0MonthlyValue();

			if (pStandard)
			{
				// With ground-air heat exchange every month gets 0.67; otherwise every month gets
				// 0.6.
				if (pGroundAirHeatExchange)
				{
					eta_WUET.SetConstantValues(0.67f);
					return eta_WUET;
				}
				else
				{
					eta_WUET.SetConstantValues(0.6f);
					return eta_WUET;
				}
			}
			else
			{
				return pInput;
			}
		}


		//heatpump DHW: Default heat pump boundary bins
		protected internal virtual P0GeneralModel.IBPArrayList Standard_DataPerBinDHW(short pHeatPumpDrive, short pHeatPumpType, short pGeneratorAge, string pObjectID, string pObjectName)
		{
			// Always returns a list with exactly one bin. Source 0, sink 50 and fP_es_i 49 are
			// fixed. COP_w_t and relative power are set only for electric drive with source codes
			// 0, 2 or 3.
			P0GeneralModel.IBPArrayList calcDataPerBin = new P0GeneralModel.IBPArrayList();

			string tPumpType = "";
			P58HeatingDHWSystems.P58HeatGeneratorHeatPumpDataPerBin tP58HeatGeneratorHeatPumpDataPerBin = new P58HeatingDHWSystems.P58HeatGeneratorHeatPumpDataPerBin();
			tP58HeatGeneratorHeatPumpDataPerBin.ftheta_source_i = 0;
			tP58HeatGeneratorHeatPumpDataPerBin.ftheta_sink_i = 50.0f;
			tP58HeatGeneratorHeatPumpDataPerBin.fP_es_i = 49.0f;

			//electric driven
			if (pHeatPumpDrive == 0)
			{

				if (pHeatPumpType == 2)
				{
					tPumpType += "BrineToWater";
					tP58HeatGeneratorHeatPumpDataPerBin.fCOP_w_t_i = 3.06f;
					tP58HeatGeneratorHeatPumpDataPerBin.fPhi_g_rel_i = 0.98f;
				}
				else if (pHeatPumpType == 3)
				{
					tPumpType += "WaterToWater";
					tP58HeatGeneratorHeatPumpDataPerBin.fCOP_w_t_i = 3.06f;
					tP58HeatGeneratorHeatPumpDataPerBin.fPhi_g_rel_i = 1.0f;
				}
				else if (pHeatPumpType == 0)
				{
					tPumpType += "AirToWater";
					tP58HeatGeneratorHeatPumpDataPerBin.fCOP_w_t_i = 3.40f;
					tP58HeatGeneratorHeatPumpDataPerBin.fPhi_g_rel_i = 0.68f;
				}
				else
				{
					// An unsupported source type raises an error only when an event handler
					// exists. The bin is still returned, with its COP and power fields as the new
					// object holds them.
					if (theAdditionalInterfaces.theEvents != null)
					{
						theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, 31, "P58_Calculator_Error_0011", "Wärmepumpe: Standardwerte Elektrowärmepumpe nicht verfügbar für diesen Quellen-/Senkentyp, nur für Luft-Wasser, Sole-Wasser und Wasser-Wasser.");
					}
				}

			}

			//engine driven, heat recovery through cooling water and exhaust gas
			else if (pHeatPumpDrive == 1)
			{
				// Gas engine and absorption drives get no performance values, only the type text
				// and, if events are wired, an error. Any other drive code gets neither.
				tPumpType = "GasEngineDrivenHeatPump, ";
				if (theAdditionalInterfaces.theEvents != null)
				{
					theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, 31, "P58_Calculator_Error_0012", "Wärmepumpe: Standardwerte gasmotorbetrieben Wärmepumpe nicht verfügbar.");
				}
			}

			//absorption heat pump
			else if (pHeatPumpDrive == 2)
			{
				tPumpType = "AbsorptionHeatPump, ";
				if (theAdditionalInterfaces.theEvents != null)
				{
					theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, 31, "P58_Calculator_Error_0013", "Wärmepumpe: Standardwerte Absorptionswärmepumpe nicht verfügbar.");
				}
			}

			// The single bin is always numbered 1, and its name embeds the pump type text, which
			// is empty for an unsupported electric source.
			tP58HeatGeneratorHeatPumpDataPerBin.strObjectID = "StandardBoundaryBin" + 1;
			tP58HeatGeneratorHeatPumpDataPerBin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse 1 (PumpType: " + tPumpType + ")";

			calcDataPerBin.Add(tP58HeatGeneratorHeatPumpDataPerBin);

			return calcDataPerBin;
		}


		//heatpump Heating: Default heat pump boundary bins
		protected internal virtual P0GeneralModel.IBPArrayList Standard_DataPerBinHeating(short pHeatPumpDrive, short pHeatPumpType, short pAbsorptionHeatPumpType, short pGeneratorAge, string pObjectID, string pObjectName, P58Enums.HpHeatPumpExternalDataType enControlTypeHeatPump = 0)
		{
			// Builds one bin per table entry for each sink temperature. Each sink's series is
			// concatenated after the previous one.
			P0GeneralModel.IBPArrayList calcDataPerBin = new P0GeneralModel.IBPArrayList();

			P58HeatingDHWSystems.P58HeatGeneratorHeatPumpDataPerBin tP58HeatGeneratorHeatPumpDataPerBin;
			int tbinNumber = 0;
			int tnSinks = 1;
			ArrayList tSinkTemperatures = new ArrayList();

			string tPumpType = "";

			if (pHeatPumpDrive == 0)
			{
				// Electric drive always uses two sinks, 35 and 50, set before the source type is
				// checked. An unsupported source type therefore still reaches the table lookups
				// after its error event.
				tPumpType = "ElectricDrivenHeatPump, ";
				tnSinks = 2;
				tSinkTemperatures.Add(35.0f);
				tSinkTemperatures.Add(50.0f);
				if (pHeatPumpType == 0)
				{
					tPumpType += "AirToWater";
				}
				else if (pHeatPumpType == 2)
				{
					tPumpType += "BrineToWater";
				}
				else if (pHeatPumpType == 3)
				{
					tPumpType += "WaterToWater";
				}
				else
				{
					if (theAdditionalInterfaces.theEvents != null)
					{
						theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, 31, "P58_Calculator_Error_0011", "Wärmepumpe: Standardwerte Elektrowärmepumpe nicht verfügbar für diesen Quellen-/Senkentyp, nur für Luft-Wasser, Sole-Wasser und Wasser-Wasser.");
					}
				}
			}
			else if (pHeatPumpDrive == 1)
			{
				tPumpType = "GasEngineDrivenHeatPump, ";
				// Under gas engine drive, air-to-water has three sinks and air-to-air has one.
				// Other sources leave the sink list empty.
				if (pHeatPumpType == 0)      //air to water
				{
					tnSinks = 3;
					tSinkTemperatures.Add(40.0f);
					tSinkTemperatures.Add(50.0f);
					tSinkTemperatures.Add(55.0f);
					tPumpType += "AirToWater";
				}
				else if (pHeatPumpType == 1) //air to air
				{
					tnSinks = 1;
					tSinkTemperatures.Add(20.0f);
					tPumpType += "AirToAir";
				}
				else
				{
					if (theAdditionalInterfaces.theEvents != null)
					{
						theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, 31, "P58_Calculator_Error_0014", "Wärmepumpe: Standardwerte gasmotorangetriebene Wärmepumpe nicht verfügbar für diesen Quellen-/Senkentyp, nur für Luft-Wasser und Luft-Luft.");
					}
				}

			}

			//absorption heat pump DIN V 4701-10 Tab. C.8
			else if (pHeatPumpDrive == 2)
			{
				tPumpType = "AbsorptionHeatPump, ";
				// tnSinks is set to 3 up front, but only source code 3 with working-pair code 0 or
				// 1 fills the three temperatures. Every other case leaves the list empty.
				tnSinks = 3;
				if (pHeatPumpType == 3)
				{
					if (pAbsorptionHeatPumpType == 0)                        //NH3-water
					{
						tSinkTemperatures.Add(40.0f);
						tSinkTemperatures.Add(50.0f);
						tSinkTemperatures.Add(55.0f);
						tPumpType += "NH3ToH20";
					}
					else if (pAbsorptionHeatPumpType == 1)                   //water-LiBr
					{
						tSinkTemperatures.Add(30.0f);
						tSinkTemperatures.Add(34.0f);
						tSinkTemperatures.Add(37.0f);
						tPumpType += "H20ToLiBr";
					}
					else
					{
						if (theAdditionalInterfaces.theEvents != null)
						{
							theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, 31, "P58_Calculator_Error_0015", "Wärmepumpe: Standardwerte Absorptionswärmepumpe nicht verfügbar für diesen Arbeitsmittel-Typ, nur für NH3-Wasser und Wasser-LiBr.");
						}
					}
				}
				else
				{
					if (theAdditionalInterfaces.theEvents != null)
					{
						theAdditionalInterfaces.theEvents.TriggerError(pObjectID, pObjectName, 31, "P58_Calculator_Error_0016", "Wärmepumpe: Standardwerte Absorptionswärmepumpe nicht verfügbar für diesen Quellen-/Senkentyp, nur für Wasser-Wasser.");
					}
				}
			}


			//get default values
			if (tSinkTemperatures.Count == 0)
			{
				// An empty sink list, from an unsupported gas engine or absorption combination,
				// ends here with an empty result before any table lookup.
				return calcDataPerBin;
			}
			// The first sink's lists seed the result. COP values depend on generator age; relative
			// power and source temperatures do not.
			ArrayList tCOP_i = theAdditionalInterfaces.theP58MethodParameters.Get_COP_i_allBins(pHeatPumpDrive, pHeatPumpType, pAbsorptionHeatPumpType, (float)tSinkTemperatures[0], pGeneratorAge);
			ArrayList tPhi_g_i = theAdditionalInterfaces.theP58MethodParameters.Get_Phi_g_i_allBins(pHeatPumpDrive, pHeatPumpType, pAbsorptionHeatPumpType, (float)tSinkTemperatures[0]);
			ArrayList ttheta_source_i = theAdditionalInterfaces.theP58MethodParameters.Get_theta_source_i_allBins(pHeatPumpDrive, pHeatPumpType, pAbsorptionHeatPumpType);

			// Each further sink appends its full bin series. The three lists therefore stay
			// aligned index by index and ordered by sink; with one sink nothing is appended.
			for (int t_sink = 1; t_sink < tnSinks; t_sink++)
			{
				tCOP_i.AddRange(theAdditionalInterfaces.theP58MethodParameters.Get_COP_i_allBins(pHeatPumpDrive, pHeatPumpType, pAbsorptionHeatPumpType, (float)tSinkTemperatures[t_sink], pGeneratorAge));
				tPhi_g_i.AddRange(theAdditionalInterfaces.theP58MethodParameters.Get_Phi_g_i_allBins(pHeatPumpDrive, pHeatPumpType, pAbsorptionHeatPumpType, (float)tSinkTemperatures[t_sink]));
				ttheta_source_i.AddRange(theAdditionalInterfaces.theP58MethodParameters.Get_theta_source_i_allBins(pHeatPumpDrive, pHeatPumpType, pAbsorptionHeatPumpType));
			}

			//write default values in bins
			tbinNumber = tCOP_i.Count;
			// Bins map to sinks in equal slices. If each table call returns 5 entries and there
			// are 2 sinks, tbinNumber is 10: bins 0–4 get 35 and 5–9 get 50. With 3 sinks and 15
			// bins the slices are 0–4, 5–9 and 10–14, which holds only while every sink yields the
			// same count.
			for (int t_bin_i = 0; t_bin_i < tbinNumber; t_bin_i++)
			{
				tP58HeatGeneratorHeatPumpDataPerBin = new P58HeatingDHWSystems.P58HeatGeneratorHeatPumpDataPerBin();

				tP58HeatGeneratorHeatPumpDataPerBin.strObjectID = "StandardBoundaryBin" + t_bin_i + 1;
				tP58HeatGeneratorHeatPumpDataPerBin.strName = "Standardwerte Leistung und Leistungszahl Wärmepumpe, Klasse " + t_bin_i + "(PumpType: " + tPumpType + ")";

				// These are unboxing casts, so each list element must be a boxed float, or the
				// cast throws.
				tP58HeatGeneratorHeatPumpDataPerBin.fCOP_i = (float)tCOP_i[t_bin_i];
				tP58HeatGeneratorHeatPumpDataPerBin.fPhi_g_rel_i = (float)tPhi_g_i[t_bin_i];
				tP58HeatGeneratorHeatPumpDataPerBin.ftheta_source_i = (float)ttheta_source_i[t_bin_i];

				// With one sink every index is below tbinNumber, so all bins take the first
				// temperature and the later branches are never reached.
				if (t_bin_i < tbinNumber / tnSinks)
				{
					tP58HeatGeneratorHeatPumpDataPerBin.ftheta_sink_i = (float)tSinkTemperatures[0];
				}
				else if (t_bin_i < 2 * tbinNumber / tnSinks)
				{
					tP58HeatGeneratorHeatPumpDataPerBin.ftheta_sink_i = (float)tSinkTemperatures[1];
				}
				else
				{
					tP58HeatGeneratorHeatPumpDataPerBin.ftheta_sink_i = (float)tSinkTemperatures[2];
				}

				calcDataPerBin.Add(tP58HeatGeneratorHeatPumpDataPerBin);

			}

			return calcDataPerBin;
		}

		/// <summary>
		/// Groups a mixed bin list into one IBPArrayList per distinct sink temperature, in order of
		/// first appearance. Example: bins at 35, 50, 35 yield two groups, [bin 0, bin 2] and [bin
		/// 1]. An empty input gives an empty outer list.
		/// </summary>
		protected internal ArrayList GetDataPerBinPerSink(P0GeneralModel.IBPArrayList pDataPerBin)
		{
			#region get all sink temperatures occouring in databins

			ArrayList tSinkArrayLists = new ArrayList();
			ArrayList tSinkTemperatures = new ArrayList();

			P58HeatingDHWSystems.P58HeatGeneratorHeatPumpDataPerBin tBin;

			for (int i_bin = 0; i_bin < pDataPerBin.Count; i_bin++)
			{
				tBin = (P58HeatingDHWSystems.P58HeatGeneratorHeatPumpDataPerBin)pDataPerBin[i_bin];

				// Contains on boxed floats compares exact values, so each exact temperature is
				// listed once. Adding the first bin unconditionally gives the same result as
				// Contains on the empty list would.
				if (i_bin == 0)
				{
					tSinkTemperatures.Add(tBin.ftheta_sink_i);
				}
				else
				{
					if (!tSinkTemperatures.Contains(tBin.ftheta_sink_i))
					{
						tSinkTemperatures.Add(tBin.ftheta_sink_i);
					}
				}
			}
			#endregion

			#region find all bins per sink temperature
			for (int i_defSink = 0; i_defSink < tSinkTemperatures.Count; i_defSink++)
			{
				P0GeneralModel.IBPArrayList tDataPerBinForSink = new P0GeneralModel.IBPArrayList();

				for (int i_bin = 0; i_bin < pDataPerBin.Count; i_bin++)
				{
					tBin = (P58HeatingDHWSystems.P58HeatGeneratorHeatPumpDataPerBin)pDataPerBin[i_bin];

					// Group membership is tested with Utilities.CompareFloats3, not with the exact
					// match used to build the temperature list.
					if (Utilities.CompareFloats3(tBin.ftheta_sink_i, (float)tSinkTemperatures[i_defSink]))
					{
						tDataPerBinForSink.Add(tBin);
					}
				}

				tSinkArrayLists.Add(tDataPerBinForSink);
			}
			#endregion

			return tSinkArrayLists;
		}



		/// <summary>
		/// Turns a source type code into twelve monthly source temperatures. Codes 0 and 1 copy the
		/// monthly air temperatures. Codes 2 and 3 fill every month with one brine or groundwater
		/// value looked up from the bin's operating point. Any other code returns the monthly value
		/// as newly constructed.
		/// </summary>
		protected internal P0GeneralModel.P0MonthlyValue Get_theta_Source_i(short pHeatPumpType, P58HeatingDHWSystems.P58ResultsHeatPumpPerBin pBin, P0GeneralModel.P0AmbientTemperature pAirSourceTemperature)
		{
			P0GeneralModel.P0MonthlyValue theta_Source_i = new P0GeneralModel.P0MonthlyValue();

			switch (pHeatPumpType)
			{
				case 1:
					{
						for (short i_month = 0; i_month < 12; i_month++)
						{
							theta_Source_i[i_month] = pAirSourceTemperature.ftheta_i[i_month];
						}
						return theta_Source_i;
					}
				case 0:
					{
						for (short i_month = 0; i_month < 12; i_month++)
						{
							theta_Source_i[i_month] = pAirSourceTemperature.ftheta_i[i_month];
						}
						return theta_Source_i;
					}
				case 2:
					{
						theta_Source_i.SetConstantValues(theAdditionalInterfaces.theP58MethodParameters.Get_theta_Brine(pBin.ftheta_OperatingPoint_i));
						return theta_Source_i;
					}
				case 3:
					{
						theta_Source_i.SetConstantValues(theAdditionalInterfaces.theP58MethodParameters.Get_theta_GroundWater(pBin.ftheta_OperatingPoint_i));
						return theta_Source_i;
					}
				default:
					{
						return theta_Source_i;
					}
			}
		}



		//correction factor heatemission from heatpumps
		protected internal P0GeneralModel.P0MonthlyValue Standard_f_ce_WP(bool pStandard, P0GeneralModel.P0MonthlyValue pInput, P0GeneralModel.P0MonthlyValue pAmbientTemperature, short pHeatPump)
		{
			P0GeneralModel.P0MonthlyValue f_ce_WP = new P0GeneralModel.P0MonthlyValue();
			bool localTempGreater18 = false;

			if (pStandard)
			{
				// Only index 0 of the ambient temperature is tested. A value above 17 sets the
				// flag passed to Get_f_ce_WP, and its single result fills all twelve months.
				if (pAmbientTemperature[0] > 17)
				{
					localTempGreater18 = true;
				}
				else
				{
					localTempGreater18 = false;
				}
				f_ce_WP.SetConstantValues(theAdditionalInterfaces.theP6MethodParameters.Get_f_ce_WP(localTempGreater18, pHeatPump));
				return f_ce_WP;
			}
			else
			{
				return pInput;
			}
		}

		/// <summary>
		/// Uses the same first-month test as Standard_f_ce_WP. Here the electric reheating flag,
		/// instead of the heat pump code, selects the P6 table entry.
		/// </summary>
		protected internal P0GeneralModel.P0MonthlyValue Standard_f_ce_NH(bool pStandard, P0GeneralModel.P0MonthlyValue pInput, P0GeneralModel.P0MonthlyValue pAmbientTemperature, bool pReheatingElectric)
		{
			P0GeneralModel.P0MonthlyValue f_ce_WP = new P0GeneralModel.P0MonthlyValue();
			bool localTempGreater18 = false;

			if (pStandard)
			{
				if (pAmbientTemperature[0] > 17)
				{
					localTempGreater18 = true;
				}
				else
				{
					localTempGreater18 = false;
				}
				f_ce_WP.SetConstantValues(theAdditionalInterfaces.theP6MethodParameters.Get_f_ce_NH(localTempGreater18, pReheatingElectric));
				return f_ce_WP;
			}
			else
			{
				return pInput;
			}
		}

		//power of fan for heat recovery in airhandling unit
		protected internal float Standard_p_el_Vent(bool pStandard, float pInput, P6Enums.RVSystem pSystemType, bool bDecentral, bool pHeatPump, bool pHeatRecovery, short pFanType, short pSystemAge)
		{
			if (pStandard)
			{
				// All six descriptors are passed on to the P6 table lookup that supplies the
				// default fan power.
				return theAdditionalInterfaces.theP6MethodParameters.Get_p_el_Vent_rv(pSystemType, bDecentral, pHeatPump, pHeatRecovery, pFanType, pSystemAge);
			}
			else
			{
				return pInput;
			}
		}

		/// <summary>
		/// The standard value is 1.0; otherwise the input passes through unchanged.
		/// </summary>
		protected internal float Standard_f_z(bool pStandard, float pInput)
		{

			if (pStandard)
			{
				return 1.0F;
			}
			else
			{
				return pInput;
			}
		}

		/// <summary>
		/// The standard value is 70; otherwise the caller's ratio passes through unchanged.
		/// </summary>
		protected internal float Standard_fRatioVolumeFlow(bool pStandard, float pInput)
		{
			if (pStandard)
			{
				return 70f;
			}
			else
			{
				return pInput;
			}
		}
	}
}
