/*
 * Holds three read-only string IDs, each equal to its field name; they are instance fields, so
 * reading them needs an object.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P10BoundaryConditions
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P10EnergySrcIDs
    {
        public readonly string id_Environmental = "id_Environmental";
        public readonly string id_FuelOil = "id_FuelOil";
        public readonly string id_NaturalGas = "id_NaturalGas";
    }
}
