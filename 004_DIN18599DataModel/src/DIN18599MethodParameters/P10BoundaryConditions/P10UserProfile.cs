/*
 * Holds one usage profile's boundary conditions: daily and yearly schedule times, heating and
 * cooling setpoints, outside air flow rates, internal gains for three occupancy densities,
 * daylighting values and residential figures, plus a block of helper values. Constructors and the
 * deserializing constructor fill the fields. Then two private checks derive the stored
 * conditioning case and the basis of the minimum outside air flow, and the setters of their inputs
 * run them again. One shared flag, m_bIsStandardProfile, is derived from the object ID by
 * CheckIfStandardProfile; while it is set, most setters silently drop the values written to them.
 * All three clone methods go through the copy constructor. Serialization writes a version number
 * next to the named values, and reading uses that number to give defaults for keys that older
 * streams lack.
 */
namespace DIN18599DataModel.DIN18599MethodParameters.P10BoundaryConditions {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using DIN18599DataModel.P0GeneralModel;
    using DIN18599DataModel.DIN18599Utilities;
    using DIN18599DataModel.DIN18599Enumerations;

    // Benutzerprofil:
    #region Benutzerprofil

    // definiert die Benutzungsrandbedingungen von im "P3ZonesAndSegmentation.P3UsageZone" verwendeten P10_UserProfilen
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class P10UserProfile : P0BaseClass, ISerializable, ICloneable {
        #region Variablen

        /// <summary>
        /// Version written under "m_SerVersionP10UserProfile" by GetObjectData. The deserializing
        /// constructor compares the stored number with thresholds from 20000 up to 49971 to decide
        /// which later keys exist. Raising it only makes sense together with a new version-gated
        /// read in that constructor and a matching AddValue, otherwise newer streams would claim
        /// keys they do not contain.
        /// </summary>
        private int m_iSerVersionID = 49971;
        // DIN4108-2
        private float m_fBegin_nutz_d;
        private float m_fEnd_nutz_d;
        private float m_ft_nutz_d;
        private float m_fd_nutz_a;
        private float m_ft_day;
        private float m_ft_night;
        // DIN4701-10/-1
        // ventilation
        private float m_fBegin_v_op_d;
        private float m_fEnd_v_op_d;
        private float m_ft_v_op_d;
        private float m_fd_op_a;
        // heating
        private float m_fBegin_h_op_d;
        private float m_fEnd_h_op_d;
        private float m_ft_h_op_d;
        // operation application
        private short m_enumPossibleConditioning;
        /// <summary>
        /// The defaults of 21 and 24 last only for the parameterless and the ID/name constructors,
        /// since every other constructor overwrites both setpoints. The heating minimum defaults to
        /// 0, so a default object would count as not conditioned once
        /// CheckForPossibleConditioningStep runs, because that check needs the minimum above
        /// 0.0001.
        /// </summary>
        private float m_ftheta_i_h_setpoint = 21f;
        private float m_ftheta_i_c_setpoint = 24f;
        private float m_ftheta_i_h_min;
        private float m_ftheta_i_c_max;
        /// <summary>
        /// Serialized under "m_ftheta_i_c_max_Alternative", without the v of the field name.
        /// Streams older than version 20000 have no such key and set it to 0. No setter reruns the
        /// conditioning check for it.
        /// </summary>
        private float mv_ftheta_i_c_max_Alternative;
        private float m_fdelta_theta_i_NA;
        /// <summary>
        /// Holds a HumidificationRequirement member as a short. Constructors with a string
        /// parameter parse the member name, constructors with a short store the number as given,
        /// and the public setter stores any short.
        /// </summary>
        private short m_enumHumidificationRequirement;
        // minimal external air flow rate
        private float m_fV_dot_a;
        /// <summary>
        /// Derived MinimumExternalAirFlowCouldBeBasedOnCase code. It is recomputed from the people
        /// and area flow rates and is not serialized, so reading a stream always recomputes it. Its
        /// public setter discards values.
        /// </summary>
        private short m_enumMinimumExternalAirFlowCouldBeBasedOn;
        private float m_fV_dot_a_people;
        private float m_fV_dot_a_area;
        /// <summary>
        /// Serialized under the key "m_fV_dot_a_area_Alternative", without the v of the field name.
        /// It does not feed the air flow basis check.
        /// </summary>
        private float mv_fV_dot_a_area_Alternative;
        private float m_fV_dot_a_mech_min_experience;
        private float m_fV_dot_a_mech_max_experience;
        private float m_fV_dot_a_mech_min_onlyAir_experience;
        private float m_fV_dot_a_mech_max_onlyAir_experience;
        private float m_fE_m;
        private float m_fE_m_Alternative;
        private float m_fh_Ne;
        private float m_fk_A;
        private float m_fC_A_m;
        private float m_fk;
        private float m_fF_t_n;
        private float m_fq_I_p;
        private float m_fq_I_fac;
        private float m_fq_I_fac_Alternative;
        // DIN18599-2 - Internal generated heat
        private P10PeopleDensityAndInternalGains m_OccupancyDensityLow = new P10PeopleDensityAndInternalGains();
        private P10PeopleDensityAndInternalGains m_OccupancyDensityMedium = new P10PeopleDensityAndInternalGains();
        private P10PeopleDensityAndInternalGains m_OccupancyDensityHigh = new P10PeopleDensityAndInternalGains();
        // DIN18599-10 - Operation hours
        private float m_fFullOperatingHoursPeople;
        private float m_fFullOperatingHoursFacilities;
        // DIN18599 - Daylighting
        private float m_fF_v;
        private float m_fk_2;
        private short m_sCharacteristic_Value_Table_for_P7;
        /// <summary>
        /// Defaults to true. The shorter full constructors set it to false, the longer ones take
        /// the parameter, and streams below version 20013 restore true.
        /// </summary>
        private bool m_bIsNonResidential = true;
        private float ma_TB;
        private float mq_w_b;
        private float mn_nutz;
        private float mn_nutz_demand_depending;
        private float mn_mech;
        private float mn_mech_demand_depending;
        /// <summary>
        /// Serialized under a different key in streams below version 20112; the deserializing
        /// constructor reads the older key for those.
        /// </summary>
        private bool m_UseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse;
        // helper data
        private int m_iReferenceCount;
        /// <summary>
        /// Guard flag for most public setters. It is true only when the object ID is one of the
        /// literal IDs listed in CheckIfStandardProfile, or while a copied or deserialized value is
        /// still in place.
        /// </summary>
        private bool m_bIsStandardProfile;
        /// <summary>
        /// Start of the helper block. These fields have unguarded setters, so they stay writable on
        /// standard profiles. Older streams leave them at their defaults because they are read only
        /// from certain versions on.
        /// </summary>
        private short m_enumPossibleModeDemandControlledVentilation;
        private float m_fV_dot_a_Geb;
        private float m_fC_RLT;
        private float m_fF_RLT;
        /// <summary>
        /// Four zeros by default. Streams from version 30045 on replace it with the stored array,
        /// which then has whatever length was saved.
        /// </summary>
        private float[] m_DeltaTheta_EMS = new float[4];
        /// <summary>
        /// Four ones by default. It is replaced like the array above from version 30045 on, and the
        /// copy constructor shares the same array instance.
        /// </summary>
        private float[] m_f_adapt = new float[] { 1f, 1f, 1f, 1f };
        /// <summary>
        /// Exposed as fq_el_b and stored under "m_fq_el_b". It is read only from streams of version
        /// 49970 or later, else it stays 0.
        /// </summary>
        private float m_q_el_b_fac;
        /// <summary>
        /// Exposed as fk_VB and stored under "m_fk_VB". It is read only from version 49971 on,
        /// which is also the version this class writes.
        /// </summary>
        private float m_k_VB;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Leaves every field at its initializer and the derived codes at 0, because neither check
        /// method runs. m_bIsStandardProfile is false, so all guarded setters accept values.
        /// </summary>
        public P10UserProfile() {
        }

        /// <summary>
        /// Assigns the ID field directly instead of using strObjectID, so CheckIfStandardProfile
        /// does not run. Even a listed standard ID gives an editable profile until the ID is set
        /// again through the property. The derived conditioning and air flow codes stay 0.
        /// </summary>
        public P10UserProfile(string pID, string pName) {
            this.m_strObjectID = pID;
            this.m_strName = pName;
            this.m_iReferenceCount = 0;
        }

        /// <summary>
        /// Full constructor taking the humidification requirement as a member name. The parameter
        /// order does not follow the field order (pV_dot_a, pq_I_p and the alternatives come near
        /// the end), so positional callers must follow this signature. The residential fields are
        /// fixed: non-residential false, the numeric values 0 and the use-total flag true.
        /// </summary>
        public P10UserProfile(
            string pObjectID,
            string pName,
            float pBegin_nutz_d,
            float pEnd_nutz_d,
            float pt_nutz_d,
            float pd_nutz_a,
            float pt_day,
            float pt_night,
            float pBegin_v_op_d,
            float pEnd_v_op_d,
            float pt_v_op_d,
            float pd_op_a,
            float pBegin_h_op_d,
            float pEnd_h_op_d,
            float pt_h_op_d,
            float ptheta_i_h_setpoint,
            float ptheta_i_c_setpoint,
            float ptheta_i_h_min,
            float ptheta_i_c_max,
            float pdelta_theta_i_NA,
            string pType_humidification_req,
            float pV_dot_a_people,
            float pV_dot_a_area,
            float pV_dot_a_area_Alternative,
            float pV_dot_a_mech_min_experience,
            float pV_dot_a_mech_max_experience,
            float pV_dot_a_mech_min_onlyAir_experience,
            float pV_dot_a_mech_max_onlyAir_experience,
            float pE_m,
            float pE_m_Alternative,
            float ph_Ne,
            float pk_A,
            float pC_A_m,
            float pk,
            float pF_t_n,
            P10PeopleDensityAndInternalGains pOccupancyDensityLow,
            P10PeopleDensityAndInternalGains pOccupancyDensityMedium,
            P10PeopleDensityAndInternalGains pOccupancyDensityHigh,
            float pFullOperatingHoursPeople,
            float pFullOperatingHoursFacilities,
            float pF_v,
            float pk_2,
            short pCharacteristic_Value_Table_for_P7,
            float pV_dot_a,
            float pq_I_p,
            float pq_I_fac,
            float ptheta_i_c_max_Alternative,
            float pq_I_fac_Alternative) {
                // object data
                this.m_strObjectID = pObjectID;
                this.m_strName = pName;
                // DIN4108-2
                this.m_fBegin_nutz_d = pBegin_nutz_d;
                this.m_fEnd_nutz_d = pEnd_nutz_d;
                this.m_ft_nutz_d = pt_nutz_d;
                this.m_fd_nutz_a = pd_nutz_a;
                this.m_ft_day = pt_day;
                this.m_ft_night = pt_night;
                // DIN4701-10/-1
                // ventilation
                this.m_fBegin_v_op_d = pBegin_v_op_d;
                this.m_fEnd_v_op_d = pEnd_v_op_d;
                this.m_ft_v_op_d = pt_v_op_d;
                this.m_fd_op_a = pd_op_a;
                // heating
                this.m_fBegin_h_op_d = pBegin_h_op_d;
                this.m_fEnd_h_op_d = pEnd_h_op_d;
                this.m_ft_h_op_d = pt_h_op_d;
                // operation application
                this.m_ftheta_i_h_setpoint = ptheta_i_h_setpoint;
                this.m_ftheta_i_c_setpoint = ptheta_i_c_setpoint;
                this.m_ftheta_i_h_min = ptheta_i_h_min;
                this.m_ftheta_i_c_max = ptheta_i_c_max;
                this.mv_ftheta_i_c_max_Alternative = ptheta_i_c_max_Alternative;
                this.m_fdelta_theta_i_NA = pdelta_theta_i_NA;
                // Enum.Parse matches the name case-sensitively and also accepts a numeric string,
                // even one that names no member. An unknown name throws ArgumentException and null
                // throws ArgumentNullException, so construction stops there. The parsed member is
                // then narrowed to short.
                this.m_enumHumidificationRequirement = (short)(DIN18599Enumerations.P3Enums.HumidificationRequirement)Enum.Parse(typeof(DIN18599Enumerations.P3Enums.HumidificationRequirement), pType_humidification_req);
                // minimal external air flow rate
                this.m_fV_dot_a_people = pV_dot_a_people;
                this.m_fV_dot_a_area = pV_dot_a_area;
                this.mv_fV_dot_a_area_Alternative = pV_dot_a_area_Alternative;
                this.m_fV_dot_a_mech_min_experience = pV_dot_a_mech_min_experience;
                this.m_fV_dot_a_mech_max_experience = pV_dot_a_mech_max_experience;
                this.m_fV_dot_a_mech_min_onlyAir_experience = pV_dot_a_mech_min_onlyAir_experience;
                this.m_fV_dot_a_mech_max_onlyAir_experience = pV_dot_a_mech_max_onlyAir_experience;
                this.m_fE_m = pE_m;
                this.m_fE_m_Alternative = pE_m_Alternative;
                this.m_fh_Ne = ph_Ne;
                this.m_fk_A = pk_A;
                this.m_fC_A_m = pC_A_m;
                this.m_fk = pk;
                this.m_fF_t_n = pF_t_n;
                // DIN18599-2 - Internal generated heat
                this.m_OccupancyDensityLow = pOccupancyDensityLow;
                this.m_OccupancyDensityMedium = pOccupancyDensityMedium;
                this.m_OccupancyDensityHigh = pOccupancyDensityHigh;
                // DIN18599-10 - Operation hours
                this.m_fFullOperatingHoursPeople = pFullOperatingHoursPeople;
                this.m_fFullOperatingHoursFacilities = pFullOperatingHoursFacilities;
                // DIN18599 - Daylighting
                this.m_fF_v = pF_v;
                this.m_fk_2 = pk_2;
                this.m_sCharacteristic_Value_Table_for_P7 = pCharacteristic_Value_Table_for_P7;
                this.m_fV_dot_a = pV_dot_a;
                this.m_fq_I_p = pq_I_p;
                this.m_fq_I_fac = pq_I_fac;
                // Written through the guarded property. This works because m_bIsStandardProfile is
                // still false by default in a constructor, so the value is stored.
                this.bIsNonResidential = false;
                this.ma_TB = 0;
                this.mq_w_b = 0;
                this.mn_nutz = 0;
                this.mn_nutz_demand_depending = 0;
                this.mn_mech = 0;
                this.mn_mech_demand_depending = 0;
                this.m_UseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse = true;
                this.m_fq_I_fac_Alternative = pq_I_fac_Alternative;

                // no reference count needed, because only creators are used

                this.m_iReferenceCount = 0;
                // Both checks run last because they read values assigned above. The conditioning
                // check reads both setpoints, the heating minimum, the cooling maximum and the
                // ventilation time; the basis check reads the people and area flow rates. Called
                // earlier, they would classify the profile from default values.
                this.CheckForPossibleConditioningStep();
                this.CheckForMinimumExternalAirFlowCouldBeBasedOn();
        }

        /// <summary>
        /// Same as the string variant, but takes the humidification requirement as a raw short.
        /// </summary>
        public P10UserProfile(
            string pObjectID,
            string pName,
            float pBegin_nutz_d,
            float pEnd_nutz_d,
            float pt_nutz_d,
            float pd_nutz_a,
            float pt_day,
            float pt_night,
            float pBegin_v_op_d,
            float pEnd_v_op_d,
            float pt_v_op_d,
            float pd_op_a,
            float pBegin_h_op_d,
            float pEnd_h_op_d,
            float pt_h_op_d,
            float ptheta_i_h_setpoint,
            float ptheta_i_c_setpoint,
            float ptheta_i_h_min,
            float ptheta_i_c_max,
            float pdelta_theta_i_NA,
            short pType_humidification_req,
            float pV_dot_a_people,
            float pV_dot_a_area,
            float pV_dot_a_area_Alternative,
            float pV_dot_a_mech_min_experience,
            float pV_dot_a_mech_max_experience,
            float pV_dot_a_mech_min_onlyAir_experience,
            float pV_dot_a_mech_max_onlyAir_experience,
            float pE_m,
            float pE_m_Alternative,
            float ph_Ne,
            float pk_A,
            float pC_A_m,
            float pk,
            float pF_t_n,
            P10PeopleDensityAndInternalGains pOccupancyDensityLow,
            P10PeopleDensityAndInternalGains pOccupancyDensityMedium,
            P10PeopleDensityAndInternalGains pOccupancyDensityHigh,
            float pFullOperatingHoursPeople,
            float pFullOperatingHoursFacilities,
            float pF_v,
            float pk_2,
            short pCharacteristic_Value_Table_for_P7,
            float pV_dot_a,
            float pq_I_p,
            float pq_I_fac,
            float ptheta_i_c_max_Alternative,
            float pq_I_fac_Alternative) {
                // object data
                this.m_strObjectID = pObjectID;
                this.m_strName = pName;
                // DIN4108-2
                this.m_fBegin_nutz_d = pBegin_nutz_d;
                this.m_fEnd_nutz_d = pEnd_nutz_d;
                this.m_ft_nutz_d = pt_nutz_d;
                this.m_fd_nutz_a = pd_nutz_a;
                this.m_ft_day = pt_day;
                this.m_ft_night = pt_night;
                // DIN4701-10/-1
                // ventilation
                this.m_fBegin_v_op_d = pBegin_v_op_d;
                this.m_fEnd_v_op_d = pEnd_v_op_d;
                this.m_ft_v_op_d = pt_v_op_d;
                this.m_fd_op_a = pd_op_a;
                // heating
                this.m_fBegin_h_op_d = pBegin_h_op_d;
                this.m_fEnd_h_op_d = pEnd_h_op_d;
                this.m_ft_h_op_d = pt_h_op_d;
                // operation application
                this.m_ftheta_i_h_setpoint = ptheta_i_h_setpoint;
                this.m_ftheta_i_c_setpoint = ptheta_i_c_setpoint;
                this.m_ftheta_i_h_min = ptheta_i_h_min;
                this.m_ftheta_i_c_max = ptheta_i_c_max;
                this.mv_ftheta_i_c_max_Alternative = ptheta_i_c_max_Alternative;
                this.m_fdelta_theta_i_NA = pdelta_theta_i_NA;
                // Stored unchanged, with no check that the number is a defined
                // HumidificationRequirement member.
                this.m_enumHumidificationRequirement = pType_humidification_req;
                // minimal external air flow rate
                this.m_fV_dot_a_people = pV_dot_a_people;
                this.m_fV_dot_a_area = pV_dot_a_area;
                this.mv_fV_dot_a_area_Alternative = pV_dot_a_area_Alternative;
                this.m_fV_dot_a_mech_min_experience = pV_dot_a_mech_min_experience;
                this.m_fV_dot_a_mech_max_experience = pV_dot_a_mech_max_experience;
                this.m_fV_dot_a_mech_min_onlyAir_experience = pV_dot_a_mech_min_onlyAir_experience;
                this.m_fV_dot_a_mech_max_onlyAir_experience = pV_dot_a_mech_max_onlyAir_experience;
                this.m_fE_m = pE_m;
                this.m_fE_m_Alternative = pE_m_Alternative;
                this.m_fh_Ne = ph_Ne;
                this.m_fk_A = pk_A;
                this.m_fC_A_m = pC_A_m;
                this.m_fk = pk;
                this.m_fF_t_n = pF_t_n;
                // DIN18599-2 - Internal generated heat
                this.m_OccupancyDensityLow = pOccupancyDensityLow;
                this.m_OccupancyDensityMedium = pOccupancyDensityMedium;
                this.m_OccupancyDensityHigh = pOccupancyDensityHigh;
                // DIN18599-10 - Operation hours
                this.m_fFullOperatingHoursPeople = pFullOperatingHoursPeople;
                this.m_fFullOperatingHoursFacilities = pFullOperatingHoursFacilities;
                // DIN18599 - Daylighting
                this.m_fF_v = pF_v;
                this.m_fk_2 = pk_2;
                this.m_sCharacteristic_Value_Table_for_P7 = pCharacteristic_Value_Table_for_P7;
                this.m_fV_dot_a = pV_dot_a;
                this.m_fq_I_p = pq_I_p;
                this.m_fq_I_fac = pq_I_fac;
                this.m_fq_I_fac_Alternative = pq_I_fac_Alternative;
                this.bIsNonResidential = false;
                this.ma_TB = 0;
                this.mq_w_b = 0;
                this.mn_nutz = 0;
                this.mn_nutz_demand_depending = 0;
                this.mn_mech = 0;
                this.mn_mech_demand_depending = 0;
                this.m_UseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse = true;
                this.m_fq_I_fac_Alternative = pq_I_fac_Alternative;

                // no reference count needed, because only creators are used

                this.m_iReferenceCount = 0;
                this.CheckForPossibleConditioningStep();
                this.CheckForMinimumExternalAirFlowCouldBeBasedOn();
        }

        /// <summary>
        /// Full constructor that also takes the residential values and the use-total flag instead
        /// of fixing them. The humidification requirement is parsed from its member name, so the
        /// same exceptions as the shorter string variant apply.
        /// </summary>
        public P10UserProfile(
            string pObjectID,
            string pName,
            float pBegin_nutz_d,
            float pEnd_nutz_d,
            float pt_nutz_d,
            float pd_nutz_a,
            float pt_day,
            float pt_night,
            float pBegin_v_op_d,
            float pEnd_v_op_d,
            float pt_v_op_d,
            float pd_op_a,
            float pBegin_h_op_d,
            float pEnd_h_op_d,
            float pt_h_op_d,
            float ptheta_i_h_setpoint,
            float ptheta_i_c_setpoint,
            float ptheta_i_h_min,
            float ptheta_i_c_max,
            float pdelta_theta_i_NA,
            string pType_humidification_req,
            float pV_dot_a_people,
            float pV_dot_a_area,
            float pV_dot_a_area_Alternative,
            float pV_dot_a_mech_min_experience,
            float pV_dot_a_mech_max_experience,
            float pV_dot_a_mech_min_onlyAir_experience,
            float pV_dot_a_mech_max_onlyAir_experience,
            float pE_m,
            float pE_m_Alternative,
            float ph_Ne,
            float pk_A,
            float pC_A_m,
            float pk,
            float pF_t_n,
            P10PeopleDensityAndInternalGains pOccupancyDensityLow,
            P10PeopleDensityAndInternalGains pOccupancyDensityMedium,
            P10PeopleDensityAndInternalGains pOccupancyDensityHigh,
            float pFullOperatingHoursPeople,
            float pFullOperatingHoursFacilities,
            float pF_v,
            float pk_2,
            short pCharacteristic_Value_Table_for_P7,
            float pV_dot_a,
            float pq_I_p,
            float pq_I_fac,
            float ptheta_i_c_max_Alternative, 
            float pq_I_fac_Alternative, 
            bool psNonResidential,
            float pa_TB,
            float pq_w_b,
            float pn_nutz,
            float pn_nutz_demand_depending,
            float pn_mech,
            float pn_mech_demand_depending,
            bool pUseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse) {
                // object data
                this.m_strObjectID = pObjectID;
                this.m_strName = pName;
                // DIN4108-2
                this.m_fBegin_nutz_d = pBegin_nutz_d;
                this.m_fEnd_nutz_d = pEnd_nutz_d;
                this.m_ft_nutz_d = pt_nutz_d;
                this.m_fd_nutz_a = pd_nutz_a;
                this.m_ft_day = pt_day;
                this.m_ft_night = pt_night;
                // DIN4701-10/-1
                // ventilation
                this.m_fBegin_v_op_d = pBegin_v_op_d;
                this.m_fEnd_v_op_d = pEnd_v_op_d;
                this.m_ft_v_op_d = pt_v_op_d;
                this.m_fd_op_a = pd_op_a;
                // heating
                this.m_fBegin_h_op_d = pBegin_h_op_d;
                this.m_fEnd_h_op_d = pEnd_h_op_d;
                this.m_ft_h_op_d = pt_h_op_d;
                // operation application
                this.m_ftheta_i_h_setpoint = ptheta_i_h_setpoint;
                this.m_ftheta_i_c_setpoint = ptheta_i_c_setpoint;
                this.m_ftheta_i_h_min = ptheta_i_h_min;
                this.m_ftheta_i_c_max = ptheta_i_c_max;
                this.mv_ftheta_i_c_max_Alternative = ptheta_i_c_max_Alternative;
                this.m_fdelta_theta_i_NA = pdelta_theta_i_NA;
                // Same parsing as in the shorter constructor. A name that fails here stops
                // construction before the residential values are assigned.
                this.m_enumHumidificationRequirement = (short)(DIN18599Enumerations.P3Enums.HumidificationRequirement)Enum.Parse(typeof(DIN18599Enumerations.P3Enums.HumidificationRequirement), pType_humidification_req);
                // minimal external air flow rate
                this.m_fV_dot_a_people = pV_dot_a_people;
                this.m_fV_dot_a_area = pV_dot_a_area;
                this.mv_fV_dot_a_area_Alternative = pV_dot_a_area_Alternative;
                this.m_fV_dot_a_mech_min_experience = pV_dot_a_mech_min_experience;
                this.m_fV_dot_a_mech_max_experience = pV_dot_a_mech_max_experience;
                this.m_fV_dot_a_mech_min_onlyAir_experience = pV_dot_a_mech_min_onlyAir_experience;
                this.m_fV_dot_a_mech_max_onlyAir_experience = pV_dot_a_mech_max_onlyAir_experience;
                this.m_fE_m = pE_m;
                this.m_fE_m_Alternative = pE_m_Alternative;
                this.m_fh_Ne = ph_Ne;
                this.m_fk_A = pk_A;
                this.m_fC_A_m = pC_A_m;
                this.m_fk = pk;
                this.m_fF_t_n = pF_t_n;
                // DIN18599-2 - Internal generated heat
                this.m_OccupancyDensityLow = pOccupancyDensityLow;
                this.m_OccupancyDensityMedium = pOccupancyDensityMedium;
                this.m_OccupancyDensityHigh = pOccupancyDensityHigh;
                // DIN18599-10 - Operation hours
                this.m_fFullOperatingHoursPeople = pFullOperatingHoursPeople;
                this.m_fFullOperatingHoursFacilities = pFullOperatingHoursFacilities;
                // DIN18599 - Daylighting
                this.m_fF_v = pF_v;
                this.m_fk_2 = pk_2;
                this.m_sCharacteristic_Value_Table_for_P7 = pCharacteristic_Value_Table_for_P7;
                this.m_fV_dot_a = pV_dot_a;
                this.m_fq_I_p = pq_I_p;
                this.m_fq_I_fac = pq_I_fac;
                this.m_fq_I_fac_Alternative = pq_I_fac_Alternative; 
                
                // Goes through the guarded property. The flag is still false during construction,
                // so psNonResidential is stored whatever the ID.
                this.bIsNonResidential = psNonResidential;
                this.ma_TB = pa_TB;
                this.mq_w_b = pq_w_b;
                this.mn_nutz = pn_nutz;
                this.mn_nutz_demand_depending = pn_nutz_demand_depending;
                this.mn_mech = pn_mech;
                this.mn_mech_demand_depending = pn_mech_demand_depending;
                this.m_UseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse = pUseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse;
       
                // no reference count needed, because only creators are used

                this.m_iReferenceCount = 0;
                this.CheckForPossibleConditioningStep();
                this.CheckForMinimumExternalAirFlowCouldBeBasedOn();
        }

        /// <summary>
        /// Short-code twin of the constructor above: identical assignments, except that the
        /// humidification requirement is stored as the given number.
        /// </summary>
        public P10UserProfile(
            string pObjectID,
            string pName,
            float pBegin_nutz_d,
            float pEnd_nutz_d,
            float pt_nutz_d,
            float pd_nutz_a,
            float pt_day,
            float pt_night,
            float pBegin_v_op_d,
            float pEnd_v_op_d,
            float pt_v_op_d,
            float pd_op_a,
            float pBegin_h_op_d,
            float pEnd_h_op_d,
            float pt_h_op_d,
            float ptheta_i_h_setpoint,
            float ptheta_i_c_setpoint,
            float ptheta_i_h_min,
            float ptheta_i_c_max,
            float pdelta_theta_i_NA,
            short pType_humidification_req,
            float pV_dot_a_people,
            float pV_dot_a_area,
            float pV_dot_a_area_Alternative,
            float pV_dot_a_mech_min_experience,
            float pV_dot_a_mech_max_experience,
            float pV_dot_a_mech_min_onlyAir_experience,
            float pV_dot_a_mech_max_onlyAir_experience,
            float pE_m,
            float pE_m_Alternative,
            float ph_Ne,
            float pk_A,
            float pC_A_m,
            float pk,
            float pF_t_n,
            P10PeopleDensityAndInternalGains pOccupancyDensityLow,
            P10PeopleDensityAndInternalGains pOccupancyDensityMedium,
            P10PeopleDensityAndInternalGains pOccupancyDensityHigh,
            float pFullOperatingHoursPeople,
            float pFullOperatingHoursFacilities,
            float pF_v,
            float pk_2,
            short pCharacteristic_Value_Table_for_P7,
            float pV_dot_a,
            float pq_I_p,
            float pq_I_fac,
            float ptheta_i_c_max_Alternative,
            float pq_I_fac_Alternative, 
            bool psNonResidential,
            float pa_TB,
            float pq_w_b,
            float pn_nutz,
            float pn_nutz_demand_depending,
            float pn_mech,
            float pn_mech_demand_depending,
            bool pUseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse) {
                // object data
                this.m_strObjectID = pObjectID;
                this.m_strName = pName;
                // DIN4108-2
                this.m_fBegin_nutz_d = pBegin_nutz_d;
                this.m_fEnd_nutz_d = pEnd_nutz_d;
                this.m_ft_nutz_d = pt_nutz_d;
                this.m_fd_nutz_a = pd_nutz_a;
                this.m_ft_day = pt_day;
                this.m_ft_night = pt_night;
                // DIN4701-10/-1
                // ventilation
                this.m_fBegin_v_op_d = pBegin_v_op_d;
                this.m_fEnd_v_op_d = pEnd_v_op_d;
                this.m_ft_v_op_d = pt_v_op_d;
                this.m_fd_op_a = pd_op_a;
                // heating
                this.m_fBegin_h_op_d = pBegin_h_op_d;
                this.m_fEnd_h_op_d = pEnd_h_op_d;
                this.m_ft_h_op_d = pt_h_op_d;
                // operation application
                this.m_ftheta_i_h_setpoint = ptheta_i_h_setpoint;
                this.m_ftheta_i_c_setpoint = ptheta_i_c_setpoint;
                this.m_ftheta_i_h_min = ptheta_i_h_min;
                this.m_ftheta_i_c_max = ptheta_i_c_max;
                this.mv_ftheta_i_c_max_Alternative = ptheta_i_c_max_Alternative;
                this.m_fdelta_theta_i_NA = pdelta_theta_i_NA;
                // Stored unchanged, like in the other short-code constructor.
                this.m_enumHumidificationRequirement = pType_humidification_req;
                // minimal external air flow rate
                this.m_fV_dot_a_people = pV_dot_a_people;
                this.m_fV_dot_a_area = pV_dot_a_area;
                this.mv_fV_dot_a_area_Alternative = pV_dot_a_area_Alternative;
                this.m_fV_dot_a_mech_min_experience = pV_dot_a_mech_min_experience;
                this.m_fV_dot_a_mech_max_experience = pV_dot_a_mech_max_experience;
                this.m_fV_dot_a_mech_min_onlyAir_experience = pV_dot_a_mech_min_onlyAir_experience;
                this.m_fV_dot_a_mech_max_onlyAir_experience = pV_dot_a_mech_max_onlyAir_experience;
                this.m_fE_m = pE_m;
                this.m_fE_m_Alternative = pE_m_Alternative;
                this.m_fh_Ne = ph_Ne;
                this.m_fk_A = pk_A;
                this.m_fC_A_m = pC_A_m;
                this.m_fk = pk;
                this.m_fF_t_n = pF_t_n;
                // DIN18599-2 - Internal generated heat
                this.m_OccupancyDensityLow = pOccupancyDensityLow;
                this.m_OccupancyDensityMedium = pOccupancyDensityMedium;
                this.m_OccupancyDensityHigh = pOccupancyDensityHigh;
                // DIN18599-10 - Operation hours
                this.m_fFullOperatingHoursPeople = pFullOperatingHoursPeople;
                this.m_fFullOperatingHoursFacilities = pFullOperatingHoursFacilities;
                // DIN18599 - Daylighting
                this.m_fF_v = pF_v;
                this.m_fk_2 = pk_2;
                this.m_sCharacteristic_Value_Table_for_P7 = pCharacteristic_Value_Table_for_P7;
                this.m_fV_dot_a = pV_dot_a;
                this.m_fq_I_p = pq_I_p;
                this.m_fq_I_fac = pq_I_fac;
                this.m_fq_I_fac_Alternative = pq_I_fac_Alternative; 
                
                // Also stored through the guarded property, which accepts it because no
                // standard-profile check has run on this new object.
                this.bIsNonResidential = psNonResidential;
                this.ma_TB = pa_TB;
                this.mq_w_b = pq_w_b;
                this.mn_nutz = pn_nutz;
                this.mn_nutz_demand_depending = pn_nutz_demand_depending;
                this.mn_mech = pn_mech;
                this.mn_mech_demand_depending = pn_mech_demand_depending;

                this.m_UseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse = pUseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse;

                // no reference count needed, because only creators are used

                this.m_iReferenceCount = 0;
                this.CheckForPossibleConditioningStep();
                this.CheckForMinimumExternalAirFlowCouldBeBasedOn();
        }

        #endregion

        /// <summary>
        /// Base-class clone hook. Like Clone and CloneThis, it returns a new instance built by the
        /// copy constructor, typed as the base class.
        /// </summary>
        public override P0BaseClass CloneLeaf()
        {
            return new P10UserProfile(this);
        }

        #region Clone Methoden

        /// <summary>
        /// ICloneable entry point; returns object, so callers must cast back to P10UserProfile.
        /// </summary>
        public object Clone() {
            return new P10UserProfile(this);
        }

        /// <summary>
        /// Typed clone, so callers need no cast.
        /// </summary>
        public P10UserProfile CloneThis() {
            return new P10UserProfile(this);
        }

        /// <summary>
        /// Copies every field of this class from pExist. The ID and name are not assigned in this
        /// body, so the clone gets whatever the base copy constructor carries over. The derived
        /// conditioning and air flow codes and the standard-profile flag are copied as they are,
        /// not recomputed. A new field needs a line here, in the deserializing constructor and in
        /// GetObjectData.
        /// </summary>
        public P10UserProfile(P10UserProfile pExist) : base(pExist) {
            // --->>> NEEDS TO BE CHANGED WHENEVER THE DATA FIELDS ARE CHANGED!
            // object data
            // DIN4108-2
            this.m_fBegin_nutz_d = pExist.m_fBegin_nutz_d;
            this.m_fEnd_nutz_d = pExist.m_fEnd_nutz_d;
            this.m_ft_nutz_d = pExist.m_ft_nutz_d;
            this.m_fd_nutz_a = pExist.m_fd_nutz_a;
            this.m_ft_day = pExist.m_ft_day;
            this.m_ft_night = pExist.m_ft_night;
            // DIN4701-10/-1
            // ventilation
            this.m_fBegin_v_op_d = pExist.m_fBegin_v_op_d;
            this.m_fEnd_v_op_d = pExist.m_fEnd_v_op_d;
            this.m_ft_v_op_d = pExist.m_ft_v_op_d;
            this.m_fd_op_a = pExist.m_fd_op_a;
            // heating
            this.m_fBegin_h_op_d = pExist.m_fBegin_h_op_d;
            this.m_fEnd_h_op_d = pExist.m_fEnd_h_op_d;
            this.m_ft_h_op_d = pExist.m_ft_h_op_d;
            // operation application
            this.m_ftheta_i_h_setpoint = pExist.m_ftheta_i_h_setpoint;
            this.m_ftheta_i_c_setpoint = pExist.m_ftheta_i_c_setpoint;
            this.m_ftheta_i_h_min = pExist.m_ftheta_i_h_min;
            this.m_ftheta_i_c_max = pExist.m_ftheta_i_c_max;
            this.mv_ftheta_i_c_max_Alternative = pExist.mv_ftheta_i_c_max_Alternative;

            this.m_fdelta_theta_i_NA = pExist.m_fdelta_theta_i_NA;
            this.m_enumHumidificationRequirement = pExist.m_enumHumidificationRequirement;
            // Copied rather than derived; a clone of an object whose check never ran (ID/name
            // constructor) keeps the code 0.
            this.m_enumPossibleConditioning = pExist.m_enumPossibleConditioning;
            // minimal external air flow rate
            this.m_fV_dot_a = pExist.m_fV_dot_a;
            this.m_enumMinimumExternalAirFlowCouldBeBasedOn = pExist.m_enumMinimumExternalAirFlowCouldBeBasedOn;
            this.m_fV_dot_a_people = pExist.m_fV_dot_a_people;
            this.m_fV_dot_a_area = pExist.m_fV_dot_a_area;
            this.mv_fV_dot_a_area_Alternative = pExist.mv_fV_dot_a_area_Alternative;
            this.m_fV_dot_a_mech_min_experience = pExist.m_fV_dot_a_mech_min_experience;
            this.m_fV_dot_a_mech_max_experience = pExist.m_fV_dot_a_mech_max_experience;
            this.m_fV_dot_a_mech_min_onlyAir_experience = pExist.m_fV_dot_a_mech_min_onlyAir_experience;
            this.m_fV_dot_a_mech_max_onlyAir_experience = pExist.m_fV_dot_a_mech_max_onlyAir_experience;
            this.m_fE_m = pExist.m_fE_m;
            this.m_fE_m_Alternative = pExist.m_fE_m_Alternative;
            this.m_fh_Ne = pExist.m_fh_Ne;
            this.m_fk_A = pExist.m_fk_A;
            this.m_fC_A_m = pExist.m_fC_A_m;
            this.m_fk = pExist.m_fk;
            this.m_fF_t_n = pExist.m_fF_t_n;
            this.m_fq_I_p = pExist.m_fq_I_p;
            this.m_fq_I_fac = pExist.m_fq_I_fac;
            this.m_fq_I_fac_Alternative = pExist.m_fq_I_fac_Alternative;
            // DIN18599-2 - Internal generated heat
            this.m_OccupancyDensityLow = pExist.m_OccupancyDensityLow;
            this.m_OccupancyDensityMedium = pExist.m_OccupancyDensityMedium;
            this.m_OccupancyDensityHigh = pExist.m_OccupancyDensityHigh;
            // DIN18599-10 - Operation hours
            this.m_fFullOperatingHoursPeople = pExist.m_fFullOperatingHoursPeople;
            this.m_fFullOperatingHoursFacilities = pExist.m_fFullOperatingHoursFacilities;
            // DIN18599 - Daylighting
            this.m_fF_v = pExist.m_fF_v;
            this.m_fk_2 = pExist.m_fk_2;
            this.m_sCharacteristic_Value_Table_for_P7 = pExist.m_sCharacteristic_Value_Table_for_P7;
            // Written through the guarded property before m_bIsStandardProfile is copied further
            // down, while the new object's flag is still false. If the flag were copied first, a
            // clone of a standard profile would keep the default true here instead of the source
            // value.
            this.bIsNonResidential = pExist.bIsNonResidential;
            this.ma_TB = pExist.ma_TB;
            this.mq_w_b = pExist.mq_w_b;
            this.mn_nutz = pExist.mn_nutz;
            this.mn_nutz_demand_depending = pExist.mn_nutz_demand_depending;
            this.mn_mech = pExist.mn_mech;
            this.mn_mech_demand_depending = pExist.mn_mech_demand_depending;
            this.m_UseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse = pExist.m_UseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse;
            // helper data
            this.m_iReferenceCount = pExist.m_iReferenceCount;
            this.m_bIsStandardProfile = pExist.m_bIsStandardProfile;
            this.m_enumPossibleModeDemandControlledVentilation = pExist.m_enumPossibleModeDemandControlledVentilation;
            this.m_fV_dot_a_Geb = pExist.m_fV_dot_a_Geb;
            this.m_fC_RLT = pExist.m_fC_RLT;
            this.m_fF_RLT = pExist.m_fF_RLT;
            // Array reference copied, so clone and source share one array: changing an element
            // through either profile's DeltaTheta_EMS shows in both.
            this.m_DeltaTheta_EMS = pExist.m_DeltaTheta_EMS;
            // Also copies an array reference, through the unguarded f_adapt setter, so clone and
            // source share the same array.
            this.f_adapt = pExist.f_adapt;
            this.m_q_el_b_fac = pExist.m_q_el_b_fac;
            this.m_k_VB = pExist.m_k_VB;
            // <<<--- NEEDS TO BE CHANGED WHENEVER THE DATA FIELDS ARE CHANGED!
        }
        #endregion

        #region Eigenschaften bzw. Variablen

        /// <summary>
        /// Only the setter runs CheckIfStandardProfile. Setting a listed ID locks the guarded
        /// setters, and setting any other ID unlocks them. The ID itself is never guarded, so it
        /// can always be changed.
        /// </summary>
        public string strObjectID {
            get {return m_strObjectID;}
            set
            {
                m_strObjectID = value;
                CheckIfStandardProfile();
            }
        }

        /// <summary>
        /// On a standard profile the new name is dropped silently, with no exception. Callers can
        /// tell only by reading the value back.
        /// </summary>
        public string strName {
            get {return m_strName;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_strName = value;
                }
            }
        }

