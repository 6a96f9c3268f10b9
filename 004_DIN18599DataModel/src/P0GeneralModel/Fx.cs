using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Fx
    {
        public enum ConstructionElementsType
        {
            BasementCeilingInfrequentlyHeated,
            BasementFloor,
            BasementFloorInfrequentlyHeated,
            BasementWall,
            BasementWallAdjacentToCorridor,
            BasementWallInfrequentlyHeated,
            Ceiling1mRockWool,
            CeilingRoofUpstairs,
            ExteriorDoor,
            ExteriorWall,
            ExteriorWallSpace,
            Floor30cmEarth,
            FloorGarage,
            FloorGarageToOutside,
            FloorSpace,
            InternalCeiling,
            OuterCeiling,
            Roof,
            UnheatedAtticCeiling,
            UnheatedAtticRoof,
            Wall,
        }

        public bool bCalculateCaseCoolingWithFx { get; set; }
        public bool bCalculateCaseHeatingWithFx { get; set; }
        public P2Enums.ConstructionElementType enConstructionElementType { get; set; }
        public short enumConstructionElementType { get; set; }
        public float fB { get; set; }
        public float fRx { get; set; }
        public float fRx_design { get; set; }
    }
}
