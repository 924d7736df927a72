/*
 * Holds one node index, an include-pin flag and a growing list of check records for that node.
 * Instances sort by node index through CompareTo. Records are appended by the two add methods, and
 * GetCounts tallies them against a store.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    using System;
    using System.Collections.Generic;

    public class verifyobject : IComparable
    {
        /// <summary>
        /// Wraps the public field includepin, so the property and the field always read and write
        /// the same value.
        /// </summary>
        public bool incpin { get { return this.includepin; } set { this.includepin = value; } }  

        public bool includepin = true;

        public int nodeindex { get { return this.node_index; } set { this.node_index = value; } }

        /// <summary>
        /// Stays -1 when the parameterless constructor is used.
        /// </summary>
        protected int node_index = -1;

        public List<verifycheckrec> checks = new List<verifycheckrec>();  // list of all checks and error corrections made.

        public verifyobject(int nodeindex, bool includepin)
        {
            this.includepin = includepin;
            this.nodeindex = nodeindex;
        }

        public verifyobject()
        {
        }

        public int CompareTo(Object obj)
        {
            // Any argument that is not a verifyobject, including null, throws rather than
            // returning an order.
            if (!(obj is verifyobject))
            {
                throw new ArgumentException("object is not a verifyobject!!!");
            }

            verifyobject compareNode = (verifyobject)obj;

            // Order depends only on node index: two objects with equal indices compare as 0, and
            // sorting indices 5 and 2 puts 2 first.
            return this.nodeindex.CompareTo(compareNode.nodeindex);

        }

        /// <summary>
        /// Add's a verifcheck record.
        /// </summary>
        /// <param name="nodeindex"></param>
        /// <param name="acceptmode"></param>
        /// <param name="flagtype"></param>
        public void addverifynodeNew(int nodeindex, Brimeto.Solvarix.Storage.Core.Types.VerifyAcceptMode acceptmode, Brimeto.Solvarix.Storage.Core.Types.VerifyType flagtype)
        {
            verifycheckrec p = new verifycheckrec(nodeindex, acceptmode, flagtype);
            checks.Add(p);
        }

        public void addverifynode(int nodeindex, bool include, Brimeto.Solvarix.Storage.Core.Types.VerifyType flagtype)
        {
            verifycheckrec p = new verifycheckrec(nodeindex, include, flagtype);
            checks.Add(p);
        }

        /// <summary>
        /// Counts the checks of this set-out node: activecount the included checks whose node the
        /// store still holds, setoutcount the stake-out checks among them, hassetouts whether there
        /// is one.
        /// </summary>
        public void GetCounts(Brimeto.Solvarix.Core.Model.Interfaces.IStore st, ref int activecount, ref int setoutcount, ref bool hassetouts)
        {
            // Incoming values are discarded and hassetouts is overwritten at the end, so callers
            // need not initialise them.
            activecount = 0;
            setoutcount = 0;
            foreach (verifycheckrec check in checks)
            {
                // With one excluded record, one valid STAKEOUT and one other valid record, the
                // result is activecount 2, setoutcount 1, hassetouts true.
                if (check == null || !check.include || !st.IsValidNodeIndex(check.nodeindex))
                {
                    continue;
                }
                activecount++;
                if (check.flagtype == Brimeto.Solvarix.Storage.Core.Types.VerifyType.STAKEOUT)
                {
                    setoutcount++;
                }
            }
            hassetouts = setoutcount > 0;
        }

    }
}
