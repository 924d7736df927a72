using System;
using System.Threading;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : Model.Interfaces.ISolvarix
    {
        /// <summary>
        /// Each event below uses the same lock-free pattern, so subscribing and unsubscribing are
        /// safe from any thread without a lock. Raising is not covered: a raiser should copy the
        /// field to a local before the null check and the call.
        /// </summary>
        public event EventHandler<MessBoxSlaveEventArgs> ProgressDialogEvent
        {
            add
            {
                // The snapshot is read once before the loop. Each retry reuses the value returned
                // by the exchange and never re-reads _progressDialogEvent.
                EventHandler<MessBoxSlaveEventArgs> eventHandler = _progressDialogEvent;
                EventHandler<MessBoxSlaveEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    // Delegates are immutable, so Combine builds a new list and never changes the
                    // snapshot. Combining with a null value gives back the snapshot, and the
                    // exchange then succeeds as a no-op.
                    EventHandler<MessBoxSlaveEventArgs> value2 = (EventHandler<MessBoxSlaveEventArgs>)Delegate.Combine(eventHandler2, value);
                    // The compare-exchange writes the new list only if the field still holds the
                    // snapshot. It always returns the value it found, so on a lost race that fresh
                    // value feeds the next try and no concurrent add is lost.
                    eventHandler = Interlocked.CompareExchange(ref _progressDialogEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler<MessBoxSlaveEventArgs> eventHandler = _progressDialogEvent;
                EventHandler<MessBoxSlaveEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    // Remove takes out only the last occurrence of value. A handler added twice
                    // stays subscribed once. A handler not in the list leaves the snapshot
                    // unchanged. Removing the only handler gives null, so raisers must check _progressDialogEvent
                    // for null.
                    EventHandler<MessBoxSlaveEventArgs> value2 = (EventHandler<MessBoxSlaveEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref _progressDialogEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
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
                EventHandler<MultiPurposeEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<MultiPurposeEventArgs> value2 = (EventHandler<MultiPurposeEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref _topMessageEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler<MultiPurposeEventArgs> eventHandler = _topMessageEvent;
                EventHandler<MultiPurposeEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<MultiPurposeEventArgs> value2 = (EventHandler<MultiPurposeEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref _topMessageEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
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
                EventHandler<GeneralSignalEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<GeneralSignalEventArgs> value2 = (EventHandler<GeneralSignalEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref _generalSignalEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler<GeneralSignalEventArgs> eventHandler = _generalSignalEvent;
                EventHandler<GeneralSignalEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<GeneralSignalEventArgs> value2 = (EventHandler<GeneralSignalEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref _generalSignalEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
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
                EventHandler<GeneralSignalPlusEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<GeneralSignalPlusEventArgs> value2 = (EventHandler<GeneralSignalPlusEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref _generalSignalPlusEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler<GeneralSignalPlusEventArgs> eventHandler = _generalSignalPlusEvent;
                EventHandler<GeneralSignalPlusEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<GeneralSignalPlusEventArgs> value2 = (EventHandler<GeneralSignalPlusEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref _generalSignalPlusEvent, value2, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Same pattern as ProgressDialogEvent, backed by aq.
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
