using System;
using System.Linq;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P1Navigator;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P7Cooling;
using BeldeRen;
using CircuitType = DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType;
using HumidificationSystem = DIN18599DataModel.DIN18599Enumerations.P3Enums.HumidificationSystem;

namespace DIN18599P7Calculator
{
    /// <summary>
    ///     Hauptklasse fuer die Kuehlung.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class P7Calculator : IDIN18599P7Calculator
    {
#if DEBUG
        /// <summary>
        ///     FÃŒr automatischen Test
        /// </summary>
        public void CalculateCoolingACSystem(DIN18599Building pBuilding)
        {
            CalculateCoolingACSystem(pBuilding, true, true);
        }
#endif
        /// <summary>
        ///     Hauptmethode fÃŒr die Kuehlung.
        /// </summary>
        public void CalculateCoolingACSystem(DIN18599Building pBuilding, bool pFirstIteration, bool pLastIteration)
        {
            ResetData(pBuilding);

            m_CalculatorOperatingData.CollectSystemConfiguration(pBuilding);
            m_CalculatorOperatingData.TransferHeatingAndCoolingPower(pBuilding);

            CalcAirCircuit(pBuilding, pFirstIteration);
            m_CalculatorOperatingData.TransferHeatingAndCoolingPower(pBuilding);

            // Berechnung AC-Systemeinheit
            CalcACSystemUnit(pBuilding);
            // Kreislauf K0
            CalcCoolingRVCircuit(pBuilding, pFirstIteration);
            // Kreislauf K1
            CalcColdWaterCircuit(pBuilding, pFirstIteration);

            #region Zwischenwerte fÃŒr den Gleichzeitigkeitsgrad ermÃŒtteln und Ãbergeben

            //Gleichzeitigkeitsgradberechnung K2
            m_CalculatorOperatingData.TransferCoolingParameter(pBuilding);

            #endregion Zwischenwerte fÃŒr den Gleichzeitigkeitsgrad ermÃŒtteln und Ãbergeben

            // Kreislauf 2
            CalcColdWaterForACCircuit(pBuilding, pFirstIteration);

            #region ErtragskÃ€lteerzeugereinheit

            // Berechnung K
            CalcColdGenerationUnit(pBuilding);

            #endregion ErtragskÃ€lteerzeugereinheit
        }

        /// <summary>
        ///     Kalkuliere den Kreislauf 0. Luftkuehler etc. fuer raumlufttechnische Anlagen.
        ///     Waehrend des ersten Kalkulationsschrittes (pFirstIteration == true) werden die Luftvolumenstroeme im Kreislauf K14
        ///     gleich gesetzt
        ///     Waehrend des letzten Kalkulationsschrittes muessen auch die Leistungen im Kreislauf K14 den Zonen zu geordnet
        ///     werden.
        /// </summary>
        protected internal virtual void CalcCoolingRVCircuit(DIN18599Building pBuilding, bool pFirstIteration)
        {
        }

        /// <summary>
        ///     Berechne den Kreislauf K14. Luftseitige Aggregate.
        /// </summary>
        protected internal void CalcAirCircuit(DIN18599Building pBuilding, bool pFirstIteration)
        {
            foreach (P7AirCircuit circuit in pBuilding.CircuitAir.Values)
            {
                // Berechne die Betriebsdaten eines Kreislaufes.
                // Dazu benoetigst du die Verknuepfung zwischen Zonen (auch Gruppen) und
                // Emissionen. Man muss jedem Emitter ein Teil eines Kreislaufes zuordnen
                // Dazu muss die Relation Zone - Emitter schon verfuegbar sein.
                foreach (P7EmissionComponent emission in circuit.Emissions)
                {
                    m_CalculatorOperatingData
                        .CalcOperatingData(emission, pBuilding, pFirstIteration, circuit, null);
                }
                //Berechne die Hilfsenergie
                //FÃŒr den Kreislauf $$HeizungPumpen$$ muÃ dieses vor der Pumpenberechnung erfolgen, da die
                //notwenige Energie vom Heizkreislauf bekannt sein muss, wennn gerechnet wird:
                CalcCircuit(circuit, pBuilding);
                circuit.ResultsEnergy.AddUp();
                circuit.ResultsEnergy.AddUpMonth();
                circuit.AddUp();
            }
        }

        /// <summary>
        ///     Kalkuliere den Kreislauf K2. Fluessigke(kalt) VL und RL (separat und zusammen) + moegliche Ventilatoren.
        /// </summary>
        protected internal void CalcColdWaterCircuit(DIN18599Building pBuilding, bool pFirstIteration)
        {
            foreach (P7ColdWaterCircuit circuit in pBuilding.CircuitColdWater.Values)
            {
                // Berechne die Betriebsdaten eines Kreislaufes.
                // Dazu benoetigst du die Verknuepfung zwischen Zonen (auch Gruppen) und
                // Emissionen. Man muss jedem Emitter ein Teil eines Kreislaufes zuordnen
                // Dazu muss die Relation Zone - Emitter schon verfuegbar sein.
                foreach (P7EmissionComponent emitter in circuit.Emissions)
                {
                    m_CalculatorOperatingData
                        .CalcOperatingData(emitter, pBuilding, pFirstIteration, null as P7AirCircuit, null);
                }
                //Berechne die Hilfsenergie
                //FÃŒr den Kreislauf $$HeizungPumpen$$ muÃ dieses vor der Pumpenberechnung erfolgen, da die
                //notwenige Energie vom Heizkreislauf bekannt sein muss, wennn gerechnet wird:
                CalcCircuit(circuit, pBuilding);

                foreach (P7EmissionComponent emission in circuit.Emissions)
                {
                    // HfE Berechnung
                    m_CalculatorCircuits.CalculateEmissionFanColdWater(emission, circuit.OperatingData, pBuilding);

                    for (short i = 0; i < 12; i++)
                    {
                        circuit.ResultsEnergy.Monthly[i].fQ_c_aux.ce_aux += emission.ResultsEnergyCold.fQ_x_aux[i];
                    }
                    emission.Ambient = new P0AmbientZone();
                    emission.Ambient.AmbientZone.Add(emission.strIDLink);
                    AddUpSinksAndSourcesZone(pBuilding, emission.Ambient, emission.ResultsEnergyCold, circuit.enCircuitType, "ce");
                }

                foreach (P7DistributionWithPump distribution in circuit.Distributions)
                {
                    foreach (P7CircuitPumpComponent pump in distribution.Pumps)
                    {
                        // Hilfsenergie
                        m_CalculatorCircuits
                            .CalculatePump(pump, circuit.OperatingData, pBuilding, pBuilding.IsReferenceBuilding, pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo);
                        for (short i = 0; i < 12; i++)
                        {
                            distribution.ResultsEnergyCold.fQ_x_aux[i] += pump.fQ_Z_d_aux[i];
                        }
                        // Aufsummierung fuer die Monatswerte
                        for (short i = 0; i < 12; i++)
                        {
                            circuit.ResultsEnergy.Monthly[i].fQ_c_aux.d_aux += pump.fQ_Z_d_aux[i];
                        }
                    }
                }

                circuit.ResultsEnergy.AddUp();
                circuit.ResultsEnergy.AddUpMonth();
                circuit.AddUp();
            }
        }

        /// <summary>
        ///     Berechne die Kreislauefe k3 + k4. Kaltumwaelzpumpen.
        /// K3 AC-Kaeltekreise
        /// K4 RV-Kaeltekreise
        /// FÃŒr den K14 gibt es keine Pumpen
        /// </summary>
        protected internal void CalcColdWaterForACCircuit(DIN18599Building pBuilding, bool pFirstIteration)
        {
            // Die normalen
            foreach (P7ColdWaterForACCircuit circuit in pBuilding.CircuitColdWaterAC.Values)
            {
                // Berechne die Betriebsdaten eines Kreislaufes.
                // Dazu benoetigst du die Verknuepfung zwischen Zonen (auch Gruppen) und
                // Emissionen. Man muss jedem Emitter ein Teil eines Kreislaufes zuordnen
                // Dazu muss die Relation Zone - Emitter schon verfuegbar sein.
                foreach (P7EmissionComponent emitter in circuit.Emissions)
                {
                    m_CalculatorOperatingData
                        .CalcOperatingData(emitter, pBuilding, pFirstIteration, null as P7AirCircuit, null);
                }
                //Berechne die Hilfsenergie
                //FÃŒr den Kreislauf $$HeizungPumpen$$ muÃ dieses vor der Pumpenberechnung erfolgen, da die
                //notwenige Energie vom Heizkreislauf bekannt sein muss, wennn gerechnet wird:
                CalcCircuit(circuit, pBuilding);

                foreach (P7DistributionWithPump distribution in circuit.Distributions)
                {
                    foreach (P7CircuitPumpComponent pump in distribution.Pumps)
                    {
                        // Hilfsenergie
                        m_CalculatorCircuits
                            .CalculatePump(pump, circuit.OperatingData, pBuilding, pBuilding.IsReferenceBuilding, pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo);
                        for (short i = 0; i < 12; i++)
                        {
                            distribution.ResultsEnergyCold.fQ_x_aux[i] += pump.fQ_Z_d_aux[i];
                        }
                        // Aufsummierung fuer die Monatswerte
                        for (short i = 0; i < 12; i++)
                        {
                            circuit.ResultsEnergy.Monthly[i].fQ_c_ac_aux.d_aux += pump.fQ_Z_d_aux[i];
                        }
                    }
                }
                circuit.ResultsEnergy.AddUp();
                circuit.ResultsEnergy.AddUpMonth();
                circuit.AddUp();
            }
        }

        /// <summary>
        ///     Hile- und Verlustenergieberechnung fuer die Kreislaeufe, die immer gleich sind.
        ///     Kreislaeufe K3 + K4 sowie K14
        /// </summary>
        protected internal void CalcCircuit(P7Circuit pCircuit, DIN18599Building pBuilding)
        {
            // Verlustberechnung der Emissions
            foreach (P7EmissionComponent emission in pCircuit.Emissions)
            {
                // Kreislauftemperaturen transferieren
                emission.OperatingData.ftheta_VL = pCircuit.ftheta_VL;
                emission.OperatingData.ftheta_RL = pCircuit.ftheta_RL;

                // Berechne die Anforderungszeit der Heiz/Kuehlgeneratoren
                m_CalculatorOperatingData
                    .Calculate_DemandTimeCoils(emission.OperatingData, pCircuit.enCircuitType); //nach DIN

                m_CalculatorCircuits
                    .CalculateEmission(emission, pCircuit.OperatingData.Configuration.enumCoolingSystem, pBuilding);

                // Energien in den Kreislauf uebertragen
                for (short i = 0; i < 12; i++)
                {
                    CircuitType circuittype = pCircuit.enCircuitType;
                    switch (circuittype)
                    {
                        case CircuitType.CoolingColdWaterSupplyAndReturn:
                        {
                            var cir = (P7ColdWaterCircuit)pCircuit;
                            cir.ResultsEnergy.Monthly[i].fQ_c.ce += emission.ResultsEnergyCold.fQ_x[i];
                            cir.ResultsEnergy.Monthly[i].fQ_c_aux.ce_aux += emission.ResultsEnergyCold.fQ_x_aux[i];
                                // Aufsummierung fuer die Monatswerte
                        }
                            break;
                        case CircuitType.HeatingAndCoolingAirCirculationSystem:
                        {
                            var cir = (P7AirCircuit)pCircuit;
                            cir.ResultsEnergy.Monthly[i].fQ_vh.ce += emission.ResultsEnergyHeat.fQ_x[i];
                            cir.ResultsEnergy.Monthly[i].fQ_vc.ce += emission.ResultsEnergyCold.fQ_x[i];
                        }
                            break;
                        case CircuitType.CoolingColdWaterForAirConditioningSupplyAndReturn:
                        {
                            var cir = (P7ColdWaterForACCircuit)pCircuit;
                            cir.ResultsEnergy.Monthly[i].fQ_c_ac.ce += emission.ResultsEnergyCold.fQ_x[i];
                            cir.ResultsEnergy.Monthly[i].fQ_c_ac_aux.ce_aux += emission.ResultsEnergyCold.fQ_x_aux[i];
                                // Aufsummierung fuer die Monatswerte
                        }
                            break;
                        case CircuitType.HeatingAndCoolingRVAirSystem:
                        {
                            var cir = (P6CoolingCircuit)pCircuit;
                            cir.ResultsEnergy.Monthly[i].fQ_c_rc.ce += emission.ResultsEnergyCold.fQ_x[i];
                        }
                            break;
                    }
                }
                if (pCircuit.enCircuitType == CircuitType.HeatingAndCoolingAirCirculationSystem)
                {
                    // Zuordnung von Emissionsverlusten zu Wechselwirkungsbilanzen.
                    SinksAndSourcesAirEmission(pCircuit, pBuilding, emission);
                }
                // Betriebsvariablen in den Kreislauf transferieren
                m_CalculatorOperatingData.CalcOperatingData(pCircuit.OperatingData, emission.OperatingData, 1, pBuilding);
                    // Die Emissionen alle auf den Kreislauf addieren
            }
            // Berechne den Ausnutzungsgrad der Verteilung (DIN 437.1.8)
            m_CalculatorOperatingData.Calculate_ffNutz(pCircuit, pBuilding);

            // Jetzt werden die Verlustenergien aufsummiert
            for (short i = 0; i < 12; i++)
            {
                CircuitType circuittype = pCircuit.enCircuitType;
                switch (circuittype)
                {
                    case CircuitType.CoolingColdWaterSupplyAndReturn:
                    {
                        var cir = (P7ColdWaterCircuit)pCircuit;
                        // Nutzenergie inkl Ausnutzungsgrad
                        cir.ResultsEnergy.Monthly[i].fQ_c.b += cir.OperatingData.Monthly[i].fQ_c_b;
                        cir.ResultsEnergy.Monthly[i].fQ_c.s = 0;
                    }
                        break;
                    case CircuitType.CoolingColdWaterForAirConditioningSupplyAndReturn:
                    {
                        var cir = (P7ColdWaterForACCircuit)pCircuit;
                        // Nutzenergie inkl Ausnutzungsgrad
                        cir.ResultsEnergy.Monthly[i].fQ_c_ac.b += cir.OperatingData.Monthly[i].fQ_c_ac_b;
                        cir.ResultsEnergy.Monthly[i].fQ_c_ac.s = 0;
                    }
                        break;
                    case CircuitType.HeatingAndCoolingAirCirculationSystem:
                    {
                        var cir = (P7AirCircuit)pCircuit;
                        // Nutzenergie inkl Ausnutzungsgrad
                        cir.ResultsEnergy.Monthly[i].fQ_vh.b += cir.OperatingData.Monthly[i].fQ_h_ac_b;
                        cir.ResultsEnergy.Monthly[i].fQ_vc.b += cir.OperatingData.Monthly[i].fQ_c_ac_b;
                    }
                        break;
                    case CircuitType.HeatingAndCoolingRVAirSystem:
                    {
                        var cir = (P6CoolingCircuit)pCircuit;
                        // Nutzenergie inkl Ausnutzungsgrad
                        cir.ResultsEnergy.Monthly[i].fQ_c_rc.b += cir.OperatingData.Monthly[i].fQ_c_b;
                    }
                        break;
                }
            }

            //FÃŒr alle Emissionen Veteilungen berechnen, Energien aufsumieren auf den Kreislauf
            foreach (P7Distribution distribution in pCircuit.Distributions)
            {
                if (pCircuit.enCircuitType == CircuitType.HeatingAndCoolingRVAirSystem && pCircuit.Emissions.Count > 0)
                {
                    // Sonderregel fuer RV-Anlagen; Systemtyp wird auf den Emissionstyp gemappt.
                    var p7EmissionComponent = pCircuit.Emissions[0] as P7EmissionComponent;
                    pCircuit.OperatingData.Configuration.enumSystemType =
                        (p7EmissionComponent.Emission as P6CoolingEmission).enumCoolingEmissionType;
                }

                m_CalculatorCircuits.CalculateDistribution(distribution, pCircuit.OperatingData);
                for (short i = 0; i < 12; i++)
                {
                    CircuitType circuittype = pCircuit.enCircuitType;
                    switch (circuittype)
                    {
                        case CircuitType.CoolingColdWaterSupplyAndReturn:
                        {
                            var cir = (P7ColdWaterCircuit)pCircuit;
                            // Energien in den Kreislauf uebertragen
                            cir.ResultsEnergy.Monthly[i].fQ_c.d += distribution.ResultsEnergyCold.fQ_x[i];
                        }
                            break;
                        case CircuitType.CoolingColdWaterForAirConditioningSupplyAndReturn:
                        {
                            var cir = (P7ColdWaterForACCircuit)pCircuit;
                            // Energien in den Kreislauf uebertragen
                            cir.ResultsEnergy.Monthly[i].fQ_c_ac.d += distribution.ResultsEnergyCold.fQ_x[i];
                        }
                            break;
                        case CircuitType.HeatingAndCoolingAirCirculationSystem:
                        {
                            var cir = (P7AirCircuit)pCircuit;
                            // Energien in den Kreislauf uebertragen
                            cir.ResultsEnergy.Monthly[i].fQ_vh.d += distribution.ResultsEnergyHeat.fQ_x[i];
                            cir.ResultsEnergy.Monthly[i].fQ_vc.d += distribution.ResultsEnergyCold.fQ_x[i];
                        }
                            break;
                        case CircuitType.HeatingAndCoolingRVAirSystem:
                        {
                            var cir = (P6CoolingCircuit)pCircuit;
                            // Energien in den Kreislauf uebertragen
                            cir.ResultsEnergy.Monthly[i].fQ_c_rc.d += distribution.ResultsEnergyCold.fQ_x[i];
                            cir.ResultsEnergy.Monthly[i].fQ_c_rc_aux.d_aux +=
                                distribution.ResultsEnergyCold.fQ_x_aux[i];
                                // Aufsummierung fuer die Monatswerte
                        }
                            break;
                    }
                }
                switch (pCircuit.enCircuitType)
                {
                    case CircuitType.CoolingColdWaterSupplyAndReturn:
                        AddUpSinksAndSourcesZone(pBuilding, distribution.AmbientZone, distribution.ResultsEnergyCold, distribution.enCircuitType, "cd");
                        break;
                    case CircuitType.HeatingAndCoolingAirCirculationSystem:
                        AddUpSinksAndSourcesZone(pBuilding, distribution.AmbientZone, distribution.ResultsEnergyCold, distribution.enCircuitType, "cd");
                        AddUpSinksAndSourcesZone(pBuilding, distribution.AmbientZone, distribution.ResultsEnergyHeat, distribution.enCircuitType, "hd");
                        break;
                    case CircuitType.CoolingColdWaterForAirConditioningSupplyAndReturn:
                        break;
                    case CircuitType.HeatingAndCoolingRVAirSystem:
                        break;
                }
            }
            // Alles auf den Kreislauf jetzt aufsummieren
            switch (pCircuit.enCircuitType)
            {
                case CircuitType.CoolingColdWaterSupplyAndReturn:
                {
                    var cir = (P7ColdWaterCircuit)pCircuit;
                    cir.ResultsEnergy.AddUp();
                    for (short i = 0; i < 12; i++)
                    {
                        cir.ResultsEnergy.Monthly[i].fQ_c.outg = cir.ResultsEnergy.Monthly[i].fValue;
                        cir.OperatingData.Monthly[i].fQ_x_outg = cir.ResultsEnergy.Monthly[i].fQ_c.outg;
                    }
                    cir.ResultsEnergy.AddUpMonth();
                    cir.OperatingData.AddUpMonth();
                }
                    break;
                case CircuitType.CoolingColdWaterForAirConditioningSupplyAndReturn:
                {
                    var cir = (P7ColdWaterForACCircuit)pCircuit;
                    cir.ResultsEnergy.AddUp();
                    for (short i = 0; i < 12; i++)
                    {
                        cir.ResultsEnergy.Monthly[i].fQ_c_ac.outg = cir.ResultsEnergy.Monthly[i].fValue;
                        cir.OperatingData.Monthly[i].fQ_x_outg = cir.ResultsEnergy.Monthly[i].fQ_c_ac.outg;
                    }
                    cir.ResultsEnergy.AddUpMonth();
                    cir.OperatingData.AddUpMonth();
                }
                    break;
                case CircuitType.HeatingAndCoolingAirCirculationSystem:
                {
                    var cir = (P7AirCircuit)pCircuit;
                    for (short i = 0; i < 12; i++)
                    {
                        float qinternc = cir.ResultsEnergy.Monthly[i].fQ_vh.ce + cir.ResultsEnergy.Monthly[i].fQ_vh.d;
                        cir.OperatingData.Monthly[i].fQ_h_ac_b += qinternc;
                        foreach (P0ZoneRelation zonerelation in cir.OperatingData.ZoneRelationAir)
                        {
                            if (cir.ResultsEnergy.Monthly[i].fQ_vh.b > 0)
                            {
                                zonerelation.fEnergyUse_h_ac[i] = zonerelation.fEnergyUse_h[i] +
                                                                  ((qinternc * zonerelation.fEnergyUse_h[i]) /
                                                                   cir.ResultsEnergy.Monthly[i].fQ_vh.b);
                                    // Anteilmaessige Aufteilung auf die An- und verbundenen Zonen
                            }
                        }
                        cir.ResultsEnergy.Monthly[i].fQ_m_ac.b += cir.OperatingData.Monthly[i].fQ_m_ac_b;
                        cir.ResultsEnergy.Monthly[i].fQ_m_ac.ce = 0;
                        cir.ResultsEnergy.Monthly[i].fQ_m_ac.d = 0;
                    }
                    cir.ResultsEnergy.AddUp();

                    for (short i = 0; i < 12; i++)
                    {
                        cir.ResultsEnergy.Monthly[i].fQ_m_ac.outg = cir.ResultsEnergy.Monthly[i].fValue;
                    }
                    cir.ResultsEnergy.AddUpMonth();

                    for (short i = 0; i < 12; i++)
                    {
                        float qinc = cir.ResultsEnergy.Monthly[i].fQ_vc.ce + cir.ResultsEnergy.Monthly[i].fQ_vc.d;
                        cir.OperatingData.Monthly[i].fQ_c_ac_b += qinc;
                        foreach (P0ZoneRelation zonerelation in cir.OperatingData.ZoneRelationAir)
                        {
                            if (cir.ResultsEnergy.Monthly[i].fQ_vc.b > 0)
                            {
                                zonerelation.fEnergyUse_c_ac[i] = zonerelation.fEnergyUse_c[i] +
                                                                  ((qinc * zonerelation.fEnergyUse_c[i]) /
                                                                   cir.ResultsEnergy.Monthly[i].fQ_vc.b);
                                    // Anteilmaessige Aufteilung auf die An- und verbundenen Zonen
                            }
                        }
                    }
                    cir.ResultsEnergy.AddUp();
                    cir.ResultsEnergy.AddUpMonth();
                }
                    break;
                case CircuitType.HeatingAndCoolingRVAirSystem:
                {
                    var cir = (P6CoolingCircuit)pCircuit;
                    cir.AddUp();
                    for (short i = 0; i < 12; i++)
                    {
                        cir.ResultsEnergy.Monthly[i].fQ_c_rc.outg = cir.ResultsEnergy.Monthly[i].fQ_c_rc.b
                                                                    * cir.OperatingData.ff_c_limit
                                                                    * cir.OperatingData.ff_c_part
                                                                    + cir.ResultsEnergy.Monthly[i].fQ_c_rc.ce
                                                                    + cir.ResultsEnergy.Monthly[i].fQ_c_rc.d
                                                                    + cir.ResultsEnergy.Monthly[i].fQ_c_rc.s;
                            // letztes Null
                        cir.OperatingData.Monthly[i].fQ_x_outg = cir.ResultsEnergy.Monthly[i].fQ_c_rc.outg;
                    }
                    cir.ResultsEnergy.AddUp();
                    cir.ResultsEnergy.AddUpMonth();
                }
                    break;
            }
        }

        /// <summary>
        ///     Gibt es eine Wechselwirkungsbilanz? -> Sinks & Sources zu der Bilanz addieren
        /// </summary>
        protected virtual void SinksAndSourcesAirEmission(P7Circuit pCircuit, DIN18599Building pBuilding,
            P7EmissionComponent emi)
        {
            emi.Ambient = new P0AmbientZone();
            emi.Ambient.AmbientZone.Add(emi.strIDLink);
            AddUpSinksAndSourcesZone(pBuilding, emi.Ambient, emi.ResultsEnergyHeat, pCircuit.enCircuitType, "ce");
        }

        /// <summary>
        ///     Kuehltechnik Kaeltluftbedarf, Ventilatorleistung, Energie zB Be und Entfeuchtungsgeraete
        /// </summary>
        protected internal void CalcACSystemUnit(DIN18599Building pBuilding)
        {
            foreach (P7ACSystemUnit unit in pBuilding.UnitAC.Values)
            {
                // Erfassen der Betriebsparameter des AC-Systems und Berechnung der Betriebstage.
                // Berechnen der Leistungsbezogenen Luftmengen.
                // Ãbertrage alles von den Klimageraeten (K14) in das AC-Unit AUF +
                // Gleichzeitigkeitsfaktor
                foreach (P0CircuitRelation cr in unit.OperatingData.CircuitRelationAir)
                {
                    P7AirCircuit circuit = pBuilding.GetCircuitAir(cr.strCircuitID);

                    m_CalculatorOperatingData.CalcOperatingData(unit.OperatingData, circuit.OperatingData, cr.fContribution, pBuilding);
                    for (short i = 0; i < 12; i++)
                    {
                        unit.ResultsEnergy.Monthly[i].fQ_vc.b +=
                            circuit.ResultsEnergy.Monthly[i].fQ_vc.b * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_vc.ce +=
                            circuit.ResultsEnergy.Monthly[i].fQ_vc.ce * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_vc.d +=
                            circuit.ResultsEnergy.Monthly[i].fQ_vc.d * cr.fContribution;
                        circuit.ResultsEnergy.AddUpMonth();
                    }
                    for (short i = 0; i < 12; i++)
                    {
                        unit.ResultsEnergy.Monthly[i].fQ_vh.b +=
                            circuit.ResultsEnergy.Monthly[i].fQ_vh.b * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_vh.ce +=
                            circuit.ResultsEnergy.Monthly[i].fQ_vh.ce * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_vh.d +=
                            circuit.ResultsEnergy.Monthly[i].fQ_vh.d * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_m_ac.ce +=
                            circuit.ResultsEnergy.Monthly[i].fQ_m_ac.ce * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_m_ac.d +=
                            circuit.ResultsEnergy.Monthly[i].fQ_m_ac.d * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_m_ac_aux.mh_f_aux +=
                            circuit.ResultsEnergy.Monthly[i].fQ_m_ac_aux.mh_f_aux * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_m_ac.b +=
                            circuit.ResultsEnergy.Monthly[i].fQ_m_ac.b * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_m_ac.outg +=
                            circuit.ResultsEnergy.Monthly[i].fQ_m_ac.outg * cr.fContribution;
                        circuit.ResultsEnergy.AddUpMonth();
                    }
                }

                m_CalculatorOperatingData.CalcOperatingData_OnlyConditionigByAC(unit.OperatingData, pBuilding);

                // Kreistemperaturen weitergeben und eventuell eine neue erzeugen.
                m_CalculatorACSystem.SetHeatCircuitTemperatures(unit);

                // Den Zuluftstrom ermitteln
                m_CalculatorACSystem.SetAirVolumeFlow(unit, pBuilding);

                // WÃ€rmerÃŒckgewinnung
                if (unit.enTypeHeatRecovery != DIN18599DataModel.DIN18599Enumerations.P3Enums.HeatRecovery.No)
                    m_CalculatorACSystem.CalculatePumpHeatRecovery(unit, pBuilding);
                // Wasserbefeuchtung
                if (unit.enTypeHumidification != HumidificationSystem.SteamHumidifier)
                {
                    m_CalculatorACSystem.CalculatePumpWaterMoistener(unit, pBuilding);
                }
                // Dampfbefeuchtung
                if (unit.enTypeHumidification == HumidificationSystem.SteamHumidifier)
                {
                    m_CalculatorACSystem.CalculateSteamMoistener(unit);
                }
                unit.ResultsEnergy.AddUp();
                unit.ResultsEnergy.AddUpMonth();
                unit.AddUp();
            }
        }

        /// <summary>
        ///     Kaelteerzeugereinheit berechnen.
        /// </summary>
        protected internal virtual void CalcColdGenerationUnit(DIN18599Building pBuilding)
        {
            float fzwInput;
            var pRatiosAC = new float[12];
            var pRatiosRVandNormal = new float[12];
            // Die zeitbezogenen Aufteilungsfaktoren berechnen


            foreach (P7ColdGenerationUnit unit in pBuilding.UnitCooling.Values)
            {
                // Betriebsdaten des AC-Systems zuweisen
                foreach (P0CircuitRelation cr in unit.OperatingData.CircuitRelationColdWater)
                {
                    P7ColdWaterCircuit circuit = pBuilding.GetCircuitColdWater(cr.strCircuitID);
                    m_CalculatorOperatingData.CalcOperatingData(unit.OperatingData, circuit.OperatingData, cr.fContribution, pBuilding);

                    m_CalculatorGeneration.GetGenerationParameterCircuit(circuit, unit, cr.fContribution, pBuilding);

                    for (short i = 0; i < 12; i++)
                    {
                        unit.ResultsEnergy.Monthly[i].fQ_c.ce += circuit.ResultsEnergy.Monthly[i].fQ_c.ce * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_c_aux.ce_aux += circuit.ResultsEnergy.Monthly[i].fQ_c_aux.ce_aux * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_c.d += circuit.ResultsEnergy.Monthly[i].fQ_c.d * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_c_aux.d_aux += circuit.ResultsEnergy.Monthly[i].fQ_c_aux.d_aux * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_c.b += circuit.OperatingData.Monthly[i].fQ_c_b * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_c.outg += circuit.ResultsEnergy.Monthly[i].fQ_c.outg * cr.fContribution;
                    }

                    //Winter- und Sommersummen der Monatswerte aufsichern
                    unit.ResultsEnergy.AddUp();
                    unit.ResultsEnergy.AddUpMonth();
                }


                foreach (P0CircuitRelation cr in unit.OperatingData.CircuitRelationColdWaterForAC)
                {
                    P7ColdWaterForACCircuit circuit = pBuilding.GetCircuitColdWaterForAC(cr.strCircuitID);
                    m_CalculatorOperatingData.CalcOperatingData(unit.OperatingData, circuit.OperatingData, cr.fContribution, pBuilding);

                    m_CalculatorGeneration.GetGenerationParameterCircuit(circuit, unit, cr.fContribution, pBuilding);

                    for (short i = 0; i < 12; i++)
                    {
                        unit.ResultsEnergy.Monthly[i].fQ_c_ac.ce += circuit.ResultsEnergy.Monthly[i].fQ_c_ac.ce * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_c_ac_aux.ce_aux += circuit.ResultsEnergy.Monthly[i].fQ_c_ac_aux.ce_aux * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_c_ac.d += circuit.ResultsEnergy.Monthly[i].fQ_c_ac.d * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_c_ac_aux.d_aux += circuit.ResultsEnergy.Monthly[i].fQ_c_ac_aux.d_aux * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_c_ac.b += circuit.OperatingData.Monthly[i].fQ_c_ac_b * cr.fContribution;
                        unit.ResultsEnergy.Monthly[i].fQ_c_ac.outg += circuit.ResultsEnergy.Monthly[i].fQ_c_ac.outg * cr.fContribution;
                    }

                    //Winter- und Sommersummen der Monatswerte aufsichern
                    unit.ResultsEnergy.AddUp();
                    unit.ResultsEnergy.AddUpMonth();
                }


                // Summe der Operating Daten die an den Generatoren haengen an die Einheit zuweisen
                m_CalculatorGeneration.GetGenerationParameterUnit(unit, 1, pBuilding); // Faktor 1 muss hier angesetzt werden

                // zeitbezogene Aufteilungsfaktoren für K und K01
                for (short i = 0; i < 12; i++)
                {
                    fzwInput = unit.ResultsEnergy.Monthly[i].fQ_c.outg + unit.ResultsEnergy.Monthly[i].fQ_c_ac.outg;
                    if (fzwInput > 0)
                    {
                        pRatiosRVandNormal[i] = unit.ResultsEnergy.Monthly[i].fQ_c.outg / fzwInput;
                        pRatiosAC[i] = unit.ResultsEnergy.Monthly[i].fQ_c_ac.outg / fzwInput;
                    }
                    unit.OperatingData.Monthly[i].ft_C_op = (float)Math.Max(unit.OperatingData.Monthly[i].ft_c_op,
                                                                     unit.OperatingData.Monthly[i].ft_c_ac_op);
                }

                // Berechne die Verluste der Generatoren
                foreach (P7ColdGeneratorComponent component in unit.Generators)
                {
                    component.Generator.fWaterOutletTemperature = unit.ftheta_VL;
                    m_CalculatorGeneration.CalculateGeneration(component, unit.OperatingData, unit);
                    // Die Zeit bezogenen Verluste aufsumieren
                    for (short i = 0; i < 12; i++)
                    {
                        float grenz;
                        // nicht aendern, hier wirklich Endenergie notwendig.
                        if (unit.OperatingData.Configuration.enumChiller == 1)
                        {
                            grenz = component.fQ_C_f_therm[i];
                        }
                        else
                        {
                            grenz = component.fQ_C_f_elektr[i];
                        }

                        unit.ResultsEnergy.Monthly[i].fQ_c.f += grenz * pRatiosRVandNormal[i];
                        unit.ResultsEnergy.Monthly[i].fQ_c_ac.f += grenz * pRatiosAC[i];
                        unit.ResultsEnergy.Monthly[i].fQ_c_aux.g_aux += component.fQ_C_f_R_elektr[i] *
                                                                        pRatiosRVandNormal[i];
                        unit.ResultsEnergy.Monthly[i].fQ_c_ac_aux.g_aux += component.fQ_C_f_R_elektr[i] * pRatiosAC[i];
                        unit.ResultsEnergy.Monthly[i].fQ_c.reg = Math.Max(0,
                                                                          unit.ResultsEnergy.Monthly[i].fQ_c.outg -
                                                                          unit.ResultsEnergy.Monthly[i].fQ_c.f);
                        unit.ResultsEnergy.Monthly[i].fQ_c_ac.reg = Math.Max(0,
                                                                             unit.ResultsEnergy.Monthly[i].fQ_c_ac.outg -
                                                                             unit.ResultsEnergy.Monthly[i].fQ_c_ac.f);
                    }
                    unit.OperatingData.fQdot_R_outg += component.fQdot_R_outg;
                }

                // Temperaturen der Primameerkreispumpen ermitteln
                unit.OperatingData.ftheta_VL = unit.ftheta_VL;
                unit.OperatingData.ftheta_RL = unit.ftheta_RL;
                // Berechne Pumpen im waermeseitigen Primaerkreislauf der Waermepumpe
                foreach (P7CircuitPumpComponent pump in unit.PrimaryCircuitPumps)
                {
                    pump.enCircuitType = CircuitType.PrimaryCircuitOfChiller;
                    m_CalculatorCircuits.CalculatePump(pump, unit.OperatingData, pBuilding, pBuilding.IsReferenceBuilding, pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo);
                    for (short i = 0; i < 12; i++)
                    {
                        unit.fQ_d_aux_PRI[i] += pump.fQ_Z_d_aux[i];
                        unit.fQ_d_aux_PRI_a += pump.fQ_Z_d_aux[i];
                        unit.ResultsEnergy.Monthly[i].fQ_c_aux.g_aux += pump.fQ_Z_d_aux[i] * pRatiosRVandNormal[i];
                        unit.ResultsEnergy.Monthly[i].fQ_c_ac_aux.g_aux += pump.fQ_Z_d_aux[i] * pRatiosAC[i];
                    }
                }
                // Betriebswerte uebertragen (Pumpen im Ruekkuehlkreis)
                unit.OperatingData.ftheta_VL = unit.ftheta_VL_RKK;
                unit.OperatingData.ftheta_RL = unit.ftheta_RL_RKK;
                // Ruekkuehlkreispumpen berechnen
                foreach (P7CircuitPumpComponent pump in unit.RecoolingCircuitPumps)
                {
                    pump.enCircuitType = CircuitType.RecoolingCircuitOfChiller;
                    m_CalculatorCircuits.CalculatePump(pump, unit.OperatingData, pBuilding, pBuilding.IsReferenceBuilding, pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo);
                    for (short i = 0; i < 12; i++)
                    {
                        unit.fQ_d_aux_RKK[i] += pump.fQ_Z_d_aux[i];
                        unit.fQ_d_aux_RKK_a += pump.fQ_Z_d_aux[i];
                        unit.ResultsEnergy.Monthly[i].fQ_c_aux.g_aux += pump.fQ_Z_d_aux[i] * pRatiosRVandNormal[i];
                        unit.ResultsEnergy.Monthly[i].fQ_c_ac_aux.g_aux += pump.fQ_Z_d_aux[i] * pRatiosAC[i];
                    }
                }

                unit.ResultsEnergy.AddUp();
                unit.ResultsEnergy.AddUpMonth();
                unit.AddUp();
            }
        }

        protected internal void AddUpSinksAndSourcesZone(DIN18599Building pBuilding,
            P0AmbientZone pAmbient, P7ResultsComponent pResults, CircuitType pType, string pProcess)
        {
            // Bestimmung der fÃŒr das Berechnungsverfahren zustÃ€ndigen Zonenbilanz

            // Ermittle nÃ€chst alle internen Gewinne nach Zonen aufgeteilt (Spalte der Zone,
            // in der die Verluste auftreten)

            // Fuer jede Spalte muessen die aufsummierten Verluste auf alle
            // Zonen gleich verteilt werden. Zunaechst aber sammele alle Verluste
            // auf. Es stellt sich hinterher raus, dass auf
            // die gleichen Zonen die gleichen Verluste und Gewinne verteilt werden.
            // Man muss daher nicht extra anlegen

            #region Alle internen Gewinne nach Zonen aufgeteilt ermitteln

            // aufsummiere alle internen Gewinne
            pAmbient.Q_I_by_Zone.Clear();
            // Damit alle Zonen verÃžgbar sind
            if (!(pType == CircuitType.HeatingAndCoolingRVAirSystem ||
                  pType == CircuitType.CoolingColdWaterSupplyAndReturn ||
                  pType == CircuitType.HeatingAndCoolingAirCirculationSystem))
            {
                return;
            }

            // Ergaenze jede Zone, so dass unten die Verluste auch auf Zonen aufgeteilt werden can

            // Die Zonenbilanzen sammeln und Fehler bei der Zuweisung der Zonen sammeln
            float fBGF = 0.0f;
            foreach (string id in pAmbient.AmbientZone)
            {
                if (id == "")
                {
                    return;
                }
                P0Zone zone = pBuilding.GetZone(id);
                if (zone == null)
                {
                    return;
                }
                fBGF += zone.ResultsParameterZone.fA_NGF;
            }

            // Hinweis: Diese machen es so, dass alle verbundenen Zonen die gleichen Verluste bekommen.
            if (fBGF > 0)
            {
                foreach (string id in pAmbient.AmbientZone)
                {
                    P0Zone zone = pBuilding.GetZone(id);
                    for (short i = 0; i < 12; i++)
                    {
                        float fSum = 0;
                        if (pProcess == "ce" && pType == CircuitType.HeatingAndCoolingAirCirculationSystem)
                        {
                            zone.P7ResultsAC.Monthly[i].fQ_I_vh += (pResults.fQ_I_x[i] * zone.ResultsParameterZone.fA_NGF / fBGF);
                            fSum += (pResults.fQ_I_x[i] * zone.ResultsParameterZone.fA_NGF / fBGF);
                        }
                        else if (pProcess == "cd" && pType == CircuitType.HeatingAndCoolingAirCirculationSystem)
                        {
                            zone.P7ResultsAC.Monthly[i].fQ_I_vc += (pResults.fQ_I_x[i] * zone.ResultsParameterZone.fA_NGF / fBGF);
                            fSum += (pResults.fQ_I_x[i] * zone.ResultsParameterZone.fA_NGF / fBGF);
                        }
                        else if (pProcess == "hd" && pType == CircuitType.HeatingAndCoolingAirCirculationSystem)
                        {
                            zone.P7ResultsAC.Monthly[i].fQ_I_vh += (pResults.fQ_I_x[i] * zone.ResultsParameterZone.fA_NGF / fBGF);
                            fSum += (pResults.fQ_I_x[i] * zone.ResultsParameterZone.fA_NGF / fBGF);
                        }
                        else if (pProcess == "cd" && pType == CircuitType.CoolingColdWaterSupplyAndReturn)
                        {
                            zone.P7ResultsCooling.Monthly[i].fQ_I_cc += (pResults.fQ_I_x[i] * zone.ResultsParameterZone.fA_NGF / fBGF);
                            fSum += (pResults.fQ_I_x[i] * zone.ResultsParameterZone.fA_NGF / fBGF);
                        }
                        else if (pProcess == "ce" && pType == CircuitType.CoolingColdWaterSupplyAndReturn)
                        {
                            zone.P7ResultsCooling.Monthly[i].fQ_I_cc += (pResults.fQ_I_x[i] * zone.ResultsParameterZone.fA_NGF / fBGF);
                            fSum += (pResults.fQ_I_x[i] * zone.ResultsParameterZone.fA_NGF / fBGF);
                        }
                        else if (pProcess == "ce" && pType == CircuitType.HeatingAndCoolingRVAirSystem)
                        {
                            zone.P7ResultsCooling.Monthly[i].fQ_I_cc += (pResults.fQ_I_x[i] * zone.ResultsParameterZone.fA_NGF / fBGF);
                            fSum += (pResults.fQ_I_x[i] * zone.ResultsParameterZone.fA_NGF / fBGF);
                        }
                        else if (pProcess == "s")
                        {
                            zone.P7ResultsCooling.Monthly[i].fQ_I_cc += (pResults.fQ_I_x[i] * zone.ResultsParameterZone.fA_NGF / fBGF);
                            fSum += (pResults.fQ_I_x[i] * zone.ResultsParameterZone.fA_NGF / fBGF);
                        }

                        pAmbient.AddGainsByZone(zone.strObjectID, fSum, i);
                    }
                    zone.P7ResultsCooling.AddUpMonth();
                    zone.P7ResultsAC.AddUpMonth();
                    pAmbient.Q_I_by_Zone[zone.strObjectID].AddUp();
                }
            }
            #endregion
        }

        /// <summary>
        ///     Ergebnisfelder fuer die 7125er Hauptklasse zuruecksetzen.
        /// </summary>
        protected internal void ResetData(DIN18599Building pBuilding)
        {
            // Zonenbezogene Ergebnisse und Zonenauslesung zuruecksetzen
            foreach (P0Zone zone in pBuilding.Zones.Values)
            {
                zone.P7ResultsAC.Reset();
                zone.P7ResultsCooling.Reset();
            }
            foreach (P7AirCircuit p7AirCircuit in pBuilding.CircuitAir.Values)
            {
                p7AirCircuit.Reset();
            }

            foreach (P7ColdWaterCircuit p7ColdWaterCircuit in pBuilding.CircuitColdWater.Values)
            {
                p7ColdWaterCircuit.Reset();
            }
            foreach (P7ColdWaterForACCircuit p7ColdWaterForACCircuit in pBuilding.CircuitColdWaterAC.Values)
            {
                p7ColdWaterForACCircuit.Reset();
            }
            foreach (P6CoolingCircuit p6CoolingCircuit in pBuilding.CircuitCoolingRV.Values)
            {
                p6CoolingCircuit.Reset();
            }
            foreach (P7ACSystemUnit p7ACSystemUnit in pBuilding.UnitAC.Values)
            {
                p7ACSystemUnit.Reset();
            }
            foreach (P7ColdGenerationUnit p7ColdGenerationUnit in pBuilding.UnitCooling.Values)
            {
                p7ColdGenerationUnit.Reset();
            }
        }

        #region Contructors

        public P7Calculator()
        {
        }

        public P7Calculator(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
            m_CalculatorOperatingData = new P7CalculatorOperatingData(pAdditionalInterfaces);
            m_CalculatorCircuits = new P7CalculatorCircuits(pAdditionalInterfaces);
            m_CalculatorGeneration = new P7CalculatorGeneration(pAdditionalInterfaces);
            m_CalculatorACSystem = new P7CalculatorACSystem(pAdditionalInterfaces);
            m_CheckConsistency = new P7CheckConsistency(pAdditionalInterfaces);
        }

        #endregion

        internal P7CalculatorOperatingData m_CalculatorOperatingData;
        internal P7CalculatorCircuits m_CalculatorCircuits;
        internal P7CalculatorGeneration m_CalculatorGeneration;
        internal P7CalculatorACSystem m_CalculatorACSystem;

        internal P7CheckConsistency CheckConsistencyP7
        {
            get { return m_CheckConsistency; }
        }

        internal P7CheckConsistency m_CheckConsistency;

        internal AdditionalInterfaces theAdditionalInterfaces;


        #region Standardisation

        public float Standard_eta_vh_ce(bool pStandard, float peta_vh_ce)
        {
            return m_CalculatorCircuits.Standard_eta_vh_ce(pStandard, peta_vh_ce);
        }

        public float Standard_eta_vc_ce(bool pStandard, float peta_vc_ce)
        {
            return m_CalculatorCircuits.Standard_eta_vc_ce(pStandard, peta_vc_ce);
        }


        public float Standard_f_c_ce_aux(bool pStandard,
            float pf_c_ce_aux, short pSystemType, short pEmissionType, float ptheta_VL)
        {
            return m_CalculatorCircuits.Standard_f_c_ce_aux(pStandard, pf_c_ce_aux, pSystemType, pEmissionType, ptheta_VL);
        }

        public float Standard_R(bool pStandard, float pR)
        {
            return m_CalculatorCircuits.Standard_R(pStandard, pR);
        }

        public float Standard_z(bool pStandard, float pz)
        {
            return m_CalculatorCircuits.Standard_z(pStandard, pz);
        }

        public float Standard_deltap_WUeE(bool pStandard, float pdeltap_WUeE, short pType)
        {
            return m_CalculatorCircuits.Standard_deltap_WUeE(pStandard, pdeltap_WUeE, pType);
        }

        public float Standard_deltap_KT(bool pStandard, float pdeltap_KT, short pType)
        {
            return m_CalculatorCircuits.Standard_deltap_KT(pStandard, pdeltap_KT, pType);
        }

        public float Standard_deltap_WUe(bool pStandard, float pdeltap_WUe, short pType)
        {
            return m_CalculatorCircuits.Standard_deltap_WUe(pStandard, pdeltap_WUe, pType);
        }

        public float Standard_deltap_UeG(bool pStandard, float pdeltap_UeG, short pType)
        {
            return m_CalculatorCircuits.Standard_deltap_UeG(pStandard, pdeltap_UeG, pType);
        }

        public float Standard_deltap_RSV(bool pStandard, float pdeltap_RSV, short pType)
        {
            return m_CalculatorCircuits.Standard_deltap_RSV(pStandard, pdeltap_RSV, pType);
        }

        public float Standard_deltap_WUeV(bool pStandard, float pdeltap_WUeV, short pType)
        {
            return m_CalculatorCircuits.Standard_deltap_WUeV(pStandard, pdeltap_WUeV, pType);
        }

        public float Standard_deltap_RV(bool pStandard, float pdeltap_RV, short pType, float pdeltap_WUeV)
        {
            return m_CalculatorCircuits.Standard_deltap_RV(pStandard, pdeltap_RV, pType, pdeltap_WUeV);
        }

        public float Standard_L_max(bool pStandard,
            float pL_max, P0Geometry pGeometry, float pL, CircuitType pCircuitType)
        {
            /* Hinweis: In Auslegung schreiben!!!*/
            return m_CalculatorCircuits.Standard_L_max(pStandard, pL_max, pGeometry, pL, pCircuitType);
        }

        public float Standard_P_Pump(bool pStandard,
            float pP_Pump, float pP_hydr, float pf_Adap, float pb, float pny_cl)
        {
            return m_CalculatorCircuits.Standard_P_Pump(pStandard, pP_Pump, pP_hydr, pf_Adap, pb, pny_cl);
        }

        #endregion

        #region Transfer

        /// <summary>
        ///     For the unit proof.
        /// </summary>
        public void TransferResultsFromGeneratorToUnit(DIN18599Building pBuilding)
        {
            // Ãbersetze die Ergebniswerte der Generatoren in der Anlagenorientiert Rechenresultate der Einheit
            foreach (P7ColdGenerationUnit unit in pBuilding.UnitCooling.Values)
            {
                TransferResultsFromCoolingGeneratorToUnit(pBuilding, unit);
            }
        }

        /// <summary>
        ///     Transfers the results of the generators of one cold generation unit
        ///     to the unit, sorted by energy source.
        /// </summary>
        private void TransferResultsFromCoolingGeneratorToUnit(DIN18599Building pBuilding,
            P7ColdGenerationUnit pUnit)
        {
            foreach (P7ColdGeneratorComponent component in pUnit.Generators)
            {
                P1EnergySource thisEnergySource = pBuilding.GetEnergySource(component.strEnergySource);
                P1FinalEnergyValues p1finalenergyvalues = pUnit.FinalEnergy.GetFinalEnergyByEnergySource(thisEnergySource);

                thisEnergySource = pBuilding.GetEnergySource(pBuilding.BuildingParameters.strEnergySourceIDForElectricalEnergy);
                P1FinalEnergyValues p1finalenergyvaluesAux =
                    pUnit.FinalEnergy.GetFinalEnergyByEnergySource(thisEnergySource);

                thisEnergySource =
                    pBuilding.GetEnergySource(
                        pBuilding.BuildingParameters.strEnergySourceIDForProducedThermalCoolingEnergy);
                P1FinalEnergyValues p1finalenergyvaluesEnv =
                    pUnit.FinalEnergy.GetFinalEnergyByEnergySource(thisEnergySource);

                if (component is P7ColdGeneratorComponentCompressionChiller)
                {
                    TransferResultsToUnit_CompressionChiller(pBuilding, pUnit,
                        component as P7ColdGeneratorComponentCompressionChiller, p1finalenergyvalues,
                        p1finalenergyvaluesAux, p1finalenergyvaluesEnv);
                }
                else
                    if ((component is P7ColdGeneratorComponentAbsorptionChiller) ||
                        (component is P7ColdGeneratorComponentGroundProbes) ||
                        (component is P7ColdGeneratorComponentGroundWater) ||
                        (component is P7ColdGeneratorComponentRV))
                {
                    // nothing to do, calculation is ok.
                }
                else
                {
                    throw new Exception("should not happen.");
                }
            }
        }


        private void TransferResultsToUnit_CompressionChiller(DIN18599Building pBuilding,
            P7ColdGenerationUnit pUnit, P7ColdGeneratorComponentCompressionChiller p7ColdGeneratorComponentCompressionChiller,
            P1FinalEnergyValues pES, P1FinalEnergyValues pAuxES, P1FinalEnergyValues pEnvES)
        {
        }

        #endregion

        /// <summary>
        /// Calculation expenditure number for one building.
        /// </summary>
        public void CalculateExpenditureFactor(DIN18599Building pBuilding)
        {
            // Spezielle Hilfsvariablen
            pBuilding.ResultsParameterBuilding.e_f_c.Reset();

            foreach (P7ColdGenerationUnit unit in pBuilding.UnitCooling.Values)
            {
                float fQ_h_RV = 0.0f;
                //Ratio with Sorption Chiller

                foreach (P7ColdGeneratorComponent component in unit.Generators)
                {
                    if ((component is P7ColdGeneratorComponentAbsorptionChiller) &&
                        (component.Generator.fHeatWaterInletTemperature < 110))
                    {
                        foreach (P5HeatWaterForChillerCircuit circuit in pBuilding.CircuitHeatWaterChiller.Values)
                        {
                            foreach (P58EmissionComponent circuitComponent in circuit.Emissions)
                            {
                                if (circuitComponent.strIDLink == unit.strObjectID)
                                {
                                    P5HeatGenerationUnit[] units =
                                        pBuilding.UnitCircuitInterrelation.GetAllRelatedHeatingUnits(
                                            circuit.strObjectID);
                                    foreach (P5HeatGenerationUnit thisUnit in units)
                                    {
                                        fQ_h_RV += thisUnit.ResultsEnergy.Annual.fQ_h_r.f_in;
                                    }
                                }
                            }
                        }
                    }
                }

                // Summary of the KÃŒhl- und EmissionsverlÃŒste
                float fQ_c_ce_g = unit.ResultsEnergy.Annual.fQ_c.b
                                  + unit.ResultsEnergy.Annual.fQ_c_ac.b
                                  + unit.ResultsEnergy.Annual.fQ_c_rc.b;
                float fQ_c_ce_ce = unit.ResultsEnergy.Annual.fQ_c.ce
                                   + unit.ResultsEnergy.Annual.fQ_c_ac.ce
                                   + unit.ResultsEnergy.Annual.fQ_c_rc.ce;
                float fQ_c_ce_d = unit.ResultsEnergy.Annual.fQ_c.d
                                  + unit.ResultsEnergy.Annual.fQ_c_ac.d
                                  + unit.ResultsEnergy.Annual.fQ_c_rc.d;
                float fQ_c_ce_s = unit.ResultsEnergy.Annual.fQ_c.s
                                  + unit.ResultsEnergy.Annual.fQ_c_ac.s
                                  + unit.ResultsEnergy.Annual.fQ_c_rc.s;

                // Summary of the producedn KÃ€lte (Jahr)
                float fQ_c_w_g = unit.ResultsEnergy.Annual.fQ_c.outg
                                 + unit.ResultsEnergy.Annual.fQ_c_ac.outg
                                 + unit.ResultsEnergy.Annual.fQ_c_rc.outg;
                float fQ_c_w_in = unit.ResultsEnergy.Annual.fQ_c.f
                                  + unit.ResultsEnergy.Annual.fQ_c_ac.f
                                  + unit.ResultsEnergy.Annual.fQ_c_rc.f
                                  + fQ_h_RV;
                float fQ_c_w_Prod = unit.ResultsEnergy.Annual.fQ_c.reg
                                    + unit.ResultsEnergy.Annual.fQ_c_ac.reg
                                    + unit.ResultsEnergy.Annual.fQ_c_rc.reg;
                float fQ_c_w_ges = fQ_c_w_in + fQ_c_w_Prod;

                // Expenditure number (pHi)
                unit.ExpenditureNumbers.e_ce.SetAndCalc(fQ_c_ce_g + fQ_c_ce_ce, fQ_c_ce_g);
                unit.ExpenditureNumbers.e_d.SetAndCalc(fQ_c_ce_g + fQ_c_ce_ce + fQ_c_ce_d, fQ_c_ce_g + fQ_c_ce_ce);
                unit.ExpenditureNumbers.e_s.SetAndCalc(fQ_c_ce_g + fQ_c_ce_ce + fQ_c_ce_d + fQ_c_ce_s,
                                                       fQ_c_ce_g + fQ_c_ce_ce + fQ_c_ce_d);

                unit.ExpenditureNumbers.e_g.SetAndCalc(fQ_c_w_ges, fQ_c_w_g);
                unit.ExpenditureNumbers.e_g_in.SetAndCalc(fQ_c_w_in, fQ_c_w_g);
                unit.ExpenditureNumbers.e_g_prod.SetAndCalc(fQ_c_w_Prod, fQ_c_w_g);

                // add up to building
                pBuilding.ResultsParameterBuilding.e_f_c.AddAnotherNumber(unit.ExpenditureNumbers);
            }

            // add up expenditure numbers pro circuit
            foreach (P7ColdWaterCircuit item in pBuilding.CircuitColdWater.Values)
            {
                float fQ_c_ce_g = item.ResultsEnergy.Annual.fQ_c.b
                                  + item.ResultsEnergy.Annual.fQ_c_ac.b
                                  + item.ResultsEnergy.Annual.fQ_c_rc.b;
                float fQ_c_ce_ce = item.ResultsEnergy.Annual.fQ_c.ce
                                   + item.ResultsEnergy.Annual.fQ_c_ac.ce
                                   + item.ResultsEnergy.Annual.fQ_c_rc.ce;
                float fQ_c_ce_d = item.ResultsEnergy.Annual.fQ_c.d
                                  + item.ResultsEnergy.Annual.fQ_c_ac.d
                                  + item.ResultsEnergy.Annual.fQ_c_rc.d;
                item.ExpenditureNumbers.e_ce.SetAndCalc(fQ_c_ce_g + fQ_c_ce_ce, fQ_c_ce_g);
                item.ExpenditureNumbers.e_d.SetAndCalc(fQ_c_ce_g + fQ_c_ce_ce + fQ_c_ce_d, fQ_c_ce_g + fQ_c_ce_ce);
            }
            foreach (P7ColdWaterForACCircuit item in pBuilding.CircuitColdWaterAC.Values)
            {
                float fQ_c_ce_g = item.ResultsEnergy.Annual.fQ_c.b
                                  + item.ResultsEnergy.Annual.fQ_c_ac.b
                                  + item.ResultsEnergy.Annual.fQ_c_rc.b;
                float fQ_c_ce_ce = item.ResultsEnergy.Annual.fQ_c.ce
                                   + item.ResultsEnergy.Annual.fQ_c_ac.ce
                                   + item.ResultsEnergy.Annual.fQ_c_rc.ce;
                float fQ_c_ce_d = item.ResultsEnergy.Annual.fQ_c.d
                                  + item.ResultsEnergy.Annual.fQ_c_ac.d
                                  + item.ResultsEnergy.Annual.fQ_c_rc.d;
                item.ExpenditureNumbers.e_ce.SetAndCalc(fQ_c_ce_g + fQ_c_ce_ce, fQ_c_ce_g);
                item.ExpenditureNumbers.e_d.SetAndCalc(fQ_c_ce_g + fQ_c_ce_ce + fQ_c_ce_d, fQ_c_ce_g + fQ_c_ce_ce);
            }
        }
    }
}
