/*
 * Collects the parts of a temperature variation and folds them into the inherited fValue. AddUp
 * has to run after the parts are set, because fValue is written only there; Reset zeroes every
 * part and the total.
 */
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
            // Temperature variation of the emission (K): the sum of its parts; a part given by its two
            // components takes their mean (stratification, embedding) or sum (control, intermittence).
            float lStr = str != 0 ? str : (str_1 + str_2) / 2f;
            // A direct value of exactly 0 counts as not given, so the components are used instead;
            // a negative direct value is kept as it is.
            float lCtr = ctr != 0 ? ctr : ctr_1 + ctr_2;
            float lEmb = emb != 0 ? emb : (emb_1 + emb_2) / 2f;
            float lIm = im != 0 ? im : im_emt + im_ctr;
            // Example: str 0 with str_1 0.4 and str_2 0.6 gives 0.5; ctr 0.7 is kept; im 0 with
            // im_emt and im_ctr at 0.1 each gives 0.2; with rad 0.2, hydr 0.3 and the rest 0,
            // fValue is 1.9. eta does not enter the sum.
            fValue = lStr + lCtr + lEmb + rad + lIm + hydr + roomaut;
        }

        public override void Reset()
        {
            ctr = ctr_1 = ctr_2 = emb = emb_1 = emb_2 = eta = hydr = im = im_ctr = im_emt = rad = roomaut = str = str_1 = str_2 = 0;
            fValue = 0;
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
