/*
 * Builds the cold supply of the GEG reference system on a building model. Plan first classifies
 * zones and removes all cooling when there is no heated or cooled non-residential zone. Otherwise
 * EvaluateZones turns the non-residential zones into cooling flags and a summed statically cooled
 * floor area. Existing cold units and cold water circuits are then deleted, every AC unit is reset
 * to reference values, and one or two cold generation units are created depending on that area.
 * Next, air distributions and air emissions are adjusted and the cold water circuits are built and
 * related to the units. The flags and area live in fields shared between the methods, so
 * EvaluateZones must run before AddColdUnit and AddColdWaterCircuits. The fixed unit and circuit
 * IDs are what ties units to circuits through UnitCircuitInterrelation.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using static DIN18599DataModel.DIN18599Enumerations.P0Enums;
using static DIN18599DataModel.DIN18599Enumerations.P2Enums;
using DIN18599DataModel.P7Cooling;


namespace GalriMex
{
    /// <summary>
    /// Defaultregeln für die Kälteversorgung der GEG-Referenzanlage.
    /// </summary>
    [ComVisibleAttribute(false)]
    internal class ReferenceCoolingPlanner
    {

        /// <summary>
        /// Set by ClassifyZones to the last heated or cooled residential zone in iteration order.
        /// It is not cleared there, so an earlier value survives a run that finds no such zone.
        /// </summary>
        public P0Zone referenceZone;
        /// <summary>
        /// True when at least one residential zone is heated or cooled.
        /// </summary>
        public bool hasConditionedZone;
        public bool hasNonResidentialZone;
        /// <summary>
        /// Set when any non-residential zone needs cold, whether from static systems or from AC
        /// that cools; AddColdUnit creates nothing unless this is true.
        /// </summary>
        private bool bContainsNonResidential_Cooling;
        /// <summary>
        /// Set only by static-system cooling, not by AC cooling. It decides whether the plain cold
        /// water circuit and its per-zone emissions are built.
        /// </summary>
        private bool bContainsNonResidential_Cooling2;
        /// <summary>
        /// Set when an AC unit cools, with or without heating; it decides whether the cold water
        /// circuit feeding the AC is built.
        /// </summary>
        private bool bContainsNonResidential_CoolingRLT;
        /// <summary>
        /// Cleared again when the building has no AC units, even if zones request AC cooling.
        /// </summary>
        public bool hasVentilationCooling;
        /// <summary>
        /// Sum of fA_NGF over non-residential zones whose enumConditioningByStaticSystems is 2 or
        /// 3. AC-only zones add nothing, so a building cooled only by AC stays at 0 and gets the
        /// 6/12 unit.
        /// </summary>
        private float fA_NRNGF_W;
        /// <summary>
        /// True only when the area exceeds 5000 and both static and AC cooling are present. It
        /// triggers the second 6/12 unit that feeds the AC circuit.
        /// </summary>
        private bool bContainsNonResidential1;
        /// <summary>
        /// These IDs are matched again in ConfigureColdUnit to choose temperatures and in
        /// AddColdWaterCircuits to relate circuits, so a change here affects both places.
        /// </summary>
        private string strUnit6to12 = "GEG_ColdUnit_6_12";
        private string strUnit14to18 = "GEG_ColdUnit_14_18";
        private string strCoolingWaterCircuitName = "GEG_ColdWaterCircuit";
        private string strCoolingWaterCircuitRLTName = "GEG_ColdWaterACCircuit";

        /// <summary>
        /// Legt die Kälteversorgung der Referenzanlage an.
        /// </summary>
        /// <param name="pBuilding">Gebäude-Objekt</param>
        internal void Plan(DIN18599Building pBuilding)
        {

            //Zonen durchsuchen, um festzustellen, ob es sich um ein Wohn/refernzwohnngebäude handelt
            //Zonen durchsuchen, um festzustellen, ob es Nichwohngebäude benötigt
            ClassifyZones(pBuilding);
            // Without a heated or cooled non-residential zone, only the cooling units and RV
            // circuits are deleted. AC units and air circuits stay as they are.
            if (!hasNonResidentialZone)
            {
                RemoveCooling(pBuilding);
                return;
            }

            //Zonen durchsuchen, um festzustellen, ob es RLT/Nichwohngebäude benötigt
            EvaluateZones(pBuilding);
            //Vorhandene Objekte löschen
            ClearExistingCooling(pBuilding);
            //RLT-Einheiten einstellen
            ReadAcUnits(pBuilding);

                     // With a static area of 3000, one 6/12 unit is created. With 8000 and AC
                     // cooling, a 14/18 unit plus a 6/12 unit are created. With 8000 and no AC
                     // cooling, only the 14/18 unit is created. AddColdUnit still creates nothing
                     // unless bContainsNonResidential_Cooling is set.
                     if (fA_NRNGF_W <= 5000)
                {
                    AddColdUnit(pBuilding,strUnit6to12);
                }
                else
                    {
                        AddColdUnit(pBuilding,strUnit14to18);
                        if(bContainsNonResidential1)
                            AddColdUnit(pBuilding, strUnit6to12);
                    }
           
            AddAirDistributions(pBuilding);
            AddColdWaterCircuits(pBuilding);
        }

        /// <summary>
        /// Entfernt alle Kälteeinheiten und Kältekreise.
        /// </summary>
        /// <param name="pBuilding">Gebäude-Objekt</param>
        internal void RemoveCooling(DIN18599Building pBuilding)
        {
            pBuilding.DeleteAllUnitsCooling();
            pBuilding.DeleteAllCircuitsCoolingRV();
        }

        /// <summary>
        /// Ordnet die beheizten oder gekühlten Zonen nach Wohn- und Nichtwohnnutzung ein.
        /// </summary>
        /// <param name="pBuilding">Gebäude-Objekt</param>
        internal void ClassifyZones(DIN18599Building pBuilding)
        {
            hasConditionedZone = false;
            hasNonResidentialZone = false;

            // Zones that are neither heated nor cooled count toward neither flag.
            foreach (P0Zone pZone in pBuilding.Zones.Values)
            {
                if (pZone.ResultsParameterZone.IsNeitherHeatedNorCooled)
                    continue;

                if (pZone.ResultsParameterZone.bIsNonResidentialZone)
                {
                    hasNonResidentialZone = true;
                }
                else
                {
                    hasConditionedZone = true;
                    referenceZone = pZone;
                }
            }
        }

        /// <summary>
        /// Ermittelt, welche Kühlung die Nichtwohnzonen benötigen.
        /// </summary>
        /// <param name="pBuilding">Gebäude-Objekt</param>
        internal void EvaluateZones(DIN18599Building pBuilding)
        {
            // Every flag and the area are reset, so repeated calls do not accumulate earlier
            // results.
            bContainsNonResidential_Cooling = false;
            bContainsNonResidential_Cooling2 = false;
            bContainsNonResidential_CoolingRLT = false;
            hasVentilationCooling = false;
            fA_NRNGF_W = 0f;
            bContainsNonResidential1 = false;

            foreach (P0Zone pZone in pBuilding.Zones.Values)
            {
                if (!pZone.ResultsParameterZone.bIsNonResidentialZone)
                    continue;

                if (pZone.enumConditioningByStaticSystems == 2 || pZone.enumConditioningByStaticSystems == 3)
                {
                    bContainsNonResidential_Cooling = true;
                    bContainsNonResidential_Cooling2 = true;
                    fA_NRNGF_W += pZone.ResultsParameterZone.fA_NGF;
                }

                // Both cooling AC modes set the same three flags. Other modes leave them
                // untouched.
                AirConditioning enAirConditioning = pZone.ZoneVentilation.MechanicalVentilationForNonResZone.enAirConditioning;
                if (enAirConditioning == AirConditioning.e_AC_With_Cooling_Only)
                {
                    hasVentilationCooling = true;
                    bContainsNonResidential_Cooling = true;
                    bContainsNonResidential_CoolingRLT = true;
                }
                else if (enAirConditioning == AirConditioning.e_AC_With_HeatingAndCooling)
                {
                    hasVentilationCooling = true;
                    bContainsNonResidential_Cooling = true;
                    bContainsNonResidential_CoolingRLT = true;
                }
            }

            if (pBuilding.UnitAC.Count < 1)
            {
                bContainsNonResidential_CoolingRLT = false;
                hasVentilationCooling = false;
            }

            // Without any cooling unit in the input, all cooling flags are cleared, and no cold
            // unit or cold water circuit is built later.
            if (pBuilding.UnitCooling.Count < 1)
            {
                bContainsNonResidential_Cooling = false;
                bContainsNonResidential_Cooling2 = false;
                bContainsNonResidential_CoolingRLT = false;
            }

            // For example, 6000 m² of statically cooled area together with cooling AC in a
            // building that has AC and cooling units sets this flag, and 4000 m² does not.
            if (bContainsNonResidential_Cooling && fA_NRNGF_W > 5000f && bContainsNonResidential_CoolingRLT)
                bContainsNonResidential1 = true;
        }

        /// <summary>
        /// Löscht die vorhandenen Kälteeinheiten und Kaltwasserkreise.
        /// </summary>
        /// <param name="pBuilding">Gebäude-Objekt</param>
        internal void ClearExistingCooling(DIN18599Building pBuilding)
        {
            // Relations of each cold unit are removed before the units themselves, so no relation
            // is left pointing at a deleted unit ID.
            foreach (P7ColdGenerationUnit pCoolingUnit in pBuilding.UnitCooling.Values)
            {
                pBuilding.UnitCircuitInterrelation.DeleteAllRelationsOfUnit(pCoolingUnit.strObjectID);
            }
            pBuilding.DeleteAllUnitsCooling();
            pBuilding.DeleteAllCircuitsColdWater();
            pBuilding.DeleteAllCircuitsColdWaterForAC();

            // Within Plan this point is reached only with hasNonResidentialZone set, so AC units
            // and air circuits are kept on that path.
            if (!hasNonResidentialZone)
            {
                foreach (P7ACSystemUnit pACSystemUnit in pBuilding.UnitAC.Values)
                {
                    pBuilding.UnitCircuitInterrelation.DeleteAllRelationsOfUnit(pACSystemUnit.strObjectID);
                }
                pBuilding.DeleteAllUnitsAC();
                pBuilding.DeleteAllCircuitsAir();
            }
        }

        /// <summary>
        /// Stellt alle RLT-Einheiten auf die Referenzwerte ein.
        /// </summary>
        /// <param name="pBuilding">Gebäude-Objekt</param>
        internal void ReadAcUnits(DIN18599Building pBuilding)
        {
            // Every AC unit is reset, whether or not any zone uses it for cooling.
            foreach (P7ACSystemUnit pACSystemUnit in pBuilding.UnitAC.Values)
            {
                ConfigureAcUnit(pACSystemUnit);
            }
        }

        /// <summary>
        /// Legt eine Kälteerzeugungseinheit mit Erzeuger und Primärkreispumpe an.
        /// </summary>
        /// <param name="pBuilding">Gebäude-Objekt</param>
        /// <param name="strUnitID">Kennung der Kälteerzeugungseinheit</param>
        internal void AddColdUnit(DIN18599Building pBuilding, string strUnitID)
        {
            if (!bContainsNonResidential_Cooling)
                return;

            // The generator type and pump type are building-level objects whose IDs carry the unit
            // ID, so the 6/12 and 14/18 units get separate types. The component IDs inside each
            // unit are the same for both units.
            P7ColdGenerationUnit pCoolingUnit = pBuilding.NewUnitCooling(strUnitID, "GEG Referenzanlage - Erzeugungseinheit Kälte");
            ConfigureColdUnit(pCoolingUnit);

            P7ColdGenerator pGenerator = pBuilding.NewColdGenerator("GEG_ColdUnit_GeneratorType_" + strUnitID, "GEG Referenzanlage - Erzeugungseinheit Kälte Erzeuger Type");
            ConfigureChiller(pGenerator);

            P7ColdGeneratorComponent pGeneratorComponent = pCoolingUnit.NewColdGeneratorCompressionChiller("GEG_ColdUnit_Generator", "GEG Referenzanlage - Erzeugungseinheit Kälte Erzeuger");
            pGeneratorComponent.strGeneratorID = pGenerator.strObjectID;
            // The generator draws on the building's energy source for electrical energy.
            SetEnergySource(pBuilding, pGeneratorComponent);

            P7CircuitPump pCircuitPump = pBuilding.NewP7CircuitPump("GEG_ColdUnit_PrimaryPumpType_" + strUnitID, "GEG Referenzanlage - Erzeugungseinheit Kälte Primärkreis Pumpe Type");
            ConfigurePump(pCircuitPump);

            P7CircuitPumpComponent pCircuitPumpComponent = pCoolingUnit.NewPrimaryCircuitPump("GEG_ColdUnit_PrimaryPump", "GEG Referenzanlage - Erzeugungseinheit Kälte Primärkreis Pumpe");
            pCircuitPumpComponent.strPumpID = pCircuitPump.strObjectID;
            // As a primary circuit pump it gets ratio 0.3 and is not controlled, as set in
            // ConfigurePumpComponent.
            ConfigurePumpComponent(pCircuitPumpComponent, CircuitType.e_PRIMARY_CIRCUIT);
        }

        /// <summary>
        /// Stellt die Luftverteilungen und Luftübergaben der RLT-Kreise ein.
        /// </summary>
        /// <param name="pBuilding">Gebäude-Objekt</param>
        internal void AddAirDistributions(DIN18599Building pBuilding)
        {
            // fA_K_A is set to 0 for every distribution of every air circuit.
            foreach (P7AirCircuit pAirCircuit in pBuilding.CircuitAir.Values)
            {
                foreach (P7AirDistribution pAirDist in pAirCircuit.Distributions)
                {
                    ResetAirDistribution(pAirDist);
                }
            }

            // Each emission whose circuit type is e_AIR is cast to P7AirEmission, so such an
            // emission must be of that class or the cast throws.
            foreach (P7Emission pEmission in pBuilding.P7Emissions.Values)
            {
                if (pEmission.enCircuitType == CircuitType.e_AIR)
                {
                    ConfigureAirEmission((P7AirEmission)pEmission);
                }
            }
        }

        /// <summary>
        /// Legt den Kaltwasserkreis und den Kaltwasserkreis zur RLT an.
        /// </summary>
        /// <param name="pBuilding">Gebäude-Objekt</param>
        internal void AddColdWaterCircuits(DIN18599Building pBuilding)
        {
            if (bContainsNonResidential_Cooling2)
            {
                P7ColdWaterCircuit pColdWaterCircuit = pBuilding.NewCircuitColdWater(strCoolingWaterCircuitName, "GEG Referenzanlage - Kaltwasserkreis");
                // The same 5000 area rule as in Plan picks the unit, so the circuit is related to
                // a unit ID that Plan asked AddColdUnit to create.
                if (fA_NRNGF_W <= 5000f)
                    pBuilding.UnitCircuitInterrelation.AddRelation(strUnit6to12, strCoolingWaterCircuitName);
                else
                    pBuilding.UnitCircuitInterrelation.AddRelation(strUnit14to18, strCoolingWaterCircuitName);
                ConfigureCircuit(pColdWaterCircuit, pColdWaterCircuit.enCircuitType);

                P7ColdWaterEmission pCWE = pBuilding.NewEmissionColdWater("GEG_ColdWaterCircuit_EmissionType", "GEG Referenzanlage - Kaltwasserkreis Übergabe Type");
                ConfigureWaterEmission(pCWE);

                // One emission component is created per statically cooled non-residential zone,
                // the same zones summed in EvaluateZones. All of them share the single emission
                // type pCWE and are linked to their zone through strIDLink.
                foreach (P0Zone pZone in pBuilding.Zones.Values)
                {
                    if (!pZone.ResultsParameterZone.bIsNonResidentialZone)
                        continue;
                    if (pZone.enumConditioningByStaticSystems != 2 && pZone.enumConditioningByStaticSystems != 3)
                        continue;

                    P7EmissionComponent pE_Com = pColdWaterCircuit.NewEmission("GEG_ColdWaterCircuit_Emission " + pZone.strObjectID, "GEG Referenzanlage - Kaltwasserkreis Übergabe Zone " + pZone.strName);
                    ConfigureEmissionComponent(pE_Com, pColdWaterCircuit.enCircuitType);
                    pE_Com.strEmissionID = pCWE.strObjectID;
                    pE_Com.strIDLink = pZone.strObjectID;
                }

                P7ColdWaterDistribution pCWDist = pColdWaterCircuit.NewDistribution("GEG_ColdWaterCircuit_Distribution", "GEG Referenzanlage - Kaltwasserkreis Verteilung");
                ConfigureWaterDistribution(pCWDist);

                P7CircuitPump pCircuitPump = pBuilding.NewP7CircuitPump("GEG_ColdWaterCircuit_PumpType", "GEG Referenzanlage - Kaltwasserkreis Pumpe Type");
                ConfigurePump(pCircuitPump);

                P7CircuitPumpComponent pCircuitPumpComponent = pCWDist.NewPump("GEG_ColdWaterCircuit_Pump", "GEG Referenzanlage - Kaltwasserkreis Pumpe");
                pCircuitPumpComponent.strPumpID = pCircuitPump.strObjectID;
                ConfigurePumpComponent(pCircuitPumpComponent, pColdWaterCircuit.enCircuitType);
            }

            if (bContainsNonResidential_CoolingRLT)
            {
                P7ColdWaterForACCircuit pColdWaterACCircuit = pBuilding.NewCircuitColdWaterAC(strCoolingWaterCircuitRLTName, "GEG Referenzanlage - Kaltwasserkreis zur RLT");
                // The AC circuit is always related to the 6/12 unit. At up to 5000 m² that is the
                // only unit, and above 5000 m² it is the second unit added when
                // bContainsNonResidential1 holds.
                pBuilding.UnitCircuitInterrelation.AddRelation(strUnit6to12, strCoolingWaterCircuitRLTName);
                ConfigureCircuit(pColdWaterACCircuit, pColdWaterACCircuit.enCircuitType);

                P7ColdWaterForACEmission pACEmission = pBuilding.NewEmissionColdWaterAC("GEG_ColdWaterACCircuit_EmissionType", "GEG Referenzanlage - Kaltwasserkreis zur RLT Übergabe Type");

                // One emission component is created per AC unit, linked through strIDLink and
                // sharing the emission type pACEmission.
                foreach (P7ACSystemUnit pACSystemUnit in pBuilding.UnitAC.Values)
                {
                    P7EmissionComponent pE_Com = pColdWaterACCircuit.NewEmission("GEG_ColdWaterACCircuit_Emission " + pACSystemUnit.strObjectID, "GEG Referenzanlage - Kaltwasserkreis zur RLT Übergabe RLT-Einheit " + pACSystemUnit.strName);
                    ConfigureEmissionComponent(pE_Com, pColdWaterACCircuit.enCircuitType);
                    pE_Com.strEmissionID = pACEmission.strObjectID;
                    pE_Com.strIDLink = pACSystemUnit.strObjectID;
                }

                P7ColdWaterForACDistribution pCWDistRLT = pColdWaterACCircuit.NewDistribution("GEG_ColdWaterACCircuit_Distribution", "GEG Referenzanlage - Kaltwasserkreis zur RLT Verteilung");
                ConfigureAcDistribution(pCWDistRLT);
            }
        }
        
        /// <summary>
        /// Defaulteinstellungen für die Kälteerzeugungseinheiten.
        /// </summary>
        /// <param name="pCoolingUnit"></param>
        internal void ConfigureColdUnit(P7ColdGenerationUnit pCoolingUnit)
        {
            pCoolingUnit.enumCoolingSystem = 0;
            // The temperature pair is chosen by ID alone: strUnit14to18 gets 14/18, and any other
            // ID gets 6/12.
            if (pCoolingUnit.strObjectID == strUnit14to18)
            {
                pCoolingUnit.ftheta_VL = 14f;
                pCoolingUnit.ftheta_RL = 18f;
            }
            else
            {
                pCoolingUnit.ftheta_VL = 6f;
                pCoolingUnit.ftheta_RL = 12f;
            }
        }

        /// <summary>
        /// Defaulteinstellungen für den Kälteerzeuger-Typ der Referenzanlage.
        /// </summary>
        /// <param name="pGeneratorEE">Der Kälteerzeuger-Typ.</param>
        internal void ConfigureChiller(P7ColdGenerator pGeneratorEE)
        {
            pGeneratorEE.enumChiller = 0;
            pGeneratorEE.enumRefrigerantMedium = 0;
            pGeneratorEE.enumCompressor = (short)0;
            pGeneratorEE.enumControlReciprocatingCompressor = (short)1;
            pGeneratorEE.enumCompressionChiller = (short)1;
            pGeneratorEE.sGeneratorAge = (short)1995;
            
        }

        /// <summary>
        /// Der Kälteerzeuger bekommt die Energiequelle für elektrische Energie des Gebäudes.
        /// </summary>
        /// <param name="pBuilding">Gebäude-Objekt</param>
        /// <param name="pGeneratorComponentElectric"></param>
        internal void SetEnergySource(DIN18599Building pBuilding, P7ColdGeneratorComponent pGeneratorComponentElectric)
        {
            pGeneratorComponentElectric.strEnergySource = pBuilding.BuildingParameters.strEnergySourceIDForElectricalEnergy;
        }


        /// <summary>
        /// Defaultregeln fuer die RLT-Einheit der Referenzanlage
        /// </summary>
        /// <param name="pACSystemUnit">Lüftungsgerät (RLT-Einheit)</param>
        internal void ConfigureAcUnit(P7ACSystemUnit pACSystemUnit)
        {
            pACSystemUnit.bIntegratedFluidCirculationSystem = false;

            pACSystemUnit.btheta_h_ac_Standard = true;

            // A heat recovery type of 0 becomes 1, and other types are kept. The recovery rate is
            // set to 0.6 in every case.
            if (pACSystemUnit.enumTypeHeatRecovery == 0)
                pACSystemUnit.enumTypeHeatRecovery = 1;
            pACSystemUnit.fHeatRecoveryRate = 0.6f;


            // The supply air setpoint is fixed at 18 only for the two cooling modes. Other modes
            // keep their setpoint.
            if (pACSystemUnit.P3ResultsForUnit.enAirConditioning == AirConditioning.e_AC_With_Cooling_Only ||
                pACSystemUnit.P3ResultsForUnit.enAirConditioning == AirConditioning.e_AC_With_HeatingAndCooling
                )
                pACSystemUnit.theta_ZUL_setpoint.SetConstantValues(18f);

            float fAddSfpPower = 0f;

            // The SFP add-ons are summed on top of the base values. For example, a HEPA filter
            // plus a gas filter adds 1.3, giving 2.8 for supply and 2.3 for exhaust. Units in mode
            // e_AC_WithOut_Both keep their SFP values.
            if (pACSystemUnit.P3ResultsForUnit.enAirConditioning != AirConditioning.e_AC_WithOut_Both)
            {
                //für TLG18599 Kap 6.4.4.4.4
                if (pACSystemUnit.bHasExtendedPower13779_HEPAFilter)
                {
                    fAddSfpPower = fAddSfpPower + 1f;
                }
                if (pACSystemUnit.bHasExtendedPower13779_GasFilter)
                {
                    fAddSfpPower = fAddSfpPower + 0.3f;
                }
                if (pACSystemUnit.bHasExtendedPower13779_HeatRecoveryClassH2orH1)
                {
                    fAddSfpPower = fAddSfpPower + 0.3f;
                }

                pACSystemUnit.fP_sfp_ZUL = 1.5f + fAddSfpPower;
                pACSystemUnit.fP_sfp_ABL = 1.0f + fAddSfpPower;
            }

          
        }

        /// <summary>
        /// Defaulteinstellung für den Kaltwasserkreis zur Kaelteerzeugung
        /// </summary>
        /// <param name="pColdWaterCircuit"></param>
        /// <param name="enCircuitType"></param>
        internal void ConfigureCircuit(P7Circuit pColdWaterCircuit, CircuitType enCircuitType)
        {
            // Circuit types other than these two keep their flow and return temperatures.
            if (enCircuitType == CircuitType.e_COLD_WATER)
            {
                pColdWaterCircuit.ftheta_VL = 14f;
                pColdWaterCircuit.ftheta_RL = 18f;
            }
            else if (enCircuitType == CircuitType.e_COLD_WATER_PIPE)
            {
                pColdWaterCircuit.ftheta_VL = 6f;
                pColdWaterCircuit.ftheta_RL = 12f;
            }
        }

        /// <summary>
        /// Nur ein einfache Standardübergabe aus EN 15316-4-2 wird verwendet.
        /// </summary>
        /// <param name="pCWE">Die Kaltwasser-KUehleinheit.</param>
        internal void ConfigureWaterEmission(P7ColdWaterEmission pCWE)
        {
            // EN 15316-4-2 3.7.1.1
            pCWE.enumEmissionType = 1;
        }

        /// <summary>
        /// nach TLG18599-3 Kap 5.6.1 
        /// </summary>
        /// <param name="pAirEmission">Die Luft-KUehleinheit im RLT.</param>
        internal void ConfigureAirEmission(P7AirEmission pAirEmission)
        {
           pAirEmission.beta_vh_ce_Standard = true;
           pAirEmission.beta_vc_ce_Standard = true;
        }

        /// <summary>
        /// Hilfsenergie-Standardwert für Übergaben im Kaltwasserkreis aktivieren.
        /// </summary>
        /// <param name="pE_Com"></param>
        /// <param name="enCircuitType"></param>
        internal void ConfigureEmissionComponent(P7EmissionComponent pE_Com, CircuitType enCircuitType)
        {
            // The auxiliary-energy default is switched on only for e_COLD_WATER components.
            // Components of the AC circuit are left unchanged.
            if (enCircuitType == CircuitType.e_COLD_WATER)
                pE_Com.bf_c_ce_aux_Standard = true;
        }


        /// <summary>
        /// Luftverteilung der Referenzanlage einstellen.
        /// </summary>
        /// <param name="pAirDist">Die Luftverteilung.</param>
        internal void ResetAirDistribution(P7AirDistribution pAirDist)
        {
            pAirDist.fA_K_A = 0;
        }

     
        /// <summary>
        /// Die Kaltwasser-Verteilung bleibt unverändert.
        /// </summary>
        /// <param name="pCWDist">Di Kaltwasser-Verteilungseinheit.</param>
        internal void ConfigureWaterDistribution(P7ColdWaterDistribution pCWDist)
        {
        }

        /// <summary>
        /// Verlegung der Leitungen für die Kaltwasserverteilung zur RLT-Anlage.
        /// </summary>
        /// <param name="pCWDist">Die Kaltwasser-Verteilungseinheit für die Übergabe der Wärme an den luftseitigen Wärmetauscher in der RLT-Anlage.</param>
        internal void ConfigureAcDistribution(P7ColdWaterForACDistribution pCWDist)
        {
            pCWDist.enumPipePlacement = 1;

        }

        /// <summary>
        /// Defaultregeln für die Pumpe als Bestandteil eine Kaltwasserverteilung oder eines Primärkreises.
        /// </summary>
        /// <param name="pCircuitPump">Die Pumpe.</param>
        internal void ConfigurePump(P7CircuitPump pCircuitPump)
        {
            // Einstellungen Standard-Vergleichssystems
            pCircuitPump.bP_Pump_Standard = false;
        }

        /// <summary>
        /// Defaultregeln für die Pumpe als Bestandteil eine Kaltwasserverteilung.
        /// </summary>
        /// <param name="pCircuitPumpComponent">Die Pumpe.</param>
        /// <param name="enCircuitType"></param>
        internal void ConfigurePumpComponent(P7CircuitPumpComponent pCircuitPumpComponent, CircuitType enCircuitType)
        {
            //siehe Tabelle 4-1	Vorgaben in EN 15316-3 für CW-P-ATE-03*
            pCircuitPumpComponent.bHydraulicBalance = true;
            pCircuitPumpComponent.bHydraulicDecoupling = true;
            pCircuitPumpComponent.enumOperationModePumps = 1;

            // For example, an e_COLD_WATER pump gets an overflow valve, ratio 0.1 and controlled
            // operation. Pipe and primary circuit pumps get ratio 0.3 and no control. Any other
            // type keeps only the three settings above.
            if (enCircuitType == CircuitType.e_COLD_WATER)
            {
                pCircuitPumpComponent.bOverflowValve = true;
                pCircuitPumpComponent.fRatioVdot_Z = 0.1f;
                pCircuitPumpComponent.bPumpControled = true;
            }
            else if (enCircuitType == CircuitType.e_COLD_WATER_PIPE ||
                     enCircuitType == CircuitType.e_PRIMARY_CIRCUIT)
            {
                pCircuitPumpComponent.bOverflowValve = true;
                pCircuitPumpComponent.fRatioVdot_Z = 0.3f;
                pCircuitPumpComponent.bPumpControled = false;
            } 
        }
    }
}
