namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Sums and shares of conditioned areas.
    /// </summary>
    public static class ExtensionConditionedAreaQuantities
    {
        /// <summary>
        /// Writes each area of pAreas as a share (0 to 1) of its net area into pShares. Without a
        /// net area all shares are 0.
        /// </summary>
        public static void GetShares(this ConditionedAreaQuantities pShares, ConditionedAreaQuantities pAreas)
        {
            float fFactor = pAreas != null && pAreas.NetArea > 0f ? 1f / pAreas.NetArea : 0f;
            pShares.NetArea = pAreas != null ? pAreas.NetArea * fFactor : 0f;
            pShares.Heating = pAreas != null ? pAreas.Heating * fFactor : 0f;
            pShares.Cooling = pAreas != null ? pAreas.Cooling * fFactor : 0f;
            pShares.MechanicalVentilation = pAreas != null ? pAreas.MechanicalVentilation * fFactor : 0f;
            pShares.DHW = pAreas != null ? pAreas.DHW * fFactor : 0f;
            pShares.Lighting = pAreas != null ? pAreas.Lighting * fFactor : 0f;
            pShares.IsReferenceArea = pAreas != null && pAreas.IsReferenceArea;
        }

        /// <summary>
        /// Writes the sums of the areas of pFirst and pSecond into pTotal; a missing part counts as
        /// no area.
        /// </summary>
        public static void Summarize(this ConditionedAreaQuantities pTotal, ConditionedAreaQuantities pFirst, ConditionedAreaQuantities pSecond)
        {
            ConditionedAreaQuantities rFirst = pFirst ?? new ConditionedAreaQuantities();
            ConditionedAreaQuantities rSecond = pSecond ?? new ConditionedAreaQuantities();
            pTotal.NetArea = rFirst.NetArea + rSecond.NetArea;
            pTotal.Heating = rFirst.Heating + rSecond.Heating;
            pTotal.Cooling = rFirst.Cooling + rSecond.Cooling;
            pTotal.MechanicalVentilation = rFirst.MechanicalVentilation + rSecond.MechanicalVentilation;
            pTotal.DHW = rFirst.DHW + rSecond.DHW;
            pTotal.Lighting = rFirst.Lighting + rSecond.Lighting;
        }
    }
}
