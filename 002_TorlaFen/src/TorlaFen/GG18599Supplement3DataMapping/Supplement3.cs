namespace TorlaFen.GG18599Supplement3DataMapping
{
    /// <summary>
    /// Texts the supplement-3 mapping writes into the project.
    /// </summary>
    internal static class Supplement3
    {
        /// <summary>
        /// Daylight supply of a lighting area with a daylight quotient of 6 or more.
        /// </summary>
        internal const string e = "gut";

        /// <summary>
        /// Daylight supply with a daylight quotient from 2 to below 4.
        /// </summary>
        internal const string f = "gering";

        /// <summary>
        /// Daylight supply with a daylight quotient from 4 to below 6.
        /// </summary>
        internal const string g = "mittel";

        /// <summary>
        /// Daylight supply with a daylight quotient below 2.
        /// </summary>
        internal const string h = "keine";

        internal const string TypeOfZoneUserDefined = "freie Eingabe";
        internal const string TypeOfZoneLight = "leicht";
        internal const string TypeOfZoneMedium = "mittel";
        internal const string TypeOfZoneHeavy = "schwer";
    }
}
