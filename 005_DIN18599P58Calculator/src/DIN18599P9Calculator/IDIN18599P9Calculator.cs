using System.Runtime.InteropServices;

namespace DIN18599P9Calculator
{
    /// <summary>
    /// COM interface of P9Calculator.
    /// </summary>
    [ComVisible(true)]
    public interface IDIN18599P9Calculator
    {
    }
}
