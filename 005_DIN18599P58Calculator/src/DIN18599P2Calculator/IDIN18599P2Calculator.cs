using System.Runtime.InteropServices;

namespace DIN18599P2Calculator
{
    /// <summary>
    /// COM interface of P2Calculator.
    /// </summary>
    [ComVisible(true)]
    public interface IDIN18599P2Calculator
    {
    }
}
