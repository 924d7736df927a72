using System.IO;
using Brimeto.Solvarix.Interfaces;
using Brimeto.OBVANEX.Dialog.Common;

namespace Android.Dialog
{
    /*!
     * @class		SolvarixThumbnailHandler_Android
     * @brief		This class mainly has the function CreateThumbnail to create the Thumbnails of the pictures.
     */

    //! @ingroup File_Fragment
    public class SolvarixThumbnailHandler_Android : ISolvarixThumbnailHandler
    {
        //! @ingroup File_Public
        public bool CreateThumbnail(bool isSignature, string imageFileName, string thumbnailFileName)
        {
            //If thumbnail already exists then delete it.			
            if (File.Exists(thumbnailFileName))
                File.Delete(thumbnailFileName);

            // The thumbnail was deleted above, so the existence check below shows whether this
            // call produced a new file.
            ThumbnailHandler dialogThumbnail = new ThumbnailHandler(); ;
            dialogThumbnail.CreateThumbnail(
                isSignature ? ThumbnailType.Signature : ThumbnailType.ImageElement,
                imageFileName,
                thumbnailFileName);

            // True only when a thumbnail file exists after creation; a stale file cannot cause a
            // false success.
            return File.Exists(thumbnailFileName);
        }
    }
}
