// Stand-in for Unity's engine (UnityEngine.Events): events with runtime listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void RemoveAllListeners() => calls.Clear();

        /// <summary>Calls every listener in the order added.</summary>
        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }
}
