using System;

using BeldeRen;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;



namespace SyraTia.P58Calculator2018
{
    /// <summary>
    /// Berechnung der DIN 18599-5
    /// </summary>
    public class P58Calc2018 : DIN18599P58Calculator.P58Calculator
    {

        #region Constructor

        /// <summary>
        /// The calculator fields are not declared in this class, so assigning them here replaces
        /// the calculators that the inherited steps and the overrides below call. Every
        /// sub-calculator receives the same pAdditionalInterfaces.
        /// </summary>
        public P58Calc2018(AdditionalInterfaces pAdditionalInterfaces) : base(pAdditionalInterfaces)
        {
            // set the interface pointers of the calculator sub classes
            this.m_CalculatorEmission = new HeatEmissionCalculator(pAdditionalInterfaces);
            this.m_CalculatorDistribution = new HeatDhwDistributionCalculator(pAdditionalInterfaces);
            this.m_CheckConsistency = new HeatingSystemConsistencyCheck(pAdditionalInterfaces);

            // complete by initializing sub classes of original 2016 version, they are the same
            this.m_CalculatorStorage = new DIN18599P58Calculator.StorageEnergyCalculator(pAdditionalInterfaces);
            this.m_CalculatorGeneration = new DIN18599P58Calculator.GenerationCalculator(pAdditionalInterfaces);
            this.m_CalculatorOperatingData = new DIN18599P58Calculator.HeatingOperatingCalculator(pAdditionalInterfaces);
            // Below, m_CalculatorP9 is used only for MICRO_CHP generators, in both the heating and
            // the hot-water pass.
            this.m_CalculatorP9 = new SyraTia.P9Calculator2018.P9Calc2018(pAdditionalInterfaces);
        }

        #endregion

        #region Virtual methods which select the calculator version

