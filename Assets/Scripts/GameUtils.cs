/*
 * Static helpers that load resources by level and difficulty. CreateStage instantiates a level
 * prefab and swaps each renderer's material for the matching set of the level's difficulty.
 */
using UnityEngine;

public class GameUtils : MonoBehaviour
{
	// ボールマテリアルを返す
	public static Material GetBallMaterial(int ballId)
	{
		// Loads "Player/Player{id}"; ReCreatePlayer uses the same path.
		return (Material)Resources.Load(string.Format("Player/Player{0}", ballId));
	}
	// Skyboxマテリアル
	public static Material GetSkyboxMaterial(LevelInfo levelInfo)
	{
		Material skyboxMaterial;

		switch(levelInfo.difficulty)
		{
		case Difficulty.Hard:
			{
				skyboxMaterial = (Material)Resources.Load("Material/SkyboxHard");
			}
			break;
		case Difficulty.Expert:
			{
				skyboxMaterial = (Material)Resources.Load("Material/SkyboxExpert");
			}
			break;
		// Any difficulty other than Hard or Expert uses the Normal skybox.
		default:
		case Difficulty.Normal:
			{
				skyboxMaterial = (Material)Resources.Load("Material/SkyboxNormal");
			}
			break;
		}


		return skyboxMaterial;
	}
	// ステージ
	public static GameObject CreateStage(LevelInfo levelInfo)
    {
        // The level is padded to two digits, so level 7 loads "Stage/Level07" and level 12 loads
        // "Stage/Level12".
        GameObject prefab = (GameObject)Resources.Load(string.Format("Stage/Level{0:D2}", levelInfo.level));
        GameObject obj = Instantiate(prefab);
        GameObject container = obj.transform.Find("container").gameObject;

		Material mat;
        Material simpleMat;
        Material objectMat;
        Material flatMat;
		switch(levelInfo.difficulty)
		{
		case Difficulty.Hard:
			{
				mat			= (Material)Resources.Load("Material/Hard");
				simpleMat	= (Material)Resources.Load("Material/HardSimple");
                objectMat	= (Material)Resources.Load("Material/HardObject");
				flatMat = (Material)Resources.Load("Material/HardFlat");
			}
			break;
		case Difficulty.Expert:
			{
				mat			= (Material)Resources.Load("Material/Expert");
				simpleMat	= (Material)Resources.Load("Material/ExpertSimple");
                objectMat	= (Material)Resources.Load("Material/ExpertObject");
				flatMat = (Material)Resources.Load("Material/ExpertFlat");

				// Only Expert stages turn their container by -45° about Y.
				container.transform.rotation = Quaternion.Euler(0, -45, 0);
			}
			break;
		default:
		case Difficulty.Normal:
			{
				mat			= (Material)Resources.Load("Material/Normal");
				simpleMat	= (Material)Resources.Load("Material/NormalSimple");
				objectMat	= (Material)Resources.Load("Material/NormalObject");
				flatMat = (Material)Resources.Load("Material/NormalFlat");
			}
			break;
		}

		// Stage prefabs are authored with Normal materials. Each renderer is mapped by name: a
		// name containing NormalSimple, NormalObject or NormalFlat gets that variant, and every
		// other renderer gets the base material. Contains is used rather than equality because the
		// material getter returns a per-renderer instance whose name gains an "(Instance)" suffix.
		foreach (var mr in obj.GetComponentsInChildren<MeshRenderer>())
		{
			if(mr.material.name.Contains("NormalSimple"))
			{
				mr.material = simpleMat;
				continue;
			}
			if(mr.material.name.Contains("NormalObject"))
			{
				mr.material = objectMat;
				continue;
			}
			if(mr.material.name.Contains("NormalFlat"))
			{
				mr.material = flatMat;
				continue;
			}
			mr.material = mat;
		}
        return obj;
    }
}
