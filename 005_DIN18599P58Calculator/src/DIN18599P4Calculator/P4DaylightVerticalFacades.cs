/*
 * Computes the daylight-supply factor C_TL_Vers for vertical facade openings of a lighting domain,
 * once for a full fenestration system and once for a simplified 2D substitute. For each object, a
 * first step sets the daylight factor D_RB, either from user input or from window geometry,
 * working-plane height and obstruction factors, writes it to the object's DaylightArea and assigns
 * a daylight class A to D. The second step turns D_RB into a no-shading part through two
 * saturating terms, picks a shading part from the shading system type, and blends both with time
 * weights from theP4MethodParameters. The D_RB step must run first, because the blend reads fD_RB
 * back from the shared DaylightArea. Warnings and errors are reported through theEvents only when
 * that sink is set.
 */
using System;
using System.Linq;

using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P2HeatingCooling;
using DIN18599DataModel.P4Lighting;


namespace DIN18599P4Calculator
{
    /// <summary>
    /// Stateless apart from the injected interfaces: every result is written into the passed
    /// fenestration or substitute objects rather than returned, so callers read DaylightArea,
    /// Obstruction and ResultsParameter afterwards.
    /// </summary>
    internal class P4DaylightVerticalFacades
    {
        #region Constructor

        /// <summary>
        /// Provides the event sink (theEvents, checked for null before each use) and the method
        /// parameters (fa_1, fa_2, fa_3, ft_rel_TL_SNA, ft_rel_TL_SA) that the analytical formulas
        /// depend on.
        /// </summary>
        internal BeldeRen.AdditionalInterfaces theAdditionalInterfaces;

        //
        // initialize interfaces and internal variables
        //
        internal P4DaylightVerticalFacades(BeldeRen.AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }

        #endregion

        #region Vertical Window

        /// <summary>
        /// Entry point for a full fenestration system; p_fh_Ne is the working-plane height compared
        /// against Origin.Y, and p_fE_m is passed only to fa_1 and fa_2.
        /// </summary>
        protected internal void Calculate_C_TL_Vers_Vertical(
            DIN18599Building pBuild
            , P4LightingDomain pLD
            , P0FenestrationSystem p_FS
            , float p_fh_Ne
            , Int16 p_sOrientation
            , float p_fE_m
            , bool pForEnEV
            , bool pForEnEV07
            )
        {
            // Routes every call to the analytical model; unlike the Simple2D entry point there is
            // no switch on a facade-model setting here.
            Calculate_C_TL_Vers_FacadeModelAnalytical(pBuild, pLD, p_FS, p_fh_Ne, p_sOrientation, p_fE_m, pForEnEV, pForEnEV07);
        }




        private float Calculate_C_TL_Vers_FacadeModelTabular(
            P0FenestrationSystem p_FS
            , float p_fh_Ne
            , Int16 p_sOrientation
            , float p_fE_m
            )
        {
            if (theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerWarning(
                    0
                    , "NotImplementedYet"
                    , "Calculate_C_TL_Vers_FacadeModelTabular"
                    );
            }
            return 0.0f;
        }

