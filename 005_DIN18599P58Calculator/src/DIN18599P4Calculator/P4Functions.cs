/*
 * Geometry ratios for glare shading: one clamped below at 0.6, the other returning -1 when its
 * divisor is too small.
 */
using DIN18599DataModel;
using DIN18599DataModel.P0GeneralModel;

namespace DIN18599P4Calculator
{
    class P4Functions
    {
     
        #region Glare shading factor
        protected internal  float fk(float p_fa_R, float p_fb_R, float p_fh_R, float p_fh_Ne)
        {
            float temp;
            temp = (p_fh_R - p_fh_Ne) * (p_fa_R + p_fb_R);
            // A tiny or non-positive denominator returns the 0.6 floor directly.
            if(temp < 0.0001f)
            {
                return 0.6f;
            }
            
            temp = (p_fa_R * p_fb_R) / ((p_fh_R - p_fh_Ne) * (p_fa_R + p_fb_R));

            if (temp < 0.6f) return 0.6f;

            return temp;
            
        }

        protected internal float fwi(float p_fa_In_At, float p_fb_In_At, float p_fh_In_At)
        {
            // A product below 0.0001 returns -1 instead of dividing.
            if(2 * p_fa_In_At * p_fb_In_At < 0.0001f) return -1f ;
            return (p_fh_In_At * (p_fa_In_At + p_fb_In_At)) / (2 * p_fa_In_At * p_fb_In_At);
        }
        #endregion
    }
}
