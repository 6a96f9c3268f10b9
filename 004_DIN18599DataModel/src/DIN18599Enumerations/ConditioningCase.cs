/*
 * Names four conditioning cases, valued 0 to 3 in declaration order; NotConditioned is 2.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599Enumerations
{
    public enum ConditioningCase
    {
        Conditioned_Cooling_NoVitalizedVentilation,
        Conditioned_Cooling_VitalizedVentilation,
        NotConditioned,
        NotConditioned_Cooling_VitalizedVentilation,
    }
}
