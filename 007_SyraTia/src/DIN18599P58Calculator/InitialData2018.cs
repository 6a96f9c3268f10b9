/*
 * Two calculators fill in heating and hot-water data for the monthly energy balance under DIN V
 * 18599-5:2018-09. HeatingOperatingCalculator works out an operating configuration from a unit's
 * generator list, then the monthly supply, return and mean circuit temperatures from the part-load
 * ratio. StorageEnergyCalculator sizes heating buffer and hot-water storages, splits them into
 * units of at most fV_s_max, and sums monthly standby losses and pump energy. All results go into
 * the passed-in objects, and some flags go into linked DHW and RV units of the building. The
 * heating storage path reads Monthly[j].ftheta_HK, so CalcMediumTemperature must have run on that
 * operating data first.
 */
using System;
using DIN18599DataModel;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P58HeatingDHWSystems;
using BeldeRen;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.DIN18599Utilities;
using static DIN18599DataModel.DIN18599Enumerations.P58Enums;


namespace DIN18599P58Calculator
{
    #region Operating Data

    /// <summary>
    /// Class to hold and calculate the operating/control-related data of the heat generation and distribution system, such as
    /// supply/return temperature, pump performance, etc (heating mode) - according to DIN V 18599-5:2018-09, chapter 8.5.1
    /// </summary>
    internal class HeatingOperatingCalculator : P58CalculatorOperatingData
    {

        #region Construction Functions
        /// <summary>
        /// Only hands the shared AdditionalInterfaces to the base class, which exposes it as
        /// theAdditionalInterfaces and through it the method parameter tables.
        /// </summary>
        protected internal HeatingOperatingCalculator(AdditionalInterfaces et) : base(et) { }
        #endregion

