// Stand-in for Brimeto.OBVANEX.Elements (outside library): photo, barcode, sketch and signature elements,
// buttons, position, dictionary and relationship elements.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimeto.OBVANEX.Elements
{
	/// <summary>One picture file of an image, sketch or signature element.</summary>
	public class ImageElementItem
	{
		public ImageElementItem (string fileName) { FileName = fileName; }
		public string FileName { get; set; }
		/// <summary>True while the file is not on this device yet.</summary>
		public bool ImageNeedsDownloading { get; set; }
	}

	public class ImageElement : Element
	{
		public ImageElement (string caption, List<ImageElementItem> items, bool allowMultipleImages) : base (caption)
		{
			Items = items ?? new List<ImageElementItem> ();
			AllowMultipleImages = allowMultipleImages;
		}

		public List<ImageElementItem> Items { get; }
		public bool HasItems => Items.Count > 0;
		public bool AllowMultipleImages { get; }
		public event Action<ImageElementItem> ImageDownloaded;
		/// <summary>Raised with the index of the picture tapped.</summary>
		public event Action<ImageElement, int> ImageItemClick;

		public void RaiseImageItemClick (int index) => ImageItemClick?.Invoke (this, index);
	}

	public class BarcodeElement : Element
	{
		public BarcodeElement (string caption, List<string> items, bool allowMultipleBarcodes) : base (caption)
		{
			Items = items ?? new List<string> ();
			AllowMultipleBarcodes = allowMultipleBarcodes;
		}

		public List<string> Items { get; }
		public bool HasItems => Items.Count > 0;
		public bool AllowMultipleBarcodes { get; }
		public int MaxLength { get; set; }
		public event Action<string> BarcodeDownloaded;
		/// <summary>Raised with the index of the barcode tapped.</summary>
		public event Action<BarcodeElement, int> BarcodeItemClick;

		public void RaiseBarcodeItemClick (int index) => BarcodeItemClick?.Invoke (this, index);
	}

	/// <summary>A drawing kept as one picture file.</summary>
	public class SketchElement : Element
	{
		public SketchElement (string caption, ImageElementItem item) : base (caption) { Value = item; }
		public ImageElementItem Item { get => Value as ImageElementItem; set => Value = value; }
		public event Action ImageDownloaded;
	}

	/// <summary>A signature kept as one picture file.</summary>
	public class SignatureElement : Element
	{
		public SignatureElement (string caption, ImageElementItem item) : base (caption) { Value = item; }
		public ImageElementItem Item { get => Value as ImageElementItem; set => Value = value; }
		public event Action ImageDownloaded;
	}

	public class ButtonElement : Element
	{
		public enum Alignment { Left, Center, Right }

		public ButtonElement (string caption) : base (caption) { }
		public Alignment AlignmentValue { get; set; } = Alignment.Center;
		public bool CustomColors { get; set; }
		public uint BackgroundColor { get; set; }
		public uint TextColor { get; set; }
	}

	/// <summary>The position of the feature the form belongs to.</summary>
	public class PositionElement : Element
	{
		public PositionElement (string caption) : base (caption) { }
	}

	/// <summary>A choice from key/display-text pairs; several keys are joined with '|'.</summary>
	public class DictionaryElement : StringElement
	{
		object lastSavedValue;

		public DictionaryElement (string caption, string value, Dictionary<string, string> choices, bool limitToList, bool sort, bool allowMultiSelect, int maximumLength, object displayValueType) : base (caption)
		{
			DictionaryChoices = choices ?? new Dictionary<string, string> ();
			AllowMultiSelect = allowMultiSelect;
			LimitToList = limitToList;
			Sort = sort;
			MaximumLength = maximumLength;
			DisplayValueType = displayValueType;
			Value = lastSavedValue = value;
		}

		public Dictionary<string, string> DictionaryChoices { get; }
		public bool AllowMultiSelect { get; }
		public bool LimitToList { get; }
		public bool Sort { get; }
		public int MaximumLength { get; }
		/// <summary>How a choice is shown (key, text or both).</summary>
		public object DisplayValueType { get; }
		/// <summary>The chosen key(s), the value stored.</summary>
		public string Key => StringValue;
		public string OtherTextValue { get; set; }

		public override object Value {
			get => base.Value;
			set => base.Value = value is IEnumerable<string> keys && !(value is string) ? string.Join ("|", keys) : value;
		}

		/// <summary>The key of a choice stored as "key" or "key=text".</summary>
		public string ParseKeyValue (string keyValue)
		{
			if (keyValue == null)
				return null;
			var i = keyValue.IndexOf ('=');
			return i < 0 ? keyValue : keyValue.Substring (0, i);
		}

		/// <summary>The entries of a '|'-joined value that are no key of the choices, joined again.</summary>
		public string RemoveUnknownItemFromOtherValue (string value)
		{
			var unknown = (value ?? string.Empty).Split ('|').Where (v => v.Length > 0 && !DictionaryChoices.ContainsKey (ParseKeyValue (v))).ToList ();
			return string.Join ("|", unknown);
		}

		public void ResetToLastSavedValues () => Value = lastSavedValue;
	}
}
