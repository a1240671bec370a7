/*
 * Keeps a trail renderer just below the player and scales the trail's lifetime with speed, so the
 * trail's length stays near five units.
 */
using UnityEngine;

public class PlayerTrail : MonoBehaviour
{
    private readonly Vector3 m_Offset = new Vector3(0.0f, -0.35f, 0.0f);
    private GameObject m_Player;
    private TrailRenderer m_TrailRenderer;
    private Rigidbody m_PlayerRigidbody;
    private const float TIME = 1.0f;
    private const float DISTANCE = 5.0f;
    private const float SMOOTH_SPEED_UP = 3.0f;
    private const float SMOOTH_SPEED_DOWN = 0.8f;

    public void Setup(GameObject player)
    {
        this.m_Player = player;
        this.m_PlayerRigidbody = this.m_Player.GetComponent<Rigidbody>();
        this.m_TrailRenderer = this.GetComponent<TrailRenderer>();
        // Starting the lifetime at zero lets the trail grow in from nothing.
        this.m_TrailRenderer.time = 0;
    }

    void Update ()
    {
        if(this.m_Player == null)
        {
            return;
        }

        transform.position = this.m_Player.transform.position + this.m_Offset;

        float speed = this.m_PlayerRigidbody.velocity.magnitude;

        if(speed <= 0.1f)
        {
            speed = 0.1f;
        }

        // For example, speed 10 gives 0.5 s, which is eased in quickly. Speed 2 gives 2.5 s, so
        // the time instead eases slowly back to the 1 s cap. Speed is floored at 0.1, which caps
        // the raw time at 50 s.
        float time = DISTANCE / speed;

        if(time < TIME)
        {
            time = Mathf.Lerp(this.m_TrailRenderer.time, time, Time.deltaTime * SMOOTH_SPEED_UP);
        }
        else
        {
            time = Mathf.Lerp(this.m_TrailRenderer.time, TIME, Time.deltaTime * SMOOTH_SPEED_DOWN);
        }

        this.m_TrailRenderer.time = Mathf.Clamp(time, 0.01f, TIME);
    }
}
