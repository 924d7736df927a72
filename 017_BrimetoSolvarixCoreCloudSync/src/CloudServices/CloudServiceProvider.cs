/*
 * Builds the list of cloud services a user can pick and tracks which one is selected.
 * ServiceModels is read once from shareservices.txt in the fixed folder, headed by a translated
 * NoCloud entry, and cached. SelectedServiceModel resolves lazily through GetSelectedServiceModel,
 * which applies licensing rules and the saved name; it and the property setter persist the choice
 * via UpdateSelectedService. The four services resolved from DependencyManager must be registered
 * before construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.TypesAndEnums;
using SolvarixModel = Brimeto.Solvarix.Core.Model.Model;

namespace Brimeto.Solvarix.Core.Cloud.Sync.CloudServices
{
    public class CloudServiceProvider
    {
        #region Constants and Fields

        private readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider _fixedFolderProvider;
        private readonly ITranslationManager _translationManager;
        private readonly IServiceUrlProvider _serviceUrlProvider;
        private readonly IBrimetoLicensingV2 _brimetoLicensingV2;

        /// <summary>
        /// Settings key holding only the selected service's Name, not its Url or mode.
        /// </summary>
        private const string SelectedCloudServiceKey = "SHARE_name";

        private List<CloudServiceModel> _serviceModels;

        private CloudServiceModel _selectedServiceModel;

        #endregion

        #region Properties

        /// <summary>
        /// Built on first read and then kept; later edits to shareservices.txt are not seen, and a
        /// missing file makes File.ReadAllLines throw out of this getter.
        /// </summary>
        public List<CloudServiceModel> ServiceModels => _serviceModels ??= GetVisibleServiceModels();

        public CloudServiceModel SelectedServiceModel
        {
            // A null result, such as no WebDAV row when a default is needed, is not cached, so the
            // next read runs the lookup again.
            get => _selectedServiceModel ??= GetSelectedServiceModel();
            set
            {
                _selectedServiceModel = value;

                UpdateSelectedService(value);
            }
        }

        #endregion

        #region CTOR

        public CloudServiceProvider()
        {
            _fixedFolderProvider = DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>();
            _serviceUrlProvider = DependencyManager.Get<IServiceUrlProvider>();
            _translationManager = DependencyManager.Get<ITranslationManager>();
            _brimetoLicensingV2 = DependencyManager.Get<IBrimetoLicensingV2>();
        }

        #endregion

        #region Methods

        private List<CloudServiceModel> GetVisibleServiceModels()
        {
            // Index 0 is always NoCloud with CloudMode.UnSet and no Url, so UnSet lookups find it
            // before any file row that parsed to UnSet.
            var models = new List<CloudServiceModel>
            {
                new CloudServiceModel { CloudMode = CloudMode.UnSet, Name = _translationManager.GetTranslationFromId("NoCloud") }
            };

            foreach (var rows in File.ReadAllLines(Path.Combine(_fixedFolderProvider.FixedDir, "shareservices.txt")).ToList())
            {
                // A line must split into exactly three fields, name, url and mode: "A,x,webdav"
                // gives name A, url x, WebDAV; a blank line or a name containing a comma gives
                // another count and is skipped.
                var values = rows.Split(",").ToList();
                string name = null;
                string url = null;
                CloudMode cloudMode;
                if (values.Count != 3)
                {
                    continue;
                }

                name = values[0];
                cloudMode = GetCloudMode(values[2]);
                // Connect and BrimetoMaps rows take their url from IServiceUrlProvider and ignore
                // the file's second field.
                if (cloudMode == CloudMode.Connect)
                {
                    url = _serviceUrlProvider.BrimetoConnectServiceUri;
                }
                else if (cloudMode == CloudMode.BrimetoMaps)
                {
                    url = _serviceUrlProvider.BrimetoConnectMapsServiceUri;
                }
                else
                {
                    url = values[1];
                }

                var model = new CloudServiceModel
                {
                    Name = name,
                    Url = url,
                    CloudMode = cloudMode
                };

                models.Add(model);
            }

            return models;
        }

        private CloudMode GetCloudMode(string mode)
        {
            // Case-insensitive; "FTP" and "ftp:" both give FTP. Spaces are not trimmed, so "
            // webdav" or any unknown mode yields UnSet, and that row still appears in the list.
            switch (mode.ToLower())
            {
                case "ftp":
                case "ftp:":
                    return CloudMode.FTP;
                case "webdav":
                    return CloudMode.WebDAV;
                case "connect":
                    return CloudMode.Connect;
                case "maps":
                    return CloudMode.BrimetoMaps;
                default:
                    return CloudMode.UnSet;
            }
        }

        private void UpdateSelectedService(CloudServiceModel selectedService)
        {
            if (selectedService != null)
            {
                config.UpdateEntry(SelectedCloudServiceKey, selectedService.Name);
            }
            else
            {
                config.DeleteEntry(SelectedCloudServiceKey, false);
            }
        }

        private CloudServiceModel GetSelectedServiceModel()
        {
            var entryString = string.Empty;
            var licensing = SolvarixModel.Instance.LicensingManager;
            // Without licensing, on a freemium flavour or in VeKos NRW mode, the choice is forced to
            // NoCloud and written back to settings.
            if (licensing == null ||
                _brimetoLicensingV2.LicenseFlavor == LicensingFlavor.freemium ||
                SolvarixModel.Instance.ApplicationManager.iSolvarix.IsInVeKosNrw())
            {
                // Returning here also ensures licensing is non-null for the tidUserChanged check
                // below.
                var models = ServiceModels.FirstOrDefault(s => s.CloudMode == CloudMode.UnSet);
                UpdateSelectedService(models);

                return models;
            }

            config.FindEntry(SelectedCloudServiceKey, ref entryString);
            // With no saved name, or on KoMitSat after tidUserChanged was set, the first WebDAV
            // row becomes the default; clearing the flag makes this a one-time reset.
            if (string.IsNullOrEmpty(entryString) ||
                (_brimetoLicensingV2.LicensingType == LicensingType.Flavour &&
                 _brimetoLicensingV2.LicenseFlavor == LicensingFlavor.KoMitSat &&
                 licensing.tidUserChanged))
            {
                licensing.tidUserChanged = false;
                var models = ServiceModels.FirstOrDefault(s => s.CloudMode == CloudMode.WebDAV);
                // Without a WebDAV row, models is null, the saved entry is deleted and null is
                // returned.
                UpdateSelectedService(models);

                return models;
            }

            // Exact, case-sensitive match; a saved name no longer in the list falls back to
            // NoCloud without rewriting the setting.
            var foundServiceModel = ServiceModels.FirstOrDefault(s => string.Equals(s.Name, entryString));
            if (foundServiceModel == null)
            {
                foundServiceModel = ServiceModels.FirstOrDefault(s => s.CloudMode == CloudMode.UnSet);
            }
            return foundServiceModel;
        }

        #endregion
    }
}
