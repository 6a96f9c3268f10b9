using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions
{
    /// <summary>
    /// One occupancy level (low, medium, high) of a user profile: the daily internal gains per
    /// area from persons and from work equipment, and the area per person.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P10PeopleDensityAndInternalGains : P0BaseClass
    {
        public P10PeopleDensityAndInternalGains()
        {
        }

        public P10PeopleDensityAndInternalGains(string pID, float pq_I_p, float pq_I_fac, float pAreaPerPerson)
            : base(pID, pID)
        {
            fq_I_p = pq_I_p;
            fq_I_fac = pq_I_fac;
            fAreaPerPerson = pAreaPerPerson;
        }

        public float fq_I_p { get; set; }
        public float fq_I_fac { get; set; }
        public float fAreaPerPerson { get; set; }
    }
}
