using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Brimeto.OBVANEX.Dialog.Droid
{
	public static partial class DroidResources
	{
		/// <summary>
		/// Inflates a layout given by its resource id, or by an ElementLayout kind whose layout is
		/// found by its name in l_Dict. Returns null, with the failure logged, when it cannot be
		/// loaded.
		/// </summary>
		public static View LoadLayout(Context context, int layoutId)
		{
			try
			{
				string name;
				if (Enum.IsDefined(typeof(ElementLayout), layoutId) && l_Dict.TryGetValue((ElementLayout)layoutId, out name))
					layoutId = context.Resources.GetIdentifier(name, "layout", context.PackageName);

				return LayoutInflater.FromContext(context).Inflate(layoutId, null);
			}
			catch (Exception ex)
			{
				Log.Error("Android.Dialog", "LoadLayout: " + layoutId + ": " + ex.Message);
				return null;
			}
		}
	}
}
