using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class HdCirculationType
    {
        // the circulation of a hot-water distribution (P8DHWdistributionCirculation) with which the
        // 2018 storage keeps its full mean temperature
        public const short Short = P8DHWdistributionCirculation.PermanentCirculation;
    }
}
