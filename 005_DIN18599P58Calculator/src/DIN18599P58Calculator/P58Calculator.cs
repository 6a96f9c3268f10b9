using System;
using BeldeRen;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P58HeatingDHWSystems;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599P9Calculator;
using HeatingDHW = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatingDHW;

namespace DIN18599P58Calculator
{
    /// <summary>
    /// Heating (DIN V 18599-5), hot water (DIN V 18599-8) and the heating part of residential
    /// ventilation (DIN V 18599-6): the calculation runs from the emitters through the circuits
    /// (emission, distribution) to the generation units (storage, generation), each step adding
    /// its losses to the heat the next one has to deliver. The losses inside the thermal
    /// envelope go back to the zones as internal heat sources for the next iteration of the
    /// net energy. The sub calculators are fields so that the 2011 and 2018 editions replace
    /// them with theirs.
    /// </summary>
    public class P58Calculator
    {
        protected internal AdditionalInterfaces theAdditionalInterfaces;

        internal P58CalculatorDistribution m_CalculatorDistribution;
        internal P58CalculatorGeneration m_CalculatorGeneration;
        internal P58CalculatorStorage m_CalculatorStorage;
        internal P58CalculatorOperatingData m_CalculatorOperatingData;
        internal P58CalculatorEmission m_CalculatorEmission;
        internal P58CheckConsistency m_CheckConsistency;
        internal P9Calculator m_CalculatorP9;

        public P58Calculator(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
            m_CalculatorDistribution = new P58CalculatorDistribution(pAdditionalInterfaces);
            m_CalculatorGeneration = new P58CalculatorGeneration(pAdditionalInterfaces);
            m_CalculatorStorage = new P58CalculatorStorage(pAdditionalInterfaces);
            m_CalculatorOperatingData = new P58CalculatorOperatingData(pAdditionalInterfaces);
            m_CalculatorEmission = new P58CalculatorEmission(pAdditionalInterfaces);
            m_CheckConsistency = new P58CheckConsistency(pAdditionalInterfaces);
            m_CalculatorP9 = new P9Calculator(pAdditionalInterfaces);
        }

        /// <summary>
        /// The consistency checks of the heating, hot-water and ventilation systems.
        /// </summary>
        public P58CheckConsistency CheckConsistencyP58
        {
            get { return m_CheckConsistency; }
        }

        #region Calculation

        /// <summary>
        /// One pass through all heating, hot-water and residential ventilation systems with the
        /// net energies of the current iteration. The first iteration raises the warnings of
        /// missing links, the last one the warnings of undersized generators.
        /// </summary>
        public void CalculateHeatingDHWSystem(DIN18599Building pBuilding, bool pFirstIteration, bool pLastIteration)
        {
            m_CalculatorGeneration.bFirstIteration = pFirstIteration;
            m_CalculatorGeneration.bLastIteration = pLastIteration;

            ResetData(pBuilding);
            m_CalculatorOperatingData.CollectSystemConfiguration(pBuilding);
            CheckForRVHeatPumps(pBuilding);

            CalcCircuitHeatAirRV(pBuilding, pFirstIteration);
            CalcResidentialVentilationUnit(pBuilding);
            CalcDHWCircuit(pBuilding, pFirstIteration);
            CalcHeatingCircuit(pBuilding, pFirstIteration);
            CalcHeatingCircuitAC(pBuilding, pFirstIteration);
            CalcHeatingCircuitChiller(pBuilding, pFirstIteration);
            CalcHeatingCircuitRV(pBuilding, pFirstIteration);

            // The units take the demand of their circuits before storages and generators are
            // calculated; the editions' calculators of the units rely on it.
            foreach (P8DHWGenerationUnit lUnit in pBuilding.UnitDHW.Values)
            {
                CollectCircuitsOfDHWUnit(pBuilding, lUnit);
            }
            foreach (P5HeatGenerationUnit lUnit in pBuilding.UnitHeating.Values)
            {
                CollectCircuitsOfHeatingUnit(pBuilding, lUnit);
            }
            CalcDHWGenerationUnit_StorageAndEnvironmental(pBuilding);
            CalcHeatGenerationUnit_StorageAndEnvironmental(pBuilding);
            CalcDHWGenerationUnit_Generation(pBuilding);
            CalcHeatGenerationUnit_Generation(pBuilding, pLastIteration);

            foreach (P5HeatGenerationUnit lUnit in pBuilding.UnitHeating.Values)
            {
                lUnit.ResultsEnergy.AddUp();
                lUnit.ResultsEnergy.AddUpMonth();
            }
            foreach (P8DHWGenerationUnit lUnit in pBuilding.UnitDHW.Values)
            {
                lUnit.ResultsEnergy.AddUp();
                lUnit.ResultsEnergy.AddUpMonth();
            }
        }

        /// <summary>
        /// Clears the results of the previous pass: the system losses given to the zones, and the
        /// results and monthly operating data of units, circuits and components. The
        /// configuration of the operating data stays.
        /// </summary>
        protected internal virtual void ResetData(DIN18599Building pBuilding)
        {
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                for (short i = 0; i < 12; i++)
                {
                    lZone.P5ResultsHeating.Monthly[i].fQ_I_h = 0;
                    lZone.P5ResultsHeating.Monthly[i].fQ_I_w = 0;
                    lZone.P8ResultsDHW.Monthly[i].fQ_I_w = 0;
                    lZone.P8ResultsDHW.Monthly[i].fQ_I_h = 0;
                }
            }
            foreach (P5HeatGenerationUnit lUnit in pBuilding.UnitHeating.Values)
            {
                ResetUnit(lUnit);
            }
            foreach (P8DHWGenerationUnit lUnit in pBuilding.UnitDHW.Values)
            {
                ResetUnit(lUnit);
            }
            foreach (P6RVSystemUnit lUnit in pBuilding.UnitRV.Values)
            {
                lUnit.ResultsEnergy = new P5ResultsEnergyHeat();
                ResetOperatingData(lUnit.OperatingData);
            }
            foreach (P58Circuit lCircuit in AllCircuits(pBuilding))
            {
                lCircuit.ResultsEnergy.Reset();
                ResetOperatingData(lCircuit.OperatingData);
                foreach (P58Distribution lDistribution in lCircuit.Distributions)
                {
                    ResetDistribution(lDistribution);
                }
                foreach (P58EmissionComponent lEmission in lCircuit.Emissions)
                {
                    lEmission.ResultsEnergy.Reset();
                    ResetOperatingData(lEmission.OperatingData);
                }
            }
        }

        private void ResetUnit(P58GenerationUnit pUnit)
        {
            if (pUnit is P8DHWGenerationUnit)
            {
                ((P8DHWGenerationUnit)pUnit).ResultsEnergy = new P8ResultsEnergyDHW();
            }
            else
            {
                pUnit.ResultsEnergy = new P5ResultsEnergyHeat();
            }
            ResetOperatingData(pUnit.OperatingData);
            foreach (P58HeatGeneratorComponent lGenerator in pUnit.Generators)
            {
                lGenerator.ResultsEnergy.Reset();
                lGenerator.ResultsEnergyDHW.Reset();
            }
            foreach (P58StorageComponent lStorage in pUnit.Storage)
            {
                lStorage.ResultsEnergy.Reset();
            }
            foreach (P58Distribution lDistribution in pUnit.StorageDistribution)
            {
                ResetDistribution(lDistribution);
            }
        }

