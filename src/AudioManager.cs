/*
 * Loads every clip under Resources/Sounds/Bgm and Resources/Sounds/Se into dictionaries keyed by
 * clip name, then plays them by name through the four AudioSources set in the inspector. At Start,
 * volumes are switched fully on or off from the player's BGM and SE settings. BGM changes go
 * through a fade: PlayBGM with a different name stores that name and raises the fade flag, Update
 * lowers the volume every frame until it reaches zero, and then it restores the saved volume and
 * starts the stored track. The trance source takes its volume from the BGM source whenever it
 * starts.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

/// <summary>
/// サウンド管理
/// BGM・SEの管理・再生を行う
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
	/// <summary>
	/// Rates are in volume units per second, so a fade from 1.0 takes about 1.1 s at 0.9 and about
	/// 3.3 s at 0.3.
	/// </summary>
	public const float BGM_FADE_SPEED_RATE_HIGH = 0.9f;
	public const float BGM_FADE_SPEED_RATE_LOW = 0.3f;

	// 次に再生するBGMの名前
	// BGMのフェードアウトが完了したら次のBGMを再生するために使用する
	private string _nextBGMName;

	// BGMのフェードアウトのフラグ
	private bool _isFadeOut;

	// アタッチ先のAudioSourceのキャッシュ
	public AudioSource AttachBGMSource;
	/// <summary>
	/// The SE source is shared by every PlaySE call; the player's own SE use a separate source
	/// whose volume follows the SE setting.
	/// </summary>
	public AudioSource AttachSESource;
	public AudioSource AttachTransSource;
	public AudioSource AttachPlayerSESource;

	// BGMの音をAudioClipに
	private Dictionary<string, AudioClip> _bgmDic;
	// SEの音をAudioClipに
	private Dictionary<string, AudioClip> _seDic;

	// BGMフェードアウトのスピード計算に使うレート
	private float _bgmFadeSpeedRate = BGM_FADE_SPEED_RATE_HIGH;

	// 設定中のBGM音量（フェードアウト後に戻す値）
	private float _bgmVolume = 1.0f;

	private void Awake()
	{
		// A second copy removes only this component, not its game object as the other managers do.
		if (this != SingletonMonoBehaviour<AudioManager>.Instance)
		{
			Destroy(this);
			return;
		}

		// Applies only to the surviving instance, because the duplicate check above returns first.
		DontDestroyOnLoad(this.gameObject);

		// BGMとSEのDictionaryを初期化
		this._bgmDic = new Dictionary<string, AudioClip>();
		this._seDic = new Dictionary<string, AudioClip>();

		// プロジェクト内にある全てのBGMとSEを読み込んでDictionaryに格納
		var bgmClipArray = Resources.LoadAll("Sounds/Bgm");
		// Each loop casts every loaded asset to AudioClip, so these folders must contain only
		// audio clips.
		var seClipArray = Resources.LoadAll("Sounds/Se");
		foreach (AudioClip bgm in bgmClipArray)
		{
			// Clips with the same name overwrite one another, so the last one loaded wins.
			this._bgmDic[bgm.name] = bgm;
		}
		foreach (AudioClip se in seClipArray)
		{
			this._seDic[se.name] = se;
		}
	}

	void Start () {
		// The stored config value must be a bool, or this cast throws.
		if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_BGM))
		{
			AttachBGMSource.volume = 1.0f;
			AttachTransSource.volume = 1.0f;
		}
		else
		{
			AttachBGMSource.volume = 0.0f;
			AttachTransSource.volume = 0.0f;
		}
		// Saved so that the end of a fade can put the BGM back to this level.
		_bgmVolume = AttachBGMSource.volume;
		
		if((bool)PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_SE))
		{
			AttachPlayerSESource.volume = 1.0f;
			AttachSESource.volume = 1.0f;
		}
		else 
		{
			AttachPlayerSESource.volume = 0.0f;
			AttachSESource.volume = 0.0f;
		}
	}
	
	/// <summary>
	/// SEを鳴らす
	/// </summary>
	/// <param name="seName">鳴らすSEの名前</param>
	/// <param name="delay">SEを鳴らすディレイ</param>
	public void PlaySE(string seName, float delay = 0f)
	{
		// Unknown names are logged and ignored rather than throwing later in the coroutine.
		if (!this._seDic.ContainsKey(seName))
		{
			Debug.Log(seName + "という名前のSEがありません");
			return;
		}
		// Each call keeps its own name, so a second call before the delay ends doesn't replace it.
		this.StartCoroutine(this.DelayPlaySE(seName, delay));
	}
	private IEnumerator DelayPlaySE(string seName, float delay)
	{
		yield return new WaitForSeconds(delay);
		// PlayOneShot layers sounds on the one source, so overlapping effects don't cut each other
		// off.
		this.AttachSESource.PlayOneShot(this._seDic[seName]);
	}

	/// <summary>
	/// SEを止める
	/// </summary>
	public void StopSE()
	{
		// Stop also cuts off every one-shot still sounding on this source.
		if (this.AttachSESource.isPlaying)
		{
			this.AttachSESource.Stop();
		}
	}

	/// <summary>
	/// BGMを再生
	/// 現在再生中のBGMと違う名前が指定された場合は
	/// フェードアウト開始
	/// </summary>
	/// <param name="bgmName">再生するBGMの名前</param>
	public void PlayBGM(string bgmName, float fadeSpeedRate = BGM_FADE_SPEED_RATE_HIGH)
	{
		
		if (!this._bgmDic.ContainsKey(bgmName))
		{
			Debug.Log(bgmName + "という名前のBGMがありません");
			return;
		}

		// When nothing is playing, the track starts at once with no fade and any queued name is
		// cleared.
		if (!this.AttachBGMSource.isPlaying)
		{
			this._nextBGMName = string.Empty;
			this.AttachBGMSource.clip = this._bgmDic[bgmName];
			this.AttachBGMSource.Play();
		}
		else if (this.AttachBGMSource.clip.name != bgmName)
		{
			// Reached only when a different track is playing; asking for the track that is already
			// playing does nothing.
			this._nextBGMName = bgmName;
			this.FadeOutBGM(fadeSpeedRate);
		}
	}

	/// <summary>
	/// BGMのフェードアウトを開始
	/// </summary>
	public void FadeOutBGM(float fadeSpeedRate = BGM_FADE_SPEED_RATE_LOW)
	{
		// Only sets state for Update to act on, and it leaves _nextBGMName as it is, so a name
		// queued earlier still plays after this fade.
		this._bgmFadeSpeedRate = fadeSpeedRate;
		this._isFadeOut = true;

	}

	/// <summary>
	/// トランスの再生
	/// </summary>
	public void PlayTransBGM(float pitch)
	{
		
		if (!this.AttachTransSource.isPlaying)
		{
			// Copies the BGM volume each time it starts, so the trance source follows the BGM
			// setting.
			this.AttachTransSource.volume = this.AttachBGMSource.volume;
			this.AttachTransSource.pitch = pitch;
			this.AttachTransSource.Play();
		}
	}
	
	/// <summary>
	/// トランスの停止
	/// </summary>
	public void StopTransBGM()
	{
		if (this.AttachTransSource.isPlaying)
		{
			this.AttachTransSource.Stop();
		}
	}

	void Update()
	{
		// フェードアウトフラグがオフなら何もしない
		if (!this._isFadeOut) return;

		// 音量を下げて0以下になったら音を止める
		this.AttachBGMSource.volume -= Time.deltaTime * this._bgmFadeSpeedRate;
		// With a rate of 0.9 and a 0.016 s frame, the volume drops by 0.0144 per frame, so a fade
		// from 1.0 lasts about 70 frames.
		if (this.AttachBGMSource.volume <= 0)
		{
			this.AttachBGMSource.Stop();
			// Volume is reset to the set BGM volume before any queued track starts.
			this.AttachBGMSource.volume = this._bgmVolume;
			this._isFadeOut = false;
			// 次に再生するBGMが指定されているなら
			if (!string.IsNullOrEmpty(this._nextBGMName))
			{
				// The source is stopped by now, so PlayBGM takes its not-playing branch, starts
				// the track at once and clears the queued name.
				this.PlayBGM(this._nextBGMName, BGM_FADE_SPEED_RATE_HIGH);
			}
		}
	}
	
	//SEとBGMボリュームの調整
	public void ChangeVolume(float BGMVolume , float SEVolume)
	{
		AttachTransSource.volume = BGMVolume;
		AttachBGMSource.volume = BGMVolume;
		// Updating the saved level makes later fades restore to the new value.
		_bgmVolume = BGMVolume;
		AttachSESource.volume = SEVolume;
		AttachPlayerSESource.volume = SEVolume;
	}

	//BGMボリュームの調整
	public void ChangeBgmVolume(float BGMVolume)
	{
		AttachTransSource.volume = BGMVolume;
		AttachBGMSource.volume = BGMVolume;
		_bgmVolume = BGMVolume;
	}

	//SEボリュームの調整
	public void ChangeSeVolume(float SEVolume)
	{
		AttachSESource.volume = SEVolume;
		AttachPlayerSESource.volume = SEVolume;
	}
}
