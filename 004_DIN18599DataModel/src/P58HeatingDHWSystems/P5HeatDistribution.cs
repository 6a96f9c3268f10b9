/*
 * Heating distribution inputs on top of P58Distribution: an overflow-valve flag, a building group
 * reachable under two names, and several short codes.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P5HeatDistribution : P58Distribution
    {
        public bool bHasOverflowValveOrEqual { get; set; }
        /// <summary>
        /// enNetworkType, enumNetworkType and enumNetworkTypeHeating are three separate fields;
        /// setting one leaves the others unchanged.
        /// </summary>
        public short enNetworkType { get; set; }
        // the building group as entered (enumBuildingGroup_design, which the reference building sets)
        public short enumBuildingGroup { get => enumBuildingGroup_design; set => enumBuildingGroup_design = value; }
        /// <summary>
        /// This is the backing value of enumBuildingGroup, so writing either property changes what
        /// both return.
        /// </summary>
        public short enumBuildingGroup_design { get; set; }
        public short enumHydraulicBalance { get; set; }
        public short enumNetworkType { get; set; }
        public short enumNetworkTypeHeating { get; set; }
        public short sNumberOfRadiators { get; set; }
    }
}