        private static void ResetDistribution(P58Distribution pDistribution)
        {
            pDistribution.ResultsEnergy.Reset();
            // the design heat flow of a hot-water distribution is summed over its pipes anew
            if (pDistribution is P8DHWDistribution)
            {
                ((P8DHWDistribution)pDistribution).fQdot_w_d = 0;
            }
            foreach (P58CircuitPipeComponent lPipe in pDistribution.Pipes)
            {
                lPipe.ResultsEnergy.Reset();
            }
            foreach (P58CircuitPumpComponent lPump in pDistribution.Pumps)
            {
                lPump.ResultsEnergy.Reset();
            }
        }

        /// <summary>
        /// Clears the monthly values and sums of operating data; the zone relations are
        /// collected anew in each pass.
        /// </summary>
        private static void ResetOperatingData(P58OperatingData pOP)
        {
            if (pOP == null)
            {
                return;
            }
            for (short i = 0; i < pOP.Monthly.Length; i++)
            {
                pOP.Monthly[i] = new P5Results();
            }
            pOP.fA_NGF = 0;
            pOP.fQdot_N = 0;
            if (pOP is P5OperatingData)
            {
                P5OperatingData lOP = (P5OperatingData)pOP;
                lOP.fQdot_x_max = 0;
                lOP.fA_NGF_ac = 0;
                lOP.fA_NGF_r = 0;
                lOP.fA_NGF_rv = 0;
                lOP.fV = 0;
                lOP.ZoneRelationHeatWater.Clear();
                lOP.ZoneRelationHeatAirRV.Clear();
                lOP.ZoneRelationHeatWaterAC.Clear();
                lOP.ZoneRelationHeatWaterChiller.Clear();
                lOP.ZoneRelationHeatWaterRV.Clear();
                lOP.ZoneRelationHeatForDHW.Clear();
            }
            if (pOP is P8OperatingData)
            {
                P8OperatingData lOP = (P8OperatingData)pOP;
                lOP.fQ_w_b_d = 0;
                lOP.ZoneRelationDHW.Clear();
            }
        }

        /// <summary>
        /// All circuits of the heating, hot-water and residential ventilation systems.
        /// </summary>
        protected internal static System.Collections.Generic.List<P58Circuit> AllCircuits(DIN18599Building pBuilding)
        {
            System.Collections.Generic.List<P58Circuit> lCircuits = new System.Collections.Generic.List<P58Circuit>();
            foreach (P5HeatWaterCircuit c in pBuilding.CircuitHeatWater.Values) lCircuits.Add(c);
            foreach (P5HeatWaterForACCircuit c in pBuilding.CircuitHeatWaterAC.Values) lCircuits.Add(c);
            foreach (P5HeatWaterForChillerCircuit c in pBuilding.CircuitHeatWaterChiller.Values) lCircuits.Add(c);
            foreach (P5HeatWaterForRVCircuit c in pBuilding.CircuitHeatWaterRV.Values) lCircuits.Add(c);
            foreach (P6HeatAirCircuit c in pBuilding.CircuitHeatAirRV.Values) lCircuits.Add(c);
            foreach (P8DHWCircuit c in pBuilding.CircuitDHW.Values) lCircuits.Add(c);
            return lCircuits;
        }

        #endregion

        #region Circuits

        /// <summary>
        /// Static heating: the heating water circuits with their emitters and distribution.
        /// </summary>
        protected internal virtual void CalcHeatingCircuit(DIN18599Building pBuilding, bool pFirstIteration)
        {
            foreach (P5HeatWaterCircuit lCircuit in pBuilding.CircuitHeatWater.Values)
            {
                CalcCircuitHeatWater(pBuilding, lCircuit, pFirstIteration);
            }
        }

        /// <summary>
        /// Heating water circuits that supply the heating coils of air-conditioning units.
        /// </summary>
        protected internal virtual void CalcHeatingCircuitAC(DIN18599Building pBuilding, bool pFirstIteration)
        {
            foreach (P5HeatWaterForACCircuit lCircuit in pBuilding.CircuitHeatWaterAC.Values)
            {
                CalcCircuitHeatWater(pBuilding, lCircuit, pFirstIteration);
            }
        }

        /// <summary>
        /// Heating water circuits that drive absorption chillers.
        /// </summary>
        protected internal virtual void CalcHeatingCircuitChiller(DIN18599Building pBuilding, bool pFirstIteration)
        {
            foreach (P5HeatWaterForChillerCircuit lCircuit in pBuilding.CircuitHeatWaterChiller.Values)
            {
                CalcCircuitHeatWater(pBuilding, lCircuit, pFirstIteration);
            }
        }

        /// <summary>
        /// Heating water circuits that supply the reheating coils of residential ventilation.
        /// </summary>
        protected internal virtual void CalcHeatingCircuitRV(DIN18599Building pBuilding, bool pFirstIteration)
        {
            foreach (P5HeatWaterForRVCircuit lCircuit in pBuilding.CircuitHeatWaterRV.Values)
            {
                CalcCircuitHeatWater(pBuilding, lCircuit, pFirstIteration);
            }
        }

        /// <summary>
        /// One heating water circuit: the demand of each emitter from its zone, the emission
        /// losses, the sum over the emitters, then the distribution losses of pipes and pumps.
        /// The circuit's operating data then holds the heat the generation units have to deliver
        /// (Q_h,b + Q_h,ce + Q_h,d), its results the losses per month.
        /// </summary>
        protected internal virtual void CalcCircuitHeatWater(DIN18599Building pBuilding, P5Circuit pCircuit, bool pFirstIteration)
        {
            P5OperatingData lOP = (P5OperatingData)pCircuit.OperatingData;
            // the losses of emission and distribution of the circuit per month
            P5ResultsEnergyHeat lLosses = new P5ResultsEnergyHeat();
            float[] lDemand = new float[12];
            foreach (P5HeatEmissionComponent lEmission in pCircuit.Emissions)
            {
                if (string.IsNullOrEmpty(lEmission.strParentID))
                {
                    lEmission.strParentID = pCircuit.strObjectID;
                }
                m_CalculatorOperatingData.CalcOperatingData(lEmission, pBuilding, pFirstIteration, pCircuit);
                m_CalculatorEmission.CalculateEmission(lEmission, pBuilding);
                m_CalculatorOperatingData.CalcOperatingData(lOP, lEmission.OperatingData, 1f);
                for (short i = 0; i < 12; i++)
                {
                    lDemand[i] += lEmission.OperatingData.Monthly[i].fQ_h_b;
                    lLosses.Monthly[i].fQ_h.ce += lEmission.ResultsEnergy.fQ_x[i];
                    lLosses.Monthly[i].fQ_h_aux.ce_aux += lEmission.ResultsEnergy.fQ_x_aux[i];
                    pCircuit.ResultsEnergy.fQ_x_aux[i] += lEmission.ResultsEnergy.fQ_x_aux[i];
                }
                AddUpSinksAndSourcesZone(pBuilding, lEmission, lEmission.ResultsEnergy, HeatingDHW.HEATING);
            }

            // load of the emitters, and from it the mean water temperature of the circuit
            m_CalculatorOperatingData.CalcLoadDegreeEmission(lOP, lLosses, (short)HeatingDHW.HEATING);
            m_CalculatorOperatingData.CalcMediumTemperature(lOP, null);
            m_CalculatorDistribution.GetOptionsCircuit(pCircuit, pBuilding);

            foreach (P58Distribution lDistribution in pCircuit.Distributions)
            {
                CalcDistribution(pBuilding, lDistribution, lOP, pCircuit.Geometry);
                for (short i = 0; i < 12; i++)
                {
                    lLosses.Monthly[i].fQ_h.d += lDistribution.ResultsEnergy.fQ_x[i];
                    lLosses.Monthly[i].fQ_h_aux.d_aux += lDistribution.ResultsEnergy.fQ_x_aux[i];
                    pCircuit.ResultsEnergy.fQ_x_aux[i] += lDistribution.ResultsEnergy.fQ_x_aux[i];
                }
            }

            // heat the circuit takes from its generation units: demand plus emission and
            // distribution losses (Q_h,b + Q_h,ce + Q_h,d)
            m_CalculatorOperatingData.CalcLoadDegreeDistribution(lOP, lLosses, (short)HeatingDHW.HEATING);
            for (short i = 0; i < 12; i++)
            {
                pCircuit.ResultsEnergy.fQ_x[i] = lLosses.Monthly[i].fQ_h.ce + lLosses.Monthly[i].fQ_h.d;
                lOP.Monthly[i].fQ_h_b = lDemand[i];
                lOP.Monthly[i].fQ_h.b = lDemand[i];
                lOP.Monthly[i].fQ_h.ce = lLosses.Monthly[i].fQ_h.ce;
                lOP.Monthly[i].fQ_h.d = lLosses.Monthly[i].fQ_h.d;
                lOP.Monthly[i].fQ_h_aux.ce_aux = lLosses.Monthly[i].fQ_h_aux.ce_aux;
                lOP.Monthly[i].fQ_h_aux.d_aux = lLosses.Monthly[i].fQ_h_aux.d_aux;
            }
            pCircuit.ResultsEnergy.AddUp();
            SetAnnual(pCircuit, lOP);
            lOP.AddUpMonth();
        }

