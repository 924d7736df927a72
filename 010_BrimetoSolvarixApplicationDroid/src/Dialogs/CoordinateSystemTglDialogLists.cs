/*
 * Holds file names with their sizes already formatted as text and shows them through two list
 * adapters, one per list of the dialog. Both adapters keep the caller's list object rather than a
 * copy, so changes the caller makes to that list change what Count and GetView report. Each row
 * shows the name and size in one text view, separated by two spaces. FileListItem derives from
 * Java.Lang.Object so the untyped adapter can return it from GetItem.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    /// <summary>
    /// A grid file the coordinate system needs, or a resource file the TGL service offers for it,
    /// with its size as shown in the lists.
    /// </summary>
    public class FileListItem : Java.Lang.Object
    {
        public FileListItem(string fileName, string fileSize)
        {
            this.fileName = fileName;
            this.fileSize = fileSize;
        }

        public string fileName { get; set; }

        /// <summary>
        /// This holds display text such as "512.0 KB" rather than a byte count, so it cannot be
        /// compared or summed as a number.
        /// </summary>
        public string fileSize { get; set; }
    }

    /// <summary>
    /// Lists the grid files of a download; getCurrentLoadingFileName names the file in progress.
    /// </summary>
    public class ListFilesAdapter : BaseAdapter
    {
        private readonly Activity _context;
        private readonly List<FileListItem> _items;
        private readonly int _rowLayout;

        public ListFilesAdapter(Activity context, List<FileListItem> items, int rowLayout)
        {
            _context = context;
            _items = items;
            _rowLayout = rowLayout;
        }

        /// <summary>
        /// This starts as an empty string and nothing in this adapter sets or reads it, so its
        /// value comes only from the caller.
        /// </summary>
        public string getCurrentLoadingFileName { get; set; } = string.Empty;

        public List<FileListItem> Items => _items;

        /// <summary>
        /// The match is exact and case-sensitive and returns the first hit, or -1 when no item has
        /// that name.
        /// </summary>
        public int FindFileInfo(string fileName) => _items.FindIndex(item => item.fileName == fileName);

        public override int Count => _items.Count;

        public override Java.Lang.Object GetItem(int position) => _items[position];

        /// <summary>
        /// The id is just the position, so an id no longer refers to the same file once items are
        /// inserted or removed.
        /// </summary>
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused as it is; a new row is inflated with the parent but not
            // attached to it, as the list adds it itself.
            var view = convertView ?? _context.LayoutInflater.Inflate(_rowLayout, parent, false);
            var item = _items[position];
            // The row layout must contain a TextView with this id, or FindViewById returns null
            // and setting Text throws.
            view.FindViewById<TextView>(Resource.Id.lblListItemFilename).Text = item.fileName + "  " + item.fileSize;
            return view;
        }
    }

    /// <summary>
    /// Lists the resource files the TGL service holds for the missing grid files.
    /// </summary>
    public class DialogResourceFileSystemListAdapter : BaseAdapter<FileListItem>
    {
        private readonly Activity _context;
        private readonly List<FileListItem> _items;
        private readonly int _rowLayout;

        public DialogResourceFileSystemListAdapter(Activity context, List<FileListItem> items, int rowLayout)
        {
            _context = context;
            _items = items;
            _rowLayout = rowLayout;
        }

        public override int Count => _items.Count;

        /// <summary>
        /// A position outside 0 to Count - 1 throws from the list indexer.
        /// </summary>
        public override FileListItem this[int position] => _items[position];

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? _context.LayoutInflater.Inflate(_rowLayout, parent, false);
            var item = _items[position];
            view.FindViewById<TextView>(Resource.Id.lblListItemFilename).Text = item.fileName + "  " + item.fileSize;
            return view;
        }
    }
}
