using System;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599Utilities;

namespace DIN18599P58Calculator
{
	/// <summary>
	/// Generation calculator: solar heat generation for heating and DHW.
	/// </summary>
	internal partial class GenerationCalculator : P58CalculatorGeneration
	{
		#region Constants

		#region Slope and orientation
		/// <summary>
		/// The default slope in degrees, used when the standard flag is set; the default
		/// orientation comes from Standard_Orientation.
		/// </summary>
		protected internal const float Standard_Slope = 30F;
		#endregion

		#endregion

		#region CalculateSolarYield    calculates thetadiff_sol
		/// <summary>
		/// Berechnung Ausnutzung Solarenergie, also maximale Solarwärme
		/// für jeden Monat
		/// Norm-Querverweis: Formel (351)
		/// </summary>
		/// <param name="pSolar"></param>
		protected internal void CalculateSolarYield(P58HeatGeneratorSolarComponent pSolar, P58HeatGeneratorSolar pGenerator)
		{
			// 1. abhängig von Neigung und Orientierung wird bei den Tabellen so getan, als sei die Kollektorfläche nach Süden mit einer Neigung von 30 Grad gerichtet.
			// Es wird der flächengewichtete f_HN_solar-Wert berechnet aus der Norm für den Gesamtwert (45°)
			// 2. Berechnung von Formel 361 als Mittelwert für jeden Monat aus dem Solareinfall und dem Wirkungsgrad des Solarkollektors
			// 3. es wird das Maximum aus allen Monatswerten zurückgegeben. Der Wert gilt für alle Monate.

			short slope = GetSlopeClass(pSolar.fSlope);
			// A slope class of 0 means a near-horizontal collector, so orientation is forced to 0
			// because it has no effect there and the table lookups use the orientation 0 row.
			short orientation = Utilities.GetOrientation(pSolar.fOrientation);
            if (slope == 0) { orientation = 0; }
			pSolar.fmaxqquer_sol_d = 0;
			for (short month=0; month < 12; month++)
			{
				// compare C.13 page 7
				float f_HN_solar = theAdditionalInterfaces.theP58MethodParameters.Get_f_HN_solar(slope, orientation, month); // [ ]
				// The month's temperature difference is reloaded from the table on every call, so
				// the corrections are added exactly once and do not build up over the two calls in
				// AllocateSolarHeat.
				pSolar.Theta_K_diff[month] = theAdditionalInterfaces.theP58MethodParameters.Get_thetaDiff_solar(orientation,month); // [K]
				pSolar.Theta_K_diff[month] +=  pSolar.fDeltaTheta_KorrK  + pSolar.fDeltaTheta_KorrS;
				float qq_sol = 0;
				// Hours 4 to 21 inclusive are summed, 18 hourly values, so qq_sol is a daily sum
				// in Wh/m² per day before scaling.
				for (short daytime=4; daytime <= 21; daytime++)
				{
					float q_sol_s45 = theAdditionalInterfaces.theP58MethodParameters.Get_q_sol_s45(daytime,month); // [W/m^2]
					float q_sol = f_HN_solar*q_sol_s45;	 // [W/m^2]
					// Collector efficiency for this hour is the optical term minus the linear and
					// quadratic heat-loss terms, each divided by irradiance. If q_sol is 0 the
					// division gives infinity or NaN; the check below turns both into 0.
					float eta_sc = pGenerator.feta_0 *pGenerator.fIAM_50	- pGenerator.fk_1 * pSolar.Theta_K_diff[month] / q_sol - pGenerator.fk_2*pSolar.Theta_K_diff[month]*pSolar.Theta_K_diff[month] / q_sol; // [ ]
					// The check is written as !(eta_sc > 0) so that NaN, which fails every
					// comparison, is also set to 0 along with negative values.
					if (!(eta_sc > 0)) 
					{
						eta_sc = 0;
					}
					float qq_sol_a = eta_sc * q_sol; // [W/m2]
					
					qq_sol += qq_sol_a;
				}
				// Converts Wh to kWh. For example, a daily sum of 2500 Wh/m² becomes 2.5 kWh/m²
				// per day.
				qq_sol *= 0.001F; // [kwh/m^2]
				// Only the best day across all months is kept. It sizes the required collector
				// area, so it must be reset to 0 before the loop.
				pSolar.fmaxqquer_sol_d =  Math.Max(pSolar.fmaxqquer_sol_d, qq_sol); // [kwh/m^2]
				// The monthly yield is the daily yield times the days in that month, for example
				// 2.5 × 31 = 77.5 kWh/m².
				pSolar.qquer_sol_mth[month] = qq_sol * Utilities.GetDaysPerMonth(month); // [kwh/m^2]
			}
		}
		#endregion

