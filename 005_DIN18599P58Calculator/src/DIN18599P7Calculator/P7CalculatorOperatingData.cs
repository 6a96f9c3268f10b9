using System;
using BeldeRen;
using DIN18599DataModel.DIN18599Enumerations;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P6ResidentialVentilation;
using DIN18599DataModel.P7Cooling;
using CircuitType = DIN18599DataModel.DIN18599Enumerations.P0Enums.CircuitType;

namespace DIN18599P7Calculator
{
    /// <summary>
    /// Operating data of the cooling systems (DIN V 18599-7): the needs and operating times of the
    /// zones collected per emission, summed per circuit and per unit with the contributions of
    /// the relations, and the powers and part-load values handed from the units to the circuits
    /// that supply them.
    /// </summary>
    internal class P7CalculatorOperatingData
    {
        internal AdditionalInterfaces theAdditionalInterfaces;

        internal P7CalculatorOperatingData(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }

        /// <summary>
        /// Relations of the units to the circuits they supply, and the configuration of every
        /// cold generation unit handed to its circuits.
        /// </summary>
        protected internal virtual void CollectSystemConfiguration(DIN18599Building pBuilding)
        {
            P0UnitCircuitInterrelation lRelations = pBuilding.UnitCircuitInterrelation;
            foreach (P7ColdGenerationUnit lUnit in pBuilding.UnitCooling.Values)
            {
                lUnit.OperatingData.CircuitRelationColdWater = lRelations.GetCircuitRelations(lUnit.strObjectID, pBuilding.CircuitColdWater);
                lUnit.OperatingData.CircuitRelationColdWaterForAC = lRelations.GetCircuitRelations(lUnit.strObjectID, pBuilding.CircuitColdWaterAC);
                lUnit.OperatingData.CircuitRelationCoolingRV = lRelations.GetCircuitRelations(lUnit.strObjectID, pBuilding.CircuitCoolingRV);
                lUnit.OperatingData.Configuration.enumCoolingSystem = lUnit.enumCoolingSystem;
                // the chiller of the unit is its first generator's type: kind, recooling and the
                // system type that Get_EER and the part-load values read
                P7ColdGenerator lType = lUnit.Generators.Count > 0 ? lUnit.Generators[0].Generator : null;
                if (lType != null)
                {
                    lUnit.OperatingData.Configuration.enumChiller = lType.enumChiller;
                    lUnit.OperatingData.Configuration.enumCompressionChiller = (P7Enums.ChillerCompression)lType.enumCompressionChiller;
                    lUnit.OperatingData.Configuration.enumRecooling = lType.enumRecooling;
                    lUnit.OperatingData.Configuration.enumSystemType = theAdditionalInterfaces.theP7MethodParameters.Get_SystemType(lType.enumChiller, lType.enumCompressionChiller, lType.enumCompressor, lType.enumControlReciprocatingCompressor);
                }
                foreach (P0CircuitRelation lRelation in lUnit.OperatingData.CircuitRelationColdWater)
                {
                    pBuilding.GetCircuitColdWater(lRelation.strCircuitID).OperatingData.Configuration.enumCoolingSystem = lUnit.enumCoolingSystem;
                }
                foreach (P0CircuitRelation lRelation in lUnit.OperatingData.CircuitRelationColdWaterForAC)
                {
                    pBuilding.GetCircuitColdWaterForAC(lRelation.strCircuitID).OperatingData.Configuration.enumCoolingSystem = lUnit.enumCoolingSystem;
                }
            }
            foreach (P7ACSystemUnit lUnit in pBuilding.UnitAC.Values)
            {
                lUnit.OperatingData.CircuitRelationAir = lRelations.GetCircuitRelations(lUnit.strObjectID, pBuilding.CircuitAir);
                lUnit.OperatingData.enumTypeHeatRecovery = lUnit.enTypeHeatRecovery;
                lUnit.OperatingData.enumHumidificationRequirement = (short)lUnit.P3ResultsForUnit.enHumidificationRequirement;
            }
        }

        /// <summary>
        /// The largest cooling power of the zones (kW) goes to the emissions with their share;
        /// the circuits sum it from their emissions (CalcCircuit).
        /// </summary>
        protected internal virtual void TransferHeatingAndCoolingPower(DIN18599Building pBuilding)
        {
            foreach (P7Circuit lCircuit in AllCircuits(pBuilding))
            {
                foreach (P7EmissionComponent lEmission in lCircuit.Emissions)
                {
                    P0Zone lZone = pBuilding.GetZone(lEmission.strIDLink);
                    if (lZone == null || lZone.P2Results.Qdot_c_max == null)
                    {
                        continue;
                    }
                    lEmission.OperatingData.fQdot_c_x_max = lZone.P2Results.Qdot_c_max.fQdot_c_max * lEmission.fContribution;
                }
            }
        }