        /// <summary>
        /// Fills DaylightArea.fD_RB, fC_TL_Vers_SNA, fC_TL_Vers_SA and fC_TL_Vers for one
        /// fenestration system, in that order, because each later value reads the earlier ones.
        /// </summary>
        private void Calculate_C_TL_Vers_FacadeModelAnalytical(
            DIN18599Building pBuild
            , P4LightingDomain pLD
            , P0FenestrationSystem p_FS
            , float p_fh_Ne
            , Int16 p_sOrientation
            , float p_fE_m
            , bool pForEnEV
            , bool pForEnEV07
            )
        {
            // Resetting first means a caller never sees a C_TL_Vers left over from a previous run
            // while the steps below recompute it.
            p_FS.DaylightArea.fC_TL_Vers = 0.0f;

            // If the daylight factors are specified in detail, the calculation of the daylight reduction factor is different.
            this.Calculate_D_RB_Vertical(pBuild, pLD, p_FS, p_fh_Ne, pForEnEV, pForEnEV07);
            

            // Calculate_D_RB_Vertical stores D_RB as a fraction (for example 0.03), but the
            // exponent terms below expect percent, so 0.03 becomes 3.0 here.
            float fD_RB = (p_FS.DaylightArea.fD_RB * 100.0f); // <-- Attention!!! d_RB has to be in %
            // Transmittance comes from ResultsParameter, so that object must be set before this
            // call. The following assignment uses 2/(1+e^-x)-1, which is 0 at x=0 and approaches 1
            // for large x. With D_RB 3 %, tau 0.7 and fa_3 = 1, the fast term (x = 1.5·3·0.7 =
            // 3.15) gives 0.918 and the slow term (x = 1.05) gives 0.482, so the result is
            // fa_1·0.918 + fa_2·0.482; with D_RB 0 the no-shading part is 0.
            float ftau_eff_D65 = p_FS.ResultsParameter.ftau_eff_D65_SNA;

            // evaluate the 'blinder approach'
            p_FS.DaylightArea.fC_TL_Vers_SNA = 
                theAdditionalInterfaces.theP4MethodParameters.fa_1(p_fE_m) * (2.0f / (1.0f + (float)Math.Exp(-1.5 * fD_RB * ftau_eff_D65 * theAdditionalInterfaces.theP4MethodParameters.fa_3(pLD.strObjectID, p_FS.strObjectID, p_FS.strName, p_sOrientation))) - 1.0f)
                + (float)theAdditionalInterfaces.theP4MethodParameters.fa_2(p_fE_m) * (2.0f / (1.0f + (float)Math.Exp(-0.5 * fD_RB * ftau_eff_D65 * theAdditionalInterfaces.theP4MethodParameters.fa_3(pLD.strObjectID, p_FS.strObjectID, p_FS.strName, p_sOrientation))) - 1.0f)
                ;

            // For an EnEV reference building fixed reference values replace the ordinary shading
            // table; pForEnEV alone, without IsReferenceBuilding, takes the ordinary branch.
            if (pForEnEV && pBuild.IsReferenceBuilding)
            {
                // reference values in EnEV
                if (p_FS.ShadingSystem == null)
                {
                    // shading not present --> Use L1 for C_L.
                    p_FS.DaylightArea.fC_TL_Vers_SA = 0.7f;
                }
                else
                {
                    // Reference mapping: types 0, 1 and 2 all give 0.15, while type 3 and any
                    // unknown type give 0.7, the same value as having no shading system.
                    switch (p_FS.ShadingSystem.iType)
                    {
                        case 0: // off
                            p_FS.DaylightArea.fC_TL_Vers_SA = 0.15f;
                            break;
                        case 1: // manual adjucstment
                            p_FS.DaylightArea.fC_TL_Vers_SA = 0.15f;
                            break;
                        case 2: // automated manual comfort oriented
                            p_FS.DaylightArea.fC_TL_Vers_SA = 0.15f;
                            break;
                        case 3: // automated manual energy oriented
                            p_FS.DaylightArea.fC_TL_Vers_SA = 0.7f;
                            break;
                        default: // different from EnEV: no shading
                            p_FS.DaylightArea.fC_TL_Vers_SA = 0.7f;
                            break;
                    }
                }
            }
            else
            {
                // shading
                if (p_FS.ShadingSystem == null)
                {
                    // shading not present --> Use L1 for C_L.
                    p_FS.DaylightArea.fC_TL_Vers_SA = 0.7f;
                }
                else
                {
                    // Ordinary mapping rises with the shading control: 0 gives 0.15, 1 gives 0.4,
                    // 2 gives 0.6, and 3 or any unknown type gives 0.7.
                    switch (p_FS.ShadingSystem.iType)
                    {
                        case 0: // off
                            p_FS.DaylightArea.fC_TL_Vers_SA = 0.15f;
                            break;
                        case 1: // manual adjucstment
                            p_FS.DaylightArea.fC_TL_Vers_SA = 0.4f;
                            break;
                        case 2: // automated manual comfort oriented
                            p_FS.DaylightArea.fC_TL_Vers_SA = 0.6f;
                            break;
                        case 3: // automated manual energy oriented
                            p_FS.DaylightArea.fC_TL_Vers_SA = 0.7f;
                            break;
                        default: // different from EnEV: no shading
                            p_FS.DaylightArea.fC_TL_Vers_SA = 0.7f;
                            break;
                    }

                    // Mirrors the chosen value onto the shading system so that object carries its
                    // own copy; in this method that happens only on this non-reference path.
                    p_FS.ShadingSystem.fC_TL_Vers_Sa = p_FS.DaylightArea.fC_TL_Vers_SA;
                }
            }

            // Weights the no-shading and shading parts by the two relative-time parameters; for
            // example weights 0.6 and 0.4 with parts 0.8 and 0.4 give 0.48 + 0.16 = 0.64.
            p_FS.DaylightArea.fC_TL_Vers = 
                theAdditionalInterfaces.theP4MethodParameters.ft_rel_TL_SNA(pLD.strObjectID, p_FS.strObjectID, p_FS.strName, p_sOrientation) * p_FS.DaylightArea.fC_TL_Vers_SNA
                + theAdditionalInterfaces.theP4MethodParameters.ft_rel_TL_SA(pLD.strObjectID, p_FS.strObjectID, p_FS.strName, p_sOrientation) * p_FS.DaylightArea.fC_TL_Vers_SA
                ;
        }




        private float Calculate_C_TL_Vers_FacadeModelDetailed(
            P0FenestrationSystem p_FS
            , float p_fh_Ne
            , Int16 p_sOrientation
            , float p_fE_m
            )
        {
            if (theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerWarning(
                    0
                    , "NotImplementedYet"
                    , "Calculate_C_TL_Vers_FacadeModelDetailed"
                    );
            }
            return 0.0f;
        }



