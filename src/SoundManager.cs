using UnityEngine;

/// <summary>
/// Plays the numbered BGM and SE clips. One instance, on "SoundManageController", is kept across
/// scene loads; the volume settings are saved and loaded by GameSaveLoadManage under "sound" and
/// set from the System page's options.
/// </summary>
public class SoundManager : MonoBehaviour {

	/// <summary>
	/// Volume (0-1) and mute of the BGM and of the SE.
	/// </summary>
	public class SoundVolume {
		private float bgmVolume = 1.0f;
		private float seVolume = 1.0f;
		private bool bgmMute = false;
		private bool seMute = false;

		public float GetBgmVolume(){ return bgmVolume; }
		public void SetBgmVolume(float value){ bgmVolume = value; }
		public float GetSeVolume(){ return seVolume; }
		public void SetSeVolume(float value){ seVolume = value; }
		public bool GetBgmMute(){ return bgmMute; }
		public void SetBgmMute(bool value){ bgmMute = value; }
		public bool GetSeMute(){ return seMute; }
		public void SetSeMute(bool value){ seMute = value; }
	}

	public SoundVolume volume = new SoundVolume();

	private static SoundManager instance;
	private AudioSource bgmSource;
	private AudioSource seSource;

	public static SoundManager Instance {
		get {
			if(null == instance){
				instance = GameObject.Find("SoundManageController").gameObject.GetComponent<SoundManager>();
			}
			return instance;
		}
	}

	void Awake () {
		// シーンをまたいで一つだけ存続させる
		if(null != instance && this != instance){
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		seSource = gameObject.AddComponent<AudioSource>();
	}

	void Update () {
		ApplyVolume();
	}

	// 音量とミュートを反映
	private void ApplyVolume(){
		bgmSource.volume = volume.GetBgmVolume();
		bgmSource.mute = volume.GetBgmMute();
		seSource.volume = volume.GetSeVolume();
		seSource.mute = volume.GetSeMute();
	}

	public void PlayBGM(int index){
		ApplyVolume();
		bgmSource.Stop();
		bgmSource.clip = Resources.Load("Sound/BGM/bgm_" + index.ToString("D2"), typeof(AudioClip)) as AudioClip;
		bgmSource.Play();
	}

	public void StopBGM(){
		bgmSource.Stop();
	}

	public void PlaySE(int index){
		ApplyVolume();
		seSource.PlayOneShot(Resources.Load("Sound/SE/se_" + index.ToString("D2"), typeof(AudioClip)) as AudioClip);
	}
}