		#region CollectorAreaCorrection   interpolates deltathetaKorr
		/// <summary>
		/// Interpolation des Korrekturfaktors
		/// Norm-Querverweis: Formel (362)
		/// 
		/// </summary>
		/// <param name="pSolar"></param>
		private float CollectorAreaCorrection(float fA_c, float fA_c_Erforderlich, P58HeatGeneratorSolarComponent pSolar, bool bTriggerMessages)
		{
			// This is the ratio of actual to required collector area. The valid range is 0.5 to 4.
			// A required area of 0 gives infinity or NaN.
			float ax = fA_c / fA_c_Erforderlich;

            if (ax < 0.5F)
			{
				if (bTriggerMessages)
				{
                    theAdditionalInterfaces.theEvents.TriggerError( pSolar.strObjectID, pSolar.strName, 31, "P58_Calculator_Error_0044", String.Format("{0:F1}m² < Ac < {1:F1}m², Ac={2:F1}m²", 0.5F*fA_c_Erforderlich, 4*fA_c_Erforderlich, fA_c) ,true);
					// Callers treat -1 as meaning the error has already been reported. They then
					// zero the yield and stop.
					return -1;
				}
				else
				{
					return Math.Min(-10f, 0f);
				}
			}
			else if (ax < 1.0F)
			{
				// The result goes linearly from -10 K at ax = 0.5 to 0 K at ax = 1. For example,
				// ax = 0.75 gives -5 K.
				return Math.Min(20F*ax-20F, 0F);
			}
			else if (ax < 4.0F)
			{
				// For ax between 1 and 4 the expression 14·ax − 14 is positive, so Min clamps it
				// to 0 K.
				return Math.Min(14F*ax-14.0F, 0F);
			}
			//3.) Anhand der Ausdehnung des Kollektorfeldes wird der Wert von Delta Theta [K] abgelesen. Sind die Bedingungen für einen richtigen 
            //    Wert von Delta Theta erfüllt, ist das Ergebnissatz
            else
            {
                if (bTriggerMessages)
                {
                    theAdditionalInterfaces.theEvents.TriggerError(pSolar.strObjectID, pSolar.strName, 31, "P58_Calculator_Error_0044", String.Format("{0:F1}m² < Ac < {1:F1}m², Ac={2:F1}m²", 0.5F * fA_c_Erforderlich, 4 * fA_c_Erforderlich, fA_c), true);
                    return -1;
                }
                else
                {
                    return Math.Min(14.0F, 0F);
                }
			}
		}
		#endregion

