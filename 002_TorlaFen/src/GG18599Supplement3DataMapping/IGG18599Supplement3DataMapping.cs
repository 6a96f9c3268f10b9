namespace GG18599Supplement3DataMapping
{
    /// <summary>
    /// Schnittstelle, um 18599 HLK2 Daten in Ergänzungsnachweis-Datenstruktur zu übertragen
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IGG18599Supplement3DataMapping
    {
        GG18599Supplement3DataModel.Supplement3Project TransferdataFromDIN18599Building(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding);
    }
}
