/*
 * Frames the player with a perspective camera and then follows it. Setup places the camera for the
 * orientation and moves it so the fixed reference width fits the real aspect ratio. It then stores
 * the offset to the player and aims at it, and LateUpdate eases toward player position plus that
 * offset every frame.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    GameObject m_Player;
    Vector3 m_Offset;
    readonly Vector3 INIT_POS_PORTRAIT = new Vector3(0, 11.2f, -13.0f);
    readonly Vector3 INIT_POS_LANDSCAPE = new Vector3(0, 6.5f, -7.4f);

    [SerializeField] private float Speed = 8f;

    public void Setup(GameObject player, ScreenOrientation orientation)
    {
        float width, height;
        switch (orientation)
        {
            case ScreenOrientation.Portrait:
            case ScreenOrientation.PortraitUpsideDown:
                width  = Constant.FIX_WIDTH;
                height = Constant.FIX_HEIGHT;
                transform.position = INIT_POS_PORTRAIT;
                break;
            
            case ScreenOrientation.LandscapeLeft:
            case ScreenOrientation.LandscapeRight:
            default:
                width  = Constant.FIX_HEIGHT;
                height = Constant.FIX_WIDTH;
                transform.position = INIT_POS_LANDSCAPE;
                break;
        }

        var camera = GetComponent<Camera>();
        
        // 原点から現在のカメラ位置までの距離
        float distance = Vector3.Distance(Vector3.zero, transform.position);

        // カメラの視野角とdistanceから、画角を出す
        float screenHeight = 2.0f * distance * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);

        // 比率からカメラ解像度の横幅を出す  変換式 → カメラの横幅 = カメラの高さ * カメラ解像度の横幅 / カメラ解像度の高さ
        float screenWidth = screenHeight * width / height;

        // カメラ視野角と画角の横幅から、距離を出す
        float z = screenWidth / (camera.aspect * 2.0f * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad));

        // Moves along the camera's current forward axis, before LookAt turns it. If the device
        // aspect equals width/height, z equals distance and nothing moves. A wider screen gives a
        // smaller z and moves the camera closer; a narrower one moves it back.
        transform.Translate(Vector3.forward * (distance-z));

        m_Offset = transform.position - player.transform.position;

        m_Player = player;

        transform.LookAt(player.transform);
    }

    /// <summary>
    /// Snaps to the follow position without easing; Setup must run first so that m_Player is set.
    /// </summary>
    public void Reset()
    {
        transform.position = m_Player.transform.position + m_Offset;
    }

    private void LateUpdate()
    {
        Trace();
    }

    public void Trace()
    {
        if (m_Player == null)
        {
            return;
        }

        transform.position = Vector3.Lerp(transform.position, m_Player.transform.position + m_Offset, Speed * Time.smoothDeltaTime); 
    }
}