		#region StorageVolumeCorrection interpolates deltathetaKorrS
		/// <summary>
		/// Korrekturfaktor für die Vorwärmung bzw. den Vorheizversatz der Kollektoren aufgrund des Speichervolumens
		/// Norm-Querverweis: FOrmel (363)
		/// </summary>
		/// <param name="pSolar"></param>
		/// <returns></returns>
		private float StorageVolumeCorrection(float Vvorerhitzung, float Vvorerhitzung_p, P58HeatGeneratorSolarComponent pSolar)
		{
			// This is the ratio of actual to optimal storage volume. Outside 0.5 to 4 only an
			// error is raised, and the method falls through to return 1 K.
			float bx = Vvorerhitzung / Vvorerhitzung_p;
			//hier wird der Zustand Bedingung also als ganz "linke" Flanke der Delta Theta -Kennlinie interpretiert 
            if (bx < 0.5F)
            {
                theAdditionalInterfaces.theEvents.TriggerError(pSolar.strObjectID, pSolar.strName, 31, "P58_Calculator_Error_0045", String.Format("{0:F1} l < Vs,sol + Vs,aux_c ({1:F2} l) < {2:F1} l", 0.5F * Vvorerhitzung_p, Vvorerhitzung, 4 * Vvorerhitzung_p), true);
            }
			else if (bx < 1.0F) 
			{
				// The result goes linearly from +4 K at bx = 0.5 to 0 K at bx = 1. For example, bx
				// = 0.75 gives 2 K.
				return Math.Max(8F-8F*bx, -9F);
			}
			else if (bx < 4.0F)
			{
				// For bx between 1 and 4 the result is 2 − 2·bx, from 0 K down to -6 K. The -9
				// bound is never reached in this range.
				return Math.Max(2F-2F*bx, -9F);
			}
            else
            {
                theAdditionalInterfaces.theEvents.TriggerError(pSolar.strObjectID, pSolar.strName, 31, "P58_Calculator_Error_0045", String.Format("{0:F1} l < Vs,sol + Vs,aux_c ({1:F2} l) < {2:F1} l", 0.5F * Vvorerhitzung_p, Vvorerhitzung, 4 * Vvorerhitzung_p), true);
            }
			return (1f);
		}
		#endregion