        /// <summary>
        /// This is the pattern of every guarded setter below: if m_bIsStandardProfile is true, the
        /// value is dropped without any signal and any follow-up check is skipped as well.
        /// </summary>
        public float fBegin_nutz_d {
            get {return m_fBegin_nutz_d;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_fBegin_nutz_d = value;
                }
            }
        }

        public float fEnd_nutz_d {
            get {return m_fEnd_nutz_d;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_fEnd_nutz_d = value;
                }
            }
        }

        public float ft_nutz_d {
            get {return m_ft_nutz_d;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_ft_nutz_d = value;
                }
            }
        }

        public float fd_nutz_a {
            get {return m_fd_nutz_a;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_fd_nutz_a = value;
                }
            }
        }

        public float ft_day {
            get {return m_ft_day;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_ft_day = value;
                }
            }
        }

        public float ft_night {
            get {return m_ft_night;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_ft_night = value;
                }
            }
        }

        public float fBegin_v_op_d {
            get {return m_fBegin_v_op_d;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_fBegin_v_op_d = value;
                }
            }
        }

        public float fEnd_v_op_d {
            get {return m_fEnd_v_op_d;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_fEnd_v_op_d = value;
                }
            }
        }

        /// <summary>
        /// The ventilation time is one of the three values tested for ventilation, so changing it
        /// recomputes the conditioning case. The other schedule setters leave that case alone.
        /// </summary>
        public float ft_v_op_d {
            get {return m_ft_v_op_d;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_ft_v_op_d = value;
                    this.CheckForPossibleConditioningStep();
                }
            }
        }

        public float fd_op_a {
            get {return m_fd_op_a;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_fd_op_a = value;
                }
            }
        }

        public float fBegin_h_op_d {
            get {return m_fBegin_h_op_d;}			
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_fBegin_h_op_d = value;
                }
            }
        }

        public float fEnd_h_op_d {
            get {return m_fEnd_h_op_d;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_fEnd_h_op_d = value;
                }
            }
        }

        public float ft_h_op_d {
            get {return m_ft_h_op_d;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_ft_h_op_d = value;
                }
            }
        }

        /// <summary>
        /// The setter has an empty body and discards every value. The field changes only when
        /// CheckForPossibleConditioningStep runs or when a copy is made.
        /// </summary>
        public short enumPossibleConditioning {
            get { return m_enumPossibleConditioning; }
            set { }
        }

        /// <summary>
        /// Setpoint writes rerun the conditioning check right away, so enumPossibleConditioning
        /// stays in step. On a standard profile neither the write nor the check happens.
        /// </summary>
        public float ftheta_i_h_setpoint {
            get {return m_ftheta_i_h_setpoint;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_ftheta_i_h_setpoint = value;
                    this.CheckForPossibleConditioningStep();
                }
            }
        }

        public float ftheta_i_c_setpoint {
            get {return m_ftheta_i_c_setpoint;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_ftheta_i_c_setpoint = value;
                    this.CheckForPossibleConditioningStep();
                }
            }
        }

        /// <summary>
        /// Example: setting 0 while the heating setpoint is 21 makes the check see the profile as
        /// not conditioned, because both values must be above 0.0001.
        /// </summary>
        public float ftheta_i_h_min {
            get {return m_ftheta_i_h_min;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_ftheta_i_h_min = value;
                    this.CheckForPossibleConditioningStep();
                }
            }
        }

        public float ftheta_i_c_max {
            get {return m_ftheta_i_c_max;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_ftheta_i_c_max = value;
                    this.CheckForPossibleConditioningStep();
                }
            }
        }

        /// <summary>
        /// Unlike the four setpoint setters above, this one does not rerun the conditioning check,
        /// which never reads the alternative value.
        /// </summary>
        public float ftheta_i_c_max_Alternative {
            get {return mv_ftheta_i_c_max_Alternative;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    mv_ftheta_i_c_max_Alternative = value;
                }
            }
        }

        public float fdelta_theta_i_NA {
            get {return m_fdelta_theta_i_NA;}
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_fdelta_theta_i_NA = value;
                }
            }
        }

        /// <summary>
        /// Accepts any short, including numbers that name no HumidificationRequirement member.
        /// </summary>
        public short enumHumidificationRequirement {
            get {return m_enumHumidificationRequirement;}
            set {
                if (m_bIsStandardProfile == false)
                {
                    m_enumHumidificationRequirement = value;
                }
            }
        }

        /// <summary>
        /// Does not rerun the air flow basis check, which ignores this value.
        /// </summary>
        public float fV_dot_a {
            get {return m_fV_dot_a;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fV_dot_a = value;
                }
            }
        }

        /// <summary>
        /// Discarding setter; the basis code is set only by
        /// CheckForMinimumExternalAirFlowCouldBeBasedOn or by copying.
        /// </summary>
        public short enumMinimumExternalAirFlowCouldBeBasedOn {
            get { return m_enumMinimumExternalAirFlowCouldBeBasedOn; }
            set { }
        }

        /// <summary>
        /// Reruns the basis check, so setting 0 here while the area rate is positive switches the
        /// code from Area_People to Area.
        /// </summary>
        public float fV_dot_a_people {
            get {return m_fV_dot_a_people;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fV_dot_a_people = value;
                    this.CheckForMinimumExternalAirFlowCouldBeBasedOn();
                }
            }
        }

        /// <summary>
        /// Reruns the basis check. Example: with a people rate of 0, setting 1.5 here moves the
        /// code from None to Area.
        /// </summary>
        public float fV_dot_a_area {
            get {return m_fV_dot_a_area;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fV_dot_a_area = value;
                    this.CheckForMinimumExternalAirFlowCouldBeBasedOn();
                }
            }
        }

        /// <summary>
        /// No basis check here; only the people and area rates take part in it.
        /// </summary>
        public float fV_dot_a_area_Alternative {
            get {return mv_fV_dot_a_area_Alternative;}
            set { if (m_bIsStandardProfile == false)
                {
                    mv_fV_dot_a_area_Alternative = value;
                }
            }
        }
                						
        public float fV_dot_a_mech_min_experience {
            get {return m_fV_dot_a_mech_min_experience;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fV_dot_a_mech_min_experience = value;
                }
            }
        }

        public float fV_dot_a_mech_max_experience {
            get {return m_fV_dot_a_mech_max_experience;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fV_dot_a_mech_max_experience = value;
                }
            }
        }

        public float fV_dot_a_mech_min_onlyAir_experience {
            get {return m_fV_dot_a_mech_min_onlyAir_experience;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fV_dot_a_mech_min_onlyAir_experience = value;
                }
            }
        }

        public float fV_dot_a_mech_max_onlyAir_experience {
            get {return m_fV_dot_a_mech_max_onlyAir_experience;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fV_dot_a_mech_max_onlyAir_experience = value;
                }
            }
        }

        public float fE_m {
            get {return m_fE_m;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fE_m = value;
                }
            }
        }

        public float fE_m_Alternative {
            get {return m_fE_m_Alternative;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fE_m_Alternative = value;
                }
            }
        }

        public float fh_Ne {
            get {return m_fh_Ne;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fh_Ne = value;
                }
				
            }
        }
                		
        public float fk_A {
            get {return m_fk_A;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fk_A = value;
                }
            }
        }

        public float fC_A_m {
            get {return m_fC_A_m;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fC_A_m = value;
                }
            }
        }

        public float fk {
            get {return m_fk;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fk = value;
                }
            }
        }

        public float fF_t_n {
            get {return m_fF_t_n;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fF_t_n = value;
                }
            }
        }

        public float fq_I_p {
            get {return m_fq_I_p;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fq_I_p = value;
                }
            }
        }

        public float fq_I_fac {
            get {return m_fq_I_fac;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fq_I_fac = value;
                }
            }
        }

        public float fq_I_fac_Alternative {
            get {return m_fq_I_fac_Alternative;}
            set { if (m_bIsStandardProfile == false)
                {
                    m_fq_I_fac_Alternative = value;
                }
            }
        }

        // DIN18599-2 - Internal generated heat
        public P10PeopleDensityAndInternalGains OccupancyDensityLow {
            // The setter accepts any value including null, and GetOccupancyDensity then returns
            // exactly what was stored for that density.
            get { return m_OccupancyDensityLow; }
            set { if (m_bIsStandardProfile == false)
                {
                    m_OccupancyDensityLow = value;
                }
            }
        }

        public P10PeopleDensityAndInternalGains OccupancyDensityMedium {
            get { return m_OccupancyDensityMedium; }
            set { if (m_bIsStandardProfile == false)
                {
                    m_OccupancyDensityMedium = value;
                }
            }
        }

        public P10PeopleDensityAndInternalGains OccupancyDensityHigh {
            get { return m_OccupancyDensityHigh; }
            set { if (m_bIsStandardProfile == false)
                {
                    m_OccupancyDensityHigh = value;
                }
            }
        }

		// DIN18599-10 - Operation hours
        public float fFullOperatingHoursPeople {
            get { return m_fFullOperatingHoursPeople; }
            set { if (m_bIsStandardProfile == false)
                {
                    m_fFullOperatingHoursPeople = value;
                }
            }
        }

        public float fFullOperatingHoursFacilities {
            get { return m_fFullOperatingHoursFacilities; }
            set { if (m_bIsStandardProfile == false)
                {
                    m_fFullOperatingHoursFacilities = value;
                }
            }
        }

        // DIN18599 - Daylighting 
        public float fF_v {
            get { return m_fF_v; }
            set { if (m_bIsStandardProfile == false)
                {
                    m_fF_v = value;
                }
            }
        }

        public float fk_2 {
            get { return m_fk_2; }
            set { if (m_bIsStandardProfile == false)
                {
                    m_fk_2 = value;
                }
            }
        }

        public short sCharacteristic_Value_Table_for_P7 {
            get { return m_sCharacteristic_Value_Table_for_P7; }
            set { if (m_bIsStandardProfile == false)
                {
                    m_sCharacteristic_Value_Table_for_P7 = value;
                }
            }
        }

        public bool bIsNonResidential
        {
            // The constructors, the copy constructor and the stream reader write through this
            // property. They depend on the guard being off at that moment, which holds because
            // m_bIsStandardProfile is assigned after them or not at all.
            get { return m_bIsNonResidential; }
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_bIsNonResidential = value;
                }
            }
        }

        public float fa_TB
        {
            get { return ma_TB; }
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    ma_TB = value;
                }
            }
        }

        public float fq_w_b
        {
            get { return mq_w_b; }
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    mq_w_b = value;
                }
            }
        }

        public float fn_nutz
        {
            get { return mn_nutz; }
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    mn_nutz = value;
                }
            }
        }

        public float fn_nutz_demand_depending
        {
            get { return mn_nutz_demand_depending; }
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    mn_nutz_demand_depending = value;
                }
            }
        }

        public float fn_mech
        {
            get { return mn_mech; }
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    mn_mech = value;
                }
            }
        }

        public float fn_mech_demand_depending
        {
            get { return mn_mech_demand_depending; }
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    mn_mech_demand_depending = value;
                }
            }
        }

        public bool bUseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse
        {
            // Readers of streams below version 20112 fill this from an older key name; the setter
            // uses the same guard as the other inputs.
            get { return m_UseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse; }
            set
            {
                if (m_bIsStandardProfile == false)
                {
                    m_UseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse = value;
                }
            }
        }

        // helper data
        public int iReferenceCount
        {
            // Unguarded in both directions and never changed by this class after construction.
            get { return m_iReferenceCount; }
            set { m_iReferenceCount = value; }
        }

        public bool bIsStandardProfile
        {
            // The empty setter discards values. The flag changes only through
            // CheckIfStandardProfile, the copy constructor and the stream reader, and the reader's
            // value is in turn replaced by CheckIfStandardProfile at its end.
            get { return m_bIsStandardProfile; }
            set { }
        }
        #endregion

        #region Methoden

        // WE NEED THESE GET METHODS BECAUSE RADIOBUTTONS AND COMBOBOXES CANNOT BIND TO MORE COMPLICATED FIELDS --> MAPPED BY EnumIndexPropertyConverter.cs

        public P10PeopleDensityAndInternalGains GetOccupancyDensity(short penumOccupancyDensity) {
            // Maps a short density code to one of the three stored objects. Any code other than
            // Low, Medium or High gets a new placeholder named with the literal text "null" and
            // zero values. Because it is built fresh on each call, changes made to it never reach
            // the profile.
            switch (penumOccupancyDensity) {
                case (short) OccupancyDensity.Low:
                    return this.m_OccupancyDensityLow;
                case (short) OccupancyDensity.Medium:
                    return this.m_OccupancyDensityMedium;
                case (short) OccupancyDensity.High:
                    return this.m_OccupancyDensityHigh;
                default:
                    P10PeopleDensityAndInternalGains lDefault = new P10PeopleDensityAndInternalGains("null", 0, 0, 0);
                    return lDefault;
            }
        }

        /// <summary>
        /// Derives enumPossibleConditioning from two yes/no findings: conditioned when both heating
        /// values are set, and ventilated unless all three cooling and ventilation values are zero.
        /// It runs from the constructors, the stream reader and five setters, and it writes nothing
        /// else.
        /// </summary>
        private void CheckForPossibleConditioningStep()
        {
            bool lIsConditioned = false;
            bool lIsVentilated = true;
            // Both heating values must be above 0.0001. Example: setpoint 21 with minimum 0 gives
            // not conditioned, and negative values also count as not conditioned.
            if ((this.m_ftheta_i_h_setpoint > 0.0001f) && (this.m_ftheta_i_h_min > 0.0001f))
            {
                lIsConditioned = true;
            }
            // The non-short-circuit & evaluates all three CompareFloats3 calls. The ventilated
            // flag is cleared only when all three report equality with 0. The ventilation time is
            // read through its property getter, which returns the field.
            if (Utilities.CompareFloats3(this.m_ftheta_i_c_setpoint, 0) &
                Utilities.CompareFloats3(this.m_ftheta_i_c_max, 0) &
                Utilities.CompareFloats3(this.ft_v_op_d, 0))
            {
                lIsVentilated = false;
            }

            // Four outcomes. Conditioned and ventilated gives
            // Conditioned_Cooling_VitalizedVentilation; conditioned only gives
            // Conditioned_Cooling_NoVitalizedVentilation; ventilated only gives
            // NotConditioned_Cooling_VitalizedVentilation; neither gives NotConditioned.
            if (lIsConditioned)
            {
                if (lIsVentilated)
                {
                    this.m_enumPossibleConditioning = (short)ConditioningCase.Conditioned_Cooling_VitalizedVentilation;
                }
                else
                {
                    this.m_enumPossibleConditioning = (short)ConditioningCase.Conditioned_Cooling_NoVitalizedVentilation;
                }
            }
            else
            {
                if (lIsVentilated)
                {
                    this.m_enumPossibleConditioning = (short)ConditioningCase.NotConditioned_Cooling_VitalizedVentilation;
                }
                else
                {
                    this.m_enumPossibleConditioning = (short)ConditioningCase.NotConditioned;
                }
            }
        }

        /// <summary>
        /// Derives which quantities a minimum outside air flow can be based on: Area_People, Area,
        /// People or None, from whether the area and people rates are positive. It runs from the
        /// constructors, the stream reader and the two rate setters.
        /// </summary>
        private void CheckForMinimumExternalAirFlowCouldBeBasedOn()
        {
            bool lIsArea = false;
            bool lIsPeople = false;
            // Strict tests against 0, so a rate of 0 or below counts as absent. Example: area 0
            // and people 25 gives People; area 2 and people 25 gives Area_People.
            if (this.m_fV_dot_a_area > 0) lIsArea = true;
            if (this.m_fV_dot_a_people > 0) lIsPeople = true;
            if (lIsArea)
            {
                if (lIsPeople)
                {
                    this.m_enumMinimumExternalAirFlowCouldBeBasedOn = (short)MinimumExternalAirFlowCouldBeBasedOnCase.Area_People;
                }
                else
                {
                    this.m_enumMinimumExternalAirFlowCouldBeBasedOn = (short)MinimumExternalAirFlowCouldBeBasedOnCase.Area;
                }
            }
            else
            {
                if (lIsPeople)
                {
                    this.m_enumMinimumExternalAirFlowCouldBeBasedOn = (short)MinimumExternalAirFlowCouldBeBasedOnCase.People;
                }
                else
                {
                    this.m_enumMinimumExternalAirFlowCouldBeBasedOn = (short)MinimumExternalAirFlowCouldBeBasedOnCase.None;
                }
            }
        }

        /// <summary>
        /// This and the following helper properties have no standard-profile guard, so they can be
        /// written even on standard profiles.
        /// </summary>
        public short enumPossibleModeDemandControlledVentilation {
            get { return m_enumPossibleModeDemandControlledVentilation; }
            set { m_enumPossibleModeDemandControlledVentilation = value; }
        }

        public float fV_dot_a_Geb {
            get { return m_fV_dot_a_Geb; }
            set { m_fV_dot_a_Geb = value; }
        }

        public float fC_RLT {
            get { return m_fC_RLT; }
            set { m_fC_RLT = value; }
        }

        public float fF_RLT {
            get { return m_fF_RLT; }
            set { m_fF_RLT = value; }
        }


        public float[] DeltaTheta_EMS {
            // The getter returns the stored array itself, so callers can change its elements in
            // place; the setter stores the given reference, including null, and GetObjectData
            // writes whatever is held.
            get { return m_DeltaTheta_EMS; }
            set { m_DeltaTheta_EMS = value; }
        }

        public float[] f_adapt {
            // Same reference handling as DeltaTheta_EMS; the copy constructor also writes through
            // this setter, so a clone shares the source's array.
            get { return m_f_adapt; }
            set { m_f_adapt = value; }
        }

        public float fq_el_b {
            // Backed by m_q_el_b_fac, despite the different property name.
            get { return m_q_el_b_fac; }
            set { m_q_el_b_fac = value; }
        }

        public float fk_VB {
            get { return m_k_VB; }
            set { m_k_VB = value; }
        }

        /// <summary>
        /// Resets the flag first, so any ID outside the list, including null (which a C# string
        /// switch matches to no case), clears it. Matching is exact and case-sensitive. The method
        /// is public, so callers can run it again after changing the ID field by other means.
        /// </summary>
        public void CheckIfStandardProfile()
        {
            m_bIsStandardProfile = false;

            switch (m_strObjectID)
            {
                case "u01_Single_Office":
                case "u02_office_small":
                case "u03_office_big":
                case "u04_meeting_room":
                case "u05_counter_area":
                case "u06_retail_store_no_cooling":
                case "u07_retail_store_with_cooling":
                case "u08_classroom_school":
                case "u09_auditorium":
                case "u10_bed_room":
                case "u11_hotel_room":
                case "u12_canteen":
                case "u13_restaurant":
                case "u14_kitchen_in_nonresidental_buildings":
                case "u15_kitchen_prearrangement_storage":
                case "u16_toilet_sanitary_facilities":
                case "u17_miscellaneous_lounge":
                case "u18_auxiliary_spaces":
                case "u19_circulation_area":
                case "u20_storage_plant_archive":
                case "u21_computer_centre":
                case "u22_workshop_assembly_production":
                case "u23_spectator_area":
                case "u24_foyer":
                case "u25_stage":
                case "u26_fair_congress":
                case "u27_exhibition_room_museum":
                case "u28_library_reading_room":
                case "u29_library_freehand":
                case "u30_library_repository":
                case "u31_sports_hall":
                case "u32_parking_garage_private_office_use":
                case "u33_parking_garage_public_use":
                case "w01_ResidentialBuilding_EFH":
                case "w02_ResidentialBuilding_MFH":
                case "u22_1_CommercialAndIndustrialHall_RoughWork":
                case "u22_2_CommercialAndIndustrialHall_FineWork":
                case "u22_2_CommercialAndIndustrialHall_MediumWork":
                case "u22_3_CommercialAndIndustrialHall_FineWork":
                case "u34_Sauna":
                case "u35_FitnessRoom":
                case "u36_Laboratory":
                case "u37_ExaminationAndTreatmentRooms":
                case "u38_SpecialCare":
                case "u39_CorridorsOfGeneralCareAreas":
                case "u40_DoctorsSurgeriesAndTreatmentInstitutions":
                case "u41_StorehousesAndLogisticsBuildings":
                    // Only these literal IDs lock a profile. An ID that differs in case or spacing
                    // counts as user-defined, and adding a standard profile needs a new case here.
                    m_bIsStandardProfile = true;
                    break;
            }
        }

        #endregion

        #region Serialisierung

        /// <summary>
        /// Stream constructor. It reads the version first and then the fields, because every later
        /// block decides by that number whether its keys exist. Reading a key the stream lacks
        /// makes SerializationInfo throw SerializationException, which is why the newer keys are
        /// read only inside version tests.
        /// </summary>
        protected P10UserProfile(SerializationInfo arw, StreamingContext arx) : base(arw, arx, 0) {
            // --->>> NEEDS TO BE CHANGED WHENEVER THE DATA FIELDS ARE CHANGED!
            // retrieve version of serialized data for backwards compatibility checks
            int lVersion = arw.GetInt32("m_SerVersionP10UserProfile");
            // object data
            // DIN4108-2
            this.m_fBegin_nutz_d = arw.GetSingle("m_fBegin_nutz_d");
            this.m_fEnd_nutz_d = arw.GetSingle("m_fEnd_nutz_d");
            this.m_ft_nutz_d = arw.GetSingle("m_ft_nutz_d");
            this.m_fd_nutz_a = arw.GetSingle("m_fd_nutz_a");
            this.m_ft_day = arw.GetSingle("m_ft_day");
            this.m_ft_night = arw.GetSingle("m_ft_night");
            // DIN4701-10/-1
            // ventilation
            this.m_fBegin_v_op_d = arw.GetSingle("m_fBegin_v_op_d");
            this.m_fEnd_v_op_d = arw.GetSingle("m_fEnd_v_op_d");
            this.m_ft_v_op_d = arw.GetSingle("m_ft_v_op_d");
            this.m_fd_op_a = arw.GetSingle("m_fd_op_a");
            // heating
            this.m_fBegin_h_op_d = arw.GetSingle("m_fBegin_h_op_d");
            this.m_fEnd_h_op_d = arw.GetSingle("m_fEnd_h_op_d");
            this.m_ft_h_op_d = arw.GetSingle("m_ft_h_op_d");
            // operation application
            this.m_ftheta_i_h_setpoint = arw.GetSingle("m_ftheta_i_h_setpoint");
            this.m_ftheta_i_c_setpoint = arw.GetSingle("m_ftheta_i_c_setpoint");
            this.m_ftheta_i_h_min = arw.GetSingle("m_ftheta_i_h_min");
            this.m_ftheta_i_c_max = arw.GetSingle("m_ftheta_i_c_max");
            this.m_fdelta_theta_i_NA = arw.GetSingle("m_fdelta_theta_i_NA");
            // Read as Int16, matching the short that GetObjectData stores for it.
            this.m_enumHumidificationRequirement = arw.GetInt16("m_enumHumidificationRequirement");
            this.m_fV_dot_a = arw.GetSingle("m_fV_dot_a");
            // minimal external air flow rate
            this.m_fV_dot_a_people = arw.GetSingle("m_fV_dot_a_people");
            this.m_fV_dot_a_area = arw.GetSingle("m_fV_dot_a_area");
            this.mv_fV_dot_a_area_Alternative = arw.GetSingle("m_fV_dot_a_area_Alternative");
            this.m_fV_dot_a_mech_min_experience = arw.GetSingle("m_fV_dot_a_mech_min_experience");
            this.m_fV_dot_a_mech_max_experience = arw.GetSingle("m_fV_dot_a_mech_max_experience");
            this.m_fV_dot_a_mech_min_onlyAir_experience = arw.GetSingle("m_fV_dot_a_mech_min_onlyAir_experience");
            this.m_fV_dot_a_mech_max_onlyAir_experience = arw.GetSingle("m_fV_dot_a_mech_max_onlyAir_experience");
            this.m_fE_m = arw.GetSingle("m_fE_m");
            this.m_fE_m_Alternative = arw.GetSingle("m_fE_m_Alternative");
            this.m_fh_Ne = arw.GetSingle("m_fh_Ne");
            this.m_fk_A = arw.GetSingle("m_fk_A");
            this.m_fC_A_m = arw.GetSingle("m_fC_A_m");
            this.m_fk = arw.GetSingle("m_fk");
            this.m_fF_t_n = arw.GetSingle("m_fF_t_n");
            this.m_fq_I_p = arw.GetSingle("m_fq_I_p");
            this.m_fq_I_fac = arw.GetSingle("m_fq_I_fac");
            // DIN18599-2 - Internal generated heat
            this.m_OccupancyDensityLow = (P10PeopleDensityAndInternalGains) arw.GetValue("m_OccupancyDensityLow", typeof(P10PeopleDensityAndInternalGains));
            this.m_OccupancyDensityMedium = (P10PeopleDensityAndInternalGains)arw.GetValue("m_OccupancyDensityMedium", typeof(P10PeopleDensityAndInternalGains));
            this.m_OccupancyDensityHigh = (P10PeopleDensityAndInternalGains)arw.GetValue("m_OccupancyDensityHigh", typeof(P10PeopleDensityAndInternalGains));
            // DIN18599-10 - Operation hours
            this.m_fFullOperatingHoursPeople = arw.GetSingle("m_fFullOperatingHoursPeople");
            this.m_fFullOperatingHoursFacilities = arw.GetSingle("m_fFullOperatingHoursFacilities"); 
            // DIN18599 - Daylighting
            this.m_fF_v = arw.GetSingle("m_fF_v");
            this.m_fk_2 = arw.GetSingle("m_fk_2");
            this.m_sCharacteristic_Value_Table_for_P7 = arw.GetInt16("m_sCharacteristic_Value_Table_for_P7");
            // helper data
			this.m_iReferenceCount = arw.GetInt32("m_iReferenceCount");
            // Streams below version 20000 hold neither alternative value, so both become 0.
            if (lVersion < 20000) {
                this.m_fq_I_fac_Alternative = 0;
                this.mv_ftheta_i_c_max_Alternative = 0f;
            } else {
                this.m_fq_I_fac_Alternative = arw.GetSingle("m_fq_I_fac_Alternative");
                this.mv_ftheta_i_c_max_Alternative = arw.GetSingle("m_ftheta_i_c_max_Alternative");
            }
            // Defaults for streams below 20013. The non-residential flag goes through its guarded
            // property, which accepts it because m_bIsStandardProfile has not been read yet and is
            // still false. The false set here for the use-total flag is replaced again further
            // down.
            if (lVersion < 20013) {
                this.bIsNonResidential = true; //Default true
                this.ma_TB = 0;
                this.mq_w_b = 0;
                this.mn_nutz = 0;
                this.mn_nutz_demand_depending = 0;
                this.mn_mech = 0;
                this.mn_mech_demand_depending = 0;
                this.m_UseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse = false;
            } else {
                this.bIsNonResidential = arw.GetBoolean("m_bIsNonResidential");
                this.ma_TB = arw.GetSingle("m_fa_TB");
                this.mq_w_b = arw.GetSingle("m_fq_w_b");
                this.mn_nutz = arw.GetSingle("m_fn_nutz");
                this.mn_nutz_demand_depending = arw.GetSingle("m_fn_nutz_demand_depending");
                this.mn_mech = arw.GetSingle("m_fn_mech");
                this.mn_mech_demand_depending = arw.GetSingle("m_fn_mech_demand_depending");
            }
            // Streams below 20100 are taken as standard profiles, but CheckIfStandardProfile at
            // the end recomputes the flag from the ID, so this value is replaced.
            if (lVersion < 20100) {
                this.m_bIsStandardProfile = true;
            } else {
                this.m_bIsStandardProfile = arw.GetBoolean("m_bStandardProfile");
            }
            // Streams below 20112 store the flag under the older key, while 20112 and later use
            // the current key. This branch also covers every stream below 20013, replacing the
            // false set above.
            if (lVersion < 20112) {
                this.m_UseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse = arw.GetBoolean("m_bLightingIncludedInInternalGainsForResidentialUse");
            } else {
                this.m_UseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse = arw.GetBoolean("m_bUseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse");
            }
            // From 30026 on the stream carries these four helpers; older streams leave them at 0.
            if (lVersion >= 30026) {
                this.m_enumPossibleModeDemandControlledVentilation = arw.GetInt16("m_enumPossibleModeDemandControlledVentilation");
                this.m_fV_dot_a_Geb = arw.GetSingle("m_fV_dot_a_Geb");
                this.m_fC_RLT = arw.GetSingle("m_fC_RLT");
                this.m_fF_RLT = arw.GetSingle("m_fF_RLT");
            }
            // From 30045 on the stored arrays replace the four-zero and four-one initializer
            // arrays; older streams keep the initializers.
            if (lVersion >= 30045)
            {
                this.m_DeltaTheta_EMS = (float[])arw.GetValue("m_DeltaTheta_EMS", typeof(float[]));
                this.f_adapt = (float[])arw.GetValue("m_f_adapt", typeof(float[]));
            }
            // Older streams leave this value at 0.
            if (lVersion >= 49970)
            {
                this.m_q_el_b_fac = arw.GetSingle("m_fq_el_b");
            }
            // Read only from 49971 on, the version this class currently writes.
            if (lVersion >= 49971)
            {
                this.m_k_VB = arw.GetSingle("m_fk_VB");
            }

            // <<<--- NEEDS TO BE CHANGED WHENEVER THE DATA FIELDS ARE CHANGED!

            this.CheckForPossibleConditioningStep();
            // These run after every read, since the derived codes are not in the stream and all
            // their inputs must be in place. CheckIfStandardProfile reads m_strObjectID, which
            // this body never assigns, so the result depends on what the base constructor
            // restored.
            this.CheckIfStandardProfile();
            this.CheckForMinimumExternalAirFlowCouldBeBasedOn();
        }

        /// <summary>
        /// Writes the version, then the base data, then every field under its newest key, with no
        /// version tests. An object read from an old stream and saved again is therefore written in
        /// the 49971 layout. The derived conditioning and air flow codes are not written.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            // --->>> NEEDS TO BE CHANGED WHENEVER THE DATA FIELDS ARE CHANGED!
            info.AddValue("m_SerVersionP10UserProfile", this.m_iSerVersionID);
            base.GetObjectData(info, context);
            // object data
            // DIN4108-2
            info.AddValue("m_fBegin_nutz_d", this.m_fBegin_nutz_d);
            info.AddValue("m_fEnd_nutz_d", this.m_fEnd_nutz_d);
            info.AddValue("m_ft_nutz_d", this.m_ft_nutz_d);
            info.AddValue("m_fd_nutz_a", this.m_fd_nutz_a);
            info.AddValue("m_ft_day", this.m_ft_day);
            info.AddValue("m_ft_night", this.m_ft_night);
            // DIN4701-10/-1
            // ventilation
            info.AddValue("m_fBegin_v_op_d", this.m_fBegin_v_op_d);
            info.AddValue("m_fEnd_v_op_d", this.m_fEnd_v_op_d);
            info.AddValue("m_ft_v_op_d", this.m_ft_v_op_d);
            info.AddValue("m_fd_op_a", this.m_fd_op_a);
            // heating
            info.AddValue("m_fBegin_h_op_d", this.m_fBegin_h_op_d);
            info.AddValue("m_fEnd_h_op_d", this.m_fEnd_h_op_d);
            info.AddValue("m_ft_h_op_d", this.m_ft_h_op_d);
            // operation application
            info.AddValue("m_ftheta_i_h_setpoint", this.m_ftheta_i_h_setpoint);
            info.AddValue("m_ftheta_i_c_setpoint", this.m_ftheta_i_c_setpoint);
            info.AddValue("m_ftheta_i_h_min", this.m_ftheta_i_h_min);
            info.AddValue("m_ftheta_i_c_max", this.m_ftheta_i_c_max);
            // Key without the v of the field name; the stream constructor reads the same key.
            info.AddValue("m_ftheta_i_c_max_Alternative", this.mv_ftheta_i_c_max_Alternative);

            info.AddValue("m_fdelta_theta_i_NA", this.m_fdelta_theta_i_NA);
            info.AddValue("m_enumHumidificationRequirement", this.m_enumHumidificationRequirement);
            // minimal external air flow rate
            info.AddValue("m_fV_dot_a", this.m_fV_dot_a);
            info.AddValue("m_fV_dot_a_people", this.m_fV_dot_a_people);
            info.AddValue("m_fV_dot_a_area", this.m_fV_dot_a_area);
            info.AddValue("m_fV_dot_a_area_Alternative", this.mv_fV_dot_a_area_Alternative);
            info.AddValue("m_fV_dot_a_mech_min_experience", this.m_fV_dot_a_mech_min_experience);
            info.AddValue("m_fV_dot_a_mech_max_experience", this.m_fV_dot_a_mech_max_experience);
            info.AddValue("m_fV_dot_a_mech_min_onlyAir_experience", this.m_fV_dot_a_mech_min_onlyAir_experience);
            info.AddValue("m_fV_dot_a_mech_max_onlyAir_experience", this.m_fV_dot_a_mech_max_onlyAir_experience);
            info.AddValue("m_fE_m", this.m_fE_m);
            info.AddValue("m_fE_m_Alternative", this.m_fE_m_Alternative);
            info.AddValue("m_fh_Ne", this.m_fh_Ne);
            info.AddValue("m_fk_A", this.m_fk_A);
            info.AddValue("m_fC_A_m", this.m_fC_A_m);
            info.AddValue("m_fk", this.m_fk);
            info.AddValue("m_fF_t_n", this.m_fF_t_n);
            info.AddValue("m_fq_I_p", this.m_fq_I_p);
            info.AddValue("m_fq_I_fac", this.m_fq_I_fac);
            // Always written. Only streams below 20000 lack it, and the reader sets 0 for those.
            info.AddValue("m_fq_I_fac_Alternative", this.m_fq_I_fac_Alternative);
            // DIN18599-2 - Internal generated heat
            info.AddValue("m_OccupancyDensityLow", this.m_OccupancyDensityLow);
            info.AddValue("m_OccupancyDensityMedium", this.m_OccupancyDensityMedium);
            info.AddValue("m_OccupancyDensityHigh", this.m_OccupancyDensityHigh);
			// DIN18599-10 - Operation hours
            info.AddValue("m_fFullOperatingHoursPeople", this.m_fFullOperatingHoursPeople);
            info.AddValue("m_fFullOperatingHoursFacilities", this.m_fFullOperatingHoursFacilities); 
            // DIN18599 - Daylighting
            info.AddValue("m_fF_v", this.m_fF_v);
            info.AddValue("m_fk_2", this.m_fk_2);
            info.AddValue("m_sCharacteristic_Value_Table_for_P7", this.m_sCharacteristic_Value_Table_for_P7);
            // The key names in this block add an f and differ from the field names (ma_TB is
            // written as "m_fa_TB"), so the reader must use these exact strings.
            info.AddValue("m_bIsNonResidential", this.bIsNonResidential);
            info.AddValue("m_fa_TB", this.ma_TB);
            info.AddValue("m_fq_w_b", this.mq_w_b);
            info.AddValue("m_fn_nutz", this.mn_nutz);
            info.AddValue("m_fn_nutz_demand_depending", this.mn_nutz_demand_depending);
            info.AddValue("m_fn_mech", this.mn_mech);
            info.AddValue("m_fn_mech_demand_depending", this.mn_mech_demand_depending);
            // Only the current key is written; the older key read for streams below 20112 is never
            // produced here.
            info.AddValue("m_bUseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse", this.m_UseTotalValueForInternalHeatSourcesAndDoNotCalculateLightingForResidentialUse);
            // helper data
			info.AddValue("m_iReferenceCount", this.m_iReferenceCount);
            // Stored, but the stream constructor replaces it with the result of
            // CheckIfStandardProfile.
            info.AddValue("m_bStandardProfile", this.m_bIsStandardProfile);
            info.AddValue("m_enumPossibleModeDemandControlledVentilation", this.m_enumPossibleModeDemandControlledVentilation);
            info.AddValue("m_fV_dot_a_Geb", this.m_fV_dot_a_Geb);
            info.AddValue("m_fC_RLT", this.m_fC_RLT);
            info.AddValue("m_fF_RLT", this.m_fF_RLT);
            // Both arrays are written as they are, so an array of another length or a null set
            // through the properties is saved and read back in that form.
            info.AddValue("m_DeltaTheta_EMS", this.m_DeltaTheta_EMS);
            info.AddValue("m_f_adapt", this.m_f_adapt);
            // Written under "m_fq_el_b", the name of the property, not the field.
            info.AddValue("m_fq_el_b", this.m_q_el_b_fac);
            info.AddValue("m_fk_VB", this.m_k_VB);
            // <<<--- NEEDS TO BE CHANGED WHENEVER THE DATA FIELDS ARE CHANGED!
        }
        #endregion
    }
    #endregion
}
