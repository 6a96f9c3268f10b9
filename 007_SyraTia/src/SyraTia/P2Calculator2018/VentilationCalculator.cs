/*
 * Computes the ventilation part of the zone energy balance: air change rates and ventilation heat
 * transfer coefficients for mechanical ventilation, infiltration, window ventilation and the air
 * exchange of unconditioned zones. The void methods return nothing and write into
 * pZone.ResultsParameterZone or the monthly records of pZone.P2Results, and later steps read those
 * records. The residential supply and exhaust methods store fn_mech_ZUL and fn_mech_ABL per month.
 * The infiltration method combines those with fn_50 from DetermineN50 and the f_V_mech helper and
 * stores fn_inf and fn_inf_0. The window-ventilation methods then read those infiltration values
 * from the same H_V object.
 */
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P2HeatingCooling;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.DIN18599Utilities;
using BeldeRen;
using P16LocatedInBuilding = DIN18599DataModel.DIN18599Enumerations.P2LocatedInBuilding;
using P17AirTightness = DIN18599DataModel.DIN18599Enumerations.P2EnumAirTightness;
using P20TypeUnconditionedZone = DIN18599DataModel.DIN18599Enumerations.P2UnconditionedZoneType;

namespace SyraTia.P2Calculator2018
{
	internal class VentilationCalculator : DIN18599P2Calculator.P2CalculatorVentilation
	{
		internal VentilationCalculator(AdditionalInterfaces pAdditionalInterfaces, CalculatorsInterfaces pCalculatorsInterfaces) : base(pAdditionalInterfaces, pCalculatorsInterfaces) { }

		//6.3.2... Lüftungswirkung in Wohnzonen
		protected internal override void CalculateExhaustAirVolumeFlow_Residential(DIN18599Building pBuild, P0Zone pZone)
		{
			// Sums the exhaust rates of the zone's residential mechanical-ventilation domains and
			// keeps the larger of that sum and the design-based rate. The result is copied into
			// the usage-case record of all twelve months.
			float fVdot_OA_ABL = 0;
			//54
			float fdot_V_design_ABL = 0;
			if (fdot_V_design_ABL > 0.0001f) { //57
				fVdot_OA_ABL = fdot_V_design_ABL / pZone.ResultsParameterZone.fV;
			}

			//58 Luftvolumenstrom Abluft aus den Bemessungsblättern
			float ffn_mech_ABL = 0;
			// An empty domain list leaves the sum at 0, so the zone then ends up with an exhaust
			// rate of 0.
			foreach (P6RVDomain cr in pZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones) {
				ffn_mech_ABL += cr.ResultsParameterRVDomain.fn_mech_ABL;
			}
			if (fVdot_OA_ABL < ffn_mech_ABL) {
				fVdot_OA_ABL = ffn_mech_ABL;
			}

			// Rates below 0.01 count as no mechanical exhaust; for example, 0.005 becomes 0.
			if (fVdot_OA_ABL < 0.01f) { //60
				fVdot_OA_ABL = 0;
			}

			//61
			for (short iMonth = 0; iMonth < 12; iMonth++) //Bemerkung das gilt auch für zur Benutzerzeit nicht klimatisierte Zonen!
			{
				P2HeatTransferCoefficientVentilationMechanical pH_V_meth = pZone.P2Results.H_V_mech_nutz[iMonth];
				    // Only the exhaust field is written here; the supply fields of the same
				    // monthly record come from CalculateSupplyAirVolumeFlow_Residential.
				    pH_V_meth.fn_mech_ABL = fVdot_OA_ABL;			
			}
		}

