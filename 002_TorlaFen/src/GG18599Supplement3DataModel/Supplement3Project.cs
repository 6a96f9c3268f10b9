using System;

namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// A supplement-3 project: the calculated building with its header data.
    /// </summary>
    public class Supplement3Project
    {
        public Building Building { get; set; }
        public BuildingContext BuildingContext { get; set; }
        public string CalculatedBasedOn18599Edition { get; set; }
        public string FullName { get; set; }
        public string Name { get; set; }
        public ProjectSoftware Software { get; set; }
        public TypeOfProject TypeOfProject { get; set; }
        public ProjectVariant Variant { get; set; }
        public Visibilities Visibilities { get; set; }

        /// <summary>
        /// Sets which sections apply: a section applies when at least one zone is heated, supplied
        /// with hot water, cooled or mechanically ventilated.
        /// </summary>
        public void DoVisibilitiesCheck()
        {
            Visibilities = new Visibilities();
            if (Building == null || Building.Zones == null)
            {
                return;
            }
            foreach (Zone rZone in Building.Zones)
            {
                if (rZone.Charateristics == null)
                {
                    continue;
                }
                Visibilities.IsHeated |= rZone.Charateristics.IsHeated;
                Visibilities.HasDHW |= rZone.Charateristics.hasDHW;
                Visibilities.IsCooled |= rZone.Charateristics.IsCooled;
                Visibilities.IsMechanicallyVentilated |= rZone.Charateristics.hasVentilation;
            }
        }

        /// <summary>
        /// Sets the values that follow from the mapped data (which sections apply) and, with
        /// pValidate, checks that the project has what its per-area values rest on: at least one
        /// zone and a thermally conditioned net floor area. An invalid project throws an
        /// InvalidOperationException.
        /// </summary>
        public void CalculateValuesAndValidateValues(bool pValidate)
        {
            DoVisibilitiesCheck();
            if (!pValidate)
            {
                return;
            }
            if (Building == null || Building.Zones == null || Building.Zones.Count == 0)
            {
                throw new InvalidOperationException("The project has no zones.");
            }
            if (Building.Geometry == null || !(Building.Geometry.NetFloorAreaOnlyThermallyConditioned > 0f))
            {
                throw new InvalidOperationException("The project has no thermally conditioned net floor area.");
            }
        }
    }
}
