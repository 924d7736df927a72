/*
 * Drains the tile download queue in an async loop. Each pass takes one descriptor under a lock on
 * the queue, then downloads it only if it is at the current zoom level and is not already in the
 * map pad download list. It then checks the queue length again to decide whether to loop. The lock
 * is held only for the dequeue and the count check, never across the awaited download. On exit,
 * normal or faulted, processingQueue is reset to null and Render is set to true.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Brimeto.Solvarix.MapView.Droid.Core;
using Brimeto.Solvarix.Tools;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        private async Task queueProcessorEntryPoint()
        {
            try
            {
                const int minimumQueueLength = 1;
                bool needsThrottle;
                do
                {
                    Descriptor descriptor = null;
                    lock (_tileDownloadQueue)
                    {
                        if (_tileDownloadQueue.Count > 0)
                        {
                            descriptor = _tileDownloadQueue.Dequeue();
                        }
                    }

                    if (descriptor != null && !IsMapPadDownloadListContains(descriptor.ToString()))
                    {
                        if (descriptor.Zoom == TileZoomLevel)
                        {
                            await downloadDescriptor(descriptor);
                        }
                        else
                        {
                            // No need to download other levels than current level
                            descriptor = null;
                        }
                    }
                    else
                    {
                        // No need to download invalid descriptor or if descriptor is  in download list 
                        descriptor = null;
                    }

                    lock (_tileDownloadQueue)
                    {
                        // With a minimum of one, the loop stops as soon as the queue is empty. An
                        // empty queue on the first pass ends the loop after one iteration with no
                        // download.
                        needsThrottle = _tileDownloadQueue.Count < minimumQueueLength;
                    }
                }
                while (!needsThrottle);
            }
            catch (Exception ex)
            {
                // Any exception from a download ends the whole loop, so descriptors still queued
                // stay queued.
                RaiseOnMapViewError(ex);
                mApplication.MapDiagnostics(ex, "MapView queueProcessorEntryPoint");
            }
            finally
            {
                processingQueue = null;
                Render = true;
            }
        }
    }
}