        /// <summary>
        /// Needs of the cold water circuits for AC units from the AC units they supply, and the
        /// simultaneity of a unit: the ratio of its largest monthly need to the sum of the
        /// circuits' largest monthly needs (1 for a single circuit).
        /// </summary>
        protected internal virtual void TransferCoolingParameter(DIN18599Building pBuilding)
        {
            foreach (P7ColdGenerationUnit lUnit in pBuilding.UnitCooling.Values)
            {
                float lSumOfMaxima = 0, lMaxOfSum = 0;
                float[] lSum = new float[12];
                foreach (P0CircuitRelation lRelation in lUnit.OperatingData.CircuitRelationColdWater)
                {
                    AddMonthlyNeeds(pBuilding.GetCircuitColdWater(lRelation.strCircuitID).OperatingData, lRelation.fContribution, lSum, ref lSumOfMaxima);
                }
                foreach (P0CircuitRelation lRelation in lUnit.OperatingData.CircuitRelationColdWaterForAC)
                {
                    AddMonthlyNeeds(pBuilding.GetCircuitColdWaterForAC(lRelation.strCircuitID).OperatingData, lRelation.fContribution, lSum, ref lSumOfMaxima);
                }
                for (int i = 0; i < 12; i++)
                {
                    lMaxOfSum = Math.Max(lMaxOfSum, lSum[i]);
                }
                lUnit.OperatingData.ff_c_part = lSumOfMaxima > 0.0001f ? lMaxOfSum / lSumOfMaxima : 1f;
            }
        }

        /// <summary>
        /// Operating data of one emission from its zone: the share of area, volume, cooling need
        /// of the zone and of its AC supply, and the operating times. The zone relation is added
        /// to the circuit's relations (air, residential cooling or cold water).
        /// </summary>
        protected internal virtual void CalcOperatingData(P7EmissionComponent pEmission, DIN18599Building pBuilding, bool pFirstIteration,
            P7AirCircuit pAirCircuit, P6CoolingCircuit pCoolingRVCircuit)
        {
            P7OperatingData lOp = pEmission.OperatingData;
            ResetOperatingData(lOp);
            P0Zone lZone = pBuilding.GetZone(pEmission.strIDLink);
            if (lZone == null)
            {
                return;
            }
            float lShare = pEmission.fContribution;
            P0ZoneRelation lRelation = new P0ZoneRelation
            {
                strZoneID = lZone.strObjectID,
                fContribution = lShare,
                fEnergyUse_c = new float[12],
                fEnergyUse_c_ac = new float[12],
                fEnergyUse_h_ac = new float[12],
                fEnergyUse_rc = new float[12],
            };
            lOp.fA_NGF = lZone.ResultsParameterZone.fA_NGF * lShare;
            lOp.fV = lZone.ResultsParameterZone.fV * lShare;
            lOp.ft_nutz_d = lZone.ResultsParameterZone.ft_nutz_d;
            lOp.fd_x_op_a = lZone.ResultsParameterZone.fd_op_a;
            for (int i = 0; i < 12; i++)
            {
                P7OperatingDataMonth lMonth = lOp.Monthly[i];
                if (lZone.ResultsParameterZone.IsCooled && lZone.P2Results.Q_c_b_a != null)
                {
                    lMonth.fQ_c_b = lZone.P2Results.Q_c_b_a.Q_b_mth[i].fValue * lShare;
                    lMonth.ft_c_op = lZone.P2Results.Q_c_b_a.t_x[i];
                }
                if (lZone.P3Results != null)
                {
                    lMonth.fQ_c_ac_b = lZone.P3Results.fQ_V_c_b[i] * lShare;
                    lMonth.fQ_h_ac_b = lZone.P3Results.fQ_V_h_b[i] * lShare;
                    lMonth.ft_c_ac_op = lZone.P3Results.ft_C[i];
                    lMonth.ft_h_ac_op = lZone.P3Results.ft_H[i];
                    lMonth.ft_WRG = lZone.P3Results.ft_WRG[i];
                    lMonth.ft_VB = lZone.P3Results.ft_VB[i];
                }
                lRelation.fEnergyUse_c[i] = lMonth.fQ_c_b;
                lRelation.fEnergyUse_c_ac[i] = lMonth.fQ_c_ac_b;
                lRelation.fEnergyUse_h_ac[i] = lMonth.fQ_h_ac_b;
                lRelation.fEnergyUse_rc[i] = lMonth.fQ_c_b;
            }
            lOp.AddUpMonth();

            if (pAirCircuit != null)
            {
                lOp.ZoneRelationAir.Add(lRelation);
            }
            else if (pCoolingRVCircuit != null)
            {
                lOp.ZoneRelationCoolingRV.Add(lRelation);
            }
            else
            {
                lOp.ZoneRelationColdWater.Add(lRelation);
            }
        }

