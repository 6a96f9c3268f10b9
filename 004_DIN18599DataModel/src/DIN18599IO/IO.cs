using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using BeldeRen;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.DIN18599IO
{
    /// <summary>
    /// Reading of stored objects and deep copies, both through binary serialization.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    public class IO
    {
        private readonly AdditionalInterfaces theAdditionalInterfaces;

        public IO(AdditionalInterfaces pAdditionalInterfaces)
        {
            theAdditionalInterfaces = pAdditionalInterfaces;
        }

        /// <summary>
        /// Reads one object from the stream; with pCloseStream the stream is closed afterwards.
        /// </summary>
        public object ReadObjectFromStream(Stream pStream, bool pCloseStream)
        {
            try
            {
                return new BinaryFormatter().Deserialize(pStream);
            }
            finally
            {
                if (pCloseStream)
                {
                    pStream.Close();
                }
            }
        }

        /// <summary>
        /// Deep copy of an object graph.
        /// </summary>
        public object CloneObject(object pObject)
        {
            BinaryFormatter theFormatter = new BinaryFormatter();
            using (MemoryStream theStream = new MemoryStream())
            {
                theFormatter.Serialize(theStream, pObject);
                theStream.Position = 0;
                return theFormatter.Deserialize(theStream);
            }
        }

        /// <summary>
        /// Deep copy of a building, bound to the same kernel interfaces as the original.
        /// </summary>
        public DIN18599Building CloneBuilding(DIN18599Building pBuilding)
        {
            DIN18599Building theClone = (DIN18599Building)CloneObject(pBuilding);
            theClone.AdditionalInterfaces = pBuilding.AdditionalInterfaces ?? theAdditionalInterfaces;
            return theClone;
        }
    }
}
