using System.Runtime.InteropServices;

namespace DIN18599P1Calculator
{
    /// <summary>
    /// COM interface of P1Calculator.
    /// </summary>
    [ComVisible(true)]
    public interface IDIN18599P1Calculator
    {
    }
}
