using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using AlertDialog = Android.App.AlertDialog;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    /// <summary>
    /// A settings list from which one entry is picked; the pick is handed to the callback and the
    /// dialog closes. The subtitle is shown as the message above the list when given.
    /// </summary>
    public class SelectDialogSingle<T> : DialogFragment
    {
        private readonly string _subTitle;
        private readonly string _title;
        private readonly List<T> _options;
        private readonly Action<T> _callback;

        public SelectDialogSingle(string subTitle, string title, List<T> options, Action<T> callback)
        {
            _subTitle = subTitle;
            _title = title;
            _options = options ?? new List<T>();
            _callback = callback;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(string.IsNullOrEmpty(_subTitle) ? _title : _title + " - " + _subTitle);
            builder.SetItems(_options.Select(o => o?.ToString() ?? string.Empty).ToArray(), (s, e) =>
            {
                if (e.Which >= 0 && e.Which < _options.Count)
                    _callback?.Invoke(_options[e.Which]);
                Dismiss();
            });
            return builder.Create();
        }
    }
}
