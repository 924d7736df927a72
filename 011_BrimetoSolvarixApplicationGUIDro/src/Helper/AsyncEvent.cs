/*
 * A list of async callbacks that behaves like an event: the + and - operators add and remove
 * subscribers under a lock, and InvokeAsync runs them one after another, awaiting each before
 * starting the next. A null event field needs no setup, because + creates the instance on first
 * use.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Brimeto.Solvarix.Application.GUI.Droid.Helper
{
    public class AsyncEvent<TEventArgs>
        where TEventArgs : EventArgs
    {
        private readonly List<Func<object, TEventArgs, Task>> _subscribers;
        private readonly object _lockObject;

        private AsyncEvent()
        {
            _subscribers = new List<Func<object, TEventArgs, Task>>();

            _lockObject = new object();
        }

        public static AsyncEvent<TEventArgs> operator +(AsyncEvent<TEventArgs> e, Func<object, TEventArgs, Task> callback)
        {
            if (callback == null)
                throw new NullReferenceException("callback is null");
            if (e == null)
                e = new AsyncEvent<TEventArgs>();

            // Duplicates are not checked, so a callback added twice runs twice per invocation.
            lock (e._lockObject)
                e._subscribers.Add(callback);
            return e;
        }

        public static AsyncEvent<TEventArgs> operator -(AsyncEvent<TEventArgs> e, Func<object, TEventArgs, Task> callback)
        {
            if (callback == null)
                throw new NullReferenceException("callback is null");
            if (e == null)
                return null;

            // List.Remove drops only the first matching entry and does nothing if the callback is
            // absent.
            lock (e._lockObject)
                e._subscribers.Remove(callback);
            return e;
        }

        public async Task InvokeAsync(object sender, TEventArgs eventArgs)
        {
            List<Func<object, TEventArgs, Task>> invocationList;
            lock (_lockObject)
            {
                // The snapshot lets subscribers add or remove callbacks during invocation without
                // changing the current run.
                invocationList = new List<Func<object, TEventArgs, Task>>(_subscribers);
            }

            foreach (var subscriber in invocationList)
            {
                // An exception from one subscriber ends the loop, so later subscribers are not
                // called.
                await subscriber(sender, eventArgs);
            }
        }
    }
}
