/*
 * Holds one default air-conditioning parameter set: an identifier and number, one annual and
 * twelve monthly sets of specific energy characteristics, four short-coded options for
 * humidification and heat recovery, ten temperature values and three additional factors. Clone and
 * the copy constructor make a deep copy. They rebuild each nested characteristics object, so the
 * copy shares none of them with the source. Persistence goes through ISerializable. GetObjectData
 * writes every field under its field name, together with a version number. The protected
 * constructor reads them back, and takes the three additional factors only from streams whose
 * version is at least 30045.
 */
namespace DIN18599DataModel.DIN18599MethodParameters.P3AirConditioning
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Serializable]
    public class P3ACDefaultConfiguration: ISerializable, System.ICloneable
    {
        // arbitrary number used to track versions during serialization
        private int m_SerVersionP3ACDefaultConfiguration = 30045;

        /// <summary>
        /// Both the strID and the trID property read and write this field.
        /// </summary>
        private string m_strID;
        private short m_sNr;
        /// <summary>
        /// Returns a deep copy through CloneThis and the copy constructor; callers must cast the
        /// object result.
        /// </summary>
        public object Clone() { return this.CloneThis(); }
        public P3ACDefaultConfiguration CloneThis()
        {
            return new P3ACDefaultConfiguration(this);
        }

        // Specific Demands Annual
        private P3ACSpecificEnergyCharacteristics m_AnnualCharacteristics = new P3ACSpecificEnergyCharacteristics();

        // Specific Demands
        private P3ACSpecificEnergyCharacteristics[] m_MonthlyCharacteristics = new P3ACSpecificEnergyCharacteristics[12];

        // Humidification Requirement
        private short m_enumHumidificationRequirement;
        // Type of humidification
        private short m_enumTypeHumidification;

        // Type of heat recovery
        private short m_enumTypeHeatRecovery;
        private short m_enumHeatRecoveryRate;

        // Temperatures                                        
        private float m_t_H_r_14C_12h;
        private float m_t_St_r_14C_12h;
        private float m_t_C_r_14C_12h;
        private float m_t_Wrg_r_14C_12h;
        private float m_t_VB_r_14C_12h;
        private float m_t_H_r_22C_12h;
        private float m_t_St_r_22C_12h;
        private float m_t_C_r_22C_12h;
        private float m_t_Wrg_r_22C_12h;
        private float m_t_VB_r_22C_12h;

        // Additional Parameters
        private float m_ff_IEC_18;
        private float m_fg_IEC_u;
        private float m_fg_IEC_o;

        // copy constructor
        public P3ACDefaultConfiguration(P3ACDefaultConfiguration pExistingObject)
        {
            // With a null source the field initializers have already run. The object therefore
            // keeps a fresh annual characteristics object and a 12-slot monthly array whose
            // entries are all null, because only the parameterless constructor fills those slots.
            if (pExistingObject == null)
                return;

            // Strings are immutable, so sharing the identifier reference still leaves the copy
            // independent.
            m_strID = pExistingObject.m_strID;
            m_sNr = pExistingObject.m_sNr;
            // If the source's annual object is null, the fresh one from the field initializer
            // stays in place instead of being replaced by null.
            if (pExistingObject.m_AnnualCharacteristics != null)
                m_AnnualCharacteristics = new P3ACSpecificEnergyCharacteristics(pExistingObject.m_AnnualCharacteristics);
            if (pExistingObject.m_MonthlyCharacteristics != null)
            {
                // The new array takes the source's length, not a fixed 12. Each element is rebuilt
                // through the nested copy constructor, so a null source slot becomes a new
                // all-zero object instead of staying null.
                m_MonthlyCharacteristics = new P3ACSpecificEnergyCharacteristics[pExistingObject.m_MonthlyCharacteristics.Length];
                for (int i = 0; i < pExistingObject.m_MonthlyCharacteristics.Length; i++)
                    m_MonthlyCharacteristics[i] = new P3ACSpecificEnergyCharacteristics(pExistingObject.m_MonthlyCharacteristics[i]);
            }
            m_enumHumidificationRequirement = pExistingObject.m_enumHumidificationRequirement;
            m_enumTypeHumidification = pExistingObject.m_enumTypeHumidification;
            m_enumTypeHeatRecovery = pExistingObject.m_enumTypeHeatRecovery;
            m_enumHeatRecoveryRate = pExistingObject.m_enumHeatRecoveryRate;
            m_t_H_r_14C_12h = pExistingObject.m_t_H_r_14C_12h;
            m_t_St_r_14C_12h = pExistingObject.m_t_St_r_14C_12h;
            m_t_C_r_14C_12h = pExistingObject.m_t_C_r_14C_12h;
            m_t_Wrg_r_14C_12h = pExistingObject.m_t_Wrg_r_14C_12h;
            m_t_VB_r_14C_12h = pExistingObject.m_t_VB_r_14C_12h;
            m_t_H_r_22C_12h = pExistingObject.m_t_H_r_22C_12h;
            m_t_St_r_22C_12h = pExistingObject.m_t_St_r_22C_12h;
            m_t_C_r_22C_12h = pExistingObject.m_t_C_r_22C_12h;
            m_t_Wrg_r_22C_12h = pExistingObject.m_t_Wrg_r_22C_12h;
            m_t_VB_r_22C_12h = pExistingObject.m_t_VB_r_22C_12h;
            m_ff_IEC_18 = pExistingObject.m_ff_IEC_18;
            m_fg_IEC_u = pExistingObject.m_fg_IEC_u;
            m_fg_IEC_o = pExistingObject.m_fg_IEC_o;
        }

        /// <summary>
        /// Fills all twelve monthly slots, so a freshly built object has no null monthly entry;
        /// every value starts at zero.
        /// </summary>
        public P3ACDefaultConfiguration()
        {
            m_AnnualCharacteristics = new P3ACSpecificEnergyCharacteristics();
            
            for (short i = 0; i < 12; i++)
                m_MonthlyCharacteristics[i] = new P3ACSpecificEnergyCharacteristics();
        }

        public string strID
        {
            get
            {
                return m_strID;
            }
            set
            {
                m_strID = value;
            }
        }
        public short Nr
        {
            get
            {
                return m_sNr;
            }
            set
            {
                m_sNr = value;
            }
        }
        public P3ACSpecificEnergyCharacteristics AnnualCharacteristics
        {
            get
            {
                return m_AnnualCharacteristics;
            }
            set
            {
                m_AnnualCharacteristics = value;
            }
        }
        /// <summary>
        /// The getter hands out the live array, so changing its elements changes this object. The
        /// setter stores any array, of any length or null, without checking.
        /// </summary>
        public P3ACSpecificEnergyCharacteristics[] MonthlyCharacteristics
        {
            get
            {
                return m_MonthlyCharacteristics;
            }
            set
            {
                m_MonthlyCharacteristics = value;
            }
        }

        /// <summary>
        /// Alias of strID: both read and write m_strID, so setting either one changes the other.
        /// </summary>
        public string trID 
        {
            get
            {
                return m_strID;
            }
            set
            {
                m_strID = value;
            }
        }
        public short enumHumidificationRequirement 
        {
            get
            {
                return m_enumHumidificationRequirement;
            }
            set
            {
                m_enumHumidificationRequirement = value;
            }
        }
        public short enumTypeHumidification
        {
            get
            {
                return m_enumTypeHumidification;
            }
            set
            {
                m_enumTypeHumidification = value;
            }
        }
        public short enumTypeHeatRecovery
        {
            get
            {
                return m_enumTypeHeatRecovery;
            }
            set
            {
                m_enumTypeHeatRecovery = value;
            }
        }
        public short enumHeatRecoveryRate
        {
            get
            {
                return m_enumHeatRecoveryRate;
            }
            set
            {
                m_enumHeatRecoveryRate = value;
            }
        }
        public float t_H_r_14C_12h
        {
            get
            {
                return m_t_H_r_14C_12h;
            }
            set
            {
                m_t_H_r_14C_12h = value;
            }
        }
        public float t_St_r_14C_12h
        {
            get
            {
                return m_t_St_r_14C_12h;
            }
            set
            {
                m_t_St_r_14C_12h = value;
            }
        }
        public float t_C_r_14C_12h
        {
            get
            {
                return m_t_C_r_14C_12h;
            }
            set
            {
                m_t_C_r_14C_12h = value;
            }
        }
        public float t_Wrg_r_14C_12h
        {
            get
            {
                return m_t_Wrg_r_14C_12h;
            }
            set
            {
                m_t_Wrg_r_14C_12h = value;
            }
        }
        public float t_VB_r_14C_12h
        {
            get
            {
                return m_t_VB_r_14C_12h;
            }
            set
            {
                m_t_VB_r_14C_12h = value;
            }
        }
        public float t_H_r_22C_12h
        {
            get
            {
                return m_t_H_r_22C_12h;
            }
            set
            {
                m_t_H_r_22C_12h = value;
            }
        }
        public float t_St_r_22C_12h
        {
            get
            {
                return m_t_St_r_22C_12h;
            }
            set
            {
                m_t_St_r_22C_12h = value;
            }
        }
        public float t_C_r_22C_12h
        {
            get
            {
                return m_t_C_r_22C_12h;
            }
            set
            {
                m_t_C_r_22C_12h = value;
            }
        }
        public float t_Wrg_r_22C_12h
        {
            get
            {
                return m_t_Wrg_r_22C_12h;
            }
            set
            {
                m_t_Wrg_r_22C_12h = value;
            }
        }
        public float t_VB_r_22C_12h
        {
            get
            {
                return m_t_VB_r_22C_12h;
            }
            set
            {
                m_t_VB_r_22C_12h = value;
            }
        }
        public float ff_IEC_18
        {
            get
            {
                return m_ff_IEC_18;
            }
            set
            {
                m_ff_IEC_18 = value;
            }
        }
        public float fg_IEC_u
        {
            get
            {
                return m_fg_IEC_u;
            }
            set
            {
                m_fg_IEC_u = value;
            }
        }
        public float fg_IEC_o
        {
            get
            {
                return m_fg_IEC_o;
            }
            set
            {
                m_fg_IEC_o = value;
            }
        }

        /// <summary>
        /// Field initializers run first, so the annual object they create is replaced by the stored
        /// one. Each key read here must exist in the stream or SerializationInfo throws, and the
        /// keys must match those GetObjectData writes.
        /// </summary>
        protected P3ACDefaultConfiguration(SerializationInfo info, StreamingContext ctxt)
        {
            int serVersion = (int) info.GetInt32("m_SerVersionP3ACDefaultConfiguration");

            m_strID = (string) info.GetString("m_strID");
            m_sNr = (short) info.GetInt16("m_sNr");
            m_AnnualCharacteristics = (P3ACSpecificEnergyCharacteristics) info.GetValue("m_AnnualCharacteristics", typeof(P3ACSpecificEnergyCharacteristics));
            // The monthly array is taken as stored, with whatever length and entries the stream
            // holds; it is not padded to 12.
            m_MonthlyCharacteristics = (P3ACSpecificEnergyCharacteristics[]) info.GetValue("m_MonthlyCharacteristics", typeof(P3ACSpecificEnergyCharacteristics[]));
            m_enumHumidificationRequirement = (short) info.GetInt16("m_enumHumidificationRequirement");
            m_enumTypeHumidification = (short) info.GetInt16("m_enumTypeHumidification");
            m_enumTypeHeatRecovery = (short) info.GetInt16("m_enumTypeHeatRecovery");
            m_enumHeatRecoveryRate = (short) info.GetInt16("m_enumHeatRecoveryRate");
            m_t_H_r_14C_12h = (float) info.GetSingle("m_t_H_r_14C_12h");
            m_t_St_r_14C_12h = (float) info.GetSingle("m_t_St_r_14C_12h");
            m_t_C_r_14C_12h = (float) info.GetSingle("m_t_C_r_14C_12h");
            m_t_Wrg_r_14C_12h = (float) info.GetSingle("m_t_Wrg_r_14C_12h");
            m_t_VB_r_14C_12h = (float) info.GetSingle("m_t_VB_r_14C_12h");
            m_t_H_r_22C_12h = (float) info.GetSingle("m_t_H_r_22C_12h");
            m_t_St_r_22C_12h = (float) info.GetSingle("m_t_St_r_22C_12h");
            m_t_C_r_22C_12h = (float) info.GetSingle("m_t_C_r_22C_12h");
            m_t_Wrg_r_22C_12h = (float) info.GetSingle("m_t_Wrg_r_22C_12h");
            m_t_VB_r_22C_12h = (float) info.GetSingle("m_t_VB_r_22C_12h");
            // Streams written before version 30045 hold no entries for the three additional
            // factors, so reading them would throw. Here they are skipped and stay 0; for example,
            // a stream with version 30000 yields ff_IEC_18, fg_IEC_u and fg_IEC_o all equal to 0.
            if (serVersion >= 30045)
            {
                m_ff_IEC_18 = (float) info.GetSingle("m_ff_IEC_18");
                m_fg_IEC_u = (float) info.GetSingle("m_fg_IEC_u");
                m_fg_IEC_o = (float) info.GetSingle("m_fg_IEC_o");
            }
        }
    
        /// <summary>
        /// Writes the version first, then every field under the key the deserializing constructor
        /// reads. A new field needs a key here, a matching read in the constructor, and a version
        /// gate like the one for the additional factors so that older streams still load.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_SerVersionP3ACDefaultConfiguration", m_SerVersionP3ACDefaultConfiguration);
            info.AddValue("m_strID", m_strID);
            info.AddValue("m_sNr", m_sNr);
            info.AddValue("m_AnnualCharacteristics", m_AnnualCharacteristics);
            info.AddValue("m_MonthlyCharacteristics", m_MonthlyCharacteristics);
            info.AddValue("m_enumHumidificationRequirement", m_enumHumidificationRequirement);
            info.AddValue("m_enumTypeHumidification", m_enumTypeHumidification);
            info.AddValue("m_enumTypeHeatRecovery", m_enumTypeHeatRecovery);
            info.AddValue("m_enumHeatRecoveryRate", m_enumHeatRecoveryRate);
            info.AddValue("m_t_H_r_14C_12h", m_t_H_r_14C_12h);
            info.AddValue("m_t_St_r_14C_12h", m_t_St_r_14C_12h);
            info.AddValue("m_t_C_r_14C_12h", m_t_C_r_14C_12h);
            info.AddValue("m_t_Wrg_r_14C_12h", m_t_Wrg_r_14C_12h);
            info.AddValue("m_t_VB_r_14C_12h", m_t_VB_r_14C_12h);
            info.AddValue("m_t_H_r_22C_12h", m_t_H_r_22C_12h);
            info.AddValue("m_t_St_r_22C_12h", m_t_St_r_22C_12h);
            info.AddValue("m_t_C_r_22C_12h", m_t_C_r_22C_12h);
            info.AddValue("m_t_Wrg_r_22C_12h", m_t_Wrg_r_22C_12h);
            info.AddValue("m_t_VB_r_22C_12h", m_t_VB_r_22C_12h);
            info.AddValue("m_ff_IEC_18", m_ff_IEC_18);
            info.AddValue("m_fg_IEC_u", m_fg_IEC_u);
            info.AddValue("m_fg_IEC_o", m_fg_IEC_o);
        }   
    }
}
