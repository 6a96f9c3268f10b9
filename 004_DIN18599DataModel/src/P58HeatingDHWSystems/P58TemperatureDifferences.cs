using System;
using System.Runtime.InteropServices;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599DataModel.P58HeatingDHWSystems
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P58TemperatureDifferences : P0ResultsBaseClass
    {
        public override void AddUp()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public override void Reset()
        {
            throw new NotImplementedException(); // GEN-TODO
        }

        public float ctr { get; set; }
        public float ctr_1 { get; set; }
        public float ctr_2 { get; set; }
        public float emb { get; set; }
        public float emb_1 { get; set; }
        public float emb_2 { get; set; }
        public float eta { get; set; }
        public float hydr { get; set; }
        public float im { get; set; }
        public float im_ctr { get; set; }
        public float im_emt { get; set; }
        public float rad { get; set; }
        public float roomaut { get; set; }
        public float str { get; set; }
        public float str_1 { get; set; }
        public float str_2 { get; set; }
    }
}