        /// <summary>
        /// Sets DaylightArea.fD_RB as a fraction and the daylight class, and on the computed path
        /// also fills fI_Tr, fI_Rt, the Obstruction factors and ResultsParameter.fI_V. User input
        /// is taken only outside the EnEV reference case and only in daylight mode 1; otherwise
        /// D_RB comes from geometry.
        /// </summary>
        private void Calculate_D_RB_Vertical(
            DIN18599Building pBuild
            , P4LightingDomain pLD
            , P0FenestrationSystem p_FS
            , float p_fh_Ne
            , bool pForEnEV
            , bool pForEnEV07
            )
        {
            // Default value: no daylight factor
            p_FS.DaylightArea.fD_RB = (float)0.0;

            // An EnEV reference building always uses the computed path, even when the domain
            // carries user-given daylight data.
            bool lForEnEV_withREF = pForEnEV && pBuild.IsReferenceBuilding;

            // Mode 1 with a Daylighting object means the user supplies D_RB directly; a null
            // Daylighting falls through to the geometric calculation.
            if (!(lForEnEV_withREF)
                && (pLD.Daylighting != null)
                && (pLD.Daylighting.enumDaylightMode == 1))
            {
                // Only values below -0.01 raise the error (code 29); values between -0.01 and
                // 0.0001 are set to zero without a message, and the error does not stop the
                // assignment below.
                if (pLD.Daylighting.fD_RB < -0.01f)
                {
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(
                            pBuild.strObjectID
                            , pLD.strObjectID
                            , pLD.strName
                            , (short)29
                            , "P4_Calculator_Error_0006"
                            , true
                            );
                    }
                }
                // Inputs under 0.0001 count as no daylight factor, so a tiny positive value such
                // as 0.00005 also becomes 0.
                if (pLD.Daylighting.fD_RB < 0.0001f)
                {
                    // ignor 
                    p_FS.DaylightArea.fD_RB = (float)0.0;
                }
                else
                {
                    // use input
                    p_FS.DaylightArea.fD_RB = pLD.Daylighting.fD_RB;
                }
            }
            else
            {
                // default: Evaluate the daylight reduction factor in DIN V 18599-10, chapter 6.1.3 (vertical windows)
                if (p_FS.DaylightArea.fA_TL > (float)0.0001)
                {
                    // set to max for windows below the working plane
                    float fh_rel = 0.0f;
                    // Only the part of the opening above the working plane counts for fI_Tr; if
                    // the sill sits below p_fh_Ne the difference is cut off the window height.
                    if (p_FS.Origin.Y < p_fh_Ne)
                    {
                        fh_rel = p_fh_Ne - p_FS.Origin.Y;
                    }
                    if (fh_rel < (float)0.0)
                    {
                        fh_rel = (float)0.0;
                    }
                    // Example: height 2.0, sill 0.5, working plane 0.8 gives fh_rel 0.3 and
                    // effective height 1.7; with width 3 and fA_TL 20 this gives fI_Tr = 5.1 / 20
                    // = 0.255.
                    p_FS.DaylightArea.fI_Tr = (p_FS.fh + (-fh_rel)) * p_FS.fw / p_FS.DaylightArea.fA_TL;
                }
                else
                {
                    // area of openings is 0: no daylight
                    p_FS.DaylightArea.fI_Tr = (float)0.0;
                }

                // The divisor is the height of the window head above the working plane; when the
                // head is at or below that plane the ratio is set to 0 instead of dividing by a
                // near-zero or negative value.
                if (p_FS.fh + p_FS.Origin.Y - p_fh_Ne > (float)0.0001)
                {
                    // Example: fa_TL 5 with head 0.5 + 2.0 = 2.5 above a 0.8 working plane gives 5
                    // / 1.7 ≈ 2.94.
                    p_FS.DaylightArea.fI_Rt = p_FS.DaylightArea.fa_TL / (p_FS.fh + p_FS.Origin.Y - p_fh_Ne); // towards the floor plane!
                }
                else
                {
                    p_FS.DaylightArea.fI_Rt = (float)0.0;
                }

                // The cast yields null when ResultsParameter is missing or of another type, so
                // later writes of fI_V through lRes are skipped in that case.
                P2ResultsParameterFenestrationSystem lRes = p_FS.ResultsParameter as P2ResultsParameterFenestrationSystem;
                if (p_FS.ResultsParameter != null)
                {
                    // Stores the design value first; the branches below overwrite fI_V for the
                    // result type when they compute their own factor.
                    p_FS.ResultsParameter.fI_V = p_FS.fI_V_design;
                }

                // With obstruction data, fI_V is the product of five partial factors; without it a
                // single factor is chosen further down.
                if (p_FS.Obstruction != null)
                {
                    //
                    // Obstruction factors and more accurate Daylight Reduction Factors
                    //
                    // Obstructions by vertical windows and fenestration systems ... Verschattung Seitliche Hinterbauung
                    //
                    if (p_FS.Obstruction.fgamma_V_lV < (float)60.0)
                    {
                        // Angles are in degrees. The factor falls from 1 at 0° to 0 at 60°, where
                        // 1.5·60 = 90° makes the cosine 0, so the cutoff joins the curve without a
                        // jump.
                        p_FS.Obstruction.fI_V_lV = (float)Math.Cos(((float)1.5) * p_FS.Obstruction.fgamma_V_lV * Math.PI / (float)180.0);
                    }
                    else
                    {
                        p_FS.Obstruction.fI_V_lV = (float)0.0;
                    }
                    if (p_FS.Obstruction.fgamma_V_hA < (float)67.50)
                    {
                        // Same form with factor 1.33: at the 67.5° limit the cosine is already
                        // about 0.004, so the switch to 0 is nearly continuous.
                        p_FS.Obstruction.fI_V_hA = (float)Math.Cos(((float)1.33) * p_FS.Obstruction.fgamma_V_hA * Math.PI / (float)180.0);
                    }
                    else
                    {
                        p_FS.Obstruction.fI_V_hA = (float)0.0;
                    }
                    // Left and right angles reduce the factor independently and multiply; 30° and
                    // 60° give 0.9 · 0.8 = 0.72.
                    p_FS.Obstruction.fI_V_vA = (float)1.0 - p_FS.Obstruction.fgamma_V_vA_left / (float)300.0;
                    p_FS.Obstruction.fI_V_vA *= (float)1.0 - p_FS.Obstruction.fgamma_V_vA_right / (float)300.0;
                    //
                    // Obstructions by external obstructions ... Verschattungsfaktor Außenhindernisse
                    //
                    p_FS.Obstruction.fwi = new P4Functions().fwi(p_FS.Obstruction.fa_IN_AT, p_FS.Obstruction.fb_IN_AT, p_FS.Obstruction.fh_IN_AT);

                    // The distance measure from fwi picks one of three bands: near zero means no
                    // reduction, up to 1.18 a linear drop, beyond it full obstruction.
                    if (p_FS.Obstruction.fwi < (float)0.0001)
                    {
                        p_FS.Obstruction.fI_V_In_At = (float)1.0;
                    }
                    else if (p_FS.Obstruction.fwi <= (float)1.18)
                    {
                        // linear approximation for w = [0.0, 1.18]:
                        p_FS.Obstruction.fI_V_In_At = (float)1.0 - (((float)0.85) * p_FS.Obstruction.fwi);
                    }
                    else
                    {
                        // For example w = 0.5 in the middle band gives 1 - 0.425 = 0.575; any w
                        // above 1.18 lands here.
                        p_FS.Obstruction.fI_V_In_At = (float)0.0;
                    }
                    //
                    // Glazing type (double skin facade) ... Art der Verglasung -> Doppelfassade
                    //
                    if (p_FS.Obstruction.WindowDoubleSkinFacade != null)
                    {
                        // Starts from the facade's own transmittance, which applies unless the
                        // EnEV 2007 reference rules below replace it.
                        float ftau_D65_SNA = p_FS.Obstruction.WindowDoubleSkinFacade.ftau_D65_SNA;

                        // Only when both pForEnEV07 and a reference building hold is the
                        // transmittance taken from the glazing-type table.
                        if (pForEnEV07 && pBuild.IsReferenceBuilding)
                        {
                            // new evaluation in EnEV 2007
                            // ... depending on the g-value of the window
                            ftau_D65_SNA = 0.78f;
                            // LE4 and any unlisted type keep 0.78, Lustron gives 0.72, single
                            // glazing 0.62; double glazing and the Ub > 1.4 type also keep 0.78
                            // but each report warning code 43.
                            switch (p_FS.Obstruction.WindowDoubleSkinFacade.enumEnEVGlazingType)
                            {
                                case (short)P4EnEVGlazingType.EnEVGlazingTypeLE4:
                                    ftau_D65_SNA = 0.78f;
                                    break;
                                case (short)P4EnEVGlazingType.EnEVGlazingTypeLustron:
                                    ftau_D65_SNA = 0.72f;
                                    break;
                                case (short)P4EnEVGlazingType.EnEVGlazingTypeEinscheiben:
                                    ftau_D65_SNA = 0.62f;
                                    break;
                                case (short)P4EnEVGlazingType.EnEVGlazingTypeZweifach:
                                    // no further informations available ... e.g. normal twin pane
                                    if (theAdditionalInterfaces.theEvents != null)
                                    {
                                        theAdditionalInterfaces.theEvents.TriggerWarning(
                                            pBuild.strObjectID
                                            , p_FS.strObjectID
                                            , p_FS.strName
                                            , (short)43
                                            , "EnEV_Warning_0004"
                                            );
                                    }
                                    break;
                                case (short)P4EnEVGlazingType.EnEVGlazingTypeUbGt1_4:
                                    if (theAdditionalInterfaces.theEvents != null)
                                    {
                                        theAdditionalInterfaces.theEvents.TriggerWarning(
                                            pBuild.strObjectID
                                            , p_FS.strObjectID
                                            , p_FS.strName
                                            , (short)43
                                            , "EnEV_Warning_0004"
                                            );
                                    }
                                    break;

                                default:
                                    // nothing needed here, the values are described above
                                    break;
                            }
                        }

                        // Double-skin factor is the transmittance times the three correction
                        // factors k1 to k3.
                        p_FS.Obstruction.fI_V_GDF =
                              ftau_D65_SNA
                            * p_FS.Obstruction.WindowDoubleSkinFacade.fk_1
                            * p_FS.Obstruction.WindowDoubleSkinFacade.fk_2
                            * p_FS.Obstruction.WindowDoubleSkinFacade.fk_3
                            ;
                    }
                    else
                    {
                        // Without a double-skin facade the glazing does not reduce the product.
                        p_FS.Obstruction.fI_V_GDF = (float)1.0;
                    }

                    // Total factor is the product of all five partial factors, so any one at 0
                    // removes all daylight. The D_RB formula that follows multiplies (4.13 +
                    // 20·fI_Tr − 1.36·fI_Rt) by this factor and by 0.01 to get a fraction: with
                    // fI_Tr 0.255, fI_Rt 2.94 and factor 0.72 the bracket is 5.23, giving 3.77 %
                    // and D_RB 0.0377.
                    p_FS.Obstruction.fI_V =   p_FS.Obstruction.fI_V_lV
                                            * p_FS.Obstruction.fI_V_hA
                                            * p_FS.Obstruction.fI_V_vA
                                            * p_FS.Obstruction.fI_V_In_At
                                            * p_FS.Obstruction.fI_V_GDF
                                            ;
                    

                    // [PT5:Seite 22:Gl. (3.42)]
                    // Evaluate the daylight reduction factor
                    p_FS.DaylightArea.fD_RB =   ((float)4.13 + ((float)20.0 * p_FS.DaylightArea.fI_Tr)
                                                - ((float)1.36 * p_FS.DaylightArea.fI_Rt)
                                                ) * p_FS.Obstruction.fI_V
                                                * 0.01f;

                    // Publishes the obstruction product as the result fI_V, replacing the design
                    // value stored earlier.
                    if (lRes != null)
                    {
                        lRes.fI_V = p_FS.Obstruction.fI_V;
                    }
                }
                else
                {
                    // Without obstruction data, any EnEV run, reference or not, uses a fixed
                    // factor 0.9 instead of the design value.
                    if (pForEnEV)
                    {
                        // as specified in EnEV
                        if (lRes != null)
                        {
                            // The EnEV factor is written to the results first, so the formula
                            // reads 0.9 from lRes.
                            lRes.fI_V = 0.9f;
                            p_FS.DaylightArea.fD_RB = ((float)4.13 + ((float)20.0 * p_FS.DaylightArea.fI_Tr)
                                - ((float)1.36 * p_FS.DaylightArea.fI_Rt)
                                ) * lRes.fI_V
                                * 0.01f;
                        }
                        else
                        {
                            p_FS.DaylightArea.fD_RB = ((float)4.13 + ((float)20.0 * p_FS.DaylightArea.fI_Tr)
                                - ((float)1.36 * p_FS.DaylightArea.fI_Rt)
                                ) * 0.9f
                                * 0.01f;
                        }
                    }
                    else
	                {
                        // Outside EnEV a design factor above 0.0001 is used as given; zero or
                        // negative design values fall back to 1.0, meaning no reduction.
                        if (p_FS.fI_V_design > (float)0.0001)
                        {
                            if (lRes != null)
                            {
                                lRes.fI_V = p_FS.fI_V_design;
                                p_FS.DaylightArea.fD_RB = ((float)4.13 + ((float)20.0 * p_FS.DaylightArea.fI_Tr)
                                    - ((float)1.36 * p_FS.DaylightArea.fI_Rt)
                                    ) * lRes.fI_V
                                    * 0.01f;
                            }
                            else
                            {
                                p_FS.DaylightArea.fD_RB = ((float)4.13 + ((float)20.0 * p_FS.DaylightArea.fI_Tr)
                                    - ((float)1.36 * p_FS.DaylightArea.fI_Rt)
                                    ) * p_FS.fI_V_design
                                    * 0.01f;
                            }
                        }
                        else
                        {
                            // With no usable design value fI_V is set to 1.0, so the result
                            // reflects geometry alone.
                            if (lRes != null)
                            {
                                lRes.fI_V = 1.0f;
                                p_FS.DaylightArea.fD_RB = ((float)4.13 + ((float)20.0 * p_FS.DaylightArea.fI_Tr)
                                    - ((float)1.36 * p_FS.DaylightArea.fI_Rt)
                                    ) * lRes.fI_V
                                    * 0.01f;
                            }
                            else
                            {
                                p_FS.DaylightArea.fD_RB = ((float)4.13 + ((float)20.0 * p_FS.DaylightArea.fI_Tr)
                                    - ((float)1.36 * p_FS.DaylightArea.fI_Rt)
                                    ) * 1.0f
                                    * 0.01f;
                            }
                        }
                    }
                }
            }

