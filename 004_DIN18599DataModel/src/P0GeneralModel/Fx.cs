/*
 * Holds the Fx settings of a construction element: two flags for the heating and cooling cases, an
 * element type code, fB and a thermal resistance. The element type is stored only as a short, and
 * a typed property casts to and from it. The nested enum takes each member's number from an
 * enumBBEnum member, so the two enums convert by casting.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Enumerations;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Fx
    {
        // The base check's names for the element types of Fx: each is the type of the 2018 check
        // (enumBBEnum) that the two checks treat the same way.
        public enum ConstructionElementsType
        {
            /// <summary>
            /// Each member has the same numeric value as the enumBBEnum member it is set to, so a
            /// cast in either direction keeps the number.
            /// </summary>
            BasementCeilingInfrequentlyHeated = enumBBEnum.KellerwandGegenErdreich,
            BasementFloor = enumBBEnum.BodenplatteOhneRanddaemmung,
            BasementFloorInfrequentlyHeated = enumBBEnum.BodenplatteMitRanddaemmung,
            BasementWall = enumBBEnum.AufgestaenderterBoden,
            BasementWallAdjacentToCorridor = enumBBEnum.ObererBereigHoeheObererBerich,
            BasementWallInfrequentlyHeated = enumBBEnum.benachbarteZonungBBzu,
            Ceiling1mRockWool = enumBBEnum.GegenErdreich,
            CeilingRoofUpstairs = enumBBEnum.AussenwandmitGekapseltemMassiv,
            ExteriorDoor = enumBBEnum.WandzuNebengebaeude,
            ExteriorWall = enumBBEnum.Boden,
            ExteriorWallSpace = enumBBEnum.ObenKeinPunktmehrhoeherAlsUnteresEndedesFensters,
            Floor30cmEarth = enumBBEnum.UntebKeinPunktmehrtieferAlsDOberkannteDesFensters,
            FloorGarage = enumBBEnum.niedrigereBBwegenUnterbauungOderNiedrigererUnbeheitzerZone,
            FloorGarageToOutside = enumBBEnum.AussenormalGegennachbarsBBaufHoeheAndereZone,
            FloorSpace = enumBBEnum.NeuGegennachbarsBBaufHoeheAndereZone,
            InternalCeiling = enumBBEnum.Innenwand,
            OuterCeiling = enumBBEnum.InnenwandmitGekapseltemMassiv,
            Roof = enumBBEnum.Innentuer,
            UnheatedAtticCeiling = enumBBEnum.KellerbodenGegenErdreich,
            UnheatedAtticRoof = enumBBEnum.BodenplatteGegenErdreich,
            Wall = enumBBEnum.Innenfenster,
        }

        public bool bCalculateCaseCoolingWithFx { get; set; }
        public bool bCalculateCaseHeatingWithFx { get; set; }
        /// <summary>
        /// Reading casts the stored short to the enum, and writing casts the enum back. Only
        /// enumConstructionElementType holds state, so setting either property changes both.
        /// </summary>
        public P2Enums.ConstructionElementType enConstructionElementType { get => (P2Enums.ConstructionElementType)enumConstructionElementType; set => enumConstructionElementType = (short)value; }
        public short enumConstructionElementType { get; set; }
        public float fB { get; set; }
        // the thermal resistance R as entered (fRx_design, which the reference building sets)
        public float fRx { get => fRx_design; set => fRx_design = value; }
        /// <summary>
        /// fRx has no storage of its own, so assigning fRx or fRx_design changes the same value.
        /// </summary>
        public float fRx_design { get; set; }
    }
}
