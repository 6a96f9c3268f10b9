using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    public static class P0GeneralModel
    {
        public enum IBPArrayList
        {
        }

        public enum P0AmbientTemperature
        {
        }

        public enum P0Geometry
        {
        }

        public enum P0MonthlyValue
        {
        }

        public enum P0Zone
        {
        }

    }
}
