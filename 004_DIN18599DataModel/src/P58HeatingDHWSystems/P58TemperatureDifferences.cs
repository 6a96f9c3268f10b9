using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58TemperatureDifferences
    {
        public void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public void Reset()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float ctr { get; set; }
        public object ctr_1 { get; set; }
        public object ctr_2 { get; set; }
        public object emb { get; set; }
        public object emb_1 { get; set; }
        public object emb_2 { get; set; }
        public object eta { get; set; }
        public float fValue { get; set; }
        public float hydr { get; set; }
        public float im { get; set; }
        public float im_ctr { get; set; }
        public float im_emt { get; set; }
        public float rad { get; set; }
        public float roomaut { get; set; }
        public float str { get; set; }
        public string str_1 { get; set; }
        public string str_2 { get; set; }
    }
}
