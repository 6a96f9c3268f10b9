using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class EnEVEnums
    {
        public enum EnEV09ConstructionElementType
        {
            // The typed view of P0ConstructionElement.enumEnEV09ConstructionElementType: 0 no type,
            // and the rows of the EnEV reference values whose values the 2018 check gives these
            // names (b 1, the outer wall; e 2, to the ground or unheated rooms; AussenwandPassive
            // 3, the roof); the other names have no row and numbers of their own.
            AussenwandPassive = 3,
            NormalFensterDachflaechenfenster = 20,
            OpakeFassadenbauteile = 21,
            OpakeFassadenbauteilePassive = 22,
            OpakeTuerenANGEGLEICHTBAUANsEaltePassivNurTuren = 23,
            OpaqueDoor = 24,
            RK_ShutterBoxes = 25,
            RK_TA_PF_DoorsAndShutterBoxes = 26,
            TA_Doors = 27,
            VerglasteFlaechenPassive = 28,
            b = 1,
            e = 2,
            none = 0,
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