		protected internal override void CalculateSupplyAirVolumeFlow_Residential(DIN18599Building pBuild, P0Zone pZone)
		{
			// Sums the supply rates of the residential domains, then derives the volume flow n·V
			// and the coefficient n·V·0.34. For example, n = 0.4 and V = 500 give 200 and 68.
			float fVdot_OA_ZUL = 0;
			float fH_V_mech_b = 0;

			//95
			float fn_mech_ZUL = 0;
			foreach (P6RVDomain pVentDomain in pZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones) {
				fn_mech_ZUL += pVentDomain.ResultsParameterRVDomain.fn_mech_ZUL;
			}
			// Small sums are treated as no supply; 0.008 becomes 0, so the flow and the
			// coefficient become 0 as well.
			if (fn_mech_ZUL < 0.01f) { //96
				fn_mech_ZUL = 0;
			}

			//97
			fVdot_OA_ZUL = fn_mech_ZUL * pZone.ResultsParameterZone.fV;

			//98 Wärmestromverlust Volumenstrom
			fH_V_mech_b = fn_mech_ZUL * pZone.ResultsParameterZone.fV * 0.34f;

			// The domain rates have no monthly dimension, so every month receives the same four
			// values.
			for (short iMonth = 0; iMonth < 12; iMonth++) {
				P2HeatTransferCoefficientVentilationMechanical pH_V_mech = pZone.P2Results.H_V_mech_nutz[iMonth];
				pH_V_mech.fn_mech = fn_mech_ZUL;
				pH_V_mech.fn_mech_ZUL = fn_mech_ZUL;
				pH_V_mech.fValue = fH_V_mech_b;
				pH_V_mech.fVdot_mech_b = fVdot_OA_ZUL;

				// Heated and cooled zones each get the coefficient in their Q_b_nutz record, while
				// their Q_b_we record gets 0 for the mechanical part.
				if (pZone.ResultsParameterZone.IsHeated)
				{
					//99
					pZone.P2Results.Q_h_b_a.Q_b_mth[iMonth].Q_b_nutz.H_V.fH_V_mech = fH_V_mech_b;

					pZone.P2Results.Q_h_b_a.Q_b_mth[iMonth].Q_b_we.H_V.fH_V_mech = 0;
				}
				if (pZone.ResultsParameterZone.IsCooled)
				{
					//100 

					pZone.P2Results.Q_c_b_a.Q_b_mth[iMonth].Q_b_nutz.H_V.fH_V_mech = fH_V_mech_b;

					pZone.P2Results.Q_c_b_a.Q_b_mth[iMonth].Q_b_we.H_V.fH_V_mech = 0;
				}

			}
		}

