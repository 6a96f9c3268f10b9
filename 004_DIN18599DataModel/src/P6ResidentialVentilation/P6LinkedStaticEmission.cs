/*
 * Links a heat pump component to another object by strIDLink and carries its own fresh
 * P0MonthlyValue, created with each instance.
 */
using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P6ResidentialVentilation
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P6LinkedStaticEmission
    {
        public P0MonthlyValue fQ_h_outg_remaining { get; set; } = new P0MonthlyValue();
        public string strIDLink { get; set; }
    }
}