        /// <summary>
        /// Runs the pre-generation balance for each unit in pBuilding.UnitHeating. Storage and pipe
        /// losses are added both to the open demand fQ_x_outg and to the reported fQ_h.outg. Solar,
        /// heat-pump and CHP generators then take their share in that order, and each replaces or
        /// reduces fQ_x_outg. The storage split and the solar step read and change values of linked
        /// DHW units, so those units' fQ_w.outg must already be set by
        /// CalcDHWGenerationUnit_StorageAndEnvironmental. PreCalculateRVHeatPumps calls the two
        /// methods in that order.
        /// </summary>
        protected internal override void CalcHeatGenerationUnit_StorageAndEnvironmental(DIN18599Building pBuilding)
        {
            foreach (P5HeatGenerationUnit HeatingSystem in pBuilding.UnitHeating.Values)
            {
                // Nominal capacity and the storage load degree are computed before any loss is
                // added to the monthly demand, so both work on the unit's starting operating data.
                m_CalculatorGeneration.CalculateNominalCapacity(HeatingSystem, pBuilding);
                this.m_CalculatorOperatingData.CalcLoadDegreeStorage(HeatingSystem.OperatingData, HeatingSystem.ResultsEnergy);
                // save initial useful heating value, q_out,gen + q_h,outg.s
                for (int i = 0; i < 12; i++)
                {
                    // fQ_x_outg_total keeps the demand before storage, pipe and generator steps
                    // change fQ_x_outg, so the untouched starting value stays available after this
                    // method.
                    HeatingSystem.OperatingData.Monthly[i].fQ_x_outg_total = HeatingSystem.OperatingData.Monthly[i].fQ_x_outg;
                }

                // Storages for Heat Generator
                foreach (P58StorageComponent theStorage in HeatingSystem.Storage)
                {
                    // calculate monthly mean storage temperature for heating system
                    this.m_CalculatorOperatingData.CalcMediumTemperature(HeatingSystem.OperatingData, null);

                    for (short i = 0; i < 12; i++) // needed for CalcAmbientTemperature ()
                    {
                        // The unit's monthly ft_x is copied into the component's ambient object
                        // each time; the same copy is repeated for every pipe and every generator.
                        theStorage.AmbientTemperature.ft_h[i] = HeatingSystem.OperatingData.Monthly[i].ft_x;
                    }
                    // false marks a non-pipe component, so an ENVIRONMENTAL ambient follows the
                    // outside-temperature rule of CalcAmbientTemperature (22 when the outside
                    // month reaches 15, otherwise 13) instead of the fixed 13 used for pipes.
                    CalcAmbientTemperature(pBuilding, theStorage.AmbientTemperature, false);

                    // STEP 2 storages - calculate heat transfer of storage
                    m_CalculatorStorage.CalculateStorage(theStorage, HeatingSystem.OperatingData, HeatingSystem.enUnitType);

                    // with solar generation, share the heat output of the heating storage with the linked DHW unit
                    if (HeatingSystem.OperatingData.Configuration.bSolarGeneration)
                    {
                        // This block runs once for each storage of the unit. It acts on the solar
                        // generator's LinkedStorageHeating, which need not be the theStorage of
                        // the current pass.
                        foreach (P58HeatGeneratorComponent generator in HeatingSystem.Generators)
                        {
                            if (generator.enumGenerationType == P58GenerationTypeEnum.SOLAR) // solar
                            {
                                P58HeatGeneratorSolarComponent theGenerator = (P58HeatGeneratorSolarComponent)generator;
                                if (theGenerator.enumStorageType == P58StorageTypeEnum.HEATING) // heating storage
                                {
                                    for (short ii = 0; ii < 12; ii++)
                                    {
                                        P58StorageComponent TheCurrentStorage = theGenerator.LinkedStorageHeating;
                                        float fPart = 0;
                                        float fPick = 0;
                                        // The 1e-12 guard skips months in which the DHW demand and
                                        // the heating fValue are both zero, where the share would
                                        // divide by zero. Those months keep the whole storage loss
                                        // on the heating side.
                                        if (theGenerator.LinkedDHWUnit.ResultsEnergy.Monthly[ii].fQ_w.outg +
  HeatingSystem.ResultsEnergy.Monthly[ii].fValue > 1e-12)
                                        {
                                            // fPart is the DHW share of the combined monthly
                                            // demand. With a DHW fQ_w.outg of 300 and a heating
                                            // fValue of 900, fPart is 0.25; a storage loss of 40
                                            // then sends 10 into the DHW unit's fQ_w.s and its
                                            // open demand, and the storage keeps 30.
                                            fPart = 1.0f * theGenerator.LinkedDHWUnit.ResultsEnergy.Monthly[ii].fQ_w.outg /
  (theGenerator.LinkedDHWUnit.ResultsEnergy.Monthly[ii].fQ_w.outg + HeatingSystem.ResultsEnergy.Monthly[ii].fValue);
                                            fPick = TheCurrentStorage.ResultsEnergy.fQ_x[ii] * fPart;
                                            theGenerator.LinkedDHWUnit.ResultsEnergy.Monthly[ii].fQ_w.s += fPick;
                                            theGenerator.LinkedDHWUnit.OperatingData.Monthly[ii].fQ_w_outg += fPick;
                                            // The moved part is taken off the storage, so the loss
                                            // is counted only once. When theStorage is this linked
                                            // storage, only the remaining 30 of the example
                                            // reaches the heating demand below.
                                            TheCurrentStorage.ResultsEnergy.fQ_x[ii] -= fPick;

                                            // Auxiliary energy is split with the same fPart as the
                                            // heat loss, so the DHW unit carries the same fraction
                                            // of both.
                                            fPick = TheCurrentStorage.ResultsEnergy.fQ_x_aux[ii] * fPart;
                                            theGenerator.LinkedDHWUnit.ResultsEnergy.Monthly[ii].fQ_w_aux.s_aux += fPick;
                                            TheCurrentStorage.ResultsEnergy.fQ_x_aux[ii] -= fPick;
                                        }
                                    }
                                    // Called once, after all twelve DHW months have been changed,
                                    // as the other AddUp calls follow each block of monthly
                                    // changes in these methods.
                                    theGenerator.LinkedDHWUnit.OperatingData.AddUpMonth();
                                }
                            }
                        }
                    }

                    // q_out,gen,h,sto (2016: I_out,gen,q,m,sto)
                    for (short month = 0; month < 12; month++)
                    {
                        // The storage loss left after any DHW share raises both the open demand
                        // the generators must meet and the reported output fQ_h.outg.
                        HeatingSystem.OperatingData.Monthly[month].fQ_x_outg += theStorage.ResultsEnergy.fQ_x[month];
                        HeatingSystem.ResultsEnergy.Monthly[month].fQ_h.outg += theStorage.ResultsEnergy.fQ_x[month];
                    }
                }

                // Distributions for Heat generator      
                foreach (P58Distribution theDistribution in HeatingSystem.StorageDistribution)
                {
                    // calculate medium temperature of distribution s => needed for pump operation time
                    m_CalculatorDistribution.CalculateDistribution(theDistribution, HeatingSystem.OperatingData, HeatingSystem.Geometry);

                    // ftheta_HK is taken from the first storage's monthly ftheta_h_s when the unit
                    // has a storage. Otherwise it is the mean of the first generator's ftheta_VA
                    // and ftheta_RA, so 70 and 50 give 60. With neither a storage nor a generator
                    // it keeps its earlier value. It is set after CalculateDistribution and before
                    // the pipes and pumps.
                    if (HeatingSystem.Storage.Count > 0)
                    // with storage use calculated monthly storage temperature
                    {
                        for (short month = 0; month < 12; month++)
                        {
                            HeatingSystem.OperatingData.Monthly[month].ftheta_HK = (HeatingSystem.Storage[0] as P58StorageComponent).ftheta_h_s[month];
                        }
                    }
                    else if (HeatingSystem.Generators.Count > 0)
                    {
                        for (short month = 0; month < 12; month++)
                        {
                            HeatingSystem.OperatingData.Monthly[month].ftheta_HK = ((HeatingSystem.Generators[0] as P58HeatGeneratorComponent).ftheta_VA +
  (HeatingSystem.Generators[0] as P58HeatGeneratorComponent).ftheta_RA) / 2;
                        }
                    }

                    foreach (P58CircuitPipeComponent thePipe in theDistribution.Pipes)
                    {
                        // calculate (circulation) losses of distribution
                        for (short i = 0; i < 12; i++) // needed for CalcAmbientTemperature ()
                        {
                            thePipe.AmbientTemperature.ft_h[i] = HeatingSystem.OperatingData.Monthly[i].ft_x;
                        }
                        // true selects the pipe rule: an ENVIRONMENTAL ambient gets 13 in every
                        // month, whatever the outside temperature.
                        CalcAmbientTemperature(pBuilding, thePipe.AmbientTemperature, true);

                        // calculate i-table values, without inside heat      
                        m_CalculatorDistribution.CalculatePipe(thePipe, theDistribution, HeatingSystem.OperatingData, pBuilding, HeatingSystem.Geometry.fL * HeatingSystem.Geometry.fB);

                        // q_out,gen,h,d (2016: I_out,gen,q,m,d)
                        for (short month = 0; month < 12; month++)
                        {
                            // Each pipe loss is added three times: to the distribution total, to
                            // the open demand fQ_x_outg that later generators must cover, and to
                            // the reported fQ_h.outg.
                            theDistribution.ResultsEnergy.fQ_x[month] += thePipe.ResultsEnergy.fQ_x[month];
                            HeatingSystem.OperatingData.Monthly[month].fQ_x_outg += thePipe.ResultsEnergy.fQ_x[month];
                            HeatingSystem.ResultsEnergy.Monthly[month].fQ_h.outg += thePipe.ResultsEnergy.fQ_x[month];
                        }

                        // Hands the pipe's ambient and results to the base class's zone sink and
                        // source bookkeeping, keyed by the distribution type rather than the unit
                        // type.
                        base.AddUpSinksAndSourcesZone(pBuilding, thePipe.AmbientTemperature, thePipe.ResultsEnergy, theDistribution.enTypeOfDistribution);
                    }

                    // Pumps run after all pipes of the distribution. Their energy goes only into
                    // the distribution's auxiliary total and does not change fQ_x_outg.
                    foreach (P58CircuitPumpComponent pump in theDistribution.Pumps)
                    {
                        m_CalculatorDistribution.CalculatePump(pump, theDistribution, HeatingSystem.OperatingData);

                        // add up auxiliary energy of the pumps
                        for (short month = 0; month < 12; month++)
                        {
                            theDistribution.ResultsEnergy.fQ_x_aux[month] += pump.ResultsEnergy.fQ_x_aux[month];
                        }
                    }
                }


                // The operating data passed to each generator already carries the reductions made
                // by solar generators listed earlier in HeatingSystem.Generators, so the list
                // order changes what later generators see.
                foreach (P58HeatGeneratorComponent generator in HeatingSystem.Generators)
                {

                    // calculate heat load degree of distribution, storage and auxiliary energy of generator (pumps, air transport)
                    bool bUsingStorage = (HeatingSystem.OperatingData.Configuration.bHeatPump || HeatingSystem.OperatingData.Configuration.bCHP || HeatingSystem.OperatingData.RVConfiguration.bHeatPump || HeatingSystem.OperatingData.Configuration.bSolarGeneration);

                    // bUsingStorage depends only on the unit's configuration flags, so every
                    // generator of the unit gets the same value.
                    this.m_CalculatorOperatingData.CalcLoadDegreeGeneration(HeatingSystem.OperatingData, HeatingSystem.ResultsEnergy, bUsingStorage);
                    this.m_CalculatorOperatingData.CalcMediumTemperature(HeatingSystem.OperatingData, generator);

                    // calculate ambient conditions and heat output of generator (additionally with solar)
                    for (short i = 0; i < 12; i++) // needed for CalcAmbientTemperature ()
                    {
                        generator.AmbientTemperature.ft_h[i] = HeatingSystem.OperatingData.Monthly[i].ft_x;
                    }
                    // Generators also use the non-pipe rule, so an ENVIRONMENTAL generator ambient
                    // follows the outside temperature.
                    CalcAmbientTemperature(pBuilding, generator.AmbientTemperature, false);

                    if (generator.enumGenerationType == P58GenerationTypeEnum.SOLAR)
                    {
                        // 2016: solar Systems are not in the regeneration process!
                        P58HeatGeneratorSolarComponent theGenerator = (P58HeatGeneratorSolarComponent)generator;

                        // The solar yield is computed on this heating unit's operating data. The
                        // loop below reads its results from fQ_h_sol, fQ_w_sol and fQ_w_g_aux.
                        this.m_CalculatorGeneration.CalculateGeneratorSolar(generator, HeatingSystem.OperatingData, HeatingSystem.enUnitType, pBuilding);

                        HeatingSystem.ResultsEnergy.AddUp();

                        for (short i = 0; i < 12; i++)
                        {
                            //save update data
                            float outvalue = theGenerator.fQ_w_g_aux[i];
                            // The generator's own fQ_x_aux is read before, and written back after,
                            // setting the DHW unit's g_aux, so that write leaves the generator's
                            // value as it was read.
                            float temp = ((P58HeatGeneratorComponent)theGenerator).ResultsEnergy.fQ_x_aux[i];
                            ((P58HeatGeneratorComponent)theGenerator).LinkedDHWUnit.ResultsEnergy.Monthly[i].fQ_w_aux.g_aux = outvalue;
                            ((P58HeatGeneratorComponent)theGenerator).ResultsEnergy.fQ_x_aux[i] = temp;

                            // q_sol,h/w (2016: I_sol,q/w)
                            if (theGenerator.fQ_h_sol[i] > HeatingSystem.OperatingData.Monthly[i].fQ_x_outg)
                            {
                                // Solar heat may not exceed the month's open heating demand: an
                                // fQ_h_sol of 600 against an fQ_x_outg of 500 is cut to 500, and
                                // the subtraction below then ends at 0.
                                theGenerator.fQ_h_sol[i] = HeatingSystem.OperatingData.Monthly[i].fQ_x_outg;
                            }
                            // The DHW yield is capped in the same way by the linked DHW unit's
                            // open demand, which already includes any storage share moved over
                            // above.
                            if (theGenerator.fQ_w_sol[i] > theGenerator.LinkedDHWUnit.OperatingData.Monthly[i].fQ_w_outg)
                            {
                                theGenerator.fQ_w_sol[i] = theGenerator.LinkedDHWUnit.OperatingData.Monthly[i].fQ_w_outg;
                            }

                            // q_out,gen,h+w (2016: I_out,gen,q+w) and Q_w,reg (2016: Q_W.reg)
                            HeatingSystem.OperatingData.Monthly[i].fQ_x_outg -= theGenerator.fQ_h_sol[i];
                            // The clamp keeps the open demand from going below zero in any month.
                            HeatingSystem.OperatingData.Monthly[i].fQ_x_outg = Math.Max(HeatingSystem.OperatingData.Monthly[i].fQ_x_outg, 0);
                            // The solar DHW yield is booked on the DHW unit both as regenerative
                            // heat fQ_w_reg and as produced heat f_prod.
                            theGenerator.LinkedDHWUnit.OperatingData.Monthly[i].fQ_w_reg += theGenerator.fQ_w_sol[i];
                            theGenerator.LinkedDHWUnit.ResultsEnergy.Monthly[i].fQ_w.f_prod += theGenerator.fQ_w_sol[i];

                            // Redistribution of Q_w,out,h+w (2016: I_out,gen,q+w)
                            HeatingSystem.OperatingData.Monthly[i].fQ_w_outg -= theGenerator.fQ_w_sol[i];
                            // The same solar DHW heat is taken from the heating unit's fQ_w_outg
                            // and from the DHW unit's own fQ_w_outg, and each result is clamped at
                            // zero.
                            HeatingSystem.OperatingData.Monthly[i].fQ_w_outg = Math.Max(HeatingSystem.OperatingData.Monthly[i].fQ_w_outg, 0);
                            theGenerator.LinkedDHWUnit.OperatingData.Monthly[i].fQ_w_outg -= theGenerator.fQ_w_sol[i];
                            theGenerator.LinkedDHWUnit.OperatingData.Monthly[i].fQ_w_outg = Math.Max(theGenerator.LinkedDHWUnit.OperatingData.Monthly[i].fQ_w_outg, 0);

                            // Links the DHW unit back to this heating unit; the same ID is written
                            // in every month.
                            theGenerator.LinkedDHWUnit.OperatingData.strLinkingHeatUnitID = HeatingSystem.strObjectID;
                        }

                        // update sums
                        theGenerator.ResultsEnergy.AddUp();
                    } // if (generator.enumGenerationType == P58GenerationTypeEnum.SOLAR)
                } // foreach( P58HeatGeneratorComponent generator in HeatingSystem.Generators)

                // Sums are rebuilt once all solar generators are done, before the heat pumps.
                HeatingSystem.ResultsEnergy.AddUpMonth();

                // STEP 3 calculate electric heat generator
                foreach (P58HeatGeneratorComponent generator in HeatingSystem.Generators)
                {
                    // Heat pumps run only after every solar generator of the unit, on the demand
                    // solar left. Each one replaces fQ_x_outg with its backup demand, so a second
                    // heat pump works on what the first left.
                    if (generator.enumGenerationType == P58GenerationTypeEnum.HEAT_PUMP)
                    {
                        P58HeatGeneratorHeatPumpComponent theGenerator = (P58HeatGeneratorHeatPumpComponent)generator;

                        m_CalculatorGeneration.CalculateGeneratorHeatPump(theGenerator, HeatingSystem.OperatingData, HeatingSystem.enUnitType, pBuilding);

                        // update sums
                        HeatingSystem.ResultsEnergy.AddUp();

                        for (short i = 0; i < 12; i++)
                        {
                            // fQ_h_outg_bu keeps the backup demand without the clamp or the
                            // integrated-backup zero, and the CHP step later restores fQ_x_outg
                            // from it when the configuration has a heat pump.
                            HeatingSystem.OperatingData.Monthly[i].fQ_h_outg_bu = theGenerator.fQ_h_outg_bu[i];
                            HeatingSystem.OperatingData.Monthly[i].fQ_x_outg = theGenerator.fQ_h_outg_bu[i];
                            HeatingSystem.OperatingData.Monthly[i].fQ_x_outg = Math.Max(HeatingSystem.OperatingData.Monthly[i].fQ_x_outg, 0);
                            if (theGenerator.bIntegratedBackupSystemHeating) // new: if conventional system, we dont need fQ_h_outg_remaining like with residential ventilation
                            {
                                // With an integrated backup the heat pump covers the rest itself,
                                // so no open heating demand is handed on, while fQ_h_outg_bu still
                                // records the amount.
                                HeatingSystem.OperatingData.Monthly[i].fQ_x_outg = 0;
                            }

                            // A combined heat pump hands its DHW backup to the linked DHW unit in
                            // the same way: fQ_w_outg_bu unclamped, fQ_w_outg clamped at zero, or
                            // zero with an integrated DHW backup.
                            if (theGenerator.bCombinedHeatPump)
                            {
                                P8DHWGenerationUnit theDHWGeneration = ((P58HeatGeneratorComponent)theGenerator).LinkedDHWUnit;
                                theDHWGeneration.OperatingData.Monthly[i].fQ_w_outg_bu = theGenerator.fQ_w_outg_bu[i];
                                theDHWGeneration.OperatingData.Monthly[i].fQ_w_outg = theGenerator.fQ_w_outg_bu[i];
                                theDHWGeneration.OperatingData.Monthly[i].fQ_w_outg = Math.Max(theDHWGeneration.OperatingData.Monthly[i].fQ_w_outg, 0);
                                if (theGenerator.bIntegratedBackupSystemDHW) // new: if integrated electrical reheating resistor
                                {
                                    theDHWGeneration.OperatingData.Monthly[i].fQ_w_outg = 0;
                                }
                            }
                        }

                        HeatingSystem.OperatingData.AddUpMonth();
                        continue;
                    }

                    // RV heat pumps are treated separately from plain heat pumps: their remaining
                    // heat comes from fQ_h_outg_remaining, and electric reheating decides whether
                    // any demand is handed on.
                    if (generator.enumGenerationType == P58GenerationTypeEnum.HEAT_NVENTILATION)
                    {
                        // find additional heat emitters in related circuits
                        P5HeatWaterForRVCircuit[] LinkedCircuits = pBuilding.UnitCircuitInterrelation.GetAllRelatedCircuitsHeatWaterForRV(HeatingSystem.strObjectID);

                        foreach (P5HeatWaterForRVCircuit Circuit in LinkedCircuits)
                        {
                            foreach (P5HeatEmissionComponent emitter in Circuit.Emissions)
                            {
                                P6RVSystemUnit TheSystem = pBuilding.GetUnitRV(emitter.strIDLink);
                                // The unit takes the highest RVSystem value, compared as integers,
                                // among its current one and every RV unit linked from emitters of
                                // the related circuits; this loop never lowers it.
                                HeatingSystem.OperatingData.enRVSystem = (DIN18599DataModel.DIN18599Enumerations.P6Enums.RVSystem)Math.Max((int)TheSystem.OperatingData.enRVSystem, (int)HeatingSystem.OperatingData.enRVSystem);
                            }
                        }

                        P6HeatGeneratorHeatPumpComponent theGenerator = (P6HeatGeneratorHeatPumpComponent)generator;

                        // Unlike the plain heat pump, this overload also receives the heating unit
                        // itself.
                        m_CalculatorGeneration.CalculateGeneratorHeatPump(theGenerator, HeatingSystem.OperatingData, HeatingSystem.enUnitType, pBuilding, HeatingSystem);

                        // update sums
                        HeatingSystem.ResultsEnergy.AddUp();

                        for (short i = 0; i < 12; i++)
                        {
                            // fQ_h_outg_bu takes the remaining heat unclamped, for the CHP step.
                            HeatingSystem.OperatingData.Monthly[i].fQ_h_outg_bu = theGenerator.fQ_h_outg_remaining[i];

                            if (theGenerator.bReheatingElectric)
                            {
                                // With electric reheating the remaining heat is covered inside the
                                // generator, so the open demand becomes zero; otherwise the
                                // remaining heat, clamped at zero, is handed on.
                                HeatingSystem.OperatingData.Monthly[i].fQ_x_outg = 0;
                            }
                            else
                            // if conventional system, we dont need fQ_h_outg_remaining like with RV heatpumps
                            {
                                HeatingSystem.OperatingData.Monthly[i].fQ_x_outg = theGenerator.fQ_h_outg_remaining[i];
                                HeatingSystem.OperatingData.Monthly[i].fQ_x_outg = Math.Max(HeatingSystem.OperatingData.Monthly[i].fQ_x_outg, 0);
                            }

                            if (theGenerator.bCombinedHeatPump)
                            // if conventional system, we dont need fQ_w_outg_remaining like with residential ventilation
                            {
                                // The DHW side follows the same rule, using fQ_w_outg_remaining
                                // and the same bReheatingElectric flag.
                                theGenerator.LinkedDHWUnit.OperatingData.Monthly[i].fQ_w_outg_bu = theGenerator.fQ_w_outg_remaining[i];
                                if (theGenerator.bReheatingElectric)
                                {
                                    theGenerator.LinkedDHWUnit.OperatingData.Monthly[i].fQ_w_outg = 0;
                                }
                                else
                                {
                                    theGenerator.LinkedDHWUnit.OperatingData.Monthly[i].fQ_w_outg = theGenerator.fQ_w_outg_remaining[i];
                                    theGenerator.LinkedDHWUnit.OperatingData.Monthly[i].fQ_w_outg = Math.Max(theGenerator.LinkedDHWUnit.OperatingData.Monthly[i].fQ_w_outg, 0);
                                }
                            }
                        }

                        HeatingSystem.OperatingData.AddUpMonth();

                        // non conventional systems are optional in this case this requirement is duplicate, but let us keep it for clarity
                        if (pBuilding.UnitDHW[theGenerator.strLinkedDHWUnitID] != null)
                        {
                            // Only the linked DHW unit's operating sums are rebuilt here; the
                            // heating unit's were rebuilt just above.
                            theGenerator.LinkedDHWUnit.OperatingData.AddUpMonth();
                        }
                    }

                } // foreach (P58HeatGeneratorComponent generator in HeatingSystem.Generators)

                // Results are summed after the heat pumps and before the CHP step.
                HeatingSystem.ResultsEnergy.AddUpMonth();

                foreach (P58HeatGeneratorComponent generator in HeatingSystem.Generators)
                {
                    // now use the remaining energy for the backup system
                    // calculate ambient conditions and heat output of generator
                    if (generator.enumGenerationType == P58GenerationTypeEnum.MICRO_CHP) // CHP
                    {
                        // The CHP step comes last and works on the demand the solar and heat-pump
                        // steps left.
                        P9CombinedHeatPowerGeneration theGenerator = (P9CombinedHeatPowerGeneration)generator;
                        // With a heat pump in the configuration, fQ_x_outg is reset from
                        // fQ_h_outg_bu. This undoes the zero set for an integrated backup or
                        // electric reheating, so the CHP sees the heat pump's full backup demand.
                        if (HeatingSystem.OperatingData.Configuration.bHeatPump)
                        {
                            for (short i = 0; i < 12; i++)
                            {
                                HeatingSystem.OperatingData.Monthly[i].fQ_x_outg = HeatingSystem.OperatingData.Monthly[i].fQ_h_outg_bu;
                            }

                            // update OperatingData
                            HeatingSystem.OperatingData.AddUpMonth();

                            // CHP is in the heating process in this case, no need to calculate it before, calculate it after the heating process
                            if (theGenerator.LinkedDHWUnit != null)
                            {
                                // bCombinedHeatingDHW is only set to true here and is not cleared
                                // by these methods; it makes the CHP result below also reduce the
                                // linked DHW unit's demand.
                                theGenerator.bCombinedHeatingDHW = true;
                                for (short i = 0; i < 12; i++)
                                {
                                    theGenerator.LinkedDHWUnit.OperatingData.Monthly[i].fQ_w_outg = theGenerator.LinkedDHWUnit.OperatingData.Monthly[i].fQ_w_outg_bu;
                                }
                                theGenerator.LinkedDHWUnit.OperatingData.AddUpMonth();
                            }
                        }

                        // The CHP calculator receives the heating unit; its outputs fQ_h_outg_HP
                        // and fQ_w_outg_CHP drive the monthly loop below.
                        m_CalculatorP9.CalculateCombinedHeatPowerGeneration(theGenerator, HeatingSystem.OperatingData, pBuilding, HeatingSystem.enUnitType, HeatingSystem);

                        for (short i = 0; i < 12; i++)
                        {
                            // fQ_h_outg_HP becomes the open heating demand for the generators
                            // still to come, clamped at zero.
                            HeatingSystem.OperatingData.Monthly[i].fQ_x_outg = theGenerator.fQ_h_outg_HP[i];
                            HeatingSystem.OperatingData.Monthly[i].fQ_x_outg = Math.Max(HeatingSystem.OperatingData.Monthly[i].fQ_x_outg, 0);
                            if (theGenerator.bCombinedHeatingDHW)
                            {
                                theGenerator.LinkedDHWUnit.OperatingData.Monthly[i].fQ_w_outg -= theGenerator.fQ_w_outg_CHP[i]; // fQ_w_outg is input of backup system
                            }
                        }
                        if (theGenerator.bCombinedHeatingDHW)
                        {
                            theGenerator.LinkedDHWUnit.OperatingData.AddUpMonth();
                        }
                    }
                }
                // Final result sums for the unit after all three generator stages.
                HeatingSystem.ResultsEnergy.AddUp();

            } // foreach (P5HeatGenerationUnit HeatingSystem in pBuilding.UnitHeating.Values)
        } // CalcHeatGenerationUnit_StorageAndEnvironmental

