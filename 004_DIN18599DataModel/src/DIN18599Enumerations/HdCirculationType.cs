using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class HdCirculationType
    {
        public const short Short = 0;
    }
}
