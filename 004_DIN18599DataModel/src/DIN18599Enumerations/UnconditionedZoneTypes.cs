/*
 * One short constant, cheatedzone, with value 0.
 */
namespace DIN18599DataModel.DIN18599Enumerations
{
    public static class UnconditionedZoneTypes
    {
        public const short cheatedzone = 0;
    }
}
