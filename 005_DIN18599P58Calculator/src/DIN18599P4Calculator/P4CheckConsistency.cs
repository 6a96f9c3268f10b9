/*
 * Works out the maintenance illuminance fE_m for one lighting domain. It first resets the domain's
 * results and sets fF_KL, fk_WF and fWF to 1. A positive design value wins. Otherwise the value
 * comes from the user profile the domain names.
 */
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.P4Lighting;
using DIN18599DataModel.DIN18599EventHandling;
using BeldeRen;

namespace DIN18599P4Calculator
{
	class P4CheckConsistency
	{
		internal AdditionalInterfaces theAdditionalInterfaces;

		internal P4CheckConsistency(AdditionalInterfaces pAdditionalInterfaces)
		{
			theAdditionalInterfaces = pAdditionalInterfaces;
		}
		/// <summary>
		/// Calculate only <c>E_m</c> in zone <c>pZone</c>.
		/// </summary>
		/// <param name="pBuilding">The building</param>
		/// <param name="pZone">The zone</param>
		/// <param name="pLD">The lighting domain</param>
		protected internal virtual void CheckLightingDomainAndGetParameters(DIN18599Building pBuilding, P0Zone pZone, P4LightingDomain pLD)
		{
			pLD.ResultsParameterLightingDomain.Reset();

			pLD.ResultsParameterLightingDomain.fF_KL = 1.0f;
			pLD.ResultsParameterLightingDomain.fk_WF = 1.0f;
			pLD.ResultsParameterLightingDomain.fWF = 1.0f;

			// A design value of 0 or below counts as unset and falls through to the user profile.
			if (pLD.fE_m_design > 0f)
			{
				pLD.ResultsParameterLightingDomain.fE_m = pLD.fE_m_design;
				return;
			}

			//	Get user profile, which is defined in Part 2
			P10UserProfile l_UserProfile = pBuilding.GetUserProfile(pLD.strIDUserProfile);

			if (l_UserProfile == null)
			{
				// Fallback when the domain's profile ID does not resolve to a user profile.
				pLD.ResultsParameterLightingDomain.fE_m = 300;
				return;
			}

			//	Task 1580-5
			if (pZone.BoundaryCondition.bUseAlternativeValueForMaintenanceIlluminance)
			{
				// An alternative value of 0.1 or less counts as unset, so a stored 0 still yields
				// the profile's regular fE_m.
				if (l_UserProfile.fE_m_Alternative > 0.1f)
				{
					pLD.ResultsParameterLightingDomain.fE_m = l_UserProfile.fE_m_Alternative;
				}
				else
				{
					pLD.ResultsParameterLightingDomain.fE_m = l_UserProfile.fE_m;
				}
			}
			else
			{
				pLD.ResultsParameterLightingDomain.fE_m = l_UserProfile.fE_m;
			}				
		}
	}
}
