// Left out of the build (<Compile Remove> in the csproj): another version of replacing a reviewed
// photo. It asks a GIS editor activity for the photo's guid and gallery (GISEditorActivity,
// GetPhotoGuid, OpenGalleryPhoto) and calls VExecGis, none of which exists in the project, and
// nothing hooks this handler. The job it does stands in OnActivityResult's Image_Review_Request path
// (GisDisplayFragment.ActivityResult.cs).
using Android.Content;
using Android.Dialog.Results;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.OBVANEX.Dialog.Droid;
using Brimeto.OBVANEX.Elements;
using Dialog = Android.App.Dialog;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Diagnostics;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    public partial class GisDisplayFragment
    {
        private async void OnImageReplaceClick(object sender, EventArgs e)
        {
            _navigationManager.ShowChoiceAlert("", "Replace image?", new List<string>
        {
          Resources.GetString(Resource.String.no),
          Resources.GetString(Resource.String.yes)
        }, delegate (int ifd)
        {
            if (ifd == 1)
            {
                /** удаляем фото  */
                var imageField = (ImageField)GetField((Element)((View)sender).Tag);
                string path = imageField.ImageElement.Items[0].FileName;
                var prjFolder = _folderProviderAndroid.GetProjectMediaFolder(_solvarix.ProjectName);
                System.IO.File.Delete(System.IO.Path.Combine(prjFolder, System.IO.Path.GetFileName(path)));

                var act = Dialog.Context as GISEditorActivity;

                var guid = act.GetPhotoGuid(path);

                VExecGis.t(_solvarix, guid);
                /*удаляем фото*/
                imageField.RemoveSelectedImage();
                act.OpenGalleryPhoto();
            }
        });
        }
    }
}
