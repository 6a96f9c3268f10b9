/*
 * Reuses the heating distribution unchanged under its own type, adding no members.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P58HeatingDHWSystems;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6HeatAirDistribution : P58Distribution
    {
    }
}
