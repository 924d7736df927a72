/*
 * Binds an entry page's list of YouTube video view models to a RecyclerView, one
 * YoutubeVideoViewHolder per visible row. The constructor subscribes to the page view model's
 * PropertyChanged event and to the list's CollectionChanged event. Either event posts a full
 * NotifyDataSetChanged to the UI thread. OnBindViewHolder then hands each holder the list entry at
 * its adapter position, under a lock on that list. Every holder created is kept so
 * DestroyViewHolders can release their bitmaps at the end; that call leaves the list null, so it
 * must come last.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Brimeto.Solvarix.Application.Droid.ViewHolder;
using Brimeto.Solvarix.Application.ViewModels.EntryPage;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid.Adapter
{
  public class EntryScreenYoutubeVideoSelectionRecyclerAdapter : RecyclerView.Adapter
  {
    readonly EntryPageYoutubeViewModel _entryPageYoutubeViewModel;
    /// <summary>
    /// Holds every holder made by OnCreateViewHolder, including ones RecyclerView has since
    /// recycled, so their bitmaps can all be released in one pass.
    /// </summary>
    List<RecyclerView.ViewHolder> _viewHolders = new List<RecyclerView.ViewHolder>();
    readonly IDiagnostics.IDiagnostics _diagnostics;

    public EntryScreenYoutubeVideoSelectionRecyclerAdapter(EntryPageYoutubeViewModel entryPageYoutubeViewModel)
    {
      _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();

      _entryPageYoutubeViewModel = entryPageYoutubeViewModel;

      // With no view model nothing is subscribed and ItemCount reports 0, so the list shows empty.
      if (_entryPageYoutubeViewModel == null)
        return;

      _entryPageYoutubeViewModel.YoutubeVideoViewModelList.CollectionChanged += OnYoutubeVideoViewModelsCollectionChanged;
      _entryPageYoutubeViewModel.PropertyChanged += OnPropertyChange;
    }

    private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
    {
      // Any property change, whatever its name, rebinds all rows, and posting the call keeps the
      // notification on the UI thread even when the event is raised on another thread.
      MainThread.BeginInvokeOnMainThread(() => NotifyDataSetChanged());
    }

    void OnYoutubeVideoViewModelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      MainThread.BeginInvokeOnMainThread(() => NotifyDataSetChanged());
    }

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
      // Uses the holder's current adapter position rather than the position argument. It is
      // NoPosition (-1) when the item was removed or a full data-set change is still waiting for
      // layout, and then nothing is bound.
      int listPosition = holder.AdapterPosition;

      if (listPosition == RecyclerView.NoPosition)
      {
        _diagnostics.CommonDiagnostics("EntryScreenYoutubeVideoSelectionRecyclerAdapter - list position not set",
          IDiagnostics.Types.DiagnosticsLevel.info);
        return;
      }

      if (holder is not YoutubeVideoViewHolder videoViewHolder || _entryPageYoutubeViewModel == null)
      {
        _diagnostics.CommonDiagnostics("EntryScreenYoutubeVideoSelectionRecyclerAdapter - view holder invalid",
          IDiagnostics.Types.DiagnosticsLevel.info);
        return;
      }

      try
      {
        // The count check and the indexing happen under the same lock. With 3 items, position 3 is
        // caught here (3 <= 3) and logged instead of throwing, while position 2 binds the third
        // item.
        lock (_entryPageYoutubeViewModel.YoutubeVideoViewModelList)
        {
          if (_entryPageYoutubeViewModel.YoutubeVideoViewModelList.Count <= listPosition)
          {
            _diagnostics.CommonDiagnostics("EntryScreenYoutubeVideoSelectionRecyclerAdapter - list position invalid",
              IDiagnostics.Types.DiagnosticsLevel.info);
            return;
          }

          videoViewHolder.YoutubeVideoViewModel = _entryPageYoutubeViewModel.YoutubeVideoViewModelList[listPosition];
        }
      }
      catch (Exception exception)
      {
        _diagnostics.CommonDiagnostics(exception, "EntryScreenYoutubeVideoSelectionRecyclerAdapter exception",
          IDiagnostics.Types.DiagnosticsLevel.info);
      }
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
      YoutubeVideoViewHolder viewHolder =
        new YoutubeVideoViewHolder(LayoutInflater.From(parent.Context).Inflate
            (Resource.Layout.YoutubeVideoImageLayout, parent, false));
      _viewHolders.Add(viewHolder);
      return viewHolder;
    }

    public override int ItemCount => _entryPageYoutubeViewModel == null ? 0 :
      _entryPageYoutubeViewModel.YoutubeVideoViewModelList.Count;

    public void DestroyViewHolders()
    {
      foreach (YoutubeVideoViewHolder viewHolder in _viewHolders.Cast<YoutubeVideoViewHolder>())
      {
        if (viewHolder == null)
          continue;

        viewHolder.CleanupBitmaps();
      }

      _viewHolders.Clear();
      _viewHolders = null;
    }
  }
}
