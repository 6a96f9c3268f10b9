/*
 * Base of the result types: a protected float total, jz, exposed as fValue, which subclasses
 * rebuild from their parts in AddUp. The copy constructor and the serialization constructor
 * restore only jz, so a subclass that holds more state copies it itself, as P0MonthlyValue does
 * with its month array.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    /// <summary>
    /// Base of the result classes: one total value that AddUp builds from the parts and Reset clears.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0ResultsBaseClass
    {
        /// <summary>
        /// The total value.
        /// </summary>
        protected float jz;

        public P0ResultsBaseClass()
        {
        }

        /// <summary>
        /// A null pExist leaves the total at 0 instead of throwing.
        /// </summary>
        public P0ResultsBaseClass(P0ResultsBaseClass pExist)
        {
            if (pExist == null)
            {
                return;
            }
            jz = pExist.jz;
        }

        /// <summary>
        /// Reads back the single "jz" entry that GetObjectData writes; the two key names must stay
        /// identical.
        /// </summary>
        protected P0ResultsBaseClass(SerializationInfo info, StreamingContext context)
        {
            jz = info.GetSingle("jz");
        }

        public float fValue
        {
            get { return jz; }
            set { jz = value; }
        }

        public virtual void Reset()
        {
            jz = 0;
        }

        /// <summary>
        /// Does nothing here, so fValue keeps whatever was set; P0HeatTransferringArea and
        /// P0MonthlyValue override it to sum their parts.
        /// </summary>
        public virtual void AddUp()
        {
        }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so array fields would be shared; P0MonthlyValue
        /// overrides this to copy its array.
        /// </summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("jz", jz);
        }
    }
}
