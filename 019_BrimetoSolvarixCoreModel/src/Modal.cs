/*
 * Event argument types that carry data from whoever raises an event to its handlers. They cover a
 * modal prompt for the main button bar (message, button functions, optional labels and the modes
 * to restore or switch to), a button press with a long-click flag, a map publish request with file
 * name and credentials, and a source table request by address and port. Every type is a holder of
 * public fields. The modal constructors copy the caller's lists item by item into lists that each
 * instance owns.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    /// <summary>
    /// The overloads differ only in which optional fields they assign. Any field an overload skips
    /// keeps its initializer: an empty message, topstripaction true, submode DeleteCurrent,
    /// RequestID -1 and ForceTopMode false.
    /// </summary>
    public class MainModalEventArgs : EventArgs
    {
        public string message = "";
        public M_buttonbarfunc latchme;
        public bool topstripaction = true;
        public MainButtonMode restoremode;
        public bool ForceTopMode;
        public TopButtonMode topbutmode;
        /// <summary>
        /// Both lists are allocated here, so they are never null, even when a constructor is given
        /// null. Because the items are copied in, later adds or removes on the caller's list do not
        /// change these lists.
        /// </summary>
        public List<M_buttonbarfunc> buts = new List<M_buttonbarfunc>();
        public List<String> butText = new List<string>();
        public MainButtonMode settomode;
        public MainButtonCollectSubMode submode = MainButtonCollectSubMode.DeleteCurrent;
        /// <summary>
        /// Stays -1 unless the last overload, the one taking requestID, sets it.
        /// </summary>
        public int RequestID = -1;

        public MainModalEventArgs() { }

        public MainModalEventArgs(String mess, List<M_buttonbarfunc> butts, M_buttonbarfunc latchthisone, bool topstrip, MainButtonMode restoreTo)
        {
            message = mess;
            // A null butts leaves buts empty instead of throwing.
            if (butts != null)
                foreach (var topButton in butts)
                    buts.Add(topButton);

            latchme = latchthisone;
            topstripaction = topstrip;
            restoremode = restoreTo;
        }

        /// <summary>
        /// This is the only overload that sets submode; every other overload leaves it at
        /// DeleteCurrent.
        /// </summary>
        public MainModalEventArgs(String mess, List<M_buttonbarfunc> butts, M_buttonbarfunc latchthisone, bool topstrip, MainButtonMode restoreTo, MainButtonCollectSubMode smode)
        {
            message = mess;
            if (butts != null)
                foreach (var topButton in butts)
                    buts.Add(topButton);

            latchme = latchthisone;
            restoremode = restoreTo;
            submode = smode;
            topstripaction = topstrip;
        }


        public MainModalEventArgs(String mess, List<M_buttonbarfunc> butts, List<String> buttext, M_buttonbarfunc latchthisone, bool topstrip, MainButtonMode restoreTo)
        {
            message = mess;
            if (butts != null)
                foreach (var topButton in butts)
                    buts.Add(topButton);
            // butText is filled only by the two overloads that take buttext. Nothing checks that
            // its count matches buts.
            if (buttext != null)
                foreach (var topButton in buttext)
                    butText.Add (topButton);

            latchme = latchthisone;
            topstripaction = topstrip;
            restoremode = restoreTo;
        }

        /// <summary>
        /// settomode is set only here and in the overload that also takes labels. Otherwise it
        /// keeps its enum default of zero.
        /// </summary>
        public MainModalEventArgs(String mess, List<M_buttonbarfunc> butts, M_buttonbarfunc latchthisone, bool topstrip, MainButtonMode restoreTo, MainButtonMode SetTo)
        {
            message = mess;
            if (butts != null)
                foreach (var topButton in butts)
                    buts.Add(topButton);

            latchme = latchthisone;
            topstripaction = topstrip;
            restoremode = restoreTo;
            settomode = SetTo;

        }

        public MainModalEventArgs(String mess, List<M_buttonbarfunc> butts, List<String> buttext, M_buttonbarfunc latchthisone, bool topstrip, MainButtonMode restoreTo, MainButtonMode SetTo)
        {
            message = mess;
            if (butts != null)
                foreach (var topButton in butts)
                    buts.Add(topButton);
            if (buttext != null)
                foreach (var topButton in buttext)
                    butText.Add (topButton);

            latchme = latchthisone;
            topstripaction = topstrip;
            restoremode = restoreTo;
            settomode = SetTo;
        }

        /// <summary>
        /// Only this overload and the next set topbutmode, and they always set ForceTopMode to true
        /// alongside it. In all other cases ForceTopMode is false and topbutmode stays at zero.
        /// </summary>
        public MainModalEventArgs(String mess, List<M_buttonbarfunc> butts, M_buttonbarfunc latchthisone, bool topstrip, MainButtonMode restoreTo, TopButtonMode TBmode)
        {
            message = mess;
            if (butts != null)
                foreach (var topButton in butts)
                    buts.Add(topButton);

            latchme = latchthisone;
            topstripaction = topstrip;
            restoremode = restoreTo;
            topbutmode = TBmode;
            ForceTopMode = true;

        }

        /// <summary>
        /// Same as the previous overload, with a caller-supplied RequestID in place of -1.
        /// </summary>
        public MainModalEventArgs(String mess, List<M_buttonbarfunc> butts, M_buttonbarfunc latchthisone, bool topstrip, MainButtonMode restoreTo, TopButtonMode TBmode, int requestID)
        {
            RequestID = requestID;
            message = mess;
            if (butts != null)
                foreach (var topButton in butts)
                    buts.Add(topButton);

            latchme = latchthisone;
            topstripaction = topstrip;
            restoremode = restoreTo;
            topbutmode = TBmode;
            ForceTopMode = true;
        }
    }

    /// <summary>
    /// The single-argument constructor always records a short click, with LongClick false.
    /// </summary>
    public class MainButtonEventArgs : EventArgs
    {
        public M_buttonbarfunc func;
        public bool LongClick;

        public MainButtonEventArgs (M_buttonbarfunc butfunc)
        { func = butfunc;
            LongClick = false;
        }

        public MainButtonEventArgs(M_buttonbarfunc butfunc, bool longclick)
        {
            func = butfunc;
            LongClick = longclick;
        }
    }

    /// <summary>
    /// The field initializers are replaced by whatever the constructor receives, null included.
    /// </summary>
    public class MapPublisherEventArgs : EventArgs
    {
        #region Public Fields
        public string PDTFileName = string.Empty;
        public string UserName = string.Empty;
        public string Password = string.Empty;
        #endregion
        #region Public Constructors
        public MapPublisherEventArgs(string pdtFileName, string userName, string password)
        {
            PDTFileName = pdtFileName;
            UserName = userName;
            Password = password;
        }
        #endregion
    }

    public class GetSourceTableEventArgs : EventArgs
    {
        /// <summary>
        /// Ip address
        /// </summary>
        public string IpAddress = "";

        /// <summary>
        /// Port number
        /// </summary>
        public string Port = "";

        /// <summary>
        /// The constructor never assigns this, so it is null until someone sets it. Its type is
        /// object, so any table representation fits.
        /// </summary>
        public object SourceTable;

        public GetSourceTableEventArgs(string ipAddress, string port)
        {
            IpAddress = ipAddress;
            Port = port;
        }
    }
}
