using System;
using BeldeRen;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.P0GeneralModel;
using DIN18599DataModel.P4Lighting;

namespace DIN18599P4Calculator
{
    /// <summary>
    /// Daylight supply of a lighting domain (DIN V 18599-4, 5.5): the daylit area of every window
    /// or rooflight and its daylight supply factor C_TL,Vers, calculated by
    /// P4DaylightVerticalFacades and P4DaylightRooflights.
    /// </summary>
    internal class P4DaylightCalculator
    {
        internal AdditionalInterfaces theAdditionalInterfaces;
        private readonly P4DaylightVerticalFacades m_VerticalFacades;
        private readonly P4DaylightRooflights m_Rooflights;
        private readonly P4Functions m_Functions = new P4Functions();

        /// <summary>
        /// Height of the working plane in m.
        /// </summary>
        protected internal const float fh_Ne = 0.8f;

        internal P4DaylightCalculator(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
            m_VerticalFacades = new P4DaylightVerticalFacades(pAdditionalInterfaces);
            m_Rooflights = new P4DaylightRooflights(pAdditionalInterfaces);
        }

        /// <summary>
        /// Daylit area (fA_TL), area without daylight (fA_k_TL) and the area-weighted daylight
        /// supply factor of the domain. The daylit area of a window reaches 2.5 (h_St - h_Ne) into
        /// the room and is half that depth wider than the window; under a rooflight it reaches
        /// 0.7 (h_R - h_Ne) beyond each edge. Example: a window 2 m wide with its lintel at 2.4 m
        /// gives a depth of 4 m and an area of 4 x 4 = 16 m².
        /// </summary>
        protected internal virtual void CalculateDaylight(DIN18599Building pBuild, P0Zone pZone, P4LightingDomain pLD, bool pForEnEV, bool pForEnEV07)
        {
            float lE_m = pLD.ResultsParameterLightingDomain.fE_m;
            float lh_R = pZone.Geometry.fh_G > fh_Ne ? pZone.Geometry.fh_G : 3f;
            float lA_TL = 0, lC_TL_Weighted = 0;

            if (pLD.enumMode == P4LDMode.Simple2D)
            {
                foreach (P4FenestrationSystemSubstituteForSimple2D lSubst in pLD.alFsSubstitutesForSimple2D)
                {
                    lSubst.DaylightArea.fA_TL = VerticalDaylitArea(lSubst.fw, lSubst.Origin.Y + lSubst.fh);
                    m_VerticalFacades.Calculate_C_TL_Vers_Vertical_Simple2D(pBuild, pLD, lSubst, fh_Ne, lSubst.enumOrientation, lE_m, pForEnEV, pForEnEV07);
                    lA_TL += lSubst.DaylightArea.fA_TL;
                    lC_TL_Weighted += lSubst.DaylightArea.fA_TL * lSubst.DaylightArea.fC_TL_Vers;
                }
            }
            else
            {
                foreach (P0ConstructionElement lCE in pLD.ConstructionElements)
                {
                    if (!lCE.ConsiderIncludedFenestrationSystemsForDaylightCalculation(pZone.strObjectID))
                    {
                        continue;
                    }
                    short lOrientation = lCE.enumOptionalOrientationOfFenestrationSystemsForCalculationAccordingPart4;
                    if (lOrientation == P0Orientation.vPresetInPart4)
                    {
                        lOrientation = lCE.enumOrientation;
                    }
                    foreach (P0FenestrationSystem lFS in lCE.FenestrationSystems)
                    {
                        if (lFS is P0RoofLightDome || lFS is P0RoofLightShed)
                        {
                            float lReach = 0.7f * (lh_R - fh_Ne);
                            lFS.DaylightArea.fA_TL = (lFS.fw + 2 * lReach) * (lFS.fh + 2 * lReach);
                            float lk = m_Functions.fk(lFS.fw + 2 * lReach, lFS.fh + 2 * lReach, lh_R, fh_Ne);
                            m_Rooflights.Calculate_C_TL_Vers_RL(pBuild, pLD, lFS, fh_Ne, lOrientation, lCE.fIncline, lE_m, lk, pForEnEV, pForEnEV07);
                        }
                        else
                        {
                            lFS.DaylightArea.fA_TL = VerticalDaylitArea(lFS.fw, lFS.Origin.Y + lFS.fh);
                            m_VerticalFacades.Calculate_C_TL_Vers_Vertical(pBuild, pLD, lFS, fh_Ne, lOrientation, lE_m, pForEnEV, pForEnEV07);
                        }
                        lA_TL += lFS.DaylightArea.fA_TL;
                        lC_TL_Weighted += lFS.DaylightArea.fA_TL * lFS.DaylightArea.fC_TL_Vers;
                    }
                }
            }

            // The daylit areas of several openings may overlap; together they cannot exceed the
            // domain.
            pLD.fA_TL = Math.Min(lA_TL, Math.Max(pLD.fA, 0));
            pLD.fA_k_TL = Math.Max(pLD.fA, 0) - pLD.fA_TL;
            pLD.fC_TL_Vers = lA_TL > 0.0001f ? lC_TL_Weighted / lA_TL : 0;
        }

        /// <summary>
        /// A polygonal lighting domain needs at least three construction elements that bound it.
        /// </summary>
        protected internal virtual void CheckConsistency(P4LightingDomain pLD)
        {
            if (pLD.ConstructionElements == null || pLD.ConstructionElements.Count < 3)
            {
                if (theAdditionalInterfaces.theEvents != null)
                {
                    theAdditionalInterfaces.theEvents.TriggerError("", pLD.strObjectID, pLD.strName, (short)P4.P4Functions.CalcluateInstalledPower, "P4_Calculator_Error_0001", true);
                }
                throw new DIN18599InternalException();
            }
        }

        /// <summary>
        /// Outline of the domain from its bounding elements: every element is a side whose length
        /// is its area over the room height, the sides following each other at equal angles (for
        /// four elements a rectangle).
        /// </summary>
        protected internal virtual BoundingPolygon BuildBoundingPolygon(P4LightingDomain pLD, IBPArrayList<P0ConstructionElement> pConstructionElements)
        {
            float lh_R = pLD.ParentZone != null && pLD.ParentZone.Geometry.fh_G > 0.0001f ? pLD.ParentZone.Geometry.fh_G : 3f;
            BoundingPolygon lPolygon = new BoundingPolygon();
            int n = pConstructionElements.Count;
            float x = 0, y = 0;
            for (int i = 0; i < n; i++)
            {
                lPolygon.Points.Add(new float[] { x, y });
                float lLength = pConstructionElements[i].fA / lh_R;
                double lAngle = 2 * Math.PI * i / n;
                x += (float)(lLength * Math.Cos(lAngle));
                y += (float)(lLength * Math.Sin(lAngle));
            }
            return lPolygon;
        }

        /// <summary>
        /// Daylit area of a vertical window of width pWidth with its lintel at pLintel (m).
        /// </summary>
        private static float VerticalDaylitArea(float pWidth, float pLintel)
        {
            float la_TL = Math.Max(2.5f * (pLintel - fh_Ne), 0);
            return la_TL * (pWidth + la_TL / 2);
        }
    }
}
