/*
 * Dispatches typed events to handlers registered per event type. Each registration is a pair of
 * event type and handler kept in a locked set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Singleton;
using SI.ControllerMode.Enum;

namespace SI.ControllerMode.Event
{
    public class CustomEvent
    {
        public CustomEventEnum EventType;
    }

    public delegate void CustomEventHandler(CustomEvent e);

    public class CustomEventCenter : AbstractService<CustomEventCenter>
    {
        readonly HashSet<Tuple<CustomEventEnum, CustomEventHandler>> _listeners = new HashSet<Tuple<CustomEventEnum, CustomEventHandler>>();

        public bool AddEventListener(CustomEventEnum eventType, CustomEventHandler handler)
        {
            lock (_listeners)
            {
                // Returns false when the pair is already present, since tuple equality compares
                // both the event type and the delegate.
                return _listeners.Add(Tuple.Create(eventType, handler));
            }
        }

        public bool RemoveEventListener(CustomEventEnum eventType, CustomEventHandler handler)
        {
            lock (_listeners)
            {
                return _listeners.Remove(Tuple.Create(eventType, handler));
            }
        }

        public void TriggerEvent(CustomEvent e)
        {
            CustomEventHandler[] handlers;
            lock (_listeners)
            {
                // Handlers are copied out under the lock and run after it is released, in no
                // guaranteed order, on the caller's thread. This lets a handler add or remove
                // listeners without changing the set during enumeration, and other threads aren't
                // blocked while handlers run.
                handlers = _listeners.Where(l => l.Item1 == e.EventType).Select(l => l.Item2).ToArray();
            }
            foreach (CustomEventHandler handler in handlers)
            {
                handler(e);
            }
        }
    }
}
