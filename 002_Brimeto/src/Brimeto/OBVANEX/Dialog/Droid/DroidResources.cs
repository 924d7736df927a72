/*
 * Inflates the dialog's Android element layouts and returns, through out parameters, the child
 * views each kind of element needs. It also holds an enum of layout kinds and a table mapping each
 * kind to a resource name string. Every Load method follows one pattern: inflate the given layout
 * id through LoadLayout, then find each child by looking up its id name with
 * Resources.GetIdentifier against the app's package and passing that id to FindViewById. When
 * inflation yields null, the method logs an error and sets every out parameter to null, so callers
 * must check the returned view before using the outs.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

using AndroidX.RecyclerView.Widget;

namespace Brimeto.OBVANEX.Dialog.Droid
{
	public static partial class DroidResources
	{
		/// <summary>
		/// Kinds of element layout. Each mapped string equals the member's own text, but
		/// dialog_multiline_labelfieldbelow and dialog_multilinetextfieldbelow get no entry in the
		/// table below.
		/// </summary>
		public enum ElementLayout
		{
			dialog_groupheader,
			dialog_boolfieldright,
			dialog_yesno,
			dialog_button_left,
			dialog_button_center,
			dialog_button_right,
			dialog_labelfieldbelow,
			dialog_labelfieldright,
			dialog_choicefieldbelow,
			dialog_textfieldbelow,
			dialog_textfieldbelowellipsis,
			list_item_text_prediction,
			dialog_multiline_labelfieldbelow,
			dialog_imagefieldbelow,
			dialog_multilinetextfieldbelow,
			dialog_position,
			dialog_signaturebelow,
			dialog_pagetabitem,
			dialog_sketchbelow,
			dialog_barcodefieldbelow,
			dialog_relationshipfieldbelow,
			list_item_gis_relation,
		}

		/// <summary>
		/// Maps a layout kind to its resource name. Reading a kind with no entry through the
		/// indexer throws KeyNotFoundException, while TryGetValue returns false instead.
		/// </summary>
		static Dictionary<ElementLayout, string> l_Dict;

		/// <summary>
		/// A static constructor runs once, before any static member of the class is first used, so
		/// the table is full before any lookup. Dictionary.Add throws on a repeated key, so each
		/// kind may be added only once. A new enum member needs its own line here before it can be
		/// looked up by name.
		/// </summary>
		static DroidResources()
		{
			l_Dict = new Dictionary<ElementLayout, string>();

			l_Dict.Add(ElementLayout.dialog_groupheader, "dialog_groupheader");
			l_Dict.Add(ElementLayout.dialog_labelfieldbelow, "dialog_labelfieldbelow");
			l_Dict.Add(ElementLayout.dialog_labelfieldright, "dialog_labelfieldright");
			l_Dict.Add(ElementLayout.dialog_choicefieldbelow, "dialog_choicefieldbelow");
			l_Dict.Add(ElementLayout.dialog_boolfieldright, "dialog_boolfieldright");
			l_Dict.Add(ElementLayout.dialog_yesno, "dialog_yesno");
			l_Dict.Add(ElementLayout.dialog_textfieldbelow, "dialog_textfieldbelow");
			l_Dict.Add(ElementLayout.dialog_textfieldbelowellipsis, "dialog_textfieldbelowellipsis");
			l_Dict.Add(ElementLayout.list_item_text_prediction, "list_item_text_prediction");
			l_Dict.Add(ElementLayout.dialog_button_center, "dialog_button_center");
			l_Dict.Add(ElementLayout.dialog_button_left, "dialog_button_left");
			l_Dict.Add(ElementLayout.dialog_button_right, "dialog_button_right");
			l_Dict.Add(ElementLayout.dialog_imagefieldbelow, "dialog_imagefieldbelow");
			l_Dict.Add(ElementLayout.dialog_position, "dialog_position");
			l_Dict.Add(ElementLayout.dialog_signaturebelow, "dialog_signaturebelow");
			l_Dict.Add(ElementLayout.dialog_sketchbelow, "dialog_sketchbelow");
			l_Dict.Add(ElementLayout.dialog_pagetabitem, "dialog_pagetabitem");
			l_Dict.Add(ElementLayout.dialog_barcodefieldbelow, "dialog_barcodefieldbelow");
			l_Dict.Add(ElementLayout.dialog_relationshipfieldbelow, "dialog_relationshipfieldbelow");
			l_Dict.Add(ElementLayout.list_item_gis_relation, "list_item_gis_relation");
		}

		/// <summary>
		/// Inflates a group header and returns it, with its caption TextView found under the id
		/// name dialog_LabelField.
		/// </summary>
		public static View LoadGroupLayout(Context context, int layoutId, out TextView label)
		{
			View retView = null;
			// FindViewById on the inflated view searches only that view and its descendants.
			// Children are therefore resolved within this one row, never elsewhere in the screen.
			retView = LoadLayout(context, layoutId);
			if (retView != null)
			{
				// GetIdentifier resolves the id by name at run time in context.PackageName and
				// returns 0 when no id of that name exists. Renaming the id in the XML therefore
				// breaks this lookup without any compile error.
				label = retView.FindViewById<TextView>(context.Resources.GetIdentifier("dialog_LabelField", "id", context.PackageName));
			}
			else
			{
				// An out parameter must be assigned on every path, so the failure branch sets
				// label to null after logging. The same shape repeats in each loader below.
				Log.Error("Android.Dialog", "LoadGroupLayout: Failed to load resource: " + layoutId);
				label = null;
			}

			return retView;
		}

		/// <summary>
		/// Label/value rows: dialog_LabelField, dialog_ValueField read as a TextView, and
		/// dialog_ChoiceIndicator as an ImageView.
		/// </summary>
		public static View LoadStringElementLayout(Context context, int layoutId, out TextView label, out TextView value, out ImageView choiceIndicator)
		{
			View retView = null;
			retView = LoadLayout(context, layoutId);
			if (retView != null)
			{
				// Each FindViewById here is independent of the others, so their order does not
				// matter, and an absent id affects only its own out.
				label = retView.FindViewById<TextView>(context.Resources.GetIdentifier("dialog_LabelField", "id", context.PackageName));
				choiceIndicator = retView.FindViewById<ImageView>(context.Resources.GetIdentifier("dialog_ChoiceIndicator", "id", context.PackageName));
				value = retView.FindViewById<TextView>(context.Resources.GetIdentifier("dialog_ValueField", "id", context.PackageName));
			}
			else
			{
				Log.Error("Android.Dialog", "LoadStringElementLayout: Failed to load resource: " + layoutId);
				value = null;
				label = null;
				choiceIndicator = null;
			}

			return retView;
		}

		/// <summary>
		/// Returns the inflated root and, through button, the Button found under the id name
		/// dialog_Button inside it.
		/// </summary>
		public static View LoadButtonLayout(Context context, int layoutId, out Button button)
		{
			View retView = null;
			retView = LoadLayout(context, layoutId);
			if (retView != null)
			{
				button = retView.FindViewById<Button>(context.Resources.GetIdentifier("dialog_Button", "id", context.PackageName));
			}
			else
			{
				Log.Error("Android.Dialog", "LoadButtonLayout: Failed to load resource: " + layoutId);
				button = null;
			}

			return retView;
		}

		/// <summary>
		/// Boolean rows expose a single CheckedTextView, dialog_CheckedTextView, which as a
		/// TextView subclass carries both the text and the checked state. This method has no
		/// separate label out.
		/// </summary>
		public static View LoadBooleanElementLayout(Context context, int layoutId, out CheckedTextView checkedTextView)
		{
			View retView = null;
			retView = LoadLayout(context, layoutId);
			if (retView != null)
			{
				checkedTextView = retView.FindViewById<CheckedTextView>(context.Resources.GetIdentifier("dialog_CheckedTextView", "id", context.PackageName));
			}
			else
			{
				Log.Error("Android.Dialog", "LoadBooleanElementLayout: Failed to load resource: " + layoutId);
				checkedTextView = null;
			}

			return retView;
		}

		/// <summary>
		/// Text entry rows yield the shared label, dialog_ValueField typed as EditText, and
		/// dialog_recyclerView for predictions. LoadStringElementLayout reads dialog_ValueField as
		/// a plain TextView instead, so the view in each layout must fit the method used with it.
		/// </summary>
		public static View LoadStringEntryLayout(Context context, int layoutId, out TextView label, out EditText value, out RecyclerView predictionRecyclerView)
		{
			View retView = null;
			retView = LoadLayout(context, layoutId);
			if (retView != null)
			{
				label = retView.FindViewById<TextView>(context.Resources.GetIdentifier("dialog_LabelField", "id", context.PackageName));
				predictionRecyclerView = retView.FindViewById<RecyclerView>(context.Resources.GetIdentifier("dialog_recyclerView", "id", context.PackageName));
				value = retView.FindViewById<EditText>(context.Resources.GetIdentifier("dialog_ValueField", "id", context.PackageName));
			}
			else
			{
				Log.Error("Android.Dialog", "LoadStringEntryLayout: Failed to load resource: " + layoutId);
				value = null;
				label = null;
				predictionRecyclerView = null;
			}

			return retView;
		}

		/// <summary>
		/// Inflates one prediction list row and returns its text_view_prediction TextView. There is
		/// no label and no other out.
		/// </summary>
		public static View LoadListTextPredictionItemLayout(Context context, int layoutId, out TextView textViewPrediction)
		{
			View retView = null;
			retView = LoadLayout(context, layoutId);
			if (retView != null)
			{
				textViewPrediction = retView.FindViewById<TextView>(context.Resources.GetIdentifier("text_view_prediction", "id", context.PackageName));
			}
			else
			{
				Log.Error("Android.Dialog", "LoadListTextPredictionItemLayout: Failed to load resource: " + layoutId);
				textViewPrediction = null;
			}

			return retView;
		}

		/// <summary>
		/// One relation list row: text_view_gis_relation for the text and
		/// image_button_delete_relation for the ImageButton. Both are null when inflation fails.
		/// </summary>
		public static View LoadListGisRelationItemLayout(Context context,
						int layoutId,
						out TextView gisRelationTextView,
						out ImageButton deleteRelationImageButton)
		{
			View retView = null;
			retView = LoadLayout(context, layoutId);
			if (retView != null)
			{
				gisRelationTextView = retView.FindViewById<TextView>(context.Resources.GetIdentifier("text_view_gis_relation", "id", context.PackageName));
				deleteRelationImageButton = retView.FindViewById<ImageButton>(context.Resources.GetIdentifier("image_button_delete_relation", "id", context.PackageName));
			}
			else
			{
				Log.Error("Android.Dialog", "LoadListTextPredictionItemLayout: Failed to load resource: " + layoutId);
				gisRelationTextView = null;
				deleteRelationImageButton = null;
			}

			return retView;
		}

		/// <summary>
		/// Image rows pair the shared dialog_LabelField label with the ImageView found under
		/// dialog_ImageField.
		/// </summary>
		public static View LoadImageLayout(Context context, int layoutId, out TextView label, out ImageView value)
		{
			View retView = null;
			retView = LoadLayout(context, layoutId);
			if (retView != null)
			{
				label = retView.FindViewById<TextView>(context.Resources.GetIdentifier("dialog_LabelField", "id", context.PackageName));
				value = retView.FindViewById<ImageView>(context.Resources.GetIdentifier("dialog_ImageField", "id", context.PackageName));
			}
			else
			{
				Log.Error("Android.Dialog", "LoadStringEntryLayout: Failed to load resource: " + layoutId);
				label = null;
				value = null;
			}

			return retView;
		}

		/// <summary>
		/// The barcode layout uses its own id prefix, barcode_, for all four children. A layout
		/// whose ids carry the dialog_ prefix would therefore match none of these names.
		/// underlineView and spacingView come back typed only as View.
		/// </summary>
		public static View LoadBarCodeViewLayout(Context context, int layoutId, out TextView label, out View underlineView, out EditText value, out View spacingView)
		{
			View retView = null;
			retView = LoadLayout(context, layoutId);
			if (retView != null)
			{
				label = retView.FindViewById<TextView>(context.Resources.GetIdentifier("barcode_LabelField", "id", context.PackageName));
				underlineView = retView.FindViewById<View>(context.Resources.GetIdentifier("barcode_Underline", "id", context.PackageName));
				value = retView.FindViewById<EditText>(context.Resources.GetIdentifier("barcode_ValueField", "id", context.PackageName));
				spacingView = retView.FindViewById<View>(context.Resources.GetIdentifier("barcode_BottomSpacing", "id", context.PackageName));
			}
			else
			{
				Log.Error("Android.Dialog", "LoadBarCodeViewLayout: Failed to load resource: " + layoutId);
				value = null;
				label = null;
				underlineView = null;
				spacingView = null;

			}
			return retView;
		}

		/// <summary>
		/// Position rows expose eight children through eight outs. On failure, all eight are set to
		/// null after a single log call.
		/// </summary>
		public static View LoadPositionElementLayout(Context context, int layoutId,
				out TextView geometryType, out TextView statusTextView, out ImageView imageView, out ImageButton gnssStateButton, out TextView gnssAccuracyLabel,
				out TextView collectedAccuracyTextView, out LinearLayout gnssItem, out LinearLayout statusLayout)
		{
			View retView = null;
			retView = LoadLayout(context, layoutId);
			if (retView != null)
			{
				// The id names here mix several styles (dialog_GeometryType, statusTextView,
				// gnssAccuracyLabel, gnss_item, status_layout), and each must match the layout XML
				// exactly, including case.
				geometryType = retView.FindViewById<TextView>(context.Resources.GetIdentifier("dialog_GeometryType", "id", context.PackageName));
				statusTextView = retView.FindViewById<TextView>(context.Resources.GetIdentifier("statusTextView", "id", context.PackageName));
				// The out names differ from the id names: imageView comes from
				// dialog_ImageDisclosure, and collectedAccuracyTextView comes from
				// accuracyTextView.
				imageView = retView.FindViewById<ImageView>(context.Resources.GetIdentifier("dialog_ImageDisclosure", "id", context.PackageName));
				gnssAccuracyLabel = retView.FindViewById<TextView>(context.Resources.GetIdentifier("gnssAccuracyLabel", "id", context.PackageName));
				collectedAccuracyTextView = retView.FindViewById<TextView>(context.Resources.GetIdentifier("accuracyTextView", "id", context.PackageName));
				gnssStateButton = retView.FindViewById<ImageButton>(context.Resources.GetIdentifier("gnssStateButton", "id", context.PackageName));
				// gnssItem and statusLayout are typed as LinearLayout, so the views with these ids
				// must be LinearLayouts.
				gnssItem = retView.FindViewById<LinearLayout>(context.Resources.GetIdentifier("gnss_item", "id", context.PackageName));
				statusLayout = retView.FindViewById<LinearLayout>(context.Resources.GetIdentifier("status_layout", "id", context.PackageName));
			}
			else
			{
				Log.Error("Android.Dialog", "LoadPositionElementLayout: Failed to load resource: " + layoutId);

				geometryType = null;
				statusTextView = null;
				imageView = null;
				gnssStateButton = null;
				gnssAccuracyLabel = null;
				collectedAccuracyTextView = null;
				gnssItem = null;
				statusLayout = null;
			}

			return retView;
		}

		/// <summary>
		/// Signature rows resolve dialog_LabelField, dialog_Underline, dialog_ImageView and
		/// dialog_BottomSpacing, the same four id names LoadSketchElementLayout uses.
		/// </summary>
		public static View LoadSignatureElementLayout(Context context, int layoutId, out TextView label, out View underlineView, out ImageView imageView, out View spacingView)
		{
			View retView = null;
			retView = LoadLayout(context, layoutId);
			if (retView != null)
			{
				label = retView.FindViewById<TextView>(context.Resources.GetIdentifier("dialog_LabelField", "id", context.PackageName));
				underlineView = retView.FindViewById<View>(context.Resources.GetIdentifier("dialog_Underline", "id", context.PackageName));
				imageView = retView.FindViewById<ImageView>(context.Resources.GetIdentifier("dialog_ImageView", "id", context.PackageName));
				spacingView = retView.FindViewById<View>(context.Resources.GetIdentifier("dialog_BottomSpacing", "id", context.PackageName));
			}
			else
			{
				Log.Error("Android.Dialog", "LoadSignatureElementLayout: Failed to load resource: " + layoutId);
				label = null;
				underlineView = null;
				imageView = null;
				spacingView = null;
			}

			return retView;
		}

		/// <summary>
		/// Relationship rows return the label, the recycler_view_relation_elements list, and two
		/// ImageButtons, buttonAddNewRelationship and buttonAddLinkRelationship. All four are null
		/// when inflation fails.
		/// </summary>
		public static View LoadRelationshipElementLayout(Context context, int layoutId, out TextView label, out RecyclerView relationsRecyclerView, out ImageButton addNewImageButton, out ImageButton addLinkImageButton)
		{
			View retView = null;
			retView = LoadLayout(context, layoutId);
			if (retView != null)
			{
				label = retView.FindViewById<TextView>(context.Resources.GetIdentifier("dialog_LabelField", "id", context.PackageName));
				relationsRecyclerView = retView.FindViewById<RecyclerView>(context.Resources.GetIdentifier("recycler_view_relation_elements", "id", context.PackageName));
				addNewImageButton = retView.FindViewById<ImageButton>(context.Resources.GetIdentifier("buttonAddNewRelationship", "id", context.PackageName));
				addLinkImageButton = retView.FindViewById<ImageButton>(context.Resources.GetIdentifier("buttonAddLinkRelationship", "id", context.PackageName));
			}
			else
			{
				Log.Error("Android.Dialog", "LoadSignatureElementLayout: Failed to load resource: " + layoutId);
				label = null;
				relationsRecyclerView = null;
				addNewImageButton = null;
				addLinkImageButton = null;
			}

			return retView;
		}

		/// <summary>
		/// Resolves the same four id names and out types as LoadSignatureElementLayout; only the
		/// logged text differs.
		/// </summary>
		public static View LoadSketchElementLayout(Context context, int layoutId, out TextView label, out View underlineView,
			out ImageView imageView, out View spacingView)
		{
			View retView = null;
			retView = LoadLayout(context, layoutId);
			if (retView != null)
			{
				label = retView.FindViewById<TextView>(context.Resources.GetIdentifier("dialog_LabelField", "id", context.PackageName));
				underlineView = retView.FindViewById<View>(context.Resources.GetIdentifier("dialog_Underline", "id", context.PackageName));
				imageView = retView.FindViewById<ImageView>(context.Resources.GetIdentifier("dialog_ImageView", "id", context.PackageName));
				spacingView = retView.FindViewById<View>(context.Resources.GetIdentifier("dialog_BottomSpacing", "id", context.PackageName));
			}
			else
			{
				Log.Error("Android.Dialog", "LoadSketchElementLayout: Failed to load resource: " + layoutId);
				label = null;
				underlineView = null;
				imageView = null;
				spacingView = null;
			}

			return retView;
		}

		/// <summary>
		/// Page tab items return the shared dialog_LabelField label and dialog_Divider, typed as a
		/// plain View.
		/// </summary>
		public static View LoadPageTabItem(Context context, int layoutId, out TextView label, out View divider)
		{
			View retView = null;
			retView = LoadLayout(context, layoutId);
			if (retView != null)
			{
				label = retView.FindViewById<TextView>(context.Resources.GetIdentifier("dialog_LabelField", "id", context.PackageName));
				divider = retView.FindViewById<View>(context.Resources.GetIdentifier("dialog_Divider", "id", context.PackageName));
			}
			else
			{
				Log.Error("Android.Dialog", "LoadPageElementLayout: Failed to load resource: " + layoutId);
				label = null;
				divider = null;
			}

			return retView;
		}
	}
}
