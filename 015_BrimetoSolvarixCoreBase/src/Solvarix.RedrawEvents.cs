/*
 * Holds the subscriber lists for five redraw and map-view notification events, each keeping its
 * handlers in a private delegate field of this partial class. Every add and remove accessor uses
 * the same lock-free pattern: it reads the field, builds a new immutable delegate list, and
 * publishes it with Interlocked.CompareExchange. If another thread changed the field in between,
 * it retries against the newer list. Subscribers can therefore be attached or detached from
 * several threads at once without a lock and without losing a concurrent change.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Brimeto.Vce.Geometry;
using Brimeto.Solvarix.Core.Model;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : Brimeto.Solvarix.Core.Model.Interfaces.ISolvarix
    {
        /// <summary>
        /// Only the accessors of this event touch _redrawSurveyStartEvent here, so the field holds
        /// the whole invocation list for the event.
        /// </summary>
        public event EventHandler<System.EventArgs>? RedrawSurveyStartEvent
        {
            add
            {
                // This snapshot is the list the first attempt builds on, and later attempts reuse
                // what CompareExchange returned instead of reading the field again.
                EventHandler<System.EventArgs>? current = _redrawSurveyStartEvent;
                EventHandler<System.EventArgs>? previous;
                do
                {
                    previous = current;
                    // Delegate.Combine returns a new list and leaves previous unchanged. A null
                    // value just yields previous again, and a null previous yields value alone.
                    var combined = (EventHandler<System.EventArgs>?)Delegate.Combine(previous, value);
                    // CompareExchange stores combined only if the field still equals previous, and
                    // returns the field's value either way. For example, with [A] read and B being
                    // added, if another thread meanwhile stored [A,C], the call returns [A,C]. The
                    // loop then runs again and stores [A,C,B].
                    current = Interlocked.CompareExchange(ref _redrawSurveyStartEvent, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                // Removal uses the same retry loop as add, so a handler added concurrently by
                // another thread is kept.
                EventHandler<System.EventArgs>? current = _redrawSurveyStartEvent;
                EventHandler<System.EventArgs>? previous;
                do
                {
                    previous = current;
                    // Delegate.Remove drops only the last occurrence of value, so [A,B,A] minus A
                    // becomes [A,B]. A handler that is absent leaves the list unchanged, and
                    // removing the only handler yields null.
                    var reduced = (EventHandler<System.EventArgs>?)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref _redrawSurveyStartEvent, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Uses the same compare-and-swap accessors, over _redrawSurveyEndEvent.
        /// </summary>
        public event EventHandler<System.EventArgs>? RedrawSurveyEndEvent
        {
            add
            {
                EventHandler<System.EventArgs>? current = _redrawSurveyEndEvent;
                EventHandler<System.EventArgs>? previous;
                do
                {
                    previous = current;
                    // Subscribing the same handler twice puts it in the list twice, so it runs
                    // twice and needs two removals.
                    var combined = (EventHandler<System.EventArgs>?)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref _redrawSurveyEndEvent, combined, previous);
                }
                while (current != previous);
            }
            // A failed swap means the field moved on, and the removal is redone against the value
            // CompareExchange returned.
            remove
            {
                EventHandler<System.EventArgs>? current = _redrawSurveyEndEvent;
                EventHandler<System.EventArgs>? previous;
                do
                {
                    previous = current;
                    var reduced = (EventHandler<System.EventArgs>?)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref _redrawSurveyEndEvent, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Same pattern again, backed by _redrawMapEndEvent.
        /// </summary>
        public event EventHandler<System.EventArgs>? RedrawMapEndEvent
        {
            add
            {
                EventHandler<System.EventArgs>? current = _redrawMapEndEvent;
                EventHandler<System.EventArgs>? previous;
                do
                {
                    previous = current;
                    var combined = (EventHandler<System.EventArgs>?)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref _redrawMapEndEvent, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler<System.EventArgs>? current = _redrawMapEndEvent;
                EventHandler<System.EventArgs>? previous;
                do
                {
                    previous = current;
                    // When Remove finds nothing to take out, the swap stores the same list and the
                    // loop ends after one pass.
                    var reduced = (EventHandler<System.EventArgs>?)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref _redrawMapEndEvent, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Also uses plain EventArgs and the same lock-free accessors, over
        /// _recreateMapViewFragment.
        /// </summary>
        public event EventHandler<System.EventArgs>? RecreateMapViewFragment
        {
            add
            {
                EventHandler<System.EventArgs>? current = _recreateMapViewFragment;
                EventHandler<System.EventArgs>? previous;
                do
                {
                    previous = current;
                    var combined = (EventHandler<System.EventArgs>?)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref _recreateMapViewFragment, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler<System.EventArgs>? current = _recreateMapViewFragment;
                EventHandler<System.EventArgs>? previous;
                do
                {
                    previous = current;
                    // The field may become null here when the last handler is removed.
                    var reduced = (EventHandler<System.EventArgs>?)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref _recreateMapViewFragment, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Only this event carries RedrawMapEventArgs, so its field and casts use that handler type
        /// rather than EventArgs.
        /// </summary>
        public event EventHandler<RedrawMapEventArgs>? RedrawAllGraphicsEvent
        {
            add
            {
                EventHandler<RedrawMapEventArgs>? current = _redrawAllGraphicsEvent;
                EventHandler<RedrawMapEventArgs>? previous;
                do
                {
                    previous = current;
                    // The cast is needed because Delegate.Combine returns the base Delegate type.
                    var combined = (EventHandler<RedrawMapEventArgs>?)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref _redrawAllGraphicsEvent, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler<RedrawMapEventArgs>? current = _redrawAllGraphicsEvent;
                EventHandler<RedrawMapEventArgs>? previous;
                do
                {
                    previous = current;
                    var reduced = (EventHandler<RedrawMapEventArgs>?)Delegate.Remove(previous, value);
                    // The loop exits once CompareExchange returns previous, meaning reduced has
                    // been stored.
                    current = Interlocked.CompareExchange(ref _redrawAllGraphicsEvent, reduced, previous);
                }
                while (current != previous);
            }
        }
    }
}
