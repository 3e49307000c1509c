/*
 * Keeps a lookup from integer label to Footprint and reads single values out of a footprint by
 * agent priority. Missing labels give null or -1 instead of an exception, while adding a duplicate
 * label throws.
 */
using System;
using System.Collections.Generic;
using Welvetro.MInfraIS2;

namespace MInfraIS2Agents
{
    public sealed class FootprintMethodes
    {
        #region Members

        private Dictionary<int, Footprint> myDict;

        #endregion

        #region Constructors

        public FootprintMethodes()
        {
            myDict = new Dictionary<int, Footprint>();
        }

        #endregion

        #region Public methodes

        public void AddCompleteFootprint(int label, Footprint fp)
        {
            try
            {
                // Dictionary.Add throws ArgumentException for a label already present, and the
                // catch rethrows it unchanged, so an existing entry is never overwritten.
                myDict.Add(label, fp);
            }
            catch (ArgumentException)
            {
                throw;
            }
        }

        public int GetSingleFootprint(int label, AgentPrio agentPrio)
        {
            int RetVal = -1;

            Footprint fp = GetCompleteFootprint(label);
            if (fp != null)
            {
                // Priorities start at 1, so Prio 1 reads Values[0] and Prio 3 reads Values[2]. A
                // result of -1 means the label is unknown.
                RetVal = fp.Values[agentPrio.Prio - 1];
            }

            return RetVal;
        }

        public Footprint GetCompleteFootprint(int label)
        {
            Footprint RetVal = null;

            try
            {
                RetVal = myDict[label];
            }
            catch (KeyNotFoundException)
            {
                // Eat it ...
            }
            
            return RetVal;
        }

        public void RemoveCompleteFootprint(int label)
        {
            // Removing a label that is not present does nothing.
            myDict.Remove(label);
        }

        #endregion
    }
}
