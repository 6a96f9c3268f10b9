/*
 * Computes a zone's maximum air-conditioning heating, steam humidification and cooling powers. It
 * uses the linked unit's design supply air states and the design outdoor and extract air values
 * from the method parameters reached through the stored AdditionalInterfaces reference. The
 * humidification requirement sets the supply moisture and with it the winter and summer supply
 * enthalpies. The heat recovery type sets the recovered amounts, and both feed the power formulas.
 * Results go into the zone's P3Results, and any power below 0.0001 is stored as 0.
 */
using System;

using DIN18599DataModel;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P3AirConditioning;
using P7Cooling = DIN18599DataModel.P7Cooling;
using AirConditioning = DIN18599DataModel.DIN18599Enumerations.P2Enums.AirConditioning;
using HeatRecovery = DIN18599DataModel.DIN18599Enumerations.P3Enums.HeatRecovery;


namespace DIN18599P3Calculator
{
    internal class P3CalculatorMaxPower
    {
    
         // Referenz zur Kernel Instance
        internal BeldeRen.AdditionalInterfaces theAdditionalInterfaces;

        #region constructor
        /// <summary>
        /// Keeps the reference used later to read the design outdoor and extract air values.
        /// </summary>
        protected internal P3CalculatorMaxPower(BeldeRen.AdditionalInterfaces pAdditionalInterfaces)
        {
           theAdditionalInterfaces = pAdditionalInterfaces;
        }
        #endregion

        #region methods

