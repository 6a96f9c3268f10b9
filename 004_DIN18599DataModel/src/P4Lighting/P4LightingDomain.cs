/*
 * Gathers the inputs and results of one lighting domain in a zone. It links the domain's
 * artificial lighting, control, parent zone, outline and construction elements, and holds daylight
 * data, opening substitutes and many scalar lighting parameters. SetUserProfile copies the
 * profile's ID and lighting values into the domain's own fields. Until it runs, ft_Tag, ft_Nacht,
 * fF_t and fC_A keep what was set, which is 0 on a new object, and strIDUserProfile stays null.
 * Results go into ResultsParameterLightingDomain, which is created empty with the domain.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P10BoundaryConditions;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;

namespace DIN18599DataModel.P4Lighting
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P4LightingDomain : P0BaseClass
    {
        /// <summary>
        /// Null until assigned. ArtificialLightingID is set separately, and nothing here keeps the
        /// object and the ID in step.
        /// </summary>
        public P4ArtificialLighting ArtificialLighting { get; set; }
        public string ArtificialLightingID { get; set; }
        /// <summary>
        /// Unlike most object properties here, this one has no default and is null until assigned,
        /// so calling Area() needs an outline set first.
        /// </summary>
        public BoundingPolygon BoundingPolygon { get; set; }
        public IBPArrayList<P0ConstructionElement> ConstructionElements { get; set; } = new IBPArrayList<P0ConstructionElement>();
        public P4Daylighting Daylighting { get; set; } = new P4Daylighting();
        public P0MonthlyValue F_TL_design { get; set; } = new P0MonthlyValue();
        /// <summary>
        /// No default; null until assigned.
        /// </summary>
        public P4LightingControl LightingControl { get; set; }
        /// <summary>
        /// No default; null until assigned.
        /// </summary>
        public P0Zone ParentZone { get; set; }
        public ResultsParameterLightingDomain ResultsParameterLightingDomain { get; set; } = new ResultsParameterLightingDomain();
        /// <summary>
        /// pUserProfile must not be null, because its strObjectID is read first. Each call
        /// overwrites all five fields, so the last profile set wins.
        /// </summary>
        public void SetUserProfile(P10UserProfile pUserProfile)
        {
            // The domain names its user profile by ID (strIDUserProfile), as the calculators read it,
            // and takes the profile's lighting values: usage hours a year by day and by night, the
            // partial operation factor F_t and the relative absence C_A.
            strIDUserProfile = pUserProfile.strObjectID;
            ft_Tag = pUserProfile.ft_day;
            ft_Nacht = pUserProfile.ft_night;
            fF_t = pUserProfile.fF_t_n;
            fC_A = pUserProfile.fC_A_m;
        }

        public IBPArrayList<P4FenestrationSystemSubstituteForSimple2D> alFsSubstitutesForSimple2D { get; set; } = new IBPArrayList<P4FenestrationSystemSubstituteForSimple2D>();
        public bool bHasConstantLightingControlMode { get; set; }
        public int enumMode { get; set; }
        public short enumRoomIndex { get; set; }
        public float fA { get; set; }
        public float fA_TL { get; set; }
        public float fA_TL_design { get; set; }
        public float fA_k_TL { get; set; }
        public float fC_A { get; set; }
        public float fC_KLR { get; set; }
        public float fC_TL_Vers { get; set; }
        public float fE_m_design { get; set; }
        public float fF_t { get; set; }
        public float fWF_design { get; set; }
        public float fmu_L { get; set; }
        public float fp { get; set; }
        public float ft_Nacht { get; set; }
        public float ft_Tag { get; set; }
        public short sMultiplierForTypicalRooms { get; set; }
        public string strIDUserProfile { get; set; }
        public float t_eff_Nacht { get; set; }
        public float t_eff_Tag_KTl { get; set; }
        /// <summary>
        /// Holds one value per month, whereas t_eff_Tag_KTl and t_eff_Nacht are single floats.
        /// </summary>
        public P0MonthlyValue t_eff_Tag_Tl { get; set; } = new P0MonthlyValue();
        public float fh_R { get; set; }
    }
}