        #region Public Functions
        //DIN V 18599-5:2018-09, chapter 8.5.1.5
        protected internal override void CalcMediumTemperature(P5OperatingData op, P58HeatGeneratorComponent pGen=null)
        {
            
            //RVConfiguration
            if (op.RVConfiguration.bRVUnitSupply || op.Configuration.bACUnitSupply)
            {
                // The exponent fn flattens the heating curve. It is forced to 1.3 when an RV or AC
                // unit is supplied. Otherwise it keeps whatever value op already holds, and the
                // curve below runs only if that value is positive.
                op.fn = 1.3f;
            }
            //Config
            if(op.Configuration.bConstantTemperatureBoiler)
            {
                // A constant-temperature boiler runs at a fixed 70 °C mean all year. The 70/55
                // defaults below are not applied here, so the spread comes straight from the
                // configured design supply and return temperatures, and monthly
                // ftheta_VL/ftheta_RL are not written.
                op.ftheta_HK_A = 70;
                op.fdeltatheta_HK = op.Configuration.ftheta_VA - op.Configuration.ftheta_RA;
                // fdeltatheta_A is the design mean circuit temperature minus the heating
                // set-point. The same formula is used in both branches.
                op.fdeltatheta_A = (op.Configuration.ftheta_VA + op.Configuration.ftheta_RA) / 2 - op.ftheta_i_h_soll;
                for (short m = 0; m < 12; m++)
                {
                    // All twelve months share the design values, because a constant-temperature
                    // boiler does not follow the load.
                    op.Monthly[m].ftheta_HK_h = 70;
                    op.Monthly[m].fdeltatheta_HK = op.Configuration.ftheta_VA - op.Configuration.ftheta_RA;
                }
            }
            else
            {
                if (op.fn > 0)
                {
                    // A generator flagged for a lower temperature level replaces the configured
                    // design temperatures before the defaults are checked. It therefore wins even
                    // over a configuration that was left empty.
                    if((pGen != null) && pGen.bLowerTemperatureLevel)
                    {
                        op.Configuration.ftheta_VA = pGen.ftheta_VA;
                        op.Configuration.ftheta_RA = pGen.ftheta_RA;
                    }
                    // Design temperatures at or below 0.001 count as not set and fall back to 70
                    // °C supply and 55 °C return.
                    if (op.Configuration.ftheta_VA <= 0.001)
                    {
                        op.Configuration.ftheta_VA = 70;
                    }
                    if (op.Configuration.ftheta_RA <= 0.001)
                    {
                        op.Configuration.ftheta_RA = 55;
                    }
                    // With the 70/55 defaults this gives a 62.5 °C mean and a 15 K spread.
                    op.ftheta_HK_A = (float)(op.Configuration.ftheta_VA + op.Configuration.ftheta_RA) / 2;
                    op.fdeltatheta_HK = op.Configuration.ftheta_VA - op.Configuration.ftheta_RA;
                    op.fdeltatheta_A = (op.Configuration.ftheta_VA + op.Configuration.ftheta_RA) / 2 - op.ftheta_i_h_soll;

                    for (short m = 0; m < 12; m++)
                    {
                        // fbeta_h is the month's heating part-load ratio. Months with no load skip
                        // the curve, so Math.Pow is never called with a zero or negative base.
                        if (op.Monthly[m].fbeta_h > 0)
                        {
                            // Each design temperature's excess over the set-point is scaled by
                            // beta^(1/fn). For example, with 70 °C supply, 20 °C set-point, beta
                            // 0.5 and fn 1.3: 50 × 0.5^0.769 ≈ 29.3, giving ftheta_VL ≈ 49.3 °C.
                            // The same scaling gives ftheta_RL ≈ 40.5 °C from a 55 °C return.
                            op.Monthly[m].ftheta_VL = (float)(op.Configuration.ftheta_VA - op.ftheta_i_h_soll) * (float)Math.Pow((float)op.Monthly[m].fbeta_h, ((float)1 / op.fn)) + op.ftheta_i_h_soll;
                            op.Monthly[m].ftheta_RL = (float)(op.Configuration.ftheta_RA - op.ftheta_i_h_soll) * (float)Math.Pow((float)op.Monthly[m].fbeta_h, ((float)1 / op.fn)) + op.ftheta_i_h_soll;
                            op.Monthly[m].fdeltatheta_HK = op.Monthly[m].ftheta_VL - op.Monthly[m].ftheta_RL;
                            op.Monthly[m].ftheta_HK_h = (float)0.5 * (op.Monthly[m].ftheta_VL + op.Monthly[m].ftheta_RL);

                            // An overflow valve mixes supply water into the return, which lifts
                            // the effective return halfway towards supply. In the example above
                            // this gives 49.3 and 40.5 → 44.9 °C, and a UESV mean of about 47.1
                            // °C.
                            if (op.bHasOverflowValveOrEqual)
                            {
                                op.Monthly[m].ftheta_RL_UESV = op.Monthly[m].ftheta_RL + (float)0.5 * (op.Monthly[m].ftheta_VL - op.Monthly[m].ftheta_RL);
                            }
                            else
                            {
                                op.Monthly[m].ftheta_RL_UESV = op.Monthly[m].ftheta_RL;
                            }
                            op.Monthly[m].ftheta_HK_UESV = (float)0.5 * (op.Monthly[m].ftheta_VL + op.Monthly[m].ftheta_RL_UESV);

                        }
                        else
                        {
                            // With no heating load, supply and return drop to the set-point, so
                            // the spread is 0. The ftheta_RL_UESV and ftheta_HK_UESV fields are
                            // left as they were.
                            op.Monthly[m].ftheta_VL = op.ftheta_i_h_soll;
                            op.Monthly[m].ftheta_RL = op.ftheta_i_h_soll;
                            op.Monthly[m].fdeltatheta_HK = op.Monthly[m].ftheta_VL - op.Monthly[m].ftheta_RL;
                            op.Monthly[m].ftheta_HK_h = (float)0.5 * (op.Monthly[m].ftheta_VL + op.Monthly[m].ftheta_RL);
                        }
                    }                    
                }
            }

            // This loop runs for every boiler type, including the constant-temperature case. It
            // starts each month's ftheta_HK from the heating-only value and then lets extra
            // consumers on the same circuit raise it.
            for (short m = 0; m < 12; m++)
            {
                op.Monthly[m].ftheta_HK = op.Monthly[m].ftheta_HK_h;

                // Only months in which the AC supply actually runs (ft_x_ACUnitSupply > 0) are
                // considered. The plant-wide fdeltatheta_HK keeps the largest spread seen over all
                // such months, and the month's mean becomes the larger of the AC mean and the
                // heating mean.
                if (op.Configuration.bACUnitSupply && op.Monthly[m].ft_x_ACUnitSupply > 0)
                {
                    float fthetaHKMean = (op.Configuration.ftheta_h_ac_VL[m] + op.Configuration.ftheta_h_ac_RL[m]) / 2;
                    op.fdeltatheta_HK = (float)Math.Max(op.fdeltatheta_HK, op.Configuration.ftheta_h_ac_VL[m] - op.Configuration.ftheta_h_ac_RL[m]);
                    op.Monthly[m].ftheta_HK = (float)Math.Max(fthetaHKMean, op.Monthly[m].ftheta_HK_h);
                }

                // Chiller supply is treated the same way, using the fixed ftheta_r_Nutz /
                // ftheta_r_Nutz_RL pair instead of monthly arrays.
                if (op.Configuration.bChillerUnitSupply && op.Monthly[m].ft_x_ColdUnitSupply > 0)
                {
                    float fthetaHKMean = (op.Configuration.ftheta_r_Nutz + op.Configuration.ftheta_r_Nutz_RL) / 2;
                    op.fdeltatheta_HK = (float)Math.Max(op.fdeltatheta_HK, op.Configuration.ftheta_r_Nutz - op.Configuration.ftheta_r_Nutz_RL);
                    op.Monthly[m].ftheta_HK = (float)Math.Max(fthetaHKMean, op.Monthly[m].ftheta_HK_h);
                }

                // For a circuit feeding a DHW station, the month's return comes from
                // CalcDeltaThetaRL, and the mean is rebuilt from the supply and that return. This
                // replaces any AC or chiller adjustment made just above for that month.
                if (op.Configuration.bConnectedToDHWStation)
                {
                    op.Monthly[m].ftheta_RL = this.CalcDeltaThetaRL(op, m);
                    op.Configuration.ftheta_RA = this.CalcDeltaThetaRL(op, m);
                    op.Monthly[m].ftheta_HK = (op.Monthly[m].ftheta_VL + op.Monthly[m].ftheta_RL) / 2;
                }
            }
            // Called once, after all twelve months are final, so the summing sees the finished
            // monthly values.
            op.AddUpMonth();
        }