        /// <summary>
        /// performs all calculations in Chapter 8.5.21
        /// </summary>
        /// <param name="pBuilding">building for which all calculations should be performed</param>
        /// <param name="pZone">zone for which all calculations should be performed</param>
        /// <remarks>
        /// @TestCoverage <font color="red">Not tested</font>
        /// 	
        /// @MethodType Calculation
        /// </remarks>
        protected internal void Calculate_MaximumPowerAC(DIN18599Building pBuilding, P0Zone pZone)
        {
            P7Cooling.P7ACSystemUnit theUnit = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.ResultsParameterMechanicalVentilation.LinkedUnit;

            if (theUnit == null)
            {
                return;
            }

            P3ResultsZone theResults = pZone.P3Results;
            P3ResultsACUnit theUnitResults = theUnit.P3ResultsForUnit;
            
            // fExp depends only on the summer design supply temperature. In each humidification
            // case it chooses between a fixed and a computed summer moisture value, and it also
            // feeds fFaktor, which is that computed value.
            float fExp = (float)Math.Exp(23.621f - 4065f / (theUnit.ftheta_ZUL_So_Design + 236.2506f));
			float fFaktor = 0.5911f / (100000f / fExp - 0.95f);
			float fh_ZUL_So_temp = 0f;
			float fx_delta = 0f; float fh_L_j_max = 0f; float fDeltaT_WRG = 0f;

			// All three mass flows are 1.2 times the design supply flow fVdot_ac_ZUL. Example:
			// 3000 gives 3600.
			float fq_ZUL_h = 1.2f,
				fq_ZUL_c = 1.2f, 
				fq_ZUL_St = 1.2f;

			float fx_ZUL_Wi = 1f, 
				fF = theUnit.fHeatRecoveryRate;

			float fDotM_ZUL_h = theResults.fVdot_ac_ZUL * fq_ZUL_h, fDotM_ZUL_c = theResults.fVdot_ac_ZUL * fq_ZUL_c, fDotM_ZUL_St = theResults.fVdot_ac_ZUL * fq_ZUL_St;

			// tty is the humidification requirement as a number. It is forced to 0 without
			// humidification or for cooling-only units, and it also indexes the extract air design
			// values below.
			byte tty = (byte)theUnit.P3ResultsForUnit.enHumidificationRequirement;

            if (theUnit.P3ResultsForUnit.bWithHumidification == false)
            {
                tty = 0;
            }
            if (theUnit.P3ResultsForUnit.enAirConditioning == AirConditioning.OnlyCooling)
            {
                tty = 0;
            }

            // Each case applies h = 1.01 * theta + x * (2501 + 1.86 * theta) with a fixed winter x
            // (0.001, 0.006 or 0.008). Example: theta 20 and x 0.001 give 20.2 + 2.538 = 22.74.
            // Other tty values leave both enthalpies unchanged.
            switch (tty)
            {
                case 0:
                    theResults.fh_ZUL_Wi = 1.01f * theUnit.ftheta_ZUL_Wi_Design + 0.001f * (2501f + 1.86f * theUnit.ftheta_ZUL_Wi_Design);
					if (fExp > 1892f)
					{
						theResults.fh_ZUL_So = 1.01f * theUnit.ftheta_ZUL_So_Design + 0.012f * (2501f + 1.86f * theUnit.ftheta_ZUL_So_Design);
					}
					else
					{
						theResults.fh_ZUL_So = 1.01f * theUnit.ftheta_ZUL_So_Design + fFaktor * (2501f + 1.86f * theUnit.ftheta_ZUL_So_Design);
					}
                    break;
                case 1:
                    theResults.fh_ZUL_Wi = 1.01f * theUnit.ftheta_ZUL_Wi_Design + 0.006f * (2501f + 1.86f * theUnit.ftheta_ZUL_Wi_Design);
					if (fExp > 1737f)
					{
						fh_ZUL_So_temp = 1.01f * theUnit.ftheta_ZUL_So_Design + 0.011f * (2501f + 1.86f * theUnit.ftheta_ZUL_So_Design);
					}
					else
					{
						fh_ZUL_So_temp = 1.01f * theUnit.ftheta_ZUL_So_Design + fFaktor * (2501f + 1.86f * theUnit.ftheta_ZUL_So_Design);
					}
                    // Cases 1 and 2 pass the summer enthalpy together with a fixed limit (44.1 or
                    // 31.6) to Utilities.GetMin2Vals.
                    theResults.fh_ZUL_So = Utilities.GetMin2Vals(fh_ZUL_So_temp, 44.1f);
                    break;
                case 2:
                    theResults.fh_ZUL_Wi = 1.01f * theUnit.ftheta_ZUL_Wi_Design + 0.008f * (2501f + 1.86f * theUnit.ftheta_ZUL_Wi_Design);
					if (fExp > 1269f)
					{
						fh_ZUL_So_temp = 1.01f * theUnit.ftheta_ZUL_So_Design + 0.008f * (2501f + 1.86f * theUnit.ftheta_ZUL_So_Design); 
					}
					else
					{
						fh_ZUL_So_temp = 1.01f * theUnit.ftheta_ZUL_So_Design + fFaktor * (2501f + 1.86f * theUnit.ftheta_ZUL_So_Design);
					}
                    theResults.fh_ZUL_So = Utilities.GetMin2Vals(fh_ZUL_So_temp, 31.6f);
                    break;
            }

            // Vorbelegungen
            if (theUnit.P3ResultsForUnit.bWithHeatRecovery)
            {
                // Sensible recovery uses temperature differences and no moisture term. Enthalpy
                // recovery uses enthalpy differences and a moisture term 2501 * F * delta x, but
                // falls back to temperatures in winter with steam humidification. Unlisted types
                // keep the zeros from the declarations.
                switch (theUnit.enTypeHeatRecovery)
                {
                    case HeatRecovery.NotAvailable:
                        {
                            fh_L_j_max = 0f;
                            fDeltaT_WRG = 0f;
                            fx_delta = 0f;
                            break;
                        }

                    case HeatRecovery.Sensible:
                        {
                            fh_L_j_max = fF * fx_ZUL_Wi * (theAdditionalInterfaces.theP3MethodParameters.DesignValuesExtractAirACWinter[tty].ftheta - theAdditionalInterfaces.theP3MethodParameters.DesignValuesOutdoorAirACWinter.ftheta);
                            fDeltaT_WRG = fF * fx_ZUL_Wi * (theAdditionalInterfaces.theP3MethodParameters.DesignValuesOutdoorAirACSummer.ftheta - theAdditionalInterfaces.theP3MethodParameters.DesignValuesExtractAirACSummer[tty].ftheta);
                            fx_delta = 0f;
                            break;
                        }

                    case HeatRecovery.Enthalpy:
                        {
                            if (theUnit.P3ResultsForUnit.bWithHumidificationBySteam)
                            {
                                fh_L_j_max = fF * fx_ZUL_Wi * (theAdditionalInterfaces.theP3MethodParameters.DesignValuesExtractAirACWinter[tty].ftheta - theAdditionalInterfaces.theP3MethodParameters.DesignValuesOutdoorAirACWinter.ftheta);
                            }
                            else
                            {
                                fh_L_j_max = fF * (theAdditionalInterfaces.theP3MethodParameters.DesignValuesExtractAirACWinter[tty].fh - theAdditionalInterfaces.theP3MethodParameters.DesignValuesOutdoorAirACWinter.fh);
                            }
                            fDeltaT_WRG = fF * (theAdditionalInterfaces.theP3MethodParameters.DesignValuesOutdoorAirACSummer.fh - theAdditionalInterfaces.theP3MethodParameters.DesignValuesExtractAirACSummer[tty].fh);
                            fx_delta = 2501f * fF *(theAdditionalInterfaces.theP3MethodParameters.DesignValuesExtractAirACWinter[tty].fx - theAdditionalInterfaces.theP3MethodParameters.DesignValuesOutdoorAirACWinter.fx);
                            break;
                        }

                    default:
                        break;
                }
            }
            else
            {
                fh_L_j_max = 0;
                fDeltaT_WRG = 0;
                fx_delta = 0;
            }

			float fDotQ_V_h, fDotQ_V_c;

			if (theUnit.P3ResultsForUnit.bWithHumidificationBySteam)
			{
				// With steam, the heater covers only the temperature lift from winter outdoor to
				// supply design temperature, less recovery, and the steam power covers the rest of
				// the enthalpy rise. Example: mass flow 3600 and net lift 20 give 3600 * 20 / 3600
				// = 20.
				fDotQ_V_h = fDotM_ZUL_h * (fx_ZUL_Wi * (theUnit.ftheta_ZUL_Wi_Design - theAdditionalInterfaces.theP3MethodParameters.DesignValuesOutdoorAirACWinter.ftheta) - fh_L_j_max) / 3600f;
				if (fDotQ_V_h < 0.0001f)
						theResults.fQdot_h_ac_max = 0f;
					else
						theResults.fQdot_h_ac_max = fDotQ_V_h;

				float fDotQ_V_St_h = fDotM_ZUL_St * (theResults.fh_ZUL_Wi - theAdditionalInterfaces.theP3MethodParameters.DesignValuesOutdoorAirACWinter.fh - fx_ZUL_Wi * (theUnit.ftheta_ZUL_Wi_Design - theAdditionalInterfaces.theP3MethodParameters.DesignValuesOutdoorAirACWinter.ftheta) - fx_delta) / 3600f;
                
			    if (fDotQ_V_St_h < 0.0001f)
						theResults.fQdot_St_ac_max = 0f;
					else
						theResults.fQdot_St_ac_max = fDotQ_V_St_h;
			}
			else
			{
				 // Without steam, the heater covers the whole enthalpy rise from outdoor to supply
				 // air, less recovery, and steam power is 0.
				 fDotQ_V_h = fDotM_ZUL_h * (theResults.fh_ZUL_Wi - theAdditionalInterfaces.theP3MethodParameters.DesignValuesOutdoorAirACWinter.fh - fh_L_j_max) / 3600f;
                theResults.fQdot_St_ac_max = 0f;
					if (fDotQ_V_h < 0.0001f)
				    	theResults.fQdot_h_ac_max = 0f;
					else
						theResults.fQdot_h_ac_max = fDotQ_V_h;
			}

			// Cooling power is the summer enthalpy drop from outdoor to supply air, less
			// fDeltaT_WRG; without cooling it is 0.
			if (theUnit.P3ResultsForUnit.bWithCooling)
			{
				fDotQ_V_c = fDotM_ZUL_c * (theAdditionalInterfaces.theP3MethodParameters.DesignValuesOutdoorAirACSummer.fh - theResults.fh_ZUL_So - fDeltaT_WRG) / 3600f;
				if (fDotQ_V_c < 0.0001f)
					theResults.fQdot_c_ac_max = 0f;
				else
					theResults.fQdot_c_ac_max = fDotQ_V_c;			
			}
			else
			{
				theResults.fQdot_c_ac_max = 0f; 
			}
       }
        #endregion
    }
}
