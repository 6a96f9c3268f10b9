using System;

namespace DIN18599DataModel.DIN18599Enumerations
{
    /// <summary>
    /// Event codes of the model checks, by what triggers them; the numbers are the codes the
    /// other calculators pass for the same messages.
    /// </summary>
    public enum ENModelTrigger : short
    {
        TRIGGER_USER_PROFILE_INVALID_KFG = 28,
        TRIGGER_LIGHTNING_DOMAIN_HAS_NO_USER_PROFILE = 43,
    }
}
