/*
 * Exposes five events whose add and remove accessors pass their backing delegate fields by
 * reference to two generic helpers, which update the fields without a lock. Each helper reads the
 * current delegate, builds a new combined or reduced one, and publishes it with a
 * compare-and-swap. If another thread changed the field in between, the helper retries, so
 * concurrent subscriptions are not lost.
 */
#region Imports

using System;
using System.Threading;

#region GCS Imports
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

#endregion

#endregion

namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : ISolvarix
    {
        public event EventHandler<MultiPurposeEventArgs> RedrawSpecificGraphicEvent
        {
            add { SubscribeHandler(ref _redrawSpecificGraphicEvent, value); }
            remove { UnsubscribeHandler(ref _redrawSpecificGraphicEvent, value); }
        }

        public event EventHandler<MultiPurposeEventArgs> ActivateFocusGraphicEvent
        {
            add { SubscribeHandler(ref _activateFocusGraphicEvent, value); }
            remove { UnsubscribeHandler(ref _activateFocusGraphicEvent, value); }
        }

        public event EventHandler<MultiPurposeEventArgs> ActivateConstructionGraphicEvent
        {
            add { SubscribeHandler(ref _activateConstructionGraphicEvent, value); }
            remove { UnsubscribeHandler(ref _activateConstructionGraphicEvent, value); }
        }

        public event EventHandler<GISlocateGFXEventArgs> ShowMapOptionMenuEvent
        {
            add { SubscribeHandler(ref _showMapOptionMenuEvent, value); }
            remove { UnsubscribeHandler(ref _showMapOptionMenuEvent, value); }
        }

        public event EventHandler<ESCodeExtendPPEventArgs> iFeatureExtendProcess
        {
            add { SubscribeHandler(ref _featureExtendProcess, value); }
            remove { UnsubscribeHandler(ref _featureExtendProcess, value); }
        }

        /// <summary>
        /// Delegates are immutable, so Delegate.Combine returns a new invocation list. The swap
        /// only succeeds if the field still holds the exact list it was built from. Combining a
        /// null field with the handler yields just the handler.
        /// </summary>
        private static void SubscribeHandler<TArgs>(ref EventHandler<TArgs> handlerField, EventHandler<TArgs> handler)
        {
            EventHandler<TArgs> observed = handlerField;
            EventHandler<TArgs> expected;
            do
            {
                expected = observed;
                EventHandler<TArgs> updated = (EventHandler<TArgs>)Delegate.Combine(expected, handler);
                // CompareExchange returns the field's prior value. A mismatch means another thread
                // won, and that fresh value seeds the next attempt.
                observed = Interlocked.CompareExchange(ref handlerField, updated, expected);
            }
            while (observed != expected);
        }

        private static void UnsubscribeHandler<TArgs>(ref EventHandler<TArgs> handlerField, EventHandler<TArgs> handler)
        {
            EventHandler<TArgs> observed = handlerField;
            EventHandler<TArgs> expected;
            do
            {
                expected = observed;
                // Delegate.Remove drops the last matching occurrence. Removing the only handler
                // yields null, and an absent handler leaves the list unchanged, so the swap still
                // succeeds.
                EventHandler<TArgs> updated = (EventHandler<TArgs>)Delegate.Remove(expected, handler);
                observed = Interlocked.CompareExchange(ref handlerField, updated, expected);
            }
            while (observed != expected);
        }
    }
}
