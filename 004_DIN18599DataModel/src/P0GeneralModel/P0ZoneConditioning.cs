using DIN18599DataModel.DIN18599Enumerations;

namespace DIN18599DataModel.P0GeneralModel
{
    /// <summary>
    /// What the kinds of air conditioning of a zone do: ventilate, heat, cool.
    /// </summary>
    public static class P0ZoneConditioning
    {
        public static void ClassifyAirConditioning(P2Enums.AirConditioning pAC, out bool pVentilation, out bool pHeating, out bool pCooling)
        {
            switch (pAC)
            {
                case P2Enums.AirConditioning.Undefined:
                case P2Enums.AirConditioning.None:
                case P2Enums.AirConditioning.NoAirConditioning:
                case P2Enums.AirConditioning.no_air_conditioning:
                case P2Enums.AirConditioning.noMechanicalVentilationOrAC:
                    pVentilation = pHeating = pCooling = false;
                    return;
                case P2Enums.AirConditioning.e_AC_WithOut_Both:
                case P2Enums.AirConditioning.Without:
                case P2Enums.AirConditioning.AirConditioningBelowMinimumAirChangeRate:
                    pVentilation = true;
                    pHeating = pCooling = false;
                    return;
                case P2Enums.AirConditioning.OnlyHeating:
                case P2Enums.AirConditioning.Heating:
                case P2Enums.AirConditioning.CentralHeating:
                    pVentilation = pHeating = true;
                    pCooling = false;
                    return;
                case P2Enums.AirConditioning.OnlyCooling:
                case P2Enums.AirConditioning.air_conditioning_cooling:
                case P2Enums.AirConditioning.e_AC_With_Cooling_Only:
                    pVentilation = pCooling = true;
                    pHeating = false;
                    return;
                default:
                    pVentilation = pHeating = pCooling = true;
                    return;
            }
        }
    }
}
