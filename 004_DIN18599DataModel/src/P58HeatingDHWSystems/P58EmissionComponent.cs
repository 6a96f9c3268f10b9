using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58EmissionComponent : P0BaseClass
    {
        public void DeleteLink()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P58Emission Emission { get; set; } = new P58Emission();
        public IBPArrayList GetRelatedZone()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void LinkZone(string pZone)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void LinkZone(object pStrIDLink, int pFContribution)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public P5OperatingData OperatingData { get; set; }
        public P58ResultsEnergy ResultsEnergy { get; set; } = new P58ResultsEnergy();
        public short enCircuitType { get; set; }
        public float fContribution { get; set; }
        public P58TemperatureDifferences fDeltaTheta { get; set; } = new P58TemperatureDifferences();
        public string strEmissionID { get; set; }
        public string strIDLink { get; set; }
        public string strParentID { get; set; }
    }
}
