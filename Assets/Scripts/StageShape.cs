/*
 * Wraps one platform prefab. For Awake to find them, the prefab must have children at container,
 * container/Goal, container/GoalBottom and container/GoalFlag. Setup is called once after
 * instantiation: it shows the goal markers only on the goal shape, applies the material pattern,
 * turns the container about y, may place one crystal, and leaves the shape inactive for Stage to
 * switch on. Stage reads goal contact and the goal position through the Goal child.
 */
using System;
using UnityEngine;

public class StageShape : MonoBehaviour {
	GameObject m_Container;
	GameObject m_GoalBottom;
	GameObject m_GoalFlag;

	Goal m_Goal;

	public StageShape() {
	}

	bool m_bGoal;

	public void Setup(int index, bool bGoal, string materialType, float rotationY, int crystalNo) {
		m_bGoal = bGoal;
		m_GoalBottom.SetActive(bGoal);
		m_GoalFlag.SetActive(bGoal);
		// 足場の見た目を変える
		SetMaterial(materialType);

		// 足場を回転させる
		Vector3 posture = m_Container.transform.rotation.eulerAngles;
		posture.y += rotationY;
		m_Container.transform.rotation = Quaternion.Euler(posture);
		// GoalFlag sits under container, so it turned with it. Subtracting rotationY from its new
		// world yaw restores the facing it had before the turn.
		Vector3 flagPosture = m_GoalFlag.transform.rotation.eulerAngles;
		flagPosture.y -= rotationY;
		m_GoalFlag.transform.rotation = Quaternion.Euler(flagPosture);

		// 足場に結晶を配置する
		if (crystalNo > 0) {
			CrystalPosition[] positions = GetComponentsInChildren<CrystalPosition>();
			if (positions.Length > 0) {
				// crystalNo 1 picks the first position, and numbers wrap around: 5 with 3
				// positions picks index 1. A shape with no CrystalPosition gets no crystal.
				CrystalPosition position = positions[(crystalNo - 1) % positions.Length]; // 結晶番号に応じて座標決定
				Crystal crystal = CreateCrystal();
				crystal.Setup(index, materialType);
				crystal.transform.position = position.GetPosition();
			}
		}

		// Shapes start hidden; Stage activates the current one.
		gameObject.SetActive(false);
	}

	// 足場のマテリアルを差し替える
	public void SetMaterial(string materialType) {
		// The true argument includes inactive children, so goal markers hidden by Setup are
		// recoloured too.
		MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>(true);
		foreach (MeshRenderer meshRenderer in renderers) {
			Material[] materials = new Material[meshRenderer.materials.Length];
			for (int i = 0; i < meshRenderer.materials.Length; i++) {
				Material material;
				// Order matters because Contains matches substrings. A name with BaseFlatNoShadow
				// also contains BaseFlat, so each NoShadow check comes first. Mover materials are
				// shared rather than per pattern, and any name not matched falls back to the
				// pattern's Gradient.
				if (meshRenderer.materials[i].name.Contains("BaseFlatNoShadow")) {
					material = (Material)Resources.Load("Material/" + materialType + "/FlatNoShadow");
				} else if (meshRenderer.materials[i].name.Contains("BaseFlat")) {
					material = (Material)Resources.Load("Material/" + materialType + "/Flat");
				} else if (meshRenderer.materials[i].name.Contains("BaseGradientLowNoShadow")) {
					material = (Material)Resources.Load("Material/" + materialType + "/GradientNoShadow");
				} else if (meshRenderer.materials[i].name.Contains("BaseGradientLow")) {
					material = (Material)Resources.Load("Material/" + materialType + "/Gradient");
				} else if (meshRenderer.materials[i].name.Contains("BaseMoverNoShadow")) {
					material = (Material)Resources.Load("Material/BaseMoverNoShadow");
				} else if (meshRenderer.materials[i].name.Contains("BaseMover")) {
					material = (Material)Resources.Load("Material/BaseMover");
				} else if (meshRenderer.materials[i].name.Contains("BaseGradientNoShadow")) {
					material = (Material)Resources.Load("Material/" + materialType + "/GradientNoShadow");
				} else {
					material = (Material)Resources.Load("Material/" + materialType + "/Gradient");
				}
				materials[i] = material;
			}
			// Assigned as a whole array, because changing entries of the array returned by
			// materials does not reach the renderer.
			meshRenderer.materials = materials;
		}
	}

	private Crystal CreateCrystal() {
		GameObject crystalObj = (GameObject)Resources.Load("Crystal/Crystal_diamond");
		if (crystalObj == null) {
			Debug.LogError("Crystal not found");
		}
		// Parented to container so it turns with the platform; Setup sets its world position
		// afterwards.
		GameObject instance = Instantiate(crystalObj, m_Container.transform);
		return instance.GetComponent<Crystal>();
	}

	public bool IsGoalShape() {
		return m_bGoal;
	}

	public bool DetectedTouchingGoal() {
		return m_Goal.IsPlayerDetected();
	}

	public Vector3 GetGoalPosition() {
		return m_Goal.transform.position;
	}

	public void Fadeout() {
		gameObject.SetActive(false);
	}

	public void Fadein() {
		gameObject.SetActive(true);
	}

	//
	// Private
	//
	void Awake() {
		m_Container = transform.Find("container").gameObject;
		m_Goal = transform.Find("container/Goal").GetComponent<Goal>();
		m_GoalBottom = transform.Find("container/GoalBottom").gameObject;
		m_GoalFlag = transform.Find("container/GoalFlag").gameObject;
	}
}
