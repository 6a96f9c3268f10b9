/*
 * Holds the results that the heating and cooling calculation produces for one fenestration system.
 * These are total energy transmittance and tau_D_65_SNA values, each with a reference-state
 * counterpart, plus g_tot, F_V and I_V. It also owns four P2EffectiveTotalEnergyTransmittance
 * objects, one for each winter or summer and heating or cooling case. The class only adds fields
 * and pass-through properties to its base and computes nothing itself.
 */
using System;
namespace DIN18599DataModel.P2HeatingCooling
{
	/// <summary>
	/// Class for vlaues which are computed in the HeatingCooling module and are related to the fenestration system.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [Serializable]
    public class P2ResultsParameterFenestrationSystem : P2ResultsParameterConstructionElement
	{
		private float m_fg;
		private float m_fg_Ref;
		private float m_ftau_D_65_SNA;
		private float m_ftau_D_65_SNA_Ref;
		protected float m_ftau_eff_D65_SNA;
		protected float m_fI_V;

		/// <summary>
		/// g_tot and F_V start at -1, while the other float fields start at 0.
		/// </summary>
		protected float m_fg_tot = -1;/*!< g_tot   [-]*/
		protected float m_fF_V = -1;

		/// <summary>
		/// Four separate instances are created per object, so the season and mode cases never share
		/// one result unless a setter assigns the same object to two of them.
		/// </summary>
		protected P2EffectiveTotalEnergyTransmittance m_g_eff_winter_heating = new P2EffectiveTotalEnergyTransmittance();
		protected P2EffectiveTotalEnergyTransmittance m_g_eff_summer_heating = new P2EffectiveTotalEnergyTransmittance();
		protected P2EffectiveTotalEnergyTransmittance m_g_eff_winter_cooling = new P2EffectiveTotalEnergyTransmittance();
		protected P2EffectiveTotalEnergyTransmittance m_g_eff_summer_cooling = new P2EffectiveTotalEnergyTransmittance();
		

		public P2ResultsParameterFenestrationSystem()
		{
		}

		/// <summary>
		/// total energy transmittance
		/// </summary>
		public float	fg 
		{
			get {return m_fg;}
			set {m_fg = value;}
		}

		/// <summary>
		/// total energy transmittance in reference state
		/// </summary>
		public float fg_Ref
		{
			get {return m_fg_Ref;}
			set {m_fg_Ref = value;}
		}

		public float ftau_D_65_SNA 
		{
			get {return m_ftau_D_65_SNA;}
			set {m_ftau_D_65_SNA = value;}
		}

		public float ftau_D_65_SNA_Ref
		{
			get {return m_ftau_D_65_SNA_Ref;}
			set {m_ftau_D_65_SNA_Ref = value;}
		}

		public float ftau_eff_D65_SNA
		{
			get {return m_ftau_eff_D65_SNA;}
			set {m_ftau_eff_D65_SNA = value;}
		}


		public float fg_tot
		{
			get {return m_fg_tot;}
			set {m_fg_tot = value;}
		}

		public float fF_V
		{
			get {return m_fF_V;}
			set {m_fF_V = value;}
		}

		public P2EffectiveTotalEnergyTransmittance g_eff_winter_heating
		{
			get {return m_g_eff_winter_heating;}
			set {m_g_eff_winter_heating = value;}
		}

		public P2EffectiveTotalEnergyTransmittance g_eff_summer_heating
		{
			get {return m_g_eff_summer_heating;}
			set {m_g_eff_summer_heating = value;}
		}

		public P2EffectiveTotalEnergyTransmittance g_eff_winter_cooling
		{
			get {return m_g_eff_winter_cooling;}
			set {m_g_eff_winter_cooling = value;}
		}

		public P2EffectiveTotalEnergyTransmittance g_eff_summer_cooling
		{
			get {return m_g_eff_summer_cooling;}
			set {m_g_eff_summer_cooling = value;}
		}


		public float fI_V
		{
			get {return m_fI_V;}
			set {m_fI_V = value;}
		}

		/// <summary>
		/// Starts false on a new object; nothing in this class sets it.
		/// </summary>
		public bool bConsistencyCheckDone { get; set; }
	}
}
