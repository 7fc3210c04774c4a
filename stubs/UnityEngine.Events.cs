// Stands in for Unity's events.
namespace UnityEngine.Events;

public class UnityEvent
{
    // What the editor would wire up; the console scene wires nothing.
    public System.Action calls;
    public void Invoke() => calls?.Invoke();
}
