// Stand-in for the AR tracking SDK's trackable and virtual button. It compiles into the scripts'
// assembly, as the SDK's own scripts do in Unity, since ITrackableEventHandler lives there. No camera
// is tracked: the host reports each status through SetStatus.
using System.Collections.Generic;
using UnityEngine;

public class TrackableBehaviour : MonoBehaviour
{
    public enum Status { UNKNOWN, UNDEFINED, NOT_FOUND, DETECTED, TRACKED }

    Status mStatus = Status.UNKNOWN;
    readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

    public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
    {
        handlers.Add(handler);
    }

    /// <summary>The host's call: tells every registered handler of the new status.</summary>
    public void SetStatus(Status newStatus)
    {
        Status previous = mStatus;
        mStatus = newStatus;
        foreach (ITrackableEventHandler handler in handlers) handler.OnTrackableStateChanged(previous, newStatus);
    }
}

public class VirtualButtonBehaviour : MonoBehaviour
{
}
