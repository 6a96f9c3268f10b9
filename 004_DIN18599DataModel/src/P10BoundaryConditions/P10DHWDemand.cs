/*
 * A hot-water demand entry on top of P0BaseClass, whose strObjectID is what
 * P10BoundaryCondition.GetDHWDemand matches against. It carries an approximate demand, a basis
 * code, factors and the zone where the demand is covered.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P10BoundaryConditions
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P10DHWDemand : P0BaseClass
    {
        public ApproxDHWDemand ApproxDHWDemand { get; set; } = new ApproxDHWDemand();
        /// <summary>
        /// A short view of enumBasedOn: reading casts the int down unchecked, so 70000 comes back
        /// as 4464, while writing widens without loss.
        /// </summary>
        public short enBasedOn { get { return (short)enumBasedOn; } set { enumBasedOn = value; } }
        public int enumBasedOn { get; set; }
        public float fExternalDHWDemand { get; set; }
        public float fMultiplier { get; set; }
        public float fReferenceArea { get; set; }
        public string strZoneIDWhereDemandIsCovered { get; set; }
    }
}
