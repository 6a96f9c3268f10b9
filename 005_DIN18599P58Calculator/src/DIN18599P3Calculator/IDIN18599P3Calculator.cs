using System.Runtime.InteropServices;

namespace DIN18599P3Calculator
{
    /// <summary>
    /// COM interface of P3Calculator.
    /// </summary>
    [ComVisible(true)]
    public interface IDIN18599P3Calculator
    {
    }
}
