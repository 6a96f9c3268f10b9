using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class EnEVEnums
    {
        public enum EnEV09ConstructionElementType
        {
            AussenwandPassive,
            NormalFensterDachflaechenfenster,
            OpakeFassadenbauteile,
            OpakeFassadenbauteilePassive,
            OpakeTuerenANGEGLEICHTBAUANsEaltePassivNurTuren,
            OpaqueDoor,
            RK_ShutterBoxes,
            RK_TA_PF_DoorsAndShutterBoxes,
            TA_Doors,
            VerglasteFlaechenPassive,
            b,
            e,
            none,
        }

        public enum EnEV09FenestrationSystemType
        {
            FensterTypen,
            NormalizedrOpakeSpecialRules,
            SonderverglasungTypen,
            decentralWindowVentilationHavingZero7Window,
            decentralWindowVentilationHavingZero7WindowOldSanitation,
            iclPassivhaus,
            none,
            normalWindow,
            normalizedrOpake,
            volumeFlowControlledMechanical_or_expectedInfiltration,
            windowVentilationHavingZero7_window,
            windowVentilationHavingZero7_window_oldSanitation,
        }

    }
}
