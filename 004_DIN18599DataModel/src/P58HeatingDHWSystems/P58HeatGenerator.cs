/*
 * Base product data shared by the boiler, district, heat pump and sorption generator types: the
 * nominal heat output fQdot_N and the generator's age.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGenerator : P0BaseClass
    {
        public float fQdot_N { get; set; }
        public short sGeneratorAge { get; set; }
    }
}
