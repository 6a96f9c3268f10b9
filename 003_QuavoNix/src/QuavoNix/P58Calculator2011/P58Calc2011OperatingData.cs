/*
 * Derives a heat generation unit's operating configuration and the heating circuit's monthly
 * temperature levels for the 2011 rule set. GetConfigurationUnit walks the unit's generators once
 * to set type flags, the pump-management factor and a boiler count. It then pushes heat-pump and
 * air-sink information into linked DHW and ventilation units, gives solar generators the
 * temperatures of another generator, and keeps the highest flow and return temperatures.
 * CalcMediumTemperature reads the flow and return temperatures held in op.Configuration, may
 * overwrite them in place, fills twelve monthly circuit temperatures and ends with AddUpMonth.
 */
using System;
using System.Linq;

using BeldeRen;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599P58Calculator;
using DIN18599Enumerations = DIN18599DataModel.DIN18599Enumerations;

namespace QuavoNix.P58Calculator2011
{
    /// <summary>
    /// Overrides two steps of the base operating-data calculation; both methods change the objects
    /// they are given instead of only producing a result.
    /// </summary>
    internal class P58Calc2011OperatingData : P58CalculatorOperatingData
    {
        #region Constructor
        protected internal P58Calc2011OperatingData(AdditionalInterfaces pAdditionalInterfaces) :
            base(pAdditionalInterfaces)
        { }
        #endregion

