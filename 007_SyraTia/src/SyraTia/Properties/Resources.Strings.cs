namespace SyraTia.Properties
{
    public partial class Resources
    {
        /// <summary>
        /// Detail texts of the events that the 2018 calculators raise, by the event's resource ID.
        /// </summary>
        public static class Strings
        {
            public const string P58_Calculator_Error_0029 = "Dezentrale Hallenheizung: der Erzeuger ist keine Hallenheizungskomponente, sein Wirkungsgrad wird nicht berechnet.";

            public const string P58_Calculator_Error_0042 = "Wohnungsstation: die Vorlauftemperatur des Heizkreises deckt das Trinkwarmwasser nicht ganz, und keine elektrische Nachheizung ist angegeben.";
        }
    }
}
