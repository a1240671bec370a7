/*
 * Builds the achievement screen, which also works as a ball skin picker. Show first destroys the
 * cells from any earlier opening. It then refreshes and saves progress through UserDataUtil and
 * AchievementUtil, and creates one AchievementCell for each entry of
 * Constant.ACHIEVEMENT_DATA_LIST in a three-column grid, keyed by achievement id in m_CellMap.
 * Clicking a cleared cell makes its playerId the saved player and moves the highlight to it.
 * Clicking an uncleared cell opens the detail panel. Start loads the cell prefab from Resources,
 * and Show instantiates that prefab for every cell.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Shop : MonoBehaviour {
	/// <summary>
	/// Grid layout in anchored UI units: columns sit 210 apart and centred on x 0, and rows sit 210
	/// apart starting at y -250.
	/// </summary>
	static readonly float OFFSET_Y = -250f;
	static readonly float INTERVAL_X = 210f;
	static readonly float INTERVAL_Y = -210f;

	[SerializeField]
	RectTransform m_Content;

	[SerializeField]
	RectTransform m_Wrap;

	[SerializeField]
	Text m_Progress;

	[SerializeField]
	RectTransform m_Detail;

	[SerializeField]
	Image m_DetailImage;

	[SerializeField]
	Text m_DetailDescription;

	[SerializeField]
	Text m_DetailProgress;

	GameObject m_AchievementCell;

	/// <summary>
	/// Holds the cells by achievement id. It is rebuilt on every Show, and OnCellClick uses it to
	/// move the highlight.
	/// </summary>
	Dictionary<int, AchievementCell> m_CellMap = new Dictionary<int, AchievementCell>();

	/// <summary>
	/// Id of the highlighted achievement. Show sets it only when a cell's playerId matches the
	/// saved player, so otherwise it keeps its earlier value. OnCellClick treats 0 or less as no
	/// selection.
	/// </summary>
	int m_Selected;

	//
	// Public
	//
	public void Show() {
		// 一度全部消す
		foreach (KeyValuePair<int, AchievementCell> pair in m_CellMap) {
			Destroy(pair.Value.gameObject);
		}
		m_CellMap.Clear();
		UserDataUtil.UpdateConsecutiveDays();
		UserDataUtil.UpdateShopCheckedAt();
		// UpdateAchievement takes no id, so it runs once for each achievement still uncleared, and
		// not at all once every achievement is cleared. Save then stores the results before the
		// cells read them.
		foreach (Constant.AchievementData data in Constant.ACHIEVEMENT_DATA_LIST) {
			UserDataUtil.UserAchievement user = UserDataUtil.GetUserAchievement(data.id);
		    if (user.bClear) {
		        continue;
		    }
		    AchievementUtil.UpdateAchievement();
		}
		UserDataUtil.Save();
		int count = 0;
		// Starts at -270 and adds -210 for each new row, so the scroll content fits every row: 4
		// cells make 2 rows and a content height of 690.
		float height = -270f;
		int achieved = 0; // クリア済みのもの
		int exists = 0; // 存在自体しているもの
		foreach (Constant.AchievementData data in Constant.ACHIEVEMENT_DATA_LIST) {
			UserDataUtil.UserAchievement user = UserDataUtil.GetUserAchievement(data.id);
			int selected_player_id = UserDataUtil.GetPlayerId();
			if (count % 3 == 0) {
				height += INTERVAL_Y;
			}
			GameObject go = Instantiate(m_AchievementCell, m_Wrap.gameObject.transform);
			RectTransform tf = go.GetComponent<RectTransform>();
			// count 0, 1 and 2 give offset_x -1, 0 and 1, so x is -210, 0 and 210. count 4 sits at
			// x 0 on row 1, with y = 1 * -210 - 250 = -460.
			int offset_x = count % 3 - 1;
			float x = offset_x * INTERVAL_X;
			float y = (count / 3) * INTERVAL_Y + OFFSET_Y;
			tf.anchoredPosition = new Vector2(x, y);
			AchievementCell obj = go.GetComponent<AchievementCell>();
			// If more than one entry matches the saved player, m_Selected ends on the last one.
			bool selected = data.playerId == selected_player_id;
			obj.Setup(data.id, data.playerId, !user.bClear, selected, OnCellClick);
			if (selected) {
				m_Selected = data.id;
			}
			if (user.bClear) {
				achieved++;
			}
			m_CellMap[data.id] = obj;
			exists++;
			count++;
		}
		if (ViewHelper.IsMatchedIPhoneXScreenSize()) {
			height -= ViewHelper.IPHONE_X_BOTTOM_OFFSET_Y;
		}
		// Only the height changes; the content width is kept.
		m_Content.sizeDelta = new Vector2(m_Content.sizeDelta.x, Mathf.Abs(height));
		// Shown as cleared over total, e.g. 5/12.
		m_Progress.text = string.Format("{0}/{1}", achieved, exists);
		m_Detail.gameObject.SetActive(false);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Rebuilds the player from the saved id, so a skin picked in OnCellClick takes effect when the
	/// screen closes.
	/// </summary>
	public void OnBack() {
		GameManager.GetInstance().ReCreatePlayer(UserDataUtil.GetPlayerId());
		gameObject.SetActive(false);
	}

	//
	// Private
	//
	void Start() {
		// Loaded once here; Show instantiates this prefab for every cell.
		m_AchievementCell = Resources.Load("UI/AchievementCell") as GameObject;
		if (m_AchievementCell == null) {
			Debug.LogError("AchievementCell not found");
		}
		if (ViewHelper.IsMatchedIPhoneXScreenSize()) {
			ViewHelper.MoveRectTransform(m_Wrap.gameObject, 0, ViewHelper.IPHONE_X_TOP_OFFSET_Y);
		}
		// The screen starts hidden until Show is called.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Fills in and opens the detail panel for an uncleared achievement; a cleared one returns
	/// without showing it. The ball image is loaded from UI/Ball/ using the achievement's playerId.
	/// </summary>
	void ShowDetail(int achievementId) {
		if (AchievementUtil.IsCleared(achievementId)) {
			return;
		}
		Constant.AchievementData? data = Constant.GetAchievementData(achievementId);
		m_DetailDescription.text = AchievementUtil.GetDescription(achievementId);
		m_DetailProgress.text = AchievementUtil.GetProgress(achievementId);
		m_DetailImage.sprite = Resources.Load<Sprite>("UI/Ball/" + data.Value.playerId);
		m_Detail.gameObject.SetActive(true);
	}

	void OnCellClick(int achievementId) {
		Constant.AchievementData? data = Constant.GetAchievementData(achievementId);
		if (!data.HasValue) {
			return;
		}
		// For a cleared achievement, a second click on the highlighted cell closes the screen
		// through OnBack. Otherwise the old highlight is cleared, the new cell is highlighted and
		// its playerId is saved as the player.
		if (AchievementUtil.IsCleared(achievementId)) {
			// 設定して元に戻る
			if (m_Selected == achievementId) {
				OnBack();
				return;
			}
			if (m_Selected > 0) {
				m_CellMap[m_Selected].SetSelected(false);
			}
			m_CellMap[achievementId].SetSelected(true);
			m_Selected = achievementId;
			UserDataUtil.SetPlayerId(data.Value.playerId);
		} else {
			// まだ取ってないのはダイアログ出す
			ShowDetail(achievementId);
		}
	}

	public void OnDetailOkClick() {
		m_Detail.gameObject.SetActive(false);
	}
}
