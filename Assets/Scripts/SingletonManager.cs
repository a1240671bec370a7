/*
 * Keeps one manager object alive across scenes. The first instance to wake persists, creates a
 * ReviewManager, adds a SoundManager to itself and initializes the Android API. Later copies
 * destroy themselves. The static properties stay null until that first Awake.
 */
using UnityEngine;

public class SingletonManager : MonoBehaviour {
	static SoundManager s_SoundManager;
	static ReviewManager s_ReviewManager;

	private static SingletonManager s_Instance = null;

	public static SoundManager SoundManagerInstance {
		get {
			return s_SoundManager;
		}
	}
	public static ReviewManager ReviewManagerInstance {
		get {
			return s_ReviewManager;
		}
	}

	//
	// Private
	//
	void Awake() {
		if (s_Instance != null) {
			Destroy(gameObject);
		} else {
			s_Instance = this;
			DontDestroyOnLoad(gameObject);
			
			// マネージャ
			s_ReviewManager = new ReviewManager();

	    	// シーン遷移しても破棄されないオブジェクト
			s_SoundManager = gameObject.AddComponent<SoundManager>();

			// The object that the Android side sends its messages to.
			Module.InitAndroidCustomAPI();
		}

	}

	void Start () {
	}
	
	void Update () {
	}

	void OnApplicationPause(bool pauseStatus) {
	}
}
