namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The user profile of a zone.
    /// </summary>
    public class UserProfileCharacteristic
    {
        public bool IsFreeDefinition { get; set; }
        public bool IsResidential { get; set; }
        public bool IsStandardUserProfile { get; set; }
        public string NumberOfUserProfile { get; set; }
    }
}
