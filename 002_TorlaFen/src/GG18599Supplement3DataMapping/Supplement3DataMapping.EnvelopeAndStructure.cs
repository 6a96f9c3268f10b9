/*
 * Derives envelope and geometry key figures for a building in the supplement-3 data model from the
 * DIN 18599 building results and the project's envelope element list, both held in fields of this
 * partial class. It first orders the envelope elements and totals their areas. It then sets the
 * single-zone or multi-zone flags and builds a fresh EnvelopeAndStructure with volumes,
 * compactness ratios, mean U-values and window area ratios. Finally it fills the area-share
 * objects in the building's geometry. Nothing is written when the DIN 18599 result parameters are
 * missing, and the area totals are summarized before their shares are taken.
 */
using System.Collections.Generic;


namespace GG18599Supplement3DataMapping
{
    public partial class Supplement3DataMapping : IGG18599Supplement3DataMapping
    {
        /// <summary>
        /// Geometry and Utilization.ModelType of the passed building are read and written without
        /// null checks, so both must be set before this is called.
        /// </summary>
        private void myMapping_EnvelopeAndStructure(GG18599Supplement3DataModel.Building _myBuilding)
        {
            // Without result parameters the method returns at once, so the zone flags and any
            // existing EnvelopeAndStructure stay as they were.
            if (_myDIN18599Building.ResultsParameterBuilding == null)
            {
                return;
            }

            // Called on the same collection immediately before AddUpAndGetShares, so the totals
            // are computed on the list after this call has run.
            GG18599Supplement3DataModel.ExtensionLisOfElementsAndTotals.OrderAndSetIndices(
                _mySupplement3Project.Building.EnvelopeElements
                );

            // The returned sum is the denominator for the compactness ratios and for the window
            // share of the hull area, and the net conditioned floor area is passed in with it.
            float sumAreasEnvelopeElements = GG18599Supplement3DataModel.ExtensionLisOfElementsAndTotals.AddUpAndGetShares(
                _mySupplement3Project.Building.EnvelopeElements,
                (float)_myBuilding.Geometry.NetFloorAreaOnlyThermallyConditioned
                );

            // Read after AddUpAndGetShares has processed the collection, so it reflects the state
            // that call leaves behind.
            float sumWindowAreas = (float)_mySupplement3Project.Building.EnvelopeElements.TotalTransparentAreas.Area;

            // A zone count of 0 matches neither branch, so both flags keep their earlier values.
            if (_myBuilding.Geometry.NumberOfZonesThermallyConditioned > 1)
            {
                _myBuilding.Utilization.ModelType.MultiZone = true;
                _myBuilding.Utilization.ModelType.SingleZone = false;
            }

            if (_myBuilding.Geometry.NumberOfZonesThermallyConditioned == 1)
            {
                _myBuilding.Utilization.ModelType.MultiZone = false;
                _myBuilding.Utilization.ModelType.SingleZone = true;
            }

            // A new object is created on every call, so earlier envelope results are replaced
            // rather than merged.
            _myBuilding.EnvelopeAndStructure = new GG18599Supplement3DataModel.EnvelopeAndStructure();

            bool isValidNetFloorArea = (_myBuilding.Geometry.NetFloorAreaOnlyThermallyConditioned > 0.1f);

            // Each compactness ratio is set only when its own denominator exceeds 0.1, and
            // Compactness is null when neither does. For example, an envelope sum of 500, a net
            // floor area of 250 and fV_e of 1000 give CompactnessToNetFloorArea 2.0 and
            // CompactnessToVolume 0.5. With fV_e at 0.05, only the floor-area ratio is set. For
            // the window shares, 100 of window area over an envelope sum of 500 gives
            // AreaPerTotalHullArea 0.2.
            _myBuilding.EnvelopeAndStructure.Characteristics = new GG18599Supplement3DataModel.EnvelopeCharacteristic()
            {
                Volume = _myDIN18599Building.BuildingAreaAndVolume.AreaVolume_total.fV,
                BuildingVolume = _myDIN18599Building.BuildingAreaAndVolume.AreaVolume_total.fV_e,
                Compactness = _myDIN18599Building.BuildingAreaAndVolume.AreaVolume_total.fV_e > 0.1f && _myBuilding.Geometry.NetFloorAreaOnlyThermallyConditioned > 0.1f ? new GG18599Supplement3DataModel.CompactnessRatios()
                {
                    CompactnessToNetFloorArea = sumAreasEnvelopeElements / _myBuilding.Geometry.NetFloorAreaOnlyThermallyConditioned,
                    CompactnessToVolume = sumAreasEnvelopeElements / _myDIN18599Building.BuildingAreaAndVolume.AreaVolume_total.fV_e
                }
                : _myDIN18599Building.BuildingAreaAndVolume.AreaVolume_total.fV_e > 0.1f ? new GG18599Supplement3DataModel.CompactnessRatios()
                {
                    CompactnessToVolume = sumAreasEnvelopeElements / _myDIN18599Building.BuildingAreaAndVolume.AreaVolume_total.fV_e
                }
                : _myBuilding.Geometry.NetFloorAreaOnlyThermallyConditioned > 0.1f ? new GG18599Supplement3DataModel.CompactnessRatios()
                {
                    CompactnessToNetFloorArea = sumAreasEnvelopeElements / _myBuilding.Geometry.NetFloorAreaOnlyThermallyConditioned
                } 
                : null,

                MeanTransmissionHeatLoss = _myDIN18599Building.ResultsParameterBuilding.fH_T_rel_IncludingFX,
                HeatTransferCoefficients = new GG18599Supplement3DataModel.HeatTransferCoefficients()
                {
                    DefaultTempreatureZones = new GG18599Supplement3DataModel.MeanValueOfComponentTypes()
                    {
                        OpaqueComponents = _myDIN18599Building.ResultsParameterBuilding.MeanUValueNormalTemperature.OpaqueCEsToOutside.MeanUValue,
                        WallAndRoofWindows = _myDIN18599Building.ResultsParameterBuilding.MeanUValueNormalTemperature.TransparentFenestrationSystems.MeanUValue,
                        GlassRoofsAndSkylightDome = _myDIN18599Building.ResultsParameterBuilding.MeanUValueNormalTemperature.Rooflights.MeanUValue,
                        GlassDoubleAndCurtainFacade = _myDIN18599Building.ResultsParameterBuilding.MeanUValueNormalTemperature.CurtainWalls.MeanUValue,
                    },
                    LowTemperatureZones = new GG18599Supplement3DataModel.MeanValueOfComponentTypes()
                    {
                        OpaqueComponents = _myDIN18599Building.ResultsParameterBuilding.MeanUValueLowTemperature.OpaqueCEsToOutside.MeanUValue,
                        WallAndRoofWindows = _myDIN18599Building.ResultsParameterBuilding.MeanUValueLowTemperature.TransparentFenestrationSystems.MeanUValue,
                        GlassRoofsAndSkylightDome = _myDIN18599Building.ResultsParameterBuilding.MeanUValueLowTemperature.Rooflights.MeanUValue,
                        GlassDoubleAndCurtainFacade = _myDIN18599Building.ResultsParameterBuilding.MeanUValueLowTemperature.CurtainWalls.MeanUValue,
                    }
                },

                WindowAreaShares = new GG18599Supplement3DataModel.WindowAreaRatios()
                {
                    AreaPerTotalHullArea = sumWindowAreas / sumAreasEnvelopeElements,
                    AreaPerNetFloorArea = sumWindowAreas / _myBuilding.Geometry.NetFloorAreaOnlyThermallyConditioned,
                    AreaPerTotalHullAreaToOutsideAir = sumWindowAreas / _mySupplement3Project.Building.EnvelopeElements.TotalFacadeToOutsideAir.Area,
                }
            };

            // Shares are rebuilt only for area groups that exist, and a null group leaves its
            // share property holding whatever it had before.
            if (_myBuilding.Geometry.ThermalConditionedAreas != null)
            {
                _myBuilding.Geometry.ThermalConditionedAreaShares = new GG18599Supplement3DataModel.ConditionedAreaQuantities();
                GG18599Supplement3DataModel.ExtensionConditionedAreaQuantities.GetShares(_myBuilding.Geometry.ThermalConditionedAreaShares, _myBuilding.Geometry.ThermalConditionedAreas);
            }

            if (_myBuilding.Geometry.NotConditionedAreas != null)
            {
                _myBuilding.Geometry.NotConditionedAreaShares = new GG18599Supplement3DataModel.ConditionedAreaQuantities();
                GG18599Supplement3DataModel.ExtensionConditionedAreaQuantities.GetShares(_myBuilding.Geometry.NotConditionedAreaShares, _myBuilding.Geometry.NotConditionedAreas);
            }

            // Totals are combined from both groups even when one of them was null above. They must
            // be filled before the total shares on the following lines are taken from them.
            GG18599Supplement3DataModel.ExtensionConditionedAreaQuantities.Summarize(_myBuilding.Geometry.TotalAreas, _myBuilding.Geometry.ThermalConditionedAreas, _myBuilding.Geometry.NotConditionedAreas);

            _myBuilding.Geometry.TotalAreaShares = new GG18599Supplement3DataModel.ConditionedAreaQuantities();
            GG18599Supplement3DataModel.ExtensionConditionedAreaQuantities.GetShares(_myBuilding.Geometry.TotalAreaShares, _myBuilding.Geometry.TotalAreas);
        }

        /// <summary>
        /// A string-keyed Designation lookup held per instance, which this method neither reads nor
        /// writes.
        /// </summary>
        Dictionary<string, GG18599Supplement3DataModel.Designation> _designationDictionary = new Dictionary<string, GG18599Supplement3DataModel.Designation>();
    }
}