        /// <summary>
        /// The yearly values of a circuit by process (demand, emission and distribution losses,
        /// auxiliary energy).
        /// </summary>
        protected internal static void SetAnnual(P58Circuit pCircuit, P58OperatingData pOP)
        {
            P58ResultsEnergyAnnual lAnnual = new P58ResultsEnergyAnnual();
            foreach (P5Results lMonth in pOP.Monthly)
            {
                foreach ((P58ResultsEnergy lSum, P58ResultsEnergy lPart) in new[] { (lAnnual.fQ_h, lMonth.fQ_h), (lAnnual.fQ_rv, lMonth.fQ_rv), (lAnnual.fQ_w, lMonth.fQ_w) })
                {
                    lSum.b += lPart.b;
                    lSum.ce += lPart.ce;
                    lSum.d += lPart.d;
                }
                foreach ((P58ResultsAuxiliary lSum, P58ResultsAuxiliary lPart) in new[] { (lAnnual.fQ_h_aux, lMonth.fQ_h_aux), (lAnnual.fQ_rv_aux, lMonth.fQ_rv_aux), (lAnnual.fQ_w_aux, lMonth.fQ_w_aux) })
                {
                    lSum.ce_aux += lPart.ce_aux;
                    lSum.d_aux += lPart.d_aux;
                    lSum.fValue += lPart.ce_aux + lPart.d_aux;
                }
            }
            lAnnual.fValue = lAnnual.fQ_h.b + lAnnual.fQ_h.ce + lAnnual.fQ_h.d + lAnnual.fQ_rv.b + lAnnual.fQ_rv.ce + lAnnual.fQ_rv.d + lAnnual.fQ_w.b + lAnnual.fQ_w.ce + lAnnual.fQ_w.d;
            pCircuit.ResultsEnergy.Annual = lAnnual;
        }

        /// <summary>
        /// One distribution: the medium temperature and operating hours, the heat losses of the
        /// pipes at their ambient temperature (those inside the envelope go to the zones) and
        /// the auxiliary energy of the pumps.
        /// </summary>
        protected internal virtual void CalcDistribution(DIN18599Building pBuilding, P58Distribution pDistribution, P58OperatingData pOP, P0Geometry pGeometry)
        {
            m_CalculatorDistribution.CalculateDistribution(pDistribution, pOP, pGeometry);
            float lA_NGF = pOP.fA_NGF > 0 ? pOP.fA_NGF : pGeometry.fL * pGeometry.fB;
            foreach (P58CircuitPipeComponent lPipe in pDistribution.Pipes)
            {
                for (short i = 0; i < 12; i++)
                {
                    lPipe.AmbientTemperature.ft_h[i] = pOP.Monthly[i].ft_x;
                }
                CalcAmbientTemperature(pBuilding, lPipe.AmbientTemperature, pDistribution.enTypeOfDistribution == HeatingDHW.DHW);
                m_CalculatorDistribution.CalculatePipe(lPipe, pDistribution, pOP, pBuilding, lA_NGF);
                for (short i = 0; i < 12; i++)
                {
                    pDistribution.ResultsEnergy.fQ_x[i] += lPipe.ResultsEnergy.fQ_x[i];
                    pDistribution.ResultsEnergy.fQ_I_x[i] += lPipe.ResultsEnergy.fQ_I_x[i];
                }
                AddUpSinksAndSourcesZone(pBuilding, lPipe.AmbientTemperature, lPipe.ResultsEnergy, pDistribution.enTypeOfDistribution);
            }
            foreach (P58CircuitPumpComponent lPump in pDistribution.Pumps)
            {
                m_CalculatorDistribution.CalculatePump(lPump, pDistribution, pOP);
                for (short i = 0; i < 12; i++)
                {
                    pDistribution.ResultsEnergy.fQ_x_aux[i] += lPump.ResultsEnergy.fQ_x_aux[i];
                }
            }
            pDistribution.ResultsEnergy.AddUp();
        }

        /// <summary>
        /// Hot water: the demand of the draw-off points from their zones (DIN V 18599-8 has no
        /// emission losses) and the losses of the distribution and circulation.
        /// </summary>
        protected internal virtual void CalcDHWCircuit(DIN18599Building pBuilding, bool pFirstIteration)
        {
            foreach (P8DHWCircuit lCircuit in pBuilding.CircuitDHW.Values)
            {
                P8OperatingData lOP = (P8OperatingData)lCircuit.OperatingData;
                foreach (P8DHWEmissionComponent lEmission in lCircuit.Emissions)
                {
                    if (string.IsNullOrEmpty(lEmission.strParentID))
                    {
                        lEmission.strParentID = lCircuit.strObjectID;
                    }
                    m_CalculatorOperatingData.CalcOperatingData(lEmission, pBuilding, pFirstIteration, lCircuit);
                    m_CalculatorOperatingData.CalcOperatingData(lOP, lEmission.OperatingData, 1f);
                }
                for (short i = 0; i < 12; i++)
                {
                    lOP.Monthly[i].fQ_w_outg = lOP.Monthly[i].fQ_w_b;
                    lOP.Monthly[i].fQ_w.b = lOP.Monthly[i].fQ_w_b;
                }
                foreach (P58Distribution lDistribution in lCircuit.Distributions)
                {
                    CalcDistribution(pBuilding, lDistribution, lOP, lCircuit.Geometry);
                    for (short i = 0; i < 12; i++)
                    {
                        lOP.Monthly[i].fQ_w.d += lDistribution.ResultsEnergy.fQ_x[i];
                        lOP.Monthly[i].fQ_w_aux.d_aux += lDistribution.ResultsEnergy.fQ_x_aux[i];
                        lCircuit.ResultsEnergy.fQ_x[i] += lDistribution.ResultsEnergy.fQ_x[i];
                        lCircuit.ResultsEnergy.fQ_x_aux[i] += lDistribution.ResultsEnergy.fQ_x_aux[i];
                    }
                }
                for (short i = 0; i < 12; i++)
                {
                    lOP.Monthly[i].fQ_w_outg = lOP.Monthly[i].fQ_w_b + lOP.Monthly[i].fQ_w.d;
                }
                lCircuit.ResultsEnergy.AddUp();
                SetAnnual(lCircuit, lOP);
                lOP.AddUpMonth();
            }
        }

