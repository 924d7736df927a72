/*
 * Stores a PolymixType with an ordered list of node indices and a Guid identity. Both constructors
 * copy the nodes into the element's own list, so later changes to the source list leave the
 * element unchanged. IsIdentical compares the type and the nodes but not the Guid.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class polymixelement
    {
        public PolymixType pmtype;

        public Guid GUID
		{
			get
			{
				return guiddata;
			}

			set
			{
				guiddata = value;
			}
		}

        public List<Int32> nodelist = new List<Int32>();

        /// <summary>
        /// Every new instance gets a fresh Guid, including copies made by the clone constructor.
        /// </summary>
        Guid guiddata = Guid.NewGuid();

        public polymixelement(PolymixType mixtype, List<Int32> mixnodes)
        {
            this.pmtype = mixtype;
            foreach (Int32 anode in mixnodes)
            {
                this.nodelist.Add(anode);
            }
        }

        public polymixelement(polymixelement clone)
        {
            this.pmtype = clone.pmtype;
            foreach (Int32 anode in clone.nodelist)
            {
                this.nodelist.Add(anode);
            }
        }

        /// <summary>
        /// An empty list gives -1 for both ends; for nodes [4, 7, 9], startnode is 4 and endnode is
        /// 9.
        /// </summary>
        public Int32 startnode
        {
            get { if (nodelist.Count > 0) return nodelist[0]; else return -1; }
        }

        public Int32 endnode
        {
            get { if (nodelist.Count > 0) return nodelist[nodelist.Count - 1]; else return -1; }
        }

        public bool IsIdentical(polymixelement other)
        {
            // A null other throws here when its type is read.
            if (this.pmtype != other.pmtype) return false;
            if (this.startnode != other.startnode) return false;
            if (this.endnode != other.endnode) return false;
            if (this.nodelist.Count != other.nodelist.Count) return false;
            // Nodes must match position by position, so [1, 2, 3] and [3, 2, 1] are not identical.
            for (int i = 0; i < this.nodelist.Count; i++)
            {
                if (this.nodelist[i] != other.nodelist[i]) return false;
            }
            return true;
        }
    }
}
