/*
 * Records the errors and warnings of a calculation in one list, in the order they are raised, and
 * counts each kind. Every TriggerError and TriggerWarning overload forwards to Add with null for
 * each building, object, name or detail it does not take, and only the first argument of Add
 * decides whether an event counts as an error or a warning. While SwitchOffErrorsAndWarnings(true)
 * is in force, Add drops events and changes neither the list nor the counters. The host reads the
 * two counts, fetches events by index through the interface, and clears both with Reset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DIN18599DataModel.DIN18599EventHandling
{
    /// <summary>
    /// Collects the errors and warnings of a calculation for the host.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class EventHandling : IDIN18599EventHandling
    {
        /// <summary>
        /// Errors and warnings are mixed here in the order Add stored them; GetEvent indexes
        /// straight into this list, so valid indices run from 0 to sNumErrors + sNumWarnings - 1.
        /// </summary>
        private readonly List<DIN18599Event> m_Events = new List<DIN18599Event>();
        /// <summary>
        /// Add raises exactly one of these two counters for each entry it stores, so together they
        /// always equal the length of m_Events.
        /// </summary>
        private short m_sNumErrors;
        private short m_sNumWarnings;
        /// <summary>
        /// Starts false, so a new instance records events; Reset leaves this flag as it is.
        /// </summary>
        private bool m_bSwitchedOff;

        public short sNumErrors
        {
            get { return m_sNumErrors; }
        }

        public short sNumWarnings
        {
            get { return m_sNumWarnings; }
        }

        /// <summary>
        /// An index outside the list throws from the list itself; index 0 is the first event stored
        /// since construction or the last Reset.
        /// </summary>
        public DIN18599Event GetEvent(short pIndex)
        {
            return m_Events[pIndex];
        }

        /// <summary>
        /// Clears the list and both counters together, so the counts and the indices stay
        /// consistent for the next calculation.
        /// </summary>
        public void Reset()
        {
            m_Events.Clear();
            m_sNumErrors = 0;
            m_sNumWarnings = 0;
        }

        /// <summary>
        /// While switched off, errors and warnings are not recorded (used for inner calculations).
        /// </summary>
        public void SwitchOffErrorsAndWarnings(bool pSwitchOff)
        {
            m_bSwitchedOff = pSwitchOff;
        }

        /// <summary>
        /// None of the overloads below builds an event itself; each passes true for an error or
        /// false for a warning to Add, e.g. this one fills only the code and the resource ID.
        /// </summary>
        public void TriggerError(int pCode, string pResourceID, bool pAddEvent)
        {
            Add(true, null, null, null, pCode, pResourceID, null);
        }

        public void TriggerError(int pCode, string pResourceID, string pDetail, bool bSilently)
        {
            Add(true, null, null, null, pCode, pResourceID, pDetail);
        }

        public void TriggerError(string pBuildingID, int pCode, string pResourceID, string pDetail, bool pAddEvent)
        {
            Add(true, pBuildingID, null, null, pCode, pResourceID, pDetail);
        }

        public void TriggerError(string pBuildingID, string pObjectID, int pCode, string pResourceID, bool pAddEvent)
        {
            Add(true, pBuildingID, pObjectID, null, pCode, pResourceID, null);
        }

        public void TriggerError(string pBuildingID, string pObjectID, int pCode, string pResourceID, string pDetail, bool pAddEvent)
        {
            Add(true, pBuildingID, pObjectID, null, pCode, pResourceID, pDetail);
        }

        public void TriggerError(string pBuildingID, string pObjectID, string pObjectName, int pCode, string pResourceID, bool pAddEvent)
        {
            Add(true, pBuildingID, pObjectID, pObjectName, pCode, pResourceID, null);
        }

        public void TriggerError(string pBuildingID, string pObjectID, string pObjectName, int pCode, string pResourceID, string pDetail, bool pAddEvent)
        {
            Add(true, pBuildingID, pObjectID, pObjectName, pCode, pResourceID, pDetail);
        }

        public void TriggerWarning(int pCode, string pResourceID)
        {
            Add(false, null, null, null, pCode, pResourceID, null);
        }

        public void TriggerWarning(string pBuildingID, int pCode, string pResourceID)
        {
            Add(false, pBuildingID, null, null, pCode, pResourceID, null);
        }

        public void TriggerWarning(string pBuildingID, string pObjectID, int pCode, string pResourceID)
        {
            Add(false, pBuildingID, pObjectID, null, pCode, pResourceID, null);
        }

        public void TriggerWarning(string pBuildingID, string pObjectID, int pCode, string pResourceID, string pDetail)
        {
            Add(false, pBuildingID, pObjectID, null, pCode, pResourceID, pDetail);
        }

        public void TriggerWarning(string pBuildingID, string pObjectID, string pObjectName, int pCode, string pResourceID)
        {
            Add(false, pBuildingID, pObjectID, pObjectName, pCode, pResourceID, null);
        }

        public void TriggerWarning(string pBuildingID, string pObjectID, string pObjectName, int pCode, string pResourceID, string pDetail)
        {
            Add(false, pBuildingID, pObjectID, pObjectName, pCode, pResourceID, pDetail);
        }

        public void TriggerError(string pBuildingID, string pObjectID, int pCode, string pResourceID, string pDetail)
        {
            Add(true, pBuildingID, pObjectID, null, pCode, pResourceID, pDetail);
        }

        public void TriggerWarning(int pCode, string pResourceID, string pDetail)
        {
            Add(false, null, null, null, pCode, pResourceID, pDetail);
        }

        private void Add(bool pIsError, string pBuildingID, string pObjectID, string pObjectName, int pCode, string pResourceID, string pDetail)
        {
            // Checked before anything is stored, so an event raised while switched off is lost and
            // is not kept for later.
            if (m_bSwitchedOff)
            {
                return;
            }
            m_Events.Add(new DIN18599Event
            {
                bIsError = pIsError,
                iCode = pCode,
                strResourceID = pResourceID,
                strBuildingID = pBuildingID,
                strObjectID = pObjectID,
                strObjectName = pObjectName,
                strDetail = pDetail
            });
            // For example, one error followed by two warnings gives sNumErrors 1, sNumWarnings 2
            // and event indices 0 to 2.
            if (pIsError)
            {
                m_sNumErrors++;
            }
            else
            {
                m_sNumWarnings++;
            }
        }
    }
}
