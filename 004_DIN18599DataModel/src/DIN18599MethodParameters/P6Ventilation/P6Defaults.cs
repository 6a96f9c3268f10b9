/*
 * Holds three editable float defaults, initialised to 21.0, 0.40 and 0.35, behind plain get/set
 * properties that do no checking. P6MethodParameters creates one instance per object and exposes
 * it through its Defaults property, which can also swap in another instance.
 */
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599MethodParameters.P6Ventilation
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class P6Defaults
    {
        #region Sheet general

        private float m_ftheta_ex = 21.0f;
        private float m_fn_mech = 0.40f;
        private float m_fn_mech_demand_depending = 0.35f;

        #endregion
        #region properties
        public float ftheta_ex
        {
            get { return m_ftheta_ex; }
            set { m_ftheta_ex = value; }
        }
        public float fn_mech
        {
            get { return m_fn_mech; }
            set { m_fn_mech = value; }
        }
        public float fn_mech_demand_depending
        {
            get { return m_fn_mech_demand_depending; }
            set { m_fn_mech_demand_depending = value; }
        }

        #endregion
        #region constructors
        public P6Defaults()
        {
        }
        #endregion
    }
}