            // Negative results (for example when 1.36·fI_Rt outweighs the rest) and tiny ones are
            // set to 0 before classification.
            if (p_FS.DaylightArea.fD_RB < (float)0.0001)
            {
                p_FS.DaylightArea.fD_RB = (float)0.0;
            }
            // classification: 0.02, 0.04, 0.06
            p_FS.DaylightArea.iDaylightPenetrationClassification = GetClassificationDaylightSupply_Vertical(p_FS.DaylightArea.fD_RB);
        }


        #endregion


        #region Vertical Window Substitute Simple 2D

        /// <summary>
        /// Entry point for a simplified 2D substitute; unlike the full-window entry point it
        /// dispatches on the substitute's facade-model setting.
        /// </summary>
        protected internal void Calculate_C_TL_Vers_Vertical_Simple2D(
            DIN18599Building pBuild
            , P4LightingDomain pLD
            , P4FenestrationSystemSubstituteForSimple2D p_Subst
            , float p_fh_Ne
            , Int16 p_sOrientation
            , float p_fE_m
            , bool pForEnEV
            , bool pForEnEV07
            )
        {
            // Only the analytical case writes C_TL_Vers results; an enum value not listed matches
            // no case and leaves the substitute untouched.
            switch ((P4FacadeModel)p_Subst.enumP4FacadeModel)
            {
                case P4FacadeModel.P4FacadeModelTabular:
                    Calculate_C_TL_Vers_FacadeModelTabular_Simple2D(p_Subst, p_fh_Ne, p_sOrientation, p_fE_m);
                    break;
                case P4FacadeModel.P4FacadeModelAnalytical:
                    Calculate_C_TL_Vers_FacadeModelAnalytical_Simple2D(pBuild, pLD, p_Subst, p_fh_Ne, p_sOrientation, p_fE_m, pForEnEV, pForEnEV07);
                    break;
                case P4FacadeModel.P4FacadeModelDetailed:
                    Calculate_C_TL_Vers_FacadeModelDetailed_Simple2D(p_Subst, p_fh_Ne, p_sOrientation, p_fE_m);
                    break;
            }
        }