       /// <summary>
       /// Builds a fresh configuration from the generator list. It also writes flags into
       /// pUnit.OperatingData.RVConfiguration, into linked DHW units, into RV units of the building
       /// and into boiler components, so calling it has side effects beyond the return value.
       /// </summary>
       protected internal override P5OperatingConfiguration GetConfigurationUnit(P5HeatGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            P5OperatingConfiguration OpConfig = new P5OperatingConfiguration();
            // Counts only Boiler and DetailledBoiler generators. A count above 1 marks a
            // multi-generator plant, and while it is 0 any other generator type resets ff_d_PM to
            // 1.
            int nGenCounterForBoilerAndSolar = 0;
            #region Calc generation unit configuration
            foreach (P58HeatGeneratorComponent gen in pUnit.Generators)
            {
                switch (gen.enumGenerationType)
                {
                    case (short)HdGenerationType.Boiler:
                    case (short)HdGenerationType.DetailledBoiler:
                        
                        {
                            //f_d_PM
                            OpConfig.ff_d_PM = this.theAdditionalInterfaces.theP58MethodParameters.Get_f_d_PM(((P58HeatGeneratorBoilerComponent)gen).enumPumpmanagement);

                            nGenCounterForBoilerAndSolar += 1;
                            // The boiler subtype comes from the underlying generator model, while
                            // the blender flag comes from the component. Both casts assume a
                            // boiler generation type always carries these classes.
                            switch (((P58HeatGeneratorBoiler)gen.Generator).enumBoilerType)
                            {
                                case (short)HdBoilerType.ConventionalGasBoiler:
                                case (short)HdBoilerType.ConventionalOilBoiler:
                                case (short)HdBoilerType.SteelCastIron:
                                    if (((P58HeatGeneratorBoilerComponent)gen).bConstantTemperatureBoilerWithBlender)
                                        OpConfig.bConstantTemperatureBoilerBlender = true;
                                    else
                                        OpConfig.bConstantTemperatureBoiler = true;
                                    break;

                                case (short)HdBoilerType.CondensingBoiler:
                                    OpConfig.bCondensingBoiler = true;
                                    break;

                                case (short)HdBoilerType.BiomassBoiler:
                                    P58HeatGeneratorBoilerComponent gen_boiler = (P58HeatGeneratorBoilerComponent)gen;
                                    // A biomass boiler clears a constant-temperature flag set by
                                    // an earlier boiler in the list, but a conventional boiler
                                    // later in the list can set it again.
                                    OpConfig.bConstantTemperatureBoiler = false;
                                    if (gen_boiler.bConstantTemperatureBoilerWithBlender) OpConfig.bConstantTemperatureBoilerBlender= true;
                                    OpConfig.bBiomassBoiler = true;
                                    // An automatic biomass boiler counts as having no buffer only
                                    // when the unit holds no storage at all. The flag is written
                                    // onto the component itself.
                                    if (pUnit.Storage.Count > 0)
                                    {
                                        gen_boiler.bBiomassBoilerAutomaticNoBufferStorage = false;
                                    }
                                    else
                                    {
                                        gen_boiler.bBiomassBoilerAutomaticNoBufferStorage = true;
                                    }

                                    break;
                                case (short)HdBoilerType.CombinationBoiler:
                                    OpConfig.bCombinationBoiler = true;
                                    break;
                                // A two-stage combination boiler sets both the combination and the
                                // condensing flag.
                                case (short)HdBoilerType.TwoStageCombinationBoiler:
                                    OpConfig.bCombinationBoiler = true;
                                    OpConfig.bCondensingBoiler = true;
                                    break;
                            }
                        }
                        break;
                    case (short)HdGenerationType.Solar:
                        OpConfig.bSolarGeneration = true;
                        break;
                    case (short)HdGenerationType.HeatPump:
                        OpConfig.bHeatPump = true;
                        break;
                    case (short)HdGenerationType.HeatPumpRV:
                        // An RV heat pump is recorded on the unit's RV configuration rather than
                        // on OpConfig, so OpConfig.bHeatPump stays false for it.
                        pUnit.OperatingData.RVConfiguration.bHeatPump = true;
                        break;
                    case (short)HdGenerationType.ChpUnit:
                        OpConfig.bCHP = true;
                        break;
                }
                // if generator not boiler and no boiler seen so far then f_d_PM = 1 
                if (nGenCounterForBoilerAndSolar == 0 &&
                    gen.enumGenerationType != (short)HdGenerationType.Boiler &&
                    gen.enumGenerationType != (short)HdGenerationType.DetailledBoiler)
                    OpConfig.ff_d_PM = 1.0f;

            }
            // Heat pumps that serve a linked DHW unit pass the heat-pump flag to that unit's
            // operating data, but only if that unit contains a DHW heat pump generator.
            if ((OpConfig.bHeatPump)||(pUnit.OperatingData.RVConfiguration.bHeatPump))
            {
                foreach (P58HeatGeneratorComponent gen in pUnit.Generators)
                {
                    if (gen.enumGenerationType == (short)HdGenerationType.HeatPump)
                    {
                        P58HeatGeneratorHeatPumpComponent gen_HP = (P58HeatGeneratorHeatPumpComponent)gen;
                        // A null or empty link ID means no linked DHW unit, and the lookup is
                        // skipped.
                        if ((gen_HP.strLinkedDHWUnitID != null) && (gen_HP.strLinkedDHWUnitID != ""))
                        {
                            P8DHWGenerationUnit theDHWUnit = pBuilding.GetUnitDHW(gen_HP.strLinkedDHWUnitID);
                            foreach (P58HeatGeneratorComponent gen_DHW in theDHWUnit.Generators)
                            {
                                if (gen_DHW.enumGenerationType == (short)HdGenerationType.DHWHeatPump)
                                {
                                    theDHWUnit.OperatingData.bHeatPump = true;
                                }
                            }

                        }

                    }
                    if (gen.enumGenerationType == (short)HdGenerationType.HeatPumpRV)
                    {
                        // RV heat pumps are a different component class (P6), so they get their
                        // own cast and set bHeatPumpRV instead of bHeatPump on the linked DHW
                        // unit.
                        P6HeatGeneratorHeatPumpComponent gen_HP_RV = (P6HeatGeneratorHeatPumpComponent)gen;
                        if ((gen_HP_RV.strLinkedDHWUnitID != null) && (gen_HP_RV.strLinkedDHWUnitID != ""))
                        {
                            P8DHWGenerationUnit theDHWUnit = pBuilding.GetUnitDHW(gen_HP_RV.strLinkedDHWUnitID);
                            foreach (P58HeatGeneratorComponent gen_DHW in theDHWUnit.Generators)
                            {
                                if (gen_DHW.enumGenerationType == (short)HdGenerationType.DHWHeatPump)
                                {
                                    theDHWUnit.OperatingData.bHeatPumpRV = true;
                                }
                            }

                        }
                    }
                }
            }

            // Solar generators take the design supply and return of the last non-solar generator
            // in the list, or 0 if there is none. The overwrite happens before the maximum below,
            // so solar cannot raise the unit's design temperatures above that generator's.
            if (OpConfig.bSolarGeneration)
            {
                float ftemp_VA = 0;
                float ftemp_RA = 0;
                foreach (P58HeatGeneratorComponent gen in pUnit.Generators)
                {
                    if (gen.enumGenerationType != (short)HdGenerationType.Solar)
                    {
                        ftemp_VA = gen.ftheta_VA;
                        ftemp_RA = gen.ftheta_RA;
                    }
                }
                foreach (P58HeatGeneratorComponent gen in pUnit.Generators)
                {
                    if (gen.enumGenerationType == (short)HdGenerationType.Solar)
                    {
                        gen.ftheta_VA = ftemp_VA;
                        gen.ftheta_RA = ftemp_RA;
                    }
                }
            }
            // The unit's design temperatures are the maximum over the contributing generators.
            // With a heat pump present only HeatPump generators contribute, otherwise every
            // generator does. Because of the Math.Max, a generator without values cannot lower the
            // result.
            foreach (P58HeatGeneratorComponent gen in pUnit.Generators)
            {
                if (((OpConfig.bHeatPump) && (gen.enumGenerationType == (short)HdGenerationType.HeatPump)) ||
                    (!OpConfig.bHeatPump))
                {
                    OpConfig.ftheta_VA = (float)Math.Max(OpConfig.ftheta_VA, gen.ftheta_VA);
                    OpConfig.ftheta_RA = (float)Math.Max(OpConfig.ftheta_RA, gen.ftheta_RA);
                }
                if (gen.enumGenerationType == (short)HdGenerationType.HeatPumpRV)
                {
                    // The cast is checked for null only, so an RV heat pump component without a
                    // generator model is skipped entirely, including its temperatures.
                    if ((P6HeatGeneratorHeatPump)gen.Generator != null)
                    {
                        pUnit.OperatingData.RVConfiguration.enumHeatPumpRV = ((P6HeatGeneratorHeatPump)gen.Generator).enumHeatPumpRV;
                        // Air-sink heat pumps (exhaust or outdoor air) mark this unit. The mark is
                        // then passed to every RV unit reached through the unit's
                        // heat-water-for-RV circuits, via each emission's strIDLink. Circuits or
                        // RV units that cannot be found are skipped.
                        if ((pUnit.OperatingData.RVConfiguration.enumHeatPumpRV == (short)P6General.HeatPumpRV.ExhaustAir) || (pUnit.OperatingData.RVConfiguration.enumHeatPumpRV == (short)P6General.HeatPumpRV.OutdoorAir))
                        {
                            pUnit.OperatingData.RVConfiguration.bHeatPumpSinkAir = true;                            
                            foreach(P0CircuitRelation relationCircuit in  pUnit.OperatingData.CircuitRelationHeatWaterForRV)
                            {
                                P5HeatWaterForRVCircuit circuit = pBuilding.GetCircuitHeatWaterForRV(relationCircuit.strCircuitID);
                                if(circuit!=null)
                                {
                                    foreach(P58EmissionComponent emission in circuit.Emissions)
                                    {
                                        P6RVSystemUnit RVUnit = pBuilding.GetUnitRV(emission.strIDLink);
                                        if(RVUnit!=null)
                                        {
                                            RVUnit.OperatingData.RVConfiguration.bHeatPumpSinkAir = true;
                                        }
                                    }
                                }
                            }
                            
                        }
                        // RV heat pumps always feed the maximum, even when the bHeatPump filter
                        // above excluded them.
                        OpConfig.ftheta_VA = (float)Math.Max(OpConfig.ftheta_VA, gen.ftheta_VA);
                        OpConfig.ftheta_RA = (float)Math.Max(OpConfig.ftheta_RA, gen.ftheta_RA);
                    }
                }
            }
            if (nGenCounterForBoilerAndSolar > 1)
                OpConfig.bMultiGeneratorPlant = true;
            #endregion
            return OpConfig;
        }

