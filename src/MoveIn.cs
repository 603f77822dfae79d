/*
 * Drives one fired dot. It grows from StartScale toward targetScale at GameManager.growSpeed, and
 * when its X scale passes 2.5 it spawns a flash in its own color, frees its spawn point, detaches
 * from its parent, shrinks to 0.4 and moves toward the object named CenterDot. On a collision, its
 * color and WhiteBall flag decide what happens: a match with a Spinner scores, a mismatch sets
 * GameManager.GameOver, and a white dot that reaches a center dot of its own color sets
 * MidWavePassed.
 */
using UnityEngine;
using System.Collections;

public class MoveIn : MonoBehaviour {

	public Transform target;

	/// <summary>
	/// Units per second toward the target once fired.
	/// </summary>
	float speed =5;
	public Vector3 targetScale;
	public Vector3 StartScale;
	public bool WhiteBall;
	public bool Fire;
	public GameObject Flash;
	/// <summary>
	/// Becomes 1 after the flash is spawned, so only one flash is made per dot.
	/// </summary>
	int SpawnOnce;
	public GameObject WhichSpawnPoint;
	public int SendBackOnce;
	GameObject HitSpinner;
	public GameObject Points1;
	public GameObject Points5;
	public GameObject Points10;
	public GameObject Points30;
	int KillOnce;

// Use this for initialization
	void Start () {

		 target = GameObject.Find("CenterDot").transform;
		transform.localScale = StartScale;
	}

// Update is called once per frame
	void Update () {
		if (Fire == false){
			transform.localScale = Vector3.Lerp(transform.localScale, targetScale, GameManager.growSpeed * Time.deltaTime);

		} 
	
		// The dot fires only if targetScale.x exceeds 2.5, since Lerp approaches its target
		// without reaching it. The shot then resets the scale to 0.4 and Fire stops the Lerp, so
		// this test is true for a single frame.
		if (transform.localScale.x>2.5){
			Fire = true;
			if (SpawnOnce==0){
				SpawnOnce=1;
				GameObject FlashCopy = Instantiate(Flash, gameObject.transform.position, gameObject.transform.rotation);
				FlashCopy.GetComponent<SpriteRenderer>().color = gameObject.GetComponent<SpriteRenderer>().color;
			}
		}
		if (Fire ==true){
			if (SendBackOnce==0){
				SendBackOnce=1;
			gameObject.GetComponent<AudioSource>().Play();
			// Freeing the point lets SpawnScripts place another dot there, and unparenting stops
			// the dot from following its old parent.
			WhichSpawnPoint.GetComponent<InUse>().IsInUse = false;
			transform.parent = null;
			gameObject.transform.localScale = new Vector3(.4f, .4f, .4f);
			}

		
			float step = speed * Time.deltaTime; // calculate distance to move
			transform.position = Vector3.MoveTowards(transform.position, target.position, step);
		}
	}

	void OnCollisionEnter2D (Collision2D thing){
		
		// A colored dot hitting a Spinner of the same color scores. KillOnce keeps repeated
		// contacts from scoring twice. The spinner's collider is disabled and FadeGlow is enabled
		// at once, while KillSprite removes both objects 0.4 s later.
		if (WhiteBall==false && thing.gameObject.GetComponent<SpriteRenderer>().color == gameObject.GetComponent<SpriteRenderer>().color && thing.gameObject.tag == "Spinner" && KillOnce==0){
			KillOnce=1;
				thing.gameObject.GetComponent<PolygonCollider2D>().enabled =false;

	
				thing.gameObject.GetComponent<FadeGlow>().enabled =true;

			HitSpinner = thing.gameObject;
			StartCoroutine(KillSprite());
			gameObject.GetComponent<TrailRenderer>().enabled=false;
			gameObject.GetComponent<CircleCollider2D>().enabled=false;
			gameObject.GetComponent<SpriteRenderer>().enabled =false;

			// Outside test mode, a points popup spawns and the score goes up; in test mode only
			// PingSound is flagged.
			if (GameManager.TestMode== false){
				Instantiate(Points1, gameObject.transform.position, Points1.transform.rotation);
				GameManager.points++;
			}

			if (GameManager.TestMode== true){
				PingSound.MakeSound = true;
			}

		}

		// A colored dot that touches a Spinner, or in the next test a CenterDot, of a different
		// color ends the game and is destroyed at once.
		if (WhiteBall==false && thing.gameObject.GetComponent<SpriteRenderer>().color != gameObject.GetComponent<SpriteRenderer>().color && thing.gameObject.tag == "Spinner"){
			
			GameManager.GameOver =true;
			
			Destroy (this.gameObject);
			
		}


		if (WhiteBall==false && thing.gameObject.GetComponent<SpriteRenderer>().color != gameObject.GetComponent<SpriteRenderer>().color && thing.gameObject.tag == "CenterDot"){
			GameManager.GameOver =true;
			
			Destroy (this.gameObject);
		
		}

		// Together with the next test, this makes a white dot end the game on any Spinner contact,
		// whatever the color.
		if (WhiteBall==true && thing.gameObject.GetComponent<SpriteRenderer>().color == gameObject.GetComponent<SpriteRenderer>().color && thing.gameObject.tag == "Spinner"){
			
			GameManager.GameOver =true;
			Destroy (this.gameObject);
			
		}

		
		if (WhiteBall==true && thing.gameObject.GetComponent<SpriteRenderer>().color != gameObject.GetComponent<SpriteRenderer>().color && thing.gameObject.tag == "Spinner"){

			GameManager.GameOver =true;
			Destroy (this.gameObject);		
		}

		// A white dot passes only by reaching a CenterDot of its own color. HitSpinner is assigned
		// only in the colored-dot branch, so it holds no spinner for a white dot.
		if (WhiteBall==true && thing.gameObject.GetComponent<SpriteRenderer>().color == gameObject.GetComponent<SpriteRenderer>().color && thing.gameObject.tag == "CenterDot"){

			gameObject.GetComponent<CircleCollider2D>().enabled=false;
			GameManager.MidWavePassed=true;
			StartCoroutine(KillSprite());
		}
			
	}


	/// <summary>
	/// Waits 0.4 s while the dot is already hidden and non-colliding, then destroys the hit spinner
	/// and this dot.
	/// </summary>
	IEnumerator KillSprite() {
		yield return new WaitForSeconds(.4f);
		Destroy(HitSpinner);
		Destroy (gameObject);
	}
}
