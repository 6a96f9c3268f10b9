/*
 * Looks up EnEV reference values from two float tables in a shared DataTablesAndStructures object:
 * U and U_Max for construction types (windows only under KfW) and U, g and tau for transparent
 * types. SetDataTablesAndStructuresObject must run first, since both lookups read m_Data. Each
 * lookup reads row code minus one, with columns chosen by use, the above-19-degrees flag and
 * whether the EnEV16 maximum applies. A return of true means no row was read and all outputs stay
 * 0; false means they came from the table.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599MethodParameters.EnEV09
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class EnEV09MethodParameters
    {
        DataTablesAndStructures m_Data;

        public EnEV09MethodParameters() { }

        public void SetDataTablesAndStructuresObject(DataTablesAndStructures pData)
        {
            m_Data = pData;
        }

        /// <summary>
        /// Columns read from the CE table: 0 residential U; 1 and 2 U and U_Max above 19 degrees; 5
        /// U_Max when EnEV16 applies; 3 and 4 U and U_Max otherwise.
        /// </summary>
        public bool GetRefValueForCe(Int16 pCeFsType, bool pForNonResidential, bool pAbove19Degrees, bool pCalculateEnEV09ForKfW, bool pGetValueForEnEV16, bool pIsExistingBuilding, bool pIsExtensionAccordingEnEVArticle9Chapter5, bool pZoneHigherThan4mAndHasDecentralHallHeating, out float pU, out float pU_Max)
        {
            // Outputs are zeroed first, so every early return hands back 0 for both.
            pU = 0;
            pU_Max = 0;
            // Type 0 (no EnEV type) would index row -1, so it returns before any table access.
            if (pCeFsType == 0) { return true; }

            // Floor, exterior wall and roof top return before the table is read, so this method
            // gives them no reference value.
            if (pCeFsType == (Int16)EnEV09Enums.CeTypesOfExteriorConstructionAreas.Floor) { return true; }
            if (pCeFsType == (Int16)EnEV09Enums.CeTypesOfExteriorConstructionAreas.ExteriorWall) { return true; }
            if (pCeFsType == (Int16)EnEV09Enums.CeTypesOfExteriorConstructionAreas.RoofTop) { return true; }
            // The Soffit is implemented independently from EnEV2009 because the EnEV2009 documents don't mention such construction parts.
            if (pCeFsType == (Int16)EnEV09Enums.CeTypesOfExteriorConstructionAreas.Soffit) { return true; }

            // The row selector is the type code itself, except that a window under KfW is
            // redirected to code 4.
            Int16 i = pCeFsType;
            if (pCeFsType == (Int16)EnEV09Enums.CeTypesOfExteriorConstructionAreas.Window)
            {
                // For EnEV (a)  the Windows are transparent ceilings and for KfW 151 (b) they are windows.
                if (pCalculateEnEV09ForKfW == true)
                {
                    // Example: a window with pCalculateEnEV09ForKfW true reads row 4 - 1 = 3, and
                    // in a non-residential zone above 19 degrees pU comes from column 1.
                    i = 4;
                }
                else
                {
                    return true;
                }
            }

            //bIsNonResidential = true für Nichtwohngebäude ("Nichtwohngebäude");
            //bIsNonResidential = false für Wohngebäude ("Wohngebäude");
            if (pForNonResidential == true)
            {
                //bIs19Degrees = true für "Empfohlener Temperaturbereich";
                //bIs19Degrees = false für Temperaturbereich höher als "Empfohlener Temperaturbereich"

                if (pAbove19Degrees == true)
                {
                    pU = m_Data.m_ENEV09_arRefValsForCeTypes[i - 1, 1];
                    // The EnEV16 maximum is used only if requested and none of the three
                    // exclusions below clears the flag.
                    bool calculatedForEnEV16 = pGetValueForEnEV16;
                    if (calculatedForEnEV16)
                    {
                        // Example: pGetValueForEnEV16 and pIsExistingBuilding both true gives
                        // U_Max from column 2 instead of column 5.
                        if (pIsExistingBuilding) { calculatedForEnEV16 = false; }
                        if (pIsExtensionAccordingEnEVArticle9Chapter5) { calculatedForEnEV16 = false; }
                        //Zone is higher than 4m and Hall is decentral heatet then
                        //use the standard U => no adaption of U value as for EnEV16
                        if (pZoneHigherThan4mAndHasDecentralHallHeating) { calculatedForEnEV16 = false; }
                    }
                    if (calculatedForEnEV16 == true)
                    {
                        pU_Max = m_Data.m_ENEV09_arRefValsForCeTypes[i - 1, 5];
                    }
                    else
                    {
                        pU_Max = m_Data.m_ENEV09_arRefValsForCeTypes[i - 1, 2];
                    }
                    return false;
                }
                else
                {
                    // When pAbove19Degrees is false the EnEV16 flags are ignored and U_Max always
                    // comes from column 4.
                    pU = m_Data.m_ENEV09_arRefValsForCeTypes[i - 1, 3];
                    pU_Max = m_Data.m_ENEV09_arRefValsForCeTypes[i - 1, 4];
                    return false;
                }
            }
            else
            {
                pU = m_Data.m_ENEV09_arRefValsForCeTypes[i - 1, 0];
                // Residential buildings get only a reference U and no maximum.
                pU_Max = 0;
                return false;
            }
        }

        /// <summary>
        /// FS table columns: 0 and 1 residential U and g; 2 to 5 U, g, tau and U_Max above 19
        /// degrees; 10 U_Max under EnEV16; 6 to 9 the same four otherwise. The type code is the row
        /// index without remapping.
        /// </summary>
        public bool GetRefValueForFs(Int16 pCeFsType, bool pForNonResidential, bool pAbove19Degrees, bool pGetValueForEnEV16, bool pIsExistingBuilding, bool pIsExtensionAccordingEnEVArticle9Chapter5, bool pZoneHigherThan4mAndHasDecentralHallHeating, out float pU, out float pg, out float ptau, out float pU_Max)
        {
            pU = 0;
            pg = 0;
            ptau = 0;
            pU_Max = 0;
            if (pCeFsType == 0) { return true; }

            if (pCeFsType == (Int16)EnEV09Enums.FsTypesOfExteriorConstructionAreas.Door) { return true; }

            if (pCeFsType == (Int16)EnEV09Enums.FsTypesOfExteriorConstructionAreas.Skylight) { return true; }

            if (pForNonResidential == false)
            {
                // Portals and rolling doors get values only in non-residential zones.
                if (pCeFsType == (Int16)EnEV09Enums.FsTypesOfExteriorConstructionAreas.portal) { return true; }
                if (pCeFsType == (Int16)EnEV09Enums.FsTypesOfExteriorConstructionAreas.rollingDoor) { return true; }
            }

            if (pForNonResidential == true)
            {
                if (pAbove19Degrees == true)
                {
                    pU = m_Data.m_ENEV09_arRefValsForFsTypes[pCeFsType - 1, 2];
                    pg = m_Data.m_ENEV09_arRefValsForFsTypes[pCeFsType - 1, 3];
                    ptau = m_Data.m_ENEV09_arRefValsForFsTypes[pCeFsType - 1, 4];
                    bool calculatedForEnEV16 = pGetValueForEnEV16;
                    if (calculatedForEnEV16)
                    {
                        if (pIsExistingBuilding) { calculatedForEnEV16 = false; }
                        if (pIsExtensionAccordingEnEVArticle9Chapter5) { calculatedForEnEV16 = false; }
                        //Zone is higher than 4m and Hall is decentral heatet then
                        //use the standard U => no adaption of U value as for EnEV16
                        if (pZoneHigherThan4mAndHasDecentralHallHeating) { calculatedForEnEV16 = false; }
                    }
                    if (calculatedForEnEV16 == true)
                    {
                        pU_Max = m_Data.m_ENEV09_arRefValsForFsTypes[pCeFsType - 1, 10];
                    }
                    else
                    {
                        pU_Max = m_Data.m_ENEV09_arRefValsForFsTypes[pCeFsType - 1, 5];
                    }
                    return false;
                }
                else
                {
                    pU = m_Data.m_ENEV09_arRefValsForFsTypes[pCeFsType - 1, 6];
                    pg = m_Data.m_ENEV09_arRefValsForFsTypes[pCeFsType - 1, 7];
                    ptau = m_Data.m_ENEV09_arRefValsForFsTypes[pCeFsType - 1, 8];
                    pU_Max = m_Data.m_ENEV09_arRefValsForFsTypes[pCeFsType - 1, 9];
                    return false;
                }
            }
            else
            {
                // Residential rows supply U and g only; tau and U_Max stay 0.
                pU = m_Data.m_ENEV09_arRefValsForFsTypes[pCeFsType - 1, 0];
                pg = m_Data.m_ENEV09_arRefValsForFsTypes[pCeFsType - 1, 1];
                ptau = 0;
                pU_Max = 0;
                return false;
            }
        }
    }
}
