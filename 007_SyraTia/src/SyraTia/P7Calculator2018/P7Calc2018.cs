/*
 * Computes the cold generation units of a building, plus the residential-ventilation cooling
 * circuits, using 2018 sub-calculators set up by the constructor. For each unit,
 * CalcColdGenerationUnit first adds the monthly energies of its linked circuits into the unit,
 * each weighted by its contribution. It then derives storage losses from the summed b values.
 * Finally it splits each generator's final and recooling energy, and each pump's auxiliary energy,
 * over the uses by their monthly output shares. CalcCoolingRVCircuit fills the results of the
 * ventilation cooling circuits, the kind that the unit's third circuit loop adds up.
 */
using System;
using DIN18599DataModel.P0GeneralModel;
using DIN18599P7Calculator;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P7Cooling;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.DIN18599MethodParameters.P7Cooling;

namespace SyraTia.P7Calculator2018
{
    /// <summary>
    /// Calc for 2018
    /// </summary>
    public class P7Calc2018 : P7Calculator
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="pAdditionalInterfaces"></param>
        public P7Calc2018(BeldeRen.AdditionalInterfaces pAdditionalInterfaces) : base(pAdditionalInterfaces)
        {
            // Replaces the base class's helper calculators. Every later call through
            // m_CalculatorOperatingData, m_CalculatorCircuits and m_CalculatorGeneration in this
            // class reaches these instances. The consistency checker adds the generator-type rule
            // to the base checks.
            m_CalculatorOperatingData = new ResidentialCoolingCalculator(pAdditionalInterfaces);
            m_CalculatorCircuits = new CoolingCircuitCalculator(pAdditionalInterfaces);
            m_CalculatorGeneration = new ColdGeneratorCalculator(pAdditionalInterfaces);
            m_CalculatorACSystem = new P7CalculatorACSystem(pAdditionalInterfaces);
            m_CheckConsistency = new ColdGeneratorConsistencyChecker(pAdditionalInterfaces);
        }
        /// <summary>
        /// Berechnung der Kälte-Erzeugungseinheiten (inkl. Speicher)
        /// </summary>
        protected internal override void CalcColdGenerationUnit(DIN18599Building pBuilding)
        {
            // The three share arrays are created once for all units. For a given month they are
            // rewritten only when that month's total output is positive.
            float[] ReshWRG = new float[12]; // Anteil Kaltwasser am Erzeugernutzen je Monat
            float[] ReshAir = new float[12]; // Anteil Klimakälte am Erzeugernutzen je Monat
            float[] ReshRcool = new float[12]; // Anteil Wohnungslüftungskälte am Erzeugernutzen je Monat

            //jede Kälte-Erzeugungseinheit durchlaufen
            foreach (P7ColdGenerationUnit Unit in pBuilding.UnitCooling.Values)
            {
                //Kaltwasserkreise jeder Erzeugungseinheit durchlaufen
                foreach (P0CircuitRelation CR in Unit.OperatingData.CircuitRelationColdWater)
                {
                    //aktuellen Kaltwasser-Kreis finden
                    P7ColdWaterCircuit Circuit = pBuilding.GetCircuitColdWater(CR.strCircuitID);

                    // ABGABE Circuits
                    //Datenobjekt der Einheit mit den Daten des Kreises aufaddieren:
                    m_CalculatorOperatingData.CalcOperatingData(Unit.OperatingData, Circuit.OperatingData, CR.fContribution, pBuilding);

                    // ERZEUGUNG Daten für weitere Berechnung abfragen
                    m_CalculatorGeneration.GetGenerationParameterCircuit(Circuit, Unit, CR.fContribution, pBuilding);

                    //Ergebnisdaten der Einheit mit den Erg. des Bereichs aufaddieren:  
                    // Kreis aufaddieren 
                    for (short s = 0; s < 12; s++)
                    {
                        // Ergebnisenergien aufaddieren 
                        var Q_c = Unit.ResultsEnergy.Monthly[s].fQ_c;
                        /* ce */ Q_c.ce += Circuit.ResultsEnergy.Monthly[s].fQ_c.ce * CR.fContribution;

                        // Each circuit value is scaled by CR.fContribution before it is added to
                        // the unit. Example: a circuit with d = 200 and contribution 0.5 adds 100
                        // to the unit's d.
                        var Q_c_aux = Unit.ResultsEnergy.Monthly[s].fQ_c_aux;
                        /* ce_aux */Q_c_aux.ce_aux += Circuit.ResultsEnergy.Monthly[s].fQ_c_aux.ce_aux * CR.fContribution;

                        Q_c = Unit.ResultsEnergy.Monthly[s].fQ_c;
                        /* d */ Q_c.d += Circuit.ResultsEnergy.Monthly[s].fQ_c.d * CR.fContribution;

                        Q_c_aux = Unit.ResultsEnergy.Monthly[s].fQ_c_aux;
                        /* d_aux */ Q_c_aux.d_aux += Circuit.ResultsEnergy.Monthly[s].fQ_c_aux.d_aux * CR.fContribution;

                        // Unlike the other terms, b is taken from the circuit's operating data,
                        // not from its energy results.
                        Q_c = Unit.ResultsEnergy.Monthly[s].fQ_c;
                        /* b */ Q_c.b += Circuit.OperatingData.Monthly[s].fQ_c_b * CR.fContribution;
                        Q_c = Unit.ResultsEnergy.Monthly[s].fQ_c;
                        /* outg */ Q_c.outg += Circuit.ResultsEnergy.Monthly[s].fQ_c.outg * CR.fContribution;
                    }
                    Unit.ResultsEnergy.AddUp();
                    Unit.ResultsEnergy.AddUpMonth();
                }

                // Klimakanäle
                foreach (P0CircuitRelation CR in Unit.OperatingData.CircuitRelationColdWaterForAC)
                {
                    //aktuellen Kaltwasser-Kreis für Klimaanlagen finden
                    P7ColdWaterForACCircuit Circuit = pBuilding.GetCircuitColdWaterForAC(CR.strCircuitID);

                    // ABGABE Circuits

                    /// Datenobjekt der Einheit mit den Daten des Kreises aufaddieren:
                    m_CalculatorOperatingData.CalcOperatingData(Unit.OperatingData, Circuit.OperatingData, CR.fContribution, pBuilding);

                    // ERZEUGUNG Daten für weitere Berechnung abfragen
                    m_CalculatorGeneration.GetGenerationParameterCircuit(Circuit, Unit, CR.fContribution, pBuilding);

                    // Ergebnisdaten der Einheit mit den Erg. des Bereichs aufaddieren:  
                    // Kreis aufaddieren 
                    for (short s = 0; s < 12; s++)
                    {
                        // Ergebnisenergien aufaddieren 
                        var Q_c = Unit.ResultsEnergy.Monthly[s].fQ_c_ac;
                        /* ce */ Q_c.ce += Circuit.ResultsEnergy.Monthly[s].fQ_c_ac.ce * CR.fContribution;

                        // Same accumulation as for the cold-water circuits, but into the unit's AC
                        // fields. Here b comes from the circuit's fQ_c_ac_b.
                        var Q_c_aux = Unit.ResultsEnergy.Monthly[s].fQ_c_ac_aux;
                        /* ce_aux */Q_c_aux.ce_aux += Circuit.ResultsEnergy.Monthly[s].fQ_c_ac_aux.ce_aux * CR.fContribution;

                        Q_c = Unit.ResultsEnergy.Monthly[s].fQ_c_ac;
                        /* d */ Q_c.d += Circuit.ResultsEnergy.Monthly[s].fQ_c_ac.d * CR.fContribution;

                        Q_c_aux = Unit.ResultsEnergy.Monthly[s].fQ_c_ac_aux;
                        /* d_aux */ Q_c_aux.d_aux += Circuit.ResultsEnergy.Monthly[s].fQ_c_ac_aux.d_aux * CR.fContribution;

                        Q_c = Unit.ResultsEnergy.Monthly[s].fQ_c_ac;
                        /* b */ Q_c.b += Circuit.OperatingData.Monthly[s].fQ_c_ac_b * CR.fContribution;
                        Q_c = Unit.ResultsEnergy.Monthly[s].fQ_c_ac;
                        /* outg */ Q_c.outg += Circuit.ResultsEnergy.Monthly[s].fQ_c_ac.outg * CR.fContribution;
                    }
                    Unit.ResultsEnergy.AddUp();
                    Unit.ResultsEnergy.AddUpMonth();
                }

                // Kühlkreise Wohnungslüftung
                foreach (P0CircuitRelation CR in Unit.OperatingData.CircuitRelationCoolingRV)
                {
                    //aktuellen RKK-Kreis finden
                    P6CoolingCircuit Circuit = pBuilding.GetCircuitCoolingRV(CR.strCircuitID);

                    // ABGABE Circuits
                    //Datenobjekt der Einheit mit den Daten des Kreises aufaddieren:
                    m_CalculatorOperatingData.CalcOperatingData(Unit.OperatingData, Circuit.OperatingData, CR.fContribution, pBuilding);

                    // ERZEUGUNG Daten für weitere Berechnung abfragen
                    m_CalculatorGeneration.GetGenerationParameterCircuit(Circuit, Unit, CR.fContribution, pBuilding);

                    // Ergebnisdaten der Einheit mit den Erg. des Bereichs aufaddieren:  
                    // Kreis aufaddieren 
                    for (short s = 0; s < 12; s++)
                    {
                        // Ergebnisenergien aufaddieren 
                        var Q_c = Unit.ResultsEnergy.Monthly[s].fQ_c_rc;
                        /* ce */ Q_c.ce += Circuit.ResultsEnergy.Monthly[s].fQ_c_rc.ce * CR.fContribution;

                        // Ventilation cooling circuits feed the unit's rc fields. Their b value is
                        // read from the circuit's fQ_c_b field.
                        var Q_c_aux = Unit.ResultsEnergy.Monthly[s].fQ_c_rc_aux;
                        /* ce_aux */Q_c_aux.ce_aux += Circuit.ResultsEnergy.Monthly[s].fQ_c_rc_aux.ce_aux * CR.fContribution;

                        Q_c = Unit.ResultsEnergy.Monthly[s].fQ_c_rc;
                        /* d */ Q_c.d += Circuit.ResultsEnergy.Monthly[s].fQ_c_rc.d * CR.fContribution;

                        Q_c_aux = Unit.ResultsEnergy.Monthly[s].fQ_c_rc_aux;
                        /* d_aux */ Q_c_aux.d_aux += Circuit.ResultsEnergy.Monthly[s].fQ_c_rc_aux.d_aux * CR.fContribution;

                        Q_c = Unit.ResultsEnergy.Monthly[s].fQ_c_rc;
                        /* b */ Q_c.b += Circuit.OperatingData.Monthly[s].fQ_c_b * CR.fContribution;
                        Q_c = Unit.ResultsEnergy.Monthly[s].fQ_c_rc;
                        /* outg */ Q_c.outg += Circuit.ResultsEnergy.Monthly[s].fQ_c_rc.outg * CR.fContribution;
                    }
                    Unit.ResultsEnergy.AddUp();
                    Unit.ResultsEnergy.AddUpMonth();
                }

                // Storage bearbeiten
                CalcStorageLosses(Unit, pBuilding);

                // Storage losses must already be computed at this point, and they rely on the b
                // values summed by the three circuit loops. The whole unit is passed with
                // contribution 1.0, whereas the circuits above used their own fractions.
                m_CalculatorGeneration.GetGenerationParameterUnit(Unit, 1.0f, pBuilding);

                // For each month, the outg values of the three uses become shares of their sum.
                // These shares later split the generator and auxiliary energy. The month's
                // operating time becomes the longer of the cold-water and AC operating times.
                for (int s = 0; s < 12; s++)
                {
                    //Anteile je Nutzung am monatlichen Erzeugernutzen
                    float DenQOutg1 = Unit.ResultsEnergy.Monthly[s].fQ_c.outg + Unit.ResultsEnergy.Monthly[s].fQ_c_ac.outg + Unit.ResultsEnergy.Monthly[s].fQ_c_rc.outg;
                    if (DenQOutg1 > 0)
                    {
                        // Example: outg values of 60, 30 and 10 give shares of 0.6, 0.3 and 0.1,
                        // which always sum to 1 when the total is positive.
                        ReshWRG[s] = Unit.ResultsEnergy.Monthly[s].fQ_c.outg / DenQOutg1;
                        ReshAir[s] = Unit.ResultsEnergy.Monthly[s].fQ_c_ac.outg / DenQOutg1;
                        ReshRcool[s] = Unit.ResultsEnergy.Monthly[s].fQ_c_rc.outg / DenQOutg1;
                    }
                    //Betriebszeit je Monat übernehmen
                    Unit.OperatingData.Monthly[s].ft_C_op = (float)Math.Max(Unit.OperatingData.Monthly[s].ft_c_op, Unit.OperatingData.Monthly[s].ft_c_ac_op);
                }
                foreach (P7ColdGeneratorComponent Generator in Unit.Generators)
                {
                    // The unit's flow temperature is written into the generator before
                    // CalculateGeneration reads the generator.
                    Generator.Generator.fWaterOutletTemperature = Unit.ftheta_VL;
                    m_CalculatorGeneration.CalculateGeneration(Generator, Unit.OperatingData, Unit);
                    for (short s = 0; s < 12; s++)
                    {
                        // H Endenergie bzw Primenergie
                        float fQ_C;  // Energieverbrauch des Generators
                        // Electric chillers, and any chiller type other than Thermal, take the
                        // electric final energy with no extra recooling auxiliary energy. Thermal
                        // chillers take the thermal final energy plus Q_aux_C_f_therm.
                        float fQ_R_aux; // Hilfsenergieverbrauch für die Rückkühlung.
                        //die Generator-Endenergie wird nach Verteilung der Energieträger auf die Anteile aufgeteilt, dabei erst nur nach Elektr. und Therm. Gen.
                        if (Unit.OperatingData.Configuration.enumChiller == ChillerType.Electric)
                        {
                            fQ_C = Generator.fQ_C_f_elektr[s];
                            fQ_R_aux = 0; // hier wäre der Rückfühler mit drin und ist von Therm seperat zu rechnen.
                        }

                        else if (Unit.OperatingData.Configuration.enumChiller == ChillerType.Thermal)
                        {
                            fQ_C = Generator.fQ_C_f_therm[s];
                            fQ_R_aux = Generator.Q_aux_C_f_therm[s];
                        }
                        else { fQ_C = Generator.fQ_C_f_elektr[s]; fQ_R_aux = 0; } // hier wäre der Rückfühler mit drin und ist von Therm seperat zu rechnen.
                        // Generatorenergie f_E anteilsmäßig aufteilt.
                        //aufteilung generator-endenenrgie je Nutzung
                        Unit.ResultsEnergy.Monthly[s].fQ_c.f += fQ_C * ReshWRG[s];
                        // With shares of 0.6, 0.3 and 0.1, a generator energy of 200 adds 120, 60
                        // and 20 to the cold-water, AC and ventilation f values.
                        Unit.ResultsEnergy.Monthly[s].fQ_c_ac.f += fQ_C * ReshAir[s];
                        Unit.ResultsEnergy.Monthly[s].fQ_c_rc.f += fQ_C * ReshRcool[s];


                        // Hilfsenergie Rückkühler auch noch verteilen
                        Unit.ResultsEnergy.Monthly[s].fQ_c_aux.g_aux += (Generator.fQ_C_f_R_elektr[s] + fQ_R_aux) * ReshWRG[s];
                        // The recooler's electric energy and the thermal auxiliary energy are
                        // split by the same monthly shares into g_aux.
                        Unit.ResultsEnergy.Monthly[s].fQ_c_ac_aux.g_aux += (Generator.fQ_C_f_R_elektr[s] + fQ_R_aux) * ReshAir[s];
                        Unit.ResultsEnergy.Monthly[s].fQ_c_rc_aux.g_aux += (Generator.fQ_C_f_R_elektr[s] + fQ_R_aux) * ReshRcool[s];

                        // reg is the part of outg that is not covered by f, and it never goes
                        // below zero. Example: outg 100 and f 30 give 70, while f 120 gives 0.
                        // Because f accumulates over generators, the value after the last
                        // generator reflects all of them.
                        Unit.ResultsEnergy.Monthly[s].fQ_c.reg = Math.Max(0, Unit.ResultsEnergy.Monthly[s].fQ_c.outg - Unit.ResultsEnergy.Monthly[s].fQ_c.f);
                        Unit.ResultsEnergy.Monthly[s].fQ_c_ac.reg = Math.Max(0, Unit.ResultsEnergy.Monthly[s].fQ_c_ac.outg - Unit.ResultsEnergy.Monthly[s].fQ_c_ac.f);
                        Unit.ResultsEnergy.Monthly[s].fQ_c_rc.reg = Math.Max(0, Unit.ResultsEnergy.Monthly[s].fQ_c_rc.outg - Unit.ResultsEnergy.Monthly[s].fQ_c_rc.f);
                    }
                    // The recooling capacity is summed over all generators of the unit.
                    Unit.OperatingData.fQdot_R_outg += Generator.fQdot_R_outg; // Rückkühlleisutng wird für NWG addiert siehe NWG (Allowance)
                }
                // Hilfsenergie anteilsmäßg anteilsmäßg auf die versch Usages aufteilen:
                Unit.OperatingData.ftheta_VL = Unit.ftheta_VL;
                Unit.OperatingData.ftheta_RL = Unit.ftheta_RL;
                // Kühlstränge /Primärkreispumpen
                foreach (P7CircuitPumpComponent PrimaryCircuitPump in Unit.PrimaryCircuitPumps)
                {
                    // CalculatePump receives Unit.OperatingData, which holds the unit's flow and
                    // return temperatures copied just above. The circuit type is set before the
                    // call.
                    PrimaryCircuitPump.enCircuitType = DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType.ColdGenerationOverhead;
                    m_CalculatorCircuits.CalculatePump(PrimaryCircuitPump, Unit.OperatingData, pBuilding, pBuilding.IsReferenceBuilding, pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo);
                    for (short s = 0; s < 12; s++)
                    {
                        // H Endenergie bzw Primenergie
                        Unit.fQ_d_aux_PRI[s] += PrimaryCircuitPump.fQ_Z_d_aux[s];
                        // Pump auxiliary energy is kept per month and as an annual total for the
                        // unit.
                        Unit.fQ_d_aux_PRI_a += PrimaryCircuitPump.fQ_Z_d_aux[s];
                        // ABSCHREIBUNG GEM ABSCHNIT B. ANTEILMÄSSIGE VERTEILUNG
                        Unit.ResultsEnergy.Monthly[s].fQ_c_aux.g_aux += PrimaryCircuitPump.fQ_Z_d_aux[s] * ReshWRG[s];
                        Unit.ResultsEnergy.Monthly[s].fQ_c_ac_aux.g_aux += PrimaryCircuitPump.fQ_Z_d_aux[s] * ReshAir[s];

                    } // enrgieträger
                }// FOR Pumpen
                // Rückkühllkreise
                Unit.OperatingData.ftheta_VL = Unit.ftheta_VL_RKK;
                // The recooling temperatures replace the flow and return temperatures only after
                // all primary pumps have run. Running the primary pumps later would give them
                // these values instead.
                Unit.OperatingData.ftheta_RL = Unit.ftheta_RL_RKK;
                // Rückkühlkreispumpen
                foreach (P7CircuitPumpComponent PrimaryCircuitPump in Unit.RecoolingCircuitPumps)
                {
                    // Recooling pumps follow the same steps as the primary pumps, with their own
                    // circuit type and the unit's RKK totals.
                    PrimaryCircuitPump.enCircuitType = DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType.ColdGenerationRecooling;
                    m_CalculatorCircuits.CalculatePump(PrimaryCircuitPump, Unit.OperatingData, pBuilding, pBuilding.IsReferenceBuilding, pBuilding.ResultsParameterBuilding.enumCalculationDoneAccordingTo);
                    for (short s = 0; s < 12; s++)
                    {
                        // H Endenergie bzw Primenergie
                        Unit.fQ_d_aux_RKK[s] += PrimaryCircuitPump.fQ_Z_d_aux[s];
                        Unit.fQ_d_aux_RKK_a += PrimaryCircuitPump.fQ_Z_d_aux[s];
                        // ABSCHREIBUNG GEM ABSCHNIT B. ANTEILMÄSSIGE VERTEILUNG
                        Unit.ResultsEnergy.Monthly[s].fQ_c_aux.g_aux += PrimaryCircuitPump.fQ_Z_d_aux[s] * ReshWRG[s];
                        Unit.ResultsEnergy.Monthly[s].fQ_c_ac_aux.g_aux += PrimaryCircuitPump.fQ_Z_d_aux[s] * ReshAir[s];

                    } // enrgieträger
                }// FOR Pumpen

                // Einheit Aufaddieren
                Unit.ResultsEnergy.AddUp();
                Unit.ResultsEnergy.AddUpMonth();
                Unit.AddUp();
            }
        }

