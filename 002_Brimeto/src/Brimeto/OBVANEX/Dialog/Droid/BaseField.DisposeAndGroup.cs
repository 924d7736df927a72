using System.Collections.Generic;
using Brimeto.OBVANEX.Elements;

namespace Brimeto.OBVANEX.Dialog.Droid
{
	public abstract partial class Field
	{
		/// <summary>
		/// Paints the label in the field's text colour, or the read-only colour while the element
		/// is read-only.
		/// </summary>
		protected virtual void SetElementColors()
		{
			if (Label != null && View != null)
				SetTextReadOnlyColor(Label, TextColor);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				OnDispose();
			base.Dispose(disposing);
		}
	}

	public partial class GroupField
	{
		/// <summary>
		/// A group header over its child fields; while collapsed a one-line summary stands in for
		/// the children.
		/// </summary>
		public GroupField(GroupElement element, List<Field> childFields) : base(element)
		{
			LayoutId = (int)DroidResources.ElementLayout.dialog_groupheader;
			ChildFields = childFields ?? new List<Field>();
			ChildFields.ForEach(x => x.IsInGroup = true);
			collapsedField = new StringField(new StringElement(string.Empty) { Visible = element.Visible && element.Collapsed });
		}
	}
}
