using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    /// <summary>
    /// Base of every identified object of the data model: an object ID and a name.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0BaseClass
    {
        protected string m_strObjectID = "";
        protected string m_strName = "";

        public P0BaseClass()
        {
        }

        public P0BaseClass(string pID, string pName)
        {
            m_strObjectID = pID;
            m_strName = pName;
        }

        public P0BaseClass(P0BaseClass pExist)
        {
            if (pExist == null)
            {
                return;
            }
            m_strObjectID = pExist.m_strObjectID;
            m_strName = pExist.m_strName;
        }

        protected P0BaseClass(SerializationInfo info, StreamingContext context)
        {
            m_strObjectID = info.GetString("m_strObjectID");
            m_strName = info.GetString("m_strName");
        }

        /// <summary>
        /// Deserialization for classes that store their own version first; the base part is the same.
        /// </summary>
        protected P0BaseClass(SerializationInfo info, StreamingContext context, short pVersion)
            : this(info, context)
        {
        }

        public string strObjectID
        {
            get { return m_strObjectID; }
            set { m_strObjectID = value; }
        }

        public string strName
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        /// <summary>
        /// Copy of this object without its references to other objects of the building.
        /// </summary>
        public virtual P0BaseClass CloneLeaf()
        {
            return (P0BaseClass)MemberwiseClone();
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_strObjectID", m_strObjectID);
            info.AddValue("m_strName", m_strName);
        }
    }
}
