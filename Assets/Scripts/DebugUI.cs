/*
 * Debug panel that edits the live skybox colours, stage and background patterns, level, crystals,
 * achievements and ad state, mostly by calling into GameManager and UserDataUtil. Start wires the
 * input listeners, fills the level list and hides the panel. Show then copies the current skybox
 * colours, stage pattern and saved level into the controls before making the panel visible. Level,
 * reset and reboot actions reload the GameMain scene, so their effects show through GameManager's
 * Awake and Start in the new scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DebugUI : MonoBehaviour
{
	[SerializeField] private InputField m_UpBgColorInputField;
	[SerializeField] private InputField m_DownBgColorInputField;
	[SerializeField] private Dropdown m_BgPatternList;
	[SerializeField] private Dropdown m_StagePatternList;
	[SerializeField] private Dropdown m_LevelList;

	/// <summary>
	/// Built lazily on the first valid colour edit as a copy of the current skybox, then reused, so
	/// later edits pile up on the same copy.
	/// </summary>
	private Material m_BgMaterial = null;
	private Material m_StageMaterial = null;
	
	void Start()
	{
		m_UpBgColorInputField.onEndEdit.AddListener(OnUpBgColorEditEnd);
		m_DownBgColorInputField.onEndEdit.AddListener(OnDownBgColorEditEnd);
		m_BgPatternList.onValueChanged.AddListener(OnBgPatternChanged);
		m_StagePatternList.onValueChanged.AddListener(OnStagePatternChanged);

		// One option per level from MIN_LEVEL to MAX_LEVEL inclusive; the option text is the level
		// number, which OnLevel parses back.
		for(int i = Constant.MIN_LEVEL; i <= Constant.MAX_LEVEL; ++i)
		{
			m_LevelList.options.Add(new Dropdown.OptionData(string.Empty+i));
		}
		
		// The panel starts hidden and only appears through Show.
		gameObject.SetActive(false);
	}

	public void Show()
	{
		Material skyboxMaterial = GameManager.GetInstance().GetSkybox();
		// ToHtmlStringRGB writes six hex digits with no '#', e.g. "FF8800", which is why
		// SetBgColor adds the '#' back.
		m_UpBgColorInputField.text   = ColorUtility.ToHtmlStringRGB(skyboxMaterial.GetColor("_Color1"));
		m_DownBgColorInputField.text = ColorUtility.ToHtmlStringRGB(skyboxMaterial.GetColor("_Color2"));

		string stageMaterialName = GameManager.GetInstance().GetStageMaterial();
		int n = 0;
		// Finds the option whose text matches the stage's material name and selects that index in
		// both dropdowns; if none matches, both keep their current values. Assigning a different
		// value to a Dropdown raises onValueChanged, so the listeners apply the pattern again.
		foreach(Dropdown.OptionData optionData in m_StagePatternList.options)
		{
			if(optionData.text == stageMaterialName)
			{
				m_StagePatternList.value = n;
				m_BgPatternList.value = n;
				break;
			}
			++n;
		}

		// The index is level minus one, so level 5 selects option 4; this matches the options only
		// while MIN_LEVEL is 1.
		m_LevelList.value = UserDataUtil.GetCurrentLevel()-1;

		gameObject.SetActive(true);
	}
	public void OnClose()
	{
		gameObject.SetActive(false);
	}

	public void OnUpBgColorEditEnd(string value)
	{		
       SetBgColor("_Color1", value);
    }

	public void OnDownBgColorEditEnd(string value)
	{
		SetBgColor("_Color2", value);
	}

	public void OnBgPatternChanged(int value)
	{
		// The pattern name is read from the stage list's options, so both dropdowns must hold the
		// same option texts in the same order.
		string key = m_StagePatternList.options[value].text;
		GameManager.GetInstance().SetSkybox(key);
		GameManager.GetInstance().GetHud().SetProgressColor(key);
	}

	public void OnStagePatternChanged(int value)
	{
		string key = m_StagePatternList.options[value].text;
		GameManager.GetInstance().SetStageMaterial(key);
	}

	private void SetBgColor(string key, string colorCode)
	{
		// "FF8800" becomes "#FF8800"; TryParseHtmlString reads hex only with the leading '#'.
		if(!colorCode.StartsWith("#"))
		{
			colorCode = "#" + colorCode;
		}

		Color color;
		// Text that does not parse leaves the material and skybox unchanged.
		if(!ColorUtility.TryParseHtmlString(colorCode, out color))
		{
			return;
		}
		
		if(m_BgMaterial == null)
		{
			m_BgMaterial = new Material(GameManager.GetInstance().GetSkybox());
		}
		m_BgMaterial.SetColor(key, color);

		GameManager.GetInstance().SetSkybox(m_BgMaterial);	
	}

	public void OnNoAds()
	{
		if(!VoodooSauce.IsPremium())
		{
			VoodooSauce.EnablePremium();
		}
		VoodooSauce.HideBanner();
        VoodooSauce.HideCrossPromo();
	}

	public void OnAddCrystal()
	{
		// Adds 100 to the stored crystal count and shows the new total on the HUD.
		int crystalNum = UserDataUtil.GetCrystalNum();
		crystalNum += 100;
		UserDataUtil.SetCrystalNum(crystalNum);
		GameManager.GetInstance().GetHud().SetCrystalNum(crystalNum);
	}

	public void OnDisableUI()
	{
		GameManager.GetInstance().HideUI();
		VoodooSauce.HideBanner();
		VoodooSauce.HideCrossPromo();
	}

	public void OnReboot()
	{
		SceneManager.LoadScene("GameMain");
	}

	public void OnUnlock()
	{
		foreach(Constant.AchievementData data in Constant.ACHIEVEMENT_DATA_LIST)
		{
			UserDataUtil.UserAchievement userAchievement = UserDataUtil.GetUserAchievement(data.id);
			// Achievements that are already cleared keep their first clear time; only uncleared
			// ones are stamped with the current time.
			if(!userAchievement.bClear)
			{
				userAchievement.bClear = true;
				userAchievement.clearedAt = UserDataUtil.UnixTimestamp();
			}
		}
		UserDataUtil.Save();
	}

	public void OnResetAll()
	{
		UserDataUtil.ResetAll();
		UserDataUtil.Save();
		SceneManager.LoadScene("GameMain");
	}

	public void OnLevel()
	{
		// The selected option's text is parsed back to a level, and it is only applied inside
		// MIN_LEVEL..MAX_LEVEL.
		int level = int.Parse(m_LevelList.options[m_LevelList.value].text);
		if(Constant.MIN_LEVEL <= level && level <= Constant.MAX_LEVEL)
		{
			// Saved before the scene reload, whose Awake loads the saved data again.
			UserDataUtil.SetCurrentLevel(level);
			UserDataUtil.Save();
			SceneManager.LoadScene("GameMain");
		}
	}
}
