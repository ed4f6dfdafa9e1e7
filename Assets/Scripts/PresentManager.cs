/*
 * Spawns presents. refill starts a coroutine that instantiates AvaliablePresentCount random
 * prefabs at random respawn points, one per second, jittered within spawnRange, and then sets the
 * count to 0. DisablePresent adds one for each present caught, so the next refill replaces what
 * was caught.
 */
using UnityEngine;
using System.Collections;

public class PresentManager : MonoBehaviour {
	public Transform[] Presnents;
	public Transform[] RespwanPoints;
	
	private bool refilling = false;
	public int totalPresentCount = 8;
	/// <summary>
	/// Starts equal to the total, so Start's refill spawns a full set of 8 by default.
	/// </summary>
	public int AvaliablePresentCount = 8;
	
	public float spawnRange = 1.0f;
	
	
	
	public void refill()
	{
		StartCoroutine(SpawnPresent());
	}
	
	IEnumerator SpawnPresent()
	{
		if(refilling)
		{
			// A refill requested while another is running ends here without spawning.
			yield break;
		}else
		{
			refilling = true;
			if(Presnents.Length >0)
			{
				// The bound is re-read on every pass, so presents caught during a refill extend
				// the loop.
				for(int i =0; i< AvaliablePresentCount;++i)
				{
					int CurSpawnPoint = Random.Range(0,RespwanPoints.Length);
					int curPresent = Random.Range(0,Presnents.Length);
					
					GameObject.Instantiate(Presnents[curPresent],RespwanPoints[CurSpawnPoint].position+Random.insideUnitSphere*spawnRange,Random.rotation);
					yield return new WaitForSeconds(1f);
				}
				
				
			}
			AvaliablePresentCount = 0;
			refilling = false;
		}
	}
	
	// Use this for initialization
	void Start () {
		refill();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