        /// <summary>
        /// For each DHW unit, adds storage and circulation losses, then lets solar, heat-pump and
        /// CHP generators take their share in that order and leaves the rest in fQ_w_outg.
        /// Q_h_outg_d is read from whatever fQ_x_outg the linked heating unit holds when this runs.
        /// In PreCalculateRVHeatPumps this method runs before the heating method, which then reads
        /// the fQ_w.outg written here.
        /// </summary>
        protected internal override void CalcDHWGenerationUnit_StorageAndEnvironmental(DIN18599Building pBuilding)
        {
            // Check for all DHW systems without heat pump (q_out,h , q_out,h+w)
            foreach (P8DHWGenerationUnit DHWSystem in pBuilding.UnitDHW.Values)
            {
                // calculate generator performance ratio (q_out,h _A* q_h,g)
                this.m_CalculatorGeneration.CalculateNominalCapacity(DHWSystem, pBuilding);

                // The results are summed before fValue is used as the starting useful heat.
                DHWSystem.ResultsEnergy.AddUp();

                // Only waste heat from the heating systems, because otherwise qgn,x < qgn,x,raw and therefore a dependence
                // with the corresponding calculation in the heating part
                for (short month = 0; month < 12; month++)
                {
                    // The useful DHW heat fQ_w.outg and the open demand fQ_w_outg both start at
                    // the summed monthly value fValue.
                    DHWSystem.ResultsEnergy.Monthly[month].fQ_w.outg = DHWSystem.ResultsEnergy.Monthly[month].fValue;
                    DHWSystem.OperatingData.Monthly[month].fQ_w_outg = DHWSystem.ResultsEnergy.Monthly[month].fQ_w.outg;
                }
                DHWSystem.OperatingData.AddUpMonth();

                // calculate the daily total heating load, to calculate the modified heating loss of the storage tank
                foreach (P5HeatGenerationUnit HeatingSystem in pBuilding.UnitHeating.Values)
                {
                    foreach (P58HeatGeneratorComponent generator in HeatingSystem.Generators)
                    {
                        // Only solar generators that belong to a heating unit and are linked to
                        // this DHW unit set the daily load.
                        if (generator is P58HeatGeneratorSolarComponent && ((P58HeatGeneratorSolarComponent)generator).LinkedDHWUnit == DHWSystem)
                        {
                            // Q_h_outg_d is a daily heating load: the heating unit's fQ_x_outg,
                            // read through P5OperatingDataMonth, times 1.1 and divided by 365
                            // days, so 36500 gives 110. If several such solar generators exist,
                            // the last one found sets the value.
                            DHWSystem.OperatingData.Q_h_outg_d = (((P5OperatingDataMonth)HeatingSystem.OperatingData).fQ_x_outg * 1.1f) / 365;
                            if(DHWSystem.OperatingData.Q_h_outg_d< 1e-4)
                            {
                                // A value below 1e-4 is replaced by 1.
                                DHWSystem.OperatingData.Q_h_outg_d = 1;
                            }
                        }
                    }
                }

                // Storages for DHW system
                foreach (P58StorageComponent theStorage in DHWSystem.Storage)
                {
                    for (short i = 0; i < 12; i++)
                    {
                        theStorage.AmbientTemperature.ft_h[i] = DHWSystem.OperatingData.Monthly[i].ft_x;
                    }
                    // Storages use the non-pipe rule, so an ENVIRONMENTAL ambient follows the
                    // outside temperature.
                    CalcAmbientTemperature(pBuilding, theStorage.AmbientTemperature, false);

                    m_CalculatorStorage.CalculateStorage(theStorage, DHWSystem.OperatingData, DHWSystem.enUnitType);

                    // q_s,w
                    for (short month = 0; month < 12; month++)
                    {
                        // The storage loss goes into fQ_w.s and its auxiliary energy into
                        // fQ_w_aux.s_aux, on top of any share the heating pass moved in.
                        DHWSystem.ResultsEnergy.Monthly[month].fQ_w.s += theStorage.ResultsEnergy.fQ_x[month];
                        DHWSystem.ResultsEnergy.Monthly[month].fQ_w_aux.s_aux += theStorage.ResultsEnergy.fQ_x_aux[month];
                    }

                    // Storages are registered under their own enUnitType, while pipes are
                    // registered under the distribution type.
                    base.AddUpSinksAndSourcesZone(pBuilding, theStorage.AmbientTemperature, theStorage.ResultsEnergy, theStorage.enUnitType);
                }

                // Distributions for DHW system
                foreach (P58Distribution theDistribution in DHWSystem.StorageDistribution)
                {
                    // calculate medium temperature of distribution s => needed for pump operation time
                    m_CalculatorDistribution.CalculateDistribution(theDistribution, DHWSystem.OperatingData, DHWSystem.Geometry);

                    foreach (P58CircuitPipeComponent thePipe in theDistribution.Pipes)
                    {
                        // calculate (circulation) losses of distribution
                        for (short i = 0; i < 12; i++) // needed for CalcAmbientTemperature ()
                        {
                            thePipe.AmbientTemperature.ft_h[i] = DHWSystem.OperatingData.Monthly[i].ft_x;
                        }
                        // true selects the fixed pipe value of 13 for an ENVIRONMENTAL ambient.
                        CalcAmbientTemperature(pBuilding, thePipe.AmbientTemperature, true);

                        m_CalculatorDistribution.CalculatePipe(thePipe, theDistribution, DHWSystem.OperatingData, pBuilding, DHWSystem.Geometry.fL * DHWSystem.Geometry.fB);

                        // add up thermal losses of pipe components
                        for (short month = 0; month < 12; month++)
                        {
                            theDistribution.ResultsEnergy.fQ_x[month] += thePipe.ResultsEnergy.fQ_x[month];
                            // Pipe losses raise the open demand here; fQ_w.d receives them per
                            // distribution further down.
                            DHWSystem.OperatingData.Monthly[month].fQ_w_outg += thePipe.ResultsEnergy.fQ_x[month];
                        }

                       base.AddUpSinksAndSourcesZone(pBuilding, thePipe.AmbientTemperature, thePipe.ResultsEnergy, theDistribution.enTypeOfDistribution);
                    }

                    foreach (P58CircuitPumpComponent pump in theDistribution.Pumps)
                    {
                        m_CalculatorDistribution.CalculatePump(pump, theDistribution, DHWSystem.OperatingData);

                        // add up auxiliary energy of the pumps
                        for (short month = 0; month < 12; month++)
                        {
                            theDistribution.ResultsEnergy.fQ_x_aux[month] += pump.ResultsEnergy.fQ_x_aux[month];
                        }
                    }

                    // q_d,w (sum of circulation losses) , q_d,w,aux
                    for (short month = 0; month < 12; month++)
                    {
                        // The distribution totals of losses and pump energy become the unit's
                        // fQ_w.d and fQ_w_aux.d_aux.
                        DHWSystem.ResultsEnergy.Monthly[month].fQ_w.d += theDistribution.ResultsEnergy.fQ_x[month];
                        DHWSystem.ResultsEnergy.Monthly[month].fQ_w_aux.d_aux += theDistribution.ResultsEnergy.fQ_x_aux[month];
                    }
                }

                // Summing again lets fValue take in the storage and distribution terms added
                // above.
                DHWSystem.ResultsEnergy.AddUp();

                //update the "useful" hot water energy
                for (short month = 0; month < 12; month++)
                {
                    // Both outputs are set again from fValue as rebuilt by AddUp. This overwrites
                    // the pipe losses added to fQ_w_outg earlier with the summed value.
                    DHWSystem.ResultsEnergy.Monthly[month].fQ_w.outg = DHWSystem.ResultsEnergy.Monthly[month].fValue;
                    DHWSystem.OperatingData.Monthly[month].fQ_w_outg = DHWSystem.ResultsEnergy.Monthly[month].fQ_w.outg;
                }

                DHWSystem.OperatingData.AddUpMonth();

                DHWSystem.ResultsEnergy.AddUpMonth();

                foreach (P58HeatGeneratorComponent generator in DHWSystem.Generators)
                {
                    // calculate solar system determine fQ_w_sol,m (2016: I_sol,q/w)
                    // determine fQ_w_sol,m first, 2nd step: determine fQ_h_sol for every heating system
                    if (generator.enumGenerationType == P58GenerationTypeEnum.SOLAR)
                    {
                        this.m_CalculatorGeneration.CalculateGeneratorSolar(generator, DHWSystem.OperatingData, DHWSystem.enUnitType, pBuilding);

                        P58HeatGeneratorSolarComponent theGenerator = (P58HeatGeneratorSolarComponent)generator;

                        // update OperatingData
                        for (short i = 0; i < 12; i++)
                        {
                            // q_out,gen,w (2016: I_out,gen,w)
                            DHWSystem.OperatingData.Monthly[i].fQ_w_outg -= theGenerator.fQ_w_sol[i];
                            // Solar DHW yield is taken off the open demand and clamped at zero: a
                            // demand of 200 and an fQ_w_sol of 250 leave 0.
                            DHWSystem.OperatingData.Monthly[i].fQ_w_outg = Math.Max(DHWSystem.OperatingData.Monthly[i].fQ_w_outg, 0);
                        }
                        DHWSystem.OperatingData.AddUpMonth();
                    }
                } // foreach (P58HeatGeneratorComponent generator in DHWSystem.Generators)

                // Sums are rebuilt after all solar generators, before the heat pumps.
                DHWSystem.ResultsEnergy.AddUpMonth();

                // STEP 3 calculate electric heat generator, calculate after all "free" heat generators
                foreach (P58HeatGeneratorComponent generator in DHWSystem.Generators)
                {
                    // Either heat-pump type sets bHeatPump on the DHW operating data.
                    if (generator.enumGenerationType == P58GenerationTypeEnum.HEAT_PUMP)
                    {
                        DHWSystem.OperatingData.bHeatPump = true;

                        P58HeatGeneratorHeatPumpComponent theGenerator = (P58HeatGeneratorHeatPumpComponent)generator;

                        m_CalculatorGeneration.CalculateGeneratorHeatPump(theGenerator, DHWSystem.OperatingData, DHWSystem.enUnitType, pBuilding);

                        // update sums
                        DHWSystem.ResultsEnergy.AddUp();

                        for (short i = 0; i < 12; i++)
                        {
                            DHWSystem.OperatingData.Monthly[i].fQ_w_outg_bu = theGenerator.fQ_w_outg_bu[i];
                            // Only a bivalent heat pump with an integrated backup leaves no open
                            // demand; otherwise fQ_w_outg_bu is handed on, clamped at zero.
                            if ((theGenerator.bBivalentOperationDHW) && (theGenerator.bIntegratedBackupSystemDHW)) // new: if integrated electrical reheating resistor
                            {
                                DHWSystem.OperatingData.Monthly[i].fQ_w_outg = 0;
                            }
                            else
                            {
                                DHWSystem.OperatingData.Monthly[i].fQ_w_outg = theGenerator.fQ_w_outg_bu[i];
                            }
                            DHWSystem.OperatingData.Monthly[i].fQ_w_outg = Math.Max(DHWSystem.OperatingData.Monthly[i].fQ_w_outg, 0);
                        }
                        DHWSystem.OperatingData.AddUpMonth();
                        continue;
                    }

                    if (generator.enumGenerationType == P58GenerationTypeEnum.HEAT_NVENTILATION)
                    {
                        DHWSystem.OperatingData.bHeatPump = true;

                        P6HeatGeneratorHeatPumpComponent theGenerator = (P6HeatGeneratorHeatPumpComponent)generator;
                        // A DHW unit passes null where the heating pass passes its heating unit.
                        m_CalculatorGeneration.CalculateGeneratorHeatPump(theGenerator, DHWSystem.OperatingData, DHWSystem.enUnitType, pBuilding, null);

                        // update sums
                        DHWSystem.ResultsEnergy.AddUp();

                        for (short i = 0; i < 12; i++)
                        {
                            DHWSystem.OperatingData.Monthly[i].fQ_w_outg_bu = theGenerator.fQ_w_outg_remaining[i];

                            // With electric reheating no demand is handed on; otherwise
                            // fQ_w_outg_remaining is, clamped at zero.
                            if (theGenerator.bReheatingElectric)
                            {
                                DHWSystem.OperatingData.Monthly[i].fQ_w_outg = 0;
                            }
                            else
                            {
                                DHWSystem.OperatingData.Monthly[i].fQ_w_outg = theGenerator.fQ_w_outg_remaining[i];
                                DHWSystem.OperatingData.Monthly[i].fQ_w_outg = Math.Max(DHWSystem.OperatingData.Monthly[i].fQ_w_outg, 0);
                            }

                        }

                        DHWSystem.OperatingData.AddUpMonth();
                        continue;
                    }

                } // foreach (P58HeatGeneratorComponent generator in DHWSystem.Generators)

                // now use the remaining energy for the backup system
                // calculate ambient conditions and heat output of generator
                foreach (P58HeatGeneratorComponent generator in DHWSystem.Generators)
                {
                    if (generator.enumGenerationType == P58GenerationTypeEnum.MICRO_CHP) // CHP
                    {
                        P9CombinedHeatPowerGeneration theGenerator = (P9CombinedHeatPowerGeneration)generator;
                        // Unlike the heating pass, no demand is restored from fQ_w_outg_bu first,
                        // so the CHP works on the fQ_w_outg left by the heat-pump stage.
                        m_CalculatorP9.CalculateCombinedHeatPowerGeneration(theGenerator, DHWSystem.OperatingData, pBuilding, DHWSystem.enUnitType, DHWSystem);

                        for (short i = 0; i < 12; i++)
                        {
                            // fQ_w_outg_HP becomes the open DHW demand, clamped at zero.
                            DHWSystem.OperatingData.Monthly[i].fQ_w_outg = theGenerator.fQ_w_outg_HP[i];
                            DHWSystem.OperatingData.Monthly[i].fQ_w_outg = Math.Max(DHWSystem.OperatingData.Monthly[i].fQ_w_outg, 0);
                        }
                    }
                }
                // Final result sums for the DHW unit after all generator stages.
                DHWSystem.ResultsEnergy.AddUp();

            } // foreach( P8DHWGenerationUnit DHWSystem in pBuilding.UnitDHW.Values )
        } // CalcDHWGenerationUnit_StorageAndEnvironmental  

