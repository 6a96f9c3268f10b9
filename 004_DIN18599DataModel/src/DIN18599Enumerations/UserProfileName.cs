/*
 * Lists standard user profile IDs as string constants, each equal to the text of its own
 * identifier. Being const, the strings are copied into the calling code at compile time. A changed
 * value therefore takes effect there only after that code is rebuilt. String equality with == in
 * C# is ordinal and case-sensitive, so a profile ID must match these values letter for letter,
 * including spelling and case.
 */
namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// IDs of the standard user profiles of DIN V 18599-10.
    /// </summary>
    public static class UserProfileName
    {
        /// <summary>
        /// The two-digit number after u orders the profiles from 01 to 41.
        /// </summary>
        public const string u01_Single_Office = "u01_Single_Office";
        public const string u02_office_small = "u02_office_small";
        public const string u03_office_big = "u03_office_big";
        public const string u04_meeting_room = "u04_meeting_room";
        public const string u05_counter_area = "u05_counter_area";
        public const string u06_retail_store_no_cooling = "u06_retail_store_no_cooling";
        public const string u07_retail_store_with_cooling = "u07_retail_store_with_cooling";
        public const string u08_classroom_school = "u08_classroom_school";
        public const string u09_auditorium = "u09_auditorium";
        public const string u10_bed_room = "u10_bed_room";
        public const string u11_hotel_room = "u11_hotel_room";
        public const string u12_canteen = "u12_canteen";
        public const string u13_restaurant = "u13_restaurant";
        public const string u14_kitchen_in_nonresidental_buildings = "u14_kitchen_in_nonresidental_buildings";
        public const string u15_kitchen_prearrangement_storage = "u15_kitchen_prearrangement_storage";
        public const string u16_toilet_sanitary_facilities = "u16_toilet_sanitary_facilities";
        public const string u17_miscellaneous_lounge = "u17_miscellaneous_lounge";
        public const string u18_auxiliary_spaces = "u18_auxiliary_spaces";
        public const string u19_circulation_area = "u19_circulation_area";
        public const string u20_storage_plant_archive = "u20_storage_plant_archive";
        public const string u21_computer_centre = "u21_computer_centre";
        /// <summary>
        /// The u22 entries carry a second number after the first underscore. A check for the prefix
        /// u22 therefore matches five entries, not one.
        /// </summary>
        public const string u22_1_CommercialAndIndustrialHall_RoughWork = "u22_1_CommercialAndIndustrialHall_RoughWork";
        public const string u22_2_CommercialAndIndustrialHall_FineWork = "u22_2_CommercialAndIndustrialHall_FineWork";
        public const string u22_2_CommercialAndIndustrialHall_MediumWork = "u22_2_CommercialAndIndustrialHall_MediumWork";
        public const string u22_3_CommercialAndIndustrialHall_FineWork = "u22_3_CommercialAndIndustrialHall_FineWork";
        public const string u22_workshop_assembly_production = "u22_workshop_assembly_production";
        public const string u23_spectator_area = "u23_spectator_area";
        public const string u24_foyer = "u24_foyer";
        public const string u25_stage = "u25_stage";
        public const string u26_fair_congress = "u26_fair_congress";
        public const string u27_exhibition_room_museum = "u27_exhibition_room_museum";
        public const string u28_library_reading_room = "u28_library_reading_room";
        public const string u29_library_freehand = "u29_library_freehand";
        public const string u30_library_repository = "u30_library_repository";
        public const string u31_sports_hall = "u31_sports_hall";
        public const string u32_parking_garage_private_office_use = "u32_parking_garage_private_office_use";
        public const string u33_parking_garage_public_use = "u33_parking_garage_public_use";
        /// <summary>
        /// From u34 on, the values switch to camel case. Since comparison is case-sensitive, each
        /// entry has to be matched in its own casing.
        /// </summary>
        public const string u34_Sauna = "u34_Sauna";
        public const string u35_FitnessRoom = "u35_FitnessRoom";
        public const string u36_Laboratory = "u36_Laboratory";
        public const string u37_ExaminationAndTreatmentRooms = "u37_ExaminationAndTreatmentRooms";
        public const string u38_SpecialCare = "u38_SpecialCare";
        public const string u39_CorridorsOfGeneralCareAreas = "u39_CorridorsOfGeneralCareAreas";
        public const string u40_DoctorsSurgeriesAndTreatmentInstitutions = "u40_DoctorsSurgeriesAndTreatmentInstitutions";
        public const string u41_StorehousesAndLogisticsBuildings = "u41_StorehousesAndLogisticsBuildings";
    }
}
