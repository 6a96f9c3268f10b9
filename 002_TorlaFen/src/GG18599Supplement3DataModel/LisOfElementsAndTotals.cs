/*
 * Holds the building's envelope elements grouped by kind, one ElementCollection per kind, plus two
 * collections for totals. Nothing here computes or checks anything; each collection is set on its
 * own by whoever fills the object.
 */
namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// The envelope elements of the building by kind, and the totals over the kinds.
    /// </summary>
    public class LisOfElementsAndTotals
    {
        public ElementCollection BA_LowerCompletionToOutsideAir { get; set; }
        public ElementCollection BE_WE_ToGround { get; set; }
        public ElementCollection BU_FU_TU_WU_LowerCompletionToUnheatedAreas { get; set; }
        public ElementCollection BU_FU_TU_WU_ToUnheatedAreas { get; set; }
        public ElementCollection DA_UpperCompletionToOutsideAir { get; set; }
        public ElementCollection DU_FU_TU_WU_UpperCompletionToUnheatedAreas { get; set; }
        public ElementCollection FA_VerticalWindows { get; set; }
        public ElementCollection FD_RoofWindows { get; set; }
        public ElementCollection FL_LightDomes { get; set; }
        public ElementCollection PF_MullionTransomFacade { get; set; }
        public ElementCollection RK_TA_PF_DoorsAndShutterBoxes { get; set; }
        /// <summary>
        /// The totals are stored, not derived. Changing a group's collection does not update
        /// TotalFacadeToOutsideAir or TotalTransparentAreas, so a caller that edits groups must
        /// keep the totals in step.
        /// </summary>
        public ElementCollection TotalFacadeToOutsideAir { get; set; }
        public ElementCollection TotalTransparentAreas { get; set; }
        public ElementCollection WA_FacadeToOutsideAir { get; set; }
    }
}
