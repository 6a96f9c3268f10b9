/*
 * Air heating emission: adds three short codes to the auxiliary emission data and fixes its
 * emission type when built.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatEmissionAir : P5HeatEmissionAuxiliary
    {
        /// <summary>
        /// Air heating, of the emission type that the calculators read.
        /// </summary>
        public P5HeatEmissionAir()
        {
            // The enum value is cast to short to fit the inherited field; later code can still
            // overwrite it.
            enumEmissionType = (short)DIN18599DataModel.DIN18599Enumerations.EmissionType.AirHeating;
        }

        public short enumControlVariable { get; set; }
        public short enumHeaterType { get; set; }
        public short enumPerformance { get; set; }
    }
}
