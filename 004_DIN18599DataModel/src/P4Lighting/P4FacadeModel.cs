/*
 * Three facade models, valued 0 to 2 by declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P4Lighting
{
    public enum P4FacadeModel
    {
        P4FacadeModelAnalytical,
        P4FacadeModelDetailed,
        P4FacadeModelTabular,
    }
}