		#region CalculateReturn
		/// <summary>
		/// Berechnung des Ertrages der Solaranlage und des zusätzlich benötigten Heizenergie- und DHW-Energieenergiebedarfs
		/// Norm-Querverweis: Formel (368)
		/// </summary>
		/// <param name="pSolar"></param>
		/// <param name="pOP"></param>
		/// <param name="pBuilding"></param>
		protected internal override  void  Calculate_Solar_heating(P58HeatGeneratorSolarComponent pSolar, P5OperatingData pOP, DIN18599Building pBuilding)
		{
			P8DHWGenerationUnit pDHWUnit = pSolar.LinkedDHWUnit;
			P8OperatingData pDHWOperatingData = pDHWUnit.OperatingData;
			P58HeatGeneratorSolar pSolarGenerator = (P58HeatGeneratorSolar)pSolar.Generator;

            // AddUp is called before fValue is read, so fValue reflects the summed monthly
            // simulation values. Simulated heat is used only when that total is positive.
            if (pSolar.ExternalDataFromSimulation_Heating != null) { pSolar.ExternalDataFromSimulation_Heating.AddUp(); }

            if (pSolar.ExternalDataFromSimulation_Heating != null && pSolar.ExternalDataFromSimulation_Heating.fValue > 0)
            {
                for (short month = 0; month < 12; month++)
                {
                    // Simulated solar heat is capped at each month's demand. The DHW series is
                    // assumed to be present whenever the heating series is.
                    pSolar.fQ_h_sol[month] = Math.Min(pSolar.ExternalDataFromSimulation_Heating[month], pOP.Monthly[month].fQ_x_outg);
                }
                for (short month = 0; month < 12; month++)
                {
                    pSolar.fQ_w_sol[month] = Math.Min(pSolar.ExternalDataFromSimulation_DHW[month], pDHWOperatingData.Monthly[month].fQ_w_outg);
                }
            }
            else
            {
                AllocateSolarHeat(pSolar, pOP, pDHWOperatingData, pBuilding);
                for (short month = 0; month < 12; month++)
                {
                    // Usable solar heat is limited to the combined heating and DHW demand. It is
                    // then split between the two in proportion to their demands. For example, 100
                    // kWh with demands of 300 and 100 gives 75 kWh for heating and 25 kWh for DHW.
                    // A combined demand of 0 gives NaN.
                    float fQSol = Math.Min(pSolar.fQ_K_sol[month], pOP.Monthly[month].fQ_x_outg + pDHWOperatingData.Monthly[month].fQ_w_outg);
                    pSolar.fQ_h_sol[month] = fQSol * pOP.Monthly[month].fQ_x_outg / (pOP.Monthly[month].fQ_x_outg + pDHWOperatingData.Monthly[month].fQ_w_outg);
                    pSolar.fQ_w_sol[month] = fQSol * pDHWOperatingData.Monthly[month].fQ_w_outg / (pOP.Monthly[month].fQ_x_outg + pDHWOperatingData.Monthly[month].fQ_w_outg);

                    pSolar.fGeneratorFractionHeating[month] = pOP.Monthly[month].fQ_x_outg > 0 ? pSolar.fQ_h_sol[month] / pOP.Monthly[month].fQ_x_outg : 0F;

                    pSolar.fGeneratorFractionDHW[month] = pSolar.fQ_w_sol[month] / pDHWOperatingData.Monthly[month].fQ_w_outg;

                    pSolar.ResultsEnergy.fQ_x[month] = pSolar.fQ_h_sol[month];

                    pSolar.fQ_outg_g[month] = pOP.Monthly[month].fQ_x_outg;
                    pSolar.fQ_outg_h_g[month] = pOP.Monthly[month].fQ_x_outg; //only heat and dhw are used here -> so comp is done like this
                    pSolar.fQ_outg_w_g[month] = pOP.Monthly[month].fQ_w_outg; //only heat and dhw are used here -> so comp is done like this
                    if (pSolar.ExternalDataFromSimulation_Aux_Heating != null)
                    {
                        pSolar.ResultsEnergy.fQ_x_aux[month] = pSolar.ExternalDataFromSimulation_Aux_Heating[month];
                        pSolar.fQ_w_g_aux[month] = pSolar.ExternalDataFromSimulation_Aux_DHW[month];
                    }
                    else if (pSolarGenerator.bQ_w_g_aux_Standard)
                    {
                        // The standard auxiliary energy is 2.5 % of the delivered solar heat.
                        pSolar.ResultsEnergy.fQ_x_aux[month] = 0.025F * pSolar.fQ_h_sol[month];
                        pSolar.fQ_w_g_aux[month] = 0.025F * pSolar.fQ_w_sol[month];
                    }
                    else pSolar.ResultsEnergy.fQ_x_aux[month] = 0.001F * pSolar.fP_P_sol * pSolar.ft_P_sol[month];
                }
            }
		}
		#endregion

        #region Calculate Solar usage Heating and DHW

