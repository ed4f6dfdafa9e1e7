/*
 * Shows a first-run warning. If the marker file exists in persistentDataPath, Start enables the
 * listed UI and hides this dialog. Otherwise each touch is raycast through UICamera. Hitting
 * WarnAgreeBtn writes the marker and does the same swap, and hitting WarnQuitBtn quits.
 */
using UnityEngine;
using System.IO;

public class WarnDialog : MonoBehaviour {

    public GameObject[] UIElementsToEnable;
    public Camera UICamera;
    void Start()
    {
        // Only the file's presence matters. Its content is empty.
        if (File.Exists(Application.persistentDataPath + "/notfirstStart.dat"))
        {
            foreach (GameObject element in UIElementsToEnable)
            {
                element.SetActiveRecursively(true);
            }
            gameObject.SetActiveRecursively(false);
        }

    }

    void Update()
    {
        
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                
                RaycastHit hit;
                
                // Buttons are matched by the hit transform's name, so renaming them breaks this.
                if (Physics.Raycast(UICamera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0)), out hit))
                {
                    if (hit.transform.name == "WarnAgreeBtn")
                    {
                        // Creating the file is what makes later launches skip the dialog.
                        StreamWriter writer = new StreamWriter(Application.persistentDataPath + "/notfirstStart.dat");
                        writer.Write("");
                        writer.Close();

                        foreach (GameObject element in UIElementsToEnable)
                        {
                            element.SetActiveRecursively(true);
                        }
                        
                        gameObject.SetActiveRecursively(false);
                    }

                    if (hit.transform.name == "WarnQuitBtn")
                    {
                        Application.Quit();
                    }
                }
            }
        }
    }

}
