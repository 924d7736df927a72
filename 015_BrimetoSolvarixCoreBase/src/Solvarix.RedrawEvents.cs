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
        /// Every event here uses the same lock-free pattern: read the backing field, build a new
        /// delegate list, and publish it only if the field still holds the list that was read.
        /// </summary>
        public event EventHandler<System.EventArgs>? RedrawSurveyStartEvent
        {
            add
            {
                EventHandler<System.EventArgs>? current = bv;
                EventHandler<System.EventArgs>? previous;
                // The loop retries with the newer list until no other add or remove lands between
                // the read and the exchange, so no concurrent subscription is lost.
                do
                {
                    previous = current;
                    // Delegate lists are immutable, so Combine returns a new list and the one a
                    // raiser may be invoking is left unchanged; a null previous gives just the new
                    // handler.
                    var combined = (EventHandler<System.EventArgs>?)Delegate.Combine(previous, value);
                    // CompareExchange writes combined only if the field still equals previous, and
                    // it always returns the value it found; if another thread changed the field
                    // meanwhile, that value differs from previous.
                    current = Interlocked.CompareExchange(ref bv, combined, previous);
                }
                while (current != previous);
            }
            // Removing the last handler leaves the field null, so anything raising this event has
            // to allow for no subscribers.
            remove
            {
                EventHandler<System.EventArgs>? current = bv;
                EventHandler<System.EventArgs>? previous;
                do
                {
                    previous = current;
                    // Remove takes out the last occurrence of value, so a handler added twice must
                    // be removed twice; if value is not in the list, the list comes back unchanged
                    // and the exchange just rewrites it.
                    var reduced = (EventHandler<System.EventArgs>?)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref bv, reduced, previous);
                }
                while (current != previous);
            }
        }

        public event EventHandler<System.EventArgs>? RedrawSurveyEndEvent
        {
            add
            {
                EventHandler<System.EventArgs>? current = bw;
                EventHandler<System.EventArgs>? previous;
                do
                {
                    previous = current;
                    var combined = (EventHandler<System.EventArgs>?)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref bw, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler<System.EventArgs>? current = bw;
                EventHandler<System.EventArgs>? previous;
                do
                {
                    previous = current;
                    var reduced = (EventHandler<System.EventArgs>?)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref bw, reduced, previous);
                }
                while (current != previous);
            }
        }

        public event EventHandler<System.EventArgs>? RedrawMapEndEvent
        {
            add
            {
                EventHandler<System.EventArgs>? current = bx;
                EventHandler<System.EventArgs>? previous;
                do
                {
                    previous = current;
                    var combined = (EventHandler<System.EventArgs>?)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref bx, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler<System.EventArgs>? current = bx;
                EventHandler<System.EventArgs>? previous;
                do
                {
                    previous = current;
                    var reduced = (EventHandler<System.EventArgs>?)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref bx, reduced, previous);
                }
                while (current != previous);
            }
        }

        public event EventHandler<System.EventArgs>? RecreateMapViewFragment
        {
            add
            {
                EventHandler<System.EventArgs>? current = by;
                EventHandler<System.EventArgs>? previous;
                do
                {
                    previous = current;
                    var combined = (EventHandler<System.EventArgs>?)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref by, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler<System.EventArgs>? current = by;
                EventHandler<System.EventArgs>? previous;
                do
                {
                    previous = current;
                    var reduced = (EventHandler<System.EventArgs>?)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref by, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Only this event carries RedrawMapEventArgs; the others pass plain EventArgs, and the add
        /// and remove logic is the same for all of them.
        /// </summary>
        public event EventHandler<RedrawMapEventArgs>? RedrawAllGraphicsEvent
        {
            add
            {
                EventHandler<RedrawMapEventArgs>? current = bz;
                EventHandler<RedrawMapEventArgs>? previous;
                do
                {
                    previous = current;
                    var combined = (EventHandler<RedrawMapEventArgs>?)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref bz, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                EventHandler<RedrawMapEventArgs>? current = bz;
                EventHandler<RedrawMapEventArgs>? previous;
                do
                {
                    previous = current;
                    var reduced = (EventHandler<RedrawMapEventArgs>?)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref bz, reduced, previous);
                }
                while (current != previous);
            }
        }
    }
}
