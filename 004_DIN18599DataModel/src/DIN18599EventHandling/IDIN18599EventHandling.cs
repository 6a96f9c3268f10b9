using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599EventHandling
{
    /// <summary>
    /// The events of a calculation, as the host reads them.
    /// </summary>
    [ComVisible(true)]
    public interface IDIN18599EventHandling
    {
        short sNumErrors { get; }
        short sNumWarnings { get; }
        DIN18599Event GetEvent(short pIndex);
        void Reset();
    }
}
