/*
 * Restyles an already created AlertDialog's title area, using platform view ids looked up by name:
 * the divider gets the DialogDivider color if the layout has one, and the title text gets the
 * DialogCaption color in bold. Any exception on the way is reported to the diagnostics service and
 * swallowed, so it never reaches the caller.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Application.GUI.Droid.Controls
{
    public class ConnectControlHelper
    {
        public static void AlertDialogTitleDividerHelper(AlertDialog alert)
        {
            try
            {
                int resId = alert.Context.Resources.GetIdentifier("titleDivider", "id", "android");
                // GetIdentifier returns 0 for an unknown name, so layouts without a divider skip
                // this step.
                if (resId != 0)
                {
                    var titleDivider = alert.FindViewById(resId);
                    if (titleDivider != null)
                    {
                        titleDivider.SetBackgroundColor(ColorHelper.GetColor(alert.Context, Resource.Color.DialogDivider));
                    }
                }

                int titleId = alert.Context.Resources.GetIdentifier("android:id/alertTitle", null, null);

                var titleView = alert.FindViewById<TextView>(titleId);
                titleView.SetTextColor(ColorHelper.GetColor(alert.Context, Resource.Color.DialogCaption));

                // A null typeface keeps the current font family and applies only the bold style.
                titleView.SetTypeface(null, TypefaceStyle.Bold);
            }
            catch (Exception ex)
            {
                DependencyManager.Get<IDiagnostics.IDiagnostics>().CommonDiagnostics(ex);
            }
        }
    }
}
