using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class DHWGenerationType
    {
        public const short P8DHWGeneratorHeatedStorage = 0;
        public const short P8DHWGeneratorStation = 1;
    }
}
