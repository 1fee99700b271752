/*
 * Plays the game's music and sound effects through one AudioSource on an object that survives
 * scene loads. Effects are played only when the userData SFX setting allows, and music only when
 * the BGM setting allows. Because music and effects share the source, each effect method first
 * restores the volume, and the clear and fail jingles stop whatever music is playing. StopBgm or
 * SoundFadeOut sets a flag that Update reads every frame to fade the source out. Start must run
 * before any Play method, since it fills the userData and source references.
 */
using UnityEngine;

[System.Serializable]
public class sound : MonoBehaviour {

	// ----------------------------------------------------------
	// Bgm 과 Effect 음원 지정

	public AudioClip bgmLobby;
	public AudioClip bgmIngame;
	public AudioClip bgmResult;

	public AudioClip sfxBtnClick;
	public AudioClip sfxClockItem;
	public AudioClip sfxPointPress;
	public AudioClip sfxPaintPress;
	public AudioClip sfxTimer;
	public AudioClip sfxItemIconCreate;
	public AudioClip bgmClear;
	public AudioClip bgmFail;

	// Etc에 사용할 변수
	private userData userData;
	private AudioSource eq;
	public bool isFadeOut;
	private float timer;
	/// <summary>
	/// Volume that effect methods restore before each one-shot; PlayBgm writes the same 0.8 as a
	/// literal.
	/// </summary>
	private float volumeValue;
	public AudioClip sfxIncorrect;
	public AudioClip sfxClockIn;
	public AudioClip sfxGalleryOpen;
	// ----------------------------------------------------------


	// ----------------------------------------------------------
	// 최초 설정 함수

	public void Start () {
		DontDestroyOnLoad(gameObject);
		this.userData = 
			GameObject.Find("_var").GetComponent<userData>();
		eq = (AudioSource)GetComponent<AudioSource>();
		isFadeOut = false;
		timer = 0;
		volumeValue = 0.8f;
	}
	// ----------------------------------------------------------



	// ----------------------------------------------------------
	// 페이드 아웃 함수

	public void Update () {
		if(isFadeOut == true) {
			// The fade steps once per frame, not per second, so its length depends on frame rate:
			// from 0.8, 0.8 × 0.9^n first reaches 0.03 or less at n = 32 frames.
			eq.volume *= 0.9f;
			timer += Time.deltaTime;
			if(eq.volume <= 0.03f) {
				eq.Stop();
				print(timer);
				isFadeOut = false;
			}
		}
	}
	// ----------------------------------------------------------


	// ----------------------------------------------------------
	// Play 관련 함수

	public void PlaySfxBtnPoint() {
		// If a fade is running, this lifts the volume back to 0.8 while the flag stays set, so the
		// decay starts over from here.
		eq.volume = this.volumeValue;
		if(this.userData.IsSFX())
			eq.PlayOneShot(this.sfxPointPress);
	}

	public void PlaySfxGalleryOpen() {
		eq.volume = this.volumeValue;
		if(this.userData.IsSFX())
			eq.PlayOneShot(this.sfxGalleryOpen);
	}

	public void PlaySfxBtnPaint() {
		eq.volume = this.volumeValue;
		if(this.userData.IsSFX())
			eq.PlayOneShot(this.sfxPaintPress);
	}

	public void PlaySfxTimer() {
		eq.volume = this.volumeValue;
		if(this.userData.IsSFX())
			eq.PlayOneShot(this.sfxTimer);
	}

	public void PlaySfxItemIconCreate() {
		eq.volume = this.volumeValue;
		if(this.userData.IsSFX())
			eq.PlayOneShot(this.sfxItemIconCreate);
	}

	public void PlaySfxBtnClick() {
		eq.volume = this.volumeValue;
		if(this.userData.IsSFX())
			eq.PlayOneShot(this.sfxBtnClick);
	}

	public void PlaySfxClockItem() {
		eq.volume = this.volumeValue;
		if(this.userData.IsSFX())
			eq.PlayOneShot(this.sfxClockItem);
	}

	public void PlaySfxClockIn() {
		eq.volume = this.volumeValue;
		if(this.userData.IsSFX())
			eq.PlayOneShot(this.sfxClockIn);		
	}

	public void SoundFadeOut() {
		this.isFadeOut = true;
	}

	public void PlaySfxIncorrect() {
		eq.volume = this.volumeValue;
		if(this.userData.IsSFX())
			eq.PlayOneShot(this.sfxIncorrect);
	}

	public void PlaySfxClear() {
		// With effects off the jingle is skipped, and the current music and any fade carry on
		// untouched.
		if(this.userData.IsSFX()) {
			this.isFadeOut = false;
			eq.Stop();
			eq.volume = this.volumeValue;
			eq.PlayOneShot(this.bgmClear);
		}
	}

	public void PlaySfxFail() {
		if(this.userData.IsSFX()) {
			this.isFadeOut = false;
			eq.Stop();
			eq.volume = this.volumeValue;
			eq.PlayOneShot(this.bgmFail);
		}
	}

	public void PlayBgm(string typeString) {
		// A name outside the three cases leaves the previous clip assigned, so that track restarts
		// if BGM is on; with BGM off the music is only stopped.
		eq.Stop();
		switch(typeString) {
		case "lobby" :
			eq.clip = this.bgmLobby;
			break;
		case "ingame" :
			eq.clip = this.bgmIngame;
			break;
		case "result" :
			eq.clip = this.bgmResult;
			break;
		}
		if(this.userData.IsBGM()) {
			// Clearing the flag keeps a pending fade from decaying the new track.
			this.isFadeOut = false;
			eq.volume = 0.8f;
			eq.Play();
		}
	}

	public void StopBgm() {
		this.isFadeOut = true;
	}

	public bool IsPlaying() {
		return eq.isPlaying;
	}
	// ----------------------------------------------------------
}
