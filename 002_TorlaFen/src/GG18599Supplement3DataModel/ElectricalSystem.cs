/*
 * Groups what the building generates and stores as electricity: its balance, battery, one CHP unit
 * and lists of wind and PV generators; the lists start null, not empty.
 */
using System.Collections.Generic;

namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Electricity generated and stored in the building.
    /// </summary>
    public class ElectricalSystem
    {
        public ElectricityBalance Balance { get; set; }
        public BatteryStorage BatteryStorage { get; set; }
        public CHPUnitInBuilding CHPUnitInBuilding { get; set; }
        public List<MicroWindPower> MicroWindPower { get; set; }
        public List<PhotovoltaicField> PhotovoltaicField { get; set; }
    }
}
