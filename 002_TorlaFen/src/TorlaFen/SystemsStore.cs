/*
 * Holds, for one run, per-month result accumulators for three groups of system quantities (the
 * Qh/Wh, Qc/Wc and Qw/Ww fields) together with a set of plain float totals and factors. The
 * monthly fields are P0MonthlyValue objects that outside code fills, and AddUp then has each of
 * them run its own AddUp. The float fields are only stored here: nothing in this class reads or
 * writes them after they start at zero, so callers must set them before any output code reads
 * them.
 */
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;


namespace TorlaFen
{
    /// <summary>
    /// There is no constructor logic; every field is set by its initializer, so a new store is
    /// ready to fill as soon as it is created.
    /// </summary>
    public class SystemsStore
    {

        /*
         * "Кинетические" результаты прогона -- запасы тепла в системах
         */
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qh_ce = new P0MonthlyValue();
        /// <summary>
        /// Each monthly field gets its own new P0MonthlyValue at construction, so none is null
        /// unless a caller assigns null, and no two fields share one object.
        /// </summary>
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qh_I_ce = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qh_ce_aux = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qh_d = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qh_I_d = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qh_d_aux = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qh_s = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qh_I_s = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qh_s_aux = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qh_outg = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qh_sol = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qh_g = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qh_I_g = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qh_g_aux = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qh_f = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Wh_f = new P0MonthlyValue();
        /// <summary>
        /// The Qc group has members with no counterpart in the Qh group (Qc_f_prod, Qc_f_aux, Qc_p,
        /// Wc_p). Any field added to any group must also be added to AddUp, or it will be left out
        /// of the totals.
        /// </summary>
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qc_ce = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qc_d = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qc_s = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qc_g = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qc_outg = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qc_f = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qc_f_prod = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qc_ce_aux = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qc_d_aux = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qc_s_aux = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qc_g_aux = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qc_f_aux = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qc_p = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Wc_p = new P0MonthlyValue();
        /// <summary>
        /// The Qw group follows the Qh group except that it has no ce entries.
        /// </summary>
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qw_d = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qw_I_d = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qw_d_aux = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qw_s = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qw_I_s = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qw_s_aux = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qw_outg = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qw_sol = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qw_g = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qw_I_g = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qw_g_aux = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Qw_f = new P0MonthlyValue();
        public DIN18599DataModel.P0GeneralModel.P0MonthlyValue Ww_f = new P0MonthlyValue();
        /*
         * Для шаблонов вывода подов (MZ_010) нужны просуммированные по месяцам и по бытовому ГВС переменные QI
         */
        public float QI_w_d = 0.0F;
        /// <summary>
        /// These sums are written from outside; AddUp does not derive them from Qw_d, Qw_s or
        /// Qw_sol.
        /// </summary>
        public float QI_w_s = 0.0F;
        public float Qw_sol_aux = 0.0F;
        public float Qw_sol_con = 0.0F;

        /*
         * Для шаблонов вывода подов (MZ_DAPP_04) нужны просуммированные по месяцам переменные QI и вспомогательное отопл.
         */
        public float QI_h_ce = 0.0F;
        /// <summary>
        /// Like the Qw sums, these are set by callers and are independent of the monthly Qh fields
        /// of similar name.
        /// </summary>
        public float QI_h_d = 0.0F;
        public float QI_s_d = 0.0F;
        public float Qh_sol_aux = 0.0F;
        public float Qh_sol_con = 0.0F;
        public float QI_h_g = 0.0F;
        public float QI_w_g = 0.0F;
        public float QI_rv_g = 0.0F;
        public float Qrv_a_aux = 0.0F;
        public float QI_rv_d = 0.0F;
        public float P_h_n = 0.0F;
        public float P_w_n = 0.0F;

        /// <summary>
        /// Like the totals above, these start at 0.0F and this class never changes them.
        /// </summary>
        public float fLh_V = 0.0F;
        public float fLh_S = 0.0F;
        public float fLh_A = 0.0F;
        public float fLw_V = 0.0F;
        public float fLw_S = 0.0F;
        public float fLw_A = 0.0F;

        public float fP_1 = 0.0F;

        /// <summary>
        /// Calls AddUp on all 43 monthly fields, 16 in the Qh group, 14 in the Qc group and 13 in
        /// the Qw group, and leaves every float field untouched. What each call computes is decided
        /// inside P0MonthlyValue, not here.
        /// </summary>
        public void AddUp()
        {
            Qh_ce.AddUp();
            Qh_I_ce.AddUp();
            Qh_ce_aux.AddUp();
            Qh_d.AddUp();
            Qh_I_d.AddUp();
            Qh_d_aux.AddUp();
            Qh_s.AddUp();
            Qh_I_s.AddUp();
            Qh_s_aux.AddUp();
            Qh_outg.AddUp();
            Qh_sol.AddUp();
            Qh_g.AddUp();
            Qh_I_g.AddUp();
            Qh_g_aux.AddUp();
            Qh_f.AddUp();
            Wh_f.AddUp();
            // The cooling block starts here and covers the same 14 fields that are declared for
            // the Qc group.
            Qc_ce.AddUp();
            Qc_d.AddUp();
            Qc_s.AddUp();
            Qc_g.AddUp();
            Qc_outg.AddUp();
            Qc_f.AddUp();
            Qc_f_prod.AddUp();
            // Qc_p and Wc_p are handled before the cooling aux fields, which differs from their
            // declaration order. The set covered is still the full group.
            Qc_p.AddUp();
            Wc_p.AddUp();
            Qc_ce_aux.AddUp();
            Qc_d_aux.AddUp();
            Qc_s_aux.AddUp();
            Qc_g_aux.AddUp();
            Qc_f_aux.AddUp();
            Qw_d.AddUp();
            Qw_I_d.AddUp();
            Qw_d_aux.AddUp();
            Qw_s.AddUp();
            Qw_I_s.AddUp();
            Qw_s_aux.AddUp();
            Qw_outg.AddUp();
            Qw_sol.AddUp();
            Qw_g.AddUp();
            Qw_I_g.AddUp();
            Qw_g_aux.AddUp();
            // Ww_f is the last field of the Qw group, so once this line runs every monthly field
            // has been processed.
            Qw_f.AddUp();
            Ww_f.AddUp();
        }
    }
}
