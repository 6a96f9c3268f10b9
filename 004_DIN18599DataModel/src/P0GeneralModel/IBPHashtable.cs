using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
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

    /// <summary>
    /// A keyed collection of one kind of object: values, indexers and enumeration are typed.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class IBPHashtable<T> : IBPHashtable
    {
        public IBPHashtable()
        {
        }

        protected IBPHashtable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public new T this[object pKey]
        {
            get { return (T)base[pKey]; }
            set { base[pKey] = value; }
        }

        public new T this[int pIndex]
        {
            get { return (T)base[pIndex]; }
            set { base[pIndex] = value; }
        }

        public new List<T> Values
        {
            get { return base.Values.Cast<T>().ToList(); }
        }

        public new IEnumerator<KeyValuePair<string, T>> GetEnumerator()
        {
            IDictionaryEnumerator theEntries = base.GetEnumerator();
            while (theEntries.MoveNext())
            {
                yield return new KeyValuePair<string, T>((string)theEntries.Key, (T)theEntries.Value);
            }
        }
    }
}
