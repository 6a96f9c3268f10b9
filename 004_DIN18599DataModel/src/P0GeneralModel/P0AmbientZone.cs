using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0AmbientZone : P0AmbientTemperature
    {
        public void AddGainsByZone(string pStrObjectID, float pFSum, short pI)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public IBPArrayList AmbientZone { get; set; } = new IBPArrayList();
        public void NewAmbientZoneLink(P0Zone pSZone)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public IBPHashtable Q_I_by_Zone { get; set; } = new IBPHashtable();
    }
}