        /// <summary>
        /// Fills pAmbient.ftheta_i for twelve months according to the ambient type. bPipesDHW
        /// matters only for ENVIRONMENTAL, where it forces the pipe value 13.
        /// </summary>
        protected internal override void CalcAmbientTemperature(DIN18599Building pBuilding, P0AmbientTemperature pAmbient, bool bPipesDHW)
        {
            switch (pAmbient.enumAmbientType)
            {
                // environment, e.g. air or reference temperature
                case P0AmbientTypeEnumerationType.ENVIRONMENTAL:

                    for (short i = 0; i < 12; i++)
                    {
                        if (bPipesDHW)
                        {
                            pAmbient.ftheta_i[i] = 10 + 3; //Own laying
                        }
                        else
                        {
                            // The 14.9999f limit lets an outside temperature of 15 count as warm
                            // even when the float is stored slightly below 15.
                            if (pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures[i] >= 14.9999f) // rounding error
                            {
                                pAmbient.ftheta_i[i] = 20 + 2;  //Heated, external
                            }
                            else
                            {
                                pAmbient.ftheta_i[i] = 10 + 3; //Own laying
                            }
                        }
                    }
                    break;

                // zone average
                case P0AmbientTypeEnumerationType.ZONE_AVERAGE:
                    // Starts from Reset_theta_i and adds each zone's temperature weighted by its
                    // fA_NGF, then divides by the summed area.
                    pAmbient.Reset_theta_i();
                    float scale = 0;
                    foreach (string theZoneID in (pAmbient as P0AmbientZone).AmbientZone)
                    {
                        P0Zone theZone = pBuilding.GetZone(theZoneID);
                        // Zone IDs that GetZone does not resolve are skipped and add no area.
                        if (theZone != null)
                        {
                            scale += theZone.ResultsParameterZone.fA_NGF;

                            for (short i = 0; i < 12; i++)
                            {
                                float from2018 = 0;
                                // The zone's temperature is chosen by its conditioning: heated
                                // only uses the heating balance, cooled only uses the cooling
                                // balance.
                                if (theZone.ResultsParameterZone.IsHeated && !theZone.ResultsParameterZone.IsCooled)
                                {
                                    from2018 = theZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.ftheta_i;
                                }
                                else if (!theZone.ResultsParameterZone.IsHeated && theZone.ResultsParameterZone.IsCooled)
                                {
                                    from2018 = theZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_nutz.ftheta_i;
                                }
                                else if ((theZone.ResultsParameterZone.IsHeated && theZone.ResultsParameterZone.IsCooled))
                                {

                                    // A zone that is both heated and cooled takes, month by month,
                                    // the temperature of whichever balance has the larger t_x.
                                    if (theZone.P2Results.Q_h_b_a.t_x[i] > theZone.P2Results.Q_c_b_a.t_x[i])
                                        from2018 = theZone.P2Results.Q_h_b_a.Q_b_mth[i].Q_b_nutz.ftheta_i;
                                    else
                                        from2018 = theZone.P2Results.Q_c_b_a.Q_b_mth[i].Q_b_nutz.ftheta_i;
                                }
                                else if (!theZone.ResultsParameterZone.IsHeated && !theZone.ResultsParameterZone.IsCooled)
                                {
                                    // A zone that is neither heated nor cooled uses theta_u_h for
                                    // the month.
                                    from2018 = theZone.P2Results.Theta_u_h.theta_u_h[i].fValue;
                                }
                                else
                                {
                                    from2018 = 13;
                                }

                                pAmbient.ftheta_i[i] += theZone.ResultsParameterZone.fA_NGF * from2018;
                            }
                        }
                    }

                    // Example: 100 at 20 and 50 at 14 sum to 2700 over an area of 150, giving 18.
                    // With a total area of 0 the sums stay undivided.
                    if (scale > 0)
                    {
                        for (short i = 0; i < 12; i++)
                        {
                            pAmbient.ftheta_i[i] = pAmbient.ftheta_i[i] / scale;
                        }
                    }
                    break;

                // cellar in a heated building
                case P0AmbientTypeEnumerationType.CELLAR:

                // between DHW conditioned and eventually unconditioned zone
                case P0AmbientTypeEnumerationType.UNCHANGED_INTERNAL:

                    for (short i = 0; i < 12; i++)
                    {
                        // A cellar and the unchanged-internal case both get 20 in every month.
                        pAmbient.ftheta_i[i] = 20.0f;
                    }
                    break;

                case P0AmbientTypeEnumerationType.COLD:
                case P0AmbientTypeEnumerationType.UNCONDITIONED:
                // COLD, UNCONDITIONED and any other type keep whatever ftheta_i already holds.
                default:
                    break;
            }
        } // CalcAmbientTemperature