        /// <summary>
        /// Speicherverluste der Kälte-Erzeugungseinheit
        /// </summary>
        /// <param name="pUnit"></param>
        /// <param name="pBuilding"></param>
        protected internal void CalcStorageLosses(P7ColdGenerationUnit pUnit, DIN18599Building pBuilding)
        {
            // Speicherverluste der Einheit        
            pUnit.feta_C_s = theAdditionalInterfaces.theP7MethodParameters.Get_eta_C_s(pUnit.enumCoolingStorageType);
            // The loss is the part of b that the storage efficiency does not deliver. Example: b =
            // 1000 and feta_C_s = 0.95 give s = 50. Only the cold-water and AC b values produce
            // storage losses.
            pUnit.ResultsEnergy.Annual.fQ_c.s = pUnit.ResultsEnergy.Annual.fQ_c.b * (1 - pUnit.feta_C_s);
            pUnit.ResultsEnergy.Annual.fQ_c_ac.s = pUnit.ResultsEnergy.Annual.fQ_c_ac.b * (1 - pUnit.feta_C_s);
                       
            // The annual losses of both uses raise the energy the unit's generation must output.
            pUnit.OperatingData.fQ_x_outg += pUnit.ResultsEnergy.Annual.fQ_c.s + pUnit.ResultsEnergy.Annual.fQ_c_ac.s;

            // monatlicher Speicherverlust für AMB-Speicher
            P7ResultsComponent fQ68UAMB = new P7ResultsComponent();
            for (int s = 0; s < 12; s++)
            {
                pUnit.ResultsEnergy.Monthly[s].fQ_c.s = pUnit.ResultsEnergy.Monthly[s].fQ_c.b * (1 - pUnit.feta_C_s);
                pUnit.ResultsEnergy.Monthly[s].fQ_c_ac.s = pUnit.ResultsEnergy.Monthly[s].fQ_c_ac.b * (1 - pUnit.feta_C_s);
                // fQ_I_cc accumulates each month's storage losses, and fQ68UAMB.fQ_I_x takes a
                // copy of it.
                pUnit.ResultsEnergy.Monthly[s].fQ_I_cc += pUnit.ResultsEnergy.Monthly[s].fQ_c.s + pUnit.ResultsEnergy.Monthly[s].fQ_c_ac.s;
                pUnit.OperatingData.Monthly[s].fQ_x_outg += pUnit.ResultsEnergy.Monthly[s].fQ_c.s + pUnit.ResultsEnergy.Monthly[s].fQ_c_ac.s;

                fQ68UAMB.fQ_I_x[s] = pUnit.ResultsEnergy.Monthly[s].fQ_I_cc;
            }
            // fQ68UAMB exists only to carry the monthly losses as a source or sink into the zone
            // where the storage stands.
            fQ68UAMB.fQ_I_x.AddUp();
            // nur bei zugeordnetem Aufstellort
            if (pUnit.AmbientStorage != null)
            {
                // The losses are booked into a zone only when an ambient storage location is
                // assigned. They are booked as a ColdStorage circuit under the key "s".
                base.AddUpSinksAndSourcesZone(pBuilding, pUnit.AmbientStorage, fQ68UAMB,
                    DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType.ColdStorage, "s");
            }

        }

