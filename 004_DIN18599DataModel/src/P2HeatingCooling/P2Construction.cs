/*
 * Defines serializable, COM-visible data holders for the heating and cooling module: a
 * construction's thermal parameters, a goods entry, an effective total energy transmittance
 * result, and result objects for transmission and ventilation heat transfer coefficients. Types
 * that have a copy constructor send Clone, CloneThis and, where present, CloneLeaf through it.
 * Most types persist through ISerializable: GetObjectData writes a version number, then the
 * base-class data, then the type's own fields under fixed keys, and the protected deserialization
 * constructor reads those keys back by the same names. The ventilation result owns infiltration,
 * natural and adjacent-zone sub-results, and its AddUp adds their fValue and a mechanical term
 * into jz. The transmission result's AddUp adds its five coefficients into jz in the same way.
 */
using System;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P2HeatingCooling
{
    /// <summary>
    /// Summary description for P2Construction.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class P2Construction : P0BaseClass, System.Runtime.Serialization.ISerializable, System.ICloneable
    {
        /// <summary>
        /// Returns a new instance built by the copy constructor, typed as the base class; Clone and
        /// CloneThis take the same path, so all three give equal copies.
        /// </summary>
        public override P0BaseClass CloneLeaf()
        {
            return new P2Construction(this);
        }

        /// <summary>
        /// ICloneable entry point; it only delegates to CloneThis, so any change to copying belongs
        /// in the copy constructor.
        /// </summary>
        public object Clone()
        {
            return CloneThis();
        }

        public P2Construction CloneThis()
        {
            return new P2Construction(this);
        }

        /// <summary>
        /// Written first by GetObjectData but never read back; the deserialization constructor
        /// stamps it with the same constant again, so re-saved data is always tagged 10702.
        /// </summary>
        private int m_SerVersionP2Construction = 10702;

        /// <summary>
        /// Set from the th_therm argument by the internal constructors.
        /// </summary>
        private float m_fU = 0; /*!< thermal transmittance M_TC_EN ISO 6946 [W/m²K] */
        /// <summary>
        /// Only stored, copied and serialized in this class; a clone takes over the source's count,
        /// so copying a construction does not reset it.
        /// </summary>
        private int m_iReferenceCount = 0;	/*!< how many external elements use this construction? */

        /// <summary>
        /// Does this construction have transparent thermal insulation?
        /// </summary>
        private bool m_bHasTransparentThermalInsulation = false;

        /// <summary>
        /// Value for G-value of transparent thermal insulation
        /// </summary>
        private float m_fg_TI = 0.35f;

        /// <summary>
        /// Thermal resistance for flows from inside to outside
        /// </summary>
        private float m_fR_e = 0.04f;

        /// <summary>
        /// Thermal resistance for outside surface
        /// </summary>
        private float m_fR_se = 0.04f;

        /// <summary>
        /// Heat gain factor, reduction due to thermal mass etc; 
        /// represented by coefficient alpha in ISO13790:2008(E)
        /// </summary>
        private float m_falpha = 0;

        /// <summary>
        /// Extent of glazing
        /// </summary>
        private float m_fF_w = 0.9F;

        /// <summary>
        /// Was framing already considered in G-value
        /// </summary>
        private bool m_bF_wAlreadyConsideredInG_TI = false;

        /// <summary>
        /// glazing factor
        /// </summary>
        private float m_fF_F = 1;

        /// <summary>
        /// Is unheated space included in U-value according DIN EN ISO 6946?
        /// </summary>
        private bool m_bUnheatedSpaceIncludedinUValueAccordingDIN_EN_ISO6946 = false;


        // Variables
        #region Variables

        public P2Construction(P2Construction pExistingObject)
            : base(pExistingObject)
        {
            // With a null source the base constructor still runs and every field below keeps its
            // initializer default, e.g. m_fg_TI stays 0.35 and m_fF_w stays 0.9.
            if (pExistingObject == null)
            {
                return;
            }

            // Each field, the reference count included, is taken over one to one; a field added to
            // the class must also be copied here, or clones fall back to its initializer default.
            m_fU = pExistingObject.m_fU;
            m_iReferenceCount = pExistingObject.m_iReferenceCount;
            m_bHasTransparentThermalInsulation = pExistingObject.m_bHasTransparentThermalInsulation;
            m_fg_TI = pExistingObject.m_fg_TI;
            m_fR_e = pExistingObject.m_fR_e;
            m_fR_se = pExistingObject.m_fR_se;
            m_falpha = pExistingObject.m_falpha;
            m_fF_w = pExistingObject.m_fF_w;
            m_bF_wAlreadyConsideredInG_TI = pExistingObject.m_bF_wAlreadyConsideredInG_TI;
            m_fF_F = pExistingObject.m_fF_F;
            m_bUnheatedSpaceIncludedinUValueAccordingDIN_EN_ISO6946 = pExistingObject.m_bUnheatedSpaceIncludedinUValueAccordingDIN_EN_ISO6946;
        }
        /// <summary>
        /// Leaves every field at its initializer default, e.g. U 0, alpha 0, F_w 0.9 and F_F 1.
        /// </summary>
        public P2Construction()
        {
        }
        /// <summary>
        /// Sets the base identity, the transparent-insulation flag and the U-value taken from
        /// th_therm; alpha stays 0 and g_TI, R_e, R_se, F_w and F_F keep their field defaults.
        /// </summary>
        internal P2Construction(string pID, string pName, float th_therm, bool trans) : base(pID, pName) 
        {
            m_bHasTransparentThermalInsulation = trans;
            m_fU = th_therm;
        }
        /// <summary>
        /// Same as the four-argument form, with pFalpha stored as alpha.
        /// </summary>
        internal P2Construction(string pID, string pName, float th_therm, bool trans, float pFalpha) :base(pID, pName)
        {
            m_bHasTransparentThermalInsulation = trans;
            m_fU = th_therm;
            m_falpha = pFalpha;
        }
        /// <summary>
        /// Like the five-argument overload, but alpha is set from fexactalpha; falpha is not stored.
        /// </summary>
        internal P2Construction(string pID, string pName, float th_therm, bool trans, float falpha, float fexactalpha)
        :base(pID, pName)
        {
            m_bHasTransparentThermalInsulation = trans;
            m_fU = th_therm;
            m_falpha = fexactalpha;
        }
        ~P2Construction()
        {
        }
        #endregion
        // Properties

        #region Properties

        public float fU
        {
            get { return m_fU; }
            set { m_fU = value; }
        }

        public int iReferenceCount
        {
            get { return m_iReferenceCount; }
            set { m_iReferenceCount = value; }
        }

        /// <summary>
        /// Does this construction have transparent thermal insulation?
        /// </summary>
        public bool bHasTransparentThermalInsulation
        {
            get { return m_bHasTransparentThermalInsulation; }
            set { m_bHasTransparentThermalInsulation = value; }
        }

        /// <summary>
        /// Value for g-value of transparent thermal insulation
        /// </summary>
        public float fg_TI
        {
            get { return m_fg_TI; }
            set { m_fg_TI = value; }
        }

        /// <summary>
        /// Thermal resistance for flows from inside to outside
        /// </summary>
        public float fR_e
        {
            get { return m_fR_e; }
            set { m_fR_e = value; }
        }

        /// <summary>
        /// Thermal resistance for outside surface
        /// </summary>
        public float fR_se
        {
            get { return m_fR_se; }
            set { m_fR_se = value; }
        }

        /// <summary>
        /// Heat gain factor, reduction due to thermal mass etc; 
        /// represented by coefficient alpha in ISO13790:2008(E)
        /// </summary>
        public float falpha
        {
            get { return m_falpha; }
            set { m_falpha = value; }
        }

        /// <summary>
        /// extent of glazing
        /// </summary>
        public float fF_w
        {
            get { return m_fF_w; }
            set { m_fF_w = value; }
        }

        /// <summary>
        /// Was framing already considered in G-value?
        /// </summary>
        public bool bF_wAlreadyConsideredInG_TI
        {
            get { return m_bF_wAlreadyConsideredInG_TI; }
            set { m_bF_wAlreadyConsideredInG_TI = value; }
        }

        /// <summary>
        /// glazing factor
        /// </summary>
        public float fF_F
        {
            get { return m_fF_F; }
            set { m_fF_F = value; }
        }

        /// <summary>
        /// Is unheated space included in U-value according DIN EN ISO 6946?
        /// </summary>
        public bool bUnheatedSpaceIncludedinUValueAccordingDIN_EN_ISO6946
        {
            get { return m_bUnheatedSpaceIncludedinUValueAccordingDIN_EN_ISO6946; }
            set { m_bUnheatedSpaceIncludedinUValueAccordingDIN_EN_ISO6946 = value; }
        }

        #endregion

        #region Functionsd

        // Functions
        #region Functions

        protected P2Construction(System.Runtime.Serialization.SerializationInfo in_info,
            System.Runtime.Serialization.StreamingContext in_context)
            : base(in_info, in_context)
        {
            // Reads every key with no version check; SerializationInfo throws a
            // SerializationException for any name missing from the stream, so these keys must
            // match the ones GetObjectData writes exactly.
            m_fU = in_info.GetSingle("m_fU");
            m_iReferenceCount = in_info.GetInt32("m_iReferenceCount");
            m_bHasTransparentThermalInsulation = in_info.GetBoolean("m_bHasTransparentThermalInsulation");
            m_fg_TI = in_info.GetSingle("m_fg_TI");

            m_fR_e = in_info.GetSingle("m_fR_e");
            m_fR_se = in_info.GetSingle("m_fR_se");
            m_falpha = in_info.GetSingle("m_falpha");

            m_fF_w = in_info.GetSingle("m_fF_w");
            m_bF_wAlreadyConsideredInG_TI = in_info.GetBoolean("m_bF_wAlreadyConsideredInG_TI");
            m_fF_F = in_info.GetSingle("m_fF_F");
            m_bUnheatedSpaceIncludedinUValueAccordingDIN_EN_ISO6946 = in_info.GetBoolean("m_bUnheatedSpaceIncludedinUValueAccordingDIN_EN_ISO6946");

            // Stamps the current version, so a later GetObjectData writes 10702 whatever the
            // stream held.
            m_SerVersionP2Construction = 10702;
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            // The version key goes in before the base entries; readers look keys up by name, so
            // this order does not affect lookup.
            info.AddValue("m_SerVersionP2Construction", m_SerVersionP2Construction);

            // The base adds its entries to the same SerializationInfo, and AddValue throws on a
            // name that is already present, so the keys below must not clash with the base's keys.
            base.GetObjectData(info, context);

            info.AddValue("m_fU", m_fU);
            info.AddValue("m_iReferenceCount", m_iReferenceCount);
            info.AddValue("m_bHasTransparentThermalInsulation", m_bHasTransparentThermalInsulation);
            info.AddValue("m_fg_TI", m_fg_TI);

            info.AddValue("m_fR_e", m_fR_e);
            info.AddValue("m_fR_se", m_fR_se);
            info.AddValue("m_falpha", m_falpha);

            info.AddValue("m_fF_w", m_fF_w);
            info.AddValue("m_bF_wAlreadyConsideredInG_TI", m_bF_wAlreadyConsideredInG_TI);
            info.AddValue("m_fF_F", m_fF_F);
            info.AddValue("m_bUnheatedSpaceIncludedinUValueAccordingDIN_EN_ISO6946", m_bUnheatedSpaceIncludedinUValueAccordingDIN_EN_ISO6946);
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Result holder for a glazed element's effective total energy transmittance: reduction factors
    /// for radiation, the value fa and the total g value. No value is computed here, and fg_tot is
    /// read only from streams of version 40049 or later.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class P2EffectiveTotalEnergyTransmittance : P0ResultsBaseClass, System.Runtime.Serialization.ISerializable, System.ICloneable
    {
        /// <summary>
        /// Current format version; streams below 40049 carry no m_fg_tot entry.
        /// </summary>
        private int m_SerVersionP2EffectiveTotalEnergyTransmittance = 40049;

        /// <summary>
        /// Created at construction, so F_s is not null on a new instance; the copy constructor
        /// replaces it with an instance of its own.
        /// </summary>
        private P2ReductionFactorsForRadiation m_F_s = new P2ReductionFactorsForRadiation();

        private float m_fa = 0;

        private float m_fg_tot = 0;

        #region Variables
        /// <summary>
        /// Genereal constructor, overriding the default
        /// constructor in C#
        /// </summary>
        /// <param name="pExistingObject"></param>
        public P2EffectiveTotalEnergyTransmittance(P2EffectiveTotalEnergyTransmittance pExistingObject)
            : base(pExistingObject)
        {
            // A null source leaves F_s as a fresh object and fa and fg_tot at 0.
            if (pExistingObject == null)
            {
                return;
            }
            // Builds a separate P2ReductionFactorsForRadiation from the source's, so the two
            // objects do not share one F_s reference.
            m_F_s = new P2ReductionFactorsForRadiation(pExistingObject.m_F_s);
            m_fa = pExistingObject.m_fa;
            m_fg_tot = pExistingObject.m_fg_tot;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public P2EffectiveTotalEnergyTransmittance()
        {
        }

        /// <summary>
        /// Nothing is cleared: F_s, fa and fg_tot keep their values until they are set again or the
        /// object is replaced.
        /// </summary>
        public override void Reset()
        {
        }

        public override void AddUp()
        {
        }
        #endregion

        #region Properties

        public P2ReductionFactorsForRadiation F_s
        {
            get { return m_F_s; }
            set { m_F_s = value; }
        }

        public float fa
        {
            get { return m_fa; }
            set { m_fa = value; }
        }

        public float fg_tot
        {
            get { return m_fg_tot; }
            set { m_fg_tot = value; }
        }
        #endregion

        #region Functionsd

        protected P2EffectiveTotalEnergyTransmittance(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Reads the stored version first and uses it to decide which keys the stream holds.
            int iVersion = info.GetInt32("m_SerVersionP2EffectiveTotalEnergyTransmittance");

            m_F_s = (P2ReductionFactorsForRadiation)info.GetValue("m_F_s", typeof(P2ReductionFactorsForRadiation));
            m_fa = info.GetSingle("m_fa");

            // Example: a stream written at version 40048 has no m_fg_tot key, so the read is
            // skipped and m_fg_tot keeps its initializer 0; at 40049 or later it is read.
            if (iVersion >= 40049)
            {
                m_fg_tot = info.GetSingle("m_fg_tot");
            }
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("m_SerVersionP2EffectiveTotalEnergyTransmittance", m_SerVersionP2EffectiveTotalEnergyTransmittance);

            base.GetObjectData(info, context);

            // F_s is stored as a nested object, and the deserialization constructor restores it
            // through GetValue and a cast.
            info.AddValue("m_F_s", m_F_s);
            info.AddValue("m_fa", m_fa);
            info.AddValue("m_fg_tot", m_fg_tot);
        }
        #endregion
    }

    /// <summary>
    /// Holds one goods entry: a value C, a mass flow and inlet and outlet temperatures, stored,
    /// copied and serialized without any derived values.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class P2Goods : P0BaseClass, System.Runtime.Serialization.ISerializable, System.ICloneable
    {
        /// <summary>
        /// Written to streams but not read back; the deserialization constructor resets it to
        /// 10702.
        /// </summary>
        private int m_SerVersionP2Goods = 10702;

        private float m_fC = 0;
        private float m_fMassflow = 0;
        private float m_ftheta_in = 0;
        private float m_ftheta_out = 0;

        /// <summary>
        /// Cloning function
        /// </summary>
        /// <returns></returns>
        public override P0BaseClass CloneLeaf()
        {
            // Returns a copy made by the copy constructor, typed as the base class.
            return new P2Goods(this);
        }

        #region Variables
        /// <summary>
        /// Destructor
        /// </summary>
        ~P2Goods()
		{
		}

        /// <summary>
        /// Delegates to CloneThis, so every clone path ends in the copy constructor.
        /// </summary>
        public object Clone()
        {
            return CloneThis();
        }

        public P2Goods CloneThis()
        {
            return new P2Goods(this);
        }

        /// <summary>
        /// Genereal constructor, overriding the default
        /// constructor in C#
        /// </summary>
        /// <param name="pExistingObject"></param>
        public P2Goods(P2Goods pExistingObject)
            : base(pExistingObject)
        {
            // With a null source all four values stay 0.
            if (pExistingObject == null)
            {
                return;
            }

            m_fC = pExistingObject.m_fC;
            m_fMassflow = pExistingObject.m_fMassflow;
            m_ftheta_in = pExistingObject.m_ftheta_in;
            m_ftheta_out = pExistingObject.m_ftheta_out;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public P2Goods()
        {
        }

        /// <summary>
        /// Passes the identity to the base and stores the four values in parameter order: pTempIn
        /// becomes theta_in and pTempOut becomes theta_out.
        /// </summary>
        public P2Goods(
            string pID,
            string pName,
            float pC,
            float pMassflow,
            float pTempIn,
            float pTempOut)
            :
            base(pID, pName)
        {
            m_fC = pC;
            m_fMassflow = pMassflow;
            m_ftheta_in = pTempIn;
            m_ftheta_out = pTempOut;
        }
        #endregion
        #region Properties

        public float ftheta_out
        {
            get { return m_ftheta_out; }
            set { m_ftheta_out = value; }
        }

        public float fC
        {
            get { return m_fC; }
            set { m_fC = value; }
        }

        public float fMassflow
        {
            get { return m_fMassflow; }
            set { m_fMassflow = value; }
        }

        public float ftheta_in
        {
            get { return m_ftheta_in; }
            set { m_ftheta_in = value; }
        }
        #endregion
        #region Functionsd

        protected P2Goods(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Reads all four keys unconditionally; the version entry written by GetObjectData is
            // not consulted.
            m_fC = info.GetSingle("m_fC");
            m_fMassflow = info.GetSingle("m_fMassflow");
            m_ftheta_in = info.GetSingle("m_ftheta_in");
            m_ftheta_out = info.GetSingle("m_ftheta_out");

            // Stamps the current version for any later save.
            m_SerVersionP2Goods = 10702;
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            // Version first, then the base entries, then the four values under their field names.
            info.AddValue("m_SerVersionP2Goods", m_SerVersionP2Goods);

            base.GetObjectData(info, context);

            info.AddValue("m_fC", m_fC);
            info.AddValue("m_fMassflow", m_fMassflow);
            info.AddValue("m_ftheta_in", m_ftheta_in);
            info.AddValue("m_ftheta_out", m_ftheta_out);
        }
        #endregion
    }

	/// <summary>
	/// Class for all output parameters resulting in the heating/cooling module and related to heat losses of the transmission.
    /// Norm reference: DIN V 18599-2:2007 Chapter 3.2.1, Figure 3
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class P2HeatTransferCoefficientTransmission : P0ResultsBaseClass
	{
		// Variables
		#region Variables

        /// <summary>
        /// Heat transfer coefficient over thermal envelope (direct heat transfer) (U-value in DIN)
        /// </summary>
        internal float m_fH_T_D;

        /// <summary>
        /// Heat transfer coefficient over thermal envelope (into unheated zone) (U-value in DIN)
        /// </summary>
        internal float m_fH_T_iu;

        /// <summary>
        /// Heat transfer coefficient over thermal envelope (into adjacent zone) (U-value in DIN)
        /// </summary>
        internal float m_fH_T_iz;

        /// <summary>
        /// Heat transfer coefficient over thermal envelope (into surrounding soil) (U-value in DIN) 
        /// </summary>
        internal float m_fH_T_s;

        /// <summary>
        /// Wall-bridge coefficient term; it takes part in AddUp and Reset like the other four
        /// coefficients.
        /// </summary>
        internal float m_fH_T_WB;

        #endregion
		// Constructor / Destructor
		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public P2HeatTransferCoefficientTransmission()
		{
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~P2HeatTransferCoefficientTransmission()
		{
		}

		#endregion

		// Properties
		#region Properties
		
		public float	fH_T_s 
		{
			get {return m_fH_T_s;}
			set {m_fH_T_s = value;}
		}

		public float	fH_T_iz 
		{
			get {return m_fH_T_iz;}
			set {m_fH_T_iz = value;}
		}
		
		public float	fH_T_WB 
		{
			get {return m_fH_T_WB;}
			set {m_fH_T_WB = value;}
		}

		#endregion

		#region Functions

		public override void Reset()
		{
			// Clears the sum and all five parts; the monthly Q_T, Q_T_op and Q_T_we values are not
			// touched here.
			jz = 0;
			m_fH_T_D = 0;
			m_fH_T_iu = 0;
			m_fH_T_iz = 0;
			m_fH_T_s = 0;
			m_fH_T_WB = 0;
		}

		public override void AddUp()
		{
			// Example: H_T_D 10, H_T_iu 2, H_T_iz 0, H_T_s 3 and H_T_WB 1 give jz = 16. The
			// property setters do not update jz, so AddUp must run after all five coefficients are
			// set.
			jz = m_fH_T_D+m_fH_T_iu+m_fH_T_iz+m_fH_T_s+m_fH_T_WB;
		}
		
		public float	fH_T_iu 
		{
			get {return m_fH_T_iu;}
			set {m_fH_T_iu = value;}
		}
		
		public float	fH_T_D 
		{
			get {return m_fH_T_D;}
			set {m_fH_T_D = value;}
		}

		/// <summary>
		/// Monthly transmission heat (total, use time, non-use time) of the element in one zone.
		/// </summary>
		public P0GeneralModel.P0MonthlyValue Q_T { get; set; } = new P0GeneralModel.P0MonthlyValue();
		/// <summary>
		/// Each monthly result is its own P0MonthlyValue created per object, so Q_T, Q_T_op and
		/// Q_T_we never share one instance unless a setter assigns one.
		/// </summary>
		public P0GeneralModel.P0MonthlyValue Q_T_op { get; set; } = new P0GeneralModel.P0MonthlyValue();
		public P0GeneralModel.P0MonthlyValue Q_T_we { get; set; } = new P0GeneralModel.P0MonthlyValue();
		#endregion
	}

    /// <summary>
    /// Class for all output parameters resulting in the heating/cooling module and related to ventilation heat losses.
    /// In DIN18599:2007-2, the H_V value is the heat loss conductance in [W/K].
    /// Norm reference: DIN V 18599-2:2007 Chapter 3.3.1, Figure 5
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class P2HeatTransferCoefficientVentilation : P0ResultsBaseClass, System.Runtime.Serialization.ISerializable, System.ICloneable
    {
        /// <summary>
        /// Streams below 20000 lack m_fH_V_mech_theta and streams below 20001 lack m_ftheta_V_mech;
        /// the deserialization constructor checks this number before reading either.
        /// </summary>
        private int m_SerVersionP2HeatTransferCoefficientVentilation = 20001;

        /// <summary>
        /// ventilation heat-loss coefficient of infiltration
        /// </summary>
        [NonSerialized]
        private P2HeatTransferCoefficientVentilationInfiltration m_H_V_inf = new P2HeatTransferCoefficientVentilationInfiltration();

        /// <summary>
        /// ventilation heat-loss coefficient of natural ventilation / heat transfer by openings in the fenestration system
        /// </summary>
        [NonSerialized]
        private P2HeatTransferCoefficientVentilationNatural m_H_V_win = new P2HeatTransferCoefficientVentilationNatural();

        /// <summary>
        /// heat loss conductance of mechanical ventilation, in [W/K]
        /// </summary>
        private float m_fH_V_mech = 0;

        /// <summary>
        /// temperature correction factor for heat loss conductance of mechanical ventilation
        /// </summary>
        private float m_fH_V_mech_theta = 0;

        /// <summary>
        /// temperature of mechanical ventilation supply air
        /// </summary>
        private float m_ftheta_V_mech = 0;

        /// <summary>
        /// Adjacent-zone part; like the infiltration and natural parts, GetObjectData writes it and
        /// the deserialization constructor reads it back by explicit calls.
        /// </summary>
        [NonSerialized]
        private P2HeatTransferCoefficientVentilationAdjacentZone m_H_V_z = new P2HeatTransferCoefficientVentilationAdjacentZone();

        #region Variables

        /// <summary>
        /// Default constructor
        /// </summary>
        public P2HeatTransferCoefficientVentilation()
        {
        }
        #endregion
        /// <summary>
        /// Delegates to CloneThis, which goes through the copy constructor.
        /// </summary>
        public object Clone()
        {
            return CloneThis();
        }

        public P2HeatTransferCoefficientVentilation CloneThis()
        {
            return new P2HeatTransferCoefficientVentilation(this);
        }


        // Constructor / Destructor
        #region Constructors

        /// <summary>
        /// Overriding the generic copy constructor.
        /// </summary>
        /// <param name="pSource"></param>
        public P2HeatTransferCoefficientVentilation(P2HeatTransferCoefficientVentilation pSource)
            : base(pSource)
        {
            // pSource must not be null, since it is dereferenced at once. Each sub-result gets a
            // new instance built from the source's, so a clone's parts can change without touching
            // the original's.
            m_H_V_inf = new P2HeatTransferCoefficientVentilationInfiltration(pSource.m_H_V_inf);
            m_H_V_win = new P2HeatTransferCoefficientVentilationNatural(pSource.m_H_V_win);

            m_fH_V_mech = pSource.m_fH_V_mech;
            m_fH_V_mech_theta = pSource.m_fH_V_mech_theta;
            m_ftheta_V_mech = pSource.m_ftheta_V_mech;

            m_H_V_z = new P2HeatTransferCoefficientVentilationAdjacentZone(pSource.m_H_V_z);
        }
        #endregion

        #region Properties
        public P2HeatTransferCoefficientVentilationInfiltration H_V_inf
        {
            get { return m_H_V_inf; }
            set { m_H_V_inf = value; }
        }

        public P2HeatTransferCoefficientVentilationNatural H_V_win
        {
            get { return m_H_V_win; }
            set { m_H_V_win = value; }
        }

        public float fH_V_mech
        {
            get { return m_fH_V_mech; }
            set { m_fH_V_mech = value; }
        }

        public float fH_V_mech_theta
        {
            get { return m_fH_V_mech_theta; }
            set { m_fH_V_mech_theta = value; }
        }

        public float ftheta_V_mech
        {
            get { return m_ftheta_V_mech; }
            set { m_ftheta_V_mech = value; }
        }

        public P2HeatTransferCoefficientVentilationAdjacentZone H_V_z
        {
            get { return m_H_V_z; }
            set { m_H_V_z = value; }
        }

        #endregion

        #region Functions		
        public override void Reset()
        {
            jz = 0;
            // Replaces the three sub-results with new objects instead of clearing them; references
            // taken earlier from H_V_inf, H_V_win or H_V_z keep their old values and no longer
            // belong to this object.
            m_H_V_inf = new P2HeatTransferCoefficientVentilationInfiltration();
            m_H_V_win = new P2HeatTransferCoefficientVentilationNatural();
            m_H_V_z = new P2HeatTransferCoefficientVentilationAdjacentZone();

            m_fH_V_mech = 0;
            m_fH_V_mech_theta = 0;
            m_ftheta_V_mech = 0;
        }

        public override void AddUp()
        {
            // Adds fValue of the infiltration, natural and adjacent-zone parts and
            // m_fH_V_mech_theta; m_fH_V_mech is not part of the sum. Example: inf 5, win 3,
            // mech_theta 4 and z 0 give jz = 12 W/K.
            jz = m_H_V_inf.fValue + m_H_V_win.fValue + m_fH_V_mech_theta + m_H_V_z.fValue;
        }
        #endregion

        protected P2HeatTransferCoefficientVentilation(System.Runtime.Serialization.SerializationInfo in_info,
            System.Runtime.Serialization.StreamingContext in_context)
            : base(in_info,in_context)
        {
            int iVersion = in_info.GetInt32("m_SerVersionP2HeatTransferCoefficientVentilation");

            // The three sub-results and m_fH_V_mech are read with no version check, so every
            // stream must contain these keys.
            m_H_V_inf = (P2HeatTransferCoefficientVentilationInfiltration)in_info.GetValue("m_H_V_inf", typeof(P2HeatTransferCoefficientVentilationInfiltration));
            m_H_V_win = (P2HeatTransferCoefficientVentilationNatural)in_info.GetValue("m_H_V_win", typeof(P2HeatTransferCoefficientVentilationNatural));
            m_fH_V_mech = in_info.GetSingle("m_fH_V_mech");
            m_H_V_z = (P2HeatTransferCoefficientVentilationAdjacentZone)in_info.GetValue("m_H_V_z", typeof(P2HeatTransferCoefficientVentilationAdjacentZone));
            // Example: a version-20000 stream restores m_fH_V_mech_theta while m_ftheta_V_mech
            // keeps its initializer 0; at 20001 both are read.
            if (iVersion >= 20000)
            {
                m_fH_V_mech_theta = in_info.GetSingle("m_fH_V_mech_theta");
            }
            if (iVersion >= 20001)
            {
                m_ftheta_V_mech = in_info.GetSingle("m_ftheta_V_mech");
            }
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            // Version first, so the deserialization constructor can read it before deciding which
            // keys to read.
            info.AddValue("m_SerVersionP2HeatTransferCoefficientVentilation", m_SerVersionP2HeatTransferCoefficientVentilation);

            base.GetObjectData(info, context);

            info.AddValue("m_H_V_inf", m_H_V_inf);
            info.AddValue("m_H_V_win", m_H_V_win);
            info.AddValue("m_fH_V_mech", m_fH_V_mech);
            info.AddValue("m_H_V_z", m_H_V_z);
            info.AddValue("m_fH_V_mech_theta", m_fH_V_mech_theta);
            info.AddValue("m_ftheta_V_mech", m_ftheta_V_mech);
        }
    }

	/// <summary>
    /// Class for all output parameters resulting in the heating/cooling module and related to ventilation heat losses through adacent zones.
    /// In DIN18599:2007-2, the H_V value is the heat loss conductance in [W/K].
    /// Norm reference: DIN V 18599-2:2007 Chapter 3.3.1, Figure 5
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class P2HeatTransferCoefficientVentilationAdjacentZone : P0ResultsBaseClass, System.Runtime.Serialization.ISerializable, System.ICloneable
    {
        /// <summary>
        /// Written to streams but not read back; the deserialization constructor resets it to
        /// 10702.
        /// </summary>
        private int m_SerVersionP2HeatTransferCoefficientVentilationAdjacentZone = 10702;

        private float m_fn_z_ABL = 0;
        private float m_fn_z_ZUL = 0;
        private float m_fVdot_z_d = 0;
        #region Variables
        /// <summary>
        /// Default constructor
        /// </summary>
        public P2HeatTransferCoefficientVentilationAdjacentZone()
        {
        }

        public object Clone()
        {
            return CloneThis();
        }

        public P2HeatTransferCoefficientVentilationAdjacentZone CloneThis()
        {
            return new P2HeatTransferCoefficientVentilationAdjacentZone(this);
        }
        #endregion
        // Constructor / Destructor
        #region Constructors

        /// <summary>
        /// Overriding the generic copy constructor.
        /// </summary>
        /// <param name="pSource"></param>
        public P2HeatTransferCoefficientVentilationAdjacentZone(P2HeatTransferCoefficientVentilationAdjacentZone pSource)
            : base(pSource)
        {
            // pSource must not be null, since this constructor dereferences it directly.
            m_fn_z_ABL = pSource.m_fn_z_ABL;
            m_fn_z_ZUL = pSource.m_fn_z_ZUL;
            m_fVdot_z_d = pSource.m_fVdot_z_d;
        }
        #endregion
        #region Properties

        public float fn_z_ABL
        {
            get { return m_fn_z_ABL; }
            set { m_fn_z_ABL = value; }
        }

        public float fn_z_ZUL
        {
            get { return m_fn_z_ZUL; }
            set { m_fn_z_ZUL = value; }
        }

        public float fVdot_z_d
        {
            get { return m_fVdot_z_d; }
            set { m_fVdot_z_d = value; }
        }

        #endregion
        #region Functions
        /// <summary>
        /// Leaves n_z_ABL, n_z_ZUL and Vdot_z_d unchanged; the owning ventilation result clears
        /// this part by replacing the whole object in its own Reset.
        /// </summary>
        public override void Reset()
        {
        }

        /// <summary>
        /// Computes nothing: the ventilation AddUp adds whatever fValue this object holds, so
        /// fValue must be set from outside first.
        /// </summary>
        public override void AddUp()
        {
        }

        protected P2HeatTransferCoefficientVentilationAdjacentZone(System.Runtime.Serialization.SerializationInfo in_info,
            System.Runtime.Serialization.StreamingContext in_context)
            : base(in_info,in_context)
        {
            // All three keys are read with no version check, so the stream must hold each of them.
            m_fn_z_ABL = in_info.GetSingle("m_fn_z_ABL");
            m_fn_z_ZUL = in_info.GetSingle("m_fn_z_ZUL");
            m_fVdot_z_d = in_info.GetSingle("m_fVdot_z_d");

            // Stamps the current version for any later save.
            m_SerVersionP2HeatTransferCoefficientVentilationAdjacentZone = 10702;
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("m_SerVersionP2HeatTransferCoefficientVentilationAdjacentZone", m_SerVersionP2HeatTransferCoefficientVentilationAdjacentZone);

            base.GetObjectData(info, context);

            info.AddValue("m_fn_z_ABL", m_fn_z_ABL);
            info.AddValue("m_fn_z_ZUL", m_fn_z_ZUL);
            info.AddValue("m_fVdot_z_d", m_fVdot_z_d);
        }
        #endregion
    }

	/// <summary>
    /// Class for all output parameters resulting in the heating/cooling module and related to ventilation heat losses through infiltration.
    /// In DIN18599:2007-2, the H_V value is the heat loss conductance in [W/K].
    /// Norm reference: DIN V 18599-2:2007 Chapter 3.3.1, Figure 5
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class P2HeatTransferCoefficientVentilationInfiltration : P0ResultsBaseClass, System.Runtime.Serialization.ISerializable, System.ICloneable
    {
        /// <summary>
        /// Streams below 30046 carry no m_ff_ADT or m_fn_inf_0 entry.
        /// </summary>
        private int m_SerVersionP2HeatTransferCoefficientVentilationInfiltration = 30046;

        private float m_fn_inf = 0;

        private float m_fn_inf_0 = 0;
        private float m_ff_V_mech = 0;


        #region Variables
        #endregion
        #region Functions
        /// <summary>
        /// Default constructor
        /// </summary>
        public P2HeatTransferCoefficientVentilationInfiltration()
        {
        }

        public object Clone()
        {
            return CloneThis();
        }

        public P2HeatTransferCoefficientVentilationInfiltration CloneThis()
        {
            return new P2HeatTransferCoefficientVentilationInfiltration(this);
        }

        // Constructor / Destructor
        #region Constructors

        /// <summary>
        /// Overriding the generic copy constructor.
        /// </summary>
        /// <param name="pSource"></param>
        public P2HeatTransferCoefficientVentilationInfiltration(P2HeatTransferCoefficientVentilationInfiltration pSource)
            : base(pSource)
        {
            // pSource must not be null; m_ff_ADT is copied here even though it is declared further
            // down the class.
            m_fn_inf = pSource.m_fn_inf;
            m_fn_inf_0 = pSource.m_fn_inf_0;
            m_ff_V_mech = pSource.m_ff_V_mech;
            m_ff_ADT = pSource.m_ff_ADT;
        }
        #endregion

        public float fn_inf
        {
            get { return m_fn_inf; }
            set { m_fn_inf = value; }
        }

        public float fn_inf_0
        {
            get { return m_fn_inf_0; }
            set { m_fn_inf_0 = value; }
        }

        public float ff_V_mech
        {
            get { return m_ff_V_mech; }
            set { m_ff_V_mech = value; }
        }

        /// <summary>
        /// Copied, serialized and version-gated together with m_fn_inf_0.
        /// </summary>
        private float m_ff_ADT = 0;
        public float f_ADT
        {
            get { return m_ff_ADT; }
            set { m_ff_ADT = value; }
        }

        /// <summary>
        /// Clears only the base fValue, which the ventilation AddUp reads; n_inf, n_inf_0, f_V_mech
        /// and f_ADT keep their values.
        /// </summary>
        public override void Reset()
        {
            fValue = 0;
        }

        /// <summary>
        /// Computes nothing, so fValue must be set from outside before the ventilation AddUp uses
        /// it.
        /// </summary>
        public override void AddUp()
        {
        }

        protected P2HeatTransferCoefficientVentilationInfiltration(System.Runtime.Serialization.SerializationInfo in_info,
            System.Runtime.Serialization.StreamingContext in_context)
            : base(in_info,in_context)
        {
            int iVersion = in_info.GetInt32("m_SerVersionP2HeatTransferCoefficientVentilationInfiltration");

            // n_inf and f_V_mech are read in every version.
            m_fn_inf = in_info.GetSingle("m_fn_inf");
            m_ff_V_mech = in_info.GetSingle("m_ff_V_mech");

            // Example: a stream at version 30045 restores only n_inf and f_V_mech, while f_ADT and
            // n_inf_0 stay 0; at 30046 or later all four are read.
            if (iVersion >= 30046)
            {
                m_ff_ADT = in_info.GetSingle("m_ff_ADT");
                m_fn_inf_0 = in_info.GetSingle("m_fn_inf_0");
            }

            // Stamps the current version, so re-saved data carries the two newer keys.
            m_SerVersionP2HeatTransferCoefficientVentilationInfiltration = 30046;
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("m_SerVersionP2HeatTransferCoefficientVentilationInfiltration",
                m_SerVersionP2HeatTransferCoefficientVentilationInfiltration);

            base.GetObjectData(info, context);

            info.AddValue("m_fn_inf", m_fn_inf);
            info.AddValue("m_ff_V_mech", m_ff_V_mech);
            info.AddValue("m_ff_ADT", m_ff_ADT);
            info.AddValue("m_fn_inf_0", m_fn_inf_0);
        }
        #endregion
    }

	/// <summary>
    /// Class for all output parameters resulting in the heating/cooling module and related to mechanical ventilation heat losses.
    /// In DIN18599:2007-2, the H_V value is the heat loss conductance in [W/K].
    /// Norm reference: DIN V 18599-2:2007 Chapter 3.3.1
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class P2HeatTransferCoefficientVentilationMechanical : P0ResultsBaseClass, System.Runtime.Serialization.ISerializable, System.ICloneable
    {
        /// <summary>
        /// Written to streams; streams that have no version entry are read as version 0 by the
        /// deserialization constructor.
        /// </summary>
        private int m_SerVersionP2HeatTransferCoefficientVentilationMechanical = 20000;

        #region Variables
        private float m_fn_mech = 0;

        private float m_fn_mech_ABL = 0;
        private float m_fn_mech_ZUL = 0;
        private float m_fVdot_mech_b = 0;
        private float m_ff_V_mech = 0;
        #endregion
        #region Functions
        /// <summary>
        /// Delegates to CloneThis, which goes through the copy constructor.
        /// </summary>
        public object Clone()
        {
            return CloneThis();
        }

        public P2HeatTransferCoefficientVentilationMechanical CloneThis()
        {
            return new P2HeatTransferCoefficientVentilationMechanical(this);
        }

        // Constructor / Destructor
        #region Constructors

        /// <summary>
        /// Overriding the generic copy constructor.
        /// </summary>
        /// <param name="pExistingObject"></param>
        public P2HeatTransferCoefficientVentilationMechanical(P2HeatTransferCoefficientVentilationMechanical pExistingObject)
            : base(pExistingObject)
        {
            // With a null source all five values stay 0.
            if (pExistingObject == null)
            {
                return;
            }

            m_fn_mech = pExistingObject.m_fn_mech;

            m_fn_mech_ABL = pExistingObject.m_fn_mech_ABL;
            m_fn_mech_ZUL = pExistingObject.m_fn_mech_ZUL;
            m_fVdot_mech_b = pExistingObject.m_fVdot_mech_b;
            m_ff_V_mech = pExistingObject.m_ff_V_mech;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public P2HeatTransferCoefficientVentilationMechanical()
        {
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~P2HeatTransferCoefficientVentilationMechanical()
        {
        }	
        #endregion

        /// <summary>
        /// Clears jz and all five rates and flows; the base fValue is not touched here.
        /// </summary>
        public override void Reset()
        {
            jz = 0;

            m_fn_mech = 0;
            m_fn_mech_ABL = 0;
            m_fn_mech_ZUL = 0;
            m_fVdot_mech_b = 0;
            m_ff_V_mech = 0;
        }

        /// <summary>
        /// Computes nothing; fValue and the rates are only stored and read.
        /// </summary>
        public override void AddUp()
        {
        }

        public float fn_mech
        {
            get { return m_fn_mech; }
            set { m_fn_mech = value; }
        }

        public float fn_mech_ABL
        {
            get { return m_fn_mech_ABL; }
            set { m_fn_mech_ABL = value; }
        }

        public float fn_mech_ZUL
        {
            get { return m_fn_mech_ZUL; }
            set { m_fn_mech_ZUL = value; }
        }

        public float fVdot_mech_b
        {
            get { return m_fVdot_mech_b; }
            set { m_fVdot_mech_b = value; }
        }

        public float ff_V_mech
        {
            get { return m_ff_V_mech; }
            set { m_ff_V_mech = value; }
        }

        protected P2HeatTransferCoefficientVentilationMechanical(System.Runtime.Serialization.SerializationInfo in_info,
            System.Runtime.Serialization.StreamingContext in_context)
            : base(in_info,in_context)
        {
            // Starting at 0 makes a stream that has no version entry count as the oldest format.
            m_SerVersionP2HeatTransferCoefficientVentilationMechanical = 0;

            // Scans the entries by name because GetInt32 throws on a missing key; the loop stops
            // at the first match.
            System.Runtime.Serialization.SerializationInfoEnumerator info_enum = in_info.GetEnumerator();

            while (info_enum.MoveNext() == true)
            {
                if (info_enum.Current.Name.Equals("m_SerVersionP2HeatTransferCoefficientVentilationMechanical") == true)
                {
                    m_SerVersionP2HeatTransferCoefficientVentilationMechanical = in_info.GetInt32("m_SerVersionP2HeatTransferCoefficientVentilationMechanical");
                    break;
                }
            }

            // These five keys are read in every version, so each stream must hold them.
            m_fn_mech = in_info.GetSingle("m_fn_mech");

            m_fn_mech_ABL = in_info.GetSingle("m_fn_mech_ABL");
            m_fn_mech_ZUL = in_info.GetSingle("m_fn_mech_ZUL");
            m_fVdot_mech_b = in_info.GetSingle("m_fVdot_mech_b");
            m_ff_V_mech = in_info.GetSingle("m_ff_V_mech");

            // Example: a stream with no version entry gives version 0, so fValue is taken from the
            // m_fH_V_mech key; at version 20000 that key is not read and fValue stays as the base
            // constructor set it.
            if (m_SerVersionP2HeatTransferCoefficientVentilationMechanical < 20000)
            {
                // value of base class
                fValue = in_info.GetSingle("m_fH_V_mech"); 
            }

            // Stamps the current version, so a re-saved object is not read through the older
            // branch again.
            m_SerVersionP2HeatTransferCoefficientVentilationMechanical = 20000;
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("m_SerVersionP2HeatTransferCoefficientVentilationMechanical", m_SerVersionP2HeatTransferCoefficientVentilationMechanical);

            base.GetObjectData(info, context);

            info.AddValue("m_fn_mech", m_fn_mech);

            info.AddValue("m_fn_mech_ABL", m_fn_mech_ABL);
            info.AddValue("m_fn_mech_ZUL", m_fn_mech_ZUL);
            info.AddValue("m_fVdot_mech_b", m_fVdot_mech_b);
            info.AddValue("m_ff_V_mech", m_ff_V_mech);
        }
        #endregion
    }

	/// <summary>
    /// Class for all output parameters resulting in the heating/cooling module and related to natural ventilation heat losses and passive infiltration of fenestration system.
    /// Norm reference: DIN V 18599-2:2007 Chapter 3.3.3
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class P2HeatTransferCoefficientVentilationNatural : P0ResultsBaseClass, System.ICloneable
    {
        #region Variables
        /// <summary>
        /// This type implements ICloneable but not ISerializable, so its fields are stored by the
        /// default field serialization of the Serializable attribute, not under named keys.
        /// </summary>
        private float m_fn_win = 0;

        private float m_fdelta_n_win = 0;
        private float m_fdelta_n_win_mech = 0;
        private float m_fdelta_n_win_mech_0 = 0;

        private float m_f_win_seasonal = 0;
        private float m_fn_win_mth = 0;
        private float m_fn_win_min = 0;
        private float m_fn_win_min_mth = 0;
        private float m_fH_v_win_withoutSeasonalCorrection = 0;
        #endregion

		// Constructor / Destructor
		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public P2HeatTransferCoefficientVentilationNatural()
		{
		}
		#endregion
        public object Clone()
        {
            return CloneThis();
        }

        public P2HeatTransferCoefficientVentilationNatural CloneThis()
        {
            return new P2HeatTransferCoefficientVentilationNatural(this);
        }

        /// <summary>
        /// Overriding the generic copy constructor.
        /// </summary>
        /// <param name="pSource"></param>
        public P2HeatTransferCoefficientVentilationNatural(P2HeatTransferCoefficientVentilationNatural pSource)
            : base(pSource)
        {
            // pSource must not be null; all nine values are taken over one to one.
            m_fn_win = pSource.m_fn_win;
            m_fdelta_n_win = pSource.m_fdelta_n_win;
            m_fdelta_n_win_mech = pSource.m_fdelta_n_win_mech;
            m_fdelta_n_win_mech_0 = pSource.m_fdelta_n_win_mech_0;

            m_f_win_seasonal = pSource.m_f_win_seasonal;
            m_fn_win_mth = pSource.m_fn_win_mth;
            m_fn_win_min = pSource.m_fn_win_min;
            m_fn_win_min_mth = pSource.m_fn_win_min_mth;
            m_fH_v_win_withoutSeasonalCorrection = pSource.m_fH_v_win_withoutSeasonalCorrection;
        }

        public float fn_win
        {
            get { return m_fn_win; }
            set { m_fn_win = value; }
        }

        public float fdelta_n_win
        {
            get { return m_fdelta_n_win; }
            set { m_fdelta_n_win = value; }
        }

        public float fdelta_n_win_mech
        {
            get { return m_fdelta_n_win_mech; }
            set { m_fdelta_n_win_mech = value; }
        }

        public float fdelta_n_win_mech_0
        {
            get { return m_fdelta_n_win_mech_0; }
            set { m_fdelta_n_win_mech_0 = value; }
        }

        public float f_win_seasonal
        {
            get { return m_f_win_seasonal; }
            set { m_f_win_seasonal = value; }
        }

        public float fn_win_mth
        {
            get { return m_fn_win_mth; }
            set { m_fn_win_mth = value; }
        }

        public float fn_win_min
        {
            get { return m_fn_win_min; }
            set { m_fn_win_min = value; }
        }

        public float fn_win_min_mth
        {
            get { return m_fn_win_min_mth; }
            set { m_fn_win_min_mth = value; }
        }

        public float fH_v_win_withoutSeasonalCorrection
        {
            get { return m_fH_v_win_withoutSeasonalCorrection; }
            set { m_fH_v_win_withoutSeasonalCorrection = value; }
        }

        /// <summary>
        /// Clears only jz; the nine rates and factors keep their values, and the owning ventilation
        /// result replaces the whole object in its own Reset.
        /// </summary>
        public override void Reset()
        {
            jz = 0;
        }

        /// <summary>
        /// Computes nothing; the ventilation AddUp reads this object's fValue as it stands.
        /// </summary>
        public override void AddUp()
        {
        }
    }
}
