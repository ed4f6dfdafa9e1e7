using UnityEngine;

public class Joystick : MonoBehaviour {

    public GameObject joystick, bg;
    public float deadZone;
    public float radius = 1;
    public Camera cam;
    /// <summary>
    /// -1 means no finger owns the stick.
    /// </summary>
    protected int lastfingerid = -1;
    public Vector2 position = Vector2.zero;
    protected Collider joyCol;

    void Awake() {
        joyCol = joystick.GetComponent<Collider>();
    }

    public void Disable() {
        // Disable the touch stick.
        gameObject.active = false;
    }

    public void ResetJoystick() {
        // Release the finger control and set the joystick back to the default position.
        lastfingerid = -1;
        joystick.transform.localPosition = Vector3.zero;
    }

    void Update() {
        // With no touches, the stick returns to centre and no finger owns it.
        if (Input.touchCount == 0) ResetJoystick();
        for (int i = 0; i < Input.touchCount; i++) { //get specific touches
            Touch t = Input.GetTouch(i);
            bool moved = false;
            // Check for finger down on the joystick
            if (t.phase == TouchPhase.Began) {
                Ray ray = cam.ScreenPointToRay(t.position);
                RaycastHit hit;
                // Only joyCol is tested, so touches on other colliders cannot grab the stick.
                if ((joyCol.Raycast(ray, out hit, Mathf.Infinity)) && (hit.collider == joyCol)) {

                    moved = true;
                }
            }
            // If we have a finger on the joystick, have it track the movement
            if (moved) {
                // A touch that begins on the stick takes it over from any earlier finger.
                if (lastfingerid == -1 || lastfingerid != t.fingerId) {
                    lastfingerid = t.fingerId;
                }
            }


            if (lastfingerid == t.fingerId) {
                // Convert screen position to Joystick space
                Vector3 newPos = cam.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y, 1));
                // A depth of 1 sets the point one unit in front of the camera.
                joystick.transform.position = newPos;
                // Zero local z so the clamp and output use only the x-y offset.
                joystick.transform.localPosition = new Vector3(joystick.transform.localPosition.x, joystick.transform.localPosition.y, 0);
                // Clamp the movement to the joystick's radius
                joystick.transform.localPosition = Vector3.ClampMagnitude(joystick.transform.localPosition, radius);
                // Check for finger lift
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
                    ResetJoystick();
                }
            }
        }
        // Dividing by radius scales the clamped offset to at most 1; with radius 2, local x 1.5
        // gives 0.75.
        position.x = (joystick.transform.localPosition.x / radius);
        position.y = (joystick.transform.localPosition.y / radius);
        // Apply the dead zone
        if (position.magnitude < deadZone) {
            // deadZone is compared with the scaled magnitude, so 0.2 treats the inner fifth of the
            // radius as centred.
            position.x = 0; position.y = 0;
        }
    }
}
