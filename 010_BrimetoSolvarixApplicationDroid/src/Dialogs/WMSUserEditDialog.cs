/*
 * Dialog that lets the user create or edit a user map source with a title, URL, source kind, user
 * name, password and client key. OnCreateView inflates the form, wires the two buttons and calls
 * InitSpinner, which fills the fields from the provider passed in (if any) and sets the kind
 * field. The kind field is kept in step with the spinner by its selection handler and is read by
 * the URL checks. On OK, TransformMapProviderFromUserInput runs the checks in a fixed order,
 * stopping at the first failure with a warning. Once every check passes, it writes the input into
 * the provider, saves it through TileServiceManager and hands it to the callback before the dialog
 * closes.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public partial class WMSUserEditDialog : InSphereDialogFragment
    {
        #region [FIELDS]
        /// <summary>
        /// Used only to show warning messages when input is rejected.
        /// </summary>
        readonly ISolvarix iSolvarix;

        EditText mapTitleInput;

        EditText mapURLInput;

        EditText mapUserNameInput;

        EditText mapPasswordInput;
        EditText mapApiKeyInput;
        Spinner spinnerMapType;
        /// <summary>
        /// Null means a new source is created on save; otherwise this instance is filled in and
        /// saved.
        /// </summary>
        MapProvider curMapProvider;
        View view;

        /// <summary>
        /// Current source kind; spinner position 0 maps to Tile, 1 to GetMap, and any other
        /// position to Unknown.
        /// </summary>
        providerType type;

        /// <summary>
        /// Called with the saved provider after a successful OK; may be null, in which case saving
        /// still happens.
        /// </summary>
        private readonly Action<MapProvider> action;

        private readonly ITranslationManager translatemanager;

        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics iDiagnostics;

        #endregion [FIELDS]

        #region [CTOR]

        /// <summary>
        /// Creates the dialog for a new source with no callback, so the saved provider is not
        /// handed back.
        /// </summary>
        public WMSUserEditDialog()
        {
            this.iSolvarix = Model.Instance.ApplicationManager.iSolvarix;
            this.curMapProvider = null;

            action = null;
            iDiagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            translatemanager = DependencyManager.Get<ITranslationManager>();
        }

        /// <summary>
        /// Creates the dialog for editing the given provider (or a new one when it is null) and
        /// reporting the result to the callback.
        /// </summary>
        public WMSUserEditDialog(MapProvider mapProvider, Action<MapProvider> action)
        {
            this.iSolvarix = Model.Instance.ApplicationManager.iSolvarix;
            this.action = action;
            translatemanager = DependencyManager.Get<ITranslationManager>();
            iDiagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            curMapProvider = mapProvider;
        }

        #endregion [CTOR]

        #region [METHODS]

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            view = base.OnCreateView(inflater, container, savedInstanceState);
            view = inflater.Inflate(2131427468, container, false);
            Dialog.SetTitle(translatemanager.GetTranslationFromId(Resource.String.wmsusereditdialog_title));
            // Looks up the controls and fills them in, returning the view even if that setup
            // threw.
            return ReferenceMapProviderUserEditView();
        }

        View ReferenceMapProviderUserEditView()
        {
            try
            {
                this.mapTitleInput = view.FindViewById<EditText>(2131231339);
                this.mapURLInput = view.FindViewById<EditText>(2131231340);
                this.spinnerMapType = view.FindViewById<Spinner>(2131231334);
                this.mapUserNameInput = view.FindViewById<EditText>(2131231342);
                this.mapPasswordInput = view.FindViewById<EditText>(2131231338);
                this.mapApiKeyInput = view.FindViewById<EditText>(2131231337);
                // Subscribed before InitSpinner so that selections made there also go through the
                // handler.
                this.spinnerMapType.ItemSelected += spinnerMapType_ItemSelected;

                InitSpinner();

                view.FindViewById<SolvarixButton>(2131231331).ButtonFunction = M_buttonbarfunc.OK;
                view.FindViewById<SolvarixButton>(2131231331).Click += OnButtonsClicked;
                view.FindViewById<SolvarixButton>(2131231330).ButtonFunction = M_buttonbarfunc.CANCEL;
                view.FindViewById<SolvarixButton>(2131231330).Click += OnButtonsClicked;
            }
            catch (Exception e)
            {
                // Setup errors are logged rather than thrown, so the dialog still opens with
                // whatever was wired.
                iDiagnostics.CommonDiagnostics(e, SolvarixLogicConstants.UNKNOW_EXCEPTION, Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.ERROR);
            }
            return this.view;
        }

        public override void ReferenceStrings()
        {
        }

        void InitSpinner()
        {
            // Item order matters: the selection handler and InitSpinner both rely on "Tile" at 0
            // and "WMSMap" at 1.
            var adapter = new ArrayAdapter<string>(view.Context, 2131427621, new List<string>
            {
                "Tile",
                "WMSMap"
            });
            this.spinnerMapType.Adapter = adapter;

            if (this.curMapProvider != null)
            {
                this.mapTitleInput.Text = curMapProvider.Name;
                this.mapURLInput.Text = curMapProvider.Url;
                // This local shadows the field; the field is assigned from it further down.
                providerType type = curMapProvider.Type;
                if (type != providerType.Tile)
                {
                    spinnerMapType.SetSelection(1);
                }
                else
                {
                    spinnerMapType.SetSelection(0);
                }
                this.mapUserNameInput.Text = curMapProvider.Username;
                this.mapPasswordInput.Text = curMapProvider.Password;
                this.mapApiKeyInput.Text = curMapProvider.ClientKey;
                // Any stored kind other than Tile, including Unknown, is treated as GetMap here.
                this.type = type == providerType.Tile ? providerType.Tile : providerType.GetMap;
            }
            else
            {
                // A new source defaults to the WMS entry.
                this.spinnerMapType.SetSelection(1);
                this.type = providerType.GetMap;
            }
        }

        void spinnerMapType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            int position = e.Position;
            switch (position)
            {
                case 0:
                    this.type = providerType.Tile;
                    return;

                case 1:
                    this.type = providerType.GetMap;
                    return;

                default:
                    this.type = providerType.Unknown;
                    return;
            }
        }

        /// <summary>
        /// True if at least one placeholder is present; it does not check that a usable combination
        /// is present.
        /// </summary>
        bool HasNecessaryTokensForXYZMapProvider(string mapURL)
        {
            return mapURL.Contains("{ZOOM}") || mapURL.Contains("{X}") || mapURL.Contains("{Y}")
                || mapURL.Contains("{LAT}") || mapURL.Contains("{LON}") || mapURL.Contains("{QUADKEY}");
        }

        bool IsValidMapProviderURLFormatForType(string mapURL, providerType type)
        {
            bool hasTileTokens = HasNecessaryTokensForXYZMapProvider(mapURL);
            // Tile sources must contain placeholders and GetMap sources must contain none; Unknown
            // always fails.
            return (((type == providerType.Tile) && (hasTileTokens)) || ((type == providerType.GetMap) && (!hasTileTokens)));
        }

        bool IsValidMapURLInputFormatForMapProvider(string mapURL)
        {
            if (string.IsNullOrEmpty(mapURL))
            {
                return false;
            }
            if (!SolvarixString.IsValidMapProviderURLAddress(mapURL))
            {
                return false;
            }
            // GetMap URLs pass here without token checks; placeholders in them are rejected later
            // by IsValidMapProviderURLFormatForType.
            if (this.type == providerType.GetMap)
            {
                return true;
            }
            // A client key placeholder alone is enough at this stage for Tile or Unknown.
            if (mapURL.Contains("{CLIENTKEY}"))
            {
                return true;
            }
            if (!HasNecessaryTokensForXYZMapProvider(mapURL))
            {
                return false;
            }
            if (mapURL.Contains("{X}") && mapURL.Contains("{Y}") && mapURL.Contains("{ZOOM}"))
            {
                return true;
            }
            if (mapURL.Contains("{QUADKEY}"))
            {
                return true;
            }
            return mapURL.Contains("{LON}") && mapURL.Contains("{LAT}") && mapURL.Contains("{ZOOM}");
        }

        /// <summary>
        /// Returns true only when every check passed and the provider was saved; the order of
        /// checks decides which warning the user sees first.
        /// </summary>
        bool TransformMapProviderFromUserInput()
        {
            if (string.IsNullOrEmpty(this.mapTitleInput.Text))
            {
                this.iSolvarix.messx_SimpleWarning(translatemanager.GetTranslationFromId(2131624807), translatemanager.GetTranslationFromId(Resource.String.warning));
                // A missing title ends the method at its final return false.
                this.mapTitleInput.RequestFocus();
            }
            else
            {
                string mapURL = this.mapURLInput.Text;
                // The trimmed URL is both checked and stored, so surrounding spaces never reach
                // the saved provider.
                mapURL = mapURL.Trim();
                if (string.IsNullOrEmpty(mapURL) || !SolvarixString.IsValidMapProviderURLAddress(mapURL))
                {
                    this.iSolvarix.messx_SimpleWarning(translatemanager.GetTranslationFromId(Resource.String.usereditdialog_warning), translatemanager.GetTranslationFromId(Resource.String.warning));
                    this.mapURLInput.RequestFocus();
                    return false;
                }
                if (!(IsValidMapURLInputFormatForMapProvider(mapURL)))
                {
                    this.iSolvarix.messx_SimpleWarning(translatemanager.GetTranslationFromId(Resource.String.wms_user_edit_dialog_url_warN_message) + " \"{X},{Y},{ZOOM}\" | \"{LON},{LAT},{ZOOM}\" | \"{QUADKEY}\" | \"{CLIENTKEY}\"", translatemanager.GetTranslationFromId(Resource.String.warning));
                    this.mapURLInput.RequestFocus();
                    return false;
                }
                // Runs after the format check, which for Unknown applies the Tile placeholder
                // rules.
                if (this.type == providerType.Unknown)
                {
                    this.iSolvarix.messx_SimpleWarning(translatemanager.GetTranslationFromId(Resource.String.wse_providertype_warning), translatemanager.GetTranslationFromId(Resource.String.warning));
                    return false;
                }
                if (!IsValidMapProviderURLFormatForType(mapURL, this.type))
                {
                    // If the URL has placeholders the kind must be GetMap, so the XYZ format hint
                    // is shown; otherwise the Tile hint is shown.
                    string errorMessage = HasNecessaryTokensForXYZMapProvider(mapURL) ? translatemanager.GetTranslationFromId(Resource.String.xyz_url_format) : translatemanager.GetTranslationFromId(Resource.String.tile_url_format);
                    this.iSolvarix.messx_SimpleWarning(translatemanager.GetTranslationFromId(Resource.String.wmspensdialog_warning) + " " + errorMessage, translatemanager.GetTranslationFromId(Resource.String.warning));
                    return false;
                }
                if (this.curMapProvider == null)
                    this.curMapProvider = new MapProvider();
                this.curMapProvider.IsUserMapProvider = true;
                this.curMapProvider.Name = this.mapTitleInput.Text;
                // The "{0}" stays in the stored text; only the title is appended.
                this.curMapProvider.Copyright = "©{0} " + this.mapTitleInput.Text;
                this.curMapProvider.FriendlyName = this.mapTitleInput.Text;
                this.curMapProvider.Url = mapURL;
                this.curMapProvider.Type = this.type;
                this.curMapProvider.Username = this.mapUserNameInput.Text;
                if (this.type == providerType.GetMap)
                {
                    // Only GetMap sources get a fixed zoom limit; a Tile source keeps the value
                    // already on the provider.
                    this.curMapProvider.MaxZoomLevel = 21;
                }
                this.curMapProvider.Password = this.mapPasswordInput.Text;
                this.curMapProvider.ClientKey = this.mapApiKeyInput.Text;
                TileServiceManager tileServiceManager = new TileServiceManager();
                tileServiceManager.SaveUserProvider(this.curMapProvider);
                return true;
            }
            return false;
        }

        /// <summary>
        /// OK saves the source and hands it to the caller, closing only when it was saved; cancel
        /// closes without saving.
        /// </summary>
        void OnButtonsClicked(object sender, EventArgs e)
        {
            if (((SolvarixButton)sender).ButtonFunction == M_buttonbarfunc.OK)
            {
                if (!TransformMapProviderFromUserInput())
                {
                    return;
                }
                // The callback receives the same instance that was just saved.
                action?.Invoke(curMapProvider);
            }
            // Reached on cancel or after a successful save; a failed OK returns earlier and leaves
            // the dialog open.
            Dismiss();
        }

        #endregion [METHODS]
    }
}
