using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWGeneratorHeatedStorageComponent : P58HeatGeneratorComponent
    {
        public string strLinkedStorageID { get; set; }
        public string strParentUnitID { get; set; }
    }
}
