/*
 * An emission for cold water to air-conditioning units that adds nothing to P7Emission.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P7Cooling
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P7ColdWaterForACEmission : P7Emission
    {
    }
}
