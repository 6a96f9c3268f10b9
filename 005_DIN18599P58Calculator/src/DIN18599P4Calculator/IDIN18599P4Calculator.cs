using System.Runtime.InteropServices;

namespace DIN18599P4Calculator
{
    /// <summary>
    /// COM interface of P4Calculator.
    /// </summary>
    [ComVisible(true)]
    public interface IDIN18599P4Calculator
    {
    }
}
