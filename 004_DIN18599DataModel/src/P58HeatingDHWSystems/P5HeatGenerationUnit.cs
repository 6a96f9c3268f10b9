using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatGenerationUnit : P58GenerationUnit
    {
        public P58HeatGeneratorComponent NewGeneratorHallDecentral(string pValue1, string pValue2)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float[] fQdot_d_in { get; set; }
    }
}
