/*
 * Computes the daylight supply of rooflight fenestration systems in a lighting domain.
 * Calculate_C_TL_Vers_RL first computes the daylight factor fD_RB through Calculate_D_RB_RL, which
 * also stores a supply class on the system's DaylightArea. That class, with orientation, mapped
 * illuminance and shed angle, then drives a parameter lookup that yields fC_TL_Vers. The daylight
 * factor comes either from a mean daylight factor entered on the domain or from glazing
 * transmittance, window k factors, dome or shed geometry and the ratio of window area to daylit
 * area.
 */
using BeldeRen;
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P4Lighting;

namespace DIN18599P4Calculator
{
    internal class P4DaylightRooflights
    {

        /// <summary>
        /// Gives access to the parameter tables and to the optional event sink; the constructor
        /// sets it and every calculation reads it.
        /// </summary>
        internal AdditionalInterfaces theAdditionalInterfaces;

        /* 
         * Constructor 
         * */
        internal P4DaylightRooflights(AdditionalInterfaces pAdditionalInterfaces)
        {
            this.theAdditionalInterfaces = pAdditionalInterfaces;
        }

        /// <summary>
        /// Calculate_D_RB_RL must run before the lookup, because the lookup reads
        /// iDaylightPenetrationClassification, which that call writes.
        /// </summary>
        protected internal void Calculate_C_TL_Vers_RL(DIN18599Building pBuild, P4LightingDomain pLD, P0FenestrationSystem p_FS, float p_fh_Ne, short p_sOrientation, float p_fIncline, float p_fE_m, float p_fk, bool pForEnEV, bool pForEnEV07)
        {

            p_FS.DaylightArea.fC_TL_Vers = 0;

            float fgamma_f = 0;
            // Sheds replace the passed orientation with their rooflight window orientation and
            // supply fgamma_f. Other systems keep the passed orientation and use an angle of 0.
            short sOrientation = p_sOrientation;

            if (p_FS is P0RoofLightShed)
            {
                fgamma_f = ((P0RoofLightShed)p_FS).fgamma_f;
                sOrientation = (p_FS as P0RoofLightShed).enumOrientationRoofLightWindow;
            }


            // Berechnen der RL-Tageslichtversorgung

            Calculate_D_RB_RL(pBuild, pLD, p_FS, p_fh_Ne, p_sOrientation, p_fk, pForEnEV, pForEnEV07);

            // p_fE_m is passed through MapE_M before the lookup, not used directly.
            p_FS.DaylightArea.fC_TL_Vers = theAdditionalInterfaces.theP4MethodParameters.fC_TL_Vers_RL(pLD.strObjectID,
                p_FS.strObjectID, p_FS.strName, sOrientation, p_FS.DaylightArea.iDaylightPenetrationClassification,
                theAdditionalInterfaces.theP4MethodParameters.MapE_M(p_fE_m), fgamma_f);

        }

