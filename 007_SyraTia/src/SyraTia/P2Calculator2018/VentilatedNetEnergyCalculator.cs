/*
 * Computes a zone's monthly and annual net heating energy. For each month it takes the targeted
 * (Q_b_we) or usage (Q_b_nutz) record, depending on operating mode. It sums sinks and sources,
 * gets the utilization factor from the base class, and sets the demand to sinks minus eta times
 * sources, clamped at zero. In usage mode it also weights the records by day counts into a month
 * value and an annual total. For ventilated residential zones whose ventilation domain runs only
 * in the heating period, a second pass reworks the usage months without mechanical ventilation.
 * The annual total is then reported for the iteration step.
 */
namespace SyraTia.P2Calculator2018
{
  using System;
  using DIN18599DataModel.P0GeneralModel;
  using DIN18599DataModel.P2HeatingCooling;
  using DIN18599P2Calculator;
  using DIN18599Enums = DIN18599DataModel.DIN18599Enumerations;

  internal class VentilatedNetEnergyCalculator : P2CalculatorNetEnergy
  {
    internal VentilatedNetEnergyCalculator( P2CalculatorVentilation kz ) : base( kz ) { }

    /// <see cref="P2CalculatorNetEnergy.Calculate_NetHeatingEnergyZone(DIN18599Building, P0Zone, P2NetEnergyAnnual, DIN18599Enums.P2Enums.Operating, Int32)"/>
    protected internal override void Calculate_NetHeatingEnergyZone( DIN18599Building pBuilding, P0Zone pZone, P2NetEnergyAnnual pP2Results, DIN18599Enums.P2Enums.Operating pOperatingMode, int pIterationStep )
    {
      P2ResultsSinksAndSources pNetEnergy;
      float fMonthlyHeatingEnergy;
      // Only the usage-mode branch and the heating-period pass change this total, so in targeted
      // mode zero is reported unless the second pass adjusts it.
      float fAnnualHeatingEnergy = 0;
      // loop for each pMonth in year:
      for ( short pMonth = 0; pMonth < 12; pMonth += 1 )
      {
        // calculate sinks and sources:
        if ( pOperatingMode == DIN18599Enums.P2Enums.Operating.Targeted )
          pNetEnergy = pP2Results.Q_b_mth[ pMonth ].Q_b_we;
        else
          pNetEnergy = pP2Results.Q_b_mth[ pMonth ].Q_b_nutz;
        // Internal parts are summed before their totals, so each total sees the current internal
        // values.
        pNetEnergy.Q_sink.Q_I_sink.AddUp();
        pNetEnergy.Q_sink.AddUp();
        pNetEnergy.Q_source.Q_I_source.AddUp();
        pNetEnergy.Q_source.AddUp();
        // Sets eta on the record, which the balance below depends on.
        base.Determine_UtilizationFactor( pZone, pMonth, pNetEnergy );
        if ( pOperatingMode == DIN18599Enums.P2Enums.Operating.Targeted )
        {
          // befor new calculation procedure
          this.DetermineTransferNonOperatingToOperatingForHeating( pBuilding, pZone, pP2Results, pNetEnergy, pMonth );
          // Example: sinks 1000, eta 0.9, sources 800, transfer 50 gives 1000 - 720 - 50 = 230.
          pNetEnergy.fValue = pNetEnergy.Q_sink.fValue - pNetEnergy.eta.fValue * pNetEnergy.Q_source.fValue - pNetEnergy.fdelta_Q_C_b;
          // Negative results and results below 1e-5 become zero, so demand is never negative.
          if ( pNetEnergy.fValue < ( 0.00001f ) )
            pNetEnergy.fValue = 0;
        }
        else
        {
          // to calculate nutz
          pNetEnergy.fValue = pNetEnergy.Q_sink.fValue - pNetEnergy.eta.fValue * pNetEnergy.Q_source.fValue;
          if ( pNetEnergy.fValue < ( 0.00001f ) )
            pNetEnergy.fValue = 0;
          // Reads Q_b_we.fValue as left by a Targeted-mode call, so that call must run first for
          // the weighted sum to be current.
          P2NetEnergyPerMonth pNetEnergyOfMonth = pP2Results.Q_b_mth[ pMonth ];
          // Example: Q_b_nutz 10 with d_nutz 20 and Q_b_we 4 with d_we 10 gives 200 + 40 = 240;
          // without non-operating times only the first product counts.
          if ( pZone.bHasNonOperatingTimes )
            fMonthlyHeatingEnergy = ( pNetEnergyOfMonth.Q_b_nutz.fValue * ( pZone.ResultsParameterZone.d_nutz[ pMonth ] ) ) + ( pNetEnergyOfMonth.Q_b_we.fValue * ( pZone.ResultsParameterZone.d_we[ pMonth ] ) );
          else
            fMonthlyHeatingEnergy = pNetEnergyOfMonth.Q_b_nutz.fValue * ( pZone.ResultsParameterZone.d_nutz[ pMonth ] );
          pNetEnergyOfMonth.fValue = fMonthlyHeatingEnergy;
          fAnnualHeatingEnergy += fMonthlyHeatingEnergy;
        }
      }
      // The second pass runs only for non-residential-flagged-false, ventilated zones whose first
      // matching ventilation domain reports heating-period-only operation.
      if ( !pZone.ResultsParameterZone.bIsNonResidentialZone && pZone.ResultsParameterZone.IsVentilated && this.ResidentialAirHeatingWithheatingPeriodOperationHasToBeonsidered( pBuilding, pZone ) )
      {
        // --- RV-system operated only (less) in heating period (p6 2016 §6.6):
        P2NetEnergyAnnual pDomain_Q_n_nutz = new P2NetEnergyAnnual( pP2Results );
        float fDiffINsideOutsideTemperature = 0;
        for ( short pMonth = 0; pMonth < 12; pMonth += 1 )
        {
          // Works on the usage record of the P2NetEnergyAnnual built from the results, not on
          // pP2Results directly.
          pNetEnergy = pDomain_Q_n_nutz.Q_b_mth[ pMonth ].Q_b_nutz;
          // mirror operating for the calculation (in non operating times (RV has to operatet continuously)):
          pNetEnergy.H_V.fH_V_mech_theta = 0; // for next calculations
          pNetEnergy.H_V.fH_V_mech = 0; // for next calculations //
          // natural ventilation (infiltration):
          pNetEnergy.H_V.H_V_inf.ff_V_mech = 1;
          pNetEnergy.Q_sink.Q_V.fQ_V_mech = 0; // for next calculations
          pNetEnergy.Q_source.Q_V.fQ_V_mech = 0; // for next calculations
          // ventilation losses with infiltration:
          pNetEnergy.H_V.H_V_inf.fn_inf = pNetEnergy.H_V.H_V_inf.fn_inf_0 = pZone.ResultsParameterZone.fn_50 * pZone.ResultsParameterZone.fe_wind;
          // Example: n_50 2 and e_wind 0.07 give n_inf 0.14; with volume 500 this is 0.14 * 500 *
          // 0.34 = 23.8.
          pNetEnergy.H_V.H_V_inf.fValue = pNetEnergy.H_V.H_V_inf.fn_inf * pZone.ResultsParameterZone.fV * 0.34f; // VOLUMEN ACTIVE ZONE
          // Window ventilation is set only when a ventilation calculator exists; otherwise H_V_win
          // keeps its current value.
          if ( m_P2CalculatorVentilation != null )
            m_P2CalculatorVentilation.Determine_n_win( pBuilding, pZone, pMonth, pNetEnergy.H_V, // heat transfer coefficient infiltration 15.3.5
                                   false, pZone.ResultsParameterZone.fn_nutz, pZone.ResultsParameterZone.ft_nutz_d, pZone.ResultsParameterZone.ft_nutz_d / 24, pZone.ResultsParameterZone.ft_v_op_d, pZone.ResultsParameterZone.fn_50, pZone.ResultsParameterZone.fe_wind, // just important for infiltration
                                  pNetEnergy.H_V.H_V_inf.ff_V_mech, // for eq. 15.3.5 where (1 - ff_V_mech) * n_infiltration
                                  0,
                                  0 );
          // ventilation losses with window ventilation (but not mechanical) with infiltration:
          pNetEnergy.H_V.AddUp();
          // ventilation losses with infiltration:
          fDiffINsideOutsideTemperature = pNetEnergy.ftheta_i - pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures.fValues[ pMonth ];
          // A warmer interior makes ventilation a sink; otherwise the sign is flipped and it
          // counts as a source.
          if ( fDiffINsideOutsideTemperature > 0.0001f )
          {
            // Example: H_V_inf 23.8 and a difference of 15 give 23.8 * 15 * 0.024 = 8.568.
            pNetEnergy.Q_sink.Q_V.fQ_V_inf = pNetEnergy.H_V.H_V_inf.fValue * fDiffINsideOutsideTemperature * 0.024f;
            pNetEnergy.Q_sink.Q_V.fQ_V_win = pNetEnergy.H_V.H_V_win.fValue * fDiffINsideOutsideTemperature * 0.024f;
            pNetEnergy.Q_sink.Q_V.AddUp();
            pNetEnergy.Q_sink.AddUp();
          }
          else
          {
            pNetEnergy.Q_source.Q_V.fQ_V_inf = pNetEnergy.H_V.H_V_inf.fValue * -1f * fDiffINsideOutsideTemperature * 0.024f;
            pNetEnergy.Q_source.Q_V.fQ_V_win = pNetEnergy.H_V.H_V_win.fValue * -1f * fDiffINsideOutsideTemperature * 0.024f;
            pNetEnergy.Q_source.Q_V.AddUp();
            pNetEnergy.Q_source.AddUp();
          }
          // Eta is redetermined because sinks or sources changed.
          base.Determine_UtilizationFactor( pZone, pMonth, pNetEnergy );
          pNetEnergy.fValue = pNetEnergy.Q_sink.fValue - pNetEnergy.eta.fValue * pNetEnergy.Q_source.fValue;
          // A month is replaced only when this ventilation case leaves no heating demand; other
          // months keep the first-pass result.
          if ( pNetEnergy.fValue < ( 0.00001f ) )
          {
            pNetEnergy.fValue = 0;
            // Swaps the old month value for the new one in the total; example: total 1000 with a
            // month of 240 becomes 760 + 0.
            fAnnualHeatingEnergy -= pP2Results.Q_b_mth[ pMonth ].fValue;
            pP2Results.Q_b_mth[ pMonth ].Q_b_nutz = pNetEnergy;
            pP2Results.Q_b_mth[ pMonth ].fValue = pNetEnergy.fValue;
            fAnnualHeatingEnergy += pP2Results.Q_b_mth[ pMonth ].fValue;
            // results
            {
              // All four locals reference the same H_V_mech_nutz entry, so the chained assignments
              // below zero fields of one object.
              P2HeatTransferCoefficientVentilationMechanical h_v_mech_n = pZone.P2Results.H_V_mech_nutz[ pMonth ];
              P2HeatTransferCoefficientVentilationMechanical h_v_mech = pZone.P2Results.H_V_mech_nutz[ pMonth ];
              P2HeatTransferCoefficientVentilationMechanical h_v_mech_alt = pZone.P2Results.H_V_mech_nutz[ pMonth ];
              P2HeatTransferCoefficientVentilationMechanical h_v_mech_ec = pZone.P2Results.H_V_mech_nutz[ pMonth ];
              pZone.P2Results.H_V_mech_nutz[ pMonth ].ff_V_mech = pZone.P2Results.H_V_mech_nutz[ pMonth ].fVdot_mech_b = 0;
              h_v_mech_ec.fn_mech_ABL = h_v_mech_alt.fn_mech_ZUL = h_v_mech_n.fn_mech = h_v_mech.fValue = 0;
            }
          }
        } // for
      } // if
      // Totals are summed only after every month is final.
      pP2Results.AddUp();
      pBuilding.ResultsParameterBuilding.StatusOfCalculation.AddToNetEnergyHeatingForIterationStep( pIterationStep, fAnnualHeatingEnergy );
    }

