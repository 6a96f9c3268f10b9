/*
 * Holds a single switch about cloning by copy constructor, which defaults to false; it contains no
 * logic.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class BuildingSettings
    {
        public bool UseCopyConstructorForCloning { get; set; }
    }
}
