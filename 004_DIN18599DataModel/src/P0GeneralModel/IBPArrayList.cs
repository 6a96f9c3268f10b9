using System;
using System.Collections;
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
}