        private float Calculate_C_TL_Vers_FacadeModelTabular_Simple2D(
            P4FenestrationSystemSubstituteForSimple2D p_Subst
            , float p_fh_Ne
            , Int16 p_sOrientation
            , float p_fE_m
            )
        {
            if (theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerWarning(
                    0
                    , "NotImplementedYet"
                    , "Calculate_C_TL_Vers_FacadeModelTabular"
                    );
            }
            return 0.0f;
        }

        /// <summary>
        /// Same two-part calculation as the full-window analytical method, applied to a 2D
        /// substitute.
        /// </summary>
        private void Calculate_C_TL_Vers_FacadeModelAnalytical_Simple2D(
            DIN18599Building pBuild
            , P4LightingDomain pLD
            , P4FenestrationSystemSubstituteForSimple2D p_Subst
            , float p_fh_Ne
            , Int16 p_sOrientation
            , float p_fE_m
            , bool pForEnEV
            , bool pForEnEV07
            )
        {
            // Reset so a stale value does not survive while D_RB and the partial factors are
            // recomputed.
            p_Subst.DaylightArea.fC_TL_Vers = 0.0f;

            // If the daylight factors are specified in detail, the calculation of the daylight reduction factor is different.
            this.Calculate_D_RB_Vertical_Simple2D(pBuild, pLD, p_Subst, p_fh_Ne, pForEnEV, pForEnEV07);
            

            float fD_RB = (p_Subst.DaylightArea.fD_RB * 100.0f); // <-- Attention!!! d_RB has to be in %
            // The substitute carries its own transmittance, so no ResultsParameter object is
            // needed here.
            float ftau_eff_D65 = p_Subst.ftau_eff_D65_SNA;

            // evaluate the 'blinder approach'
            p_Subst.DaylightArea.fC_TL_Vers_SNA = theAdditionalInterfaces.theP4MethodParameters.fa_1(p_fE_m) * (2.0f / (1.0f + (float)Math.Exp(-1.5 * fD_RB * ftau_eff_D65 * theAdditionalInterfaces.theP4MethodParameters.fa_3(pLD.strObjectID, p_Subst.strObjectID, p_Subst.strName, p_sOrientation))) - 1.0f) + (float)theAdditionalInterfaces.theP4MethodParameters.fa_2(p_fE_m) * (2.0f / (1.0f + (float)Math.Exp(-0.5 * fD_RB * ftau_eff_D65 * theAdditionalInterfaces.theP4MethodParameters.fa_3(pLD.strObjectID, p_Subst.strObjectID, p_Subst.strName, p_sOrientation))) - 1.0f);

            // Same reference and ordinary shading tables as for full windows: reference gives 0.15
            // for types 0 to 2, ordinary gives 0.15, 0.4, 0.6 for types 0 to 2, and 0.7 otherwise.
            if (pForEnEV && pBuild.IsReferenceBuilding)
            {
                // reference values in EnEV
                if (p_Subst.ShadingSystem == null)
                {
                    // shading not present --> Use L1 for C_L.
                    p_Subst.DaylightArea.fC_TL_Vers_SA = 0.7f;
                }
                else
                {
                    switch (p_Subst.ShadingSystem.iType)
                    {
                        case 0: // off
                            p_Subst.DaylightArea.fC_TL_Vers_SA = 0.15f;
                            break;
                        case 1: // manual adjucstment
                            p_Subst.DaylightArea.fC_TL_Vers_SA = 0.15f;
                            break;
                        case 2: // automated manual comfort oriented
                            p_Subst.DaylightArea.fC_TL_Vers_SA = 0.15f;
                            break;
                        case 3: // automated manual energy oriented
                            p_Subst.DaylightArea.fC_TL_Vers_SA = 0.7f;
                            break;
                        default: // different from EnEV: no shading
                            p_Subst.DaylightArea.fC_TL_Vers_SA = 0.7f;
                            break;
                    }
                }
            }
            else
            {
                // shading
                if (p_Subst.ShadingSystem == null)
                {
                    // shading not present --> Use L1 for C_L.
                    p_Subst.DaylightArea.fC_TL_Vers_SA = 0.7f;
                }
                else
                {
                    switch (p_Subst.ShadingSystem.iType)
                    {
                        case 0: // off
                            p_Subst.DaylightArea.fC_TL_Vers_SA = 0.15f;
                            break;
                        case 1: // manual adjucstment
                            p_Subst.DaylightArea.fC_TL_Vers_SA = 0.4f;
                            break;
                        case 2: // automated manual comfort oriented
                            p_Subst.DaylightArea.fC_TL_Vers_SA = 0.6f;
                            break;
                        case 3: // automated manual energy oriented
                            p_Subst.DaylightArea.fC_TL_Vers_SA = 0.7f;
                            break;
                        default: // different from EnEV: no shading
                            p_Subst.DaylightArea.fC_TL_Vers_SA = 0.7f;
                            break;
                    }
                }
            }
            // Copied after both branches, so here the shading system receives the value in the
            // EnEV reference case as well.
            if (p_Subst.ShadingSystem != null)
            {
                p_Subst.ShadingSystem.fC_TL_Vers_Sa = p_Subst.DaylightArea.fC_TL_Vers_SA;
            }

            // Same time-weighted blend of the no-shading and shading parts as for full windows.
            p_Subst.DaylightArea.fC_TL_Vers = theAdditionalInterfaces.theP4MethodParameters.ft_rel_TL_SNA(pLD.strObjectID, p_Subst.strObjectID, p_Subst.strName, p_sOrientation) * p_Subst.DaylightArea.fC_TL_Vers_SNA + theAdditionalInterfaces.theP4MethodParameters.ft_rel_TL_SA(pLD.strObjectID, p_Subst.strObjectID, p_Subst.strName, p_sOrientation) * p_Subst.DaylightArea.fC_TL_Vers_SA;
        }




