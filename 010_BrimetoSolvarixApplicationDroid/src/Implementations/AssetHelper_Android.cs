using System;
using System.IO;
using Android.Content;
using Android.Content.Res;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    /// <summary>
    /// The AssetHelper_Android
    /// </summary>
    /// <seealso cref="Brimeto.Solvarix.Interfaces.IAssetHelper" />
    public partial class AssetHelper_Android : IAssetHelper
    {
        /// <summary>
        /// Copy a directoy from the asset manager to destination folder.
        /// </summary>
        /// <param name="assetDir">The directoy in the asset manager.</param>
        /// <param name="destinationDir">The destination folder.</param>
        /// <returns>The absolute path where the files was copied to.</returns>
        public string CopyDirOrFileFromAssetManager(String assetDir, string destinationDir)
        {
            // The asset manager comes from the current activity, so an activity must be active
            // when this runs.
            Context ctx = SolvarixApplication.CurrentActivity;
            AssetManager am = ctx.Assets;

            // destinationDir is relative to MySolvarixDir. Each recursive call combines it with that
            // root again.
            string destTail = System.IO.Path.Combine(DependencyManager.Get<IFolderProvider.IFolderProvider>().MySolvarixDir, destinationDir);

            if (Directory.Exists(destTail) == false)
            {
                // A plain file with the target name would prevent the directory from being
                // created, so it is deleted first.
                if (System.IO.File.Exists(destTail))
                    System.IO.File.Delete(destTail);


                Directory.CreateDirectory(destTail);
            }

            String[] assets = am.List(assetDir);

            for (int i = 0; i < assets.Length; ++i)
            {
                String fullAssetPath = System.IO.Path.Combine(assetDir, assets[i]);

                // An entry whose listing is empty is treated as a file. An empty asset directory
                // is therefore also handled as a file.
                if (am.List(fullAssetPath).Length == 0)
                {
                    //Asset is a file
                    string destinationPath = System.IO.Path.Combine(destTail, assets[i]);

                    CopyAssetFile(fullAssetPath, destinationPath);
                }
                else
                {
                    //Asset is a directory, make a recursive call
                    string childDestinationPath = System.IO.Path.Combine(destinationDir, assets[i]);

                    CopyDirOrFileFromAssetManager(fullAssetPath, childDestinationPath);
                }
            }

            // Only the top-level destination path is returned. Paths created by nested calls are
            // discarded.
            return destTail;
        }

        /// <summary>
        /// Copies one file of the asset manager to the destination path, creating its folder and
        /// replacing a file already there.
        /// </summary>
        public void CopyAssetFile(string assetPath, string destinationPath)
        {
            AssetManager am = global::Android.App.Application.Context.Assets;
            var directory = System.IO.Path.GetDirectoryName(destinationPath);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);

            using (Stream input = am.Open(assetPath))
            using (FileStream output = File.Create(destinationPath))
            {
                input.CopyTo(output);
            }
        }
    }
}