        #region Protected Functions
        /// <summary>
        /// Fills the per-month circuit temperatures of op for months 0 to 11, so op.Monthly must
        /// hold at least twelve entries. There are three cases: a constant-temperature boiler fixes
        /// the mean at 70; otherwise a positive exponent fn scales flow and return with the monthly
        /// load ratio; with fn not positive the first part leaves the monthly values as they were.
        /// The last loop runs in every case.
        /// </summary>
        protected internal override void CalcMediumTemperature(P5OperatingData op, P58HeatGeneratorComponent pGen = null)
        {

            // The exponent becomes 1.3 only when ventilation or AC units are supplied; otherwise
            // op.fn keeps its incoming value, and the load-based branch runs only if that value is
            // above zero.
            if (op.RVConfiguration.bRVUnitSupply || op.Configuration.bACUnitSupply)
                op.fn = 1.3f;

            if (op.Configuration.bConstantTemperatureBoiler)    // Konstanttemperaturkessel
            {
                // A constant-temperature boiler holds the circuit mean at 70 in every month
                // regardless of load. The spreads still come from the configured flow and return,
                // used here without the 70/55 defaults of the other branch, and monthly flow and
                // return temperatures are not set in this branch.
                op.ftheta_HK_A = (float)70;
                op.fdeltatheta_HK = op.Configuration.ftheta_VA - op.Configuration.ftheta_RA;
                op.fdeltatheta_A = (float)0.5 * (op.Configuration.ftheta_VA + op.Configuration.ftheta_RA) - op.ftheta_i_h_soll;
                for (short im = 0; im < 12; im++)
                {
                    op.Monthly[im].ftheta_HK_h = (float)70;
                    op.Monthly[im].fdeltatheta_HK = op.Configuration.ftheta_VA - op.Configuration.ftheta_RA;
                }
            }
            else if (op.fn > 0)
            {
                if (pGen != null && pGen.bLowerTemperatureLevel)
                {
                    // A generator flagged for a lower temperature level writes its flow and return
                    // into op.Configuration itself, so the change outlasts this call and takes
                    // effect before the defaults below.
                    op.Configuration.ftheta_VA = pGen.ftheta_VA;
                    op.Configuration.ftheta_RA = pGen.ftheta_RA;
                }
                // Values at or below 0.001 count as not entered, and flow and return are defaulted
                // separately: an entered return of 40 with no flow yields 70/40.
                if (op.Configuration.ftheta_VA <= (float)0.001)  // Bei BHKW und Pufferspeicher sind keine hohen Temperaturen bzw. Pufferspeichertemperaturen einzugeben, daher ersetze durch heizkreistypische Temp.
                {
                    op.Configuration.ftheta_VA = (float)70;
                }
                if (op.Configuration.ftheta_RA <= (float)0.001)  // Bei BHKW und Pufferspeicher sind keine hohen Temperaturen bzw. Pufferspeichertemperaturen einzugeben, daher ersetze durch heizkreistypische Temp.
                {
                    op.Configuration.ftheta_RA = (float)55;
                }
                // These design values use the possibly defaulted pair: with 70/55 and a set indoor
                // temperature of 20, ftheta_HK_A is 62.5, fdeltatheta_HK is 15 and fdeltatheta_A
                // is 42.5.
                op.ftheta_HK_A = (float)0.5 * (op.Configuration.ftheta_VA + op.Configuration.ftheta_RA);
                op.fdeltatheta_HK = op.Configuration.ftheta_VA - op.Configuration.ftheta_RA;
                op.fdeltatheta_A = (float)0.5 * (op.Configuration.ftheta_VA + op.Configuration.ftheta_RA) - op.ftheta_i_h_soll;
                for (short im = 0; im < 12; im++)
                {
                    // Months with a load ratio of zero or less skip the power law, which also
                    // avoids a negative base, for which Math.Pow with a fractional exponent
                    // returns NaN.
                    if (op.Monthly[im].fbeta_h > 0)
                    {
                        // Example with flow 70, return 55, indoor 20, load ratio 0.5 and n 1.3:
                        // 0.5^(1/1.3) ≈ 0.587, so flow ≈ 50 × 0.587 + 20 = 49.34 and return ≈ 35 ×
                        // 0.587 + 20 = 40.53. This gives a spread of 8.80 and a mean of 44.93.
                        op.Monthly[im].ftheta_VL = (float)(op.Configuration.ftheta_VA - op.ftheta_i_h_soll) * (float)System.Math.Pow(op.Monthly[im].fbeta_h, (1 / op.fn)) + op.ftheta_i_h_soll;
                        op.Monthly[im].ftheta_RL = (float)(op.Configuration.ftheta_RA - op.ftheta_i_h_soll) * (float)System.Math.Pow(op.Monthly[im].fbeta_h, (1 / op.fn)) + op.ftheta_i_h_soll;
                        op.Monthly[im].fdeltatheta_HK = op.Monthly[im].ftheta_VL - op.Monthly[im].ftheta_RL;
                        op.Monthly[im].ftheta_HK_h = (float)0.5 * (op.Monthly[im].ftheta_VL + op.Monthly[im].ftheta_RL);

                        // With an overflow valve or equivalent, the return is lifted halfway
                        // toward the flow: continuing the example, 40.53 + 0.5 × 8.80 = 44.93, and
                        // ftheta_HK_UESV = 0.5 × (49.34 + 44.93) ≈ 47.13. Without one it equals
                        // ftheta_RL, and ftheta_HK_UESV equals ftheta_HK_h.
                        if (op.bHasOverflowValveOrEqual)
                            op.Monthly[im].ftheta_RL_UESV = op.Monthly[im].ftheta_RL + 0.5f * (op.Monthly[im].ftheta_VL - op.Monthly[im].ftheta_RL); //Formel aus 18599-11
                        else
                            op.Monthly[im].ftheta_RL_UESV = op.Monthly[im].ftheta_RL;

                        op.Monthly[im].ftheta_HK_UESV = 0.5f * (op.Monthly[im].ftheta_VL + op.Monthly[im].ftheta_RL_UESV);

                    }
                    else
                    {
                        // In months without load, flow and return both equal the set indoor
                        // temperature, so the spread is 0 and the mean is that temperature; the
                        // UESV fields are not written for these months.
                        op.Monthly[im].ftheta_VL = op.ftheta_i_h_soll;
                        op.Monthly[im].ftheta_RL = op.ftheta_i_h_soll;
                        op.Monthly[im].fdeltatheta_HK = op.Monthly[im].ftheta_VL - op.Monthly[im].ftheta_RL;
                        op.Monthly[im].ftheta_HK_h = (float)0.5 * (op.Monthly[im].ftheta_VL + op.Monthly[im].ftheta_RL);
                    }
                }
            }

            for (short im = 0; im < 12; im++)
            {
                // Each month starts from ftheta_HK_h and is raised to the mean of an active
                // air-conditioning or chiller circuit. op.fdeltatheta_HK, one value for the whole
                // year, grows to the largest spread of any active month.
                op.Monthly[im].ftheta_HK = op.Monthly[im].ftheta_HK_h;
                if (op.Configuration.bACUnitSupply && op.Monthly[im].ft_x_ACUnitSupply > 0)
                {
                    // Example: AC flow 60 and return 40 give a mean of 50, so a heating mean of
                    // 44.93 is raised to 50, and the annual spread becomes at least 20.
                    float mtemp = (op.Configuration.ftheta_h_ac_VL[im] + op.Configuration.ftheta_h_ac_RL[im]) / 2;
                    op.fdeltatheta_HK = System.Math.Max(op.fdeltatheta_HK, op.Configuration.ftheta_h_ac_VL[im] - op.Configuration.ftheta_h_ac_RL[im]);
                    op.Monthly[im].ftheta_HK = System.Math.Max(mtemp, op.Monthly[im].ftheta_HK_h);
                }
                // The chiller comparison uses ftheta_HK_h, not the value the AC block may have
                // just set, so in a month with both supplies active the result is the larger of
                // the chiller mean and ftheta_HK_h.
                if (op.Configuration.bChillerUnitSupply && op.Monthly[im].ft_x_ColdUnitSupply > 0)
                {
                    float mtemp = (op.Configuration.ftheta_r_Nutz + op.Configuration.ftheta_r_Nutz_RL) / 2;
                    op.fdeltatheta_HK = System.Math.Max(op.fdeltatheta_HK, op.Configuration.ftheta_r_Nutz - op.Configuration.ftheta_r_Nutz_RL);
                    op.Monthly[im].ftheta_HK = System.Math.Max(mtemp, op.Monthly[im].ftheta_HK_h);
                }
            }
            // Called only after all twelve months are final, so it works on the finished monthly
            // figures.
            op.AddUpMonth();
        }
        /// <summary>
        /// Builds a new configuration from the generator list of pUnit, but also writes to pUnit's
        /// RV configuration, to solar generators' temperatures, to biomass boiler components and to
        /// linked DHW and RV units found through pBuilding. Generator order matters because flags
        /// are set as generators are met, and each later boiler overwrites the pump-management
        /// factor.
        /// </summary>
        protected internal override P5OperatingConfiguration GetConfigurationUnit(P5HeatGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            P5OperatingConfiguration lConf = new P5OperatingConfiguration();
            // Counts boiler components only; other generator types never increase it, so
            // bMultiGeneratorPlant at the end means more than one boiler.
            int nrOfGen = 0;  // #505
            foreach (P58HeatGeneratorComponent lComponent in pUnit.Generators)
            {
                switch (lComponent.enumGenerationType)
                {
                    case (short)DIN18599Enumerations.P58Enums.P58HeatGenerationType.BOILER:
                        {
                            // The pump-management factor is overwritten per boiler. Non-boiler
                            // generators set it to 1 only while no boiler has been seen.
                            lConf.ff_d_PM = theAdditionalInterfaces.theP58MethodParameters.Get_f_d_PM(((P58HeatGeneratorBoilerComponent)lComponent).enumPumpmanagement); //#433
                            nrOfGen = nrOfGen + 1;  // #505
                            // For the three constant-temperature and temperature-variable boiler
                            // types, the component's blender flag decides between the blender
                            // variant and the plain constant-temperature flag.
                            switch (((P58HeatGeneratorBoiler)lComponent.Generator).enumBoilerType)
                            {
                                case (short)DIN18599Enumerations.P58Enums.HgBoilerType.CONSTANT_TEMPERATURE:
                                case (short)DIN18599Enumerations.P58Enums.HgBoilerType.TEMPERATURE_VARIABLE_BOILER:
                                case (short)DIN18599Enumerations.P58Enums.HgBoilerType.TEMPERATURE_VARIABLE_BURNER:
                                    if (((P58HeatGeneratorBoilerComponent)lComponent).bConstantTemperatureBoilerWithBlender)
                                        lConf.bConstantTemperatureBoilerBlender = true;
                                    else
                                        lConf.bConstantTemperatureBoiler = true;
                                    break;
                                case (short)DIN18599Enumerations.P58Enums.HgBoilerType.CONDENSATING_BOILER:
                                    lConf.bCondensingBoiler = true;
                                    break;
                                case (short)DIN18599Enumerations.P58Enums.HgBoilerType.BIOMASS_BOILER:
                                    P58HeatGeneratorBoilerComponent lBoiler = (P58HeatGeneratorBoilerComponent)lComponent;
                                    // A biomass boiler clears bConstantTemperatureBoiler even if
                                    // an earlier boiler set it, while a later boiler can set it
                                    // again, so the final flag depends on list order.
                                    lConf.bConstantTemperatureBoiler = false;
                                    if (lBoiler.bConstantTemperatureBoilerWithBlender)
                                        lConf.bConstantTemperatureBoilerBlender = true;
                                    lConf.bBiomassBoiler = true;
                                    // The storage count sets this flag on the boiler component
                                    // itself: no storage entry makes it true, one or more make it
                                    // false.
                                    if (pUnit.Storage.Count > 0)
                                        lBoiler.bBiomassBoilerAutomaticNoBufferStorage = false;
                                    else
                                        lBoiler.bBiomassBoilerAutomaticNoBufferStorage = true;
                                    break;
                                case (short)DIN18599Enumerations.P58Enums.HgBoilerType.COMBINATION_BOILER:
                                    lConf.bCombinationBoiler = true;
                                    break;
                                // A condensing combination boiler sets both the combination and
                                // the condensing flag.
                                case (short)DIN18599Enumerations.P58Enums.HgBoilerType.COMBINATION_BOILER_CONDENSIG:
                                    lConf.bCombinationBoiler = true;
                                    lConf.bCondensingBoiler = true;
                                    break;

                            }
                            break;
                        }
                    case (short)DIN18599Enumerations.P58Enums.P58HeatGenerationType.SOLAR:
                        {
                            lConf.bSolarGeneration = true;
                            break;
                        }
                    case (short)DIN18599Enumerations.P58Enums.P58HeatGenerationType.HEAT_PUMP:
                        {
                            lConf.bHeatPump = true;
                            break;
                        }
                    case (short)DIN18599Enumerations.P58Enums.P58HeatGenerationType.RV_HEAT_PUMP:       // #3236
                        {
                            // An RV heat pump is recorded on the unit's RV configuration instead
                            // of lConf, so lConf.bHeatPump stays false unless a regular heat pump
                            // is also present.
                            pUnit.OperatingData.RVConfiguration.bHeatPump = true;
                            break;
                        }
                    case (short)DIN18599Enumerations.P58Enums.P58HeatGenerationType.CHP:
                        {
                            lConf.bCHP = true;
                            break;
                        }
                }
                // This also applies to RV heat pumps, solar and CHP, but only while no boiler has
                // been counted, so a boiler's factor is kept.
                if (lComponent.enumGenerationType != (short)DIN18599Enumerations.P58Enums.P58HeatGenerationType.BOILER && nrOfGen == 0)
                {
                    lConf.ff_d_PM = 1f;
                }
            }
            // Either kind of heat pump starts this scan, but each generator is handled by its own
            // type: a linked regular heat pump sets bHeatPump on the DHW unit, and an RV heat pump
            // sets bHeatPumpRV. Both happen only if that DHW unit holds a DHW heat pump, and a
            // null or empty link ID skips the lookup.
            if (lConf.bHeatPump || pUnit.OperatingData.RVConfiguration.bHeatPump)
            {
                // Für Wärmepumpe wichtige Check-Funktion / Besonderheit für WP wichtige Check-Funktion

                foreach (P58HeatGeneratorComponent lGen in pUnit.Generators)
                {
                    if (lGen.enumGenerationType == (short)DIN18599Enumerations.P58Enums.P58HeatGenerationType.HEAT_PUMP)
                    { 
                        P58HeatGeneratorHeatPumpComponent lHGen = (P58HeatGeneratorHeatPumpComponent)lGen;
                        if (lHGen.strLinkedDHWUnitID != null && lHGen.strLinkedDHWUnitID != "")
                         { 
                            P8DHWGenerationUnit lUnitDHW = pBuilding.GetUnitDHW(lHGen.strLinkedDHWUnitID);
                            foreach (P58HeatGeneratorComponent lGenDHW in lUnitDHW.Generators)
                            {
                                if (lGenDHW.enumGenerationType == (short)DIN18599Enumerations.P58Enums.P58HeatGenerationType.HEAT_PUMP_DHW)
                                {
                                    lUnitDHW.OperatingData.bHeatPump = true;
                                }
                            }
                        }
                    }

                    // #3236
                    if (lGen.enumGenerationType == (short)DIN18599Enumerations.P58Enums.P58HeatGenerationType.RV_HEAT_PUMP)
                    {
                        P6HeatGeneratorHeatPumpComponent lHGen = (P6HeatGeneratorHeatPumpComponent)lGen;
                        if (lHGen.strLinkedDHWUnitID != null && lHGen.strLinkedDHWUnitID != "")
                        {
                            P8DHWGenerationUnit lUnitDHW = pBuilding.GetUnitDHW(lHGen.strLinkedDHWUnitID);
                            foreach (P58HeatGeneratorComponent lGenDHW in lUnitDHW.Generators)
                            {
                                if (lGenDHW.enumGenerationType == (short)DIN18599Enumerations.P58Enums.P58HeatGenerationType.HEAT_PUMP_DHW)
                                {
                                    lUnitDHW.OperatingData.bHeatPumpRV = true;
                                }
                            }
                        }
                    }
                }
            }
            // Solar generators take the flow and return of the last non-solar generator in list
            // order; if there is none, they are set to 0 and 0.
            if (lConf.bSolarGeneration)  // Für Solarnennwerte sowohl für Heizung und DHW werden die Temp.-niveaus der anderen Erzeuger in der Heizung übernommen  // #3424 primär für Heizung wenn nicht gefunden dann DHW
            {
                float ltemp_VA= 0f;
                float ltemp_RA= 0f;
                foreach (P58HeatGeneratorComponent lGen in pUnit.Generators)
                {
                    if (lGen.enumGenerationType != (short)DIN18599Enumerations.P58Enums.P58HeatGenerationType.SOLAR)
                    {
                        ltemp_VA = lGen.ftheta_VA;
                        ltemp_RA = lGen.ftheta_RA;
                    }
                }
                foreach (P58HeatGeneratorComponent lGen in pUnit.Generators)
                {
                    if (lGen.enumGenerationType == (short)DIN18599Enumerations.P58Enums.P58HeatGenerationType.SOLAR)
                    {
                        lGen.ftheta_VA = ltemp_VA;
                        lGen.ftheta_RA = ltemp_RA;
                    }
                }
            }
            foreach (P58HeatGeneratorComponent lGen in pUnit.Generators)
            {
                // lConf.ftheta_VA and ftheta_RA grow as separate running maxima, so they can come
                // from different generators: 70/50 and 60/55 give 70/55.
                if ((lConf.bHeatPump && lGen.enumGenerationType == (short)DIN18599Enumerations.P58Enums.P58HeatGenerationType.HEAT_PUMP) || !lConf.bHeatPump)
                {                 // Wenn Wärmepumpe in der Konfiguration dann können nur WP berücksichtigt werden
                                  // Wenn keine Wärmepumpe in Konfiguration können nur Kessel, Solarthermie berücksichtig werden    
                    lConf.ftheta_VA = System.Math.Max(lConf.ftheta_VA, lGen.ftheta_VA);
                    lConf.ftheta_RA = System.Math.Max(lConf.ftheta_RA, lGen.ftheta_RA);
                }

                // #3236 
                if (lGen.enumGenerationType == (short)DIN18599Enumerations.P58Enums.P58HeatGenerationType.RV_HEAT_PUMP)
                {
                    // For an RV heat pump with a generator object, its type value is copied to the
                    // unit's RV configuration. Values 0 and 2 also mark the unit, and every RV
                    // unit reached through its heat-water-for-RV circuits, as having an air sink;
                    // circuits or RV units that are not found are skipped.
                    if ((P6HeatGeneratorHeatPump)lGen.Generator != null)
                    {
                        pUnit.OperatingData.RVConfiguration.enumHeatPumpRV = ((P6HeatGeneratorHeatPump)lGen.Generator).enumHeatPumpRV;
                        // sonderfall in dem WP für Fortluft bzw RV Betrieb benutzt wird am exhaust 
                        // dann muss diese Info an den Wohnungslüftungskreis weitergegeben werden damit es dort berücksichtigt wird
                        if (pUnit.OperatingData.RVConfiguration.enumHeatPumpRV == 0 || pUnit.OperatingData.RVConfiguration.enumHeatPumpRV == 2)
                        {
                            pUnit.OperatingData.RVConfiguration.bHeatPumpSinkAir = true;
                            foreach (P0CircuitRelation lcr in pUnit.OperatingData.CircuitRelationHeatWaterForRV)
                            {
                                P5HeatWaterForRVCircuit lCircuit = pBuilding.GetCircuitHeatWaterForRV(lcr.strCircuitID);
                                if (lCircuit != null)
                                {
                                    foreach (P58EmissionComponent lempcomp in lCircuit.Emissions)
                                    {
                                        P6RVSystemUnit lRVUnit = pBuilding.GetUnitRV(lempcomp.strIDLink);
                                        if (lRVUnit != null)
                                        {
                                            lRVUnit.OperatingData.RVConfiguration.bHeatPumpSinkAir = true;
                                        }
                                    }
                                }
                            }
                        }
                        // RV heat pump temperatures always join the maxima, even when
                        // lConf.bHeatPump limits the first test in this loop to regular heat
                        // pumps.
                        lConf.ftheta_VA = System.Math.Max(lConf.ftheta_VA, lGen.ftheta_VA);
                        lConf.ftheta_RA = System.Math.Max(lConf.ftheta_RA, lGen.ftheta_RA);
                    }
                }
            }
            // #505
            if (nrOfGen > 1)
            {
                // Set only when more than one boiler was counted; otherwise the flag keeps the
                // value the new configuration started with.
                lConf.bMultiGeneratorPlant = true;
            }

            return lConf;
        }
        #endregion
    }
}
