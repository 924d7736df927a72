/*
 * Defines the entries of the main navigation drawer and a RecyclerView adapter that renders them.
 * Each entry reports a NavMenuItemType, which GetItemViewType returns as the view type so
 * OnCreateViewHolder can inflate a matching layout. OnBindViewHolder then fills the label and icon
 * from the entry at the row's position. Only Item rows get a click callback, which maps the
 * clicked position back to the entry's FragID and raises ItemClick. The adapter keeps the caller's
 * list reference rather than a copy.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Application.GUI.Droid
{
  /// <summary>
  /// Allows the main nav menu items to be added
  /// </summary>
  public class MainNavMenuItem : IMainNavDrawerItem
  {
    FragID _id;
    string _label;
    /// <summary>
    /// A value of -1 means no icon; OnBindViewHolder skips SetImageResource for it.
    /// </summary>
    int _drawableId;
    bool _isEnabled;

    /// <summary>
    /// The private constructor means instances come only from Create.
    /// </summary>
    private MainNavMenuItem() { }

    /// <summary>
    /// drawableId defaults to -1, so an item created without one shows no icon.
    /// </summary>
    public static MainNavMenuItem Create(FragID id, string label, int drawableId = -1)
    {
      MainNavMenuItem item = new MainNavMenuItem();
      item.setId(id);
      item.setLabel(label);
      item.setDrawableId(drawableId);

      return item;
    }

    public void setId(FragID id) { _id = id; }
    public FragID getId() { return _id; }
    public void setLabel(string label) { _label = label; }
    public string getLabel() { return _label; }
    public void setDrawableId(int id) { _drawableId = id; }
    public int getDrawableId() { return _drawableId; }
    public NavMenuItemType getType() { return NavMenuItemType.Item; }
  }

  /// <summary>
  /// Menu spacing item
  /// </summary>
  public class MainNavMenuDivider : IMainNavDrawerItem
  {
    /// <summary>
    /// Neither field is ever assigned, so getId yields the default FragID and getLabel yields null.
    /// </summary>
    FragID _id;
    string _label;

    private MainNavMenuDivider() { }

    public static MainNavMenuDivider Create()
    {
      MainNavMenuDivider item = new MainNavMenuDivider();
      return item;
    }

    public FragID getId() { return _id; }
    public string getLabel() { return _label; }
    public int getDrawableId() { return -1; }
    public NavMenuItemType getType() { return NavMenuItemType.Divider; }
  }

  /// <summary>
  /// Menu title/section header item
  /// </summary>
  public class MainNavMenuSection : IMainNavDrawerItem
  {
    /// <summary>
    /// _id is never assigned, so getId yields the default FragID; only the label is set, through
    /// Create.
    /// </summary>
    FragID _id;
    string _label;

    private MainNavMenuSection() { }

    public static MainNavMenuSection Create(string label)
    {
      MainNavMenuSection item = new MainNavMenuSection();
      item.setLabel(label);
      return item;
    }

    public FragID getId() { return _id; }
    public void setLabel(string label) { _label = label; }
    public string getLabel() { return _label; }
    public int getDrawableId() { return -1; }
    public NavMenuItemType getType() { return NavMenuItemType.Section; }
  }


  /// <summary>
  /// Project name menu item
  /// </summary>
  public class ProjectNavDrawerProjectName : IProjectNavDrawerItem
  {
    /// <summary>
    /// This type implements IProjectNavDrawerItem, not IMainNavDrawerItem, so it cannot be placed
    /// in MainNavMenuAdapter's list.
    /// </summary>
    string _label;

    public static ProjectNavDrawerProjectName Create(string label)
    {
      ProjectNavDrawerProjectName item = new ProjectNavDrawerProjectName();
      item.setLabel(label);
      return item;
    }

    public void setLabel(string label) { _label = label; }
    public string getLabel() { return _label; }
    public int getDrawableId() { return -1; }
    /// <summary>
    /// For this entry the service and user are empty and the usage is Id.None.
    /// </summary>
    public string getService() { return String.Empty; }
    public string getUser() { return String.Empty; }
    public Id getUsage() { return Id.None; }
    public NavMenuItemType getType() { return NavMenuItemType.ProjectName; }
  }

  /// <summary>
  /// Project name menu item
  /// </summary>
  public class MainNavDrawerProjectName : IMainNavDrawerItem
  {
    FragID _id;
    string _label;

    private MainNavDrawerProjectName() { }

    public static MainNavDrawerProjectName Create(string label)
    {
      MainNavDrawerProjectName item = new MainNavDrawerProjectName();
      item.setLabel(label);
      return item;
    }

    public FragID getId() { return _id; }
    public void setLabel(string label) { _label = label; }
    public string getLabel() { return _label; }
    public int getDrawableId() { return -1; }
    public NavMenuItemType getType() { return NavMenuItemType.ProjectName; }
  }

  /// <summary>
  /// Main nav menu drawer layout adapter
  /// </summary>
  public class MainNavMenuAdapter : RecyclerView.Adapter
  {
    private readonly IDiagnostics.IDiagnostics _diagLog;
    public event EventHandler<FragID> ItemClick;

    private readonly List<IMainNavDrawerItem> _items;
    private readonly int _verticalItemSpacing;  // spacing between item labels
    /// <summary>
    /// padding is applied only as the top padding of the project-name title in OnCreateViewHolder.
    /// </summary>
    public MainNavMenuAdapter(List<IMainNavDrawerItem> items, int padding)
    {
      _diagLog = DependencyManager.Get<IDiagnostics.IDiagnostics>();

      _items = items;
      _verticalItemSpacing = padding;
    }
    /// <summary>
    /// viewType is the NavMenuItemType int from GetItemViewType. A view type with no matching case,
    /// or an exception during inflation, returns null; exceptions are logged at Information level.
    /// </summary>
    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
      MainNavMenuViewHolder holder = null;

      try
      {
        switch ((NavMenuItemType)viewType)
        {
          case NavMenuItemType.Section:
            holder = new MainNavMenuViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MainNavDrawerSection, parent, false), null);
            break;
          case NavMenuItemType.Divider:
            holder = new MainNavMenuViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MainNavDrawerDivider, parent, false), null);
            break;
          case NavMenuItemType.Item:
            // Only Item rows receive OnItemClick as their callback; section, divider and
            // project-name rows get null.
            holder = new MainNavMenuViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MainNavDrawerItem, parent, false), OnItemClick);
            break;
          case NavMenuItemType.ProjectName:
            var inflatedNamePlate = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.MainNavDrawerProjectName, parent, false);
            // SetPadding replaces all four sides, so any left, right or bottom padding on the
            // title becomes 0 and only the top spacing remains.
            inflatedNamePlate.FindViewById<TextView>(Resource.Id.Title).SetPadding(0, _verticalItemSpacing, 0, 0);
            holder = new MainNavMenuViewHolder(inflatedNamePlate, null);
            break;
        }
      }
      catch (Exception ex)
      {
        _diagLog.CommonDiagnostics(ex, nameof(OnCreateViewHolder), DiagnosticsLevel.Information);
      }
      return holder;
    }
    /// <summary>
    /// Binds from AbsoluteAdapterPosition rather than the position argument. Rows whose layout has
    /// no label view are skipped entirely, and an icon is set only when the layout has an image
    /// view and the entry's drawable id is not -1.
    /// </summary>
    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
      if (holder is MainNavMenuViewHolder vh)
      {
        if (vh.NavMenuItemLabel == null) return;

        int viewIndex = holder.AbsoluteAdapterPosition;

        // -1 means the holder currently has no adapter position; binding is skipped and the case
        // is logged.
        if (viewIndex == -1)
        {
          _diagLog.CommonDiagnostics("MainNavMenuAdapter - list position not set", DiagnosticsLevel.Information);
          return;
        }

        vh.NavMenuItemLabel.Text = _items[viewIndex].getLabel();

        if (vh.NavMenuItemDrawable == null) return;

        if (_items[viewIndex].getDrawableId() != -1)
        {
          vh.NavMenuItemDrawable.SetImageResource(_items[viewIndex].getDrawableId());
        }
      }
    }
    /// <summary>
    /// Reads the list count on each call, so it reflects the shared list as it currently stands.
    /// </summary>
    public override int ItemCount { get { return _items.Count; } }
    public override int GetItemViewType(int position)
    {
      return (int)_items[position].getType();
    }
    /// <summary>
    /// The argument is used as an index into _items, so the caller must pass the row's position;
    /// for example, 2 raises ItemClick with the FragID of the third entry. With no subscribers
    /// nothing is raised.
    /// </summary>
    private void OnItemClick(int viewType)
    {
      var item = _items[viewType].getId();

      if (ItemClick != null)
      {
        ItemClick(this, item);
      }
    }
  }
}
