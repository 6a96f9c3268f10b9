using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class DHWGenerationType
    {
        // The codes that the DHW generator components set as their enumGenerationType.
        public const short P8DHWGeneratorHeatedStorage = P58Enums.HeatGenerator.HeatedStorage;
        public const short P8DHWGeneratorStation = P58Enums.HeatGenerator.DHWStation;
    }
}
