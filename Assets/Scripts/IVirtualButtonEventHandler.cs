/// <summary>
/// This interface can be implemented to receive callbacks
/// if a virtual button has been pressed or has been released.
/// </summary>
/// <see cref="VirtualButtonBehaviour"/>
public interface IVirtualButtonEventHandler
{
    /// <summary>
    /// Called when the virtual button has been pressed.
    /// </summary>
    void OnButtonPressed(VirtualButtonBehaviour vb);

    /// <summary>
    /// Called when the virtual button has been released.
    /// </summary>
    void OnButtonReleased(VirtualButtonBehaviour vb);
}
