/*
 * Binds the project selection page's filtered list of project view models to a RecyclerView, one
 * SolvarixProjectViewHolder per visible row. Property changes on the page view model and
 * collection changes on FilteredSolvarixProjectViewModels both post a full NotifyDataSetChanged to
 * the UI thread. OnBindViewHolder gives each holder the filtered entry at its current adapter
 * position, checked and read under a lock on that list. Holders are remembered as they are created
 * so DestroyViewHolders can release their bitmaps once the screen is done. That call leaves the
 * list null, so no holders can be created after it.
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
using Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid.Adapter
{
  public class SolvarixProjectSelectionRecyclerAdapter : RecyclerView.Adapter
  {
    private readonly IDiagnostics.IDiagnostics _diagnostics;
    /// <summary>
    /// Every holder ever created stays here until DestroyViewHolders, so that call reaches all of
    /// them, recycled ones included.
    /// </summary>
    private List<RecyclerView.ViewHolder> _viewHolders = new List<RecyclerView.ViewHolder>();
    private readonly SolvarixProjectSelectionViewModel _solvarixProjectSelectionViewModel;

    public SolvarixProjectSelectionRecyclerAdapter(SolvarixProjectSelectionViewModel solvarixProjectSelectionViewModel)
    {
      _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
      _solvarixProjectSelectionViewModel = solvarixProjectSelectionViewModel;
      // The view model is dereferenced at once, so it must not be null when this adapter is
      // constructed.
      _solvarixProjectSelectionViewModel.PropertyChanged += OnPropertyChange;

      _solvarixProjectSelectionViewModel.FilteredSolvarixProjectViewModels.CollectionChanged +=
        OnSolvarixProjectViewModelsCollectionChanged;
    }

    void OnSolvarixProjectViewModelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      MainThread.BeginInvokeOnMainThread(() => NotifyDataSetChanged());
    }

    private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
    {
      MainThread.BeginInvokeOnMainThread(() => NotifyDataSetChanged());
    }

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
      // The holder's live adapter position is used, not the argument. NoPosition (-1) means the
      // item is gone or a full refresh has not been laid out yet, so binding is skipped.
      int listPosition = holder.AdapterPosition;

      if (listPosition == RecyclerView.NoPosition)
      {
        _diagnostics.CommonDiagnostics("SolvarixProjectSelectionRecyclerAdapter - list position not set",
          IDiagnostics.Types.DiagnosticsLevel.info);
        return;
      }

      if (holder is not SolvarixProjectViewHolder solvarixProjectViewHolder || _solvarixProjectSelectionViewModel == null)
      {
        _diagnostics.CommonDiagnostics("SolvarixProjectSelectionRecyclerAdapter - view holder invalid",
          IDiagnostics.Types.DiagnosticsLevel.info);
        return;
      }

      try
      {
        // Locking the filtered list keeps the count check and the read together. With 5 filtered
        // projects, a holder at position 5 fails 5 <= 5 and is logged, while position 4 gets the
        // last project.
        lock (_solvarixProjectSelectionViewModel.FilteredSolvarixProjectViewModels)
        {
          if (_solvarixProjectSelectionViewModel.FilteredSolvarixProjectViewModels.Count <= listPosition)
          {
            _diagnostics.CommonDiagnostics("SolvarixProjectSelectionRecyclerAdapter - list position invalid",
              IDiagnostics.Types.DiagnosticsLevel.info);
            return;
          }

          solvarixProjectViewHolder.SolvarixProjectViewModel =
            _solvarixProjectSelectionViewModel.FilteredSolvarixProjectViewModels[listPosition];
        }
      }
      catch (Exception exception)
      {
        _diagnostics.CommonDiagnostics(exception, "SolvarixProjectSelectionRecyclerAdapter exception",
          IDiagnostics.Types.DiagnosticsLevel.info);
      }
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
      SolvarixProjectViewHolder viewHolder =
        new SolvarixProjectViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.SolvarixProjectLayout, parent, false));
      _viewHolders.Add(viewHolder);
      return viewHolder;
    }

    public override int ItemCount => _solvarixProjectSelectionViewModel.FilteredSolvarixProjectViewModels.Count;

    public void DestroyViewHolders()
    {
      // The cast holds because only SolvarixProjectViewHolder instances are ever added to the
      // list.
      foreach (SolvarixProjectViewHolder viewHolder in _viewHolders.Cast<SolvarixProjectViewHolder>())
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
