/*
 * Shows one project, given by a Guid string in the launching intent, with a header image, a list
 * of detail rows and a set of project actions. OnCreate loads the project model from the
 * repository, wraps it in a view model and subscribes to repository events, view model property
 * changes and app bar scrolling. The actions appear as floating buttons in a bottom sheet while
 * the app bar is expanded and as options menu items while it is collapsed. Both paths map view ids
 * to view model commands through GetBottomSheetCommandForId and show an action only when its
 * command can execute. Editable rows send their text back to the view model through each row's
 * OnEdit handler, and OnDestroy unsubscribes the handlers and releases the row views.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.AppBar;
using Google.Android.Material.FloatingActionButton;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Xamarin.Essentials;
using AView = Android.Views.View;

namespace Brimeto.Solvarix.Application.Droid.Activities
{
    /// <summary>
    /// Orientation, keyboard and screen size changes are handled without recreating the activity,
    /// so OnCreate does not run again and the loaded view model survives rotation.
    /// </summary>
    [Activity(Theme = "@style/ThemeMaterial", HardwareAccelerated = true, WindowSoftInputMode = SoftInput.AdjustResize, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ProjectDetailActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        private readonly IRepositoryManager repositoryManager;
        private readonly ITranslationManager translationManager;
        private readonly INavigationManager navigationManager;
        private readonly INotificationManager notificationManager;
        private readonly IDiagnostics.IDiagnostics diagnostics;
        /// <summary>
        /// Key of the intent extra that carries the project Guid as a string, both into this
        /// activity and back out in its result.
        /// </summary>
        public static readonly string SOLVARIX_PROJECT_ID = "SOLVARIX_PROJECT_ID";

        /// <summary>
        /// Request code that Launch passes to StartActivityForResult, so the caller can recognise
        /// this activity's result.
        /// </summary>
        public const int OpenProjectRequested = 154;

        [InjectView(Resource.Id.header_image_view)]
        ImageView headerImageView;

        [InjectView(Resource.Id.toolbar)]
        AndroidX.AppCompat.Widget.Toolbar toolbar;

        [InjectView(Resource.Id.app_bar)]
        AppBarLayout appBarLayout;

        [InjectView(Resource.Id.collapsing_toolbar)]
        Google.Android.Material.AppBar.CollapsingToolbarLayout collapsingToolbarLayout;

        [InjectView(Resource.Id.projectdetail_recycler_view)]
        AndroidX.RecyclerView.Widget.RecyclerView recyclerView;

        [InjectView(Resource.Id.projectdetail_bottom_sheet)]
        LinearLayout bottomSheetLayout;

        /// <summary>
        /// Whether the app bar counts as expanded; it starts true and decides whether the actions
        /// appear as floating buttons or as menu items.
        /// </summary>
        bool isExpanded = true;

        private SolvarixProjectViewModel viewModel;

        public static void Launch(Activity activity, SolvarixProjectModel solvarixProjectModel)
        {
            // The Guid is passed as a string, and OnCreate parses it back with Guid.Parse.
            var intent = new Intent(activity, typeof(ProjectDetailActivity));
            var bundle = new Bundle();
            bundle.PutString(SOLVARIX_PROJECT_ID, solvarixProjectModel.Id.ToString());
            intent.PutExtras(bundle);
            activity.StartActivityForResult(intent, OpenProjectRequested);
        }

        public ProjectDetailActivity()
        {
            // Services are resolved once, at construction, from the dependency container.
            repositoryManager = DependencyManager.Get<IRepositoryManager>();
            translationManager = DependencyManager.Get<ITranslationManager>();
            navigationManager = DependencyManager.Get<INavigationManager>();
            notificationManager = DependencyManager.Get<INotificationManager>();
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        }

        //handle expected update failures
        private void RepositoryManager_UpdateProjectFailed(object sender, UpdateResult e)
        {
            // Only a cloud upload status other than Success or None raises the error toast; every
            // other update result is ignored here.
            if (e.UploadStatusCloud == UploadStatus.Success || e.UploadStatusCloud == UploadStatus.None)
                return;

            notificationManager.SendSolvarixNotification(Resources.GetString(Resource.String.illegal_file_notification), ToastType.Error);
        }

        /// <summary>
        /// Shows the project whose id Launch passed: its header image, the detail rows and the
        /// actions its view model allows, kept up to date by the repository's project events.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_project_detail);
            Cheeseknife.Inject(this);

            SetSupportActionBar(toolbar);
            SupportActionBar?.SetDisplayHomeAsUpEnabled(true);

            // The project is loaded asynchronously, and the UI is built only after the model
            // arrives.
            var solvarixProject = await repositoryManager.GetSolvarixProjectModel(Guid.Parse(Intent.GetStringExtra(SOLVARIX_PROJECT_ID)));

            // After the await, the UI work is posted to the UI thread, because views and adapters
            // must be touched there.
            RunOnUiThread(() =>
            {
                viewModel = new SolvarixProjectViewModel(solvarixProject);
                ((NotificationBase)viewModel).PropertyChanged += ViewModel_PropertyChanged;
                // The repository raises these events for any project, and
                // HandleCloudRepositoryUpdate filters them by this project's id.
                repositoryManager.SolvarixProjectUpdatedGuid += HandleCloudRepositoryUpdate;
                repositoryManager.UpdateProjectFailed += RepositoryManager_UpdateProjectFailed;
                appBarLayout.OffsetChanged += AppBarLayout_OffsetChanged;

                collapsingToolbarLayout.Title = viewModel.Name;
                UpdateHeaderImage();
                recyclerView.SetLayoutManager(new LinearLayoutManager(this));
                // The row list is built once from the view model's current values.
                recyclerView.SetAdapter(new ProjectDetailRecyclerViewAdapter(GetTrippleInfo()));
                UpdateBottomSheetCommandsVisibility();
            });
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Records this activity as the application's current activity each time it returns to
            // the foreground.
            SolvarixApplication.CurrentActivity = this;
        }

        protected override void OnDestroy()
        {
            // Detaching these handlers stops the long-lived repository from calling into this
            // activity after it is destroyed.
            repositoryManager.SolvarixProjectUpdatedGuid -= HandleCloudRepositoryUpdate;
            repositoryManager.UpdateProjectFailed -= RepositoryManager_UpdateProjectFailed;
            ((NotificationBase)viewModel).PropertyChanged -= ViewModel_PropertyChanged;

            if (recyclerView != null)
            {
                var adapter = recyclerView.GetAdapter();

                // Only this activity's adapter type knows how to release its view holders'
                // drawables.
                if (adapter is ProjectDetailRecyclerViewAdapter)
                    ((ProjectDetailRecyclerViewAdapter)adapter).DestroyViewHolderObjects();
            }

            viewModel.Destroy();
            base.OnDestroy();

            // A null view model makes GetBottomSheetCommandForId and HandleCloudRepositoryUpdate
            // return early if they are called after destruction.
            viewModel = null;
        }

        protected override void AttachBaseContext(Android.Content.Context context)
        {
            // The language configuration needs the Android translation manager; the method returns
            // here for any other implementation.
            if (!(translationManager is TranslationManager_Android _translationManager))
                return;

            var newContext = context;
            // If applying the language fails, the error is logged and the unchanged context is
            // attached.
            try
            {
                newContext = _translationManager.SetLanguageConfigurationToApp(context);
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "SolvarixActivity");
            }
            base.AttachBaseContext(newContext);
        }

        [InjectOnClick(Resource.Id.header_image_view)]
        public void OnHeaderImageClicked(object sender, EventArgs e)
        {
            // Returns the project id to the caller that started this activity with
            // OpenProjectRequested, then leaves the page.
            var intent = new Intent();
            intent.PutExtra(SOLVARIX_PROJECT_ID, viewModel.Id.ToString());
            SetResult(Result.Ok, intent);
            navigationManager.PopPage();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Changes to command availability or sync status re-prepare the options menu and
                // refresh the floating buttons.
                case nameof(SolvarixProjectViewModel.DownloadSolvarixProjectCommand):
                case nameof(SolvarixProjectViewModel.UploadSolvarixProjectCommand):
                case nameof(SolvarixProjectViewModel.DeleteSolvarixProjectCommand):
                case nameof(SolvarixProjectViewModel.SaveSolvarixProjectPropertiesCommand):
                case nameof(SolvarixProjectViewModel.SyncStatus):
                    InvalidateOptionsMenu();
                    // The button refresh is posted to the main thread, so it runs there whichever
                    // thread raised the change.
                    MainThread.BeginInvokeOnMainThread(() => { UpdateBottomSheetCommandsVisibility(); });
                    break;

                // Progress changes are shown in a snackbar through the navigation manager.
                case nameof(SolvarixProjectViewModel.CurrentProgressType):
                case nameof(SolvarixProjectViewModel.ProcessingProgress):
                    UpdateProgress();
                    break;
            }
        }

        private void UpdateProgress()
        {
            navigationManager.ShowSnackBar(viewModel.CurrentProgressType, viewModel.ProcessingProgress);
        }

        //Method for sticky FAB
        private void AppBarLayout_OffsetChanged(object sender, AppBarLayout.OffsetChangedEventArgs e)
        {
            //Depending on container scroll position changes FAB appearance.
            var isExpanded = Math.Abs((double)e.VerticalOffset) < 400;
            // An app bar offset below 400 pixels in magnitude counts as expanded. For example, an
            // offset of -350 is expanded and -420 is collapsed. Nothing happens unless the state
            // actually changes.
            if (isExpanded == this.isExpanded)
                return;

            this.isExpanded = isExpanded;

            // Invalidating the menu makes OnCreateOptionsMenu run again, so the menu items appear
            // or disappear with the new state.
            InvalidateOptionsMenu();

            //## Process button(s) appearance toggle
            UpdateBottomSheetCommandsVisibility();
        }

        private void UpdateBottomSheetCommandsVisibility()
        {
            // The bottom sheet may not be injected yet, for example if a property change arrives
            // before the layout is set.
            if (bottomSheetLayout == null)
                return;

            for (var i = 0; i < bottomSheetLayout.ChildCount; i++)
            {
                var child = bottomSheetLayout.GetChildAt(i);

                if (!(child is FloatingActionButton))
                    continue;

                var fab = child as FloatingActionButton;
                // The Click handler is removed first and added back only for visible, executable
                // buttons, so it is attached at most once per button.
                fab.Click -= Button_Click;

                // While collapsed, every floating button is hidden, because the actions are shown
                // as menu items instead.
                if (!isExpanded)
                {
                    if (!fab.IsOrWillBeHidden)
                    {
                        fab.Hide();
                    }
                    continue;
                }

                var command = GetBottomSheetCommandForId(fab.Id);

                // A button with no mapped command, or whose command cannot execute right now, is
                // hidden.
                if (command == null || !command.CanExecute(null))
                {
                    if (!fab.IsOrWillBeHidden)
                    {
                        fab.Hide();
                    }

                    continue;
                }

                // Show is called only for a button that is hidden or hiding, so a visible button
                // is not animated again.
                if (fab.IsOrWillBeHidden)
                {
                    fab.Show();
                }

                fab.Click += Button_Click;
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // While expanded, no action items are inflated, because the floating buttons carry the
            // actions.
            if (isExpanded)
                return base.OnCreateOptionsMenu(menu);

            MenuInflater.Inflate(Resource.Menu.projectdetail_menu, menu);

            return true;
        }

        //NOTE: DO NOT TOUCH - else menu action visibility updates don't work.
        //You will wrap your head around why. It's not simple.
        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            // Each menu item is made visible only if the command mapped to its id can execute.
            for (var i = 0; i < menu.Size(); i++)
            {
                var item = menu.GetItem(i);

                var command = GetBottomSheetCommandForId(item.ItemId);

                // The first item without a mapped command ends the loop, and the remaining items
                // keep their current visibility.
                if (command == null)
                {
                    return base.OnPrepareOptionsMenu(menu);
                }

                if (command.CanExecute(null))
                {
                    item.SetVisible(true);
                    continue;
                }

                item.SetVisible(false);
            }

            return base.OnPrepareOptionsMenu(menu);
        }

        private void Button_Click(object sender, EventArgs e)
        {
            var button = sender as FloatingActionButton;

            if (button == null)
                return;

            var command = GetBottomSheetCommandForId(button.Id);

            if (command == null)
                return;

            // CanExecute is checked again because the command state may have changed since the
            // buttons were last refreshed.
            if (!command.CanExecute(null))
                return;


            command.Execute(null);
        }

        ICommand GetBottomSheetCommandForId(int menuItemId)
        {
            // The field is read once into a local, so every branch uses the same instance.
            SolvarixProjectViewModel viewModel = this.viewModel;

            if (viewModel == null)
            {
                return null;
            }
            else if (menuItemId == Resource.Id.project_detail_menu_upload)
            {
                return viewModel.UploadSolvarixProjectCommand;
            }
            else if (menuItemId == Resource.Id.project_detail_menu_download)
            {
                return viewModel.DownloadSolvarixProjectCommand;
            }
            else if (menuItemId == Resource.Id.project_detail_menu_delete)
            {
                return viewModel.DeleteSolvarixProjectCommand;
            }
            else if (menuItemId == Resource.Id.project_detail_menu_export)
            {
                return viewModel.ExportSolvarixProjectCommand;
            }
            else if (menuItemId == Resource.Id.project_detail_menu_save)
            {
                return viewModel.SaveSolvarixProjectPropertiesCommand;
            }

            // Any id that is not one of the five action ids has no command.
            return null;
        }

        void UpdateHeaderImage()
        {
            // Without thumbnail data, the header keeps the image the layout gives it.
            if (viewModel.ThumbnailData == null)
                return;

            Android.Graphics.Bitmap bitmapThumbnail;
            // The whole thumbnail byte array is decoded as one bitmap.
            bitmapThumbnail = BitmapFactory.DecodeByteArray(viewModel.ThumbnailData, 0, viewModel.ThumbnailData.Length);
            headerImageView.SetImageBitmap(bitmapThumbnail);
        }

        List<Tripple> GetTrippleInfo()
        {
            // The rows are, in order: creation date, last modified (only when it has a value),
            // file size, tags and comment. Only tags and comment set OnEdit, which makes them
            // editable in the adapter.
            var list = new List<Tripple>();

            list.Add(new Tripple { 
                ImageResource = Resource.Drawable.ic_calendar_plus,
                Title = Resources.GetString(Resource.String.creation_date),
                Property = GetDateString(viewModel.CreationDate)
            });

            if (viewModel.LastModified.HasValue)
            {
                list.Add(new Tripple
                {
                    ImageResource = Resource.Drawable.ic_edit,
                    Title = Resources.GetString(Resource.String.last_modified),
                    Property = GetDateString(viewModel.LastModified.Value)
                });
            }

            list.Add(new Tripple
            {
                ImageResource = Resource.Drawable.ic_hard_drive_3,
                Title = Resources.GetString(Resource.String.filesize),
                Property = viewModel.PdtFileSize
            });

            list.Add(new Tripple
            {
                ImageResource = Resource.Drawable.ic_tag,
                Title = Resources.GetString(Resource.String.project_detail_tags),
                Property = viewModel.Tags,
                OnEdit = OnTagsChanged
            });

            list.Add(new Tripple
            {
                ImageResource = Resource.Drawable.ic_comment,
                Title = Resources.GetString(Resource.String.project_detail_comment),
                Property = viewModel.Comment,
                OnEdit = OnCommentChanged
            });

            return list;
        }

        string GetDateString(DateTimeOffset offset)
        {
            // The date is converted to local time and formatted with the current thread's culture.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            return offset.LocalDateTime.ToString(culture);
        }

        void OnTagsChanged(object sender, string text)
        {
            // Edited text is stored on the view model as EditedTags, separately from the loaded
            // Tags value.
            viewModel.EditedTags = text;
        }

        void OnCommentChanged(object sender, string text)
        {
            // Edited text is stored on the view model as EditedComment, separately from the loaded
            // Comment value.
            viewModel.EditedComment = text;
        }

        async void HandleCloudRepositoryUpdate (object sender, Guid e)
        {
            // Updates for other projects are ignored, and so are updates that arrive after
            // OnDestroy has cleared the view model.
            if(viewModel == null || !Guid.Equals(e, viewModel.Id))
                return;

            var repositoryManager = this.repositoryManager;
            // If the field is null, the repository manager is resolved again from the container.
            if (repositoryManager == null)
            {
                repositoryManager = DependencyManager.Get<IRepositoryManager>();
            }

            var solvarixProject = await repositoryManager.GetSolvarixProjectModel(e);
            // The view model is checked again because the activity may be destroyed while the load
            // is awaited.
            if (solvarixProject != null && viewModel != null)
            {
                viewModel.UpdateFromRepository(solvarixProject);
            }
        }

        /// <summary>
        /// Binds the row list to views. It records every view holder it creates so their drawables
        /// can be released on destroy.
        /// </summary>
        public class ProjectDetailRecyclerViewAdapter : RecyclerView.Adapter
        {
            public List<Tripple> Tripples { get; set; }

            /// <summary>
            /// Holds every view holder created, including ones the RecyclerView later recycles, for
            /// DestroyViewHolderObjects.
            /// </summary>
            List<ViewHolder> viewHolders = new List<ViewHolder>();

            public ProjectDetailRecyclerViewAdapter(List<Tripple> tripples)
            {
                Tripples = tripples;
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // Each holder gets OnTextChanged as its callback, so edits are routed back to the
                // row at the holder's position.
                var viewHolder = new ViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.element_project_detail_item, parent, false), OnTextChanged);
                viewHolders.Add(viewHolder);
                return viewHolder;
            }

            void OnTextChanged(int position, string text)
            {
                // The position indexes Tripples; rows without OnEdit ignore text changes.
                var command = this.Tripples[position].OnEdit;

                if (command == null)
                    return;

                command(this, text);
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                if (!(holder is ViewHolder viewHolder))
                    return;

                // The holder's AdapterPosition is used instead of the position parameter; -1 means
                // the holder has no list position, so the error is logged and binding is skipped.
                var adapterPosition = holder.AdapterPosition;

                if (adapterPosition == -1)
                {
                    DependencyManager.Get<IDiagnostics.IDiagnostics>().CommonDiagnostics("ProjectDetailRecyclerViewAdapter - list position not set", DiagnosticsLevel.Error);
                    return;
                }

                var tripple = Tripples[adapterPosition];

                viewHolder.Icon.SetImageResource(tripple.ImageResource);

                //Editable string
                bool editable = tripple.OnEdit != null;

                // Editable rows hide the static text and show the EditText with a "--" hint.
                if (editable)
                {
                    viewHolder.StaticContent.Visibility = Android.Views.ViewStates.Gone;

                    ((TextView)viewHolder.EditContent).Hint = "--";

                    // Setting Text raises TextChanged, so the holder's handler also forwards this
                    // bound value to the row's OnEdit.
                    if (!string.IsNullOrEmpty(tripple.Property))
                    {
                        ((TextView)viewHolder.EditContent).Text = tripple.Property;
                    }

                    viewHolder.EditContent.Visibility = Android.Views.ViewStates.Visible;
                }
                else
                {
                    viewHolder.EditContent.Visibility = Android.Views.ViewStates.Gone;

                    // Read-only rows show "--" when the value is null or empty.
                    if (string.IsNullOrEmpty(tripple.Property))
                    {
                        viewHolder.StaticContent.Text = "--";
                    }
                    else
                    {
                        viewHolder.StaticContent.Text = tripple.Property;
                    }

                    viewHolder.StaticContent.Visibility = Android.Views.ViewStates.Visible;
                }
                viewHolder.Overline.Text = tripple.Title;
            }

            public void DestroyViewHolderObjects()
            {
                // Clears the rows and the holder list, then disposes each holder's icon drawable.
                Tripples.Clear();
                Tripples = null;

                foreach (var tripple in viewHolders)
                {
                    if (tripple == null)
                        continue;

                    tripple.DestroyViewHolderObject();
                }

                viewHolders.Clear();
                viewHolders = null;
            }

            public override int ItemCount => Tripples.Count;
        }

        /// <summary>
        /// One detail row: Property is the value text, Title the overline label and ImageResource
        /// the icon drawable id. A non-null OnEdit makes the row editable and receives its edited
        /// text.
        /// </summary>
        public class Tripple
        {
            public string Property { get; set; }
            public string Title { get; set; }
            public int ImageResource { get; set; }
            public EventHandler<string> OnEdit;
        }

        public class ViewHolder : RecyclerView.ViewHolder
        {
            [InjectView(Resource.Id.project_list_item_image_view)]
            public ImageView Icon { get; private set; }

            [InjectView(Resource.Id.project_list_item_text_view)]
            public TextView StaticContent { get; private set; }

            [InjectView(Resource.Id.project_list_item_edit_text)]
            public EditText EditContent { get; private set; }

            [InjectView(Resource.Id.project_list_item_overline)]
            public TextView Overline { get; private set; }

            public ViewHolder(AView itemView, Action<int, string> editAction) : base(itemView)
            {
                // Injects the item view's children into the annotated properties before
                // EditContent is used below.
                Cheeseknife.Inject(this, itemView);

                // Every text change reports the holder's current adapter position together with
                // the full text.
                EditContent.TextChanged += delegate { editAction(this.AdapterPosition, EditContent.Text); };
            }

            public void DestroyViewHolderObject()
            {
                var drawable = Icon?.Drawable;

                if (drawable == null)
                    return;

                // The image view lets go of the drawable before the drawable is disposed, so it is
                // not left holding a disposed object.
                Icon.SetImageResource(0);
                drawable.Dispose();
            }
        }
    }
}
