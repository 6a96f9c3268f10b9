using System;
using System.Runtime.InteropServices;
using BeldeRen;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P10BoundaryConditions;

namespace DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions
{
    /// <summary>
    /// Method parameters of boundary conditions (part 10).
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class P10MethodParameters
    {
        protected AdditionalInterfaces theAdditionalInterfaces;

        public P10MethodParameters(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }
        /// <summary>
        /// The database with the boundary conditions of DIN V 18599-10; set by
        /// MethodParameters.SetDataBaseobject.
        /// </summary>
        protected DataTablesAndStructures m_Data;

        public void SetDataTablesAndStructuresObject(DataTablesAndStructures pData)
        {
            m_Data = pData;
        }

        /// <summary>
        /// A new copy of the standard climate with the ID (the reference climate of DIN V 18599-10,
        /// "c_RefClimate_Dtl"); null for an ID that the database does not hold.
        /// </summary>
        public P10ClimaticZone GetStandardClimaticZone(string pValue1)
        {
            if (pValue1 != m_Data.m_Part10_RefClimateID)
            {
                return null;
            }
            P10ClimaticZone pClimate = new P10ClimaticZone();
            pClimate.strObjectID = m_Data.m_Part10_RefClimateID;
            pClimate.strName = m_Data.m_Part10_RefClimateName;
            pClimate.OutsideTemperatures.ImportFloatArray(m_Data.m_Part10_theta_e);
            pClimate.WindSpeed.ImportFloatArray(m_Data.m_Part10_WindSpeed);
            pClimate.Radiation = (float[,,])m_Data.m_Part10_I_s.Clone();
            pClimate.MaxRadiationJuly = (float[,])m_Data.m_Part10_I_s_max_July.Clone();
            pClimate.MaxRadiationSeptember = (float[,])m_Data.m_Part10_I_s_max_September.Clone();
            pClimate.Dimensioning_Heating.ftheta_e = m_Data.m_Part10_theta_e_Design[0];
            pClimate.Dimensioning_Cooling_July.ftheta_e = m_Data.m_Part10_theta_e_Design[1];
            pClimate.Dimensioning_Cooling_September.ftheta_e = m_Data.m_Part10_theta_e_Design[2];
            return pClimate;
        }

        /// <summary>
        /// Default air change of a mechanical supply system, in 1/h, where no design value is given.
        /// </summary>
        public float GetSupplyAirChange()
        {
            return m_Data.m_Part10_SupplyAirChange;
        }

        /// <summary>
        /// A new copy of the standard user profile with the ID from the database; null for an ID
        /// that the database does not hold.
        /// </summary>
        public DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions.P10UserProfile GetStandardUserProfile(string pID)
        {
            return (m_Data.m_Part10_UserProfiles[pID] as DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions.P10UserProfile)?.CloneThis();
        }

        /// <summary>
        /// The current ID of a standard user profile: the hall for fine work moved from u22_2 to
        /// u22_3 when the hall for medium work took u22_2; every other ID stays.
        /// </summary>
        protected string CheckForUserProfileIDsToBeReplaced(string pID)
        {
            if (pID == "u22_2_CommercialAndIndustrialHall_FineWork")
            {
                return "u22_3_CommercialAndIndustrialHall_FineWork";
            }
            return pID;
        }

        /// <summary>
        /// Brings the building's standard user profiles to those of the selected database. The
        /// editions before DIN V 18599:2018 keep the building's own profiles.
        /// </summary>
        protected internal virtual void UpdateReferencesUserProfiles(DIN18599Building pBuilding)
        {
        }

    }
}
