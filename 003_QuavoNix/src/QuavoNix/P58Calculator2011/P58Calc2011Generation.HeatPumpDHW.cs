/*
 * Computes the monthly domestic hot water results of one heat pump component: source temperatures,
 * COPs, run times, the backup share, drive electricity, auxiliary electricity and seasonal
 * performance factors. The single method works through numbered steps in a fixed order. Each step
 * reads arrays that earlier steps wrote on pHeatPump, its binDHW record and the generator unit, so
 * reordering the blocks changes the results. Monthly loops run over twelve entries and take demand
 * and day counts from pOP and outdoor temperatures from pBuilding.
 */
using System;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599P58Calculator;
using HpHeatPumpExternalDataType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HpHeatPumpExternalDataType;

namespace QuavoNix.P58Calculator2011
{
	internal partial class P58Calc2011Generation : P58CalculatorGeneration
	{
		/// <summary>
		/// Works in place on pHeatPump and on the generator unit it wraps; nothing is returned.
		/// </summary>
		protected internal override void Calculate_HeatPump_DHW(P58HeatGeneratorHeatPumpComponent pHeatPump, P8OperatingData pOP, DIN18599Building pBuilding)
		{
			// The cast requires Generator to be a P58HeatGeneratorHeatPump, otherwise an
			// InvalidCastException is thrown.
			P58HeatGeneratorHeatPump pHeatPumpEinheit = (P58HeatGeneratorHeatPump) pHeatPump.Generator;

			// sn_bin bounds the loop over pHeatPump.bin in step 3; the reset stops bin values from
			// an earlier call carrying over.
			pHeatPump.sn_bin = 4;
			pHeatPump.binDHW.Reset();
			if (pHeatPumpEinheit.bDataPerBin_Standard)
			{
				// Teillastdaten aus 18599-5, Tab. A.24 - A.30
				this.Load_Standard_DataPerBinDHW(pHeatPumpEinheit);
				// aus Anhang B.6
				if (pHeatPump.bCombinedHeatPump) pHeatPumpEinheit.DataPerBinHeating = this.Standard_DataPerBinHeating(pHeatPumpEinheit.enumHeatPumpDrive, pHeatPumpEinheit.enumHeatPumpType, pHeatPumpEinheit.enumAirToAirHeatPumpType, pHeatPumpEinheit.sGeneratorAge, pHeatPumpEinheit.strObjectID, pHeatPumpEinheit.strName, default(HpHeatPumpExternalDataType));
			}

			// fHH_t later serves as the divisor in t_op_max, so a zero entry there would make that
			// month's operating time non-finite.
			pHeatPump.fHH_t.ImportFloatArray(this.theAdditionalInterfaces.theP58MethodParameters.Get_n_theta_x(50f, 50f));

			// Schritt 1 (5.1.3) Monatliche Wärme-Quellentemperatur
			if (pHeatPumpEinheit.enumHeatPumpType == 1 || pHeatPumpEinheit.enumHeatPumpType == 0)
			{
				// für AirSource
				for (short i = 0; i < 12; i++)
				{
					// For type codes 0 and 1, the monthly outdoor temperatures seed the air source
					// before CalcAirSourceTemperature derives ftheta_i.
					pHeatPump.AirSourceTemperature.ft_h[i] = pOP.Monthly[i].ft_x;
				}
				this.CalcAirSourceTemperature(pHeatPump.AirSourceTemperature, pBuilding, pHeatPump.bAirSourceIsOutsideTemperature);
				if (pHeatPump.bHeatExchangerBeforeHeatPump)
				{
					pHeatPump.feta_WUET = this.Standard_eta_WUET(pHeatPump.beta_WUET_Standard, pHeatPump.feta_WUET, pHeatPump.bGroundAirHeatExchange);
					// Gleichung 114
					for (short i=0; i<12; i++)
					{
						// Equation 114 example: ftheta_i 20, outdoor 0, feta_WUET 0.8 gives 20 -
						// 20*0.8 = 4 as the exhaust air temperature.
						pHeatPump.ftheta_Fortluft[i] = pHeatPump.AirSourceTemperature.ftheta_i[i]-(pHeatPump.AirSourceTemperature.ftheta_i[i]-pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[i])*pHeatPump.feta_WUET[i];
						// Overwriting ftheta_i makes the bin record below see the temperature
						// after the heat exchanger.
						pHeatPump.AirSourceTemperature.ftheta_i[i] = pHeatPump.ftheta_Fortluft[i];
					}
				}
				pHeatPump.binDHW.ftheta_source_i.ImportFloatArray(pHeatPump.AirSourceTemperature.ftheta_i.fValues);
			}
			else
			{
				// Every other type code takes its source temperature from Get_theta_Source_i with
				// bin[0]; the array reference is replaced, not copied into.
				pHeatPump.binDHW.ftheta_source_i = this.Get_theta_Source_i(pHeatPumpEinheit.enumHeatPumpType, pHeatPump.bin[0], pHeatPump.AirSourceTemperature, pHeatPumpEinheit.enumBrineSourceType);
			}

			// Schritt 2 (5.1.4) Leistungskennzahlen zur Heizung
			if (pHeatPump.bCombinedHeatPump)
			{
				// A control type other than 0, 1 or 2 matches no case below, so the table assigned
				// before the switch, or null, is passed on.
				IBPArrayList arrayOfP58HeatGeneratorHeatPumpDataPerBin = null;

				// 1. COPs für die Warmwassererzeugung im kombinierten Betrieb (Scombi)
				if (pHeatPump.enumCombinedOperation == 1)
				{

					// Table 4 feeds the combined-operation COPs, marked by the final argument
					// true.
					arrayOfP58HeatGeneratorHeatPumpDataPerBin = pHeatPumpEinheit.GetDataPerBin(4);

					this.Standard_COP_DHWfromHeating(pHeatPump, arrayOfP58HeatGeneratorHeatPumpDataPerBin, pOP, pHeatPumpEinheit.bOutputCapacityIsRelative, true);
				}
				else
				{
					// A combi COP of 1 keeps the division in step 4 finite; outside combined
					// operation the combi run time is set to 0 in step 3 anyway.
					pHeatPump.binDHW.fCOP_combi_i.SetConstantValues(1);
				}

				// 2. COPs der Warmwassererzeugung bei reinem Warmwasserbetrieb (Ssng)
				switch (pHeatPumpEinheit.enumControlTypeHeatPump)
				{
					// Control type selects the pure hot water table: 0 uses table 0, 1 uses table
					// 2, 2 uses table 3.
					case 0: 
						arrayOfP58HeatGeneratorHeatPumpDataPerBin = pHeatPumpEinheit.GetDataPerBin(0);
						break;
					case 1:
						arrayOfP58HeatGeneratorHeatPumpDataPerBin = pHeatPumpEinheit.GetDataPerBin(2);
						break;
					case 2: 
						arrayOfP58HeatGeneratorHeatPumpDataPerBin = pHeatPumpEinheit.GetDataPerBin(3);
						break;
				}
				this.Standard_COP_DHWfromHeating(pHeatPump, arrayOfP58HeatGeneratorHeatPumpDataPerBin, pOP, pHeatPumpEinheit.bOutputCapacityIsRelative, false);
			}
			else
			{
				// Without combined operation the COPs come from a fixed exergetic efficiency
				// correction based on the rated output fQdot_N.
				this.CalculateCorrectionWithFixedExergeticEfficiency(pHeatPump, pHeatPump.fQdot_N);
			}

			// Temperature share of the backup for this call, used by step 3 below.
			float theta_w_m_storage_s3 = theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_storage();
			float theta_k_s3 = theAdditionalInterfaces.theP58MethodParameters.Get_theta_k();
			// The guard avoids a zero or negative temperature span in the divisor.
			if (theta_w_m_storage_s3 - theta_k_s3 > 0)
			{
				for (short i = 0; i<12; i++)
				{
					// Example: storage 60, theta_k 10, ftheta_upper_hp 55 gives (60-55)/50 = 0.1,
					// so a tenth of the demand goes to backup; an upper limit at or above storage
					// temperature gives 0.
					pHeatPump.fQ_w_outg_bu[i] = pOP.Monthly[i].fQ_w_outg * ((theta_w_m_storage_s3 - Math.Min (pHeatPumpEinheit.ftheta_upper_hp, theta_w_m_storage_s3)) / (theta_w_m_storage_s3 - theta_k_s3));
				}
			}

			// Schritt 3 (5.1.5) Energiebedarf an Wärme für die Warmwassererzeugung Q_W,f,1
			for (short i=0; i<12; i++)
			{
				// Usable hours of the month: with fHH_t 24, t_off_hp 4 and 30 days,
				// (24-4)*30*24/24 = 600 h.
				pHeatPump.binDHW.t_op_max[i] = (pHeatPump.fHH_t[i] - pHeatPump.t_off_hp[i])*pOP.Monthly[i].fd_nutz*24/pHeatPump.fHH_t[i];
				if (pHeatPump.bCombinedHeatPump && pHeatPump.enumCombinedOperation==1)
				{
					// Schritt 3.1.3 im kombinierten Betrieb (5.2.5)
					// Laufzeitberechung im kombinierten Betrieb
					// Gl.48a
					pHeatPump.binDHW.t_w_gen_op_combi[i] = (pOP.Monthly[i].fQ_w_outg -pHeatPump.fQ_w_outg_bu[i]) / pHeatPump.binDHW.P_gen_combi[i];
					// maximale Laufzeit
					float t_gen_op_combi_max=0;
					// Sums the maximum combined running times over the sn_bin bins for this month.
					for (short j=0; j<pHeatPump.sn_bin; j++)
					{
						t_gen_op_combi_max += pHeatPump.bin[j].t_gen_op_combi_max_i[i];
					}
					if (t_gen_op_combi_max <= 0.0001f)
					{
						// A near-zero sum falls back to 744 h, the hours of a 31-day month, so the
						// clamp below does not force combined time to zero.
						t_gen_op_combi_max = 744;
					}
					// t_op_max = maximale Betriebsdauer des Wärmeerzeugers zur Zeitzone Trinkwarmwassererzeugung im Monat m
					if (pHeatPump.binDHW.t_w_gen_op_combi[i] > pHeatPump.binDHW.t_op_max[i])
					{
						// Solves P_combi*t + P_sng*(t_op_max - t) = remaining demand for t.
						// Example: demand 900, P_sng 1, t_op_max 600, P_combi 2 gives (900-600)/1
						// = 300 h, which is then clamped to between 0 and the bin maximum.
						float temp = (pOP.Monthly[i].fQ_w_outg -pHeatPump.fQ_w_outg_bu[i] - pHeatPump.binDHW.P_gen_sng[i]*pHeatPump.binDHW.t_op_max[i]) / (pHeatPump.binDHW.P_gen_combi[i] - pHeatPump.binDHW.P_gen_sng[i]);
						// paralelle Lösung
						pHeatPump.binDHW.t_w_gen_op_combi[i] = Math.Min( Math.Max(temp,0) , t_gen_op_combi_max);
					}
					// Laufzeitberechnung im reinen Warmwasserbetrieb
					// Gl.58a
					float t_gen_op_sng=(pOP.Monthly[i].fQ_w_outg -pHeatPump.fQ_w_outg_bu[i] - pHeatPump.binDHW.P_gen_combi[i] *pHeatPump.binDHW.t_w_gen_op_combi[i])/pHeatPump.binDHW.P_gen_sng[i];
					// Demand left after combined running is covered in pure hot water mode; tiny
					// or negative times become 0, and the result is capped at t_op_max.
					if (t_gen_op_sng < 0.0001f) t_gen_op_sng=0;
					pHeatPump.binDHW.t_w_gen_op_sng[i] = Math.Min(t_gen_op_sng, pHeatPump.binDHW.t_op_max[i]);
				}
				else 
				{ 
					// reine Trinkwassererwaermungsanlage, 
					//normal reiner Warmwasserbetrieb
					pHeatPump.binDHW.t_w_gen_op_sng[i] = Math.Min((pOP.Monthly[i].fQ_w_outg -pHeatPump.fQ_w_outg_bu[i])/pHeatPump.binDHW.P_gen_sng[i], pHeatPump.binDHW.t_op_max[i]);
					// A pure hot water unit never runs in combined mode.
					pHeatPump.binDHW.t_w_gen_op_combi[i]=0;
					// zu abgedeckende Wärmemenge, welche von Grunderzeugung + Spitzenlast versorgt werden soll, da nicht von der Wärmepumpe versorgt werden können oder sollen	
					pHeatPump.fQ_w_f_bu_t[i] = Math.Max(0.0f, pOP.Monthly[i].fQ_w_outg-pHeatPump.fQ_w_outg_bu[i] - pHeatPump.binDHW.P_gen_sng[i] * pHeatPump.binDHW.t_w_gen_op_sng[i] - pHeatPump.binDHW.P_gen_combi[i]*pHeatPump.binDHW.t_w_gen_op_combi[i]);
					// Heat the pump cannot deliver within t_op_max becomes backup heat. Example:
					// demand 500, fQ_w_outg_bu 50, P_sng 1, t_op_max 400 leaves 50; residues below
					// 0.005 are dropped.
					if (pHeatPump.fQ_w_f_bu_t[i] < 0.005)
					{
						pHeatPump.fQ_w_f_bu_t[i] = 0;
					}		
				}
				// für theta_HW_4 und theta_HW_2
				// wird benötigt, um die Temperaturen des Speichers zu berechnen;
				// siehe Generation, Funktion StorageDistribution
				pHeatPump.binDHW.ft_i[i] = pHeatPump.binDHW.t_w_gen_op_sng[i] + pHeatPump.binDHW.t_w_gen_op_combi[i];
				// The same total on-time drives auxiliary energy in step 5.
				pHeatPump.ft_ON_w_aux[i] = pHeatPump.binDHW.t_w_gen_op_sng[i] + pHeatPump.binDHW.t_w_gen_op_combi[i];
			}
			// Berechnung des Anteils fp_bu_w Bedarf - Anteil heutiges Heizsystem lt. 6.4.1.3; 18599-5

			float theta_w_m_storage = theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_storage();
						
			
			float theta_k =	theAdditionalInterfaces.theP58MethodParameters.Get_theta_k(); 

			if (theta_w_m_storage - theta_k > 0) 
			{
				for (short i = 0; i<12; i++)
				{
					// The backup heat is recomputed with the temperature share before it is
					// combined with the uncovered residual.
					pHeatPump.fQ_w_outg_bu[i] = pOP.Monthly[i].fQ_w_outg * ((theta_w_m_storage - Math.Min (pHeatPumpEinheit.ftheta_upper_hp, theta_w_m_storage)) / (theta_w_m_storage - theta_k));
					if (pOP.Monthly[i].fQ_w_outg > 0)
					{
						// The backup fraction adds temperature-related backup to uncovered
						// residual heat. Example: (100 + 50) / 1000 = 0.15.
						pHeatPump.fp_bu_w[i] = (pHeatPump.fQ_w_outg_bu[i] +pHeatPump.fQ_w_f_bu_t[i]) / pOP.Monthly[i].fQ_w_outg; // fp_bu_w[i] = Anteil Wärmebedarf Warmwassererzeugung durch den herkömmlichen Wärmeererzeuger im Monat m
					}
					else
					{
						// Months without demand get a zero share, which avoids division by zero.
						pHeatPump.fp_bu_w[i] = 0;
					}

				}// end for 

			}// end if

			// Schritt 4 (5.1.7) Endenergiebedarf an Elektrizität für Antrieb der Heizwärmeerzeuger Q_f_1
			pHeatPump.fQ_w_g.Reset();
			for (short i = 0; i<12; i++)
			{
				// Drive code 0 is an electric motor and 1 a heat engine; any other code leaves
				// fQ_w_f_1 unchanged for that month.
				switch (pHeatPumpEinheit.enumHeatPumpDrive)
					// Berechnung des Strombedarfs für den Antrieb der Wärmepumpe
					{
						// Elektromotor lt. 5.1.7			
						case 0:
						{

							// Heat delivered in each mode divided by its COP; example: 2 kW * 100
							// h / 3 = 66.7 kWh.
							pHeatPump.fQ_w_f_1[i]= pHeatPump.binDHW.P_gen_sng[i] * pHeatPump.binDHW.t_w_gen_op_sng[i] / pHeatPump.binDHW.fCOP_sin_i[i] 
								+ pHeatPump.binDHW.P_gen_combi[i] * pHeatPump.binDHW.t_w_gen_op_combi[i] / pHeatPump.binDHW.fCOP_combi_i[i] ; 
							break;
						}
							// Gas- und Ölwärmepumpe (Verdichter-Wärmepumpen mit Wärmemotor lt. 5.2.7).
						case 1:
						{
							// P_gen ist die modulierte Wärmeleistung der Heizkurve.
							pHeatPump.fQ_w_f_1[i]= ((1 - pHeatPumpEinheit.fp_rd_mot) * pOP.Monthly[i].fQ_w_outg - pHeatPump.fk_rd_g * pHeatPump.ResultsEnergyDHW.fQ_x_aux[i]) /
								pHeatPump.binDHW.fCOP_sin_i[i] * pHeatPump.ff_HsHi;
						
							break;
						}
					}
			}
				
			// Gleichung 64 - 68 ; 5.1.7

			// Hilfsstromberechnung
			if (pHeatPumpEinheit.enumHeatPumpType == 0)
			{
				// Keine Hilfsenergie
				pHeatPumpEinheit.fPhi_prim_aux = 0.0f;
				
			}
			else
			{
				// The error is raised only when an event sink exists; the calculation continues
				// with Standard_Phi_aux either way.
				if (pHeatPumpEinheit.bVdot_prim_Standard && !(pHeatPump.bCombinedHeatPump) && theAdditionalInterfaces.theEvents != null)
				{
					theAdditionalInterfaces.theEvents.TriggerError(pHeatPumpEinheit.strObjectID, pHeatPumpEinheit.strName, 31, "P58_Calculator_Error_0037", "Wärmepumpe: Standardwerte Volumenstrom nicht verfügbar für reine TWW-Wärmepumpen", true);
				}
		
				pHeatPumpEinheit.fPhi_prim_aux = this.Standard_Phi_aux(
					pHeatPumpEinheit.bPhi_prim_aux_Standard, 
					pHeatPumpEinheit.fPhi_prim_aux, 
					pHeatPumpEinheit.fdeltap_prim,
					pHeatPumpEinheit.fVdot_prim, 
					pHeatPumpEinheit.feta_aux);
				// Standardwert Berechnung

			}

			// Schritt 5 (5.1.8) Hilfsstromverbrauch der Wärmeerzeuger und Stromgutschriften für Ersatz von Primärenergie
			float sumQ_w_f_whenOn = 0;
			float sumQ_w_outg_whenOn = 0;
			for (short i = 0; i<12; i++)
			{
				// Auxiliary power times the on-time from step 3.
				pHeatPump.fQ_w_g_aux[i] = pHeatPumpEinheit.fPhi_prim_aux * pHeatPump.ft_ON_w_aux[i]; // eingesetzt in Formel 69
				
				// Rebuilt from the final fp_bu_w, so the backup heat now includes the residual the
				// heat pump could not cover.
				pHeatPump.fQ_w_outg_bu[i] = pOP.Monthly[i].fQ_w_outg * pHeatPump.fp_bu_w[i];
				// Integrierter Wärmeerzeuger
				if (pHeatPump.bIntegratedBackupSystemDHW)
				{
					// Only an integrated backup counts its heat one-to-one as final energy;
					// otherwise fQ_w_f_bu keeps its existing value.
					pHeatPump.fQ_w_f_bu[i] = pHeatPump.fQ_w_outg_bu[i];
				}

				pHeatPump.fQ_w_f[i] = pHeatPump.fQ_w_f_1[i] + pHeatPump.fQ_w_f_bu[i];

				pHeatPump.fQ_w_in[i] = pOP.Monthly[i].fQ_w_outg - pHeatPump.fQ_w_f[i] + pHeatPump.fQ_w_g[i];

				// Saisonale Effizienz ermitteln
				if (pHeatPump.fQ_w_f[i] + pHeatPump.fQ_w_g_aux[i] > 0)
				{
					// bivalen paralleler Betrieb
					if (pHeatPump.bBivalentOperationDHW && !(pHeatPump.bIntegratedBackupSystemDHW))
					{
						// With an external parallel backup, only the heat pump's share counts;
						// example: (1000 - 200) / 250 = 3.2.
						pHeatPump.fSPF_w[i] = (pOP.Monthly[i].fQ_w_outg - pHeatPump.fQ_w_outg_bu[i]) / (pHeatPump.fQ_w_f[i] + pHeatPump.fQ_w_g_aux[i]);
						sumQ_w_outg_whenOn += pOP.Monthly[i].fQ_w_outg-pHeatPump.fQ_w_outg_bu[i];
					}
					else
					{
						pHeatPump.fSPF_w[i] = pOP.Monthly[i].fQ_w_outg / (pHeatPump.fQ_w_f[i] + pHeatPump.fQ_w_g_aux[i]);
						sumQ_w_outg_whenOn += pOP.Monthly[i].fQ_w_outg;
					}
					// Annual sums include only months with energy use, matching the monthly guard.
					sumQ_w_f_whenOn += pHeatPump.fQ_w_f[i] + pHeatPump.fQ_w_g_aux[i];
					
				}

				pHeatPump.ResultsEnergyDHW.fQ_x[i] = pHeatPump.fQ_w_g[i];
				pHeatPump.ResultsEnergyDHW.fQ_x_aux[i] = pHeatPump.fQ_w_g_aux[i];
			
				pHeatPump.ResultsEnergyDHW.fQ_I_x[i] = pHeatPump.fQ_w_g[i];

				// Berechnungen für den Energieträger
				pHeatPump.fQ_outg_g[i] += pOP.Monthly[i].fQ_w_outg;
				// fQ_outg_g accumulates across calls through +=, whereas fQ_outg_w_g is
				// overwritten.
				pHeatPump.fQ_outg_w_g[i] = pOP.Monthly[i].fQ_w_outg;
			}
			if (sumQ_w_f_whenOn>0)
			{
				// The annual value is the ratio of sums, not the mean of monthly factors; it stays
				// untouched when no month used energy.
				pHeatPump.fSPF_w.fValue = sumQ_w_outg_whenOn / sumQ_w_f_whenOn;
			}
			pHeatPump.binDHW.AddUp();
		}
	}
}