		//6.3.6.1 Wärmestromverlust Infiltration
		protected internal override void CalculateSpecificHeatTransferVentilationForInfiltration(DIN18599Building pBuild, P0Zone pZone)
		{
			// Derives the base infiltration rate n_0 = n50 · e_wind · f_ADT. Each month it scales
			// n_0 by f_V_mech over the daily ventilation share and stores the rate and n·V·0.34 in
			// the Q_b_nutz and Q_b_we records of the heating and cooling cases.
			float fH_V_inf_0 = 0;
			float fn_0 = 0;


			// Ventilationsflügel  und -klappen
			if (pZone.ZoneVentilation.bHasAirTransferDevice) {
				// The factor (n50 + 1.5) / n50 grows as n50 shrinks; for example, n50 = 2 gives
				// 1.75. The cap of 16 is reached at n50 = 0.1. At n50 = 0 float division yields
				// infinity, which the cap also turns into 16.
				pZone.ResultsParameterZone.ff_ADT = (pZone.ResultsParameterZone.fn_50 + 1.5f) / pZone.ResultsParameterZone.fn_50;
				if (pZone.ResultsParameterZone.ff_ADT > 16) {
					pZone.ResultsParameterZone.ff_ADT = 16;
				}
			}
			else {
				pZone.ResultsParameterZone.ff_ADT = 1;
			}
			//439
			fH_V_inf_0 =
			fn_0 = pZone.ResultsParameterZone.fn_50 * pZone.ResultsParameterZone.fe_wind * pZone.ResultsParameterZone.ff_ADT;

			//144
			if (pZone.ZoneVentilation.enumLocatedInBuilding == P16LocatedInBuilding.HeatedAreaBelowGround) { //443 unterhalb des Erdreichs
				//a) 444 
				WriteZero(pZone, 0, 0);
			}
			else if (!pZone.ResultsParameterZone.IsVentilated) {
				//b) 447
				WriteZero(pZone, fH_V_inf_0, fn_0);
			}
			else {
				//c) 
				float fH_inf_time_dependent = fH_V_inf_0;
				// Daily ventilation hours as a share of the day; 12 h gives 0.5. With n_0 = 0.2
				// and f_V_mech = 0.5, the rate below is 0.2 · (1 + (0.5 − 1) · 0.5) = 0.15.
				float ft_aj = pZone.BoundaryCondition.UserProfile.ft_v_op_d / 24f;

				// Zones below ground and unventilated zones were handled by WriteZero in the
				// branches above, so only ventilated zones reach this loop.
				for (int iMonth = 0; iMonth < 12; iMonth++) {

					//vent op und Vorhandensein von Lüftungsstrang
					if (pZone.ResultsParameterZone.IsHeated) {
						P2HeatTransferCoefficientVentilation pH_V_meth = pZone.P2Results.Q_h_b_a.Q_b_mth[iMonth].Q_b_nutz.H_V;

						// The rates passed in add the mechanical rates from H_V_mech_nutz to the
						// fn_z rates already stored in H_V_z, so both must be filled before this
						// runs.
						pH_V_meth.H_V_inf.ff_V_mech = Determine_f_V_mech(pZone, pZone.P2Results.H_V_mech_nutz[iMonth].fn_mech_ZUL + pH_V_meth.H_V_z.fn_z_ZUL, pZone.P2Results.H_V_mech_nutz[iMonth].fn_mech_ABL + pH_V_meth.H_V_z.fn_z_ABL);

						//436 
						pH_V_meth.H_V_inf.fn_inf = fH_inf_time_dependent * (1 + (pH_V_meth.H_V_inf.ff_V_mech - 1) * ft_aj);

						// Negative rates in the heating usage case are clamped to 0.
						if (pH_V_meth.H_V_inf.fn_inf < 0) { //184
							pH_V_meth.H_V_inf.fn_inf = 0;
						}

						//445
						pH_V_meth.H_V_inf.fn_inf_0 = fn_0;

						//186
						pH_V_meth.H_V_inf.fValue = pH_V_meth.H_V_inf.fn_inf * pZone.ResultsParameterZone.fV * 0.34f;


						//Wärmestromverlust Abluft im Heizungsfall
						pH_V_meth = pZone.P2Results.Q_h_b_a.Q_b_mth[iMonth].Q_b_we.H_V;

						//455 wenn keine Lüftung ausserhalb der Nutzungszeit stattfindet (z.B. Kita, Schule)
						if (pZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes) {
							// With ventilation switched off outside usage hours, the Q_b_we record
							// keeps the unscaled base rate together with a neutral factor of 1.
							pH_V_meth.H_V_inf.ff_V_mech = 1;

							pH_V_meth.H_V_inf.fn_inf = fH_inf_time_dependent;
						}
						else {
							//456
							pH_V_meth.H_V_inf.ff_V_mech = Determine_f_V_mech(pZone, pZone.P2Results.H_V_mech_we[iMonth].fn_mech_ZUL + pH_V_meth.H_V_z.fn_z_ZUL, pZone.P2Results.H_V_mech_we[iMonth].fn_mech_ABL + pH_V_meth.H_V_z.fn_z_ABL);

							//457
							pH_V_meth.H_V_inf.fn_inf = fH_inf_time_dependent * (1 + (pH_V_meth.H_V_inf.ff_V_mech - 1) * ft_aj);
						}
						// fn_inf_0 and ff_V_mech are kept next to fn_inf because
						// DetermineDelta_n_win_mech later reads them from this record.
						pH_V_meth.H_V_inf.fn_inf_0 = fn_0;
						//458
						pH_V_meth.H_V_inf.fValue = pH_V_meth.H_V_inf.fn_inf * pZone.ResultsParameterZone.fV * 0.34f;
					}


					//Wärmestromverlust Abluft im Kühlungsfall
					if (pZone.ResultsParameterZone.IsCooled) {
						// The cooling case repeats the heating steps with the Q_c_b_a records,
						// reading the same mechanical rates.
						P2HeatTransferCoefficientVentilation pH_V_meth = pZone.P2Results.Q_c_b_a.Q_b_mth[iMonth].Q_b_nutz.H_V;

						//382 Wirkung der maschinellen Lüftung
						pH_V_meth.H_V_inf.ff_V_mech = Determine_f_V_mech(pZone, pZone.P2Results.H_V_mech_nutz[iMonth].fn_mech_ZUL + pH_V_meth.H_V_z.fn_z_ZUL, pZone.P2Results.H_V_mech_nutz[iMonth].fn_mech_ABL + pH_V_meth.H_V_z.fn_z_ABL);

						//389 
						pH_V_meth.H_V_inf.fn_inf = fH_inf_time_dependent * (1 + (pH_V_meth.H_V_inf.ff_V_mech - 1) * ft_aj);

						//391 -394
						pH_V_meth.H_V_inf.fn_inf_0 = fn_0;
						//396
						pH_V_meth.H_V_inf.fValue = pH_V_meth.H_V_inf.fn_inf * pZone.ResultsParameterZone.fV * 0.34f;




						//Wärmestromverlust Abluft im Kühlungsfall
						pH_V_meth = pZone.P2Results.Q_c_b_a.Q_b_mth[iMonth].Q_b_we.H_V;

						//400 wenn keine Lüftung ausserhalb der Nutzungszeit stattfindet (z.B. Kita, Schule)
						if (pZone.ResultsParameterZone.bMechanicalVentilationSwitchedOffWhileNonOperatingTimes) {
							// As in the heating case, switched-off ventilation leaves the base
							// rate unscaled for the Q_b_we record.
							pH_V_meth.H_V_inf.ff_V_mech = 1;

							pH_V_meth.H_V_inf.fn_inf = fH_inf_time_dependent;
						}
						else {

							//401 Wirkung der maschinellen Lüftung
							pH_V_meth.H_V_inf.ff_V_mech = Determine_f_V_mech(pZone, pZone.P2Results.H_V_mech_we[iMonth].fn_mech_ZUL + pH_V_meth.H_V_z.fn_z_ZUL, pZone.P2Results.H_V_mech_we[iMonth].fn_mech_ABL + pH_V_meth.H_V_z.fn_z_ABL);

							//402 
							pH_V_meth.H_V_inf.fn_inf = fH_inf_time_dependent * (1 + (pH_V_meth.H_V_inf.ff_V_mech - 1) * ft_aj);
						}

						//403
						pH_V_meth.H_V_inf.fn_inf_0 = fn_0;
						//406
						pH_V_meth.H_V_inf.fValue = pH_V_meth.H_V_inf.fn_inf * pZone.ResultsParameterZone.fV * 0.34f;
					}
				}
			}
		}

