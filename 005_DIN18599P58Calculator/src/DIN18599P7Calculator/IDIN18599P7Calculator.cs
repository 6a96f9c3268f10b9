using System.Runtime.InteropServices;

namespace DIN18599P7Calculator
{
    /// <summary>
    /// COM interface of P7Calculator.
    /// </summary>
    [ComVisible(true)]
    public interface IDIN18599P7Calculator
    {
    }
}
