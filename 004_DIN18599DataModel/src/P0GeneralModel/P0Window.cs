/*
 * Holds one window's glazing coefficients: a D65 transmittance, three reduction factors k_1 to
 * k_3, F_F and F_w, a perpendicular g value, a U value, a glazing-type code and a reference count.
 * The constructors fill these fields and derive the effective transmittance as the product of the
 * transmittance and the three k factors. The copy constructor is shared by Clone, CloneThis and
 * CloneLeaf. Serialization writes a version key plus each field by name, and deserialization reads
 * them back the same way.
 */
using System;
using DIN18599DataModel;


using System.Xml.Serialization;
using System.Runtime.Serialization;

using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
	[ComVisibleAttribute(true), ClassInterface(ClassInterfaceType.AutoDual)]
	[Serializable]
	public class P0Window : P0BaseClass,  System.Runtime.Serialization.ISerializable, System.ICloneable
	{


		/// <summary>
		/// Version written by GetObjectData. Deserialization sets it to 0 when the stream has no
		/// such key, then resets it to 10800.
		/// </summary>
		private int m_SerVersionP0Window = 10800;

		public override P0BaseClass CloneLeaf() { return new P0Window(this); }


		protected float m_fk_1;
		protected float m_fk_2;
		protected float m_fk_3; 
		protected float m_ftau_D65_SNA; 
		protected float m_ftau_eff_D65_SNA;
		protected int m_iReferenceCount;
		/// <summary>
		/// These initializers are the only source of F_F and F_w for the parameterless and internal
		/// constructors, which never assign them.
		/// </summary>
		protected float m_fF_F = 0.7f;
		protected float m_fF_w = 0.9f;


		protected float m_fg_perpendicular;
		protected float m_fU;

		protected short m_enumEnEVGlazingType;

		public P0Window()
		{

		}

		/// <summary>
		/// The transmittance starts at 0, so the derived effective value is 0 * 0.7 * 0.9 * 0.85 =
		/// 0. The g, U and glazing-type fields stay 0.
		/// </summary>
		public P0Window(string pID
						, string pName)
		{
			m_strObjectID = pID;
			m_strName = pName;

			m_ftau_D65_SNA = 0;
			m_fk_1 = 0.7f;
			m_fk_2 = 0.9f;
			m_fk_3 = 0.85f;
			m_ftau_eff_D65_SNA = m_ftau_D65_SNA * m_fk_1 * m_fk_2 * m_fk_3;

			m_fF_F = 0.7f;
			m_fF_w = 0.9f;

		}


		// Koeffizienten
		internal P0Window
			(string pID
				, string pName
				, float pftau_D65_SNA
				, float pfk_1
				, float pfk_2
				, float pfk_3
				, float pfU
				, float pfg)
			: base(pID
					, pName)
		{

			m_ftau_D65_SNA = pftau_D65_SNA;

			m_fg_perpendicular = pfg;
			m_fU = pfU;

			m_fk_1 = pfk_1;
			m_fk_2 = pfk_2;
			m_fk_3 = pfk_3;
			// Example: a transmittance of 0.8 with k factors 0.7, 0.9 and 0.85 gives 0.8 * 0.5355
			// = 0.4284. The glazing type stays 0.
			m_ftau_eff_D65_SNA = m_ftau_D65_SNA * m_fk_1 * m_fk_2 * m_fk_3;



		}

		internal P0Window
			(string pID
				, string pName
				, float pftau_D65_SNA
				, float pfk_1
				, float pfk_2
				, float pfk_3
				, float pfU
				, float pfg
				, short pshEVtype)
			: base(pID
					, pName)
		{

			m_ftau_D65_SNA = pftau_D65_SNA;

			m_fg_perpendicular = pfg;
			m_fU = pfU;

			m_fk_1 = pfk_1;
			m_fk_2 = pfk_2;
			m_fk_3 = pfk_3;
			m_ftau_eff_D65_SNA = m_ftau_D65_SNA * m_fk_1 * m_fk_2 * m_fk_3;
			
			// This constructor differs from the previous one only in setting the glazing type.
			m_enumEnEVGlazingType = pshEVtype;

		}


		public object Clone()
		{
			return new P0Window(this);
		}

		public P0Window CloneThis()
		{
			return new P0Window(this);
		}


		/// <summary>
		/// Copies the stored effective transmittance as it is, without recomputing it from the
		/// copied factors.
		/// </summary>
		public P0Window(P0Window pExist)
			: base(pExist)
		{

			m_ftau_D65_SNA = pExist.m_ftau_D65_SNA;

			m_fg_perpendicular = pExist.m_fg_perpendicular;
			m_fU = pExist.m_fU;

			m_fk_1 = pExist.m_fk_1;
			m_fk_2 = pExist.m_fk_2;
			m_fk_3 = pExist.m_fk_3;
			m_ftau_eff_D65_SNA = pExist.m_ftau_eff_D65_SNA;

			m_iReferenceCount = pExist.m_iReferenceCount;

			m_fF_F = pExist.m_fF_F;
			m_fF_w = pExist.m_fF_w;

			m_enumEnEVGlazingType = pExist.m_enumEnEVGlazingType;
		}


		#region Properties

		public float fk_1
		{
			get { return m_fk_1; }
			set { m_fk_1 = value; }
		}

		public float fk_2
		{
			get { return m_fk_2; }
			set { m_fk_2 = value; }
		}

		public float fk_3
		{
			get { return m_fk_3; }
			set { m_fk_3 = value; }
		}


		public float ftau_D65_SNA
		{
			get { return m_ftau_D65_SNA; }
			set { m_ftau_D65_SNA = value; }
		}

		/// <summary>
		/// The getter recomputes the value from the current factors, so a value assigned through
		/// the setter is never returned here. That assigned value only reaches copies and
		/// serialized data.
		/// </summary>
		public float ftau_eff_D65_SNA
		{
			get { return m_ftau_D65_SNA * m_fk_1 * m_fk_2 * m_fk_3; }
			set { m_ftau_eff_D65_SNA = value; }
		}

		public int iReferenceCount
		{
			get { return m_iReferenceCount; }
			set { m_iReferenceCount = value; }
		}

		public float fF_F
		{
			get { return m_fF_F; }
			set { m_fF_F = value; }
		}

		public float fF_w
		{
			get { return m_fF_w; }
			set { m_fF_w = value; }
		}

		public float fg_perpendicular
		{
			get { return m_fg_perpendicular; }
			set { m_fg_perpendicular = value; }
		}

		public float fU
		{
			get { return m_fU; }
			set { m_fU = value; }
		}

		public short enumEnEVGlazingType
		{
			get { return m_enumEnEVGlazingType; }
			set { m_enumEnEVGlazingType = value; }
		}
		

		#endregion

		#region Serialisation
		protected P0Window(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Check version number
			m_SerVersionP0Window = 0;
			// GetInt32 throws when a name is absent, so the entries are scanned first to check
			// whether a version key exists at all.
			SerializationInfoEnumerator serenum = info.GetEnumerator();
			while (serenum.MoveNext())
			{
				if (serenum.Current.Name.Equals("m_SerVersionP0Window"))
				{
					m_SerVersionP0Window = info.GetInt32("m_SerVersionP0Window");
					break;
				}
			}
			



			m_fk_1 = info.GetSingle("m_fk_1");
			m_fk_2 = info.GetSingle("m_fk_2");
			m_fk_3 = info.GetSingle("m_fk_3");
			m_ftau_D65_SNA = info.GetSingle("m_ftau_D65_SNA");
			m_ftau_eff_D65_SNA = info.GetSingle("m_ftau_eff_D65_SNA");
			m_iReferenceCount = info.GetInt32("m_iReferenceCount");
			

			m_fF_F = info.GetSingle("m_fF_F");
			m_fF_w = info.GetSingle("m_fF_w");

			

			m_fg_perpendicular = info.GetSingle("m_fg_perpendicular");
			m_fU = info.GetSingle("m_fU");
			// Version 0 means no version key was found. In that case a missing glazing-type entry
			// falls back to 0. Otherwise the entry is required, and its absence throws.
			if(0 == m_SerVersionP0Window)
			{
				try
				{
					m_enumEnEVGlazingType = info.GetInt16("m_enumEnEVGlazingType");					
				}
				catch
				{
					m_enumEnEVGlazingType = 0;
				}
			}			
			else
			{
				m_enumEnEVGlazingType = info.GetInt16("m_enumEnEVGlazingType");
			}



			// Resetting to the current version makes a later GetObjectData write 10800, even for
			// objects read from unversioned data.
			m_SerVersionP0Window = 10800;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Values are looked up by name on reading, so writing the version before the base data
			// places no ordering demand on the reader.
			info.AddValue("m_SerVersionP0Window", m_SerVersionP0Window);

			base.GetObjectData(info, context);
			info.AddValue("m_fk_1", m_fk_1);
			info.AddValue("m_fk_2", m_fk_2);
			info.AddValue("m_fk_3", m_fk_3);

			info.AddValue("m_ftau_D65_SNA", m_ftau_D65_SNA);
			info.AddValue("m_ftau_eff_D65_SNA", m_ftau_eff_D65_SNA);

			info.AddValue("m_iReferenceCount", m_iReferenceCount);


			info.AddValue("m_fF_F", m_fF_F);
			info.AddValue("m_fF_w", m_fF_w);

			info.AddValue("m_fg_perpendicular", m_fg_perpendicular);
			info.AddValue("m_fU", m_fU);

			info.AddValue("m_enumEnEVGlazingType", m_enumEnEVGlazingType);
			
		}
		#endregion;




	}
}