        /// <summary>
        /// Residential ventilation as heating: the heat the supply air brings into the zones
        /// (emission of the air circuits).
        /// </summary>
        protected internal virtual void CalcCircuitHeatAirRV(DIN18599Building pBuilding, bool pFirstIteration)
        {
            foreach (P6HeatAirCircuit lCircuit in pBuilding.CircuitHeatAirRV.Values)
            {
                P5OperatingData lOP = (P5OperatingData)lCircuit.OperatingData;
                foreach (P5HeatEmissionComponent lEmission in lCircuit.Emissions)
                {
                    if (string.IsNullOrEmpty(lEmission.strParentID))
                    {
                        lEmission.strParentID = lCircuit.strObjectID;
                    }
                    m_CalculatorOperatingData.CalcOperatingData(lEmission, pBuilding, pFirstIteration, lCircuit);
                    m_CalculatorEmission.CalculateEmission(lEmission, pBuilding);
                    m_CalculatorOperatingData.CalcOperatingData(lOP, lEmission.OperatingData, 1f);
                    for (short i = 0; i < 12; i++)
                    {
                        lOP.Monthly[i].fQ_rv.b += lEmission.OperatingData.Monthly[i].fQ_rv_b;
                        lOP.Monthly[i].fQ_rv.ce += lEmission.ResultsEnergy.fQ_x[i];
                        lOP.Monthly[i].fQ_rv_aux.ce_aux += lEmission.ResultsEnergy.fQ_x_aux[i];
                        lCircuit.ResultsEnergy.fQ_x[i] += lEmission.ResultsEnergy.fQ_x[i];
                        lCircuit.ResultsEnergy.fQ_x_aux[i] += lEmission.ResultsEnergy.fQ_x_aux[i];
                    }
                    AddUpSinksAndSourcesZone(pBuilding, lEmission, lEmission.ResultsEnergy, HeatingDHW.HEATING);
                }
                for (short i = 0; i < 12; i++)
                {
                    lOP.Monthly[i].fQ_rv_outg = lOP.Monthly[i].fQ_rv_b + lOP.Monthly[i].fQ_rv.ce;
                }
                lCircuit.ResultsEnergy.AddUp();
                SetAnnual(lCircuit, lOP);
                lOP.AddUpMonth();
            }
        }

        /// <summary>
        /// The residential ventilation units: heat recovery, heat pumps and fans of DIN V
        /// 18599-6.
        /// </summary>
        protected internal virtual void CalcResidentialVentilationUnit(DIN18599Building pBuilding)
        {
            foreach (P6RVSystemUnit lUnit in pBuilding.UnitRV.Values)
            {
                // the unit takes the air volumes and times of the circuits it supplies
                foreach (P0CircuitRelation lRelation in lUnit.OperatingData.CircuitRelationHeatAirRV ?? new IBPArrayList<P0CircuitRelation>())
                {
                    P6HeatAirCircuit lCircuit = pBuilding.GetCircuitHeatAirRV(lRelation.strCircuitID);
                    if (lCircuit != null)
                    {
                        m_CalculatorOperatingData.CalcOperatingData(lUnit.OperatingData, (P5OperatingData)lCircuit.OperatingData, lRelation.fContribution);
                    }
                }
                m_CalculatorGeneration.CalculateRVSystem(lUnit, pBuilding);
                // fans, control and electric preheating are the unit's auxiliary energy, which P1
                // gives to the zones of its air circuits
                for (short i = 0; i < 12; i++)
                {
                    lUnit.ResultsEnergy.Monthly[i].fQ_rv_aux.g_aux = lUnit.fQ_Vent_aux[i] + lUnit.fQ_Reg_aux[i] + lUnit.fQ_Vorw_aux[i];
                }
                lUnit.ResultsEnergy.AddUp();
                lUnit.ResultsEnergy.AddUpMonth();
            }
        }

        #endregion

        #region Generation units

        /// <summary>
        /// The heat each heating unit has to deliver from its circuits (collected before, weighted
        /// by the share of each circuit relation), then the losses of its storages and storage
        /// distributions.
        /// </summary>
        protected internal virtual void CalcHeatGenerationUnit_StorageAndEnvironmental(DIN18599Building pBuilding)
        {
            foreach (P5HeatGenerationUnit lUnit in pBuilding.UnitHeating.Values)
            {
                P5OperatingData lOP = lUnit.OperatingData;
                m_CalculatorGeneration.CalculateNominalCapacity(lUnit, pBuilding);
                m_CalculatorOperatingData.CalcLoadDegreeStorage(lOP, lUnit.ResultsEnergy);
                for (short i = 0; i < 12; i++)
                {
                    lOP.Monthly[i].fQ_x_outg_total = lOP.Monthly[i].fQ_x_outg;
                }

                if (lUnit.Storage.Count > 0)
                {
                    m_CalculatorOperatingData.CalcMediumTemperature(lOP, null);
                }
                CalcStorageAndStorageDistribution(pBuilding, lUnit, HeatingDHW.HEATING, (i, q) => lOP.Monthly[i].fQ_x_outg += q);
                for (short i = 0; i < 12; i++)
                {
                    lOP.Monthly[i].fQ_x_outg_total = lOP.Monthly[i].fQ_x_outg + lOP.Monthly[i].fQ_w_outg;
                    lUnit.ResultsEnergy.Monthly[i].fQ_h.outg = lOP.Monthly[i].fQ_x_outg;
                }
                foreach (P58HeatGeneratorComponent lGenerator in lUnit.Generators)
                {
                    if (GeneratorCalculatedBeforeGeneration(lGenerator, lUnit))
                    {
                        // the CHP takes its share of the whole heat, the other generators deliver the rest
                        m_CalculatorP9.CalculateCombinedHeatPowerGeneration((P9CombinedHeatPowerGeneration)lGenerator, lOP, pBuilding, HeatingDHW.HEATING, lUnit);
                        for (short i = 0; i < 12; i++)
                        {
                            lOP.Monthly[i].fQ_x_outg = Math.Max(lOP.Monthly[i].fQ_x_outg - ((P9CombinedHeatPowerGeneration)lGenerator).fQ_h_outg_CHP[i], 0);
                        }
                    }
                }
                lOP.AddUpMonth();
                lUnit.ResultsEnergy.AddUp();
                lUnit.ResultsEnergy.AddUpMonth();
            }
        }

