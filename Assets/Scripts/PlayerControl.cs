/*
 * Adds rolling sound and haptics to a physics-driven object. FixedUpdate estimates acceleration
 * from the change in rigidbody velocity and fires haptic pulses on hard jolts. Update sets the
 * rolling loop's volume from horizontal speed and its stereo pan from screen position. Play, Stop
 * and the haptic methods gate this output, and Reset restores the pose captured in Awake.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

    public AudioClip rollingClip;
    public AudioClip hitClip;
    private AudioSource rollingSound;
    private Rigidbody rBody;
    private float prevMag;
    private float screenCenter;

    private float m_Impact;
    private float m_Magnitude;
    private float m_Interval;
    private static readonly float INTERVAL = 0.1f;
    private bool m_bHaptic;
    private Vector3 m_InitialPosition;
    private Quaternion m_InitialRotation;
    private Vector3 m_LastVelocity;
    private float m_Volume;

    void Awake() {
        m_InitialPosition = transform.position;
        m_InitialRotation = transform.rotation;
    }

    // Use this for initialization
    void Start () {
        rollingSound = gameObject.AddComponent<AudioSource>();
        rollingSound.loop = true;
        rollingSound.playOnAwake = false;
        rollingSound.clip = rollingClip;
        rBody = GetComponent<Rigidbody>();
        screenCenter = Screen.width / 2f;
		rollingSound.enabled = true;
        m_bHaptic = true;
    }

    public void PauseHaptic() {
        m_bHaptic = false;
    }
    public void ResumeHaptic() {
        m_bHaptic = true;
    }

    public void Reset() {
        transform.position = m_InitialPosition;
        transform.rotation = m_InitialRotation;
        m_bHaptic = true;
    }

	public void SetSeEnabled(bool enabled) {
		// rollingSound is created in Start, so a call made before then returns without effect.
		if (rollingSound == null) {
			return;
		}
		rollingSound.enabled = enabled;
	}

    public void Play() {
		if (rollingSound.enabled) {
		    rollingSound.Play();
		}
        ResumeHaptic();
    }

    public void Stop() {
		if (rollingSound.enabled) {
		    rollingSound.Stop();
		}
        PauseHaptic();
    }

    public void SetVolume(float volume) {
        rollingSound.volume = volume;
    }

    // Update is called once per frame
    void Update () {
        Vector2 pos = Camera.main.WorldToScreenPoint(transform.position);
        // Pan runs from -1 at the left screen edge, through 0 at the center, to 1 at the right
        // edge.
        float panStereo = (pos.x - screenCenter) / screenCenter;

		if (isGrounded()) {
			Vector3 v = m_LastVelocity;
			v.y = 0;
            // Volume uses the last physics velocity without its vertical part: a horizontal speed
            // of 10 gives 0.5, and 20 or more gives full volume.
            rollingSound.volume = Mathf.Clamp01(v.magnitude / 20);
		} else {
			rollingSound.volume = 0;
		}

		rollingSound.panStereo = panStereo;
    }

    void FixedUpdate() {
        Vector3 acceleration = (rBody.velocity - m_LastVelocity) / Time.fixedDeltaTime;
        m_LastVelocity = rBody.velocity;

        m_Magnitude = acceleration.magnitude;

        if (m_bHaptic) {
            // A 0.1 s cooldown limits pulses. At 600 or more a Light pulse fires, at 300 or more a
            // Select pulse fires, and below that nothing fires and no cooldown starts.
            if (m_Interval <= 0) {
                if (m_Magnitude >= 600) {
                    HapticManager.Play(HapticManager.Type.Light);
                    m_Interval = INTERVAL;

                } else if (m_Magnitude >= 300) {
                    HapticManager.Play(HapticManager.Type.Select);
                    m_Interval = INTERVAL;
                }
            }
        }

        if (m_Interval > 0) { m_Interval -= Time.fixedDeltaTime; }
    }

    private bool isGrounded() {
        // Grounded means something lies within 2 units straight below the object's position.
        return (Physics.Raycast(transform.position, Vector3.down, 2));
    }
}