		protected void WriteZero(P0Zone pZone, float fH_inf_time_dependent, float fH_v_inf_0)
		{
			// Writes one fixed rate, f_V_mech = 1 and the same coefficient into all heating and
			// cooling records of every month. It is called with zeros for zones below ground and
			// with n_0 for unventilated zones. The first argument is a rate and is turned into
			// n·V·0.34 here.
			float fH_V = fH_inf_time_dependent * pZone.ResultsParameterZone.fV * 0.34f;

			for (short iMonth = 0; iMonth < 12; iMonth++) {
				if (pZone.ResultsParameterZone.IsHeated) {

					P2HeatTransferCoefficientVentilationInfiltration pInfiltration = pZone.P2Results.Q_h_b_a.Q_b_mth[iMonth].Q_b_nutz.H_V.H_V_inf;
					pInfiltration.ff_V_mech = 1;
					pInfiltration.fn_inf = fH_inf_time_dependent;
					pInfiltration.fn_inf_0 = fH_v_inf_0;

					//191
					pInfiltration.fValue = fH_V;

					pInfiltration = pZone.P2Results.Q_h_b_a.Q_b_mth[iMonth].Q_b_we.H_V.H_V_inf;
					pInfiltration.ff_V_mech = 1;
					pInfiltration.fn_inf = fH_inf_time_dependent;
					pInfiltration.fn_inf_0 = fH_v_inf_0;
					pInfiltration.fValue = fH_V;
				}

				if (pZone.ResultsParameterZone.IsCooled) {

					P2HeatTransferCoefficientVentilationInfiltration pInfiltration = pZone.P2Results.Q_c_b_a.Q_b_mth[iMonth].Q_b_nutz.H_V.H_V_inf;
					pInfiltration.ff_V_mech = 1;
					pInfiltration.fn_inf = fH_inf_time_dependent;
					pInfiltration.fn_inf_0 = fH_v_inf_0;

					pInfiltration.fValue = fH_V;

					pInfiltration = pZone.P2Results.Q_c_b_a.Q_b_mth[iMonth].Q_b_we.H_V.H_V_inf;
					pInfiltration.ff_V_mech = 1;
					pInfiltration.fn_inf = fH_inf_time_dependent;
					pInfiltration.fn_inf_0 = fH_v_inf_0;
					pInfiltration.fValue = fH_V;
				}

			}

		}

