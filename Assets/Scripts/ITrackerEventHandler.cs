/// <summary>
/// This interface must be implemented by custom event handlers
/// that need to handle tracking events and have them triggered
/// by the QCARBehaviour class.
/// </summary>
/// <see cref="QCARBehaviour"/>
public interface ITrackerEventHandler
{
    /// <summary>
    /// Called by the QCARBehaviour instance whenever Trackables
    /// are being updated (usually once per frame, just before
    /// the application renders the scene).
    /// If you need to listen to changes to the state of trackables
    /// in the scene, see the ITrackableEventHandler interface.
    /// </summary>
    /// <seealso cref="ITrackableEventHandler"/>
    void OnTrackablesUpdated();
}
