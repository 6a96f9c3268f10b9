using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace DIN18599DataModel.P0GeneralModel
{
    /// <summary>
    /// The keyed collection of the data model: objects by their ID, in the order they were added,
    /// reached by key or by position (Zones["Z1"], Zones[0]).
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class IBPHashtable : OrderedDictionary
    {
        public IBPHashtable()
        {
        }

        protected IBPHashtable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public bool ContainsKey(object pKey)
        {
            return Contains(pKey);
        }
    }
}
