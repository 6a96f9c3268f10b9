namespace GG18599Supplement3DataModel
{
    /// <summary>
    /// Whether a system part stands inside or outside the thermal envelope.
    /// </summary>
    public enum enumLocationOfComponent
    {
        inside,
        outside
    }
}
