using System.Collections.Generic;
using System.Linq;

namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Order, numbering and sums of the building's envelope elements.
    /// </summary>
    public static class ExtensionLisOfElementsAndTotals
    {
        /// <summary>
        /// Sorts the elements of each kind by their reference ID and numbers them from 1.
        /// </summary>
        public static void OrderAndSetIndices(this LisOfElementsAndTotals pList)
        {
            foreach (ElementCollection rCollection in GetKinds(pList))
            {
                if (rCollection == null || rCollection.ListOfElements == null)
                {
                    continue;
                }
                rCollection.ListOfElements = rCollection.ListOfElements.OrderBy(rElement => rElement.ReferenceID).ToList();
                int iIndex = 1;
                foreach (EnvelopeElement rElement in rCollection.ListOfElements)
                {
                    rElement.Index = iIndex++;
                }
            }
        }

        /// <summary>
        /// Sets the area of each kind to the sum of its elements, builds the totals of the facade
        /// to outside air (opaque and transparent) and of the transparent areas, and returns the
        /// area of the whole envelope, which the caller relates to pNetFloorArea and the volume.
        /// </summary>
        public static float AddUpAndGetShares(this LisOfElementsAndTotals pList, float pNetFloorArea)
        {
            float fEnvelope = 0f;
            foreach (ElementCollection rCollection in GetKinds(pList))
            {
                if (rCollection == null)
                {
                    continue;
                }
                rCollection.Area = rCollection.ListOfElements == null ? 0f : rCollection.ListOfElements.Sum(rElement => rElement.Area);
                fEnvelope += rCollection.Area;
            }
            pList.TotalFacadeToOutsideAir = Join(pList.WA_FacadeToOutsideAir, pList.FA_VerticalWindows, pList.PF_MullionTransomFacade, pList.RK_TA_PF_DoorsAndShutterBoxes);
            pList.TotalTransparentAreas = Join(pList.FA_VerticalWindows, pList.FD_RoofWindows, pList.FL_LightDomes, pList.PF_MullionTransomFacade);
            return fEnvelope;
        }

        private static IEnumerable<ElementCollection> GetKinds(LisOfElementsAndTotals pList)
        {
            return new ElementCollection[] { pList.BA_LowerCompletionToOutsideAir, pList.BE_WE_ToGround, pList.BU_FU_TU_WU_LowerCompletionToUnheatedAreas,
                pList.BU_FU_TU_WU_ToUnheatedAreas, pList.DA_UpperCompletionToOutsideAir, pList.DU_FU_TU_WU_UpperCompletionToUnheatedAreas,
                pList.FA_VerticalWindows, pList.FD_RoofWindows, pList.FL_LightDomes, pList.PF_MullionTransomFacade,
                pList.RK_TA_PF_DoorsAndShutterBoxes, pList.WA_FacadeToOutsideAir };
        }

        private static ElementCollection Join(params ElementCollection[] pKinds)
        {
            ElementCollection rTotal = new ElementCollection() { ListOfElements = new List<EnvelopeElement>() };
            foreach (ElementCollection rCollection in pKinds.Where(rKind => rKind != null))
            {
                rTotal.Area += rCollection.Area;
                if (rCollection.ListOfElements != null)
                {
                    rTotal.ListOfElements.AddRange(rCollection.ListOfElements);
                }
            }
            return rTotal;
        }
    }
}
