/*
 * Radiant heating in a hall: the hall emission data plus a radiant type code, and fR_F with its
 * bR_F_Standard flag.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatEmissionHallRadiantHeating : P5HeatEmissionHall
    {
        public bool bR_F_Standard { get; set; }
        public short enumRadiantType { get; set; }
        public float fR_F { get; set; }
    }
}
