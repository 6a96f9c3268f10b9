/*
 * Groups references to event handling, I/O, general and per-part method parameter sets, EnEV09
 * parameters and a building-to-zone distribution object in one COM-visible holder, so a COM client
 * can reach all of them through a single instance. The class has no constructor or methods, so
 * every field stays null until other code assigns it.
 */
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599EventHandling;
using DIN18599DataModel.DIN18599IO;
using DIN18599DataModel.DIN18599MethodParameters;
using DIN18599DataModel.DIN18599MethodParameters.P1Navigator;
using DIN18599DataModel.DIN18599MethodParameters.P2HeatingCooling;
using DIN18599DataModel.DIN18599MethodParameters.P3AirConditioning;
using DIN18599DataModel.DIN18599MethodParameters.P4Lighting;
using DIN18599DataModel.DIN18599MethodParameters.P58HeatingDHWSystems;
using DIN18599DataModel.DIN18599MethodParameters.P6Ventilation;
using DIN18599DataModel.DIN18599MethodParameters.P7Cooling;
using DIN18599DataModel.DIN18599MethodParameters.P9Generation;
using DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions;
using DIN18599DataModel.DIN18599MethodParameters.EnEV09;
using DIN18599DataModel.SimplifiedDistribution;

namespace BeldeRen
{
    /// <summary>
    /// AutoDual exposes the public fields to COM through a generated dual interface whose layout
    /// follows member order, so reordering or inserting fields can break early-bound clients.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class AdditionalInterfaces
    {
        public EventHandling theEvents;
        public IO theIIO;
        public MethodParameters theMethodParameters;
        public P1MethodParameters       theP1MethodParameters;
        public P2MethodParameters       theP2MethodParameters;
        public P3MethodParameters       theP3MethodParameters;
        public P4MethodParameters       theP4MethodParameters;
        public P58MethodParameters      theP58MethodParameters;
        public P6MethodParameters       theP6MethodParameters;
        public P7MethodParameters       theP7MethodParameters;
        public P9MethodParameters       theP9MethodParameters;
        public P10MethodParameters      theP10MethodParameters;
        public EnEV09MethodParameters theEnEV09MethodParameters;
        public DistributeCEsFromBuildingToZone theDistributionOfCEsFromBuildingToZone;
    }
}
