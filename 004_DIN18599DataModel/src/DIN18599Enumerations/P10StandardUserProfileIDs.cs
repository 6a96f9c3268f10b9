using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P10StandardUserProfileIDs
    {
        public object u01_Single_Office { get; set; }
        public object u06_retail_store_no_cooling { get; set; }
        public object u08_classroom_school { get; set; }
        public object u11_hotel_room { get; set; }
        public object u22_3_CommercialAndIndustrialHall_FineWork { get; set; }
        public object u28_library_reading_room { get; set; }
        public object u31_sports_hall { get; set; }
    }
}
