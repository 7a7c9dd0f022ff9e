/*
 * Drives the player's car. Update turns mouse presses on either half of the screen, or the arrow
 * keys, into a sideways torgue value. Once started, FixedUpdate accelerates along +x, applies
 * friction, clamps z to the road and keeps the camera 5 units behind. Hitting a Car ends the game,
 * and passing through a car's trigger sends it Across for the bonus.
 */
using UnityEngine;

class Player : ApplicationBase<Player> {

	public bool IsStart {
		set {isStart = value;}
	}

	private Transform camera;
	public void Init() {

	}

	private float acceleration = 0.3f;
	private float maxSpeed = 30;
	private float friction = 0.98f;
	private float torgueSpeed = 0.55f;
	private float maxTorgueSpeed = 12;
	private float torgueFriction = 0.9f;

	private float speed, torgue;
	private Rigidbody rb;
	private bool isStart, isDead;
	public GameObject fx;

	// Use this for initialization
	public void Start () {
		isDead = false;
		camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
		rb = GetComponent<Rigidbody>();
		
	}
	
	// Update is called once per frame
	public void Update () {
		if (isDead) {
			Singleton<Sound>.Instance.PlayEffectStop();
			return;
		}
		// pc
		if (Input.GetMouseButton(0)) {
			// The drift sound plays only while started and turning hard, with torgue at least 2
			// either way; Random.Range(1, 3) picks clip 1 or 2.
			if (isStart && Mathf.Abs(torgue) >= 2) {
				Singleton<Sound>.Instance.PlayEffectBehind("Car_Drift_" + Random.Range(1, 3));
			}
			// Right half steers toward -z and left half toward +z; the limit check allows one step
			// past it, e.g. -11.9 becomes -12.45.
			if (Input.mousePosition.x > Screen.width / 2) {
				if (torgue > -maxTorgueSpeed) {
					torgue -= torgueSpeed;
				}
			} else {
				if (torgue < maxTorgueSpeed) {
					torgue += torgueSpeed;
				}
			}
		}

		// test
		if (Input.GetKey(KeyCode.RightArrow)) {
			if (torgue > -maxTorgueSpeed) {
				torgue -= torgueSpeed;
			}
		} 
		if (Input.GetKey(KeyCode.LeftArrow)) {
			if (torgue < maxTorgueSpeed) {
				torgue += torgueSpeed;
			}
		}
		
	}

	public void FixedUpdate () {
		if (!isStart) {
			return;
		}
		// Speed settles where the added 0.3 equals friction loss: s = (s + 0.3) × 0.98 levels off
		// at 14.7.
		if (speed < maxSpeed && !isDead) {
			speed += acceleration;
		}
		// Friction still applies after death, so speed decays toward 0 once acceleration stops.
		speed *= friction;
		torgue *= torgueFriction;
		float x = transform.position.x + speed * Time.deltaTime;
		float z = transform.position.z + torgue * Time.deltaTime;
		// Keeps the car within the road band from z -2 to 2.
		if (z >= 2f) {
			z = 2f;
		}
		if (z <= -2f) {
			z = -2f;
		}
		transform.position = new Vector3(x, transform.position.y, z);

		camera.transform.position = new Vector3(transform.position.x - 5, camera.position.y, camera.position.z); 
		
	}

	private void OnCollisionEnter(Collision other) {
		if (isDead) {
			return;
		}
		if (other.gameObject.name.Contains("Car")) {
			Singleton<Sound>.Instance.PlayEffect("Car_Crash");
			Singleton<Utilities>.Instance.OnGameOver();
			// From here on, steering, acceleration and collision and trigger handling stop, and
			// Update stops effect sounds every frame.
			isDead = true;
			fx.SetActive(true);
			rb.isKinematic = true;
			rb.AddExplosionForce(500, transform.position, 20);
			other.gameObject.GetComponent<Rigidbody>().AddExplosionForce(500, transform.position, 10);
		}
	}

	private void OnTriggerEnter(Collider other) {
		if (isDead) {
			return;
		}
		if (other.gameObject.name.Contains("Car")) {
			// SendMessage reaches Car's private Across, which grants the bonus once per Init.
			other.GetComponent<Car>().SendMessage("Across");
		}
	}
}
