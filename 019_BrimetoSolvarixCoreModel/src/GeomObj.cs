using System;

namespace Brimeto.Solvarix.Core.Model
{
	#region Cross-platform classes
	/// <summary>
	/// Event Arguments object for sending coordinates.
    /// </summary>
	public class SendCoordsEventArgs : EventArgs
	{
		/// <summary>
		/// If the user cancelled.
		/// </summary>
        public bool usercancel;
		/// <summary>
		/// The message ID.
		/// </summary>
        public TypesAndEnums.messageid messID;
		/// <summary>
		/// The graphic index.
		/// </summary>
        public int graphicindex = -1;
		/// <summary>
		/// The list of coordinates.
		/// </summary>
        public System.Collections.Generic.List<TypesAndEnums.coord> list =
            new System.Collections.Generic.List<TypesAndEnums.coord>();

		/// <summary>
		/// Graphic indices.
		/// </summary>
        public System.Collections.Generic.List<int> ilist =
            new System.Collections.Generic.List<int>();
		/// <summary>
		/// Generic list of indices.
		/// </summary>
        public System.Collections.Generic.List<int> glist = new System.Collections.Generic.List<int>(0);
		/// <summary>
		/// If is single shot.
		/// </summary>
        public bool singleshot = true;
		/// <summary>
		/// Constructor for the SendCoordsEventArgs object.
		/// </summary>
		/// <param name="messID">The message ID</param>
		/// <param name="c">In coordinate</param>
		/// <param name="user_cancel">If the user cancells</param>
        public SendCoordsEventArgs(TypesAndEnums.messageid messID, TypesAndEnums.coord c, bool user_cancel)
        {
            // Reassigns the field initialiser's -1, so this constructor always leaves graphicindex
            // at -1 whatever coordinate is passed.
            this.graphicindex = -1;
            this.usercancel = user_cancel;
            this.messID = messID;
            // Every single-coordinate constructor leaves list holding exactly one entry, so
            // list[0] is that coordinate.
            this.list.Add(c);
        }
        /// <summary>
        /// Constructor for the SendCoordsEventArgs object.
        /// </summary>
		/// <param name="messID">The message ID</param>
		/// <param name="c">In coordinate</param>
		/// <param name="graphicindex">The graphic index</param>
        public SendCoordsEventArgs(TypesAndEnums.messageid messID, TypesAndEnums.coord c, int graphicindex)
        {
            // usercancel is not set here and keeps its default of false.
            this.graphicindex = graphicindex;
            this.messID = messID;
            this.list.Add(c);
        }
		/// <summary>
		/// Constructor for the SendCoordsEventArgs object.
		/// </summary>
		/// <param name="messID">The message ID</param>
		/// <param name="clist">List of coordinates</param>
		/// <param name="indices">List of graphic indices</param>
        public SendCoordsEventArgs(TypesAndEnums.messageid messID, ref System.Collections.Generic.List<TypesAndEnums.coord> clist, ref System.Collections.Generic.List<int> indices)
        {
            // clist and indices are only read, never reassigned, so ref changes nothing for the
            // caller; both must be non-null or the foreach throws. The items are copied into this
            // object's own lists, so later changes to the caller's lists do not show up here.
            this.messID = messID;
            // graphicindex stays at -1 and list is not tied to ilist by count; the two lists may
            // differ in length.
            foreach (TypesAndEnums.coord c in clist)
            {
                this.list.Add(c);
            }
            foreach (int i in indices)
            {
                ilist.Add(i);
            }
        }
        /// <summary>
        /// Constructor for the SendCoordsEventArgs object.
        /// </summary>
		/// <param name="messID">Message ID</param>
		/// <param name="indices">List of indices</param>
        public SendCoordsEventArgs(TypesAndEnums.messageid messID, ref System.Collections.Generic.List<int> indices)
        {
            // list stays empty here, so a handler that reads list[0] for this message will throw.
            this.messID = messID;
            foreach (int i in indices)
            {
                ilist.Add(i);
            }
        }
		/// <summary>
		/// Constructor for the SendCoordsEventArgs object.
		/// </summary>
		/// <param name="messageID">The Message ID</param>
        /// <param name="searchcoord">The search coordinate</param>
		/// <param name="gfxindices">List of graphic indices</param>
        public SendCoordsEventArgs(TypesAndEnums.messageid messageID, TypesAndEnums.coord searchcoord, System.Collections.Generic.List<int> gfxindices)
        {
            // Indices go into glist, not ilist, so handlers must read the list that matches the
            // constructor used.
            this.messID = messageID;
            list.Add(searchcoord);
            // A null gfxindices throws here; an empty list is allowed and gives -1.
            foreach (int i in gfxindices)
            {
                this.glist.Add(i);
            }
            // graphicindex encodes how many graphics matched the search: -1 for none, the single
            // index for exactly one, and -999 for more than one, in which case all matches are
            // read from glist.
            switch (glist.Count)
            {
                case 0:
                    this.graphicindex = -1;
                    return;
                case 1:
                    this.graphicindex = glist[0];
                    return;
                default:
                    this.graphicindex = -999;
                    return;
            }
        }
	}
	/// <summary>
	/// Event Arguments object for Main Modal Enable.
    /// </summary>
    public class MainModalEnableArgs : EventArgs
	{
		/// <summary>
		/// If clear first on.
		/// </summary>
        public bool clearfirst;
		/// <summary>
		/// If enabled.
		/// </summary>
        public bool enable = true;
        /// <summary>
        /// List of buttons.
        /// </summary>
        public System.Collections.Generic.List<TypesAndEnums.M_buttonbarfunc> buts =
            new System.Collections.Generic.List<TypesAndEnums.M_buttonbarfunc>();
		/// <summary>
		/// The Main Modal Enable event arguments
		/// </summary>
		/// <param name="butts">List of buttons</param>
		/// <param name="Enable">True to enable</param>
        public MainModalEnableArgs(System.Collections.Generic.List<TypesAndEnums.M_buttonbarfunc> butts, bool Enable)
        {
            // A null butts is accepted and gives an empty buts list, unlike SendCoordsEventArgs,
            // which throws on null lists.
            enable = Enable;
            if (butts != null)
            {
                foreach (TypesAndEnums.M_buttonbarfunc b in butts)
                {
                    buts.Add(b);
                }
            }
        }
		/// <summary>
		/// Main Modal Enable event arguments
		/// </summary>
		/// <param name="butts">List of buttons</param>
		/// <param name="Enable">True to enable</param>
		/// <param name="ClearFirst">True to clear first</param>
        public MainModalEnableArgs(System.Collections.Generic.List<TypesAndEnums.M_buttonbarfunc> butts, bool Enable, bool ClearFirst)
        {
            // This constructor differs from the two-argument one only in setting clearfirst, which
            // otherwise stays false.
            enable = Enable;
            clearfirst = ClearFirst;
            if (butts != null)
            {
                foreach (TypesAndEnums.M_buttonbarfunc b in butts)
                {
                    buts.Add(b);
                }
            }
        }
	}
    #endregion
}
