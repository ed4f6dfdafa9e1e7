/// <summary>
/// This interface must be implemented by custom event handlers
/// that need to handle changes to the status of a trackable.
/// </summary>
/// <see cref="TrackableBehaviour"/>
/// <see cref="TrackableBehaviour.Status"/>
public interface ITrackableEventHandler
{
    /// <summary>
    /// This method is called whenever the status of a Trackable changes
    /// </summary>
    void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus);
}
