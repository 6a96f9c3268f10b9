/*
 * Maps the residential ventilation warm-air circuits into the same HeatingSystemAC object used for
 * heating, but into its separate Res lists. Each circuit becomes one distribution entry. It is
 * followed by one control-and-emission entry per emission component, which links back to that
 * distribution and, where a matching zone exists, to the zone it supplies. Energy values are
 * scaled by m_Factor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GG18599Supplement3DataMapping
{
    public partial class Supplement3DataMapping : IGG18599Supplement3DataMapping
    {
        private void AddVentilationSystems()
        {
            // The HVACSystem is read from the building, so HeatingSystemAC must already be set;
            // only the two Res lists are replaced, leaving the heating lists untouched.
            GG18599Supplement3DataModel.HVACSystem hvac = m_Supplement3Project.Building.HeatingSystemAC;
            // index numbers emissions across all circuits without restarting; indexDis numbers the
            // circuits.
            int index = 1;
            int indexDis = 1;
            hvac.ListDistributionRes = new System.Collections.Generic.List<GG18599Supplement3DataModel.Distribution>();
            hvac.ListControlAndEmissionRes = new System.Collections.Generic.List<GG18599Supplement3DataModel.ControlAndEmission>();
            foreach (DIN18599DataModel.P6ResidentialVentilation.P6HeatAirCircuit circuitDIN18599 in m_DIN18599Building.CircuitHeatAirRV.Values)
            {
                // Heat loss and auxiliary energy come from the annual fQ_rv.d and fQ_rv_aux.d_aux,
                // scaled by m_Factor; the expenditure number is the circuit's e_d value, unscaled.
                hvac.ListDistributionRes.Add(new GG18599Supplement3DataModel.Distribution()
                {
                    Name = circuitDIN18599.strName,
                    Index = indexDis++,
                    Prefix = GG18599Supplement3DataModel.enumCodePrefix.S3DRV,
                    SystemInfo = new GG18599Supplement3DataModel.SystemInfo()
                    {
                        Description = circuitDIN18599.strName,
                    },
                    EnergyResults = new GG18599Supplement3DataModel.HVACEnergyResults()
                    {
                        HeatLoss = circuitDIN18599.ResultsEnergy.Annual.fQ_rv.d * m_Factor,
                        AuxiliaryEnergy = circuitDIN18599.ResultsEnergy.Annual.fQ_rv_aux.d_aux * m_Factor,
                        ExpenditureNumber = circuitDIN18599.ExpenditureNumbers.e_d.fe,
                    }
                });

                // EnergyFrom points at the last distribution in the list, which is the circuit
                // just added.
                foreach (DIN18599DataModel.P6ResidentialVentilation.P6HeatAirEmissionComponent emissionDIN18599 in circuitDIN18599.Emissions)
                {
                    // The expenditure number relates emission loss plus the operating fQ_rv_b to
                    // fQ_rv_b: a loss of 10 on 200 gives (10 + 200) / 200 = 1.05. The temperature
                    // difference is taken unscaled from fDeltaTheta.
                    hvac.ListControlAndEmissionRes.Add(new GG18599Supplement3DataModel.ControlAndEmission()
                    {
                        Name = emissionDIN18599.strName,
                        Prefix = GG18599Supplement3DataModel.enumCodePrefix.S3ACE,
                        Index = index++,
                        ObjectID = emissionDIN18599.strObjectID,
                        SystemInfo = new GG18599Supplement3DataModel.SystemInfo()
                        {
                            Description = emissionDIN18599.strName,
                        },
                        Integration = new GG18599Supplement3DataModel.Integration()
                        {
                            EnergyFrom = hvac.ListDistributionRes.LastOrDefault().Link(),
                            SupplyTo = m_Supplement3Project.Building.GetZoneByID(emissionDIN18599.strIDLink) == null ? null : m_Supplement3Project.Building.GetZoneByID(emissionDIN18599.strIDLink).Link(),
                            Contribution = emissionDIN18599.fContribution
                        },
                        EnergyResults = new GG18599Supplement3DataModel.HVACEnergyResults()
                        {
                            HeatLoss = emissionDIN18599.ResultsEnergy.fQ_x.fValue * m_Factor,
                            AuxiliaryEnergy = emissionDIN18599.ResultsEnergy.fQ_x_aux.fValue * m_Factor,
                            ExpenditureNumber = (emissionDIN18599.ResultsEnergy.fQ_x.fValue + emissionDIN18599.OperatingData.fQ_rv_b) / emissionDIN18599.OperatingData.fQ_rv_b,
                            DifferenceInTemperature = emissionDIN18599.fDeltaTheta.fValue,
                        },
                    });
                }
            }
        }
    }
}