        /// <summary>
        /// Writes fD_RB and its supply class into p_FS.DaylightArea. Nothing is returned.
        /// </summary>
        protected internal void Calculate_D_RB_RL(DIN18599Building pBuild, P4LightingDomain pLD, P0FenestrationSystem p_FS, float p_fh_Ne, float p_sOrientation, float p_fk, bool pForEnEV, bool pForEnEV07)
        {
            p_FS.DaylightArea.fD_RB = 0;

            // For EnEV reference buildings the entered mean daylight factor is ignored, and the
            // factor is always computed from geometry.
            bool bEnEVReference = pForEnEV && pBuild.IsReferenceBuilding;

            if (!bEnEVReference && (pLD.Daylighting != null) && pLD.Daylighting.enumDaylightMode == DayLightMode.Mean_DF)
            {
                // A value below -0.01 raises an input error, but the calculation goes on. Any
                // value under 0.0001, including such a negative one, then yields fD_RB of 0.
                if (pLD.Daylighting.fD_mean_j < -0.01f)
                {
                    if (theAdditionalInterfaces.theEvents != null)
                        theAdditionalInterfaces.theEvents.TriggerError(
                            pBuild.strObjectID,
                            pLD.strObjectID,
                            pLD.strName,
                            Priorities.InputDataError,
                            "P4_Calculator_Error_0005",
                            true);
                }

                // Tageslichtversorgungsgrad
                if (pLD.Daylighting.fD_mean_j < 0.0001f)
                {
                    p_FS.DaylightArea.fD_RB = 0;
                }
                else
                {
                    p_FS.DaylightArea.fD_RB = pLD.Daylighting.fD_mean_j;
                }
            }
            else
            {


                // These neutral defaults of 1 and the window area stay in place for any fenestration
                // system that is neither a dome nor a shed. Such a system then gets tau times the k
                // factors times fA over fA_TL.
                float fFactor_A = 1.0f;
                float fEpsilon_R = 1.0f;
                float fEta_R = 1.0f;
                float fA_Projected = p_FS.fA;

                if (p_FS is P0RoofLightDome)
                {
                    // epsilon is the opening area a_s*b_s over a_RB*b_RB. For example, 1.0*1.0
                    // over 2.0*2.0 gives 0.25. eta comes from the height-to-width and
                    // length-to-width ratios, gamma_w and p_fk.
                    fEpsilon_R = (((P0RoofLightDome)p_FS).fa_s * ((P0RoofLightDome)p_FS).fb_s) / (((P0RoofLightDome)p_FS).fa_RB * ((P0RoofLightDome)p_FS).fb_RB);
                    fEta_R = theAdditionalInterfaces.theP4MethodParameters.feta_R_LB(((P0RoofLightDome)p_FS).fh_s / ((P0RoofLightDome)p_FS).fb_s,
                        ((P0RoofLightDome)p_FS).fa_s / ((P0RoofLightDome)p_FS).fb_s,
                        ((P0RoofLightDome)p_FS).fgamma_w, p_fk);
                    fA_Projected = p_FS.fA;
                }

                if (p_FS is P0RoofLightShed)
                {
                    // For sheds, epsilon stays 1. Instead an area factor from gamma_f scales the
                    // result, and eta uses the ratio fh_g over fh_w.
                    fFactor_A = theAdditionalInterfaces.theP4MethodParameters.fD_a(((P0RoofLightShed)p_FS).fgamma_f);
                    fEta_R = theAdditionalInterfaces.theP4MethodParameters.feta_R_SD(((P0RoofLightShed)p_FS).fh_g / ((P0RoofLightShed)p_FS).fh_w, ((P0RoofLightShed)p_FS).fgamma_f,
                        ((P0RoofLightShed)p_FS).fgamma_w, p_fk);
                    fA_Projected = p_FS.fA;
                }

                // The product below uses the window's transmittance unless the reference building
                // branch replaces it. For example, tau 0.6, all k factors 1, epsilon 0.25, fA 2,
                // fA_TL 40 and eta 0.8 give 0.6*0.25*2/40*0.8 = 0.006, which is class 0.
                float ftau_D65 = p_FS.Window.ftau_D65_SNA;

                // For reference buildings, the glazing types k17, k13 and rIV_rV only raise a
                // warning and keep the window's tau. rVI and rVII replace tau with fixed values
                // that depend on pForEnEV07. All other types keep tau unchanged.
                if (pForEnEV && pBuild.IsReferenceBuilding)
                {
                    switch (p_FS.Window.enumEnEVGlazingType)
                    {
                        case EnEVGlazingType.k17:
                            if (theAdditionalInterfaces.theEvents != null)
                                theAdditionalInterfaces.theEvents.TriggerWarning(
                                    pBuild.strObjectID, p_FS.strObjectID, p_FS.strName,
                                    Priorities.EnEVWarning, "EnEV_Warning_0005");
                            break;
                        case EnEVGlazingType.k13:
                            if (theAdditionalInterfaces.theEvents != null)
                                theAdditionalInterfaces.theEvents.TriggerWarning(
                                pBuild.strObjectID, p_FS.strObjectID, p_FS.strName,
                                Priorities.EnEVWarning, "EnEV_Warning_0005");
                            break;
                        case EnEVGlazingType.rIV_rV:
                            if (theAdditionalInterfaces.theEvents != null)
                                theAdditionalInterfaces.theEvents.TriggerWarning(
                                pBuild.strObjectID, p_FS.strObjectID, p_FS.strName,
                                Priorities.EnEVWarning, "EnEV_Warning_0005");
                            break;
                        case EnEVGlazingType.rVI:
                            if (pForEnEV07)
                                ftau_D65 = 0.62f;
                            else
                                ftau_D65 = 0.48f;
                            break;
                        case EnEVGlazingType.rVII:
                            if (pForEnEV07)
                                ftau_D65 = 0.73f;
                            else
                                ftau_D65 = 0.59f;
                            break;
                        default:
                            break;
                    }
                }

                // Tageslichtversorgungsgrad (DF in %)
                p_FS.DaylightArea.fD_RB =
                    fFactor_A
                    * ftau_D65
                    * p_FS.Window.fk_1
                    * fEpsilon_R
                    * p_FS.Window.fk_2
                    * p_FS.Window.fk_3
                    * fA_Projected
                    / p_FS.DaylightArea.fA_TL
                    * fEta_R;
            }

            // Runs on both paths, so the class always matches the final fD_RB.
            p_FS.DaylightArea.iDaylightPenetrationClassification = GetClassificationDaylightSupply_RL(p_FS.DaylightArea.fD_RB);
        }

        /// <summary>
        /// Uses upper-exclusive thresholds: below 0.02 gives 0, below 0.04 gives 1, below 0.07
        /// gives 2, and anything else gives 3. For example, 0.05 gives 2 and exactly 0.07 gives 3.
        /// </summary>
        private short GetClassificationDaylightSupply_RL(float pD_mean_j)
        {
            if (pD_mean_j < 0.02f)
                return 0;
            else if (pD_mean_j < 0.04f)
                return 1;
            else if (pD_mean_j < 0.07f)
                return 2;
            else return 3;
        }

    }
}
