// Stand-in for the Unity engine: the UnityAction delegates.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.EventSystems
{
    // Stand-in for the engine's event-system namespace: src imports it and uses nothing from it.
    public interface IEventSystemHandler { }
}