        private void AllocateSolarHeat(P58HeatGeneratorSolarComponent pSolar, P5OperatingData pOP, 
            P8OperatingData pDHWOD, DIN18599Building pBuilding)
        {
            //2. Because of the fact that the heating is required more days at the month than the heat for DHW (see notes at the table in part 5),
            //only the heat for heating can be used to calculate the part that can be provide by the solar system
            //Original standard version: : Q_K_sol = MIN (Q'_K_sol; (Q_H_outg + Q_W_outg)
            //only for heating and domestic hot water calculation

            P58HeatGeneratorSolar pGenerator = (P58HeatGeneratorSolar)pSolar.Generator;

            // The summed monthly demand on this object is computed here but is not read again in
            // this method.
            P0MonthlyValue totalOPTillNow = new P0MonthlyValue();
            if (pOP != null) for (int month = 0; month < 12; month++) totalOPTillNow[month] = pOP.Monthly[month].fQ_x_outg;
            totalOPTillNow.AddUp();

            //3. To calculate the maximum solar heat [KWh/m^2] for each month, at first some standard values (orientation, age of collector) 
            //will be used to make choose of the correct collector (DIN EN 18599-2005-07, part 5, p.27,28)
            //They make a link between the collectortype and the orientation. If it can't so be automatically decided during the configuration
            //process, the user can overwrite this setting.
            this.ApplyStandardParameters(pSolar);

            // Both corrections are cleared before the first yield pass. This gives the uncorrected
            // maximum daily yield from which the required area is sized.
            pSolar.fDeltaTheta_KorrK = 0;
            pSolar.fDeltaTheta_KorrS = 0;
            CalculateSolarYield(pSolar, pGenerator); //!<Call 1 (see other call at end of method) calculation of maximum solar heat [KWh/m^2]

            //4. Calculation of the maximum solar heat (for Austria and Germany)
            float fQw_outg_d; //!< Daily energy requirements for warm water (heating and domestic hot water) (see G.5.4.4 Modellgebäude)
            float fQh_outg_d; //!< Daily energy requirements for heating (see G.5.5.2.4 Raumheizung)
            fQw_outg_d = pDHWOD.Q_w_outg_d; //3.2.3-W2
            // When there is a heating demand, this takes the heating daily value
            // Q_h_outg_d.
            fQh_outg_d = pDHWOD.Q_h_outg_d > 0.0001F ? pDHWOD.Q_h_outg_d : 0F; //3.4.3-H

            float f_ah_d = 1.03F; //3.4.2-H1 (including the heat of warmwater transfering)

            //Formel 366a
            float f_aw_d = 1.03F; //3.2.2.-W1 (inkl. Heat of warmwater transfering)
            //3.2.4-W1 specific solar-fraction of DHW
            pSolar.fA_c_Erforderlich = (fQw_outg_d + fQh_outg_d) * f_ah_d * f_aw_d / pSolar.fmaxqquer_sol_d; //Fläche des Kollektors kalkuliert für Heiz- und Warmwasserbedarf

            //5. Calculation of the volume [liter/kWh] of the storage vessel (see G.5.5.4.3)
            pSolar.fV_S_sol_optimal = (fQh_outg_d + fQw_outg_d) * (float)0.6 / (float)1.163 / 25 * 1000; //solar part is ever 60 % -> not calculated like in original sheet!
            // The auxiliary storage volume is 40 % of the daily demand, scaled by ff_N and divided
            // by 1.163 and 30 K. The 1000 converts the result to litres.
            pSolar.fV_S_aux_optimal = ((fQh_outg_d + fQw_outg_d) * (float)0.4 * pSolar.LinkedStorageDHW.ff_N / (float)1.163 / (float)30 * 1000);
            // factor f_n consideres that the standy losses are bigger in propotion to the whole losses -> so one has to calculate in the assign to the solar heat to the whole energy requirement

            //3.(371) Korrigierendes Verhältnis der Solarkollektorfläche   
            if (pSolar.bA_c_Standard)
            {
                pSolar.fA_c = (pSolar.fA_c_Erforderlich);
                pSolar.fDeltaTheta_KorrK = 0;
            }
            else
            {
                // Messages are raised, and -1 returned, only for the GEG20 and BEG21 calculation
                // modes. In other modes an out-of-range area yields a fixed correction instead.
                pSolar.fDeltaTheta_KorrK = CollectorAreaCorrection( pSolar.fA_c, pSolar.fA_c_Erforderlich, pSolar, pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "GEG20" || pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo == "BEG21");
                if (pSolar.fDeltaTheta_KorrK == -1) // already triggered
                {
                    pSolar.fQ_K_sol.SetConstantValues(0);
                    return;
                }
            }
            //4.(372) Korrigierendes Verhältnis der Solarkollektorfläche
            //[it is possible to import a standard volume or a Volume, that has been calculated by a user than v_s_sol_optimal and v_s_aux_optimal are ignored]   
            float v_s_tot = pSolar.LinkedStorageDHW.fV_s_sol + pSolar.LinkedStorageDHW.fV_s_aux;
            float v_s_opt_tot = pSolar.fV_S_aux_optimal + pSolar.fV_S_sol_optimal;
            pSolar.fDeltaTheta_KorrS = StorageVolumeCorrection(v_s_tot, v_s_opt_tot, pSolar);

            // The second pass applies the area and storage corrections to the temperature
            // difference, which lowers or raises the efficiency and therefore the monthly yield.
            CalculateSolarYield(pSolar, pGenerator); //!<Call 2 (see other call above) Calculation of maximum solar heat [KWh/m^2]
            pSolar.qquer_sol_mth.AddUp();

            // The corrected specific yield times the collector area, divided by the same two
            // factors applied in the area sizing, gives the monthly collector heat in kWh.
            pSolar.fQ_K_sol = pSolar.qquer_sol_mth * pSolar.fA_c / f_ah_d / f_aw_d; // [KWh]
            pSolar.fQ_K_sol.AddUp();
        }
        #endregion

