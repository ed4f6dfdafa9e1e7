/*
 * Respawns this object near a fixed point, with a small random offset, when it falls below y -3 or
 * has touched a Cabinet-tagged collider above y 0.25 for more than 2 seconds in total.
 */
using UnityEngine;

public class resetBear : MonoBehaviour {

    private Transform mTransform;    
    Vector3 RespawnPoint = new Vector3(-0.2f, 0.4f, 2.91f);

    private float StayTimer = 0;

    private float spawnRange = 0.05f;
    
    // Use this for initialization
    void Start () {
        mTransform = transform;
	}
    void OnCollisionStay(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Cabinet")
        {
            if (mTransform.position.y > 0.25f)
            {
                // Time only builds while the object is above 0.25, and any exit from a Cabinet
                // collider resets it to zero.
                StayTimer += Time.deltaTime;
            }
            
        }
        
    }
    void OnCollisionExit(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "Cabinet")
        {
            StayTimer = 0;
        }
    }
    void resetTransform()
    {
        
       
        // insideUnitSphere scaled by spawnRange offsets the spawn by up to 0.05 in any direction.
        mTransform.position = RespawnPoint + Random.insideUnitSphere * spawnRange;
       
        StayTimer = 0;

    }
    // Update is called once per frame
    void Update () {
        if (mTransform.position.y < -3 || StayTimer > 2)
        {
            resetTransform();
        }
	}
}
