using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum P5HeatingcircuitNetworktype
    {
        Central_unarmored_distribution,
        Decentral_interconnected,
    }
}
