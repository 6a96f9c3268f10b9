using System;

namespace DIN18599DataModel.DIN18599EventHandling
{
    /// <summary>
    /// An error of the calculation that has been reported as an event already.
    /// </summary>
    [Serializable]
    public class DIN18599InternalException : Exception
    {
        public DIN18599InternalException()
        {
        }

        public DIN18599InternalException(string pMessage)
            : base(pMessage)
        {
        }
    }
}
