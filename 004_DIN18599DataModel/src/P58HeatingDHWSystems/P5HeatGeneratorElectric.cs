/*
 * Electric heat generator with one short type code and a nested enum. The enum members take 0, 1
 * and 2 in declaration order; the code is a short, so comparing the two needs a cast.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatGeneratorElectric : P58HeatGenerator
    {
        public short enumElectricType { get; set; }
        public enum enumTypeElectric
        {
            DirectElectricHeating,
            ElectricBoiler,
            ElectricHeatPump,
        }

    }
}