        private float Calculate_C_TL_Vers_FacadeModelDetailed_Simple2D(
            P4FenestrationSystemSubstituteForSimple2D p_Subst
            , float p_fh_Ne
            , Int16 p_sOrientation
            , float p_fE_m
            )
        {
            if (theAdditionalInterfaces.theEvents != null)
            {
                theAdditionalInterfaces.theEvents.TriggerWarning(
                    0
                    , "NotImplementedYet"
                    , "Calculate_C_TL_Vers_FacadeModelDetailed_Simple2D"
                    );
            }
            return 0.0f;
        }



        /// <summary>
        /// Geometric D_RB for a substitute; unlike the full-window version it does not trim the
        /// part below the working plane and writes nothing to a results object.
        /// </summary>
        private void Calculate_D_RB_Vertical_Simple2D(
            DIN18599Building pBuild
            , P4LightingDomain pLD
            , P4FenestrationSystemSubstituteForSimple2D p_Subst
            , float p_fh_Ne
            , bool pForEnEV
            , bool pForEnEV07
            )
        {
            // Default value: no daylight factor
            p_Subst.DaylightArea.fD_RB = (float)0.0;

            // Returns before classification, so for a zero working-plane area fD_RB is 0 and
            // iDaylightPenetrationClassification keeps whatever value it already had.
            if (p_Subst.DaylightArea.fA_TL < (float)0.0001)
	        {
		        // ignored working plane area (i.e. no direct daylight)
                p_Subst.DaylightArea.fD_RB = (float)0.0;
                return;
	        }


            // As for full windows, the EnEV reference case ignores user-given daylight factors.
            bool lForEnEV_withREF = pForEnEV && pBuild.IsReferenceBuilding;

            if (!(lForEnEV_withREF)
                && (pLD.Daylighting != null)
                && (pLD.Daylighting.enumDaylightMode == 1))
            {
                // Raises error code 29 with its own message key for inputs below -0.01; inputs
                // under 0.0001 are then treated as zero.
                if (pLD.Daylighting.fD_RB < -0.01f)
                {
                    if (theAdditionalInterfaces.theEvents != null)
                    {
                        theAdditionalInterfaces.theEvents.TriggerError(
                            pBuild.strObjectID
                            , pLD.strObjectID
                            , pLD.strName
                            , (short)29
                            , "P4_Calculator_Error_0005"
                            , true
                            );
                    }
                }
                if (pLD.Daylighting.fD_RB < 0.0001f)
                {
                    // ignor 
                    p_Subst.DaylightArea.fD_RB = (float)0.0;
                }
                else
                {
                    // use input
                    p_Subst.DaylightArea.fD_RB = pLD.Daylighting.fD_RB;
                }
            }
            else
            {
                // default: Evaluate the daylight reduction factor in DIN V 18599-10, chapter 6.1.3 (vertical windows)
                if (p_Subst.fh < (float)0.0001)
                {
                    // area of openings is 0: no daylight
                    p_Subst.DaylightArea.fD_RB = (float)0.0;
                    // Also returns before classification, leaving the class unchanged while D_RB
                    // is set to 0.
                    return;
                }
                else
                {
                    // Uses the full opening height; for example height 2, width 3 and fA_TL 20
                    // give 0.3.
                    p_Subst.DaylightArea.fI_Tr = p_Subst.fh * p_Subst.fw / p_Subst.DaylightArea.fA_TL;
                }
                // Divides by the height of the head above the working plane; for example fa_TL 5,
                // head 2.5 and plane 0.8 give about 2.94.
                p_Subst.DaylightArea.fI_Rt = p_Subst.DaylightArea.fa_TL / (p_Subst.fh + p_Subst.Origin.Y - p_fh_Ne);


                // Same obstruction model as for full windows, with partial factors stored on the
                // substitute's Obstruction object.
                if (p_Subst.Obstruction != null)
                {
                    //
                    // Obstruction factors and more accurate Daylight Reduction Factors
                    //
                    // Obstructions by vertical windows and fenestration systems ... Verschattung Seitliche Hinterbauung
                    //
                    if (p_Subst.Obstruction.fgamma_V_lV < (float)60.0)
                    {
                        p_Subst.Obstruction.fI_V_lV = (float)Math.Cos(((float)1.5) * p_Subst.Obstruction.fgamma_V_lV * Math.PI / (float)180.0);
                    }
                    else
                    {
                        p_Subst.Obstruction.fI_V_lV = (float)0.0;
                    }
                    if (p_Subst.Obstruction.fgamma_V_hA < (float)67.5)
                    {
                        p_Subst.Obstruction.fI_V_hA = (float)Math.Cos(((float)1.33) * p_Subst.Obstruction.fgamma_V_hA * Math.PI / (float)180.0);
                    }
                    else
                    {
                        p_Subst.Obstruction.fI_V_hA = (float)0.0;
                    }
                    p_Subst.Obstruction.fI_V_vA = (float)1.0 - p_Subst.Obstruction.fgamma_V_vA_left / (float)300.0;
                    p_Subst.Obstruction.fI_V_vA *= (float)1.0 - p_Subst.Obstruction.fgamma_V_vA_right / (float)300.0;
                    //
                    // Obstructions by external obstructions ... Verschattungsfaktor Außenhindernisse
                    //
                    p_Subst.Obstruction.fwi = new P4Functions().fwi(p_Subst.Obstruction.fa_IN_AT, p_Subst.Obstruction.fb_IN_AT, p_Subst.Obstruction.fh_IN_AT);

                    // Two bands only: up to 1.18 the linear drop applies (w = 0 gives 1), above it
                    // the factor is 0.
                    if (p_Subst.Obstruction.fwi <= 1.18)
                    {
                        // linear approximation for w = [0.0, 1.18]:
                        p_Subst.Obstruction.fI_V_In_At = (float)1.0 - (((float)0.85) * p_Subst.Obstruction.fwi);
                    }
                    else
                    {
                        p_Subst.Obstruction.fI_V_In_At = (float)0.0;
                    }
                    //
                    // Glazing type (double skin facade) ... Art der Verglasung -> Doppelfassade
                    //
                    if (p_Subst.Obstruction.WindowDoubleSkinFacade != null)
                    {
                        float ftau_D65_SNA = p_Subst.Obstruction.WindowDoubleSkinFacade.ftau_D65_SNA;

                        // EnEV 2007 reference buildings take the transmittance from the
                        // glazing-type table, with the same values and warnings as for full
                        // windows.
                        if (pForEnEV07 && pBuild.IsReferenceBuilding)
                        {
                            // new evaluation in EnEV 2007
                            // ... depending on the g-value of the window
                            ftau_D65_SNA = 0.78f;
                            switch (p_Subst.Obstruction.WindowDoubleSkinFacade.enumEnEVGlazingType)
                            {
                                case (short)P4EnEVGlazingType.EnEVGlazingTypeLE4:
                                    ftau_D65_SNA = 0.78f;
                                    break;
                                case (short)P4EnEVGlazingType.EnEVGlazingTypeLustron:
                                    ftau_D65_SNA = 0.72f;
                                    break;
                                case (short)P4EnEVGlazingType.EnEVGlazingTypeEinscheiben:
                                    ftau_D65_SNA = 0.62f;
                                    break;
                                case (short)P4EnEVGlazingType.EnEVGlazingTypeZweifach:
                                    // no further informations available ... e.g. normal twin pane
                                    if (theAdditionalInterfaces.theEvents != null)
                                    {
                                        theAdditionalInterfaces.theEvents.TriggerWarning(
                                            pBuild.strObjectID
                                            , p_Subst.strObjectID
                                            , p_Subst.strName
                                            , (short)43
                                            , "EnEV_Warning_0004"
                                            );
                                    }
                                    break;
                                case (short)P4EnEVGlazingType.EnEVGlazingTypeUbGt1_4:
                                    if (theAdditionalInterfaces.theEvents != null)
                                    {
                                        theAdditionalInterfaces.theEvents.TriggerWarning(
                                            pBuild.strObjectID
                                            , p_Subst.strObjectID
                                            , p_Subst.strName
                                            , (short)43
                                            , "EnEV_Warning_0004"
                                            );
                                    }
                                    break;

                                default:
                                    // nothing needed here, the values are described above
                                    break;
                            }
                        }

                        // Double-skin factor is transmittance times the three correction factors.
                        p_Subst.Obstruction.fI_V_GDF = ftau_D65_SNA * p_Subst.Obstruction.WindowDoubleSkinFacade.fk_1 * p_Subst.Obstruction.WindowDoubleSkinFacade.fk_2 * p_Subst.Obstruction.WindowDoubleSkinFacade.fk_3;
                    }
                    else
                    {
                        p_Subst.Obstruction.fI_V_GDF = (float)1.0;
                    }

                    // Product of the five partial factors; the following formula gives D_RB =
                    // (4.13 + 20·fI_Tr − 1.36·fI_Rt) · fI_V · 0.01 as a fraction.
                    p_Subst.Obstruction.fI_V = p_Subst.Obstruction.fI_V_lV * p_Subst.Obstruction.fI_V_hA * p_Subst.Obstruction.fI_V_vA * p_Subst.Obstruction.fI_V_In_At * p_Subst.Obstruction.fI_V_GDF;
                    

                    // [PT5:Seite 22:Gl. (3.42)]
                    // Evaluate the daylight reduction factor
                    p_Subst.DaylightArea.fD_RB = ((float)4.13 + ((float)20.0 * p_Subst.DaylightArea.fI_Tr)
                                                - ((float)1.36 * p_Subst.DaylightArea.fI_Rt)
                                                ) * p_Subst.Obstruction.fI_V
                                                * 0.01f;
                }
                else
                {
                    // Without obstruction data any EnEV run uses the fixed factor 0.9; the value
                    // is not stored anywhere.
                    if (pForEnEV)
                    {
                        // as specified in EnEV
                        p_Subst.DaylightArea.fD_RB = ((float)4.13 + ((float)20.0 * p_Subst.DaylightArea.fI_Tr)
                                                    - ((float)1.36 * p_Subst.DaylightArea.fI_Rt)
                                                    ) * 0.9f
                                                    * 0.01f;
                    }
                    else
	                {
                        // Outside EnEV a design factor above 0.0001 is used, otherwise 1.0.
                        if (p_Subst.fI_V_design > (float)0.0001)
                        {
                            p_Subst.DaylightArea.fD_RB = ((float)4.13 + ((float)20.0 * p_Subst.DaylightArea.fI_Tr)
                                                        - ((float)1.36 * p_Subst.DaylightArea.fI_Rt)
                                                        ) * p_Subst.fI_V_design
                                                        * 0.01f;
                        }
                        else
                        {
                            p_Subst.DaylightArea.fD_RB = ((float)4.13 + ((float)20.0 * p_Subst.DaylightArea.fI_Tr)
                                                        - ((float)1.36 * p_Subst.DaylightArea.fI_Rt)
                                                        ) * 1.0f
                                                        * 0.01f;
                        }
                    }
                }
            }

            // Negative or tiny results become 0 before the class is assigned.
            if (p_Subst.DaylightArea.fD_RB < (float)0.0001)
            {
                p_Subst.DaylightArea.fD_RB = (float)0.0;
            } 
            // classification: 0.02, 0.04, 0.06
            p_Subst.DaylightArea.iDaylightPenetrationClassification = GetClassificationDaylightSupply_Vertical(p_Subst.DaylightArea.fD_RB);
        }


        #endregion

        #region Shared Methods

        /// <summary>
        /// Maps a D_RB fraction to a class by half-open bands: below 0.02 is A, below 0.04 B, below
        /// 0.06 C, and 0.06 or more D; 0.0377 from the worked example falls in B.
        /// </summary>
        private Int16 GetClassificationDaylightSupply_Vertical(float pD_RB)
        {
            // Exact band edges go upward, so 0.02 itself is class B, not A.
            if (pD_RB < (float)0.02)
            {
                return (Int16)P4DaylightPenetrationClassification.Daylight_A;
            }
            else if (pD_RB < (float)0.04)
            {
                return (Int16)P4DaylightPenetrationClassification.Daylight_B;
            }
            else if (pD_RB < (float)0.06)
            {
                return (Int16)P4DaylightPenetrationClassification.Daylight_C;
            }
            else
                return (Int16)P4DaylightPenetrationClassification.Daylight_D;
        }

        #endregion
    }
}
