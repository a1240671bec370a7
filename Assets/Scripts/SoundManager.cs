/*
 * Plays background music and sound effects through two AudioSources that Start adds to this
 * object, so calls made before Start find them unset. Each play call first stops whatever that
 * source was playing. A disabled source ignores play requests, and Update drives the BGM fade-out.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	private AudioSource bgm;
	private AudioSource se;
	private bool isFadeout;

	void Start () {
		bgm = gameObject.AddComponent<AudioSource>();
		se = gameObject.AddComponent<AudioSource>();
	}

	public void PlaySe(AudioClip clip, float volume = 1.0f) {
		if (!se.enabled) {
			return;
		}
		se.Stop();
		se.clip = clip;
		se.loop = false;
		se.volume = volume;
		se.Play();
	}

	public void PlayBgm(AudioClip clip, bool loop, float volume = 1.0f) {
		if (!bgm.enabled) {
			return;
		}
		bgm.Stop();
		isFadeout = false;
		bgm.clip = clip;
		bgm.loop = loop;
		bgm.volume = volume;
		bgm.Play();
	}

	public bool IsPlayingSameAudioClip(AudioClip clip) {
		return bgm.isPlaying && clip == bgm.clip;
	}

	/// <summary>
	/// Multiplies the current volume, so repeated calls compound: 0.5 applied twice leaves 0.25 of
	/// the starting volume.
	/// </summary>
	public void SetVolumeRate(float rate) {
		bgm.volume *= rate;
	}
	
	void Update() {
		if (isFadeout) {
			if (bgm.volume > 0.0f) {
				// Drops by 0.5 per second, so a volume of 1 fades out in about 2 s. PlayBgm
				// cancels the fade.
				bgm.volume -= Time.deltaTime * 0.5f;
			} else {
				bgm.Stop();
				isFadeout = false;
			}
		}
	}

	public void StopBgmWithFadeout() {
		isFadeout = true;
	}

	public void StopBgm() {
		bgm.Stop();
	}

	public void PauseBgm() {
		bgm.Pause();
	}

	public void ResumeBgm() {
		bgm.Play();
	}

	public void SetBgmEnabled(bool enabled) {
		bgm.enabled = enabled;
	}

	public void SetSeEnabled(bool enabled) {
		se.enabled = enabled;
	}
}
