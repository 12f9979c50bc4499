/*
 * Keeps one combined delegate per event name. Every public overload passes its typed Action to the
 * private Add, Remove or Trigger, which compare the exact delegate type. A name first registered
 * with Action<int> therefore rejects Action<string> listeners and triggers with a string argument,
 * logging through Debug.LogError. Each method returns whether it took effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Libs.Util.Event
{
    /// <summary>
    /// Events by name. Each name has one handler signature. Add, Remove and Trigger may come from
    /// any thread; handlers run on the triggering thread, and one that throws is logged without
    /// stopping the others.
    /// </summary>
    public static class EventDispatcher
    {
        /// <summary>
        /// Each value is the multicast delegate of every handler for that name; Remove deletes the
        /// entry once its last handler goes.
        /// </summary>
        private static readonly Dictionary<string, Delegate> Listeners = new Dictionary<string, Delegate>();

        public static bool AddEventListener(string eventType, Action handler) => Add(eventType, handler);
        public static bool AddEventListener<T>(string eventType, Action<T> handler) => Add(eventType, handler);
        public static bool AddEventListener<T1, T2>(string eventType, Action<T1, T2> handler) => Add(eventType, handler);
        public static bool AddEventListener<T1, T2, T3>(string eventType, Action<T1, T2, T3> handler) => Add(eventType, handler);

        public static bool RemoveEventListener(string eventType, Action handler) => Remove(eventType, handler);
        public static bool RemoveEventListener<T>(string eventType, Action<T> handler) => Remove(eventType, handler);
        public static bool RemoveEventListener<T1, T2>(string eventType, Action<T1, T2> handler) => Remove(eventType, handler);
        public static bool RemoveEventListener<T1, T2, T3>(string eventType, Action<T1, T2, T3> handler) => Remove(eventType, handler);

        public static bool TriggerEvent(string eventType) => Trigger<Action>(eventType, h => h());
        public static bool TriggerEvent<T>(string eventType, T arg) => Trigger<Action<T>>(eventType, h => h(arg));
        public static bool TriggerEvent<T1, T2>(string eventType, T1 arg1, T2 arg2) =>
            Trigger<Action<T1, T2>>(eventType, h => h(arg1, arg2));
        public static bool TriggerEvent<T1, T2, T3>(string eventType, T1 arg1, T2 arg2, T3 arg3) =>
            Trigger<Action<T1, T2, T3>>(eventType, h => h(arg1, arg2, arg3));

        private static bool Add(string eventType, Delegate handler)
        {
            lock (Listeners)
            {
                Listeners.TryGetValue(eventType, out Delegate current);
                // The types must match exactly, so Action<int> and Action<long> conflict; with no
                // entry, the first handler fixes the type.
                if (current != null && current.GetType() != handler.GetType())
                {
                    Debug.LogError($"EventDispatcher: {eventType} has handlers of type {current.GetType()}, not {handler.GetType()}");
                    return false;
                }

                // Combine with a null current returns the handler itself; adding the same handler
                // twice makes it run twice per trigger.
                Listeners[eventType] = Delegate.Combine(current, handler);
                return true;
            }
        }

        private static bool Remove(string eventType, Delegate handler)
        {
            lock (Listeners)
            {
                // An unknown name or a handler of another type changes nothing and reports false.
                if (!Listeners.TryGetValue(eventType, out Delegate current) || current.GetType() != handler.GetType())
                {
                    return false;
                }

                // Delegate.Remove takes out the last matching occurrence and returns null when
                // none remain, which frees the name for another type. If the handler was not
                // there, it returns the same delegate, so the result is false.
                Delegate rest = Delegate.Remove(current, handler);
                if (rest == null)
                {
                    Listeners.Remove(eventType);
                }
                else
                {
                    Listeners[eventType] = rest;
                }

                return rest != current;
            }
        }

        private static bool Trigger<THandler>(string eventType, Action<THandler> invoke) where THandler : Delegate
        {
            Delegate current;
            // The lock covers only the lookup. Delegates are immutable, so handlers added or
            // removed during dispatch take effect from the next trigger.
            lock (Listeners)
            {
                Listeners.TryGetValue(eventType, out current);
            }

            // The is test also fails for null: an unknown name returns false quietly, while a type
            // mismatch is logged.
            if (!(current is THandler))
            {
                if (current != null)
                {
                    Debug.LogError($"EventDispatcher: {eventType} has handlers of type {current.GetType()}, not {typeof(THandler)}");
                }
                return false;
            }

            // The invocation list is in add order; each handler is called on its own, so catching
            // per call keeps the rest running.
            foreach (Delegate handler in current.GetInvocationList())
            {
                try
                {
                    invoke((THandler)handler);
                }
                catch (Exception e)
                {
                    Debug.LogError($"EventDispatcher: {eventType} handler failed: {e}");
                }
            }

            // True means handlers were found and called, even if some threw.
            return true;
        }
    }
}