		protected internal override void DetermineN50(DIN18599Building pBuilding, P0Zone pZone)
		{
			// Sets fn_50, and fq_50, from design inputs or from tabulated values. For conditioned
			// volumes above 1500, n50 comes from q50 · A / V; for example, q50 = 3, A = 1000 and V
			// = 2000 give 1.5. Smaller buildings take n50 directly and get fq_50 = −1 or 0 instead
			// of a q50.
			if (pZone.ZoneVentilation.enumAirTightness == P17AirTightness.WithRequirementse_50orDesign) {

				if (pBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fV > 1500) {

					//wenn Wert vom Eingabeformular größer als 0.01 wird er
					float fA_fDesign = pBuilding.ResultsParameterBuilding.A.fValue;
					// A design envelope area is used only above 0.01; otherwise the building's A
					// applies.
					if (pZone.ZoneVentilation.fA_f_design > 0.01f) {
						fA_fDesign = pZone.ZoneVentilation.fA_f_design;
					}

					float fq_50 = theAdditionalInterfaces.theP2MethodParameters.Get_fq_50(pZone.ZoneVentilation.enumAirTightness, pZone.ResultsParameterZone.IsVentilated);
					//wenn Wert vom Eingabeformular größer als 0.01 wird er
					if (pZone.ZoneVentilation.fq_50_design > 0.01f) {
						fq_50 = pZone.ZoneVentilation.fq_50_design;
					}
					else {

						// If a design n50 exists but no design q50, that n50 is taken as is, and
						// the early return skips the final clamp. If neither exists, error 0009 is
						// raised and the tabulated q50 is used.
						if (pZone.ZoneVentilation.fn_50_design > 0.01f) {
							pZone.ResultsParameterZone.fq_50 = -1;
							pZone.ResultsParameterZone.fn_50 = pZone.ZoneVentilation.fn_50_design;
							return;


						}
						if (theAdditionalInterfaces.theEvents != null) { theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pZone.strObjectID, pZone.strName, 25, "P2_Calculator_Error_0009", true); }
					}
					pZone.ResultsParameterZone.fq_50 = fq_50;
					pZone.ResultsParameterZone.fn_50 = fq_50 * fA_fDesign / pBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fV;
				}
				else {
					pZone.ResultsParameterZone.fq_50 = -1;//Trick 17

					// The design n50 is taken even when it is missing. A value below 0.01 raises
					// error 0010 but stays, and the clamp at the end turns values under 0.0001
					// into 0.
					pZone.ResultsParameterZone.fn_50 = pZone.ZoneVentilation.fn_50_design;

					if (pZone.ResultsParameterZone.fn_50 < 0.01f) {
						if (theAdditionalInterfaces.theEvents != null) { theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pZone.strObjectID, pZone.strName, 25, "P2_Calculator_Error_0010", true); }
					}
				}

			}
			else {
				// Without air-tightness requirements, tabulated q50 or n50 values fill in for
				// missing design values and no error is raised.
				if (pBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fV > 1500) {

					//wenn Wert vom Eingabeformular bzw. MoBa-Datei größer als 0.01 wird er
					float fA_fDesign = pBuilding.ResultsParameterBuilding.A.fValue;
					if (pZone.ZoneVentilation.fA_f_design > 0.01f) {
						fA_fDesign = pZone.ZoneVentilation.fA_f_design;
					}

					float fq_50 = theAdditionalInterfaces.theP2MethodParameters.Get_fq_50(pZone.ZoneVentilation.enumAirTightness, pZone.ResultsParameterZone.IsVentilated);
					//wenn Wert vom Eingabeformular bzw. MoBa-Datei größer als 0.01 wird er
					if (pZone.ZoneVentilation.fq_50_design > 0.01f) {
						fq_50 = pZone.ZoneVentilation.fq_50_design;
					}

					pZone.ResultsParameterZone.fq_50 = fq_50;
					pZone.ResultsParameterZone.fn_50 = fq_50 * fA_fDesign / pBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fV;

				}
				else {
					pZone.ResultsParameterZone.fq_50 = 0;//Trick 17

					if (pZone.ZoneVentilation.fn_50_design > 0.01f) {
						pZone.ResultsParameterZone.fn_50 = pZone.ZoneVentilation.fn_50_design;
					}
					else {
						pZone.ResultsParameterZone.fn_50 = theAdditionalInterfaces.theP2MethodParameters.Get_fn_50(pZone.ZoneVentilation.enumAirTightness, pZone.ResultsParameterZone.IsVentilated);
					}
				}
			}

