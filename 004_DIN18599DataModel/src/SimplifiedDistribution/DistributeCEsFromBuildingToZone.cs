using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.SimplifiedDistribution
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class DistributeCEsFromBuildingToZone
    {
        public void Distribute(DIN18599Building pBuilding)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
