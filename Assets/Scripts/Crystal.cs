/*
 * A spinning pickup whose Body child turns about its own forward axis. When a collider tagged
 * Player enters the trigger, the crystal reports its shape index to GameManager and plays a
 * haptic. It then spawns a particle burst tinted by its material type and destroys itself.
 */
using UnityEngine;
 
public class Crystal : MonoBehaviour
{
    GameObject m_Body;
    string m_MaterialType;
    int    m_ShapeIndex;

    readonly float DEGREES_PER_SECOND = 15.0f;

    void Awake()
    {
        // Requires a child named Body; without one, Find returns null and reading gameObject
        // throws.
        m_Body = transform.Find("Body").gameObject;
    }

    void Update()
    {
        m_Body.transform.RotateAround(m_Body.transform.position, m_Body.transform.forward, DEGREES_PER_SECOND * Time.deltaTime);
    }

    public void Setup(int shapeIndex,string materialType)
    {
        m_ShapeIndex = shapeIndex;
        m_MaterialType = materialType;
    }

    ParticleSystem CreateParticle()
    {
        var obj = Resources.Load("FX/CrystalParticle") as GameObject;
        var p = Instantiate(obj).GetComponent<ParticleSystem>();
        var color = Constant.GetColor(m_MaterialType);
        // Both color keys share one color, so the tint stays constant and only alpha fades from 1
        // to 0 over each particle's life.
        var ck = new GradientColorKey[]{
            new GradientColorKey(color, 1.0f),
            new GradientColorKey(color, 1.0f),
        };
        
        var ak = new GradientAlphaKey[]{
            new GradientAlphaKey(1, 0),
            new GradientAlphaKey(0, 1),
        };
        
        Gradient gradient = new Gradient() ;
        gradient.SetKeys(ck, ak);
        
        var col = p.colorOverLifetime;
        col.color = gradient;

        return p;
    }

    void OnTriggerEnter(Collider  other)
    {
        if (other.transform.tag == "Player")
        {
            GameManager.GetInstance().OnGotCrystal(m_ShapeIndex);
            HapticManager.Play(HapticManager.Type.Midium);

            var p = CreateParticle();
            p.transform.position = transform.position;
            p.Play();

            Destroy(this.gameObject);
        }
    }
}
