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
            // The numbers the other parts use for the field: 0 no type, 6 a window (its row of
            // the EnEV reference values), 10 opaque and 11 special glazing, which the results do
            // not count as windows; 1 and 2, the curtain walls, which keep their own values in the
            // reference building (the 2018 check's two types with own values in non-residential
            // zones, the 2007 check's WindowLightA/B); the other names get numbers of their own.
            none = 0,
            normalWindow = 6,
            normalizedrOpake = 10,
            SonderverglasungTypen = 11,
            iclPassivhaus = 12,
            windowVentilationHavingZero7_window = 13,
            windowVentilationHavingZero7_window_oldSanitation = 14,
            decentralWindowVentilationHavingZero7Window = 1,
            decentralWindowVentilationHavingZero7WindowOldSanitation = 2,
            volumeFlowControlledMechanical_or_expectedInfiltration = 17,
            FensterTypen = 18,
            NormalizedrOpakeSpecialRules = 19,
        }

    }
}
