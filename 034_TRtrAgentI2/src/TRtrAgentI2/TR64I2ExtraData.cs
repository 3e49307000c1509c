/*
 * Holds extra data for one device: the time of the last read, two entry counts, lists of WLAN and
 * phone entries with a validity flag for each, and a fault response object. GetVoIPEntries turns
 * the phone list into a list of directory numbers.
 */
using System;
using System.Collections.Generic;

namespace TRtrAgentI2
{
    public sealed class TR64I2ExtraData
    {
        public DateTime m_LastDataRead;
        public int m_strVoiceServiceNumberOfEntries;
        public int m_strNetworkProfileNumberofEntries;

        public List<TR64I2ExtraDataWLAN> m_TR64I2ExtraDataWLAN;

        public List<TR64I2ExtraPhone> m_TR64I2ExtraPhoneNumbers;

        public bool m_valid_WLAN_GetInfo;
        public bool m_valid_GetExistingNumbers;

        public FENLENOR.SELDEREN064_I2V2_Methods.TR64V2_MethodResponseFault methodResp;

        /// <summary>
        /// Creates the fault object and both lists up front, so callers can add entries at once and
        /// GetVoIPEntries can loop without a null check.
        /// </summary>
        public TR64I2ExtraData()
        {
            this.methodResp = new FENLENOR.SELDEREN064_I2V2_Methods.TR64V2_MethodResponseFault();
            this.m_TR64I2ExtraDataWLAN = new List<TR64I2ExtraDataWLAN>();
            this.m_TR64I2ExtraPhoneNumbers = new List<TR64I2ExtraPhone>();

        }

        /// <summary>
        /// Returns a new list in the same order as the phone list. An empty phone list gives an
        /// empty result, and a null directory number is copied through as null.
        /// </summary>
        public List<string> GetVoIPEntries()
        {
            List<string> TempVar1 = new List<string>();
            for(int i = 0; i < this.m_TR64I2ExtraPhoneNumbers.Count; i++)
            {
                TempVar1.Add(this.m_TR64I2ExtraPhoneNumbers[i].m_Line_DirectoryNumber);
            }
            return TempVar1;   
        }

    }

}
