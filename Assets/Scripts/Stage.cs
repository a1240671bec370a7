/*
 * Runs one stage as a state machine over an ordered list of StageShape platforms. In Idle the
 * player stands on the current shape. Once its goal is touched, a goal shape ends the stage in
 * Goal; any other shape moves to FallFromShape, which waits until the player is 12 units below
 * that goal. FallToShape then moves the next shape 12 units below the player and waits for the
 * landing. ChangeState runs exit work for the old state before entry work for the new one; this
 * fires onLand, toggles haptics and retargets input. Setup must run before the first Update, and
 * SetPlayer must run before any fall state or IsDead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Stage : MonoBehaviour {
    /// <summary>
    /// Used twice: as how far below the current goal the player must fall before the switch, and as
    /// how far below the player the next shape is placed.
    /// </summary>
    static readonly float ENOUGH_FALLING_DISTANCE = -12f;
    static readonly float MAX_SPEED = 40f;

    /// <summary>
    /// Called with (index, shape count) each time FallToShape ends, after m_CurrentIndex has
    /// already moved to the shape just landed on.
    /// </summary>
    public Action<int, int> onLand
    {
        get;
        set;
    }

	private static readonly float ENOUGH_CLOSE_DISTANCE = 0.5f; // プレイヤーが止まっているとみなして次の足場に到達したとみなすプレイヤーとの距離
	private static readonly float DISTANCE_SUFFICIENT_TO_JUDGE_DEATH = -20f; // プレイヤーが死んだとみなすまでのカメラからの距離

	private enum State { // 状態遷移
		Idle, // プレイヤー操作
		FallFromShape, // 現在の足場から落ちるまで
		FallToShape, // 足場に出現するシーン
		Goal // 目的地についたとき
	}

	List<StageShape> m_Shapes; // この足場のステージ
	GameObject m_Player; // プレイヤー
	Rigidbody m_PlayerRigidbody;
	PlayerControl m_PlayerControl; // プレイヤーの動きを司る

	StageShape m_GoalShape;

	int m_CurrentIndex = 0; // 今の足場
	bool m_bGoal; // ゴールにたどり着いているかどうか
	float m_FallFromShapeY; // FallFromShape to the next of the shape
	float m_FallToShapeY; // playerY = falltoNextShapeY + ENOUGH_CLOSE_DISTANCE
	String m_Material;
	State m_TransitionState;

	public String GetMaterial() {
		return m_Material;
	}

	/// <summary>
	/// Records the goal shape, keeping the last one flagged and logging an error if a non-goal
	/// shape follows it. It then enters Idle on the starting shape, which activates that shape and
	/// points input at it.
	/// </summary>
	public void Setup(List<StageShape> shapes, String material, int beginningShapeIndex) {
		m_Material = material;
		m_Shapes = shapes;
		m_CurrentIndex = beginningShapeIndex;
		m_bGoal = false;
		m_FallFromShapeY = 0.0f;
		m_FallToShapeY = 0.0f;
		m_GoalShape = null;

		// ゴールの足場を登録
		foreach (StageShape shape in shapes) {
			if (shape.IsGoalShape()) {
				m_GoalShape = shape;
			} else {
				if (m_GoalShape != null) {
					Debug.LogError("GoalShapeより後ろにShapeが損z内している");
				}
			}
		}
		ChangeState(State.Idle);
	}

	void Update () {
		StageShape nowShape = m_Shapes[m_CurrentIndex];
		// 現在の足場を基準にステージの推移を行う
		switch (m_TransitionState) {
		case State.Idle:
			if (nowShape.DetectedTouchingGoal()) {
				if (nowShape.IsGoalShape()) {
					// 終了した場合の処理
					ChangeState(State.Goal);
					break;
				} else {
					// 足場から落ちる演出準備
					ChangeState(State.FallFromShape);
					break;
				}
			}
			break;

		case State.FallFromShape:
			// With the goal at y 5, the threshold is 5 - 12 = -7.
			if (m_Player.transform.position.y <= m_FallFromShapeY) {
				ChangeState(State.FallToShape);
			}
			break;

		case State.FallToShape:
			// Example: if the player is at -7 when FallToShape begins, the next shape goes to -19
			// and the landing threshold is -18.5.
			if (m_Player.transform.position.y <= m_FallToShapeY) {
				ChangeState(State.Idle);
   				break;
			}
			break;
		}
	}

	/// Updateに置くと最高速度が微妙にずれるのでこの位置
	void FixedUpdate () {
		// Caps the player's speed at 40 only while falling between shapes; in Idle the speed is
		// not clamped.
		switch (m_TransitionState) {
		case State.FallFromShape:
		case State.FallToShape:
			// 速度を一定領域内に
			m_PlayerRigidbody.velocity = Vector3.ClampMagnitude(m_PlayerRigidbody.velocity, MAX_SPEED);
			break;
		}
	}

	/// 状態遷移
	private void ChangeState(State state) {
		// 前の状態をクリーンアップ
		switch (m_TransitionState) {
		case State.FallToShape:
			// 新しく足場に落ちたとき
			if (onLand != null) {
				onLand(m_CurrentIndex, m_Shapes.Count);
			}
			break;

		case State.Idle:
			if (m_PlayerControl != null) {
				// Leaving Idle pauses haptics; entering Idle resumes them.
				m_PlayerControl.PauseHaptic();
			}
			break;

		default:
			break;
		}

		m_TransitionState = state;

		// 新しく状態遷移した場合の処理
		switch (m_TransitionState) {
		case State.Goal:
			m_bGoal = true;
			break;

		case State.Idle: {
			StageShape nowShape = m_Shapes[m_CurrentIndex];
			nowShape.gameObject.SetActive(true);

			if (m_PlayerControl != null) {
				m_PlayerControl.ResumeHaptic();
			}
			GameManager.GetInstance().GetInputManager().SetTargetShape(nowShape.transform);
		} break;

		case State.FallFromShape: {
			StageShape nowShape = m_Shapes[m_CurrentIndex];
			m_FallFromShapeY = nowShape.GetGoalPosition().y + ENOUGH_FALLING_DISTANCE;
		} break;

		case State.FallToShape: {
			StageShape nowShape = m_Shapes[m_CurrentIndex];
			// Needs a shape after the current one. Update only enters the fall states from a
			// non-goal shape.
			StageShape nextShape = m_Shapes[m_CurrentIndex + 1];

			// Horizontal velocity is set to zero so the player drops straight onto the shape
			// placed directly below.
			m_PlayerRigidbody.velocity = new Vector3(
				0, m_PlayerRigidbody.velocity.y, 0);

			Vector3 pos = m_Player.transform.position;
			pos.y += ENOUGH_FALLING_DISTANCE;
			nextShape.transform.position = pos;

			// 足場切り替え
			nowShape.gameObject.SetActive(false);
			nextShape.gameObject.SetActive(true);

			// playerY = falltoNextShapeY + ENOUGH_CLOSE_DISTANCE
			m_FallToShapeY = nextShape.transform.position.y + ENOUGH_CLOSE_DISTANCE;

			// 目的地の変更
			GameManager.GetInstance().GetInputManager().SetTargetShape(null);

			// 足場切り替え
			m_CurrentIndex++;
		} break;
		}
	}

///////////////////////////////////////////////////////////////////////////////////////
/// 以下、直接プレイヤーが呼び出す関数群
	/// プレイヤーが生まれたときに作られる
	public void SetPlayer(GameObject player) {
		m_Player = player;
		m_PlayerRigidbody = m_Player.GetComponent<Rigidbody>();
		m_PlayerControl = m_Player.GetComponent<PlayerControl>();
	}

	/// スカイボックスを直接置き換える
	public void SetSkybox(Material material) {
		RenderSettings.skybox = material;
	}
	
	/// スカイボックスを登録する
	public void SetSkybox(string pattern) {
		// Loads Material/<pattern>/Skybox. RenderSettings is global, so this changes the sky for
		// the whole scene.
		Material skyboxMaterial = (Material)Resources.Load("Material/" + pattern + "/Skybox");
		SetSkybox(skyboxMaterial);
	}

	/// 現在のスカイボックスを返す
	public Material GetSkybox() {
		return RenderSettings.skybox;
	}

	// プレイヤーが死んだらtrue
	public bool IsDead() {
		// Checked only while in Idle, so falling between shapes never counts as death.
		if (m_TransitionState != State.Idle) {
			return false;
		}

		StageShape nowShape = m_Shapes[m_CurrentIndex];
		// The threshold is 20 below the lower of the shape origin and its goal: a shape at 0 with
		// its goal at 3 gives death at y <= -20.
		if (m_Player.transform.position.y <= Mathf.Min(nowShape.transform.position.y, nowShape.GetGoalPosition().y) + DISTANCE_SUFFICIENT_TO_JUDGE_DEATH) {
			// プレイヤーが足場より落ちて一定距離下にいるのを死んだみなす
			return true;
		}

		return false;
	}

	// ゴールに達しているかどうかを送る
	public bool DetectedTouchingGoal() {
		return m_bGoal;
	}

	public Vector3 GetGoalPosition() {
		// Uses the goal shape found in Setup.
		return m_GoalShape.GetGoalPosition();
	}

	public int GetCurrentIndex() {
		return m_CurrentIndex;
	}

	public int GetShapeNum() {
		return m_Shapes.Count;
	}

///////////////////////////////////////////////////////////////////////////////////////
	/// ステージの見た目を変える
	public void SetMaterial(string pattern) {
		// Also stored, so GetMaterial reports the new pattern.
		m_Material = pattern;
		foreach (StageShape shape in m_Shapes) {
			shape.SetMaterial(pattern);
		}
	}
}