        /// <summary>
        /// Adds the operating data pFrom (an emission or a circuit) with the share pContribution
        /// to pTo (a circuit or a unit): needs, areas and volume are summed, operating times and
        /// temperatures take the largest value, and the zone relations are added with the share.
        /// </summary>
        protected internal virtual void CalcOperatingData(P7OperatingData pTo, P7OperatingData pFrom, float pContribution, DIN18599Building pBuilding)
        {
            pTo.fA_NGF += pFrom.fA_NGF * pContribution;
            pTo.fV += pFrom.fV * pContribution;
            pTo.fQdot_c_x_max += pFrom.fQdot_c_x_max * pContribution;
            pTo.fVdot_mech += pFrom.fVdot_mech * pContribution;
            pTo.ft_nutz_d = Math.Max(pTo.ft_nutz_d, pFrom.ft_nutz_d);
            pTo.fd_x_op_a = Math.Max(pTo.fd_x_op_a, pFrom.fd_x_op_a);
            pTo.ftheta_VL = Math.Max(pTo.ftheta_VL, pFrom.ftheta_VL);
            pTo.ftheta_RL = Math.Max(pTo.ftheta_RL, pFrom.ftheta_RL);
            for (int i = 0; i < 12; i++)
            {
                P7OperatingDataMonth lTo = pTo.Monthly[i];
                P7OperatingDataMonth lFrom = pFrom.Monthly[i];
                lTo.fQ_c_b += lFrom.fQ_c_b * pContribution;
                lTo.fQ_c_ac_b += lFrom.fQ_c_ac_b * pContribution;
                lTo.fQ_h_ac_b += lFrom.fQ_h_ac_b * pContribution;
                lTo.fQ_m_ac_b += lFrom.fQ_m_ac_b * pContribution;
                lTo.fQ_x_outg += lFrom.fQ_x_outg * pContribution;
                lTo.fQ_C_outg_therm += lFrom.fQ_C_outg_therm * pContribution;
                lTo.fVdot_mech += lFrom.fVdot_mech * pContribution;
                lTo.ft_c_op = Math.Max(lTo.ft_c_op, lFrom.ft_c_op);
                lTo.ft_c_ac_op = Math.Max(lTo.ft_c_ac_op, lFrom.ft_c_ac_op);
                lTo.ft_h_ac_op = Math.Max(lTo.ft_h_ac_op, lFrom.ft_h_ac_op);
                lTo.ft_C_op = Math.Max(lTo.ft_C_op, lFrom.ft_C_op);
                lTo.ft_RLT_Betrieb = Math.Max(lTo.ft_RLT_Betrieb, lFrom.ft_RLT_Betrieb);
                lTo.ft_VB = Math.Max(lTo.ft_VB, lFrom.ft_VB);
                lTo.ft_WRG = Math.Max(lTo.ft_WRG, lFrom.ft_WRG);
            }
            AddRelations(pTo.ZoneRelationAir, pFrom.ZoneRelationAir, pContribution);
            AddRelations(pTo.ZoneRelationColdWater, pFrom.ZoneRelationColdWater, pContribution);
            AddRelations(pTo.ZoneRelationColdWaterForAC, pFrom.ZoneRelationColdWaterForAC, pContribution);
            AddRelations(pTo.ZoneRelationCoolingRV, pFrom.ZoneRelationCoolingRV, pContribution);
            pTo.AddUpMonth();
        }