        /// <summary>
        /// The storages of a generation unit and the distribution between generator and storage:
        /// their losses (those inside the envelope go to the zones) and auxiliary energy are
        /// added to the unit's results of heating or hot water and to the heat the generators
        /// deliver (pAddOutput, by month).
        /// </summary>
        protected internal virtual void CalcStorageAndStorageDistribution(DIN18599Building pBuilding, P58GenerationUnit pUnit, HeatingDHW pType, Action<int, float> pAddOutput)
        {
            P58OperatingData lOP = pUnit.OperatingData;
            foreach (P58StorageComponent lStorage in pUnit.Storage)
            {
                for (short i = 0; i < 12; i++)
                {
                    lStorage.AmbientTemperature.ft_h[i] = lOP.Monthly[i].ft_x;
                }
                CalcAmbientTemperature(pBuilding, lStorage.AmbientTemperature, false);
                m_CalculatorStorage.CalculateStorage(lStorage, lOP, pType);
                for (short i = 0; i < 12; i++)
                {
                    UnitEnergy(pUnit, pType, i).s += lStorage.ResultsEnergy.fQ_x[i];
                    UnitAuxiliary(pUnit, pType, i).s_aux += lStorage.ResultsEnergy.fQ_x_aux[i];
                    pAddOutput(i, lStorage.ResultsEnergy.fQ_x[i]);
                }
                AddUpSinksAndSourcesZone(pBuilding, lStorage.AmbientTemperature, lStorage.ResultsEnergy, pType);
            }
            foreach (P58Distribution lDistribution in pUnit.StorageDistribution)
            {
                CalcDistribution(pBuilding, lDistribution, lOP, pUnit.Geometry);
                for (short i = 0; i < 12; i++)
                {
                    UnitEnergy(pUnit, pType, i).d += lDistribution.ResultsEnergy.fQ_x[i];
                    UnitAuxiliary(pUnit, pType, i).d_aux += lDistribution.ResultsEnergy.fQ_x_aux[i];
                    pAddOutput(i, lDistribution.ResultsEnergy.fQ_x[i]);
                }
            }
        }

        /// <summary>
        /// The month's results of heating or hot water of a generation unit.
        /// </summary>
        private static P58ResultsEnergy UnitEnergy(P58GenerationUnit pUnit, HeatingDHW pType, int pMonth)
        {
            P5Results lMonth = pUnit is P8DHWGenerationUnit ? ((P8DHWGenerationUnit)pUnit).ResultsEnergy.Monthly[pMonth] : pUnit.ResultsEnergy.Monthly[pMonth];
            return pType == HeatingDHW.DHW ? lMonth.fQ_w : lMonth.fQ_h;
        }

        private static P58ResultsAuxiliary UnitAuxiliary(P58GenerationUnit pUnit, HeatingDHW pType, int pMonth)
        {
            P5Results lMonth = pUnit is P8DHWGenerationUnit ? ((P8DHWGenerationUnit)pUnit).ResultsEnergy.Monthly[pMonth] : pUnit.ResultsEnergy.Monthly[pMonth];
            return pType == HeatingDHW.DHW ? lMonth.fQ_w_aux : lMonth.fQ_h_aux;
        }

        /// <summary>
        /// Sums the operating data and the losses of all circuits a heating unit supplies, each
        /// with the share of its circuit relation.
        /// </summary>
        protected internal virtual void CollectCircuitsOfHeatingUnit(DIN18599Building pBuilding, P5HeatGenerationUnit pUnit)
        {
            P5OperatingData lOP = pUnit.OperatingData;
            System.Collections.Generic.List<P0CircuitRelation> lRelations = new System.Collections.Generic.List<P0CircuitRelation>();
            foreach (IBPArrayList<P0CircuitRelation> lList in new[] { lOP.CircuitRelationHeatWater, lOP.CircuitRelationHeatWaterForAC, lOP.CircuitRelationHeatWaterForChiller, lOP.CircuitRelationHeatWaterForRV })
            {
                if (lList != null)
                {
                    lRelations.AddRange(lList);
                }
            }
            foreach (P0CircuitRelation lRelation in lRelations)
            {
                P5Circuit lCircuit = pBuilding.GetCircuit(lRelation.strCircuitID) as P5Circuit;
                if (lCircuit == null)
                {
                    continue;
                }
                P5OperatingData lCircuitOP = (P5OperatingData)lCircuit.OperatingData;
                float lShare = lRelation.fContribution;
                m_CalculatorOperatingData.CalcOperatingData(lOP, lCircuitOP, lShare);
                for (short i = 0; i < 12; i++)
                {
                    P5Results lTarget = pUnit.ResultsEnergy.Monthly[i];
                    P5Results lSource = lCircuitOP.Monthly[i];
                    P58ResultsEnergy lEnergy = lCircuit is P5HeatWaterForACCircuit ? lTarget.fQ_h_ac
                        : lCircuit is P5HeatWaterForChillerCircuit ? lTarget.fQ_h_r
                        : lCircuit is P5HeatWaterForRVCircuit ? lTarget.fQ_rv
                        : lTarget.fQ_h;
                    P58ResultsAuxiliary lAux = lCircuit is P5HeatWaterForACCircuit ? lTarget.fQ_h_ac_aux
                        : lCircuit is P5HeatWaterForChillerCircuit ? lTarget.fQ_h_r_aux
                        : lCircuit is P5HeatWaterForRVCircuit ? lTarget.fQ_rv_aux
                        : lTarget.fQ_h_aux;
                    lEnergy.b += lSource.fQ_h.b * lShare;
                    lEnergy.ce += lSource.fQ_h.ce * lShare;
                    lEnergy.d += lSource.fQ_h.d * lShare;
                    lAux.ce_aux += lSource.fQ_h_aux.ce_aux * lShare;
                    lAux.d_aux += lSource.fQ_h_aux.d_aux * lShare;
                    lEnergy.outg += lSource.fQ_x_outg * lShare;
                    lOP.Monthly[i].fQ_x_outg += lSource.fQ_x_outg * lShare;
                }
            }
            lOP.AddUpMonth();
        }

        /// <summary>
        /// Sums the operating data and the losses of all circuits a hot-water unit supplies, each
        /// with the share of its circuit relation.
        /// </summary>
        protected internal virtual void CollectCircuitsOfDHWUnit(DIN18599Building pBuilding, P8DHWGenerationUnit pUnit)
        {
            P8OperatingData lOP = pUnit.OperatingData;
            foreach (P0CircuitRelation lRelation in lOP.CircuitRelationDHW ?? new IBPArrayList<P0CircuitRelation>())
            {
                P8DHWCircuit lCircuit = pBuilding.GetCircuitDHW(lRelation.strCircuitID);
                if (lCircuit == null)
                {
                    continue;
                }
                P8OperatingData lCircuitOP = (P8OperatingData)lCircuit.OperatingData;
                m_CalculatorOperatingData.CalcOperatingData(lOP, lCircuitOP, lRelation.fContribution);
                for (short i = 0; i < 12; i++)
                {
                    pUnit.ResultsEnergy.Monthly[i].fQ_w.b += lCircuitOP.Monthly[i].fQ_w.b * lRelation.fContribution;
                    pUnit.ResultsEnergy.Monthly[i].fQ_w.d += lCircuitOP.Monthly[i].fQ_w.d * lRelation.fContribution;
                    pUnit.ResultsEnergy.Monthly[i].fQ_w_aux.d_aux += lCircuitOP.Monthly[i].fQ_w_aux.d_aux * lRelation.fContribution;
                    lOP.Monthly[i].fQ_w_outg += lCircuitOP.Monthly[i].fQ_w_outg * lRelation.fContribution;
                }
            }
            lOP.AddUpMonth();
        }

