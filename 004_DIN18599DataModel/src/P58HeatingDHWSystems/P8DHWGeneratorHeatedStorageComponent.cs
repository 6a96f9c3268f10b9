/*
 * A heated-storage generator component. Its constructor presets the generation type to
 * HeatedStorage, and it refers to its storage and its parent unit by string IDs only.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWGeneratorHeatedStorageComponent : P58HeatGeneratorComponent
    {
        public P8DHWGeneratorHeatedStorageComponent()
        {
            enumGenerationType = DIN18599DataModel.DIN18599Enumerations.P58Enums.HeatGenerator.HeatedStorage;
        }

        /// <summary>
        /// The same kind of key that P8DHWGenerationUnit.GetStorage compares, by ordinal equality,
        /// against storage IDs.
        /// </summary>
        public string strLinkedStorageID { get; set; }
        public string strParentUnitID { get; set; }
    }
}