        // CalcHeatGenerationUnit_StorageAndEnvironmental calculates the solar systems and heat pumps
        // of the heating and hot-water units and the CHP units of the heating units and hands the
        // other generators the heat they leave; calculated again on that rest, their output,
        // electricity and environmental heat were those of the rest.
        protected internal override bool GeneratorCalculatedBeforeGeneration(P58HeatGeneratorComponent pGenerator, P58GenerationUnit pUnit = null)
        {
            // && binds tighter than ||, so the unit check applies only to MICRO_CHP. A solar or
            // heat-pump generator counts in any unit, while a CHP counts only when pUnit is a
            // P5HeatGenerationUnit, and never with the default null.
            return pGenerator.enumGenerationType == P58GenerationTypeEnum.SOLAR || pGenerator is P58HeatGeneratorHeatPumpComponent || pGenerator is P6HeatGeneratorHeatPumpComponent
                || pGenerator.enumGenerationType == P58GenerationTypeEnum.MICRO_CHP && pUnit is P5HeatGenerationUnit;
        }

        /// <summary>
        /// A negative fShareHeatingByRV_design marks a zone whose share of heating by RV must be
        /// derived. The pre-calculation runs only when such a zone and an RV heat pump without
        /// electric reheating both exist.
        /// </summary>
        protected internal override void CheckForRVHeatPumps(DIN18599Building pBuilding)
        {
            bool bExistUnlinkedRVHeatPump = false;
            bool bExistZoneNotHeatedByRV = false;
            foreach (P5HeatGenerationUnit theUnit in pBuilding.UnitHeating.Values)
            {
                foreach (P58HeatGeneratorComponent generator in theUnit.Generators)
                {
                    if (generator is P6HeatGeneratorHeatPumpComponent && !((P6HeatGeneratorHeatPumpComponent)generator).bReheatingElectric)
                    {
                        bExistUnlinkedRVHeatPump = true;
                    }
                }
            }
            foreach (P0Zone theZone in pBuilding.Zones.Values)
            {
                if (theZone.ZoneVentilation.fShareHeatingByRV_design < -0.0001)
                {
                    bExistZoneNotHeatedByRV = true;
                }
                else
                {
                    // Zones with a given design share use it directly as the working share.
                    theZone.ZoneVentilation.fShareHeatingByRV = theZone.ZoneVentilation.fShareHeatingByRV_design;
                }
            }

            foreach (P5HeatWaterCircuit theCircuit in pBuilding.CircuitHeatWater.Values)
            {
                foreach (P5HeatEmissionComponent theEmitter in theCircuit.Emissions)
                {
                    // Remaining heat from any earlier run is cleared on every heat-water emitter
                    // before a possible pre-calculation fills it again.
                    theEmitter.fQ_h_outg_remaining.Reset();
                }
            }

            if (bExistZoneNotHeatedByRV && bExistUnlinkedRVHeatPump)
            {
                PreCalculateRVHeatPumps(pBuilding);
            }
        }