		#region  ApplyStandardParameters sets the properties of the collector type
		/// <summary>
		/// abhängig vom Kollektortyp werden Standardwerte für die Optische Anisotropie und die 
		/// Wärmeleitfähigkeitsbeiwerte gesetzt, wie auch die der Neigung und Orientierung
		/// </summary>
		/// <param name="pSolar"></param>
		protected void ApplyStandardParameters(P58HeatGeneratorSolarComponent pSolar)
		{
			P58HeatGeneratorSolar pGenerator = (P58HeatGeneratorSolar)pSolar.Generator;

			// Each Standard_ call decides from its flag whether the user's value is kept or the
			// collector-type default is used. It must run before the yield calculation.
			pGenerator.feta_0 = Standard_eta_0(pGenerator.beta_0_Standard,pGenerator.feta_0,pGenerator.enumCollectorType, pGenerator.sGeneratorAge);
			pGenerator.fk_1 = Standard_k_1(pGenerator.bk_1_Standard,pGenerator.fk_1,pGenerator.enumCollectorType, pGenerator.sGeneratorAge);
			pGenerator.fk_2 = Standard_k_2(pGenerator.bk_2_Standard,pGenerator.fk_2,pGenerator.enumCollectorType, pGenerator.sGeneratorAge);
			pGenerator.fIAM_50 = Standard_IAM_50(pGenerator.bIAM_50_Standard,pGenerator.fIAM_50,pGenerator.enumCollectorType);
			pGenerator.fc = Standard_c(pGenerator.bc_Standard,pGenerator.fc,pGenerator.enumCollectorType);

            pSolar.fSlope = GetStandardSlope(pSolar.bSlope_Standard, pSolar.fSlope);
            pSolar.fOrientation = GetStandardOrientation(pSolar.bOrientation_Standard, pSolar.fOrientation);
        }
		#endregion

		#region GetSlopeClass
		/// <summary>
		/// returns slope class given a slope degree
		/// </summary>
		/// <param name="fSlope">slope in degrees 0 to 90</param>
		/// <returns>slope class 0 to 4</returns>
		protected short GetSlopeClass(float fSlope)
		{
			// The class boundaries are 15, 37.5, 52.5 and 75 degrees. The default slope of 30
			// degrees falls in class 1.
			if (fSlope < 15) return 0;
			if (fSlope < 37.5) return 1;
			if (fSlope < 52.5) return 2;
			if (fSlope < 75) return 3;
			return 4;
		}
        #endregion

        #region Get standard Slope and orientiation if standard should be used

        protected internal float GetStandardSlope(bool bSlopeStandard, float fSlope)
        {
            if (bSlopeStandard) return Standard_Slope;
            return fSlope;
        }

        protected internal float GetStandardOrientation(bool bOrientationStandard, float fOrientation)
        {
            if (bOrientationStandard) return Standard_Orientation(true, fOrientation);
            return fOrientation;
        }

        #endregion
    }
}
