/*
 * Extends the ambient temperature with a list of linked zone IDs and with gains kept per zone ID
 * and month in Q_I_by_Zone.
 */
using System;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.P0GeneralModel
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class P0AmbientZone : P0AmbientTemperature
    {
        /// <summary>
        /// Creates the P0MonthlyValue for a zone ID on its first call for that zone. It then adds
        /// pFSum at index pI, so repeated calls for the same zone and index accumulate.
        /// </summary>
        public void AddGainsByZone(string pStrObjectID, float pFSum, short pI)
        {
            if (!Q_I_by_Zone.Contains(pStrObjectID))
            {
                Q_I_by_Zone[pStrObjectID] = new P0MonthlyValue();
            }
            Q_I_by_Zone[pStrObjectID][pI] += pFSum;
        }

        public IBPArrayList AmbientZone { get; set; } = new IBPArrayList();
        /// <summary>
        /// Stores only the zone's strObjectID, so a link names the zone rather than holding the
        /// object.
        /// </summary>
        public void NewAmbientZoneLink(P0Zone pSZone)
        {
            AmbientZone.Add(pSZone.strObjectID);
        }

        public IBPHashtable<P0MonthlyValue> Q_I_by_Zone { get; set; } = new IBPHashtable<P0MonthlyValue>();
    }
}
