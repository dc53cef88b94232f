/*
 * Plays background music, sound effects and voices from clip arrays set on this component. Other
 * code reaches it through the static Instance lookup. Awake builds one music source on a child
 * object, plus sixteen effect sources and sixteen voice sources on this object. Update then pushes
 * the mute flags and volume settings onto those sources each frame and handles custom loop points.
 * PlayBGM swaps the clip and fades it in, while PlaySE and PlayVoice use the first idle source.
 */
using UnityEngine;

/// <summary> サウンド管理クラス </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Holds per-channel volumes from 0 to 1 and mute flags; the constructor calls Init, which
    /// overrides the field initializers, so music starts at 0.8.
    /// </summary>
    [System.Serializable]
    public class SoundVolume
    {
        public float	BGM = 1.0f;
		public float	Voice = 1.0f;
		public float	SE = 1.0f;
		
		public bool		BGMMute;
		public bool		VoiceMute;
		public bool		SEMute;
	
		public SoundVolume(){
			Init();
		}
		
		public void Init(){
			BGM = 0.8f;
			Voice = 1.0f;
			SE = 1.0f;
			
			BGMMute = false;
			VoiceMute = false;
			SEMute = false;
		}
	}
	
	[System.Serializable]
	public class BGMData {
		public AudioClip _BGM;
		public bool _bLoop;
		/// <summary>
		/// An end time of 0 stands for the clip end; Update replaces it with the clip length the
		/// first time this track plays.
		/// </summary>
		public float _fLoopStartTime;
		public float _fLoopEndTime;
	}

    private AudioSource			BGMsource;
	/// <summary>
	/// Index into _BGM of the current track, set by PlayBGM and read by Update for its loop points.
	/// </summary>
	private int					_iBGMIndex;
	public BGMData[]			_BGM;
	public AudioClip[]			SE;
	public AudioClip[]			Voice;
	
	public SoundVolume			volume = new SoundVolume();

    private AudioSource[] SEsources = new AudioSource[16];

    private AudioSource[] VoiceSources = new AudioSource[16];
	
	private const float DEFAULT_FADE_IN_TIME = 1.5f;
	private const float DEFAULT_FADE_OUT_TIME = 0.0f;
	
	private float m_fFadeoutTime;
	
	public string	text;
	
	/// <summary>
	/// Setting bChange makes the next Update seek the music to fTime once and then clear the flag.
	/// </summary>
	public float fTime;
	public bool bChange;
	
	protected static SoundManager instance;
	
    public static SoundManager Instance
    {
        get
        {
            // The result of the scene search is cached; when no SoundManager exists, a warning is
            // logged and null is returned.
            if (instance == null)
            {
                instance = (SoundManager)FindObjectOfType(typeof(SoundManager));

                if (instance == null)
				{
					Debug.LogWarning("SoundManager Instance Error");
				}
            }
            return instance;
        }
    }

    void Awake()
    {
		volume.Init();

        // シーンが変わっても破棄しない
        if (GameObject.FindGameObjectsWithTag("SoundManager").Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }

        // BGMSourceは子ゲームオブジェクトに追加する
        BGMsource = new AudioSource();
        GameObject ptr = new GameObject();
        ptr.transform.parent = transform;
        BGMsource = ptr.AddComponent<AudioSource>();
        BGMsource.loop = true;

        for (int i = 0; i < SEsources.Length; i++)
        {
            SEsources[i] = gameObject.AddComponent<AudioSource>();
        }

        for (int i = 0; i < VoiceSources.Length; i++)
        {
            VoiceSources[i] = gameObject.AddComponent<AudioSource>();
        }
    }

    void Update()
    {
		BGMsource.mute = volume.BGMMute;
		foreach(AudioSource se in SEsources){
			se.mute = volume.SEMute;
		}
		foreach(AudioSource voice in VoiceSources){
			voice.mute = volume.VoiceMute;
		}
		
		// 最終目標値を毎フレーム設定（フェードイン中はTweenに任せる）
		TweenVolume twBGM = BGMsource.GetComponent<TweenVolume>();
		if( twBGM == null || twBGM.enabled == false ) {
			BGMsource.volume = volume.BGM;
		}
		
		// Voice volumes are refreshed every frame, whereas effect volumes are fixed when PlaySE
		// starts each sound.
		foreach(AudioSource voice in VoiceSources){
			voice.volume = volume.Voice;
		}
		
		if( bChange ) {
			bChange = false;
			BGMsource.time = fTime;
		}
		
		text = string.Empty;
		if( BGMsource.isPlaying ) {
			text += BGMsource.time + " / " + BGMsource.clip.length;
			
			// Loop points are applied by seeking. With start 10 and end 0 on a 120 s clip, the end
			// becomes 120, and reaching 120 s seeks back to 10.
			if( _BGM[_iBGMIndex]._bLoop ) {
				if( _BGM[_iBGMIndex]._fLoopEndTime == 0.0f ) {
					_BGM[_iBGMIndex]._fLoopEndTime = BGMsource.clip.length;
				}
				if( BGMsource.time >= _BGM[_iBGMIndex]._fLoopEndTime ) {
					BGMsource.time = _BGM[_iBGMIndex]._fLoopStartTime;
				}
			}
		}
    }

	/// <summary> 引数indexに応じたBGMを再生する</summary>
	public void PlayBGM(int index, float fFadeTime = DEFAULT_FADE_IN_TIME)
    {
        if (index < 0 || _BGM.Length <= index) return;

		// Requesting the track that is already loaded does nothing, so it does not restart.
		if( BGMsource.clip == _BGM[index]._BGM ) {
			return;
		}
		
		FadeoutBGM();
		
		_iBGMIndex = index;
		
		ChangePitchBGM();
		
        BGMsource.clip = _BGM[index]._BGM;
		BGMsource.loop = _BGM[index]._bLoop;
		
		BGMsource.time = 0.0f;
		// The music starts silent, and the tween raises it to volume.BGM over fFadeTime; Update
		// leaves the volume alone while that tween is enabled.
		BGMsource.volume = 0.0f;
		
		Util.UITweenerPreBegin(TweenVolume.Begin(BGMsource.gameObject, fFadeTime, volume.BGM));
		
        BGMsource.Play();
    }
	
	/// <summary> BGMを停止 </summary>
    void StopBGM()
    {
        BGMsource.Stop();
        BGMsource.clip = null;
		Debug.Log("BGMStop");
    }

	/// <summary> BGMをフェードアウト </summary>
    public void FadeoutBGM(float fFadeTime = DEFAULT_FADE_OUT_TIME)
    {
		StopBGM();
    }
	
	/// <summary> BGMの再生速度を変更する </summary>
	public void ChangePitchBGM(float fPitch = 1.0f){
	}
	
	/// <summary> SEを再生 0.0 ~ 1.0 </summary>
	public void PlaySE(int index, float fRate) {
        if (index < 0 || SE.Length <= index) return;

        foreach (AudioSource _as in SEsources)
        {
            // The first idle source of the sixteen takes the clip, and if all are busy the sound
            // is dropped. Volume is fRate times the setting, for example 0.5 × 1.0 = 0.5.
            if (!_as.isPlaying)
            {
                _as.clip = SE[index];
                _as.volume = fRate * volume.SE;
                _as.Play();
                return;
            }
        }
    }

	/// <summary> SEを停止 </summary>
	public void StopSE() {
        foreach (AudioSource _as in SEsources)
        {
            _as.Stop();
            _as.clip = null;
        }
    }
	
	/// <summary> ボイスを再生 </summary>
	public void PlayVoice(int index) {
        if (index < 0 || Voice.Length <= index) return;

        foreach (AudioSource _as in VoiceSources)
        {
            // Same first-idle choice as PlaySE; the volume comes from Update instead.
            if (!_as.isPlaying)
            {
                _as.clip = Voice[index];
                _as.Play();
                return;
            }
        }
    }

	/// <summary> ボイスを停止 </summary>
	public void StopVoice() {
        foreach (AudioSource _as in VoiceSources)
        {
            _as.Stop();
            _as.clip = null;
        }
    }
}
