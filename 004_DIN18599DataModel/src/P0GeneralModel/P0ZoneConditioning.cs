/*
 * Maps an air-conditioning kind to three flags, ventilation, heating and cooling, which
 * P0Zone.CheckConditioning combines with its other inputs into the zone's conditioning state.
 */
using DIN18599DataModel.DIN18599Enumerations;

namespace DIN18599DataModel.P0GeneralModel
{
    /// <summary>
    /// What the kinds of air conditioning of a zone do: ventilate, heat, cool.
    /// </summary>
    public static class P0ZoneConditioning
    {
        /// <summary>
        /// Every path assigns all three out flags, as C# requires before returning.
        /// </summary>
        public static void ClassifyAirConditioning(P2Enums.AirConditioning pAC, out bool pVentilation, out bool pHeating, out bool pCooling)
        {
            switch (pAC)
            {
                // None is the only kind without ventilation; Without ventilates but neither heats
                // nor cools.
                case P2Enums.AirConditioning.None:
                    pVentilation = pHeating = pCooling = false;
                    return;
                case P2Enums.AirConditioning.Without:
                    pVentilation = true;
                    pHeating = pCooling = false;
                    return;
                case P2Enums.AirConditioning.OnlyHeating:
                    pVentilation = pHeating = true;
                    pCooling = false;
                    return;
                case P2Enums.AirConditioning.OnlyCooling:
                    pVentilation = pCooling = true;
                    pHeating = false;
                    return;
                // Any value not named above, including an undefined number cast to the enum,
                // yields all three flags true.
                default:
                    pVentilation = pHeating = pCooling = true;
                    return;
            }
        }
    }
}
