/*
 * A P5ResultsEnergyHeat subtype with no members of its own. It inherits AddUp and AddUpMonth
 * unchanged and gives P8DHWGenerationUnit.ResultsEnergy a type of its own.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.DIN18599Utilities;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P8ResultsEnergyDHW : P5ResultsEnergyHeat
    {
    }
}
