/*
 * Replaces a building's standard user profiles with the current standard profiles and relinks
 * zones and lighting domains to them. IDs are mapped through CheckForUserProfileIDsToBeReplaced,
 * and reference counts are carried over to the new profiles.
 */
using System.Collections.Generic;
using BeldeRen;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions
{
    /// <summary>
    /// Methpdparameter part P10, Version 2018
    /// </summary>
    public class P10MethodParameters2018 : P10MethodParameters
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public P10MethodParameters2018(AdditionalInterfaces pAdditionalInterfaces) : base(pAdditionalInterfaces)
        {
        }

        /// <summary>
        /// Update the references to standard user profiles within a building
        /// during ImportDataManager()
        /// </summary>
        /// <param name="pBuilding"></param>
        protected internal override void UpdateReferencesUserProfiles(DIN18599DataModel.P0GeneralModel.DIN18599Building pBuilding)
        {
            string strOldID = "";
            string strIDNew = "";
            P10UserProfile pUserProfile;
            P10UserProfile pUserProfileNew;
            // Maps each replacement ID to the reference count of the first standard profile that
            // mapped to it. For example, profiles A (count 3) and B (count 2) that both map to C
            // give C→3, and B's count is dropped.
            Dictionary<string, int> lstAllLightingStandardUserPorfilesInBuilding = new Dictionary<string, int>();
            List<string> lstOldStandardUserProfileIDs = new List<string>();

            //Delete all legacy standard user profiles
            foreach(P10UserProfile pUp in pBuilding.UserProfiles.Values)
            {
                if((pUp.bIsStandardProfile == true))
                {
                    strOldID = CheckForUserProfileIDsToBeReplaced(pUp.strObjectID);
                    lstOldStandardUserProfileIDs.Add(pUp.strObjectID);

                    if(!lstAllLightingStandardUserPorfilesInBuilding.ContainsKey(strOldID))
                    {
                        lstAllLightingStandardUserPorfilesInBuilding.Add(strOldID, pUp.iReferenceCount);
                    }
                    // Clears the old profile's count before it is deleted.
                    pUp.iReferenceCount = 0;
                }
            }
            //Delete all user profiles that will not be reconneted with a standard user profile
            foreach(string strKey in lstOldStandardUserProfileIDs)
            {
                pBuilding.DeleteUserProfile(strKey);
            }
            pUserProfileNew = null;

            //Import new standard user profiles
            foreach(string strKey in lstAllLightingStandardUserPorfilesInBuilding.Keys)
            {
                // One new standard profile is added for each distinct mapped ID, and it receives
                // the count that was saved for that ID.
                pUserProfileNew = GetStandardUserProfile(strKey);
                pBuilding.AddUserProfile(pUserProfileNew);
                pUserProfileNew.iReferenceCount = lstAllLightingStandardUserPorfilesInBuilding[strKey];
            }

            //Reconnect references to custom user profile and standard user profiles
            foreach(P0Zone pZone in pBuilding.Zones.Values)
            {
                // The zone's profile ID is rewritten through the mapping whether or not a profile
                // with that ID exists.
                strIDNew = CheckForUserProfileIDsToBeReplaced(pZone.BoundaryCondition.strUserProfileID);

                pZone.BoundaryCondition.strUserProfileID = strIDNew;

                foreach(DIN18599DataModel.P4Lighting.P4LightingDomain pLdom in pZone.LightingDomains.Values)
                {
                    // A lighting domain is relinked only when a profile with the mapped ID is
                    // found; otherwise it keeps its current profile.
                    pUserProfile = pBuilding.GetUserProfile(CheckForUserProfileIDsToBeReplaced(pLdom.strIDUserProfile));

                    if(pUserProfile != null)
                    {
                        pLdom.SetUserProfile(pUserProfile);
                    }
                }
            }
        }
    }
}
