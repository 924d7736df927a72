/*
 * Exposes five events whose add and remove accessors update each backing delegate field without a
 * lock. Every accessor reads the field, builds a new delegate with Delegate.Combine or
 * Delegate.Remove, and stores it with Interlocked.CompareExchange only if the field still holds
 * the value it read. If another thread changed the field first, the loop retries with the newer
 * value that the exchange returned. Because delegates are immutable, a caller that copies a
 * backing field before invoking it sees a whole invocation list, never a half-updated one. Each
 * event has its own field, so subscriptions to different events never contend.
 */
using System;
using System.Threading;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : Model.Interfaces.ISolvarix
    {
        /// <summary>
        /// Handlers receive MessBoxSlaveEventArgs. _progressDialogEvent is only written through the
        /// exchanges below, so when two threads subscribe at once, both handlers end up in the
        /// list.
        /// </summary>
        public event EventHandler<MessBoxSlaveEventArgs> ProgressDialogEvent
        {
            add
            {
                // The snapshot is read once before the loop. Each retry reuses the value returned
                // by the exchange and never re-reads _progressDialogEvent.
                EventHandler<MessBoxSlaveEventArgs> eventHandler = _progressDialogEvent;
                EventHandler<MessBoxSlaveEventArgs> snapshot;
                do
                {
                    snapshot = eventHandler;
                    // Combine appends value after the handlers already in snapshot, so later
                    // subscribers run later. A null snapshot yields value itself, and a null value
                    // yields snapshot unchanged.
                    EventHandler<MessBoxSlaveEventArgs> updated = (EventHandler<MessBoxSlaveEventArgs>)Delegate.Combine(snapshot, value);
                    // CompareExchange returns what the field held before the call. Example: this
                    // thread reads null, another thread stores h1, and this exchange then finds h1
                    // instead of null, writes nothing and returns h1. The next pass combines h1
                    // with value. The loop test casts to object so it compares references, as the
                    // exchange does, rather than invocation lists.
                    eventHandler = Interlocked.CompareExchange(ref _progressDialogEvent, updated, snapshot);
                }
                while ((object)eventHandler != snapshot);
            }
            remove
            {
                EventHandler<MessBoxSlaveEventArgs> eventHandler = _progressDialogEvent;
                EventHandler<MessBoxSlaveEventArgs> snapshot;
                do
                {
                    snapshot = eventHandler;
                    // Remove takes out only the last occurrence of value. A handler added twice
                    // stays subscribed once. A handler not in the list leaves the snapshot
                    // unchanged. Removing the only handler gives null, so raisers must check _progressDialogEvent
                    // for null.
                    EventHandler<MessBoxSlaveEventArgs> updated = (EventHandler<MessBoxSlaveEventArgs>)Delegate.Remove(snapshot, value);
                    // Same retry as in add: a failed exchange hands back the current field, and
                    // Remove is applied again to that newer list.
                    eventHandler = Interlocked.CompareExchange(ref _progressDialogEvent, updated, snapshot);
                }
                while ((object)eventHandler != snapshot);
            }
        }

        /// <summary>
        /// Same pattern as ProgressDialogEvent, backed by _topMessageEvent.
        /// </summary>
        public event EventHandler<MultiPurposeEventArgs> TopMessageEvent
        {
            add
            {
                EventHandler<MultiPurposeEventArgs> eventHandler = _topMessageEvent;
                EventHandler<MultiPurposeEventArgs> snapshot;
                do
                {
                    snapshot = eventHandler;
                    EventHandler<MultiPurposeEventArgs> updated = (EventHandler<MultiPurposeEventArgs>)Delegate.Combine(snapshot, value);
                    eventHandler = Interlocked.CompareExchange(ref _topMessageEvent, updated, snapshot);
                }
                while ((object)eventHandler != snapshot);
            }
            remove
            {
                EventHandler<MultiPurposeEventArgs> eventHandler = _topMessageEvent;
                EventHandler<MultiPurposeEventArgs> snapshot;
                do
                {
                    snapshot = eventHandler;
                    // Delegate.Remove on a null snapshot returns null, so removing from an event
                    // with no subscribers stores null again and ends on the first pass.
                    EventHandler<MultiPurposeEventArgs> updated = (EventHandler<MultiPurposeEventArgs>)Delegate.Remove(snapshot, value);
                    eventHandler = Interlocked.CompareExchange(ref _topMessageEvent, updated, snapshot);
                }
                while ((object)eventHandler != snapshot);
            }
        }

        /// <summary>
        /// Same pattern as ProgressDialogEvent, backed by _generalSignalEvent.
        /// </summary>
        public event EventHandler<GeneralSignalEventArgs> GeneralSignalEvent
        {
            add
            {
                EventHandler<GeneralSignalEventArgs> eventHandler = _generalSignalEvent;
                EventHandler<GeneralSignalEventArgs> snapshot;
                do
                {
                    snapshot = eventHandler;
                    // Handlers receive GeneralSignalEventArgs. A null value passed to add leaves
                    // the list unchanged, and the loop still ends once the exchange succeeds.
                    EventHandler<GeneralSignalEventArgs> updated = (EventHandler<GeneralSignalEventArgs>)Delegate.Combine(snapshot, value);
                    eventHandler = Interlocked.CompareExchange(ref _generalSignalEvent, updated, snapshot);
                }
                while ((object)eventHandler != snapshot);
            }
            remove
            {
                EventHandler<GeneralSignalEventArgs> eventHandler = _generalSignalEvent;
                EventHandler<GeneralSignalEventArgs> snapshot;
                do
                {
                    snapshot = eventHandler;
                    EventHandler<GeneralSignalEventArgs> updated = (EventHandler<GeneralSignalEventArgs>)Delegate.Remove(snapshot, value);
                    eventHandler = Interlocked.CompareExchange(ref _generalSignalEvent, updated, snapshot);
                }
                while ((object)eventHandler != snapshot);
            }
        }

        /// <summary>
        /// Same pattern as ProgressDialogEvent, backed by _generalSignalPlusEvent.
        /// </summary>
        public event EventHandler<GeneralSignalPlusEventArgs> GeneralSignalPlusEvent
        {
            add
            {
                EventHandler<GeneralSignalPlusEventArgs> eventHandler = _generalSignalPlusEvent;
                EventHandler<GeneralSignalPlusEventArgs> snapshot;
                do
                {
                    snapshot = eventHandler;
                    // Handlers receive GeneralSignalPlusEventArgs. Subscribing the same handler
                    // twice puts it in the list twice, so it is invoked twice per raise.
                    EventHandler<GeneralSignalPlusEventArgs> updated = (EventHandler<GeneralSignalPlusEventArgs>)Delegate.Combine(snapshot, value);
                    eventHandler = Interlocked.CompareExchange(ref _generalSignalPlusEvent, updated, snapshot);
                }
                while ((object)eventHandler != snapshot);
            }
            remove
            {
                EventHandler<GeneralSignalPlusEventArgs> eventHandler = _generalSignalPlusEvent;
                EventHandler<GeneralSignalPlusEventArgs> snapshot;
                do
                {
                    snapshot = eventHandler;
                    // Remove matches by delegate equality, so a new delegate for the same method
                    // and target unsubscribes the earlier one.
                    EventHandler<GeneralSignalPlusEventArgs> updated = (EventHandler<GeneralSignalPlusEventArgs>)Delegate.Remove(snapshot, value);
                    eventHandler = Interlocked.CompareExchange(ref _generalSignalPlusEvent, updated, snapshot);
                }
                while ((object)eventHandler != snapshot);
            }
        }

        /// <summary>
        /// Uses the same loop with aq as the backing field. Here eventHandler2 is the snapshot and
        /// value2 is the updated delegate.
        /// </summary>
        public event EventHandler<SolvarixLicensingEventArgs> SolvarixLicensingEvent
        {
            add
            {
                EventHandler<SolvarixLicensingEventArgs> eventHandler = aq;
                EventHandler<SolvarixLicensingEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<SolvarixLicensingEventArgs> value2 = (EventHandler<SolvarixLicensingEventArgs>)Delegate.Combine(eventHandler2, value);
                    // The exchange succeeds only when aq still references eventHandler2. Otherwise
                    // eventHandler holds the newer value and the loop repeats.
                    eventHandler = Interlocked.CompareExchange(ref aq, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler<SolvarixLicensingEventArgs> eventHandler = aq;
                EventHandler<SolvarixLicensingEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<SolvarixLicensingEventArgs> value2 = (EventHandler<SolvarixLicensingEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref aq, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
        }
    }
}
