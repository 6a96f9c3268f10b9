/*
 * Holds seven standard user-profile IDs as readonly instance strings, each equal to its own field
 * name. Because they are instance fields rather than constants, code must read them through an
 * object of this class, not through the class name.
 */
namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// IDs of standard user profiles of DIN V 18599-10 that the code names.
    /// </summary>
    public class P10StandardUserProfileIDs
    {
        public readonly string u01_Single_Office = "u01_Single_Office";
        public readonly string u06_retail_store_no_cooling = "u06_retail_store_no_cooling";
        public readonly string u08_classroom_school = "u08_classroom_school";
        public readonly string u11_hotel_room = "u11_hotel_room";
        public readonly string u22_3_CommercialAndIndustrialHall_FineWork = "u22_3_CommercialAndIndustrialHall_FineWork";
        public readonly string u28_library_reading_room = "u28_library_reading_room";
        public readonly string u31_sports_hall = "u31_sports_hall";
    }
}
