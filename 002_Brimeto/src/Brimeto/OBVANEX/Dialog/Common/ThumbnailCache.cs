/*
 * Serves cached preview bitmaps for project media files, stored as JPEGs in a "Thumbnails" folder
 * under the current project's media folder. One shared instance is built on first access. Every
 * access re-reads the project folder, so paths follow the active project. A stored thumbnail is
 * used only if it is at least as new as its original. Otherwise it is deleted and rebuilt through
 * the handler. All of this runs under one lock, and failures yield null or no file.
 */
using System;
using System.IO;
using Android.Graphics;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Path = System.IO.Path;

namespace Brimeto.OBVANEX.Dialog.Common
{
    public partial class ThumbnailCache
    {
        /// <summary>
        /// Keeps file checks, deletes and writes from running at once. Monitor locks are
        /// re-entrant, so GetThumbnail can call IsThumbnailValid while it already holds this lock.
        /// </summary>
        private readonly object syncLock = new object();

        public static ThumbnailCache Instance
        {
            get
            {
                bool isNewInstance = false;

                if (m_Instance == null)
                {
                    isNewInstance = true;
                    m_Instance = new ThumbnailCache();
                    m_Instance.m_Handler = new ThumbnailHandler();
                }

                // This runs on every access, not just the first, so a project switch redirects
                // later lookups. It also creates the folders if they are missing.
                var folderProvider = DependencyManager.Get<IFolderProvider>();
                var map = DependencyManager.Get<Brimeto.Solvarix.Core.Model.Interfaces.ISolvarix>();
                m_Instance.SetProjectThumbnailPath(folderProvider.GetProjectMediaFolder(map.ProjectName));

                // Initialize is reached through the property again, so the paths are set a second
                // time before it runs.
                if (isNewInstance)
                    Instance.Initialize(false);

                return m_Instance;
            }
        }

        private bool IsThumbnailValid(ThumbnailType type, string originalFileName)
        {
            lock (syncLock)
            {
                if (originalFileName == null)
                    return false;

                var thumbFullPath = GetThumbnailLocalPath(type, originalFileName);
                if (!File.Exists(thumbFullPath))
                    return false;

                var thumbCreationDate = File.GetCreationTime(thumbFullPath);
                var originalCreationDate = File.GetCreationTime(originalFileName);

                // Equal times count as valid. An original created after its thumbnail makes the
                // thumbnail stale, so it is removed and the caller rebuilds it.
                if (thumbCreationDate >= originalCreationDate)
                    return true;

                File.Delete(thumbFullPath);

                return false;
            }
        }

        public void CreateThumbnail(ThumbnailType type, Bitmap source, string imageFileName)
        {
            lock (syncLock)
            {
                try
                {
                    var path = GetThumbnailLocalPath(type, imageFileName);

                    // The existence check uses imageFileName as given, not joined to the project
                    // folder, unlike GetThumbnail, which treats the name as relative to that
                    // folder.
                    if (!File.Exists(imageFileName))
                        return;

                    m_Handler.CreateThumbnail(type, source, path);
                }
                catch (Exception)
                {
                }
            }
        }

        public Bitmap GetThumbnail(ThumbnailType type, string imageFileName)
        {
            lock (syncLock)
            {
                try
                {
                    if (imageFileName == null)
                        return null;

                    var path = GetThumbnailLocalPath(type, imageFileName);

                    if (IsThumbnailValid(type, Path.Combine(m_ProjectThumbnailPath, imageFileName)))
                        return m_Handler.FromFile(path);

                    var filePath = Path.Combine(m_ProjectThumbnailPath, imageFileName);

                    if (!File.Exists(filePath))
                        return null;

                    return m_Handler.CreateThumbnail(type, filePath, path);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        private void SetProjectThumbnailPath(string projectPath)
        {
            m_ThumbnailPath = Path.Combine(projectPath, "Thumbnails");

            if (!Directory.Exists(m_ThumbnailPath))
            {
                Directory.CreateDirectory(m_ThumbnailPath);
            }

            m_ProjectThumbnailPath = projectPath;

            if (Directory.Exists(m_ProjectThumbnailPath))
                return;

            Directory.CreateDirectory(m_ProjectThumbnailPath);
        }

        private string GetThumbnailLocalPath(ThumbnailType type, string fileName)
        {
            var size = m_Handler.GetSize(type);
            var name = Path.GetFileNameWithoutExtension(fileName);

            // Example: Sketch with "img/photo.png" gives Thumbnails/photo-120x120.jpg. The size is
            // the handler's dip size. The source's folder and extension are dropped, so such names
            // share one thumbnail.
            return Path.Combine(m_ThumbnailPath, name+"-"+size.Width+"x"+size.Height + m_Handler.FileExtension);
        }

        static ThumbnailCache m_Instance;

        private IThumbnailHandler m_Handler;
        private string m_ThumbnailPath;
        private string m_ProjectThumbnailPath;
    }
}