        #endregion
    }



    #endregion

    #region Storage

    /// <summary>
    /// Computes storage volume, unit count, standby loss and monthly heat loss and pump energy for
    /// one storage component, using the heating or DHW operating data chosen by HeatingDHW.
    /// </summary>
    internal class StorageEnergyCalculator : P58CalculatorStorage
    {
        #region Construction Functions

        public StorageEnergyCalculator(AdditionalInterfaces et) : base(et)
        {

        }
        #endregion
        #region Public Functions

        /// <summary>
        /// Overwrites the component's results: fQ_x, fQ_I_x and fQ_x_aux for all twelve months, and
        /// the summed fq_B_s and fUA_sb_s. This makes repeated calls on the same storage start from
        /// zero.
        /// </summary>
        protected internal override void CalculateStorage(P58StorageComponent pStorage, P58OperatingData pOperatingData, HeatingDHW pType)
        {
            if (pStorage.bStorageGeneratorSameRoom)
            {
                // A storage placed in the same room as the generator carries a 1.2 loss factor for
                // connection pipes, otherwise 1.0. The factor multiplies every monthly loss.
                pStorage.ff_Verbindung = 1.2f;
            }
            else
            {
                pStorage.ff_Verbindung = 1.0f;
            }

            switch (pType)
            {

                case HeatingDHW.Heating:
                    {
                        P5OperatingData theOP = (P5OperatingData)pOperatingData;
                        float[] theDayPerMonth = new float[12];
                        //Note floats that also must be updated
                        float fVsTemp = 0;
                        float fqBSTemp = 0;
                        float fUASBSTemp = 0;

                        //DIN V 18599-5:2018-09, 8.6.1.2

                        //Calculate the volume (Eq. 102)
                        pStorage.fV_s = Standard_V_s(pStorage.bV_s_Standard, pStorage.Storage.fV_s, theOP.fQdot_N, theOP.Configuration);
                        pStorage.fV_s_max = 1500.0f;
                        // A heating buffer is split into units of at most 1500 L. For example,
                        // 3200 L gives 3 units of 1500, 1500 and 200 L. A volume of 0 gives 0
                        // units, so the loop is skipped and the losses stay 0.
                        pStorage.sn_s = (short)Math.Ceiling(pStorage.fV_s / pStorage.fV_s_max);
                        pStorage.fq_B_s = 0.0f;
                        pStorage.fUA_sb_s = 0.0f;


                        //Initialise return
                        pStorage.ResultsEnergy.fQ_x.SetConstantValues(0);

                        for (Int16 i = 1; i <= pStorage.sn_s; i++)
                        {
                            if (i == pStorage.sn_s)
                            {
                                // The last unit takes only the remainder, so the unit volumes add
                                // up exactly to fV_s.
                                fVsTemp = (pStorage.fV_s - (i - 1) * pStorage.fV_s_max);
                            }
                            else
                            {
                                fVsTemp = (pStorage.fV_s_max);
                            }

                            //Formula 103
                            fqBSTemp = Standard_q_B_s(pStorage.bq_B_s_Standard, pStorage.Storage.fq_B_s, fVsTemp, pStorage.sn_s);
                            pStorage.fq_B_s += fqBSTemp;
                            // Turns the daily standby loss into a loss coefficient (×1000/1080)
                            // and sums it over the units. The same conversion is undone by the
                            // ×1080/1000 in the non-standard StorageChargeSolar branch of
                            // Standard_q_B_s_DHW.
                            fUASBSTemp = fqBSTemp * 1000 / 1080;
                            pStorage.fUA_sb_s += fUASBSTemp;

                            //calculate values for each month

                            for (Int16 j = 0; j < 12; j++)
                            {
                                if (theOP.Configuration.bBiomassBoiler)
                                {       //operating data biomass pellet 85 °C
                                    // Biomass boilers are assumed to keep the buffer at 85 °C.
                                    // Otherwise the month's circuit mean temperature from
                                    // CalcMediumTemperature is used.
                                    pStorage.ftheta_h_s[j] = 85;
                                }
                                else
                                {
                                    pStorage.ftheta_h_s[j] = theOP.Monthly[j].ftheta_HK;
                                }

                                // The day counts are filled only inside the unit loop. With zero
                                // units they stay 0, and the pump running time below is 0 as well.
                                theDayPerMonth[j] = Utilities.GetDaysPerMonth()[j];
                                // Losses count only in months whose heat demand fQ_x_b exceeds 1.
                                // Each unit adds factor × (storage − ambient)/45 × days × its own
                                // daily loss. For example, 1.0 × (50 − 20)/45 × 31 × 2 ≈ 41.3 for
                                // one unit.
                                if (theOP.Monthly[j].fQ_x_b > 1)
                                {
                                    //Formula 100
                                    pStorage.ResultsEnergy.fQ_x[j] += (float)((pStorage.ff_Verbindung) * (pStorage.ftheta_h_s[j] - pStorage.AmbientTemperature.ftheta_i[j]) / 45
                                                                          * theDayPerMonth[j] * fqBSTemp);


                                }
                                // Negative losses, which occur when the ambient is warmer than the
                                // storage, are clipped to 0. fQ_I_x mirrors fQ_x as the running
                                // unit sum.
                                if (pStorage.ResultsEnergy.fQ_x[j] < 0)
                                {
                                    pStorage.ResultsEnergy.fQ_x[j] = 0;
                                }
                                pStorage.ResultsEnergy.fQ_I_x[j] = pStorage.ResultsEnergy.fQ_x[j];
                            }

                        }

                        // The pump power is standard or entered. For heating, the net floor area
                        // fA_NGF is passed, so 1000 m² gives 40 + 30 = 70 W.
                        pStorage.fP_Pumpe = CalcPumpPower(pStorage.bP_Pumpe_Standard, pStorage.Storage.fP_Pumpe, theOP.fA_NGF);

                        for (Int16 j = 0; j < 12; j++)
                        {
                            if (pStorage.Storage.bCirculationPump)
                            {
                                // The pump runs for the month's part-load share of all hours: beta
                                // 0.5 in a 31-day month gives 372 h. Its energy is W/1000 × h, in
                                // kWh.
                                pStorage.ft_P[j] = theOP.Monthly[j].fbeta_h * 24 * (theDayPerMonth[j]);

                                pStorage.ResultsEnergy.fQ_x_aux[j] = (pStorage.fP_Pumpe * 1.0f) / 1000 * pStorage.ft_P[j];
                            }
                            else
                            {
                                pStorage.ResultsEnergy.fQ_x_aux[j] = 0;
                            }
                        }

                        // A solar charge storage used only for solar adds no losses or pump energy
                        // to the heating path, so all three result arrays are zeroed after being
                        // computed.
                        if (pStorage.Storage.enumDHWStorageType == (short)HdDHWStorageType.StorageChargeSolar && pStorage.bCombinedStorageUsedForSolarOnly)
                        {
                            pStorage.ResultsEnergy.fQ_I_x.SetConstantValues(0);
                            pStorage.ResultsEnergy.fQ_x.SetConstantValues(0);
                            pStorage.ResultsEnergy.fQ_x_aux.SetConstantValues(0);
                        }

                        break;
                    }
                case HeatingDHW.DHW:
                    {
                        P8OperatingData theOP = (P8OperatingData)pOperatingData;

                        #region 1. DHW Storage

                        //Note floats that also must be updated
                        float fVsTemp = 0;
                        float fVsAuxTemp = 0;
                        float fVsSolTemp = 0;
                        float fqBSTemp = 0;
                        float fUASBSTemp = 0;
                        //DIN V 18599-5:2018-09, 8.6.2.2
                        //Standard from DIN V 18599-8:2018-09
                        pStorage.ftheta_w_m = theAdditionalInterfaces.theP58MethodParameters.Get_theta_w_m_storage_2018(theOP.enCirculation == HdCirculationType.Short);
                        theOP.ftheta_w_m = pStorage.ftheta_w_m;
                        pStorage.ftheta_k = theAdditionalInterfaces.theP58MethodParameters.Get_theta_k();

                        //ff_N
                        //non-residential building
                        if (theOP.bIsNonResidential)
                        {
                            // For non-residential use, ff_N is 1 divided by daily usage hours ×
                            // number of draw-off points. It is 0 when that product is not
                            // positive.
                            if (theOP.ft_nutz_d * theOP.fn_Sp > 0)
                                pStorage.ff_N = 1f / (theOP.ft_nutz_d * theOP.fn_Sp);
                            else pStorage.ff_N = 0;
                        }
                        else
                        {
                            // For residential use, the floor area per 80 m² is floored at 1 so
                            // that ff_N never exceeds 1.85. For example, 160 m² gives 1.85 ×
                            // 2^−0.42 ≈ 1.38.
                            float fTemp = pStorage.Geometry.fA_NGF / 80f;
                            if (fTemp < 1) fTemp = 1;
                            pStorage.ff_N = 1.85f * (float)Math.Pow(fTemp, -0.42);
                        }

                        //feta_S
                        switch (pStorage.enumPositioningType)
                        {
                            // Only these two positions set feta_s. For any other position the
                            // component keeps its previous value.
                            case (short)HdDHWStoragePositioningType.InstalledHeatedSpace:
                                pStorage.feta_s = 0.95f;
                                break;
                            case (short)HdDHWStoragePositioningType.InstalledUnheatedSpace:
                                pStorage.feta_s = 0.90f;
                                break;
                        }

                        // The daily hot-water output is the annual value raised by 10 % and spread
                        // over 365 days.
                        theOP.Q_w_outg_d = theOP.fQ_w_outg * 1.1f / 365;

                        if (pStorage.Storage.enumDHWStorageType == (short)HdDHWStorageType.StorageChargeSolar)
                        {
                            // For solar charge storage, the monthly data are summed first. Then
                            // the solar and auxiliary parts are sized separately, and fV_s holds
                            // only the auxiliary part.
                            theOP.AddUpMonth();
                            pStorage.fV_s_sol = CalcSolarStorageVolume(pStorage.bV_s_sol_Standard, pStorage.Storage.fV_s_sol, theOP.Q_w_outg_d, theOP.Q_h_outg_d);
                            pStorage.fV_s_aux = Standard_V_s_DHW2021Aux(pStorage.bV_s_aux_Standard, pStorage.Storage.fV_s_aux, theOP.Q_w_outg_d, theOP.Q_h_outg_d, pStorage.ff_N);
                            pStorage.fV_s = pStorage.fV_s_aux;

                        }
                        else
                        {
                            pStorage.fV_s = Standard_V_s_DHW(pStorage.bV_s_Standard, pStorage.Storage.fV_s, pStorage.Storage.enumDHWStorageType, pStorage.Storage.enumDHWElectricStorageType, theOP.fQ_w_b_d, pStorage.ff_N, pStorage.ftheta_w_m, pStorage.ftheta_k, pStorage.feta_s);
                            pStorage.fV_s_aux = pStorage.fV_s;
                        }

                        pStorage.fV_s_max = Standard_V_s_max(pStorage.Storage.enumDHWStorageType);
                        // An electric storage always counts as one unit, whatever its volume. A
                        // solar charge storage is split by its combined solar and auxiliary
                        // volume.
                        if (pStorage.Storage.enumDHWStorageType == (short)HdDHWStorageType.Electric)
                            pStorage.sn_s = 1;
                        else if (pStorage.Storage.enumDHWStorageType == (short)HdDHWStorageType.StorageChargeSolar)
                            pStorage.sn_s = (short)Math.Ceiling((pStorage.fV_s_aux + pStorage.fV_s_sol) / pStorage.fV_s_max);
                        else pStorage.sn_s = (short)Math.Ceiling(pStorage.fV_s / pStorage.fV_s_max);

                        // Both sums restart at 0. In the non-solar branch below, fUA_sb_s is not
                        // accumulated and stays 0.
                        pStorage.fq_B_s = 0.0f;
                        pStorage.fUA_sb_s = 0.0f;

                        //calculate losses for each month

                        for (Int16 j = 0; j < 12; j++)
                        {
                            pStorage.ResultsEnergy.fQ_x[j] = 0;
                        }

                        for (Int16 i = 1; i <= pStorage.sn_s; i++)
                        {
                            if (pStorage.Storage.enumDHWStorageType == (short)HdDHWStorageType.StorageChargeSolar)
                            {
                                if (i == pStorage.sn_s)
                                {
                                    // Every unit receives fV_s_max split by the aux/solar volume
                                    // shares, and the last unit gets what is left. For example,
                                    // with max 500, aux 300 and solar 500 (2 units), unit 1 holds
                                    // 187.5 aux and 312.5 solar, and unit 2 holds 112.5 aux and
                                    // 187.5 solar.
                                    fVsAuxTemp = pStorage.fV_s_aux - (i - 1) * pStorage.fV_s_max * pStorage.fV_s_aux / (pStorage.fV_s_aux + pStorage.fV_s_sol);
                                    fVsSolTemp = pStorage.fV_s_sol - (i - 1) * pStorage.fV_s_max * pStorage.fV_s_sol / (pStorage.fV_s_aux + pStorage.fV_s_sol);
                                }
                                else
                                {
                                    fVsAuxTemp = (pStorage.fV_s_max * pStorage.fV_s_aux) / (pStorage.fV_s_aux + pStorage.fV_s_sol);
                                    fVsSolTemp = (pStorage.fV_s_max * pStorage.fV_s_sol) / (pStorage.fV_s_aux + pStorage.fV_s_sol);
                                }
                                // Above 1000 in total, the loss is computed from the auxiliary
                                // part only, and is passed in the pV slot with a type of 0 (the
                                // indirectly heated store, HdDHWStorageType.Electric).
                                // Standard_q_B_s_DHW then returns that store's standard loss, or
                                // the accumulated fUA_sb_s otherwise.
                                if (pStorage.fV_s_aux + pStorage.fV_s_sol <= 1000)
                                {
                                    fqBSTemp = Standard_q_B_s_DHW(pStorage.bUA_sb_s_Standard, pStorage.Storage.fUA_sb_s, pStorage.Storage.enumDHWStorageType, 0, pStorage.Storage.sAgeStorage, fVsAuxTemp, fVsSolTemp);
                                }
                                else
                                {
                                    fqBSTemp = Standard_q_B_s_DHW(pStorage.bUA_sb_s_Standard, pStorage.fUA_sb_s, 0, fVsAuxTemp, pStorage.Storage.sAgeStorage, 0, 0);
                                }



                                pStorage.fq_B_s += fqBSTemp;

                                // Only the solar charge branch converts and sums the loss
                                // coefficient.
                                fUASBSTemp = fqBSTemp * 1000 / 1080;
                                pStorage.fUA_sb_s += fUASBSTemp;
                            }
                            else
                            {
                                if (i == pStorage.sn_s)
                                {
                                    // Same split as for heating buffers: full units of fV_s_max,
                                    // with the remainder in the last one.
                                    fVsTemp = (pStorage.fV_s - (i - 1) * pStorage.fV_s_max);
                                }
                                else
                                {
                                    fVsTemp = (pStorage.fV_s_max);
                                }

                                fqBSTemp = Standard_q_B_s_DHW(pStorage.bq_B_s_Standard, pStorage.Storage.fq_B_s, pStorage.Storage.enumDHWStorageType, fVsTemp, pStorage.Storage.sAgeStorage, 0f, 0f);
                                pStorage.fq_B_s += fqBSTemp;

                            }


                            //calculate values for each month
                            for (Int16 j = 0; j < 12; j++)
                            {
                                //Formula 134
                                switch (pStorage.Storage.enumDHWStorageType)
                                {
                                    case (short)HdDHWStorageType.Electric:
                                        pStorage.ResultsEnergy.fQ_x[j] += (float)((pStorage.ff_Verbindung) * (pStorage.ftheta_w_m - pStorage.AmbientTemperature.ftheta_i[j]) / 45
                                                                            * theOP.Monthly[j].fd_nutz * fqBSTemp);
                                        break;
                                    case (short)HdDHWStorageType.StorageChargeSolar:
                                        pStorage.ResultsEnergy.fQ_x[j] += (float)((pStorage.ff_Verbindung) * (pStorage.ftheta_w_m - pStorage.AmbientTemperature.ftheta_i[j]) / 45
                                                                            * theOP.Monthly[j].fd_nutz * fqBSTemp);
                                        break;
                                    case (short)HdDHWStorageType.StorageChargeHeatOnlyBoilerHeating:
                                        pStorage.ResultsEnergy.fQ_x[j] += (float)((55 - pStorage.AmbientTemperature.ftheta_i[j]) / 45
                                                                            * theOP.Monthly[j].fd_nutz * fqBSTemp);
                                        break;
                                    case (short)HdDHWStorageType.StorageChargeHeatOrBufferCombiStorage:
                                        pStorage.ResultsEnergy.fQ_x[j] += (float)((55 - pStorage.AmbientTemperature.ftheta_i[j]) / 50
                                             * theOP.Monthly[j].fd_nutz * fqBSTemp);
                                        break;

                                }

                                pStorage.ResultsEnergy.fQ_I_x[j] = pStorage.ResultsEnergy.fQ_x[j];

                            }
                        }


                        switch (pStorage.Storage.enumDHWStorageType)
                        {
                            case (short)HdDHWStorageType.Electric:
                            case (short)HdDHWStorageType.StorageChargeSolar:
                                {
                                    // Pump energy is computed only for electric and solar stores
                                    // that have a DHW circulation pump and a positive design
                                    // output. Otherwise fQ_x_aux is left untouched for these
                                    // types.
                                    if (pStorage.Storage.bCirculationPumpDHW)
                                    {
                                        if (theOP.fQdot_N > 0)
                                        {
                                            switch (pStorage.Storage.enumDHWStorageType)
                                            {
                                                case (short)HdDHWStorageType.Electric:
                                                    // Electric stores size the pump on the whole volume,
                                                    // solar stores on the auxiliary part only.
                                                    pStorage.fP_Pumpe = Standard_P_Pump_DHW(pStorage.bP_Pumpe_Standard, pStorage.Storage.fP_Pumpe, pStorage.fV_s);
                                                    break;
                                                case (short)HdDHWStorageType.StorageChargeSolar:
                                                    pStorage.fP_Pumpe = Standard_P_Pump_DHW(pStorage.bP_Pumpe_Standard, pStorage.Storage.fP_Pumpe, pStorage.fV_s_aux);
                                                    break;
                                            }

                                            for (Int16 j = 0; j < 12; j++)
                                            {
                                                // The running time is the month's hot-water output
                                                // plus storage loss, raised by 10 % and divided by
                                                // the design output fQdot_N. Formula 150 then turns
                                                // W × h into kWh with the 0.001 factor.
                                                float fQww14Jan = theOP.Monthly[j].fQ_w_outg + pStorage.ResultsEnergy.fQ_x[j];

                                                pStorage.ft_P[j] = fQww14Jan
                                                                   * 1.1f / theOP.fQdot_N;

                                                //Formula 150
                                                pStorage.ResultsEnergy.fQ_x_aux[j] = 0.001f * pStorage.fP_Pumpe * pStorage.ft_P[j];

                                            }

                                        }
                                    }
                                    break;
                                }
                            case (short)HdDHWStorageType.StorageChargeHeatOnlyBoilerHeating:
                            case (short)HdDHWStorageType.StorageChargeHeatOrBufferCombiStorage:
                                {
                                    for (Int16 j = 0; j < 12; j++)
                                    {
                                        // Stores charged from a boiler carry no storage pump
                                        // energy of their own.
                                        pStorage.ResultsEnergy.fQ_x_aux[j] = 0;
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                        // Summing runs once, after all monthly arrays are final.
                        pStorage.ResultsEnergy.AddUp();
                        #endregion
                        break;
                    }
            }
        }
        /// <summary>
        /// With pStandard the power is 40 W plus 0.03 × pQ_tw_V. Otherwise the entered value is
        /// returned unchanged.
        /// </summary>
        protected internal float CalcPumpPower(bool pStandard, float pVal, float pQ_tw_V)
        {
            if (pStandard)
            {
                return (float)(40 + 0.03 * pQ_tw_V);
            }
            else
            {
                return pVal;
            }
        }
        /// <summary>
        /// Returns the daily standby loss for one storage unit. With pStandard it uses a volume
        /// formula chosen by type and by pAge, compared as a year. Otherwise it returns the entered
        /// value, converted only for solar charge storage. Unknown types give 0.
        /// </summary>
        protected internal override float Standard_q_B_s_DHW(bool pStandard, float pq_B_s, short pType, float pV,  short pAge, float pV_s_aux, float pV_s_sol)
        {

            if (pStandard)
            {
                switch (pType)
                {
                    case ((short)HdDHWStorageType.Electric):
                        // Electric stores from after 1994 switch formula at 1000 L. For example,
                        // 300 L gives 0.8 + 0.02 × 300^0.77 ≈ 2.42.
                        if (pAge > 1994 && pV <= 1000)
                        {
                            return (float)(0.8 + 0.02 * Math.Pow(pV, 0.77));
                        }
                        else if (pAge > 1994 && pV > 1000)
                        {
                            return (float)(0.5 + 0.39 * Math.Pow(pV, 0.35));
                        }
                        else if (pAge <= 1994 && pAge > 1986)
                        {
                            return (float)(0.4 + 0.1 * Math.Pow(pV, 0.6));
                        }

                        else if (pAge <= 1986 && pAge >= 1978)
                        {
                            return (float)(0.4 + 0.08 * Math.Pow(pV, 0.6));
                        }

                        else if (pAge < 1978)
                        {
                            return (float)(0.4 + 0.27 * Math.Pow(pV, 0.5));
                        }
                        else
                        {
                            return 0;
                        }
                    case ((short)HdDHWStorageType.StorageChargeSolar):
                        if (pV_s_aux + pV_s_sol > 0)
                        {
                            // The loss comes from the combined volume and is then scaled by the
                            // auxiliary share. For example, aux 200 and solar 300 give (0.4 + 0.2
                            // × 500^0.4) × 200/500 ≈ 1.12. Zero total volume returns 0 instead of
                            // dividing by zero.
                            return (float)(0.4 + 0.2 * Math.Pow(pV_s_aux + pV_s_sol, 0.4f)) * pV_s_aux / (pV_s_aux + pV_s_sol);
                        }
                        else return 0;
                    case ((short)HdDHWStorageType.StorageChargeHeatOnlyBoilerHeating):
                        if (pAge > 1994)
                        {
                            return (float)(0.29 + 0.019 * Math.Pow(pV, 0.8));
                        }
                        else if (pAge <= 1994 && pAge >= 1989)
                        {
                            // Stores from 1989 to 1994 get 1.4 times the post-1994 loss, and older
                            // ones 1.25 times.
                            return (float)(1.4 * (0.29 + 0.019 * Math.Pow(pV, 0.8)));
                        }

                        else if (pAge < 1989)
                        {
                            return (float)(1.25 * (0.29 + 0.019 * Math.Pow(pV, 0.8)));
                        }
                        else
                        {
                            return 0;
                        }
                    case ((short)HdDHWStorageType.StorageChargeHeatOrBufferCombiStorage):
                        if (pAge > 1994)
                        {
                            return (float)(2 + 0.033 * Math.Pow(pV, 1.1));
                        }
                        else if (pAge <= 1994 && pAge >= 1985)
                        {
                            // Combi stores from 1985 to 1994 get 1.4 times the base loss.
                            return (float)(1.4 * (2 + 0.033 * Math.Pow(pV, 1.1)));
                        }

                        else if (pAge < 1985)
                        {
                            return (float)(2 + 0.033 * Math.Pow(pV, 1.1));
                        }
                        else
                        {
                            return 0;
                        }

                    default:
                        return 0;

                }
            }
            else
            {
                switch (pType)
                {
                    case ((short)HdDHWStorageType.Electric):
                        {
                            return pq_B_s;

                        }
                    case ((short)HdDHWStorageType.StorageChargeSolar):
                        {
                            // An entered solar charge value is scaled by 1080/1000, the reverse of
                            // the coefficient conversion used when losses are summed.
                            return (pq_B_s / 1000) *1080;
                        }
                    case ((short)HdDHWStorageType.StorageChargeHeatOnlyBoilerHeating):
                        {
                            return pq_B_s;

                        }
                    case ((short)HdDHWStorageType.StorageChargeHeatOrBufferCombiStorage):
                        {
                            return pq_B_s;

                        }
                    default:
                        return 0;

                }
            }
        }




        #region Storage Volume

        /// <summary>
        /// A positive daily heating share is replaced by the daily hot-water demand, so a combined
        /// store is sized on twice that demand. For example, 10 kWh/d and no heating gives 0.6 × 10
        /// / 1.163 / 25 × 1000 ≈ 206 L, and any heating share gives about 413 L.
        /// </summary>
        public float CalcSolarStorageVolume(bool pStandard, float pVal, float prQ_tw_V_d, float prQ_x_d)
        {
            if (prQ_x_d > 0.0001f)
            {
                prQ_x_d = prQ_tw_V_d;
            }
            if (pStandard)
            {
                return (0.6f * (prQ_tw_V_d + prQ_x_d) / 1.163f / 25f * 1000);
            }
            return pVal;
        }

        /// <summary>
        /// Sizes the auxiliary part with the same replacement of the heating share, weighted by
        /// ff_N. For example, 10 kWh/d, no heating and ff_N 1.38 give 0.4 × 10 × 1.38 / 1.163 / 30
        /// × 1000 ≈ 158 L. Without pStandard the entered volume is returned.
        /// </summary>
        private float Standard_V_s_DHW2021Aux(bool pStandard, float pVal, float prQ_tw_V_d, float prQ_x_d, float pN)
        {
            if (prQ_x_d > 0.0001f)
            {
                prQ_x_d = prQ_tw_V_d;
            }
            if (pStandard)
            {
                return (0.4f * (prQ_tw_V_d + prQ_x_d) * pN / 1.163f / 30f * 1000);
            }
            return pVal;
        }

        #endregion

        #endregion
    }
    #endregion
}
