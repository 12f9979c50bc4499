// Stand-in for the Unity engine: UnityEngine.Events (UnityAction and UnityEvent with runtime listeners).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase { }

    /// <summary>
    /// Unlike Unity's UnityEvent, this one has no RemoveAllListeners.
    /// </summary>
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> _calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => _calls.Add(call);
        public void RemoveListener(UnityAction call) => _calls.RemoveAll(c => c == call);

        public void Invoke()
        {
            foreach (var c in _calls.ToArray()) c();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => _calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => _calls.RemoveAll(c => c == call);

        public void Invoke(T0 arg0)
        {
            foreach (var c in _calls.ToArray()) c(arg0);
        }
    }
}
