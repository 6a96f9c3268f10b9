/*
 * Builds the lighting section of a Supplement 3 project from the results of a DIN 18599 building.
 * MapLighting replaces Building.Lighting with a fresh, zeroed object. It walks every zone and
 * lighting domain, summing counts, areas and area-weighted values and adding one LightingArea per
 * domain whose zone exists in the project. It then turns the sums into averages and ends by
 * calling MapLightingEnergyBalance, which fills the energy balance of that same object from the
 * building totals.
 */
namespace GG18599Supplement3DataMapping {
	/// <summary>
	/// Namensraum: GG18599Supplement3DataMapping<para />
	/// Klasse: Supplement3DataMapping
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual), System.Runtime.InteropServices.ComVisible(true)]
	public partial class Supplement3DataMapping : IGG18599Supplement3DataMapping {
		/// <summary>
		/// Backing value shared by the aliases below; only fA_NGF_reciproc can write it.
		/// </summary>
		private float _floatValue;
		private GG18599Supplement3DataModel.Supplement3Project _supplement3Project;
		private DIN18599DataModel.P0GeneralModel.DIN18599Building _dinBuilding;
		// The pieces of this class name the project, the building, the factor 1/A_NGF and the
		// designations in several ways; all names stand for the fields above and in Supplement3DataMapping.EnvelopeAndStructure.cs.
		private GG18599Supplement3DataModel.Supplement3Project supplement3Data => _supplement3Project;
		private GG18599Supplement3DataModel.Supplement3Project m_Supplement3Project => _supplement3Project;
		private GG18599Supplement3DataModel.Supplement3Project m_modelProject => _supplement3Project;
		private GG18599Supplement3DataModel.Supplement3Project Sup3Prj => _supplement3Project;
		private GG18599Supplement3DataModel.Supplement3Project objSupplement3Project => _supplement3Project;
		private GG18599Supplement3DataModel.Supplement3Project _mySupplement3Project => _supplement3Project;
		private DIN18599DataModel.P0GeneralModel.DIN18599Building ResultsDIN18599 => _dinBuilding;
		private DIN18599DataModel.P0GeneralModel.DIN18599Building m_DIN18599Building => _dinBuilding;
		private DIN18599DataModel.P0GeneralModel.DIN18599Building m_modelBuilding => _dinBuilding;
		private DIN18599DataModel.P0GeneralModel.DIN18599Building DinBuilding => _dinBuilding;
		private DIN18599DataModel.P0GeneralModel.DIN18599Building objProject => _dinBuilding;
		private DIN18599DataModel.P0GeneralModel.DIN18599Building _myDIN18599Building => _dinBuilding;
		private float m_Factor => _floatValue;
		private float fAG => _floatValue;
		private float fA_NGF_reciproc { get => _floatValue; set => _floatValue = value; }
		private System.Collections.Generic.Dictionary<string, GG18599Supplement3DataModel.Designation> m_dictDesignation => _designationDictionary;
		/// <summary>
		/// Must run after the project's zones exist, because areas are linked to them through
		/// GetZoneByID. Any earlier Lighting object on the building is discarded.
		/// </summary>
		private void MapLighting() {
			GG18599Supplement3DataModel.Building building = _supplement3Project.Building;
			GG18599Supplement3DataModel.Lighting lighting = new GG18599Supplement3DataModel.Lighting() {
				NumberOfZones = 0,
				NumberOfLightingAreas = 0,
				FullOperatingTimeOfLighting = 0
			};
			GG18599Supplement3DataModel.Lighting newLighting = lighting;
			lighting.EnergyBalance = new GG18599Supplement3DataModel.LightingEnergyBalance() {
				TotalServicedArea = 0f
			};
			GG18599Supplement3DataModel.LightingCharacteristics characteristics = new GG18599Supplement3DataModel.LightingCharacteristics();
			characteristics.LightingMaintenanceValue = 0f;
			characteristics.RatedElectricalEfficiencyCharacteristicValue = 0f;
			characteristics.RatedElectricalEfficiency = 0f;
			newLighting.Characteristics = characteristics;
			lighting.Areas = new System.Collections.Generic.List<GG18599Supplement3DataModel.LightingArea>();
			building.Lighting = lighting;
			// lighting, newLighting and buildingLighting are one object, already attached to the
			// building, so every later increment lands directly in building.Lighting.
			GG18599Supplement3DataModel.Lighting buildingLighting = lighting;
			int areaIndex = 1;
			foreach (DIN18599DataModel.P0GeneralModel.P0Zone zone in _dinBuilding.Zones.Values) {
				// Zones without lighting results add nothing: they are not counted, and their
				// domains are not summed.
				if (zone.P4LightingResults == null) {
					continue;
				}
				buildingLighting.NumberOfZones += 1;
				foreach (DIN18599DataModel.P4Lighting.P4LightingDomain domain in zone.LightingDomains.Values) {
					buildingLighting.NumberOfLightingAreas += 1;
					buildingLighting.EnergyBalance.TotalServicedArea += domain.fA;
					// Stores fE_m weighted by area for now; after the loop it is divided by the
					// total area to give the area-weighted mean.
					buildingLighting.Characteristics.LightingMaintenanceValue += domain.ResultsParameterLightingDomain.fE_m * domain.fA;
					buildingLighting.Characteristics.RatedElectricalEfficiency += domain.fp * domain.fA;
					// The totals above are summed before this check, so they include domains of
					// zones the project lacks, while Areas and areaIndex only cover domains that
					// pass it.
					if (_supplement3Project.Building.GetZoneByID(((DIN18599DataModel.P0GeneralModel.P0BaseClass)zone).strObjectID) == null) {
						continue;
					}
					System.Collections.Generic.List<GG18599Supplement3DataModel.LightingArea> lightingAreas = buildingLighting.Areas;
					GG18599Supplement3DataModel.LightingArea area = new GG18599Supplement3DataModel.LightingArea() {
						ContainingZone = _supplement3Project.Building.GetZoneByID(((DIN18599DataModel.P0GeneralModel.P0BaseClass)zone).strObjectID).Link()
					};
					area.Description = ((DIN18599DataModel.P0GeneralModel.P0BaseClass)domain).strName;
					// Indices start at 1 and have no gaps, because the counter only advances for
					// added areas.
					area.Index = areaIndex++;
					area.Prefix = GG18599Supplement3DataModel.enumCodePrefix.B;
					area.LightsAndBallasts = ((DIN18599DataModel.P0GeneralModel.P0BaseClass)domain.ArtificialLighting).strName;
					area.TypeOfLighting = ((DIN18599DataModel.P0GeneralModel.P0BaseClass)domain.LightingControl).strName;
					area.SolarProtectionSolution = "";
					area.AutomaticLightControl = domain.LightingControl.enumDaylightDependingControl.ToString();
					area.Geometry = new GG18599Supplement3DataModel.LightingGeometry() {
						Area = domain.fA,
						DaylightSuppliedArea = domain.fA_TL,
						DaylightSuppliedAreaShare = domain.fA_TL / domain.fA * 100f,
						ShareOfZone = domain.fA / zone.Geometry.fA_NGF,
						WindowArrangement = ""
					};
					area.DaylightCharacteristic = new GG18599Supplement3DataModel.DaylightCharacteristic() {
						AverageQuotient = domain.Daylighting.fD_RB,
						SupplyClassification = GetDaylightSupplyClassification(domain.Daylighting.fD_RB),
						SupplyFactor = domain.fC_TL_Vers
					};
					// Q_l_f divided by the installed value fp·fA, scaled by 1000 and truncated to
					// int; e.g. Q 1500, fp 10, fA 100 gives 1500/10/100·1000 = 1500.
					area.FullOperationTime = (int)(domain.ResultsParameterLightingDomain.ResultEnergy.Q_l_f.fValue / domain.fp / domain.fA * 1000f);
					GG18599Supplement3DataModel.LightingArea newArea = area;
					GG18599Supplement3DataModel.LightingCharacteristics areaCharacteristics = new GG18599Supplement3DataModel.LightingCharacteristics();
					areaCharacteristics.LightingMaintenanceValue = domain.ResultsParameterLightingDomain.fE_m;
					areaCharacteristics.RatedElectricalEfficiency = domain.fp * domain.fA;
					// Ratio of fp to the maintenance value, times 100; e.g. fp 10 and fE_m 500
					// give 2.
					areaCharacteristics.RatedElectricalEfficiencyCharacteristicValue = domain.fp / domain.ResultsParameterLightingDomain.fE_m * 100f;
					areaCharacteristics.RatedElectricalEfficiencyPerArea = domain.fp;
					newArea.Characteristics = areaCharacteristics;
					lightingAreas.Add(area);
				}
			}
			// Uses the sum of fp·fA before it is divided by 1000 further down; the guard keeps the
			// value at 0 when nothing was summed.
			if (buildingLighting.Characteristics.RatedElectricalEfficiency > 0f) {
				buildingLighting.FullOperatingTimeOfLighting = (int)(_dinBuilding.FinalEnergy.TotalFinalEnergy.Q_f_in.Lighting.fValue / buildingLighting.Characteristics.RatedElectricalEfficiency * 1000f);
			}
			if (buildingLighting.EnergyBalance.TotalServicedArea > 0f) {
				buildingLighting.Characteristics.LightingMaintenanceValue /= buildingLighting.EnergyBalance.TotalServicedArea;
			}
			// Must come before the division by 1000: e.g. 100 m² at fp 10 plus 50 m² at fp 4 sum
			// to 1200, which gives 8 per m², and only then becomes 1.2.
			if (buildingLighting.EnergyBalance.TotalServicedArea > 0f) {
				buildingLighting.Characteristics.RatedElectricalEfficiencyPerArea = buildingLighting.Characteristics.RatedElectricalEfficiency / buildingLighting.EnergyBalance.TotalServicedArea;
			}
			buildingLighting.Characteristics.RatedElectricalEfficiency /= 1000f;
			// Relies on Building.Lighting and its EnergyBalance having been set above.
			MapLightingEnergyBalance();
		}

		private void MapLightingEnergyBalance() {
			GG18599Supplement3DataModel.LightingEnergyBalance energyBalance = _supplement3Project.Building.Lighting.EnergyBalance;
			// Taken from the thermally conditioned part of the building, not from the lit area
			// summed in MapLighting.
			energyBalance.TotalConditionedArea = _dinBuilding.BuildingAreaAndVolume.AreaVolume_OnlyThermallyConditioned.fA_NGF;
			energyBalance.EnergyAbsolute = new GG18599Supplement3DataModel.BaseEnergyForConditionedAreas() {
				b = _dinBuilding.NetEnergy.Lighting.fValue,
				f = _dinBuilding.FinalEnergy.TotalFinalEnergy.Q_f_in.Lighting.fValue,
				OverheadOfSystem = _dinBuilding.FinalEnergy.TotalFinalEnergy.Q_f_in.Lighting.fValue - _dinBuilding.NetEnergy.Lighting.fValue,
				f_in = _dinBuilding.FinalEnergy.TotalFinalEnergy.Q_f_in.Lighting.fValue,
				f_self = 0f
			};
			// Only f_in is set, as final over net energy; with the numbers above this is 1.25.
			energyBalance.ExpenditureNumber = new GG18599Supplement3DataModel.BaseEnergyForConditionedAreas() {
				f_in = energyBalance.EnergyAbsolute.f_in / energyBalance.EnergyAbsolute.b
			};
		}

		/// <summary>
		/// Maps the daylight quotient fD_RB to one of four resource strings. Each bound includes
		/// its lower limit, so 6 gives e, 5 gives g, exactly 2 gives f, and anything below 2 gives
		/// h.
		/// </summary>
		private string GetDaylightSupplyClassification(float value) {
			if (value >= 6f) {
				return TorlaFen.GG18599Supplement3DataMapping.Supplement3.e;
			}
			if (value >= 4f) {
				return TorlaFen.GG18599Supplement3DataMapping.Supplement3.g;
			}
			if (value >= 2f) {
				return TorlaFen.GG18599Supplement3DataMapping.Supplement3.f;
			}
			return TorlaFen.GG18599Supplement3DataMapping.Supplement3.h;
		}
	}
}