			// Tiny or negative rates are clamped to 0, so later products with n50 do not carry
			// noise.
			if (pZone.ResultsParameterZone.fn_50 < 0.0001f) { pZone.ResultsParameterZone.fn_50 = 0; }
		}

		protected internal override float Determine_f_V_mech(P0Zone pZone, float pn_ZUL, float pn_ABL)
		{
			// Returns 1 for balanced supply and exhaust, and when e_wind is about 0, which also
			// avoids dividing by it. Otherwise f = 1 / (1 + f_wind/e_wind · ((n_ABL −
			// n_ZUL)/(n50·f_ADT))²). The square makes the result ignore which side is larger. For
			// example, f_wind = 15, e_wind = 0.07, n50 = 2, f_ADT = 1, n_ABL = 0.5 and n_ZUL = 0
			// give 1/(1 + 214.3 · 0.0625) ≈ 0.07.
			if (Utilities.CompareFloats3(pn_ZUL, pn_ABL)) {
				return 1; //b)
			}

			float ff_V_mech = 1;

			if (pZone.ResultsParameterZone.fe_wind < 0.0001f) {
				return 1;
			}

			ff_V_mech = 1f / (1f + (pZone.ResultsParameterZone.ff_wind / pZone.ResultsParameterZone.fe_wind) * (float)System.Math.Pow((pn_ABL - pn_ZUL) / (pZone.ResultsParameterZone.fn_50 * pZone.ResultsParameterZone.ff_ADT), 2));

			// Values under 0.0001 are returned as 0. This includes n50·f_ADT = 0, where the
			// division gives infinity and f gives 0.
			if (ff_V_mech < 0.0001f) { return 0; }
			return ff_V_mech;
		}

		protected internal override void Determine_n_win(
			DIN18599Building pBuilding, P0Zone pZone, int pMonth, P2HeatTransferCoefficientVentilation pH_V, bool WithVentilation,
			float pn_nutz, float pt_nutz, float pt_nutz_24, float pt_V_mech, float pn_50, float pe_wind, float pf_V_mech, float pn_ZUL, float pn_ABL
			)
		{
			// Computes one month of window ventilation into pH_V.H_V_win. It reads the
			// infiltration values that CalculateSpecificHeatTransferVentilationForInfiltration
			// stored in the same pH_V, so that method's results must already be present.
			float fHV_win_withoutSeasonal = 0;

			pH_V.H_V_win.fn_win_min = Determine_n_win_min(pBuilding, pZone);

			if (pZone.ResultsParameterZone.bIsNonResidentialZone)
			{
				pH_V.H_V_win.f_win_seasonal = 1;
			}
			else
			{
				float fT_ed = pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures[pMonth];
				// The seasonal factor for residential zones is 0.04 · T + 0.8; for example, 10 °C
				// gives 1.2 and −5 °C gives 0.6.
				pH_V.H_V_win.f_win_seasonal = 0.04f * fT_ed + 0.8f;
			}

			if (WithVentilation)
			{
				//P2R58 
				pH_V.H_V_win.fn_win_min_mth = pH_V.H_V_win.fn_win_min * pH_V.H_V_win.f_win_seasonal;

				//P2R339
				pH_V.H_V_win.fdelta_n_win_mech_0 = DetermineDelta_n_win_mech(pn_nutz, pH_V);

				//P2R721
				pH_V.H_V_win.fdelta_n_win_mech = Compute_delta_n_win_mech(pH_V, pn_ZUL, pn_ABL);

				// When mechanical ventilation runs for fewer hours than the usage time, the
				// remaining hours get the free window addition. For example, t_nutz = 12 and
				// t_V_mech = 8 weight delta_n_win by 4/24 and delta_n_win_mech by 8/24.
				if (pt_V_mech < pt_nutz)
				{
					pH_V.H_V_win.fdelta_n_win = Determine_delta_n_win(pn_nutz, pH_V);
					pH_V.H_V_win.fn_win = pH_V.H_V_win.fn_win_min_mth + pH_V.H_V_win.fdelta_n_win * (pt_nutz - pt_V_mech) / 24 + pH_V.H_V_win.fdelta_n_win_mech * pt_V_mech / 24;
					// The same sum with the unscaled minimum rate feeds the coefficient without
					// seasonal correction.
					fHV_win_withoutSeasonal = pH_V.H_V_win.fn_win_min + pH_V.H_V_win.fdelta_n_win * (pt_nutz - pt_V_mech) / 24 + pH_V.H_V_win.fdelta_n_win_mech * pt_V_mech / 24;
				}
				else
				{
					pH_V.H_V_win.fn_win = pH_V.H_V_win.fn_win_min_mth + pH_V.H_V_win.fdelta_n_win_mech * pt_V_mech / 24;

					fHV_win_withoutSeasonal = pH_V.H_V_win.fn_win_min + pH_V.H_V_win.fdelta_n_win_mech * pt_V_mech / 24;
				}
				pH_V.H_V_win.fn_win_mth = pH_V.H_V_win.fn_win;
			}
			else
			{
				pH_V.H_V_win.fdelta_n_win = Determine_delta_n_win(pn_nutz, pH_V);
				// pt_nutz_24 is multiplied in directly, so it is expected to be a share of the day
				// rather than hours.
				pH_V.H_V_win.fn_win = pH_V.H_V_win.fn_win_min + pH_V.H_V_win.fdelta_n_win * pt_nutz_24;

				fHV_win_withoutSeasonal = pH_V.H_V_win.fn_win_min + pH_V.H_V_win.fdelta_n_win * pt_nutz_24;

				if (pZone.ResultsParameterZone.bIsNonResidentialZone)
				{
					pH_V.H_V_win.fn_win_mth = pH_V.H_V_win.fn_win;
				}
				else
				{
					pH_V.H_V_win.fn_win_mth = pH_V.H_V_win.fn_win * pH_V.H_V_win.f_win_seasonal;
				}
			}

			// The main coefficient uses the monthly seasonal rate, while the second one uses the
			// rate without seasonal correction; both are multiplied by V·0.34.
			pH_V.H_V_win.fValue = pH_V.H_V_win.fn_win_mth * pZone.ResultsParameterZone.fV * 0.34f;
			pH_V.H_V_win.fH_v_win_withoutSeasonalCorrection = fHV_win_withoutSeasonal * pZone.ResultsParameterZone.fV * 0.34f;
		}

		protected internal override float Determine_delta_n_win(float pn_nutz, P2HeatTransferCoefficientVentilation pH_V)
		{
			float fdelta_n_win = 0;

			// Below a usage rate of 1.2, infiltration is weighted by (n_nutz − 0.2). For example,
			// n_nutz = 0.5 and n_inf = 0.2 give 0.5 − 0.3·0.2 − 0.1 = 0.34. From 1.2 upward it is
			// subtracted in full, so 2 and 0.3 give 1.6.
			if (pn_nutz < 1.2f)
			{
				fdelta_n_win = pn_nutz - (pn_nutz - 0.2f) * pH_V.H_V_inf.fn_inf - 0.1f;
			}
			else
			{
				fdelta_n_win = pn_nutz - pH_V.H_V_inf.fn_inf - 0.1f;
			}

			//P2R333
			if (fdelta_n_win < 0.001f) { fdelta_n_win = 0; }

			return fdelta_n_win;
		}

		protected float DetermineDelta_n_win_mech(float pn_nutz, P2HeatTransferCoefficientVentilation pMonthlyParameters)
		{
			float fdelta_n_win_mech = 0;

			// Same form as Determine_delta_n_win, but with fn_inf_0 · f_V_mech in place of fn_inf.
			// Results under 0.001 become 0.
			if (pn_nutz < 1.2f)
			{
				fdelta_n_win_mech = pn_nutz - (pn_nutz - 0.2f) * pMonthlyParameters.H_V_inf.fn_inf_0 * pMonthlyParameters.H_V_inf.ff_V_mech - 0.1f;
			}
			else
			{
				fdelta_n_win_mech = pn_nutz - pMonthlyParameters.H_V_inf.fn_inf_0 * pMonthlyParameters.H_V_inf.ff_V_mech - 0.1f;
			}

			if (fdelta_n_win_mech < 0.001f) { return 0; }
			return fdelta_n_win_mech;
		}

		protected float Compute_delta_n_win_mech(P2HeatTransferCoefficientVentilation pMonthlyParameters, float pn_ZUL, float pn_ABL)
		{
			float fWertInGleicchung3 = 0;

			// For example, with delta_0 = 0.3, n_ZUL = 0.5 and n_inf_0 = 0.2, n_ABL = 0.6 gives 0
			// (0.6 ≤ 0.7), and n_ABL = 1.0 gives 1.0 − 0.5 − 0.2 = 0.3. If delta_0 exceeds n_ZUL
			// and the exhaust stays within delta_0 + n_inf_0, the result is delta_0 − n_ZUL.
			if (pMonthlyParameters.H_V_win.fdelta_n_win_mech_0 <= pn_ZUL)
			{
				if (pn_ABL <= pn_ZUL + pMonthlyParameters.H_V_inf.fn_inf_0)
				{
					//ohne Wirkung der mech. Lüftung (keine "Absaugwirkung" auf die freie Lüftung)  
					fWertInGleicchung3 = 0;
				}
				else
				{
					fWertInGleicchung3 = pn_ABL - pn_ZUL - pMonthlyParameters.H_V_inf.fn_inf_0;
				}
			}
			else
			{
				if (pn_ABL <= pMonthlyParameters.H_V_win.fdelta_n_win_mech_0 + pMonthlyParameters.H_V_inf.fn_inf_0)
				{
					fWertInGleicchung3 = pMonthlyParameters.H_V_win.fdelta_n_win_mech_0 - pn_ZUL;
				}
				else
				{
					fWertInGleicchung3 = pn_ABL - pn_ZUL - pMonthlyParameters.H_V_inf.fn_inf_0;
				}
			}
			return fWertInGleicchung3;
		}

		protected internal override void CalculateSpecificHeatTransferVentilation_UnheatedAndOrUncooledZone(DIN18599Building pBuild, P0Zone pZone)
		{
			// Only zones lacking heating or cooling get air exchange rates here; a zone that is
			// both returns at once.
			if (pZone.ResultsParameterZone.IsHeated && pZone.ResultsParameterZone.IsCooled) {
				return;
			}

			int iMonth = 0;

			P0MonthlyValue Betriebs_n_UEH_ABWAE_Nutzung = new P0MonthlyValue();

			// Zones below ground get 0 in every month.
			if (pZone.ZoneVentilation.enumLocatedInBuilding != P16LocatedInBuilding.HeatedAreaBelowGround) {
				pZone.ZoneVentilation.n_ue_design.AddUp();
				// When fValue of the design values exceeds 0.1 after AddUp, the twelve monthly
				// design values are taken unchanged.
				if (pZone.ZoneVentilation.n_ue_design.fValue > 0.1f)
				{ //116
					for (iMonth = 0; iMonth < 12; iMonth++) 
					{
						Betriebs_n_UEH_ABWAE_Nutzung[iMonth] = pZone.ZoneVentilation.n_ue_design[iMonth];
					}
				}
				else if (pZone.enumTypeUnconditionedZone == P20TypeUnconditionedZone.Stairway) {
					// Stairways with a double-skin facade spacing above 0.499 get c_v_GDF · A_GDF,
					// clamped at 0 and stored in A_GDF_areo, times fV_Halle. fV_Halle is 1500
					// unless a design value is given; for example, c_v = 0.002 and A = 2 give
					// 0.004 and then 6. Other stairways get 10, and other zones get 0.6.
					float fV_Halle = 1500f;
					float fz = 0;
					if (pZone.ZoneVentilation.fDistanceLayersOfDoubleSkinFacades > 0.499f) {
						// A negative A_GDF raises error 0002 but the loop still runs; its negative
						// products are then clamped to 0.
						if (pZone.ZoneVentilation.fA_GDF < 0) {
							if (theAdditionalInterfaces.theEvents != null) { theAdditionalInterfaces.theEvents.TriggerError(pBuild.strObjectID, pZone.strObjectID, pZone.strName, 5, "P2_DataModel_Error_0002", true); }
						}
						if (pZone.ZoneVentilation.fz_GDF_design > 0.0001f) {
							fV_Halle = pZone.ZoneVentilation.fz_GDF_design;
						}
						for (iMonth = 0; iMonth < 12; iMonth++) {
							fz = pZone.ZoneVentilation.c_v_GDF[iMonth];
							if (fz < 0.0001f) { fz = 0; }
							fz *= pZone.ZoneVentilation.fA_GDF;

							if (fz < 0.0001f) { fz = 0; }
							pZone.ResultsParameterZone.A_GDF_areo[iMonth] = fz;
							fz = fV_Halle * fz;
							Betriebs_n_UEH_ABWAE_Nutzung[iMonth] = fz;
						}
					}
					else {
						for (iMonth = 0; iMonth < 12; iMonth++) {
							Betriebs_n_UEH_ABWAE_Nutzung[iMonth] = 10;
						}
					}
				}
				else {
					for (iMonth = 0; iMonth < 12; iMonth++) {
						Betriebs_n_UEH_ABWAE_Nutzung[iMonth] = 0.6f;
					}
				}
			}
			else {
				for (iMonth = 0; iMonth < 12; iMonth++) {
					Betriebs_n_UEH_ABWAE_Nutzung[iMonth] = 0;
				}
			}


			// Heating-case results go only to unheated zones that have a Theta_u_h record.
			if (!pZone.ResultsParameterZone.IsHeated && pZone.P2Results.Theta_u_h != null) {
				for (iMonth = 0; iMonth < 12; iMonth++) {
					P2ResultsUnconditionedZoneCaseHeating pHeating = pZone.P2Results.Theta_u_h;
					pHeating.n_ue[iMonth] = Betriebs_n_UEH_ABWAE_Nutzung[iMonth];
				}
			}

			// Cooling-case results go only to uncooled zones that are flagged for the
			// uncooled-zone calculation and have a Theta_u_c record.
			if (pZone.ResultsParameterZone.IsCooled) {
				return;
			}

			if (!pZone.ResultsParameterZone.IsConsideredForCalculationUncooledZones) {
				return;
			}

			if (pZone.P2Results.Theta_u_c == null) {
				return;
			}

			P2ResultsUnconditionedZoneCaseCooling pCooling = pZone.P2Results.Theta_u_c;
			for (iMonth = 0; iMonth < 12; iMonth++) {
				pCooling.n_ue[iMonth] = Betriebs_n_UEH_ABWAE_Nutzung[iMonth];
			}
		}
	}
}
