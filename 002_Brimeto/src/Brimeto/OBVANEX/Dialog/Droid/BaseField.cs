/*
 * Binds one Element to an Android row view in a dialog list. The constructor subscribes to each of
 * the Element's change events, and each handler forwards to a virtual hook or to private methods
 * that recolour borders, restyle the label or toggle visibility. Subclasses build the view in
 * CreateView and then assign View and Label. Handlers check views for null, because events can
 * arrive before a view exists. GroupField extends this for a group header: when the group's
 * visibility or collapsed state changes, it shows or hides its child fields and a
 * collapsed-summary field.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Brimeto.OBVANEX.Elements;
using static Android.Views.ViewGroup;

namespace Brimeto.OBVANEX.Dialog.Droid
{
	public abstract partial class Field : Java.Lang.Object
	{
		private View view;
		private View topBorder;
		private View bottomBorder;
		private TextView label;
		private global::Android.Graphics.Color textReadOnlyColor;
		protected ResourceHelper _resourceHelper;

		public Element Element { get; private set; }

		public abstract void CreateView(Context context);

		protected virtual void OnDispose()
		{
		}

		public Field NextField { get; set; }

		public DialogListFragment DialogListFragment { get; set; }

		public bool IsPositionField { get; set; }

		public bool Active
		{
			get { return Element.Active; }
			set { Element.Active = value; }
		}

		public bool IsInGroup { get; set; }

		public object Tag { get; set; }

		public int LayoutId { get; set; }

		public Field(Element element)
		{
			Element = element;
			// Uses the application context, so resources can be read before CreateView receives a
			// context.
			_resourceHelper = new ResourceHelper(global::Android.App.Application.Context);
			// The read-only colour is read once here and reused by SetTextReadOnlyColor.
			textReadOnlyColor = _resourceHelper.GetColor("dialoglist_readonly_textcolor");

			// These handlers can fire before CreateView, so any of them that touches a view must
			// tolerate View, Label or the borders being null.
			Element.RequiredChanged += Element_RequiredChanged;
			Element.ReadOnlyChanged += Element_ReadOnlyChanged;
			Element.ValueChanged += Element_ValueChanged;
			Element.ScrollIntoView += Element_ScrollIntoView;
			Element.Clicked += Clicked;
			Element.CollapsedChanged += Element_CollapsedChanged;
			Element.VisibleChanged += Element_VisibleChanged;
			Element.ActiveChanged += Element_ActiveChanged;
			Element.CaptionChanged += Element_CaptionChanged;
			Element.InErrorChanged += Element_InErrorChanged;
			Element.PredictionChanged += Element_PredictionChanged;
		}

		/// <summary>
		/// Active and InError changes share UpdateRequiredFlag, which redraws the colours and the
		/// border state together.
		/// </summary>
		private void Element_ActiveChanged(object sender, EventArgs e) => UpdateRequiredFlag();

		private void Element_CaptionChanged(object sender, EventArgs e)
		{
			if (Label != null) Label.Text = Element.Caption;
		}

		public void Clicked(object sender, EventArgs e)
		{
			OnClicked();
		}

		protected virtual void OnClicked()
		{
		}

		private void Element_CollapsedChanged(object sender, EventArgs e) => OnCollapsedChanged();
		protected virtual void OnCollapsedChanged() => SetElementColors();

		private void Element_InErrorChanged(object sender, EventArgs e) => UpdateRequiredFlag();
		private void Element_ReadOnlyChanged(object sender, EventArgs e) => OnReadOnlyChanged();
		protected virtual void OnReadOnlyChanged() => SetElementColors();

		private void Element_RequiredChanged(object sender, EventArgs e) => UpdateRequirementStatus();
		private void Element_ValueChanged(object sender, EventArgs e) => OnValueChanged();
		protected virtual void OnValueChanged() { }

		private void Element_PredictionChanged(object sender, EventArgs e) => OnPredictionChanged();
		protected virtual void OnPredictionChanged() { }

		private void Element_VisibleChanged(object sender, EventArgs e) => OnVisibleChanged();

		protected virtual void OnVisibleChanged()
		{
			if (View != null)
				View.Visibility = Element.Visible ? ViewStates.Visible : ViewStates.Gone;
		}

		protected virtual void OnViewNulled() { }

		/// <summary>
		/// Has no null check, so DialogListFragment must be set before the Element raises
		/// ScrollIntoView.
		/// </summary>
		private void Element_ScrollIntoView(object sender, EventArgs e) => DialogListFragment.ScrollFieldIntoViewPort(this);

		public virtual global::Android.Graphics.Color TextColor
		{
			get
			{
				if (!Active)
					return _resourceHelper.GetColor("dialoglist_label_textcolor");
				else
					return _resourceHelper.GetColor("dialoglist_selected_label_textcolor");
			}
		}

		private global::Android.Graphics.Color GetStandingPointIconColor()
		{
			// This colour is also used for the borders: dark blue while active, and red otherwise.
			// Because borders show only when InError or Active is true, red appears only on an
			// inactive field that is in error.
			if (Active)
				return _resourceHelper.GetColor("brimeto_dark_blue");
			else
				return global::Android.Graphics.Color.Red;
		}

		public View View
		{
			get
			{
				return view;
			}
			set
			{
				// Setting View to null calls OnViewNulled, so subclasses can drop state that
				// depends on the view.
				view = value;
				if (view == null)
					OnViewNulled();
			}
		}

		/// <summary>
		/// Display conditional highlight to indicate that the field has had its value changed by a predicted or conditional value.
		/// This is as per UX design to let the user know that the value is a prediction or a conditional value.
		/// </summary>
		public void ShowConditionalHighlight()
		{
			// Green overrides the border colour until the next UpdateRequiredFlag call sets the
			// colour and visibility again.
			var color = global::Android.Graphics.Color.Green;
			if (topBorder != null)
			{
				topBorder.Visibility = ViewStates.Visible;
				topBorder.SetBackgroundColor(color);
			}
			if (bottomBorder != null)
			{
				bottomBorder.Visibility = ViewStates.Visible;
				bottomBorder.SetBackgroundColor(color);
			}
		}

		/// <summary>
		/// Called to update the UI after the Element.Active or Element.InError flag has been altered.
		/// </summary>
		private void UpdateRequiredFlag()
		{
			SetElementColors();

			if (View != null)
				View.RequestLayout();

			global::Android.Graphics.Color color = GetStandingPointIconColor();
			// For example, InError true and Active false give visible red borders, while both
			// false give invisible borders.
			bool showBorder = Element.InError || Active;

			if (topBorder != null)
			{
				// Invisible rather than Gone keeps the border's space, so the row height does not
				// change when the flag toggles.
				topBorder.Visibility = showBorder ? ViewStates.Visible : ViewStates.Invisible;
				topBorder.SetBackgroundColor(color);
			}
			if (bottomBorder != null)
			{
				bottomBorder.Visibility = showBorder ? ViewStates.Visible : ViewStates.Invisible;
				bottomBorder.SetBackgroundColor(color);
			}
		}

		/// <summary>
		/// Called to update the UI after the Element.Required flag has been altered.
		/// </summary>
		private void UpdateRequirementStatus()
		{
			// With no label, a Required change is ignored completely, including the InError reset
			// below.
			if (label == null) return;

			if (Element.Required)
				label.SetTypeface(null, TypefaceStyle.Bold);
			else
			{
				label.SetTypeface(null, TypefaceStyle.Normal);
				// A field that is no longer required is taken out of error here.
				Element.InError = false;
			}
		}

		/// <summary>
		/// Field to set the <see cref="TextView"/> for this field.
		/// </summary>
		public TextView Label
		{
			get
			{
				return label;
			}
			set
			{
				label = value;
				// Assigning a label applies the caption and the required styling at once, so a
				// label attached after Required was set still shows bold.
				if (label != null)
					label.Text = Element.Caption;
				UpdateRequirementStatus();
			}
		}

		/// <summary>
		/// Applies the read only visual formatting to the specified text view based on the current value of <see cref="Element.ReadOnly"/>
		/// </summary>
		/// <param name="textView"></param>
		/// <param name="originalColor"></param>
		protected void SetTextReadOnlyColor(TextView textView, global::Android.Graphics.Color originalColor)
		{
			// Read-only text uses the cached colour; otherwise the caller's colour is restored.
			textView.SetTextColor(Element.ReadOnly ? textReadOnlyColor : originalColor);
		}

		protected void SetTextStyle(TextView textView, TypefaceStyle? style)
		{
			// A null style falls back to Normal.
			textView.SetTypeface(null, style ?? TypefaceStyle.Normal);
		}
	}

	public partial class GroupField : Field
	{
		/// <summary>
		/// Hides the base class's label field. CreateView fills this one, then copies it into the
		/// base through the Label property.
		/// </summary>
		private TextView label;

		/// <summary>
		/// Its Element.Visible follows the group: shown only while the group is both visible and
		/// collapsed.
		/// </summary>
		private readonly StringField collapsedField;
		private List<Field> childFields;

		public List<Field> ChildFields { get { return childFields; } private set { childFields = value; } }

		public override global::Android.Graphics.Color TextColor
		{
			get { return _resourceHelper.GetColor("dialoglist_group_element_headingtext"); }
		}

		public GroupElement GroupElement => (GroupElement)Element;

		protected override void OnDispose()
		{
			base.OnDispose();
			// Assumes ChildFields is not null, as OnVisibleChanged also does.
			ChildFields.ForEach(x => x.Dispose());
		}

		/// <summary>
		/// Creates the group view from the layout and sets its label.
		/// </summary>
		/// <param name="context"></param>
		public override void CreateView(Context context)
		{
			// LoadGroupLayout returns the header text view through the out parameter.
			View = DroidResources.LoadGroupLayout(context, LayoutId, out label);

			if (label != null)
				label.Text = GroupElement.Caption;

			// Assigning through the Label property stores the label in the base class and applies
			// the required styling.
			Label = this.label;
		}

		protected override void OnCollapsedChanged()
		{
			base.OnCollapsedChanged();

			// Collapsing toggles only the summary field here; child visibility is updated in
			// OnVisibleChanged.
			collapsedField.Element.Visible = GroupElement.Collapsed;
		}

		protected override void OnReadOnlyChanged()
		{
			base.OnReadOnlyChanged();
			if (label != null && View != null)
				SetTextReadOnlyColor(label, _resourceHelper.GetColor("dialoglist_label_textcolor"));
		}

		protected override void OnVisibleChanged()
		{
			base.OnVisibleChanged();

			foreach (var field in ChildFields)
			{
				// Only children whose views already exist are updated; the rest keep their current
				// Element.Visible.
				if (field.View != null)
				{
					// For example, a visible but collapsed group hides its children and shows the
					// summary field, and a hidden group hides both.
					field.Element.Visible = GroupElement.Visible && !GroupElement.Collapsed;
				}
			}

			collapsedField.Element.Visible = GroupElement.Visible && GroupElement.Collapsed;

			if (DialogListFragment != null)
			{
				// After the Elements' flags change, the fragment recomputes which row views are
				// shown.
				DialogListFragment.SetFieldViewVisibility();
			}
		}
	}
}
