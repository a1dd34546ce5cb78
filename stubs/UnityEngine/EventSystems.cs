// Stand-in for Unity's event triggers and events, written from what the game's scripts call: an
// EventTrigger holds entries whose callbacks keep runtime listeners and the scene's persistent
// calls (target, method, optional argument). PointerClick, the only event the scripts use, is
// sent for taps and presses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public object argument;
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        List<PersistentCall> persistent = new List<PersistentCall>();
        [NonSerialized]
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        /// <summary>A call the scene holds, as set in the inspector; Instantiate points it at the copied target.</summary>
        public void AddPersistentCall(Object target, string method, object argument = null) =>
            persistent.Add(new PersistentCall { target = target, method = method, argument = argument });

        public void Invoke(T0 arg0)
        {
            foreach (var call in persistent.ToArray())
            {
                if (call.target != null)
                {
                    var m = call.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .First(x => x.Name == call.method && x.GetParameters().Length == (call.argument == null ? 0 : 1));
                    Engine.guarded(call.target, call.method, () => m.Invoke(call.target, call.argument == null ? null : new[] { call.argument }));
                }
            }
            foreach (var listener in listeners.ToArray())
            {
                Engine.guarded(null, "listener", () => listener(arg0));
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerClick }

    public class BaseEventData
    {
    }

    public class EventTrigger : MonoBehaviour
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        internal void click(BaseEventData data)
        {
            foreach (var entry in triggers.ToArray())
            {
                entry.callback.Invoke(data);
            }
        }
    }
}
