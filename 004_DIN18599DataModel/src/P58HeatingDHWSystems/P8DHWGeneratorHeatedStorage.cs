/*
 * A heated-storage type that adds an efficiency value and a flag beside it to P58HeatGenerator.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8DHWGeneratorHeatedStorage : P58HeatGenerator
    {
        public bool beta_k_100_Standard { get; set; }
        public float feta_k_100 { get; set; }
    }
}
