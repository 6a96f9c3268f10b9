using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    /// <summary>
    /// The list type of the data model.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class IBPArrayList : ArrayList
    {
        public IBPArrayList()
        {
        }

        public IBPArrayList(ICollection pItems)
            : base(pItems)
        {
        }
    }

    /// <summary>
    /// A list of one kind of object: the indexer and enumeration are typed.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class IBPArrayList<T> : IBPArrayList, IEnumerable<T>
    {
        public new T this[int pIndex]
        {
            get { return (T)base[pIndex]; }
            set { base[pIndex] = value; }
        }

        public new IEnumerator<T> GetEnumerator()
        {
            foreach (object theItem in (IEnumerable)this)
            {
                yield return (T)theItem;
            }
        }
    }
}
