using System;
using BeldeRen;
using DIN18599DataModel.P4Lighting;

namespace DIN18599P4Calculator
{
    /// <summary>
    /// Specific electric power of the artificial lighting of a lighting domain (DIN V 18599-4,
    /// tabular method).
    /// </summary>
    internal class P4ArtificialLightingCalculator
    {
        internal AdditionalInterfaces theAdditionalInterfaces;
        private readonly P4Functions m_Functions = new P4Functions();

        /// <summary>
        /// Mode of P4ArtificialLighting.enumArtificialLightingMode for the tabular method; with
        /// any other mode the domain keeps its entered specific power fp.
        /// </summary>
        protected internal const int ModeTabular = 1;

        /// <summary>
        /// Height of the working plane in m.
        /// </summary>
        protected internal const float fh_Ne = 0.8f;

        internal P4ArtificialLightingCalculator(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }

        /// <summary>
        /// p = p_lx E_m k_WF k_L k_R (W/m²) for the tabular method. The room index follows from a
        /// square room of the domain's area and the zone's clear height. Example: p_lx 0.05, E_m
        /// 500, k_WF 1, k_L 1 and k_R 1.2 give 30 W/m².
        /// </summary>
        protected internal virtual void CalculateArtificialLighting(P4LightingDomain pLD)
        {
            if (pLD.ArtificialLighting == null || pLD.ArtificialLighting.enumArtificialLightingMode != ModeTabular)
            {
                return;
            }
            short lType = (short)pLD.ArtificialLighting.enumLigthingType;
            float lSide = (float)Math.Sqrt(Math.Max(pLD.fA, 0));
            float lHeight = pLD.ParentZone != null && pLD.ParentZone.Geometry.fh_G > fh_Ne ? pLD.ParentZone.Geometry.fh_G : 3f;
            float lk = m_Functions.fk(lSide, lSide, lHeight, fh_Ne);

            pLD.fp = theAdditionalInterfaces.theP4MethodParameters.fp_lx(lType)
                * pLD.ResultsParameterLightingDomain.fE_m
                * pLD.ResultsParameterLightingDomain.fk_WF
                * theAdditionalInterfaces.theP4MethodParameters.fk_L((short)pLD.ArtificialLighting.enumLamp, pLD.ArtificialLighting)
                * theAdditionalInterfaces.theP4MethodParameters.fk_R(lType, lk);
        }
    }
}
