/*
 * Holds seven short-valued specific energy characteristics, used as the annual entry and the
 * per-month entries of the air-conditioning default configuration. The copy constructor and Clone
 * copy the seven values. ISerializable saves them under their field names together with a version
 * entry, and the protected constructor reads them back.
 */
namespace DIN18599DataModel.DIN18599MethodParameters.P3AirConditioning
{
    using System;
    using System.Runtime.Serialization;
    using System.Runtime.InteropServices;

    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Serializable]
    public class P3ACSpecificEnergyCharacteristics: ISerializable, System.ICloneable
    {
        // arbitrary number used to track versions during serialization
        private int m_SerVersionP3ACSpecificEnergyCharacteristics = 10702;
        /// <summary>
        /// Returns an independent copy, since all state is value-typed.
        /// </summary>
        public object Clone() { return this.CloneThis(); }
        public P3ACSpecificEnergyCharacteristics CloneThis()
        {
            return new P3ACSpecificEnergyCharacteristics(this);
        }
        private short m_sq_H_18C_12h;
        private short m_sg_H_u;
        private short m_sg_H_o;
        private short m_sq_St_18C_12h;
        private short m_sq_C_18C_12h;
        private short m_sg_C_u;
        private short m_sg_C_o;

        // copy constructor
        public P3ACSpecificEnergyCharacteristics(P3ACSpecificEnergyCharacteristics pExistingObject)
        {
            // A null source leaves every value at 0, the same as the parameterless constructor. As
            // a result, copying a null monthly slot in the default configuration yields an
            // all-zero object.
            if (pExistingObject == null)
                return;

            m_sq_H_18C_12h = pExistingObject.m_sq_H_18C_12h;
            m_sg_H_u = pExistingObject.m_sg_H_u;
            m_sg_H_o = pExistingObject.m_sg_H_o;
            m_sq_St_18C_12h = pExistingObject.m_sq_St_18C_12h;
            m_sq_C_18C_12h = pExistingObject.m_sq_C_18C_12h;
            m_sg_C_u = pExistingObject.m_sg_C_u;
            m_sg_C_o = pExistingObject.m_sg_C_o;
        }

        /// <summary>
        /// All seven values start at 0.
        /// </summary>
        public P3ACSpecificEnergyCharacteristics() {}

        public short sq_H_18C_12h
        {
            get
            {
                return m_sq_H_18C_12h;
            }
            set
            {
                m_sq_H_18C_12h = value;
            }
        }
        public short sg_H_u
        {
            get
            {
                return m_sg_H_u;
            }
            set
            {
                m_sg_H_u = value;
            }
        }
        public short sg_H_o
        {
            get
            {
                return m_sg_H_o;
            }
            set
            {
                m_sg_H_o = value;
            }
        }
        public short sq_St_18C_12h
        {
            get
            {
                return m_sq_St_18C_12h;
            }
            set
            {
                m_sq_St_18C_12h = value;
            }
        }
        public short sq_C_18C_12h
        {
            get
            {
                return m_sq_C_18C_12h;
            }
            set
            {
                m_sq_C_18C_12h = value;
            }
        }
        public short sg_C_u
        {
            get
            {
                return m_sg_C_u;
            }
            set
            {
                m_sg_C_u = value;
            }
        }
        public short sg_C_o
        {
            get
            {
                return m_sg_C_o;
            }
            set
            {
                m_sg_C_o = value;
            }
        }

        /// <summary>
        /// Reads the seven values by the keys GetObjectData writes; a missing key makes
        /// SerializationInfo throw. The stored version entry is not read. The field is set to the
        /// same constant the initializer already gives, so a re-save always writes 10702.
        /// </summary>
        protected P3ACSpecificEnergyCharacteristics(SerializationInfo info, StreamingContext ctxt)
        {
            m_sq_H_18C_12h = (short) info.GetInt16("m_sq_H_18C_12h");
            m_sg_H_u = (short) info.GetInt16("m_sg_H_u");
            m_sg_H_o = (short) info.GetInt16("m_sg_H_o");
            m_sq_St_18C_12h = (short) info.GetInt16("m_sq_St_18C_12h");
            m_sq_C_18C_12h = (short) info.GetInt16("m_sq_C_18C_12h");
            m_sg_C_u = (short) info.GetInt16("m_sg_C_u");
            m_sg_C_o = (short) info.GetInt16("m_sg_C_o");

            m_SerVersionP3ACSpecificEnergyCharacteristics = 10702;
        }
    
        /// <summary>
        /// Writes the version entry, then the seven values. Any key renamed here must also change
        /// in the constructor above, or saved data can no longer be read.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_SerVersionP3ACSpecificEnergyCharacteristics", m_SerVersionP3ACSpecificEnergyCharacteristics);
            info.AddValue("m_sq_H_18C_12h", m_sq_H_18C_12h);
            info.AddValue("m_sg_H_u", m_sg_H_u);
            info.AddValue("m_sg_H_o", m_sg_H_o);
            info.AddValue("m_sq_St_18C_12h", m_sq_St_18C_12h);
            info.AddValue("m_sq_C_18C_12h", m_sq_C_18C_12h);
            info.AddValue("m_sg_C_u", m_sg_C_u);
            info.AddValue("m_sg_C_o", m_sg_C_o);
        }   
    }
}
