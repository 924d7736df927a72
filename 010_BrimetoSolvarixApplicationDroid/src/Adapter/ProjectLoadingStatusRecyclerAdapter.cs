/*
 * Shows the steps of a project load in a RecyclerView, one cell for each entry of the view model's
 * LoadProjectStepViewModels collection. Any change to that collection, on whatever thread it is
 * raised, queues a full NotifyDataSetChanged on the main thread, so the whole list is redrawn
 * rather than patched item by item. Binding hands the step view model at the holder's position to
 * a LoadProjectStatusViewHolder, and each unusable case is logged through the diagnostics service
 * instead of throwing.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using System;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.Droid.ViewHolder;
using Brimeto.Solvarix.Application.ViewModels.ProjectLoadingPage;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid.Adapter
{
    public class ProjectLoadingStatusRecyclerAdapter : RecyclerView.Adapter
    {
        private readonly ProjectLoadingViewModel projectLoadingViewModel;
        /// <summary>
        /// Resolved once in the constructor through the dependency manager; every binding problem
        /// below is reported here at Minimal level.
        /// </summary>
        private readonly  IDiagnostics.IDiagnostics IDiagnostics;

        public ProjectLoadingStatusRecyclerAdapter(ProjectLoadingViewModel projectLoadingViewModel)
        {
            IDiagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            this.projectLoadingViewModel = projectLoadingViewModel;
            // The change event arguments are ignored and the refresh is moved to the main thread,
            // because RecyclerView must be notified from the UI thread.
            this.projectLoadingViewModel.LoadProjectStepViewModels.CollectionChanged += (o, arg) => { MainThread.BeginInvokeOnMainThread(NotifyDataSetChanged); };
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The holder's AdapterPosition is used instead of the position argument; a negative
            // value means the holder has no current position, so it is logged and the holder is
            // left unbound.
            var adapterPosition = holder.AdapterPosition;
            if (!(adapterPosition >= 0))
                IDiagnostics.CommonDiagnostics("ProjectLoadingStatusRecyclerAdapter - list position not set", DiagnosticsLevel.Minimal);
            else
            {
                if (!(holder is LoadProjectStatusViewHolder loadProjectStatusViewHolder))
                    IDiagnostics.CommonDiagnostics("ProjectLoadingStatusRecyclerAdapter - view holder invalid", DiagnosticsLevel.Minimal);
                else if (this.projectLoadingViewModel == null)
                    IDiagnostics.CommonDiagnostics("ProjectLoadingStatusRecyclerAdapter - view holder invalid", DiagnosticsLevel.Minimal);
                else
                {
                    try
                    {
                        // The count is checked again because the collection can change before the
                        // queued refresh runs; with 3 steps, position 3 is logged and the holder
                        // keeps whatever step it had before.
                        if (this.projectLoadingViewModel.LoadProjectStepViewModels.Count <= adapterPosition)
                        {
                            IDiagnostics.CommonDiagnostics("SolvarixProjectSelectionRecyclerAdapter - list position invalid", DiagnosticsLevel.Minimal);
                            return;
                        }
                        loadProjectStatusViewHolder.LoadProjectStepViewModel = this.projectLoadingViewModel.LoadProjectStepViewModels[adapterPosition];
                    }
                    catch (Exception e)
                    {
                        IDiagnostics.CommonDiagnostics(e, "ProjectLoadingStatusRecyclerAdapter exception", DiagnosticsLevel.Minimal);
                    }
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            => LayoutInflater.From(parent.Context) is LayoutInflater inflater 
                ? new LoadProjectStatusViewHolder(inflater.Inflate(Resource.Layout.project_cloud_laod_status_list_cell, parent, false)) 
                : null;

        /// <summary>
        /// Read straight from the collection on each call, so it matches the data when the queued
        /// refresh runs.
        /// </summary>
        public override int ItemCount =>
            projectLoadingViewModel.LoadProjectStepViewModels.Count;
    }
}
