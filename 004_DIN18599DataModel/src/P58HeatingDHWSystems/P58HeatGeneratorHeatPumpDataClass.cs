/*
 * One group of heat pump performance points: an untyped DataPerBin list plus the type code that
 * GetDataClassPerBin and DeleteDataPerBin match on.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58HeatGeneratorHeatPumpDataClass
    {
        public IBPArrayList DataPerBin { get; set; } = new IBPArrayList();
        public short enumTypeOfDataClass { get; set; }
    }
}
