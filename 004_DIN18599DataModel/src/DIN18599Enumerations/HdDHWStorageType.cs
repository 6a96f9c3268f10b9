using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// The 2018 calculators' names for the hot-water storage types (P58Storage.enumDHWStorageType),
    /// with the codes of P8Enums.DHWStorageType that the 2007 storage calculation, the maximum
    /// volume and the reference building's bivalent solar storage use: the loss formulas of each
    /// name are those of the code it carries.
    /// </summary>
    public enum HdDHWStorageType
    {
        Electric = P8Enums.DHWStorageType.DHW_LOW_TEMP,
        StorageChargeHeatOnlyBoilerHeating = P8Enums.DHWStorageType.DHW_HIGH_TEMP,
        StorageChargeHeatOrBufferCombiStorage = P8Enums.DHWStorageType.DHW_INSTANT,
        StorageChargeSolar = P8Enums.DHWStorageType.DHW_PLUS_AUX,
    }
}
