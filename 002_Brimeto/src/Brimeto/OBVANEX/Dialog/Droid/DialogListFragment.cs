/*
 * Turns a list of dialog elements into field objects and shows them as tabbed pages in a
 * ViewPager. Each page element becomes a tab in a horizontal strip, and every other field is
 * tagged with the index of the page it follows. The private pager adapter asks this fragment, as
 * IDialogPageProvider, for the page count and page views, and tells it when a page's views are
 * torn down. Clicks, check changes and focus changes all end up in OnClick or OnFocusChange. Those
 * save the edited text, move ActiveField and raise the element's click, and setting ActiveField
 * posts a scroll that brings the field into view. AddElements needs the fragment's view to exist,
 * so it has to run after OnCreateView.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Brimeto.OBVANEX.Elements;
using Java.Interop;
using Brimeto.OBVANEX.Elements;
using PageElement = Brimeto.OBVANEX.Elements.PageElement;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public partial class DialogListFragment : Fragment, View.IOnClickListener, ViewPager.IOnPageChangeListener, IDialogPageProvider
    {
        /// <summary>
        /// Top-level fields in element order. The children of a group are held by their GroupField,
        /// not here.
        /// </summary>
        private List<Field> _fields;
        /// <summary>
        /// The entry field that last gained focus. SaveFocusedEntryField writes its text back to
        /// its element, and ClearFocusedEntryField forgets it.
        /// </summary>
        private EntryField _lastEntryField;
        /// <summary>
        /// The last PositionField built by ConvertToFields. ClearPageItemViews drops its view only
        /// when page 0 is destroyed.
        /// </summary>
        protected PositionField _positionField;
        private ViewPager _viewPager;
        /// <summary>
        /// Page index read from the "PageIndex" bundle key in OnCreate and applied to the pager in
        /// AddElements.
        /// </summary>
        private int _savedPageIndex;
        private Field _activeField;
        private ResourceHelper _resHelper;

        /// <summary>
        /// Tab fields in order. A tab's position in this list equals its element's PageIndex, so
        /// OnPageSelected can index it by pager position.
        /// </summary>
        private readonly List<PageField> _pageFields = new List<PageField>();
        /// <summary>
        /// Per-page scroll views keyed by page index. ScrollToActiveField reads the current page's
        /// entry, and ClearPageItemViews removes the entry of a destroyed page.
        /// </summary>
        private readonly Dictionary<int, ScrollView> _scrollViews = new Dictionary<int, ScrollView>();
        /// <summary>
        /// Scroll target stored by ScrollFieldIntoViewPort when the target page has no registered
        /// scroll view yet. -1 means nothing is pending.
        /// </summary>
        private int _newPageIndex = -1;
        private int _newPageY = -1;

        public List<Field> Fields { get { return _fields; } }

        public Field ActiveField
        {
            get { return _activeField; }

            set
            {
                // Assigning the current field again returns here, so it neither re-activates nor
                // re-scrolls. Assigning null deactivates the old field and schedules no scroll.
                if (_activeField == value)
                    return;

                bool wasEntryField = _activeField is EntryField;

                if (_activeField != null)
                    _activeField.Active = false;

                _activeField = value;

                if (_activeField == null)
                    return;

                bool isEntryField = _activeField is EntryField;
                _activeField.Active = true;

                // When focus moves between an entry field and a non-entry field, the scroll waits
                // 650 ms. Otherwise it runs on the next pass of the message loop.
                if (wasEntryField != isEntryField)
                    DelayedPost(ScrollToActiveField, 650);
                else
                    Post(ScrollToActiveField);
            }
        }

        private void Post(Action action)
        {
            // A Handler built without a looper uses the calling thread's looper, so the action
            // runs after the current message has been handled.
            new Handler().Post(action);
        }
        private void DelayedPost(Action action, int delayed)
        {
            new Handler().PostDelayed(action, delayed);
        }

        public void ShowKeyboard(EditText editText)
        {
            InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            imm.ShowSoftInput(editText, ShowFlags.Forced);
        }

        public void HideKeyboard(EditText editText)
        {
            InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(editText.WindowToken, HideSoftInputFlags.None);
        }

        /// <summary>
        /// Scrolls the current page so the active field, the field after it, and the one after that
        /// when the next is a group, are shown. offset is the hidden height of the active field
        /// plus the hidden heights, with margins, of those following fields.
        /// </summary>
        private void ScrollToActiveField()
        {
            Field nextField;
            int offset;
            ScrollView scrollView;

            if (ActiveField == null || _viewPager == null)
                return;

            scrollView = _scrollViews[_viewPager.CurrentItem];

            offset = GetFieldOffset(scrollView, ActiveField, true);
            nextField = _activeField.NextField;
            offset += GetFieldOffset(scrollView, nextField, false);
            if (nextField is GroupField)
                offset += GetFieldOffset(scrollView, nextField.NextField, false);

            // No reason to scroll if the new field is already in view.
            if (offset == 0)
                return;

            // If the field's top stays at or below the scroll position after moving by offset, it
            // scrolls by offset. Otherwise it scrolls to the field's top so the active field isn't
            // pushed out above. Example: top 400, offset 150, ScrollY 200 gives 250 >= 200, so it
            // scrolls by 150. With ScrollY 300 it scrolls to 400.
            if (ActiveField.View.Top - offset >= scrollView.ScrollY)
                Post(() => scrollView.SmoothScrollBy(0, offset));
            else
                Post(() => scrollView.SmoothScrollTo(0, ActiveField.View.Top));
        }
        /// <summary>
        /// Returns how many pixels of a field are hidden: its full height when no part is visible,
        /// height minus visible height when partly visible, and 0 when fully visible or when the
        /// field or its view is null.
        /// </summary>
        private int GetFieldOffset(ScrollView scrollView, Field field, bool viewPortTop)
        {
            View groupView;
            Rect scrollBounds;
            float density;
            int topOffset = 0;

            if (field == null || field.View == null)
                return 0;

            scrollBounds = new Rect();
            scrollView.GetHitRect(scrollBounds);

            groupView = field.View;
            // GetLocalVisibleRect overwrites scrollBounds with the field's visible part in its own
            // coordinates, replacing the hit rect just read.
            if (!groupView.GetLocalVisibleRect(scrollBounds))
                topOffset = groupView.Height;
            else if (groupView.Height != scrollBounds.Height())
                topOffset = groupView.Height - scrollBounds.Height();

            // The active field (viewPortTop) gets the raw amount. A following field that is
            // already fully visible also returns 0, with no margin.
            if (viewPortTop || topOffset == 0)
                return topOffset;

            density = Android.App.Application.Context.Resources.DisplayMetrics.Density;

            // Add a smaller border if the field is part of a group.
            if (field.IsInGroup)
                topOffset += (int)(3 * density);
            else if (!(field is GroupField))
                topOffset += (int)(12 * density);

            // The margin is 3 dp inside a group, 12 dp for an ungrouped non-group field and none
            // for a group, and the total is capped at 100 dp. Example at density 2: a hidden 300
            // px ungrouped field gives 300 + 24 = 324, capped to 200.
            int maxOffset = (int)(100 * density + 0.5);
            topOffset = Math.Min(topOffset, maxOffset);

            return topOffset;
        }

        /// <summary>
        /// Switches the pager to the field's page, then scrolls to the field's top or stores that
        /// target for later. field.View must be non-null here.
        /// </summary>
        public void ScrollFieldIntoViewPort(Field field)
        {
            if (_viewPager == null)
                return;

            _viewPager.CurrentItem = field.Element.PageIndex;

            // The lookup runs after CurrentItem is set, so it checks the page just selected.
            if (_scrollViews.ContainsKey(_viewPager.CurrentItem))
            {
                Post(() => _scrollViews[_viewPager.CurrentItem].SmoothScrollTo(0, field.View.Top));
                return;
            }

            _newPageY = field.View.Top;
            _newPageIndex = field.Element.PageIndex;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            // The resource helper is built only once, from the application context, and is reused
            // if the fragment is created again.
            if (_resHelper == null)
                _resHelper = new ResourceHelper(Android.App.Application.Context);

            if (savedInstanceState != null)
                _savedPageIndex = savedInstanceState.GetInt("PageIndex", 0);

            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated without attaching, because the fragment manager adds the returned view to
            // the container.
            var view = inflater.Inflate(_resHelper.GetLayoutId("dialog_fragmentlayout"), container, false);
            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // The shared static bitmaps are decoded only while still null, so later fragments
            // reuse the first decode. Each download bitmap is decoded separately from the same
            // drawable.
            if (ImageField.NewPhotoBitmap == null)
            {
                ImageField.NewPhotoBitmap = BitmapFactory.DecodeResource(Resources, _resHelper.GetDrawableId("ic_add_photo"));
                ImageField.DownloadBitmap = BitmapFactory.DecodeResource(Resources, _resHelper.GetDrawableId("ic_download"));
            }

            if (SignatureField.DownloadingPhotoBitmap == null)
                SignatureField.DownloadingPhotoBitmap = BitmapFactory.DecodeResource(Resources, _resHelper.GetDrawableId("ic_download"));

            if (SketchField.DownloadingPhotoBitmap == null)
                SketchField.DownloadingPhotoBitmap = BitmapFactory.DecodeResource(Resources, _resHelper.GetDrawableId("ic_download"));
        }

        public sealed override void OnDestroy()
        {
            // Subclasses extend teardown through OnDestroyFragment, which runs before the pager
            // listener is removed and the fields are disposed.
            OnDestroyFragment();

            if (_viewPager != null)
                _viewPager.RemoveOnPageChangeListener(this);

            if (_fields != null)
            {
                _fields.ForEach(field =>
                {
                    field.Dispose();
                });
            }

            base.OnDestroy();
        }

        protected virtual void OnDestroyFragment()
        {
        }

        /// <summary>
        /// Initializes the dialog fragment as a full screen editor.
        /// </summary>
        public void AddElements(List<Brimeto.OBVANEX.Elements.Element> elements)
        {
            // Stale scroll views from an earlier call are dropped before the fields are rebuilt.
            _scrollViews.Clear();

            // Makes sure the first element is a page, inserting an untitled one into the caller's
            // list if needed. This guarantees at least one tab and a PageIndex of 0 or more for
            // every other field.
            if (elements.Count == 0 || !(elements[0] as PageElement is PageElement))
                elements.Insert(0, new PageElement(""));

            _fields = ConvertToFields(elements);

            // Builds the tabs and assigns page indexes before the adapter is attached, because the
            // adapter's Count reads _pageFields.
            SetHScrollLinearLayout();

            _viewPager = View.FindViewById<ViewPager>(_resHelper.GetViewId("viewPager"));
            if (_viewPager != null)
            {
                _viewPager.Adapter = new ViewPagerAdapter { PageProvider = this };
                _viewPager.AddOnPageChangeListener(this);
                _viewPager.CurrentItem = _savedPageIndex;
            }

            UpdatePageTabs();
        }

        /// <summary>
        /// The first matching type test wins, so a subclass tested after its base type would be
        /// converted as the base. Elements that match no test are dropped, and group children are
        /// converted recursively into their GroupField.
        /// </summary>
        List<Field> ConvertToFields(List<Brimeto.OBVANEX.Elements.Element> elements)
        {
            var fields = new List<Field>();

            foreach (var element in elements)
            {
                if (element is ButtonElement)
                    fields.Add(new ButtonField(element));
                else if (element is CheckboxElement)
                    fields.Add(new CheckboxField(element));
                else if (element is DateElement)
                    fields.Add(new DateField(element));
                else if (element is TimeElement)
                    fields.Add(new TimeField(element));
                else if (element is DateTimeElement)
                    fields.Add(new DateTimeField(element));
                else if (element is RelationshipElement)
                    fields.Add(new RelationshipField(element));
                else if (element is EntryElement)
                    fields.Add(new EntryField(element));
                else if (element is GroupElement)
                {
                    var groupField = element as GroupElement;
                    var groupChildFields = ConvertToFields(groupField.ChildElements);
                    fields.Add(new GroupField(groupField, groupChildFields));
                }
                else if (element is ImageElement)
                    fields.Add(new ImageField(element));
                else if (element is BarcodeElement)
                    fields.Add(new BarcodeField(element));
                else if (element is ListElement)
                    fields.Add(new ListField(element));                
                else if (element is Brimeto.OBVANEX.Elements.DictionaryElement)
                    fields.Add(new Android.Dialog.DictionaryField(element));
                else if (element is PageElement)
                    fields.Add(new PageField(Activity, _resHelper, element));
                else if (element is SignatureElement)
                    fields.Add(new SignatureField(element));
                else if (element is SketchElement)
                    fields.Add(new SketchField(element));
                else if (element is StringElement)
                    fields.Add(new StringField(element));
                else if (element is YesNoElement)
                    fields.Add(new YesNoField(element));
                else if (element is PositionElement)
                {
                    // With several position elements, only the last one stays in _positionField.
                    _positionField = new PositionField(element);
                    fields.Add(_positionField);
                }
            }
            return fields;
        }

        /// <summary>
        /// Rebuilds the tab strip and numbers pages. Example: [Page, Entry, Group(a, b), Page,
        /// Checkbox] gives 0 for the first page, the entry, the group, a and b, and 1 for the
        /// second page and the checkbox.
        /// </summary>
        private void SetHScrollLinearLayout()
        {
            var list = _pageFields;
            list.Clear();

            var layout = View.FindViewById<LinearLayout>(_resHelper.GetViewId("hScrollLinearLayout"));
            if (layout != null)
                layout.RemoveAllViews();

            foreach (var field in _fields)
            {
                var pageField = field as PageField;
                if (pageField != null)
                {
                    // Each page takes the current tab count as its index before being appended, so
                    // the indexes run 0, 1, 2 in order.
                    pageField.Element.PageIndex = _pageFields.Count;

                    // Only tab fields get views here. Other fields keep just their page index.
                    AddFieldViewToLayout(pageField, layout);
                    _pageFields.Add(pageField);
                }
                else
                {
                    // Associate the group's page index with the page index (tab) in which the field is to be viewed.
                    var groupField = field as GroupField;
                    if (groupField != null)
                    {
                        groupField.Element.PageIndex = _pageFields.Count - 1;
                        foreach (var _field in groupField.ChildFields)
                            _field.Element.PageIndex = groupField.Element.PageIndex;
                    }
                    else
                        field.Element.PageIndex = _pageFields.Count - 1;
                }
            }

            // The strip is hidden when there is a single page.
            if (layout != null)
                layout.Visibility = _pageFields.Count == 1 ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Handles a tab click by switching the pager. The pager then calls OnPageSelected when the
        /// page actually changes.
        /// </summary>
        private void SetHScrollLinearLayout(PageField pageField)
        {
            ClearFocusedEntryField();

            if (_viewPager == null)
                return;

            _viewPager.CurrentItem = pageField.Element.PageIndex;
        }

        /// <summary>
        /// Marks only the tab of the current page as selected. If that tab isn't fully visible in
        /// the horizontal strip, it scrolls the strip to the tab's x position in the window.
        /// </summary>
        private void UpdatePageTabs()
        {
            // Text of a focused entry is saved before focus is cleared, so a page change does not
            // lose an edit.
            SaveFocusedEntryField();
            ClearFocusedEntryField();

            foreach (var pageField in _pageFields)
            {
                if (_viewPager == null || pageField.Element.PageIndex != _viewPager.CurrentItem)
                {
                    pageField.IsSelected = false;
                    continue;
                }

                pageField.IsSelected = true;

                var scrollView = View.FindViewById<HorizontalScrollView>(_resHelper.GetViewId("hScrollView"));
                if (scrollView == null)
                    continue;

                var src = new Rect();
                scrollView.GetHitRect(src);
                if (pageField.View.GetLocalVisibleRect(src) && src.Width() == pageField.View.Width)
                    continue;

                int[] location = new int[2];
                pageField.View.GetLocationInWindow(location);
                Post(() => scrollView.SmoothScrollTo(location[0], 0));
            }
        }

        public int PageCount()
        {
            return _pageFields.Count;
        }

        /// <summary>
        /// Sets the keyboard action of an entry field to Next when the following field is also an
        /// entry, and to Done otherwise. Any other current field is left alone.
        /// </summary>
        private static void ImeToNext(Field currentField, Field nextField)
        {
            var entryField = currentField as EntryField;
            if (!(currentField is EntryField))
                return;

            entryField.SetImeAction(nextField is EntryField ? ImeAction.Next : ImeAction.Done);
        }

        /// <summary>
        /// Called from the adapter's DestroyItem. It nulls the views of the page's fields and group
        /// children so no code touches detached views. Tabs are skipped because their views live in
        /// the strip.
        /// </summary>
        public void ClearPageItemViews(int pageIndex)
        {
            if (pageIndex == 0 && _positionField != null)
                _positionField.View = null;

            if (_scrollViews.ContainsKey(pageIndex))
                _scrollViews.Remove(pageIndex);

            if (_fields == null)
                return;

            // Clear the views after being removed from the view pager. Layout may still have valid dimensions.
            foreach (var currentField in _fields)
            {
                Field field = currentField;
                if (field == null)
                    continue;
                if (field is PageField)
                    continue;
                if (field.Element.PageIndex != pageIndex)
                    continue;

                field.View = null;

                GroupField groupField;
                if ((groupField = field as GroupField) == null)
                    continue;

                groupField.ChildFields.ForEach(childField => childField.View = null);
            }
        }

        /// <summary>
        /// Applies each element's Visible and ReadOnly flags to the views of top-level fields and
        /// group children. Fields whose pages have no views are skipped.
        /// </summary>
        public void SetFieldViewVisibility()
        {
            if (_fields == null)
                return;

            foreach (var currentField in _fields)
            {
                Field field = currentField;
                if (field == null)
                {
                    continue;
                }

                if (field is PageField)
                    continue;

                SetFieldViewVisibility(field);

                GroupField groupField;
                if ((groupField = field as GroupField) == null)
                    continue;

                groupField.ChildFields.ForEach(SetFieldViewVisibility);
            }
        }

        protected void SetFieldViewVisibility(Field field)
        {
            // Returns when the field or its view is null.
            if ((field == null ? 0 : (field.View != null ? 1 : 0)) == 0)
                return;

            field.View.Visibility = field.Element.Visible ? ViewStates.Visible : ViewStates.Gone;
            field.View.Enabled = !field.Element.ReadOnly;
        }

        /// <summary>
        /// Like SetFieldViewVisibility, but only updates Enabled from ReadOnly.
        /// </summary>
        protected void SetFieldViewReadOnly()
        {
            if (_fields == null)
                return;

            foreach (var field in _fields)
            {
                if (field is PageField)
                    continue;
                SetFieldViewReadOnly(field);
                GroupField groupField;
                if ((groupField = field as GroupField) == null)
                    continue;

                groupField.ChildFields.ForEach(SetFieldViewReadOnly);
            }
        }
        protected void SetFieldViewReadOnly(Field field)
        {
            if (field == null || field.View == null)
                return;

            field.View.Enabled = !field.Element.ReadOnly;
        }

        private void AddFieldViewToLayout(Field field, LinearLayout layout)
        {
            // The back-reference is set before CreateView, and the view is tagged so OnClick can
            // find the field from a clicked view.
            field.DialogListFragment = this;
            field.CreateView(Activity);

            if (field.View == null)
                return;

            field.View.Tag = field;

            // Only the first matching branch hooks events. A checkbox or yes/no change is routed
            // to OnClick through OnCheckChanged.
            ButtonField buttonField;
            if ((buttonField = field as ButtonField) != null)
                field.View.SetOnClickListener(this);
            else if (field is CheckboxField checkboxField)
                checkboxField.CheckChanged = new EventHandler(OnCheckChanged);
            else if (field is EntryField entryField)
                entryField.FocusChange = new EventHandler<View.FocusChangeEventArgs>(OnFocusChange);
            else if (field is ImageField imageField)
                imageField.OnViewResize += OnSetFieldViewDimensions;
            else if (field is SignatureField signatureField)
                signatureField.OnViewResize += OnSetFieldViewDimensions;
            else if (field is SketchField sketchField)
            {
                sketchField.OnViewResize += OnSetFieldViewDimensions;
                // A tap on the sketch row goes through OnClick, which raises the element's click.
                field.View.SetOnClickListener(this);
            }
            else if (field is YesNoField yesNoField)
                yesNoField.CheckChanged = new EventHandler(OnCheckChanged);
            else if (field is StringField stringField)
                // A tap on a string row goes to its OnClick, which hands a selectable one (a date, a list) to
                // this fragment's OnClick, which raises the element's click.
                field.View.Click += (s, e) => stringField.OnClick(field.View);

            // With a null layout the view is still created and wired but not added anywhere.
            if (layout != null)
                layout.AddView(field.View);
        }

        /// <summary>
        /// The sender is the field, and its view is passed on so a check change follows the same
        /// path as a click: the read-only check, the active-field update and RaiseClick.
        /// </summary>
        private void OnCheckChanged(object s, EventArgs e)
        {
            var field = s as Field;
            OnClick(field == null ? null : field.View);
        }

        /// <summary>
        /// The previously focused entry's text is saved before _lastEntryField is replaced. Gaining
        /// focus makes the field active; losing it validates the last entry's text.
        /// </summary>
        private void OnFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            SaveFocusedEntryField();

            if (e.HasFocus)
            {
                _lastEntryField = sender as EntryField;
                ActiveField = _lastEntryField;
            }
            else if (_lastEntryField != null)
                _lastEntryField.CheckTextValue();
        }
        /// <summary>
        /// Only entries backed by a StringElement are saved. A missing EditText or missing text is
        /// stored as an empty string.
        /// </summary>
        public void SaveFocusedEntryField()
        {
            var focusedEntryField = _lastEntryField;
            if (focusedEntryField == null)
                return;

            var stringElement = focusedEntryField.EntryElement as StringElement;
            if (stringElement == null)
                return;

            var text = focusedEntryField.EditText?.Text ?? "";
            stringElement.StringValue = text;
        }

        /// <summary>
        /// Focus moves to the divider view before the keyboard is hidden and the text is validated.
        /// The layout must contain a view with the scrollViewDivider id.
        /// </summary>
        public void ClearFocusedEntryField()
        {
            var lastEntryField = _lastEntryField;
            if (lastEntryField != null)
            {
                // This will alert other fields that this one has been exited and lost focus. Also will allow views in a scroll view to move to their new positions.
                View.FindViewById(_resHelper.GetViewId("scrollViewDivider")).RequestFocus();

                HideKeyboard(lastEntryField.EditText);
                lastEntryField.CheckTextValue();

                _lastEntryField = null;
            }
        }

        public void SaveAndClearFocusedField()
        {
            SaveFocusedEntryField();
            ClearFocusedEntryField();
        }

        /// <summary>
        /// A null view, an untagged view or a group does nothing. Entry text is saved even when the
        /// click is then refused because the field is read-only. Tabs pass the read-only check.
        /// </summary>
        public void OnClick(View view)
        {
            Field field = view == null ? null : view.Tag as Field;
            if (field == null || field is GroupField)
                return;

            SaveFocusedEntryField();

            if (!(field is PageField) && field.Element.ReadOnly)
                return;

            // Relationship fields only raise their click. They don't take focus or become active.
            if (field is RelationshipField)
            {
                field.Element.RaiseClick();
                return;
            }

            EntryField entryField = field as EntryField;
            if (entryField != null)
            {
                // An entry field takes focus, opens the forced keyboard, becomes active and then
                // raises its click further down.
                entryField.RequestFocus();
                ShowKeyboard(entryField.EditText);
                ActiveField = field;
            }
            else
            {
                // Any other field ends entry editing first. A tab never becomes the active field
                // and switches the page instead of raising a click.
                ClearFocusedEntryField();

                if (!(field is PageField))
                    ActiveField = field;
            }

            PageField pageField = field as PageField;
            if (pageField != null)
                SetHScrollLinearLayout(pageField);
            else
                field.Element.RaiseClick();
        }

        public override void OnSaveInstanceState(Bundle bundle)
        {
            // Pending entry text is written back before the state is saved. The page index is
            // stored under the same key OnCreate reads.
            SaveFocusedEntryField();
            if (_viewPager != null && bundle != null)
                bundle.PutInt("PageIndex", _viewPager.CurrentItem);
            base.OnSaveInstanceState(bundle);
        }

        /// <summary>
        /// Raised when an image, signature or sketch view changes size. It scrolls again after 500
        /// ms so the active field stays in view at its new position.
        /// </summary>
        private void OnSetFieldViewDimensions(object sender, EventArgs e)
        {
            DelayedPost(ScrollToActiveField, 500);
        }

        private void OnFieldVisibilityChanged(object sender, EventArgs e)
        {
            SetFieldViewVisibility();
        }

        public void OnPageScrollStateChanged(int p0)
        {
        }

        public void OnPageScrolled(int p0, float p1, int p2)
        {
        }

        /// <summary>
        /// Clearing ActiveField schedules no scroll. p0 indexes _pageFields directly because tab
        /// list positions equal page indexes. A collapsed page shows its not-applicable text.
        /// </summary>
        public void OnPageSelected(int p0)
        {
            ActiveField = null;
            UpdatePageTabs();

            _pageFields[p0].NotApplicableTextView.Visibility = _pageFields[p0].Element.Collapsed ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Hands all page content to the provider, and Count is the number of tabs.
        /// </summary>
        private class ViewPagerAdapter : PagerAdapter
        {
            public IDialogPageProvider PageProvider { get; set; }

            public override int Count
            {
                get { return PageProvider.PageCount(); }
            }

            public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
            {
                // The page view is inserted at child index 0 and returned as the key object, which
                // IsViewFromObject compares by reference.
                View view = PageProvider.LoadPage(position);

                var viewPager = container.JavaCast<ViewPager>();
                if (viewPager != null)
                    viewPager.AddView(view, 0);

                return view;
            }

            public override void DestroyItem(View container, int position, Java.Lang.Object @object)
            {
                // Field views are cleared before the page view is removed from the pager.
                PageProvider.ClearPageItemViews(position);

                var viewPager = container.JavaCast<ViewPager>();
                if (viewPager == null)
                    return;

                viewPager.RemoveView((View)@object);
            }

            public override bool IsViewFromObject(View view, Java.Lang.Object @object)
            {
                return view == (View)@object;
            }
        }
    }
}
