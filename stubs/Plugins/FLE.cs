// Stand-in for the event-dispatching part of the Android plug-in (UnionAssets.FLE): real listener
// lists with add, remove and dispatch, with and without a CEvent.
using System;
using System.Collections.Generic;

namespace UnionAssets.FLE
{
    public class CEvent
    {
        public string name;
        public object data;
        public CEvent(string name, object data) { this.name = name; this.data = data; }
    }

    public class EventDispatcher
    {
        readonly Dictionary<string, List<Action>> plain = new Dictionary<string, List<Action>>();
        readonly Dictionary<string, List<Action<CEvent>>> withEvent = new Dictionary<string, List<Action<CEvent>>>();

        static List<T> ListFor<T>(Dictionary<string, List<T>> lists, string eventName)
        {
            if (!lists.TryGetValue(eventName, out List<T> list)) lists[eventName] = list = new List<T>();
            return list;
        }

        public void addEventListener(string eventName, Action handler) { ListFor(plain, eventName).Add(handler); }
        public void addEventListener(string eventName, Action<CEvent> handler) { ListFor(withEvent, eventName).Add(handler); }
        public void removeEventListener(string eventName, Action handler) { ListFor(plain, eventName).Remove(handler); }
        public void removeEventListener(string eventName, Action<CEvent> handler) { ListFor(withEvent, eventName).Remove(handler); }

        public void dispatch(string eventName) { dispatch(eventName, null); }
        public void dispatch(string eventName, object data)
        {
            foreach (Action handler in ListFor(plain, eventName).ToArray()) handler();
            var e = new CEvent(eventName, data);
            foreach (Action<CEvent> handler in ListFor(withEvent, eventName).ToArray()) handler(e);
        }
    }
}
