/*
 * Stores a lighting domain's artificial-lighting choices as three int codes and the factor fk_L.
 * Identity comes from P0BaseClass, and P4LightingDomain refers to it both as an object and by ID.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P4ArtificialLighting : P0BaseClass
    {
        public int enumArtificialLightingMode { get; set; }
        public int enumLamp { get; set; }
        public int enumLigthingType { get; set; }
        public float fk_L { get; set; }
    }
}