        /// <summary>
        /// An AC unit whose zones are conditioned by the AC system alone: the supplied zones' air
        /// cooling needs become the cooling needs of the unit's cold water supply, and the unit
        /// runs on the largest number of operating days of its zones.
        /// </summary>
        protected internal virtual void CalcOperatingData_OnlyConditionigByAC(P7OperatingData pOp, DIN18599Building pBuilding)
        {
            foreach (P0ZoneRelation lRelation in pOp.ZoneRelationAir)
            {
                P0Zone lZone = pBuilding.GetZone(lRelation.strZoneID);
                if (lZone == null)
                {
                    continue;
                }
                pOp.fd_x_op_a = Math.Max(pOp.fd_x_op_a, lZone.ResultsParameterZone.fd_op_a);
                pOp.ft_x_op_d = Math.Max(pOp.ft_x_op_d, lZone.ResultsParameterZone.ft_v_op_d);
            }
            for (int i = 0; i < 12; i++)
            {
                pOp.Monthly[i].fQ_x_outg = pOp.Monthly[i].fQ_c_ac_b;
            }
            pOp.AddUpMonth();
        }

        /// <summary>
        /// Demand time of the coils per month: the longest of the operating times for cooling
        /// and for air cooling and air heating; coils of residential cooling run with the zones'
        /// cooling times.
        /// </summary>
        protected internal virtual void Calculate_DemandTimeCoils(P7OperatingData pOp, CircuitType pCircuitType)
        {
            for (int i = 0; i < 12; i++)
            {
                P7OperatingDataMonth lMonth = pOp.Monthly[i];
                switch (pCircuitType)
                {
                    case CircuitType.HeatingAndCoolingAirCirculationSystem:
                        lMonth.ft_C_op = Math.Max(lMonth.ft_c_ac_op, lMonth.ft_h_ac_op);
                        lMonth.ft_RLT_Betrieb = lMonth.ft_C_op;
                        break;
                    case CircuitType.CoolingColdWaterForAirConditioningSupplyAndReturn:
                        lMonth.ft_C_op = lMonth.ft_c_ac_op;
                        break;
                    default:
                        lMonth.ft_C_op = lMonth.ft_c_op;
                        break;
                }
            }
        }

        /// <summary>
        /// Utilisation of a circuit's distribution: the share of the year in which its coils run
        /// (operating hours over the hours of the year).
        /// </summary>
        protected internal virtual void Calculate_ffNutz(P7Circuit pCircuit, DIN18599Building pBuilding)
        {
            float lHours = 0;
            for (int i = 0; i < 12; i++)
            {
                lHours += pCircuit.OperatingData.Monthly[i].ft_C_op;
            }
            pCircuit.OperatingData.ff_Nutz = Math.Min(lHours / 8760f, 1f);
        }

        private static void ResetOperatingData(P7OperatingData pOp)
        {
            pOp.fA_NGF = pOp.fV = pOp.fVdot_mech = 0;
            pOp.ft_nutz_d = pOp.fd_x_op_a = 0;
            for (int i = 0; i < 12; i++)
            {
                pOp.Monthly[i] = new P7OperatingDataMonth();
            }
            pOp.ZoneRelationAir.Clear();
            pOp.ZoneRelationColdWater.Clear();
            pOp.ZoneRelationColdWaterForAC.Clear();
            pOp.ZoneRelationCoolingRV.Clear();
        }

        private static void AddRelations(IBPArrayList<P0ZoneRelation> pTo, IBPArrayList<P0ZoneRelation> pFrom, float pContribution)
        {
            foreach (P0ZoneRelation lRelation in pFrom)
            {
                P0ZoneRelation lCopy = new P0ZoneRelation(lRelation);
                lCopy.fContribution *= pContribution;
                pTo.Add(lCopy);
            }
        }

        private static void AddMonthlyNeeds(P7OperatingData pOp, float pContribution, float[] pSum, ref float pSumOfMaxima)
        {
            float lMax = 0;
            for (int i = 0; i < 12; i++)
            {
                float lNeed = (pOp.Monthly[i].fQ_c_b + pOp.Monthly[i].fQ_c_ac_b) * pContribution;
                pSum[i] += lNeed;
                lMax = Math.Max(lMax, lNeed);
            }
            pSumOfMaxima += lMax;
        }

        private static System.Collections.Generic.IEnumerable<P7Circuit> AllCircuits(DIN18599Building pBuilding)
        {
            foreach (P7Circuit lCircuit in pBuilding.CircuitAir.Values) yield return lCircuit;
            foreach (P7Circuit lCircuit in pBuilding.CircuitColdWater.Values) yield return lCircuit;
            foreach (P7Circuit lCircuit in pBuilding.CircuitColdWaterAC.Values) yield return lCircuit;
            foreach (P7Circuit lCircuit in pBuilding.CircuitCoolingRV.Values) yield return lCircuit;
        }
    }
}
