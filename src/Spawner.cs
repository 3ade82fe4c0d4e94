/*
 * Moves the spawner sideways between random targets and drops souls, occasional power-ups and
 * bricks from a fixed height. All timers and the movement are scaled by Control.speedMult. Every
 * 0.8 scaled seconds one pickup spawns, 5% of them a random power-up, and PossibleBrick may add
 * bricks beside it.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {

	public GameObject soulPrefab;
	public GameObject[] powersPrefab;
	public GameObject brickPrefab;

	private float time;
	private float nextSpawn;

	private float targetPos;
	private float speed =1;
	private float limit = 2.8f;

	private float baseBrickSpawn;
	private float doubleBrickSpawn = 0.15f;

	private int coolDown;

	void Start () {
		PrepareMove ();
	}
	void PrepareMove(){
		time = Random.Range (0.1f, 1f);
		targetPos = Random.Range (-1f*limit, limit);

		// The speed is chosen so the target is reached just as time runs out; for example, moving
		// from 0 to 2 in 0.5 s gives a speed of 4.
		speed = (targetPos - transform.position.x) / time;
	}

	void PossibleBrick(){
		// After a brick, the cooldown skips the brick roll for the next spawn.
		if (coolDown > 0) {
			coolDown--;
		} else {
			if (Random.Range (0f, 1f) < baseBrickSpawn) {

				float r = Random.Range (1.5f, 2.5f);
				bool b = Random.Range (0f, 1f) < 0.5f;
				Instantiate (brickPrefab, transform.position + (Vector3.right*r)*(b?1:-1), Quaternion.identity);
				coolDown = 1;


				if (Random.Range (0f, 1f) < doubleBrickSpawn) {

					r = Random.Range (1.5f, 3f);
					// The second brick is placed on the side opposite the first.
					Instantiate (brickPrefab, transform.position + (Vector3.right*r)*(!b?1:-1), Quaternion.identity);
				}

			}
		}


	}
	
	// Update is called once per frame
	void Update () {

		// baseBrickSpawn starts at 0 and grows by 0.005 per scaled second, so the brick chance
		// reaches 10% after 20 scaled seconds.
		baseBrickSpawn += Time.deltaTime * 0.005f * Control.speedMult;
		nextSpawn -= Time.deltaTime * Control.speedMult;
		time-= Time.deltaTime * Control.speedMult;
		transform.position = transform.position + Vector3.right * speed * Time.deltaTime * Control.speedMult;

		if (time <= 0) {
			PrepareMove ();
		}

		if (nextSpawn <= 0) {

			if (Random.Range (0f, 1f) < 0.05f) {
				Instantiate (powersPrefab[Random.Range(0,powersPrefab.Length)], new Vector3(transform.position.x,7.77f,0), Quaternion.identity);
			} else {
				Instantiate (soulPrefab, new Vector3(transform.position.x,7.77f,0), Quaternion.identity);				
			}
			PossibleBrick ();
			nextSpawn = 0.8f;

		}
	}
}