    /// <summary>
    /// Returns the heating-period flag of the first domain whose system is E4, E2, E11 or E1; other
    /// systems are skipped, and with none found or no domains it returns false.
    /// </summary>
    protected internal virtual bool ResidentialAirHeatingWithheatingPeriodOperationHasToBeonsidered( DIN18599Building pBuilding, P0Zone pZone )
    {
      foreach ( DIN18599DataModel.P6ResidentialVentilation.P6RVDomain Domain in pZone.ZoneVentilation.DomainsForMechanicalVentilationForResidentialZones )
      {
        if ( Domain.enRVSystem == DIN18599Enums.P6Enums.RVSystem.E4 )
          return Domain.ResultsParameterRVDomain.bOperatedOnlyInHeatingPeriod;
        if ( Domain.enRVSystem == DIN18599Enums.P6Enums.RVSystem.E2 )
          return Domain.ResultsParameterRVDomain.bOperatedOnlyInHeatingPeriod;
        if ( Domain.enRVSystem == DIN18599Enums.P6Enums.RVSystem.E11 )
          return Domain.ResultsParameterRVDomain.bOperatedOnlyInHeatingPeriod;
        if ( Domain.enRVSystem == DIN18599Enums.P6Enums.RVSystem.E1 )
          return Domain.ResultsParameterRVDomain.bOperatedOnlyInHeatingPeriod;
      }
      return false;
    }
  }
}
