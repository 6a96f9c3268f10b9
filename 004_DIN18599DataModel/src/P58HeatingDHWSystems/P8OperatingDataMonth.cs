/*
 * The two DHW values that P8OperatingData exposes through this COM-visible interface.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true)]
    public interface P8OperatingDataMonth
    {
        float fQ_w_b { get; set; }
        float fQ_w_outg { get; set; }
    }
}
