using System;
using System.Runtime.InteropServices;
using BeldeRen;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.DIN18599MethodParameters.P2HeatingCooling
{
    /// <summary>
    /// Method parameters of heating and cooling (part 2).
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class P2MethodParameters
    {
        protected AdditionalInterfaces theAdditionalInterfaces;

        public P2MethodParameters(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }
        public float GetFx(DIN18599Building pBuilding, P0ConstructionElement pCE, object pEnumConstructionElementType, object pFB, object pFU, string pStrObjectID)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void Get_fF_0(object pFgamma_V_hA, object pEnumIncline, object pEnumOrientation, ref float pTemp, ref float pTempWinter)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void Get_fF_f(float pMax, object pEnumIncline, object pEnumOrientation, ref float pTemp, ref float pTempWinter)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void Get_fF_h(object pFgamma_V_lV, object pEnumIncline, object pEnumOrientation, ref float pTemp, ref float pTempWinter)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void Get_fa(P0FenestrationSystem pFS, object pEnumIncline, object pEnumOrientation, ref float pFa, ref float pFC_s)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float Get_fn_50(object pEnumAirTightness, object pIsVentilated)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float Get_fq_50(object pEnumAirTightness, object pIsVentilated)
        {
            throw new NotImplementedException(); // GEN-TODO
        }

    }
}
