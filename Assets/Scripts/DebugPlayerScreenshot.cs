/*
 * Renders each achievement ball skin and saves it as a PNG. Start queues every playerId from
 * ACHIEVEMENT_DATA_LIST. Each Update with no capture pending takes one id, shows the matching
 * model and sets bToTake. The next OnPostRender reads the screen, writes
 * Resources/UI/Ball/{id}.png under the data path and clears the flag, so one id is handled per
 * capture cycle.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Threading;

public class DebugPlayerScreenshot : MonoBehaviour
{
    [SerializeField]
    GameObject player1 = default;
    [SerializeField]
    GameObject player2 = default;
    [SerializeField]
    GameObject player3 = default;
    [SerializeField]
    GameObject player4 = default;

    bool bToTake;


    int ballId;

    List<int> ids = new List<int>();
    void Start()
    {
        foreach (var data in Constant.ACHIEVEMENT_DATA_LIST)
        {
            ids.Add(data.playerId);
        }
    }

    void Update()
    {
        if (bToTake)
        {
            return;
        }
        if (ids.Count <= 0)
        {
            return;
        }

        ballId = ids[0];
        ids.RemoveAt(0);

        player1.SetActive(false);
        player2.SetActive(false);
        player3.SetActive(false);
        player4.SetActive(false);

        // Ids below 200 use player1 and 200–299 use player2, both with material Player/Player{id};
        // 300–399 show player3 and 400 and up show player4 unchanged. For example, 213 gives
        // player2 with Player/Player213.
        if (ballId < 300)
        {
            player1.SetActive(ballId < 200);
            player2.SetActive(ballId >= 200);
            var player = ballId < 200 ? player1 : player2;
            var mat = (Material)Resources.Load(string.Format("Player/Player{0}", ballId));
            foreach (var m in player.GetComponentsInChildren<MeshRenderer>())
            {
                m.material = mat;
            }
        }
        else if (ballId < 400)
        {
            player3.SetActive(true);
        }
        else
        {
            player4.SetActive(true);
        }

        Thread.Sleep(100);
        bToTake = true;
    }


    void OnPostRender()
    {
        if (false == bToTake)
        {
            return;
        }

        var tex = new Texture2D(Screen.width, Screen.height);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();

        var bytes = tex.EncodeToPNG();
        Destroy(tex);

        string path = Application.dataPath + "/Resources/UI/Ball/" + ballId + ".png";
        File.WriteAllBytes(path, bytes);
        bToTake = false;
    }
}
