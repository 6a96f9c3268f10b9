using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P2ZoneInterrelationMatrix
    {
        public IBPHashtable<P2ZoneInterrelationElement> ZoneInterrelations { get; set; } = new IBPHashtable<P2ZoneInterrelationElement>();
        public P2ZoneInterrelationElement[] GetAllZoneInterrelationElementsForVentilation(string pStrObjectID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public bool GetConsiderHeatTransferCooling(string pStrObjectID, string pStrObjectID2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public bool GetConsiderHeatTransferHeating(string pStrObjectID, string pStrObjectID2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
