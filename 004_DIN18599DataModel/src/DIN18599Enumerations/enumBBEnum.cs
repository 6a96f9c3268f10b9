using System;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// The 2018 consistency check's names for the element types of the temperature correction
    /// factor Fx. Each stands for the Fx.ConstructionElementsType that the base check treats the
    /// same way; the two types the base check does not know follow after them.
    /// </summary>
    public enum enumBBEnum
    {
        Innenwand = (int)Fx.ConstructionElementsType.InternalCeiling,
        Innenfenster = (int)Fx.ConstructionElementsType.Wall,
        Innentuer = (int)Fx.ConstructionElementsType.Roof,
        niedrigereBBwegenUnterbauungOderNiedrigererUnbeheitzerZone = (int)Fx.ConstructionElementsType.FloorGarage,
        NeuGegennachbarsBBaufHoeheAndereZone = (int)Fx.ConstructionElementsType.FloorSpace,
        ObenKeinPunktmehrhoeherAlsUnteresEndedesFensters = (int)Fx.ConstructionElementsType.ExteriorWallSpace,
        UntebKeinPunktmehrtieferAlsDOberkannteDesFensters = (int)Fx.ConstructionElementsType.Floor30cmEarth,
        AussenormalGegennachbarsBBaufHoeheAndereZone = (int)Fx.ConstructionElementsType.FloorGarageToOutside,
        Boden = (int)Fx.ConstructionElementsType.ExteriorWall,
        WandzuNebengebaeude = (int)Fx.ConstructionElementsType.ExteriorDoor,
        GegenErdreich = (int)Fx.ConstructionElementsType.Ceiling1mRockWool,
        AussenwandmitGekapseltemMassiv = (int)Fx.ConstructionElementsType.CeilingRoofUpstairs,
        InnenwandmitGekapseltemMassiv = (int)Fx.ConstructionElementsType.OuterCeiling,
        KellerwandGegenErdreich = (int)Fx.ConstructionElementsType.BasementCeilingInfrequentlyHeated,
        BodenplatteGegenErdreich = (int)Fx.ConstructionElementsType.UnheatedAtticRoof,
        KellerbodenGegenErdreich = (int)Fx.ConstructionElementsType.UnheatedAtticCeiling,
        benachbarteZonungBBzu = (int)Fx.ConstructionElementsType.BasementWallInfrequentlyHeated,
        BodenplatteMitRanddaemmung = (int)Fx.ConstructionElementsType.BasementFloorInfrequentlyHeated,
        BodenplatteOhneRanddaemmung = (int)Fx.ConstructionElementsType.BasementFloor,
        AufgestaenderterBoden = (int)Fx.ConstructionElementsType.BasementWall,
        ObererBereigHoeheObererBerich = (int)Fx.ConstructionElementsType.BasementWallAdjacentToCorridor,
        KellerdeckeGegenErdreich = (int)Fx.ConstructionElementsType.Wall + 1,
        UntererBereichHoeheUnteresEndedesFensters = (int)Fx.ConstructionElementsType.Wall + 2,
    }
}
