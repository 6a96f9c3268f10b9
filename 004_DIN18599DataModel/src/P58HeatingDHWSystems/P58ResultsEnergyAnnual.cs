/*
 * Groups yearly results as five P58ResultsEnergy blocks and three P58ResultsAuxiliary blocks, each
 * created with the object, plus one float. P58ResultsEnergy builds its own Annual only when first
 * read, so constructing this object stops after one level instead of recursing.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58ResultsEnergyAnnual
    {
        public P58ResultsEnergy fQ_h { get; set; } = new P58ResultsEnergy();
        public P58ResultsAuxiliary fQ_h_aux { get; set; } = new P58ResultsAuxiliary();
        public P58ResultsEnergy fQ_rv { get; set; } = new P58ResultsEnergy();
        public P58ResultsAuxiliary fQ_rv_aux { get; set; } = new P58ResultsAuxiliary();
        public P58ResultsEnergy fQ_w { get; set; } = new P58ResultsEnergy();
        public P58ResultsAuxiliary fQ_w_aux { get; set; } = new P58ResultsAuxiliary();
        public P58ResultsEnergy fQ_h_ac { get; set; } = new P58ResultsEnergy();
        public P58ResultsEnergy fQ_h_r { get; set; } = new P58ResultsEnergy();
        public float fValue { get; set; }
    }
}