        /// <summary>
        /// The hot water each DHW unit has to deliver from its circuits (collected before), then
        /// the losses of its storages and of the distribution between generator and storage.
        /// </summary>
        protected internal virtual void CalcDHWGenerationUnit_StorageAndEnvironmental(DIN18599Building pBuilding)
        {
            foreach (P8DHWGenerationUnit lUnit in pBuilding.UnitDHW.Values)
            {
                P8OperatingData lOP = lUnit.OperatingData;
                m_CalculatorGeneration.CalculateNominalCapacity(lUnit, pBuilding);

                CalcStorageAndStorageDistribution(pBuilding, lUnit, HeatingDHW.DHW, (i, q) => lOP.Monthly[i].fQ_w_outg += q);
                for (short i = 0; i < 12; i++)
                {
                    lUnit.ResultsEnergy.Monthly[i].fQ_w.outg = lOP.Monthly[i].fQ_w_outg;
                }
                lOP.AddUpMonth();
                lUnit.ResultsEnergy.AddUp();
                lUnit.ResultsEnergy.AddUpMonth();
            }
        }

        /// <summary>
        /// The generators of the hot-water units: solar first (its yield lowers the heat the
        /// other generators deliver), then the others in their order; a generator that is part
        /// of a heating unit (combined boiler, heat pump) is calculated there.
        /// </summary>
        protected internal virtual void CalcDHWGenerationUnit_Generation(DIN18599Building pBuilding)
        {
            foreach (P8DHWGenerationUnit lUnit in pBuilding.UnitDHW.Values)
            {
                P8OperatingData lOP = lUnit.OperatingData;
                foreach (P58HeatGeneratorComponent lGenerator in lUnit.Generators)
                {
                    if (lGenerator.enumGenerationType == P58Enums.HeatGenerator.Solar)
                    {
                        CalcAmbientOfGenerator(pBuilding, lGenerator, lOP);
                        CalcGenerator(pBuilding, lGenerator, lUnit, HeatingDHW.DHW);
                        P58HeatGeneratorSolarComponent lSolar = (P58HeatGeneratorSolarComponent)lGenerator;
                        for (short i = 0; i < 12; i++)
                        {
                            // calculated before, the yield has already been taken off the heat to deliver
                            float lSolarShare = GeneratorCalculatedBeforeGeneration(lGenerator) ? lSolar.fQ_w_sol[i] : Math.Min(lSolar.fQ_w_sol[i], lOP.Monthly[i].fQ_w_outg);
                            lOP.Monthly[i].fQ_w_outg -= GeneratorCalculatedBeforeGeneration(lGenerator) ? 0 : lSolarShare;
                            lUnit.ResultsEnergy.Monthly[i].fQ_w.f_prod += lSolarShare;
                        }
                    }
                }
                foreach (P58HeatGeneratorComponent lGenerator in lUnit.Generators)
                {
                    if (lGenerator.enumGenerationType == P58Enums.HeatGenerator.Solar)
                    {
                        continue;
                    }
                    CalcAmbientOfGenerator(pBuilding, lGenerator, lOP);
                    CalcGenerator(pBuilding, lGenerator, lUnit, HeatingDHW.DHW);
                }
                lUnit.ResultsEnergy.AddUp();
                lUnit.ResultsEnergy.AddUpMonth();
            }
        }

        /// <summary>
        /// The generators of the heating units: the split of the load among several boilers,
        /// then solar, heat pumps, CHP and the other generators, each with its losses and
        /// auxiliary energy.
        /// </summary>
        protected internal virtual void CalcHeatGenerationUnit_Generation(DIN18599Building pBuilding, bool pLastIteration)
        {
            m_CalculatorGeneration.CalculateHeatGenerationUnit(pBuilding, pLastIteration);
            foreach (P5HeatGenerationUnit lUnit in pBuilding.UnitHeating.Values)
            {
                P5OperatingData lOP = lUnit.OperatingData;
                m_CalculatorOperatingData.CalcLoadDegreeGeneration(lOP, lUnit.ResultsEnergy, true);
                foreach (P58HeatGeneratorComponent lGenerator in lUnit.Generators)
                {
                    CalcAmbientOfGenerator(pBuilding, lGenerator, lOP);
                    m_CalculatorOperatingData.CalcMediumTemperature(lOP, lGenerator);
                    CalcGenerator(pBuilding, lGenerator, lUnit, HeatingDHW.HEATING);
                }
                lUnit.ResultsEnergy.AddUp();
                lUnit.ResultsEnergy.AddUpMonth();
            }
        }

        /// <summary>
        /// Whether the edition calculates the generator in the storage and environmental step
        /// (solar systems and heat pumps with the unit's whole demand, leaving the rest to the
        /// other generators; here the CHP units of heating units), so that the generation step
        /// only books its results.
        /// </summary>
        protected internal virtual bool GeneratorCalculatedBeforeGeneration(P58HeatGeneratorComponent pGenerator, P58GenerationUnit pUnit = null)
        {
            return pGenerator is P9CombinedHeatPowerGeneration && pUnit is P5HeatGenerationUnit;
        }

        /// <summary>
        /// One generator of a heating or hot-water unit by its kind (solar, heat pumps, CHP,
        /// hot-water station, the others by the generation calculator), then its losses,
        /// auxiliary and input energy added to the unit and its recoverable losses to the zones.
        /// </summary>
        protected internal virtual void CalcGenerator(DIN18599Building pBuilding, P58HeatGeneratorComponent pGenerator, P58GenerationUnit pUnit, HeatingDHW pType)
        {
            P58OperatingData lOP = pUnit.OperatingData;
            if (GeneratorCalculatedBeforeGeneration(pGenerator, pUnit))
            {
            }
            else if (pGenerator.enumGenerationType == P58Enums.HeatGenerator.Solar)
            {
                m_CalculatorGeneration.CalculateGeneratorSolar(pGenerator, lOP, pType, pBuilding);
            }
            else if (pGenerator is P58HeatGeneratorHeatPumpComponent)
            {
                m_CalculatorGeneration.CalculateGeneratorHeatPump((P58HeatGeneratorHeatPumpComponent)pGenerator, lOP, pType, pBuilding);
            }
            else if (pGenerator is P6HeatGeneratorHeatPumpComponent)
            {
                m_CalculatorGeneration.CalculateGeneratorHeatPump((P6HeatGeneratorHeatPumpComponent)pGenerator, lOP, pType, pBuilding, pUnit as P5HeatGenerationUnit);
            }
            else if (pGenerator is P9CombinedHeatPowerGeneration)
            {
                m_CalculatorP9.CalculateCombinedHeatPowerGeneration((P9CombinedHeatPowerGeneration)pGenerator, lOP, pBuilding, pType, pUnit);
            }
            else if (pGenerator is P8DHWGeneratorStationComponent && pUnit is P8DHWGenerationUnit)
            {
                m_CalculatorGeneration.CalculateGeneratorDHWStation((P8DHWGeneratorStationComponent)pGenerator, (P8OperatingData)lOP, (P8DHWGenerationUnit)pUnit, pBuilding);
            }
            else
            {
                m_CalculatorGeneration.CalculateGenerator(pGenerator, lOP, pType, pBuilding, pUnit);
            }
            pGenerator.AddUp();
            for (short i = 0; i < 12; i++)
            {
                UnitEnergy(pUnit, pType, i).g += pGenerator.ResultsEnergy.fQ_x[i];
                UnitAuxiliary(pUnit, pType, i).g_aux += pGenerator.ResultsEnergy.fQ_x_aux[i];
                UnitEnergy(pUnit, pType, i).f_in += pGenerator.ResultsEnergy.fQ_x_prod[i];
            }
            AddUpSinksAndSourcesZone(pBuilding, pGenerator.AmbientTemperature, pGenerator.ResultsEnergy, pType);
        }

