
/*
 * Builds the building's cooling energy balance. It records the thermally conditioned net floor
 * area, then sums the area and counts the zones whose results mark them as cooled by a static
 * system. Finally it hands each cold generation unit's annual fQ_c results to
 * TransferEnergyResults together with the one shared EnergyAbsolute object.
 */
namespace GG18599Supplement3DataMapping
{
    public partial class Supplement3DataMapping
    {

        private void AddCoolingSystems()
        {
            m_Supplement3Project.Building.CoolingSystem = new GG18599Supplement3DataModel.HVACSystem();
            var energy = m_Supplement3Project.Building.CoolingSystem.EnergyBalance = new GG18599Supplement3DataModel.HVACEnergyBalanceAtBuildingLevel();
            energy.TotalConditionedArea = m_DIN18599Building.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF;
            energy.EnergyAbsolute = new GG18599Supplement3DataModel.HVACEnergyForConditionedAreas();

            // A and N include only zones flagged as statically cooled; when there are none, both
            // stay 0.
            float A = 0;
            int N = 0;
            foreach (DIN18599DataModel.P0GeneralModel.P0Zone zoneDIN18599 in m_DIN18599Building.Zones.Values)
            {
                if (zoneDIN18599.ResultsParameterZone.IsCooledByStaticSystem)
                {
                    A += zoneDIN18599.Geometry.fA_NGF;
                    N++;
                }
            }
            energy.TotalServicedArea = A;
            energy.NumberOfServicedZones = N;

            foreach (DIN18599DataModel.P7Cooling.P7ColdGenerationUnit genDIN18599 in m_DIN18599Building.UnitCooling.Values)
            {
                TransferEnergyResults(genDIN18599.ResultsEnergy.Annual.fQ_c, energy.EnergyAbsolute);
            }
        }

    }
}