        /// <summary>
        /// For each residential-ventilation cooling circuit, this sets up emission operating data,
        /// runs the base circuit calculation and adds the emission fan energy. The circuit totals
        /// are then summed.
        /// </summary>
        protected internal override void CalcCoolingRVCircuit(DIN18599Building pBuilding, bool pFirstIteration)
        {
            foreach (P6CoolingCircuit Circuit in pBuilding.CircuitCoolingRV.Values)
            {
                //Emissionen jeweils berechnen, d.h. Sollwert bilden
                foreach (P7EmissionComponent Emission in Circuit.Emissions)
                {
                    // Emission setpoints are formed before base.CalcCircuit, and pFirstIteration
                    // is passed through unchanged.
                    m_CalculatorOperatingData.CalcOperatingData(Emission, pBuilding, pFirstIteration, null, Circuit);
                }
                //Kälte-Berechnung durchführen
                base.CalcCircuit(Circuit, pBuilding);
                //Hilfsenergie RV berechen:
                foreach (P7EmissionComponent Emission in Circuit.Emissions)
                {                    
                    // Fan energy is computed after base.CalcCircuit has run. It is added monthly
                    // to the circuit's rc ce_aux, once for each emission.
                    m_CalculatorCircuits.CalculateEmissionFanColdWaterRV(Emission, Circuit.OperatingData, pBuilding);

                    // Hilfsenergie der Übergabe aufaddieren
                    for (short s = 0; s < 12; s++)
                    {
                        Circuit.ResultsEnergy.Monthly[s].fQ_c_rc_aux.ce_aux += Emission.ResultsEnergyCold.fQ_x_aux[s];
                    }
                }
                //Circuit aufsummmieren                
                Circuit.ResultsEnergy.AddUp();
                Circuit.ResultsEnergy.AddUpMonth();
                Circuit.AddUp();
            }
        }
        /// <summary>
        /// The empty override means this calculator books no sinks or sources for air emissions.
        /// </summary>
        protected override void SinksAndSourcesAirEmission(P7Circuit pCircuit, DIN18599Building pBuilding, P7EmissionComponent emi)
        {
            //nothing to do here
        }
    }
}
