using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    /// <summary>
    /// The two monthly values that P5OperatingData exposes to COM through this interface.
    /// </summary>
    [ComVisible(true)]
    public interface P5OperatingDataMonth
    {
        float fQ_x_outg { get; set; }
        float fdeltatheta_HK { get; set; }
    }
}
