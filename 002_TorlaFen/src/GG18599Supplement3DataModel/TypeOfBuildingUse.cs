namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Residential, non-residential or mixed use.
    /// </summary>
    public class TypeOfBuildingUse
    {
        public bool MixedResidentialAndNonResidentialPart { get; set; }
        public bool NonResidential { get; set; }
        public bool Residential { get; set; }
    }
}
