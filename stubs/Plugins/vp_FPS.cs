// Replacement (small, written from its callers) for the first-person controller asset's vp_FPSController,
// vp_FPSPlayer and vp_FPSCamera: walking from the bound keys, crouch, footsteps, mouse look, limp, auto-run and the earthquake shake.
using UnityEngine;

/// <summary>Moves the player's CharacterController by the input vp_FPSPlayer gives, relative to the camera's yaw, with gravity.</summary>
public class vp_FPSController : MonoBehaviour
{
	public float speed = 4f;
	public float gravity = 9.81f;
	internal Vector3 input;
	internal float speedFactor = 1f;
	float fall;
	CharacterController character;

	void Awake() { character = GetComponent<CharacterController>(); }

	void FixedUpdate()
	{
		vp_FPSCamera cam = GetComponentInChildren<vp_FPSCamera>();
		Vector3 move = Quaternion.Euler(0f, cam != null ? cam.Angle.x : transform.eulerAngles.y, 0f) * input * speed * speedFactor;
		fall = character.isGrounded ? -0.1f : fall - gravity * Time.deltaTime;
		character.Move((move + new Vector3(0f, fall, 0f)) * Time.deltaTime);
	}

	/// <summary>Halts the player at once.</summary>
	public void Stop() { input = Vector3.zero; fall = 0f; }
}

/// <summary>Reads the bound keys into the controller; sprint, crouch, limp and auto-run change the pace; plays a footstep each stride.</summary>
public class vp_FPSPlayer : MonoBehaviour
{
	public float runFactor = 2f;
	public float limpFactor = 0.4f;
	public float crouchHeight = 1f;
	public float crouchFactor = 0.5f;
	/// <summary>Seconds between footsteps at a walk; divided by runFactor when running.</summary>
	public float strideTime = 0.5f;
	public bool weaponRaised;
	bool limp, autoRun, running;
	float standHeight, nextStep;
	vp_FPSController mover;
	CharacterController character;

	/// <summary>What lies within 50 units straight below the player; null where nothing is.</summary>
	public Transform surface { get { RaycastHit hit; return Physics.Raycast(transform.position, Vector3.down, out hit, 50) ? hit.transform : null; } }

	void Awake() { mover = GetComponent<vp_FPSController>(); character = GetComponent<CharacterController>(); standHeight = character.height; }

	void Update()
	{
		Vector3 dir = autoRun ? Vector3.forward : new Vector3(
			(input_manager.Right() ? 1f : 0f) - (input_manager.Left() ? 1f : 0f), 0f,
			(input_manager.Forward() ? 1f : 0f) - (input_manager.Backward() ? 1f : 0f));
		running = dir != Vector3.zero && (autoRun || input_manager.Sprint());
		bool crouch = input_manager.Crouch();
		character.height = crouch ? crouchHeight : standHeight;
		mover.input = dir.normalized;
		mover.speedFactor = (running ? runFactor : 1f) * (limp ? limpFactor : 1f) * (crouch ? crouchFactor : 1f);
		if (dir == Vector3.zero || !character.isGrounded) nextStep = Time.time;
		else if (Time.time >= nextStep)
		{
			Game.values.audioEngine.PhysMat(gameObject, running);
			nextStep = Time.time + (running ? strideTime / runFactor : strideTime);
		}
	}

	void OnDisable() { if (mover != null) mover.input = Vector3.zero; running = false; }

	public void ToggleLimp(bool on) { limp = on; }
	public bool isRunning() { return running; }
	/// <summary>Runs forward with no input from then on.</summary>
	public void AutoRun() { autoRun = true; }
	/// <summary>Raises the held item if it is lowered, and lowers it if raised.</summary>
	public void SetNextWeapon() { weaponRaised = !weaponRaised; }
}

/// <summary>Mouse look on the camera; SetAngle places the view; DoEarthQuake shakes it for a while.</summary>
public class vp_FPSCamera : MonoBehaviour
{
	public Vector2 MouseSensitivity = new Vector2(5f, 5f);
	public bool MouseInverted;
	float yaw, pitch, quakeStart, quakeEnd, quakeFadeIn, quakeFadeOut;
	Vector2 quakeStrength;
	public Vector3 shake;

	/// <summary>The view as (yaw, pitch).</summary>
	public Vector2 Angle { get { return new Vector2(yaw, pitch); } }

	void Awake() { yaw = transform.eulerAngles.y; pitch = transform.eulerAngles.x > 180f ? transform.eulerAngles.x - 360f : transform.eulerAngles.x; }

	void Update()
	{
		yaw += Input.GetAxis("Mouse X") * MouseSensitivity.x;
		pitch = Mathf.Clamp(pitch - Input.GetAxis("Mouse Y") * MouseSensitivity.y * (MouseInverted ? -1f : 1f), -85f, 85f);
		Apply();
	}

	public void SetAngle(float newYaw, float newPitch) { yaw = newYaw; pitch = newPitch; Apply(); }

	public void DoEarthQuake(float x, float y, float duration, float fadeIn, float fadeOut)
	{
		quakeStrength = new Vector2(x, y);
		quakeStart = Time.time;
		quakeEnd = Time.time + duration;
		quakeFadeIn = fadeIn;
		quakeFadeOut = fadeOut;
	}

	void LateUpdate()
	{
		shake = Vector3.zero;
		if (Time.time < quakeEnd)
		{
			float k = Mathf.Min(quakeFadeIn > 0 ? (Time.time - quakeStart) / quakeFadeIn : 1f, quakeFadeOut > 0 ? (quakeEnd - Time.time) / quakeFadeOut : 1f, 1f);
			shake = new Vector3(Random.Range(-1f, 1f) * quakeStrength.y, Random.Range(-1f, 1f) * quakeStrength.x, 0f) * k;
		}
		Apply();
	}

	void Apply() { transform.rotation = Quaternion.Euler(pitch + shake.x, yaw + shake.y, 0f); }
}