        protected internal override void PreCalculateRVHeatPumps(DIN18599Building pBuilding)
        {

            // Starts from reset data, so this full pass does not add onto results of an earlier
            // one.
            base.ResetData(pBuilding);

            foreach (P0Zone theZone in pBuilding.Zones.Values)
            {
                if (theZone.ZoneVentilation.fShareHeatingByRV_design < -0.0001)
                {
                    // Undetermined zones start with share 1, so the first pass assumes RV covers
                    // all of their heating.
                    theZone.ZoneVentilation.fShareHeatingByRV = 1;
                }
            }


            this.m_CalculatorOperatingData.CollectSystemConfiguration(pBuilding);

            // The circuits are calculated before the generation units, which draw their demand
            // from them.
            base.CalcCircuitHeatAirRV(pBuilding, true);
            base.CalcResidentialVentilationUnit(pBuilding);
            base.CalcDHWCircuit(pBuilding, true);
            base.CalcHeatingCircuit(pBuilding, true);
            base.CalcHeatingCircuitAC(pBuilding, true);
            base.CalcHeatingCircuitChiller(pBuilding, true);
            base.CalcHeatingCircuitRV(pBuilding, true);

            // DHW runs before heating, so the heating pass can split storage losses and book solar
            // yield on DHW values already set. Both finish before the two generation steps.
            this.CalcDHWGenerationUnit_StorageAndEnvironmental(pBuilding);
            this.CalcHeatGenerationUnit_StorageAndEnvironmental(pBuilding);
            base.CalcDHWGenerationUnit_Generation(pBuilding);

            base.CalcHeatGenerationUnit_Generation(pBuilding, false);

            //first loop for heat pumps without electric reheat
            P0MonthlyValue DailyLoad = new P0MonthlyValue();
            foreach (P5HeatGenerationUnit heat in pBuilding.UnitHeating.Values)
            {
                foreach (P58HeatGeneratorComponent generator in heat.Generators)
                {
                    if (generator is P6HeatGeneratorHeatPumpComponent)
                    {
                        P6HeatGeneratorHeatPumpComponent theGenerator = (P6HeatGeneratorHeatPumpComponent)generator;
                        // Only RV heat pumps without electric reheating that leave heat uncovered
                        // over the year are evaluated.
                        if (!theGenerator.bReheatingElectric && theGenerator.fQ_h_outg_remaining.fValue > 0)
                        {

                            if (theGenerator.LinkedStaticEmission != null)
                            {
                                // The monthly remaining heat is copied to the linked static
                                // emitter, which must cover it.
                                theGenerator.LinkedStaticEmission.fQ_h_outg_remaining.ImportFloatArray(theGenerator.fQ_h_outg_remaining.fValues);
                                // The zone's share becomes the covered fraction: 2000 remaining of
                                // an fQ_outg_h_g of 8000 gives 1 - 0.25 = 0.75.
                                pBuilding.GetZone(theGenerator.LinkedStaticEmission.strIDLink).ZoneVentilation.fShareHeatingByRV = 1 - theGenerator.fQ_h_outg_remaining.fValue / theGenerator.fQ_outg_h_g.fValue;
                            }
                            else
                            {
                                if (theAdditionalInterfaces.theEvents != null)
                                {
                                    // Without a linked static emitter, warning
                                    // P58_Calculator_Warning_0003 is raised with code 30, and only
                                    // when an event sink is present.
                                    theAdditionalInterfaces.theEvents.TriggerWarning(pBuilding.strObjectID, theGenerator.strObjectID, theGenerator.strName, 30, "P58_Calculator_Warning_0003", "Wärmepumpe: monovalenter Betrieb reicht nicht aus, es ist eine Nachheizung vorzusehen, oder eine Verknüpfung mit einer statischen Übergabe.");
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
