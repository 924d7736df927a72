/*
 * Defines a new NTRIP caster from a dialog. On OK it reads the caster name, domain or IP, port and
 * selected country from its views into a CasterRecord and validates them. It then appends the
 * record's line to NTRIPcasters.usr in the NTRIP folder and passes the record to the optional
 * callback. Validation stops at the first failure and shows a toast instead of saving. Cancel only
 * dismisses the dialog. File paths are rebuilt from the folder provider on each access.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Core.Driver;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.StringExtension;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    class NTRIPSettingsFragment : InSphereDialogFragment
    {
        readonly IDiagnostics.IDiagnostics _Diagnostics;
        readonly IFolderProvider.IFolderProvider _FolderProvider;
        #region Life cycle functions

        View mView;
        EditText mCasterName;
        Spinner mCountry;
        EditText mDomain;
        EditText mPort;
        SolvarixButton mOk;
        SolvarixButton mCancel;

        /// <summary>
        /// Set only by the one-argument constructor. When it is null, OK still saves the caster to
        /// the file but notifies no one.
        /// </summary>
        private Action<CasterRecord> _OkCallback;

        public NTRIPSettingsFragment()
        {
            _Diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _FolderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
        }

        public NTRIPSettingsFragment(Action<CasterRecord> okCallback)
        {
            _Diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _FolderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
            _OkCallback = okCallback;
        }

        public override void ReferenceStrings()
        {
            return;
        }

        #endregion

        string msCasterPath
        {
            get { return Path.Combine(_FolderProvider.NtripDir, "NTRIPcasters.usr"); }
        }

        string msCountriesPath
        {
            get { return Path.Combine(_FolderProvider.NtripDir, "Countries.txt"); }
        }

        /// <summary>
        /// Reads Countries.txt again on every access; nothing is cached.
        /// </summary>
        List<string> lstCountries
        { 
            get { return SolvarixStringExtension.ReadTextListFromFile(msCountriesPath); }
        }


        /// <summary>
        /// Accepts a non-empty string that is a valid IP address or a valid host name. Because
        /// &amp;&amp; binds tighter than ||, the test reads as empty, or neither form.
        /// </summary>
        bool verifyDomain(string aDomain)
        {
            if (string.IsNullOrEmpty(aDomain) ||
                !SolvarixString.IsValidIPAddress(aDomain) &&
                !SolvarixString.IsValidHostname(aDomain))
                return false;
            return true;
        }

        /// <summary>
        /// Closes the dialog without calling _OkCallback and without writing anything.
        /// </summary>
        void buttonCancel_OnClick(object sender, EventArgs e)
        {
            Dismiss();
        }


        void buttonOk_OnClick(object sender, EventArgs e)
        {
            CasterRecord l_Caster = new CasterRecord();

            if (mCasterName != null)
                l_Caster.CasterName = mCasterName.Text;

            if (mDomain != null)
                l_Caster.DomainIP = mDomain.Text;

            if (mPort != null)
                l_Caster.PortNumber = mPort.Text;

            // Keeps the first three characters of the selected entry as the country code; an entry
            // shorter than three characters makes Substring throw.
            if (mCountry != null)
                l_Caster.CountryCode = mCountry.SelectedItem.ToString().Substring(0, 3);

            // A new caster gets empty latitude and longitude and is marked as not using GGA.
            l_Caster.LatNorth = string.Empty;
            l_Caster.LonEast = string.Empty;

            l_Caster.UsesGGA = false;

            // All four fields must be non-empty. This check runs before the format check, so an
            // empty domain gets the missing-fields message rather than the invalid-host message.
            if (l_Caster.CasterName.Equals(string.Empty) ||
                (l_Caster.DomainIP.Equals(string.Empty) ||
                 l_Caster.PortNumber.Equals(string.Empty) ||
                 l_Caster.CountryCode.Equals(string.Empty)))
            {
                InSphereFragmentToast(GetString(Resource.String.A_name_and_the_domain_name_and_port_must_be_specified));
                return;
            }

            if (!verifyDomain(l_Caster.DomainIP))
            {
                InSphereFragmentToast(GetString(Resource.String.You_must_specify_a_valid_host_name));
                return;
            }

            // Creates an empty file on first use and disposes the stream at once, so the read
            // below can open the file.
            if (!File.Exists(msCasterPath))
                File.Create(msCasterPath).Dispose();

            // Reads the whole file, appends the new line and writes the full list back. If the
            // reader returns null, the file is left unchanged, the problem is logged and a toast
            // is shown.
            var l_Casters = SolvarixStringExtension.ReadTextListFromFile(msCasterPath);
            if (l_Casters != null)
            {
                l_Casters.Add(l_Caster.CasterLine());
                SolvarixString.WriteTextListToFile(msCasterPath, l_Casters);
            }
            else
            {
                _Diagnostics.CommonDiagnostics("Define new NTRIP Caster: ", "Can't add new caster to file");
                InSphereFragmentToast(GetString(Resource.String.An_existing_caster_with_this_settings_is_already_defined));
                return;
            }

            // The callback runs before Dismiss, while the dialog is still open.
            if (_OkCallback != null)
                _OkCallback(l_Caster);

            Dismiss();
        }
    }
}
