/*
 * While spawning is not allowed, casts a ray each frame from this object toward CenterDot and
 * remembers the first object hit. When iCanSpawn is set, it finds the FireDots prefab with that
 * object's sprite color, moves the hit object to layer 2, and instantiates the prefab at a random
 * free FakePoint, marking the point in use. Once the spawned dot's MoveIn reports Fire, it clears
 * the spawn state and frees the point, so the cycle can repeat.
 */
using UnityEngine;

public class SpawnScripts : MonoBehaviour {
	
	public GameObject ThisSpawn;

	
	public GameObject [] FireDots;
	
	public GameObject [] ActiveDots;
	
	public Transform CenterDot;
	public bool iCanSpawn;
	public int spawning;
	
	
	public  GameObject LastHitColour;
	
	public bool Spawned;
	
	
	public GameObject [] FakePoints;
	
	bool FoundOne;
	
	public int newRand;

	void Start () {
		CenterDot = GameObject.Find("CenterDot").transform;
		FakePoints = GameObject.FindGameObjectsWithTag("FakePoint");
		
		
	}
	
	// Update is called once per frame
	void Update () {
		ActiveDots = GameObject.FindGameObjectsWithTag("Dot");



		Vector2 targetDir = CenterDot.position - transform.position;
		
		float step = 40 * Time.deltaTime;
		
		Vector2 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 30);

		Vector2 vector2 = new Vector2(transform.position.x, transform.position.y);

		Debug.DrawRay(vector2, newDir, Color.green);

		if (iCanSpawn == false) {


			RaycastHit2D hit = Physics2D.Raycast(transform.position, targetDir);
			if (hit.collider != null) {
				LastHitColour = hit.transform.gameObject;

			}
		}	
		
		
		// spawning latches so that one spawn happens per iCanSpawn; LastHitColour must already
		// hold a hit from an earlier frame.
		if (iCanSpawn && spawning == 0) {
			spawning = 1;
			
			
			
			// If several FireDots share the color, each one spawns and ThisSpawn keeps only the
			// last.
			for (int i=0; i<FireDots.Length;i++){
				if (LastHitColour.GetComponent<SpriteRenderer>().color == FireDots[i].GetComponent<SpriteRenderer>().color){
					
					// Layer 2 is Unity's built-in Ignore Raycast layer, so later rays pass through
					// this object.
					LastHitColour.layer = 2;
					
					FoundOne = false;
					// Draws random indices until one lands on a point whose InUse flag is clear,
					// so at least one point must be free.
					do {
						
						newRand = Random.Range(0,FakePoints.Length);
						
						if (FakePoints[newRand].GetComponent<InUse>().IsInUse==false){
							
							ThisSpawn = Instantiate (FireDots[i], FakePoints[newRand].transform.position, FakePoints[newRand].transform.rotation);
							ThisSpawn.GetComponent<MoveIn>().WhichSpawnPoint = FakePoints[newRand];
							
							FakePoints[newRand].GetComponent<InUse>().IsInUse = true;
							
							FoundOne =true;		
							
							
						}
						
					} while (FoundOne == false);
					
				}			
				
				
				
			}
			
		}
		
		// newRand still holds the point used for the last spawn, so that point is freed here as
		// well as by MoveIn.
		if (ThisSpawn != null && ThisSpawn.GetComponent<MoveIn>().Fire==true){
			
			Spawned=true;
			ThisSpawn =null;
			iCanSpawn=false;
			spawning = 0;
			FakePoints[newRand].GetComponent<InUse>().IsInUse = false;
			
		}
		
	}
	
	
}
