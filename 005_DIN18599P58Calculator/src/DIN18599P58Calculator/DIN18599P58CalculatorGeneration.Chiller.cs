/*
 * Works out, month by month, how much of the heating and hot water demand a heat pump tied to the
 * ventilation system covers, how long it runs, its generation losses, its regenerative share and
 * the demand left over. The method first merges the heating and/or DHW operating data into local
 * monthly arrays. It then optionally swaps in standard per-bin data and picks one of four
 * configuration cases from the ventilation system type and the pump's placement. DHW is computed
 * before heating because the heating on-time and capacity subtract the DHW result. All results are
 * written onto the pHeatPump component, and generation losses are added into its ResultsEnergy.
 */
using System;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599P58Calculator
{
    internal partial class P58CalculatorGeneration
    {
		/// <summary>
		/// pType picks the services. HeatingWith always covers heating and adds DHW when
		/// bCombinedHeatPump is set, DHWWith covers DHW only, and any other value returns before
		/// anything is written. pOP_Heating and pOP_DHW are cast to P5OperatingData and
		/// P8OperatingData in the branches that read them, so they must be those types.
		/// </summary>
		protected internal virtual void Calculate_HeatPump_RV(P6HeatGeneratorHeatPumpComponent pHeatPump, P58OperatingData pOP_Heating, P58OperatingData pOP_DHW, P58Enums.HeatingDHW pType, DIN18599Building pBuilding, P5HeatGenerationUnit pUnit)
		{
			// The component's Generator must be a P6HeatGeneratorHeatPump, or this cast throws
			// InvalidCastException.
			P6HeatGeneratorHeatPump HeatPump = (P6HeatGeneratorHeatPump) pHeatPump.Generator;

			P6HeatGeneratorHeatPumpDataPerBin BinHeating = new P6HeatGeneratorHeatPumpDataPerBin();
			P6HeatGeneratorHeatPumpDataPerBin BinDHW = new P6HeatGeneratorHeatPumpDataPerBin();

			P5OperatingData HeatingOP;
			P8OperatingData DHWOP;

			// Stays at the enum's zero value only if pType matches no branch, and the method then
			// returns before using it.
			P6Enums.RVSystem enRVSystem = 0;
			bool bHeatRecovery = false;
			float theta_i_h_soll = 0;
			float t_rv_mech_day = 0; //Faktor: Tage mit/Tage ohne RLT (incl. Nacht) [-], %

			P0MonthlyValue fVdot_mech_mth = new P0MonthlyValue();   //: Monatl. gemittelter Luftdurchsatz der RLT-Anlage
			P0MonthlyValue feta_WUET_mth = new P0MonthlyValue();   //: WRG Wärmebereitstellungsgrad, monatsbezogen
			P0MonthlyValue ftheta_e = new P0MonthlyValue();        //: Monatliche Außentemperatur
			P0MonthlyValue ft_rv_mech_mth = new P0MonthlyValue();  //: Monatlicher Anteil der RLT-betriebstage
			P0MonthlyValue fVdot_mech_ABL_mth = new P0MonthlyValue(); //: Monatl. Anteil des ABL-Volumenstroms, der zur Nachheizung dient
			P0MonthlyValue fQ_w_outg = new P0MonthlyValue();  //: Monatl. Wärmeübergabe für dezentrale nTWE
            P0MonthlyValue fQ_x_outg = new P0MonthlyValue();  //: Monatl. Wärmeübergabe für Heizung

            bool bHeatingWithPump = false;
			bool bDHWWithPump = false;

			if (pType == P58Enums.HeatingDHW.HeatingWith)
			{
				bHeatingWithPump = true;
				if (pHeatPump.bCombinedHeatPump)
				{
					bDHWWithPump = true;

					// In the combined case, supply air flow, heat recovery efficiency, heating
					// demand and the system type come from heating only; DHW contributes its
					// demand and, where both exist, the stricter of the two values.
					HeatingOP = (P5OperatingData) pOP_Heating;
					DHWOP = (P8OperatingData) pOP_DHW;
					// The flag is set on the caller's DHW operating object, so it stays set after
					// this method returns.
					DHWOP.bHeatPumpRV = true;
					enRVSystem = HeatingOP.enRVSystem;
					bHeatRecovery = HeatingOP.bHeatRecovery;
					//leider nur Heizung kann es anders laufen:
					theta_i_h_soll = (float) Math.Max(HeatingOP.ftheta_i_h_soll, DHWOP.ftheta_i_h_soll);
					t_rv_mech_day = (float) Math.Max(HeatingOP.ft_rv_mech_day, DHWOP.ft_rv_mech_day);
					for (short iMonth = 0; iMonth < 12; iMonth++)
					{
						fVdot_mech_mth[iMonth] = HeatingOP.Monthly[iMonth].fVdot_mech_mth;
						feta_WUET_mth[iMonth] = HeatingOP.Monthly[iMonth].feta_WUET_mth;
						ftheta_e[iMonth] = (float) Math.Min(HeatingOP.Monthly[iMonth].ftheta_e, DHWOP.Monthly[iMonth].ftheta_e); //leider nur Heizung kann es anders laufen:
						ft_rv_mech_mth[iMonth] = (float) Math.Max(HeatingOP.Monthly[iMonth].ft_rv_mech_mth, DHWOP.Monthly[iMonth].ft_rv_mech_mth);
						fVdot_mech_ABL_mth[iMonth] = (float) Math.Max(HeatingOP.Monthly[iMonth].fVdot_mech_ABL_mth, DHWOP.Monthly[iMonth].fVdot_mech_ABL_mth);
						fQ_w_outg[iMonth] = DHWOP.Monthly[iMonth].fQ_w_outg;
						fQ_x_outg[iMonth] = HeatingOP.Monthly[iMonth].fQ_x_outg;
					}
				}
				else
				{
					HeatingOP = (P5OperatingData) pOP_Heating;

					enRVSystem = HeatingOP.enRVSystem;
					bHeatRecovery = HeatingOP.bHeatRecovery;
					theta_i_h_soll = HeatingOP.ftheta_i_h_soll;
					t_rv_mech_day = HeatingOP.ft_rv_mech_day;
					for (short iMonth = 0; iMonth < 12; iMonth++)
					{
						fVdot_mech_mth[iMonth] = HeatingOP.Monthly[iMonth].fVdot_mech_mth;
						feta_WUET_mth[iMonth] = HeatingOP.Monthly[iMonth].feta_WUET_mth;
						ftheta_e[iMonth] = HeatingOP.Monthly[iMonth].ftheta_e;
						ft_rv_mech_mth[iMonth] = HeatingOP.Monthly[iMonth].ft_rv_mech_mth;
						fVdot_mech_ABL_mth[iMonth] = HeatingOP.Monthly[iMonth].fVdot_mech_ABL_mth;
                        // Heating-only pump: the DHW demand is zero, so the DHW split and the DHW
                        // term of the output totals below add nothing.
                        fQ_w_outg[iMonth] = 0.0f;
                        fQ_x_outg[iMonth] = HeatingOP.Monthly[iMonth].fQ_x_outg;
					}
				}
			}
			else if (pType == P58Enums.HeatingDHW.DHWWith)
			{
				bDHWWithPump = true;
				DHWOP = (P8OperatingData) pOP_DHW;
				DHWOP.bHeatPumpRV = true;

				enRVSystem = DHWOP.enRVSystem;
				bHeatRecovery = DHWOP.bHeatRecovery;
				theta_i_h_soll = DHWOP.ftheta_i_h_soll;
				t_rv_mech_day = DHWOP.ft_rv_mech_day;
				for (short iMonth = 0; iMonth < 12; iMonth++)
				{
					// DHW-only pump: supply flow and recovery efficiency are zeroed, and the heat
					// recovery credit below is computed only when heating is served.
					fVdot_mech_mth[iMonth] = 0.0f;
					feta_WUET_mth[iMonth] =  0.0f;
					ftheta_e[iMonth] = DHWOP.Monthly[iMonth].ftheta_e;
					ft_rv_mech_mth[iMonth] = DHWOP.Monthly[iMonth].ft_rv_mech_mth;
					fVdot_mech_ABL_mth[iMonth] = DHWOP.Monthly[iMonth].fVdot_mech_ABL_mth;
					fQ_w_outg[iMonth] = DHWOP.Monthly[iMonth].fQ_w_outg;
                    fQ_x_outg[iMonth] = 0.0f;
				}
			}
			else
			{
				//kann nicht sein
				return;
			}
			
			// When the standard flag is set, the per-bin lists on the generator are overwritten
			// with standard sets chosen from system type, placement and heat recovery, but only
			// for the services this pump serves.
			if (HeatPump.bDataPerBin_Standard)
			{
				if (bHeatingWithPump)
				{
					HeatPump.DataPerBinHeating = this.Standard_DataPerBinRVHeating(enRVSystem, HeatPump.enumHeatPumpRV, bHeatRecovery, HeatPump.strObjectID, HeatPump.strName);
				}
		
				if (bDHWWithPump) 
				{
					HeatPump.DataPerBinDHW = this.Standard_DataPerBinRVDHW(enRVSystem, HeatPump.enumHeatPumpRV, bHeatRecovery, HeatPump.strObjectID, HeatPump.strName);
				}
			}

			// Result slots are sized to the larger of the two record lists so that one index
			// serves both loops; for example, 3 heating records and 1 DHW record give 3 slots.
			short iArraySize = 1;

			//iArraySize für bin-Variable muss um  >=1 dimensioniert werden
			//wenn weder Heizen noch nTWE --> sollte eigentlich nicht vorkommen
            iArraySize = (short) Math.Max(HeatPump.DataPerBinHeating.Count, HeatPump.DataPerBinDHW.Count);
            
			// With no records at all only a warning is raised; the array then has length zero, the
			// bin loops below do not run and the monthly maxima stay at zero.
			if (iArraySize < 1)
			{
				if (this.theAdditionalInterfaces.theEvents != null)
				{
					this.theAdditionalInterfaces.theEvents.TriggerError(HeatPump.strObjectID, HeatPump.strName, (short) Error_Warning_Fatal.Warning,
						"P58_Calculator_Error_0010","Wärmepumpe: keine Datensätze (Temperaturklassen) mit Kennwerten angegeben.", true);
				}
			}

            // Per-bin results are rebuilt on each call, replacing any earlier ones.
            pHeatPump.bin = new P6ResultsHeatPumpPerBin[iArraySize];

            for (short iiBin = 0; iiBin < iArraySize; iiBin++)
            {
                pHeatPump.bin[iiBin] = new P6ResultsHeatPumpPerBin();
			}

			//WP oder NH?
			bool IsWP_6_11 = false;
			bool IsWP_6_10_HR = false;
			bool IsWP_6_12_HR = false;
			bool IsNH_ABL = false;

            // The four cases are tested in order and the first match wins. If none matches, every
            // flag stays false and no case-specific capacity is computed in the bin loops.
            if (enRVSystem == P6Enums.RVSystem.SingleSystem && HeatPump.enumHeatPumpRV == (int) P6Enums.HeatPumpRV.InHE) //ABL + HR in WP
            {
                IsWP_6_11 = true;
            }
            else if (enRVSystem == P6Enums.RVSystem.Single_or_Parallel &&
                    HeatPump.enumHeatPumpRV == (int) P6Enums.HeatPumpRV.inRLT) //AUL + HR in Nicht WP
            {
                IsWP_6_10_HR = true;
            }
            else if (((enRVSystem == P6Enums.RVSystem.Single_or_Parallel && HeatPump.enumHeatPumpRV == (int) P6Enums.HeatPumpRV.InHE) || //ABL + HR in Nicht WP
                (enRVSystem == P6Enums.RVSystem.SerialSystem && HeatPump.enumHeatPumpRV == (int) P6Enums.HeatPumpRV.inRLT)) ) //AUL + HR in WP
            {
                IsWP_6_12_HR = true;
            }
            else if (HeatPump.enumHeatPumpRV == (int) P6Enums.HeatPumpRV.NoWP) //nur Heizen
            {
                IsNH_ABL = true;
            }

			// The monthly generation loss factor is either the standard value or the component's
			// own value, depending on the flag, and it is needed for both services below.
			pHeatPump.ff_ce_WP_mth = Standard_f_ce_WP(pHeatPump.bf_ce_WP_mth_Standard, pHeatPump.ff_ce_WP_mth, pHeatPump.AmbientTemperature.ftheta_i, HeatPump.enumHeatPumpRV);
			
			if (bHeatingWithPump)
			{
			// The reheater loss factor is only needed for heating, where serial systems use it.
			pHeatPump.ff_ce_NH_mth = Standard_f_ce_NH(pHeatPump.bf_ce_NH_mth_Standard, pHeatPump.ff_ce_NH_mth, pHeatPump.AmbientTemperature.ftheta_i, pHeatPump.bReheatingElectric);
			}
			
			//fluechtiger Parameter
			pHeatPump.ff_T = this.theAdditionalInterfaces.theP6MethodParameters.Get_f_T(theta_i_h_soll, false);

			//RLT HEIZEN (nicht Summe aller Funktionen!

			if (bHeatingWithPump)
			{
				// ff_theta and ff_V are computed only when heating is served, because only the
				// heating bin loop reads them.
				pHeatPump.ff_theta = this.theAdditionalInterfaces.theP6MethodParameters.Get_f_theta(pHeatPump.ftheta_VA);
				pHeatPump.fRatioVolumeFlow = Standard_fRatioVolumeFlow(pHeatPump.bRatioVolumeFlow_Standard, pHeatPump.fRatioVolumeFlow);
				pHeatPump.ff_V = this.theAdditionalInterfaces.theP6MethodParameters.Get_f_V(pHeatPump.fRatioVolumeFlow);	
			}

			// Heat recovery credit (heating with the 6_10 or NH case and recovery on) is flow ×
			// efficiency × (setpoint − outdoor) × monthly share × daily factor × 0.34 / 1000; e.g.
			// 100 × 0.5 × 20 × 1 × 10 × 0.34 / 1000 = 3.4.
			for (short iMonth = 0; iMonth < 12; iMonth++)
			{
				//special: WÜT nur wenn geheizt wird
				if ((bHeatingWithPump && IsWP_6_10_HR | IsNH_ABL) & bHeatRecovery)
				{
					//relevant: nur AUL
					pHeatPump.fQ_rv_h_outg_WUET[iMonth] = fVdot_mech_mth[iMonth] * feta_WUET_mth[iMonth] * 
					                                       (theta_i_h_soll - ftheta_e[iMonth]) * 
                    										 ft_rv_mech_mth[iMonth] *
                    										 (t_rv_mech_day) * 0.34f /1000;
				}
				else
				{
					pHeatPump.fQ_rv_h_outg_WUET[iMonth] = 0;
				}


				if (bDHWWithPump) 
				{
					// DHW capacity only ever reads the first temperature-class record; without
					// one the pump covers no DHW and the whole demand remains. Heating loops over
					// all its own records.
					pHeatPump.fQ_rv_w_outg_max[iMonth] = 0;
					// The monthly DHW maxima are reset here and then summed over the records that
					// are read.
					pHeatPump.ft_on_w_max[iMonth] = 0;
					for (short iiBin = 0; iiBin < Math.Min(1, HeatPump.DataPerBinDHW.Count); iiBin++)
					{
						BinDHW = (P6HeatGeneratorHeatPumpDataPerBin) HeatPump.DataPerBinDHW[iiBin];
						
						// Cases 6_11, 6_12 and NH all use the same formula: on-time = monthly
						// share × daily factor, and capacity = electric power × exhaust flow ×
						// ff_T × COP × on-time / 1000. For example, 0.5 × 200 × 1 × 3 × 300 / 1000
						// = 90.
						if (IsWP_6_11)
						{
							//relevant: nur AUL
							pHeatPump.bin[iiBin].ft_on_w_max_i[iMonth] = ft_rv_mech_mth[iMonth] * t_rv_mech_day;

							//Berechnung: aktueller Monat *  aktueller Tag
							pHeatPump.bin[iiBin].fQ_rv_w_outg_max_i[iMonth] = BinDHW.fp_el_x_WP_i * fVdot_mech_ABL_mth[iMonth] * pHeatPump.ff_T
								* BinDHW.fCOP_t_x_i * pHeatPump.bin[iiBin].ft_on_w_max_i[iMonth] / 1000.0f;
						}
						else if (IsWP_6_10_HR)
						{
							// For case 6_10 no DHW capacity is computed. A warning is raised
							// instead, once per month while a DHW record exists.
							if (this.theAdditionalInterfaces.theEvents != null)
							{
								this.theAdditionalInterfaces.theEvents.TriggerError(pBuilding.strObjectID, pHeatPump.strObjectID, pHeatPump.strName, (short) Error_Warning_Fatal.Warning,
									"P58_Calculator_Error_0024", true);
							}
						}
						else if (IsWP_6_12_HR)
						{
							//Berechnung: aktueller Monat *  aktueller Tag
							pHeatPump.bin[iiBin].ft_on_w_max_i[iMonth] = ft_rv_mech_mth[iMonth] * t_rv_mech_day;
							pHeatPump.bin[iiBin].fQ_rv_w_outg_max_i[iMonth] = BinDHW.fp_el_x_WP_i * fVdot_mech_ABL_mth[iMonth]  * pHeatPump.ff_T *
								BinDHW.fCOP_t_x_i * pHeatPump.bin[iiBin].ft_on_w_max_i[iMonth] / 1000.0f;
						}
						else if (IsNH_ABL)
						{
							pHeatPump.bin[iiBin].ft_on_w_max_i[iMonth] = ft_rv_mech_mth[iMonth] * t_rv_mech_day;
							pHeatPump.bin[iiBin].fQ_rv_w_outg_max_i[iMonth] = BinDHW.fp_el_x_WP_i * fVdot_mech_ABL_mth[iMonth] * pHeatPump.ff_T *
								BinDHW.fCOP_t_x_i * pHeatPump.bin[iiBin].ft_on_w_max_i[iMonth] / 1000.0f;
						}
						

						pHeatPump.fQ_rv_w_outg_max[iMonth] = pHeatPump.fQ_rv_w_outg_max[iMonth] + pHeatPump.bin[iiBin].fQ_rv_w_outg_max_i[iMonth];
						pHeatPump.ft_on_w_max[iMonth] = pHeatPump.ft_on_w_max[iMonth] + pHeatPump.bin[iiBin].ft_on_w_max_i[iMonth];
					}

					//special: Abzugsgröße Wärmerückgewinnung entfernen
					if (IsWP_6_12_HR)
					{
						pHeatPump.fQ_rv_w_outg_max[iMonth] = pHeatPump.fQ_rv_w_outg_max[iMonth] - pHeatPump.fQ_rv_h_outg_WUET[iMonth];
					}

					//-->nach der ArrayKummulation
					pHeatPump.fQ_rv_w_outg_max[iMonth] = (float) Math.Max(0, pHeatPump.fQ_rv_w_outg_max[iMonth]);
								
					// If demand exceeds capacity, the pump delivers its maximum and runs its full
					// time, and the rest is carried over; for example, demand 120 against maximum
					// 90 gives 90 covered and 30 remaining.
					if (fQ_w_outg[iMonth] > pHeatPump.fQ_rv_w_outg_max[iMonth])
					{
						pHeatPump.fQ_rv_w_outg[iMonth] = pHeatPump.fQ_rv_w_outg_max[iMonth];
                        pHeatPump.fQ_w_outg_remaining[iMonth] = (float)Math.Max(0, fQ_w_outg[iMonth] - pHeatPump.fQ_rv_w_outg[iMonth]);
                        pHeatPump.ft_on_w[iMonth] = pHeatPump.ft_on_w_max[iMonth];
                    }
					else if (fQ_w_outg[iMonth] <= pHeatPump.fQ_rv_w_outg_max[iMonth])
					{
						// If demand fits, the whole of it is covered and the on-time is scaled by
						// the load ratio; for example, 45 of 90 with 300 maximum on-time gives
						// 150.
						pHeatPump.fQ_rv_w_outg[iMonth] = fQ_w_outg[iMonth];
						pHeatPump.fQ_w_outg_remaining[iMonth] = 0;
						// This guard avoids dividing by zero: when capacity is zero, ft_on_w is
						// not assigned in this month.
						if (pHeatPump.fQ_rv_w_outg_max[iMonth] > 0) 
						{
							pHeatPump.ft_on_w[iMonth] = pHeatPump.fQ_rv_w_outg[iMonth]/pHeatPump.fQ_rv_w_outg_max[iMonth] * pHeatPump.ft_on_w_max[iMonth];
						}
					}
				}
			}

			// Heating runs after all twelve DHW months because cases 6_11, 6_12 and NH read
			// ft_on_w and fQ_rv_w_outg from that pass.
			if (bHeatingWithPump)
			{
				for (short iMonth = 0; iMonth < 12; iMonth++)
				{
					pHeatPump.fQ_rv_h_outg_max[iMonth] = 0;
					pHeatPump.ft_on_h_max[iMonth] = 0;
					for (short iiBin = 0; iiBin < HeatPump.DataPerBinHeating.Count; iiBin++)
					{
						BinHeating = (P6HeatGeneratorHeatPumpDataPerBin) HeatPump.DataPerBinHeating[iiBin];

						if (IsNH_ABL)
						{
							// Cases NH and 6_10 take per-bin on-times from the method parameters
							// and use the supply flow with ff_V. Cases 6_11 and 6_12 use the
							// exhaust flow with ff_theta, and their on-time is what remains after
							// DHW; for example, 10 × 30 − 150 = 150.
							pHeatPump.bin[iiBin].ft_on_h_max_i[iMonth] = theAdditionalInterfaces.theP6MethodParameters.Get_t_on_h_max_i(iiBin, iMonth);
							pHeatPump.bin[iiBin].fQ_rv_x_outg_max_i[iMonth] = BinHeating.fp_el_x_WP_i * fVdot_mech_mth[iMonth] * pHeatPump.ff_T * pHeatPump.ff_V *
								BinHeating.fepsilon_el_h_WP_i * pHeatPump.bin[iiBin].ft_on_h_max_i[iMonth] / 1000.0f;
						}
						else if (IsWP_6_11)
						{
							//relevant: nur AUL
							pHeatPump.bin[iiBin].ft_on_h_max_i[iMonth] = t_rv_mech_day * ft_rv_mech_mth[iMonth] - pHeatPump.ft_on_w[iMonth];

							pHeatPump.bin[iiBin].fQ_rv_x_outg_max_i[iMonth] = BinHeating.fp_el_x_WP_i * fVdot_mech_ABL_mth[iMonth] * pHeatPump.ff_T * pHeatPump.ff_theta *
								BinHeating.fepsilon_el_h_WP_i * pHeatPump.bin[iiBin].ft_on_h_max_i[iMonth] / 1000.0f;
						}
						else if (IsWP_6_10_HR)
						{
							pHeatPump.bin[iiBin].ft_on_h_max_i[iMonth] = theAdditionalInterfaces.theP6MethodParameters.Get_t_on_h_max_i(iiBin, iMonth);
							pHeatPump.bin[iiBin].fQ_rv_x_outg_max_i[iMonth] = BinHeating.fp_el_x_WP_i * fVdot_mech_mth[iMonth] * pHeatPump.ff_T * pHeatPump.ff_V *
								BinHeating.fepsilon_el_h_WP_i * pHeatPump.bin[iiBin].ft_on_h_max_i[iMonth] / 1000.0f;
						}
						else if (IsWP_6_12_HR)
						{
							//relevant: nur ABL
							//Berechnung: aktueller Monat *  aktueller Tag
							pHeatPump.bin[iiBin].ft_on_h_max_i[iMonth] = (t_rv_mech_day * ft_rv_mech_mth[iMonth] - pHeatPump.ft_on_w[iMonth]);
							pHeatPump.bin[iiBin].fQ_rv_x_outg_max_i[iMonth] = BinHeating.fp_el_x_WP_i * fVdot_mech_ABL_mth[iMonth] * pHeatPump.ff_T * pHeatPump.ff_theta *
								BinHeating.fepsilon_el_h_WP_i * pHeatPump.bin[iiBin].ft_on_h_max_i[iMonth] / 1000.0f;
						}

						// Per-bin capacity and on-time are summed into the monthly maxima before
						// the deductions are applied.
						pHeatPump.fQ_rv_h_outg_max[iMonth] = pHeatPump.fQ_rv_h_outg_max[iMonth] + pHeatPump.bin[iiBin].fQ_rv_x_outg_max_i[iMonth];
						pHeatPump.ft_on_h_max[iMonth] = pHeatPump.ft_on_h_max[iMonth] + pHeatPump.bin[iiBin].ft_on_h_max_i[iMonth];
					}


					//special: Abzugsgröße entfernen
					if ((IsWP_6_11 || IsWP_6_12_HR || IsNH_ABL))
					{
						// Cases 6_11, 6_12 and NH subtract the DHW output already delivered; case
						// 6_10 subtracts the heat recovery credit. The next step clamps a negative
						// result to zero.
						pHeatPump.fQ_rv_h_outg_max[iMonth] = pHeatPump.fQ_rv_h_outg_max[iMonth] - pHeatPump.fQ_rv_w_outg[iMonth];
					}
					else if (IsWP_6_10_HR)
					{
						pHeatPump.fQ_rv_h_outg_max[iMonth] = pHeatPump.fQ_rv_h_outg_max[iMonth] - pHeatPump.fQ_rv_h_outg_WUET[iMonth];
					}

					//-->nach der ArrayKummulation
					pHeatPump.fQ_rv_h_outg_max[iMonth] = (float) Math.Max(0, pHeatPump.fQ_rv_h_outg_max[iMonth]);

					// This uses the same covered/remaining/on-time split as DHW; for example,
					// heating demand 200 against maximum 150 leaves 50 for fQ_h_outg_remaining.
					if (fQ_x_outg[iMonth] > pHeatPump.fQ_rv_h_outg_max[iMonth])
					{
						pHeatPump.fQ_rv_h_outg[iMonth] = pHeatPump.fQ_rv_h_outg_max[iMonth];
						pHeatPump.fQ_h_outg_remaining[iMonth] = (float) Math.Max(0, fQ_x_outg[iMonth] - pHeatPump.fQ_rv_h_outg[iMonth]);
						pHeatPump.ft_on_h[iMonth] = pHeatPump.ft_on_h_max[iMonth];
					}
					else if (fQ_x_outg[iMonth] <= pHeatPump.fQ_rv_h_outg_max[iMonth])
					{
						pHeatPump.fQ_rv_h_outg[iMonth] = fQ_x_outg[iMonth];
						pHeatPump.fQ_h_outg_remaining[iMonth] = 0;
						if (pHeatPump.fQ_rv_h_outg_max[iMonth] > 0) 
						{
							pHeatPump.ft_on_h[iMonth] = pHeatPump.fQ_rv_h_outg[iMonth] / pHeatPump.fQ_rv_h_outg_max[iMonth] * pHeatPump.ft_on_h_max[iMonth];
						}
					}
				}
			}

			// These accumulators start at zero for each month. Each record adds electric power ×
			// flow × actual on-time / 1000, and the regenerative share is the covered output minus
			// this sum, clamped at zero; for example, 0.5 × 200 × 150 / 1000 = 15 against 45
			// covered gives 30.
			float[] fP_on_funct_AUL = new float[12]; 
			float[] fP_on_funct = new float[12]; 

			for (short iMonth = 0; iMonth < 12; iMonth++) 
			{
				if (bDHWWithPump)
				{
					for (short iiBin = 0; iiBin < Math.Min(1, HeatPump.DataPerBinDHW.Count); iiBin++)
					{
						BinDHW = (P6HeatGeneratorHeatPumpDataPerBin) HeatPump.DataPerBinDHW[iiBin];
						
						fP_on_funct_AUL[iMonth] = fP_on_funct_AUL[iMonth] + 
							((IsWP_6_11 || IsWP_6_12_HR || IsNH_ABL) ? (BinDHW.fp_el_x_WP_i * fVdot_mech_ABL_mth[iMonth] * pHeatPump.ft_on_w[iMonth] / 1000.0f) : 0);
					}
					pHeatPump.fQ_rv_w_reg[iMonth] = (float) Math.Max(0, (pHeatPump.fQ_rv_w_outg[iMonth] - fP_on_funct_AUL[iMonth]));
				}

				if (bHeatingWithPump)
				{
					for (short iiBin = 0; iiBin < HeatPump.DataPerBinHeating.Count; iiBin++)
					{
						BinHeating = (P6HeatGeneratorHeatPumpDataPerBin) HeatPump.DataPerBinHeating[iiBin];
							
						// Case 6_10 uses the supply flow and the other cases use the exhaust flow;
						// if no case matched, nothing is added.
						fP_on_funct[iMonth] = fP_on_funct[iMonth] + 
							((IsWP_6_11 || IsWP_6_12_HR || IsNH_ABL) ? (BinHeating.fp_el_x_WP_i * fVdot_mech_ABL_mth[iMonth] * pHeatPump.ft_on_h[iMonth] / 1000.0f) :
							 (IsWP_6_10_HR) ? (BinHeating.fp_el_x_WP_i * fVdot_mech_mth[iMonth] * pHeatPump.ft_on_h[iMonth] / 1000.0f) : 0);
					}
					pHeatPump.fQ_rv_h_reg[iMonth] = (float) Math.Max(0, (pHeatPump.fQ_rv_h_outg[iMonth] - fP_on_funct[iMonth]));
				}
			}

			for (short iMonth = 0; iMonth < 12; iMonth++) 
			{
				//NH x-funktionen sind monatswerte

				if (bHeatingWithPump)
				{
					// Only serial systems pass the uncovered heating demand on to the reheater.
					if  (enRVSystem == P6Enums.RVSystem.SerialSystem)
					{
						pHeatPump.fQ_rv_h_outg_NH[iMonth] = pHeatPump.fQ_h_outg_remaining[iMonth];
					}
				}
				
				//Stufe1
				if (bDHWWithPump)
				{
					// The DHW generation loss is the monthly factor times the covered output. It
					// is added with += into both ResultsEnergy monthly totals, on top of whatever
					// they already hold.
					pHeatPump.fQ_rv_w_g_WP[iMonth] = pHeatPump.ff_ce_WP_mth[iMonth] * pHeatPump.fQ_rv_w_outg[iMonth];
					pHeatPump.ResultsEnergy.fQ_x[iMonth] += pHeatPump.fQ_rv_w_g_WP[iMonth];
					pHeatPump.ResultsEnergy.fQ_I_x[iMonth] += pHeatPump.fQ_rv_w_g_WP[iMonth];
				}

				if (bHeatingWithPump)
				{
					// The heating loss is treated the same way, followed by the reheater loss
					// computed from the demand passed on above.
					pHeatPump.fQ_rv_h_g_WP[iMonth] = pHeatPump.ff_ce_WP_mth[iMonth] * pHeatPump.fQ_rv_h_outg[iMonth];

					pHeatPump.ResultsEnergy.fQ_x[iMonth] += pHeatPump.fQ_rv_h_g_WP[iMonth];
					pHeatPump.ResultsEnergy.fQ_I_x[iMonth] += pHeatPump.fQ_rv_h_g_WP[iMonth];

					if (enRVSystem == P6Enums.RVSystem.SerialSystem)
					{
						pHeatPump.fQ_rv_h_g_NH[iMonth] = pHeatPump.ff_ce_NH_mth[iMonth] * pHeatPump.fQ_rv_h_outg_NH[iMonth];
					}

					pHeatPump.ResultsEnergy.fQ_x[iMonth] += pHeatPump.fQ_rv_h_g_NH[iMonth];
					pHeatPump.ResultsEnergy.fQ_I_x[iMonth] += pHeatPump.fQ_rv_h_g_NH[iMonth];
				}
			}

			//fossile Wärmeübergabe
			for (short iMonth = 0; iMonth < 12; iMonth++) 
			{
				if (bDHWWithPump)
				{
					// Output is covered heat plus generation loss minus the regenerative share,
					// clamped at zero; for example, 45 + 4.5 − 30 = 19.5.
					pHeatPump.fQ_rv_w_f_WP[iMonth] = (float) Math.Max(0.0f, pHeatPump.fQ_rv_w_outg[iMonth] + pHeatPump.fQ_rv_w_g_WP[iMonth] - pHeatPump.fQ_rv_w_reg[iMonth]);
				}

				if (bHeatingWithPump)
				{
					pHeatPump.fQ_rv_h_f_WP[iMonth] = (float) Math.Max(0.0f, pHeatPump.fQ_rv_h_outg[iMonth] + pHeatPump.fQ_rv_h_g_WP[iMonth] - pHeatPump.fQ_rv_h_reg[iMonth]);
				}

				// These totals use the merged monthly demands regardless of coverage. In the
				// single-service cases the other demand was zeroed above, so the total equals that
				// one service's demand.
				pHeatPump.fQ_outg_g[iMonth] = (float)Math.Max(0.0f, fQ_x_outg[iMonth] + fQ_w_outg[iMonth]);
				pHeatPump.fQ_outg_h_g[iMonth] = fQ_x_outg[iMonth];
				pHeatPump.fQ_outg_w_g[iMonth] = fQ_w_outg[iMonth];
			}
		}
	}
}
