using System;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Event codes of the 2018 generation calculators.
    /// </summary>
    public static class Events
    {
        public static class EventType
        {
            /// <summary>
            /// An error of a heat generator: the code of P58's errors.
            /// </summary>
            public const short Etherror = 31;
        }
    }
}
