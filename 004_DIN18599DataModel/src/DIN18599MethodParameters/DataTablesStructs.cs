/*
 * Declares two serializable, COM-visible value structs: a point of two floats, and a record
 * pairing a string id with three float values. Each constructor only assigns every field.
 */
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599MethodParameters
{
    [System.Serializable]
    [ComVisible(true)]
    public struct s2DPoint
    {
        /// <summary>
        /// XmlSerializer skips both coordinates, so after an XML round trip fx and fy are zero.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public float fx;
        [System.Xml.Serialization.XmlIgnore]
        public float fy;

        public s2DPoint(float px, float py) { fx = px; fy = py; }
    }

    // Kennzellenspezische BF von externen Wännequellen pj,lx,EVG
    [System.Serializable]
    [ComVisible(true)]
    public struct sP4p_j_lx
    {
        public string strId;
        public float fEVG;
        public float fVVG;
        public float fKVG;

        public sP4p_j_lx(string pID, float pEVG, float pVVG, float pKVG) 
        {
            strId = pID; fEVG = pEVG; fVVG = pVVG; fKVG = pKVG;
        }
    }
}
