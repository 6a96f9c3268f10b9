namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// IDs of standard user profiles of DIN V 18599-10 that the code names.
    /// </summary>
    public static class P10StandardUserProfileIDs
    {
        public const string u01_Single_Office = "u01_Single_Office";
        public const string u06_retail_store_no_cooling = "u06_retail_store_no_cooling";
        public const string u08_classroom_school = "u08_classroom_school";
        public const string u11_hotel_room = "u11_hotel_room";
        public const string u22_3_CommercialAndIndustrialHall_FineWork = "u22_3_CommercialAndIndustrialHall_FineWork";
        public const string u28_library_reading_room = "u28_library_reading_room";
        public const string u31_sports_hall = "u31_sports_hall";
    }
}
