using System;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// The 2018 consistency check's names for the element types of the temperature correction
    /// factor Fx (Fx.enumConstructionElementType). A name that P2Enums.ConstructionElementType
    /// holds under the same meaning has its value; the others follow the types of
    /// P2Enums.ConstructionElementType from 70, each with a row of its own in the Fx table.
    /// </summary>
    public enum enumBBEnum
    {
        Innenwand = 70,
        Innenfenster,
        Innentuer,
        niedrigereBBwegenUnterbauungOderNiedrigererUnbeheitzerZone,
        NeuGegennachbarsBBaufHoeheAndereZone,
        ObenKeinPunktmehrhoeherAlsUnteresEndedesFensters,
        UntebKeinPunktmehrtieferAlsDOberkannteDesFensters,
        AussenormalGegennachbarsBBaufHoeheAndereZone,
        Boden,
        WandzuNebengebaeude = (int)P2Enums.ConstructionElementType.Außenwand_gegenUnbeheiztesAngrenzendesGebäude,
        GegenErdreich = 79,
        AussenwandmitGekapseltemMassiv = (int)P2Enums.ConstructionElementType.AussenwandmitGekapseltemMassiv,
        InnenwandmitGekapseltemMassiv = 80,
        KellerwandGegenErdreich = (int)P2Enums.ConstructionElementType.kellerwandGegenErdreich,
        BodenplatteGegenErdreich = 81,
        KellerbodenGegenErdreich = (int)P2Enums.ConstructionElementType.BasementFloorToGround,
        benachbarteZonungBBzu = 82,
        BodenplatteMitRanddaemmung = (int)P2Enums.ConstructionElementType.FloorOnGroundWithEdgeInsulation,
        BodenplatteOhneRanddaemmung = (int)P2Enums.ConstructionElementType.FloorOnGround,
        AufgestaenderterBoden = (int)P2Enums.ConstructionElementType.FloorOverCrawlSpace,
        ObererBereigHoeheObererBerich = 83,
        KellerdeckeGegenErdreich,
        UntererBereichHoeheUnteresEndedesFensters,
    }
}