        /// <summary>
        /// The ambient temperature of a generator from the hours of its unit.
        /// </summary>
        private void CalcAmbientOfGenerator(DIN18599Building pBuilding, P58HeatGeneratorComponent pGenerator, P58OperatingData pOP)
        {
            if (pGenerator.AmbientTemperature == null)
            {
                pGenerator.AmbientTemperature = new P0AmbientTemperature();
            }
            for (short i = 0; i < 12; i++)
            {
                pGenerator.AmbientTemperature.ft_h[i] = pOP.Monthly[i].ft_x;
            }
            CalcAmbientTemperature(pBuilding, pGenerator.AmbientTemperature, false);
        }

        #endregion

        #region Ambient temperatures and internal heat sources

        /// <summary>
        /// Monthly temperature around a pipe, storage or generator (DIN V 18599-5 Tab. 5-...):
        /// in the conditioned zones the area-weighted mean of their internal temperatures (an
        /// unconditioned zone its own temperature), inside the heated envelope 20 °C, in an
        /// unheated cellar or unconditioned space 13 °C, outdoors the outside temperature.
        /// </summary>
        protected internal virtual void CalcAmbientTemperature(DIN18599Building pBuilding, P0AmbientTemperature pAmbient, bool bPipesDHW)
        {
            switch (pAmbient.enumAmbientType)
            {
                case P0AmbientTypeEnumerationType.ZONE_AVERAGE:
                    P0AmbientZone lAmbientZone = pAmbient as P0AmbientZone;
                    float lArea = 0;
                    pAmbient.Reset_theta_i();
                    if (lAmbientZone != null)
                    {
                        foreach (string lID in lAmbientZone.AmbientZone)
                        {
                            P0Zone lZone = pBuilding.GetZone(lID);
                            if (lZone == null)
                            {
                                continue;
                            }
                            lArea += lZone.ResultsParameterZone.fA_NGF;
                            for (short i = 0; i < 12; i++)
                            {
                                pAmbient.ftheta_i[i] += lZone.ResultsParameterZone.fA_NGF * GetZoneTemperature(lZone, i);
                            }
                        }
                    }
                    for (short i = 0; i < 12; i++)
                    {
                        pAmbient.ftheta_i[i] = lArea > 0 ? pAmbient.ftheta_i[i] / lArea : 20f;
                    }
                    break;
                case P0AmbientTypeEnumerationType.UNCHANGED_INTERNAL:
                    pAmbient.ftheta_i.SetConstantValues(20f);
                    break;
                case P0AmbientTypeEnumerationType.CELLAR:
                case P0AmbientTypeEnumerationType.UNCONDITIONED:
                    pAmbient.ftheta_i.SetConstantValues(13f);
                    break;
                case P0AmbientTypeEnumerationType.ENVIRONMENTAL:
                case P0AmbientTypeEnumerationType.COLD:
                default:
                    for (short i = 0; i < 12; i++)
                    {
                        pAmbient.ftheta_i[i] = pBuilding.ResultsParameterBuilding.ClimaticZone.OutsideTemperatures[i];
                    }
                    break;
            }
            pAmbient.ftheta_i.AddUpAverage();
        }

        /// <summary>
        /// The internal temperature of a zone in a month: heated or cooled zones that of their
        /// balance, unconditioned zones their calculated temperature.
        /// </summary>
        private static float GetZoneTemperature(P0Zone pZone, short pMonth)
        {
            if (pZone.ResultsParameterZone.IsHeated)
            {
                return pZone.P2Results.Q_h_b_a.Q_b_mth[pMonth].Q_b_nutz.ftheta_i;
            }
            if (pZone.ResultsParameterZone.IsCooled)
            {
                return pZone.P2Results.Q_c_b_a.Q_b_mth[pMonth].Q_b_nutz.ftheta_i;
            }
            return pZone.P2Results.Theta_u_h.theta_u_h[pMonth].fValue;
        }

        /// <summary>
        /// The losses of a component inside the thermal envelope, as internal heat sources of the
        /// zones around it: the zones of a zone-average ambient by their floor area, a component
        /// inside the heated envelope (20 °C) all heated zones by floor area. Components in
        /// unconditioned spaces or outdoors give nothing to the zones. Heating losses go to
        /// Q_I,h, hot-water losses to Q_I,w.
        /// </summary>
        protected internal void AddUpSinksAndSourcesZone(DIN18599Building pBuilding, P0AmbientTemperature pAmbient, P58ResultsEnergy pResults, HeatingDHW pType)
        {
            if (pAmbient == null)
            {
                return;
            }
            System.Collections.Generic.List<P0Zone> lZones = new System.Collections.Generic.List<P0Zone>();
            if (pAmbient.enumAmbientType == P0AmbientTypeEnumerationType.ZONE_AVERAGE && pAmbient is P0AmbientZone)
            {
                foreach (string lID in ((P0AmbientZone)pAmbient).AmbientZone)
                {
                    P0Zone lZone = pBuilding.GetZone(lID);
                    if (lZone != null)
                    {
                        lZones.Add(lZone);
                    }
                }
            }
            else if (pAmbient.enumAmbientType == P0AmbientTypeEnumerationType.UNCHANGED_INTERNAL)
            {
                foreach (P0Zone lZone in pBuilding.Zones.Values)
                {
                    if (lZone.ResultsParameterZone.IsHeated)
                    {
                        lZones.Add(lZone);
                    }
                }
            }
            DistributeSourcesToZones(lZones, pResults, pType);
        }

        /// <summary>
        /// Type of the unit as stored on storages (short).
        /// </summary>
        protected internal void AddUpSinksAndSourcesZone(DIN18599Building pBuilding, P0AmbientTemperature pAmbient, P58ResultsEnergy pResults, short pType)
        {
            AddUpSinksAndSourcesZone(pBuilding, pAmbient, pResults, (HeatingDHW)pType);
        }

        /// <summary>
        /// The recoverable losses of an emitter (e.g. the auxiliary energy of hall heaters) go to
        /// the zone it is linked to.
        /// </summary>
        protected internal void AddUpSinksAndSourcesZone(DIN18599Building pBuilding, P58EmissionComponent pEmission, P58ResultsEnergy pResults, HeatingDHW pType)
        {
            P0Zone lZone = pBuilding.GetZone(pEmission.strIDLink);
            if (lZone == null)
            {
                return;
            }
            DistributeSourcesToZones(new System.Collections.Generic.List<P0Zone> { lZone }, pResults, pType);
        }

