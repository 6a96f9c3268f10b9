using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    /// <summary>
    /// A value per month and its annual total (fValue), which AddUp sums from the months.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0MonthlyValue : P0ResultsBaseClass
    {
        public const short NoOfMonths = 12;

        private float[] m_fValues = new float[NoOfMonths];

        public P0MonthlyValue()
        {
        }

        public P0MonthlyValue(P0MonthlyValue pExist)
            : base(pExist)
        {
            if (pExist == null)
            {
                return;
            }
            m_fValues = (float[])pExist.m_fValues.Clone();
        }

        /// <summary>
        /// The value of one month.
        /// </summary>
        public float this[int pMonth]
        {
            get { return m_fValues[pMonth]; }
            set { m_fValues[pMonth] = value; }
        }

        public float[] fValues
        {
            get { return m_fValues; }
            set { m_fValues = value; }
        }

        public override void Reset()
        {
            jz = 0;
            Array.Clear(m_fValues, 0, m_fValues.Length);
        }

        public override void AddUp()
        {
            jz = 0;
            for (int i = 0; i < m_fValues.Length; i++)
            {
                jz += m_fValues[i];
            }
        }

        /// <summary>
        /// Sets the total to the mean of the months (for temperatures and similar values).
        /// </summary>
        public void AddUpAverage()
        {
            AddUp();
            jz /= m_fValues.Length;
        }

        public void SetConstantValues(float pValue)
        {
            for (int i = 0; i < m_fValues.Length; i++)
            {
                m_fValues[i] = pValue;
            }
            AddUp();
        }

        public void ImportFloatArray(float[] pValues)
        {
            for (int i = 0; i < m_fValues.Length && i < pValues.Length; i++)
            {
                m_fValues[i] = pValues[i];
            }
            AddUp();
        }

        public void ImportP0MonthlyValue(P0MonthlyValue pValue)
        {
            ImportFloatArray(pValue.m_fValues);
        }

        /// <summary>
        /// Month by month sum of two values, with its annual total; neither operand changes.
        /// </summary>
        public static P0MonthlyValue operator +(P0MonthlyValue pValue1, P0MonthlyValue pValue2)
        {
            P0MonthlyValue theSum = new P0MonthlyValue(pValue1);
            for (int i = 0; i < NoOfMonths; i++)
            {
                theSum.m_fValues[i] += pValue2.m_fValues[i];
            }
            theSum.AddUp();
            return theSum;
        }

        /// <summary>
        /// Each month and the total times a factor; the operand does not change.
        /// </summary>
        public static P0MonthlyValue operator *(P0MonthlyValue pValue, float pFactor)
        {
            P0MonthlyValue theProduct = new P0MonthlyValue(pValue);
            for (int i = 0; i < NoOfMonths; i++)
            {
                theProduct.m_fValues[i] *= pFactor;
            }
            theProduct.jz *= pFactor;
            return theProduct;
        }

        /// <summary>
        /// Each month and the total divided by a divisor; the operand does not change.
        /// </summary>
        public static P0MonthlyValue operator /(P0MonthlyValue pValue, float pDivisor)
        {
            return pValue * (1f / pDivisor);
        }

        public P0MonthlyValue CloneThis()
        {
            return new P0MonthlyValue(this);
        }

        public override object Clone()
        {
            return CloneThis();
        }
    }
}
