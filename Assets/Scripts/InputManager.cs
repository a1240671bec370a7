/*
 * Tilts the target shape about the player's position from touch swipes, once per physics step.
 * Swipe deltas build up in m_LastValue, which is clamped and mapped to a target tilt of at most 45
 * degrees on x and z, and each step turns the shape a limited amount toward that tilt. UpdateGyro
 * follows the same path using device attitude or filtered acceleration. IsFlat reports whether the
 * device is held within 25 degrees of level.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

	private Constant.PlayMode m_PlayMode;
	private const float LowPassKernelWidthInSeconds = 0.1f;
	private bool m_bGyroSupport;

	void Awake() {
		// Without gyro data, the filter is seeded with the current acceleration so the first
		// smoothed reading does not start from zero.
		m_bGyroSupport = Input.gyro.enabled;
		if (!m_bGyroSupport) {
			lowPassValue = Input.acceleration;
		}
	}
	private bool isPaused = false;
	public void Pause() { isPaused = true; }
	public void Resume() { isPaused = false; }

	Vector3 m_LastValue = Vector3.zero;
	Vector2 m_LastPosition = Vector2.zero;
	float m_Sensitivity = 0.1f;
	private Transform m_Player, m_TargetShape;
	public void SetPlayer(Transform t) { m_Player = t; }
	public void SetTargetShape(Transform t) {
		m_TargetShape = t;
		// Zeroing the accumulated swipe makes each new shape start from a level target tilt.
		m_LastValue = Vector3.zero;
	}

	void FixedUpdate() {
		UpdateSwipe();
	}

	void UpdateGyro() {
		if (isPaused) {
			return;
		}

		if (m_Player == null || m_TargetShape == null) { return; }
		Debug.Log("Gyro");

		Quaternion rq = Input.gyro.attitude;
		Quaternion gq = new Quaternion(-rq.x, -rq.z, -rq.y, rq.w);
		Vector3 euler = gq.eulerAngles;

		if (!m_bGyroSupport) {
			// Low-pass filter: with a 0.02 s fixed step, the reading moves 20 percent of the way
			// toward the new acceleration on each call.
			lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, Time.fixedDeltaTime / LowPassKernelWidthInSeconds);
			euler = new Vector3(lowPassValue.y, -lowPassValue.z, -lowPassValue.x) * 90f;
		}
		euler.x = Mathf.Clamp(Mathf.DeltaAngle(0, euler.x), -45f, 45f);
		euler.y = 0;
		euler.z = Mathf.Clamp(Mathf.DeltaAngle(0, euler.z), -45f, 45f);
		gq = Quaternion.Euler(euler);

		// The remaining rotation from the shape's orientation to the target is clamped to 3
		// degrees per axis and applied about the player's position, so the shape eases toward the
		// target instead of snapping.
		Quaternion deltaRotation = gq * Quaternion.Inverse(m_TargetShape.rotation);
		Vector3 deltaEuler = new Vector3(
			Mathf.DeltaAngle(0, deltaRotation.eulerAngles.x),
			Mathf.DeltaAngle(0, deltaRotation.eulerAngles.y),
			Mathf.DeltaAngle(0, deltaRotation.eulerAngles.z)
		);
		deltaEuler.x = Mathf.Clamp(deltaEuler.x, -3, 3);
		deltaEuler.y = Mathf.Clamp(deltaEuler.y, -3, 3);
		deltaEuler.z = Mathf.Clamp(deltaEuler.z, -3, 3);
		m_TargetShape.RotateAround(m_Player.position, deltaEuler, 180 * deltaEuler.magnitude * Time.fixedDeltaTime);
	}

	void UpdateSwipe() {
		Vector2 delta = Vector2.zero;
		if (Input.touchCount > 0) {
			Touch t = Input.GetTouch(0);

			switch (t.phase) {
				case TouchPhase.Began:
					m_LastPosition = t.position;
					return;
				case TouchPhase.Moved:
					delta = t.position - m_LastPosition;
					m_LastPosition = t.position;
					break;
				default:
					return;
			}

			// Position tracking above runs before this check, so after Resume the next move is
			// measured from the finger's latest position instead of jumping.
			if (isPaused) {
				return;
			}

			if (m_Player == null || m_TargetShape == null) { return; }

			Vector3 v = new Vector3(delta.x, 0, delta.y);
			v *= m_Sensitivity;

			// Lerping from a value to itself plus v adds v scaled by the step. A 50 pixel swipe
			// gives v.x = 5, and with a 0.02 s step m_LastValue.x grows by 0.1.
			m_LastValue = Vector3.Lerp(m_LastValue, m_LastValue + v, Time.fixedDeltaTime);
			// Kept within the 45 degree clamp, so a long swipe cannot wrap round to the other side.
			m_LastValue.x = Mathf.Clamp(m_LastValue.x, -0.5f, 0.5f);
			m_LastValue.z = Mathf.Clamp(m_LastValue.z, -0.5f, 0.5f);
			// Swapping and negating the axes makes a horizontal swipe tilt about z and a vertical
			// swipe tilt about x, and the ±0.5 clamp times 90 gives at most ±45 degrees.
			Vector3 euler = new Vector3(m_LastValue.z, m_LastValue.y, -m_LastValue.x) * 90f;

			euler.x = Mathf.Clamp(Mathf.DeltaAngle(0, euler.x), -45f, 45f);
			euler.y = 0;
			euler.z = Mathf.Clamp(Mathf.DeltaAngle(0, euler.z), -45f, 45f);
			Quaternion gq = Quaternion.Euler(euler);

			Quaternion deltaRotation = gq * Quaternion.Inverse(m_TargetShape.rotation);
			Vector3 deltaEuler = new Vector3(
				Mathf.DeltaAngle(0, deltaRotation.eulerAngles.x),
				Mathf.DeltaAngle(0, deltaRotation.eulerAngles.y),
				Mathf.DeltaAngle(0, deltaRotation.eulerAngles.z)
			);
			deltaEuler.x = Mathf.Clamp(deltaEuler.x, -3, 3);
			deltaEuler.y = Mathf.Clamp(deltaEuler.y, -3, 3);
			deltaEuler.z = Mathf.Clamp(deltaEuler.z, -3, 3);
			m_TargetShape.RotateAround(m_Player.position, deltaEuler, 180 * deltaEuler.magnitude * Time.fixedDeltaTime);
		}
	}

	public bool IsFlat () {
        // In Auto play mode the tilt check is skipped and the device always counts as flat.
        if (m_PlayMode == Constant.PlayMode.Auto) {
            return true;
        }

		Quaternion rq = Input.gyro.attitude;
		Quaternion gq = new Quaternion(-rq.x, -rq.z, -rq.y, rq.w);

        Quaternion deltaRotation = gq * Quaternion.Inverse(Quaternion.Euler(Vector3.zero));
        Vector3 deltaEuler = new Vector3(
            Mathf.DeltaAngle(0, deltaRotation.eulerAngles.x),
            Mathf.DeltaAngle(0, deltaRotation.eulerAngles.y),
            Mathf.DeltaAngle(0, deltaRotation.eulerAngles.z)
        );
        if (Mathf.Abs(deltaEuler.x) > 25) { return false; }
        if (Mathf.Abs(deltaEuler.z) > 25) { return false; }
        return true;
    }

	private Vector3 lowPassValue = Vector3.zero;
}