        private static void DistributeSourcesToZones(System.Collections.Generic.List<P0Zone> pZones, P58ResultsEnergy pResults, HeatingDHW pType)
        {
            float lArea = 0;
            foreach (P0Zone lZone in pZones)
            {
                lArea += lZone.ResultsParameterZone.fA_NGF;
            }
            if (lArea <= 0)
            {
                return;
            }
            foreach (P0Zone lZone in pZones)
            {
                float lShare = lZone.ResultsParameterZone.fA_NGF / lArea;
                for (short i = 0; i < 12; i++)
                {
                    if (pType == HeatingDHW.DHW)
                    {
                        lZone.P8ResultsDHW.Monthly[i].fQ_I_w += pResults.fQ_I_x[i] * lShare;
                    }
                    else
                    {
                        lZone.P5ResultsHeating.Monthly[i].fQ_I_h += pResults.fQ_I_x[i] * lShare;
                    }
                }
            }
        }

        #endregion

        #region Heat pumps of residential ventilation

        /// <summary>
        /// The share of the heating the ventilation heat pumps cover: zones with a design share
        /// take it; if a heat pump without electric reheating serves a zone without design
        /// share, the share follows from a first pass of the heat pumps.
        /// </summary>
        protected internal virtual void CheckForRVHeatPumps(DIN18599Building pBuilding)
        {
            bool lUnlinkedHeatPump = false;
            bool lZoneWithoutShare = false;
            foreach (P5HeatGenerationUnit lUnit in pBuilding.UnitHeating.Values)
            {
                foreach (P58HeatGeneratorComponent lGenerator in lUnit.Generators)
                {
                    if (lGenerator is P6HeatGeneratorHeatPumpComponent && !((P6HeatGeneratorHeatPumpComponent)lGenerator).bReheatingElectric)
                    {
                        lUnlinkedHeatPump = true;
                    }
                }
            }
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                if (lZone.ZoneVentilation.fShareHeatingByRV_design < -0.0001f)
                {
                    lZoneWithoutShare = true;
                }
                else
                {
                    lZone.ZoneVentilation.fShareHeatingByRV = lZone.ZoneVentilation.fShareHeatingByRV_design;
                }
            }
            if (lUnlinkedHeatPump && lZoneWithoutShare)
            {
                PreCalculateRVHeatPumps(pBuilding);
            }
        }

        /// <summary>
        /// A pass with the ventilation heat pumps covering all the heating of the zones without
        /// design share; what they cannot deliver stays with the static heating, which sets the
        /// share of each zone.
        /// </summary>
        protected internal virtual void PreCalculateRVHeatPumps(DIN18599Building pBuilding)
        {
            foreach (P0Zone lZone in pBuilding.Zones.Values)
            {
                if (lZone.ZoneVentilation.fShareHeatingByRV_design < -0.0001f)
                {
                    lZone.ZoneVentilation.fShareHeatingByRV = 1;
                }
            }
            CalcCircuitHeatAirRV(pBuilding, true);
            CalcResidentialVentilationUnit(pBuilding);
            CalcHeatingCircuit(pBuilding, true);
            CalcHeatGenerationUnit_StorageAndEnvironmental(pBuilding);
            foreach (P5HeatGenerationUnit lUnit in pBuilding.UnitHeating.Values)
            {
                foreach (P58HeatGeneratorComponent lGenerator in lUnit.Generators)
                {
                    P6HeatGeneratorHeatPumpComponent lHeatPump = lGenerator as P6HeatGeneratorHeatPumpComponent;
                    if (lHeatPump == null || lHeatPump.bReheatingElectric)
                    {
                        continue;
                    }
                    m_CalculatorGeneration.CalculateGeneratorHeatPump(lHeatPump, lUnit.OperatingData, HeatingDHW.HEATING, pBuilding, lUnit);
                    lHeatPump.fQ_h_outg_remaining.AddUp();
                    lHeatPump.fQ_outg_h_g.AddUp();
                    if (lHeatPump.fQ_h_outg_remaining.fValue > 0 && lHeatPump.LinkedStaticEmission != null)
                    {
                        P0Zone lZone = pBuilding.GetZone(lHeatPump.LinkedStaticEmission.strIDLink);
                        if (lZone != null && lHeatPump.fQ_outg_h_g.fValue > 0)
                        {
                            lZone.ZoneVentilation.fShareHeatingByRV = Math.Max(0, 1 - lHeatPump.fQ_h_outg_remaining.fValue / lHeatPump.fQ_outg_h_g.fValue);
                        }
                    }
                }
            }
            ResetData(pBuilding);
            m_CalculatorOperatingData.CollectSystemConfiguration(pBuilding);
        }

        #endregion

        #region Expenditure factors

        /// <summary>
        /// Expenditure factors of the units and circuits: e_ce, e_d and e_s as the ratio of the
        /// heat after and before each step, e_g as the ratio of the generators' input to their
        /// output. Example: 10000 kWh demand, 800 kWh emission and 1200 kWh distribution losses
        /// give e_ce = 1.08 and e_d = 1.11.
        /// </summary>
        public void CalculateExpenditureFactor(DIN18599Building pBuilding)
        {
            foreach (P5HeatGenerationUnit lUnit in pBuilding.UnitHeating.Values)
            {
                SetExpenditureNumbers(lUnit.ExpenditureNumbers, lUnit.ResultsEnergy.Annual.fQ_h);
            }
            foreach (P8DHWGenerationUnit lUnit in pBuilding.UnitDHW.Values)
            {
                SetExpenditureNumbers(lUnit.ExpenditureNumbers, lUnit.ResultsEnergy.Annual.fQ_w);
            }
            foreach (P58Circuit lCircuit in AllCircuits(pBuilding))
            {
                P58ResultsEnergy lAnnual = new P58ResultsEnergy();
                foreach (P5Results lMonth in lCircuit.OperatingData.Monthly)
                {
                    P58ResultsEnergy lEnergy = lCircuit is P8DHWCircuit ? lMonth.fQ_w : lCircuit is P6HeatAirCircuit ? lMonth.fQ_rv : lMonth.fQ_h;
                    lAnnual.b += lEnergy.b;
                    lAnnual.ce += lEnergy.ce;
                    lAnnual.d += lEnergy.d;
                }
                lCircuit.ExpenditureNumbers.e_ce.SetAndCalc(lAnnual.b + lAnnual.ce, lAnnual.b);
                lCircuit.ExpenditureNumbers.e_d.SetAndCalc(lAnnual.b + lAnnual.ce + lAnnual.d, lAnnual.b + lAnnual.ce);
            }
        }

        private static void SetExpenditureNumbers(ExpenditureNumbers pNumbers, P58ResultsEnergy pAnnual)
        {
            float lB = pAnnual.b;
            pNumbers.e_ce.SetAndCalc(lB + pAnnual.ce, lB);
            pNumbers.e_d.SetAndCalc(lB + pAnnual.ce + pAnnual.d, lB + pAnnual.ce);
            pNumbers.e_s.SetAndCalc(lB + pAnnual.ce + pAnnual.d + pAnnual.s, lB + pAnnual.ce + pAnnual.d);
            float lOutput = lB + pAnnual.ce + pAnnual.d + pAnnual.s;
            pNumbers.e_g.SetAndCalc(lOutput + pAnnual.g, lOutput);
            pNumbers.e_g_in.SetAndCalc(pAnnual.f_in, lOutput);
            pNumbers.e_g_prod.SetAndCalc(pAnnual.f_prod, lOutput);
        }

        #endregion
    }
}
