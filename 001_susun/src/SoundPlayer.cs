/*
 * Plays music and effects through one persistent object holding one BGM SoundChannel and a pool of
 * effect channels, created as child objects in Awake. Effect clips are loaded synchronously from
 * Resources/Audio and cached by ID, while music is loaded asynchronously whenever the requested
 * track changes. Both volumes are clamped to 0–1 and saved to PlayerPrefs on every set. Awake
 * reloads them after the channels exist, so the setters reach live channels. Callers go through
 * instance, which creates the object on first use if none exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static AppDefines;

public class SoundPlayer : MonoBehaviour
{
	public const float maxVolume = 1f;
	public const float minVolume = 0f;

	private static SoundPlayer _instance = null;
	/// <summary>
	/// AddComponent runs Awake on the new object, which also assigns _instance; an instance placed
	/// in a scene assigns itself in its own Awake.
	/// </summary>
	public static SoundPlayer instance {
		get {
			if (_instance == null) {
				GameObject soundPlayerObj = new GameObject("SoundPlayer");
				_instance = soundPlayerObj.AddComponent<SoundPlayer>();
			}
			
			return _instance;
		}
	}
	
	private Transform thisTransform;
	
	private SoundChannel BGMChannel;
	private float volumeBGM_ = 1f; //BGM 볼륨조절 -> 1(max)~0(min)
	/// <summary>
	/// Clamps first, so 1.5 becomes 1 and -0.2 becomes 0, then persists the value and applies it to
	/// the BGM channel once that channel exists.
	/// </summary>
	public float volumeBGM
	{
		set{
			if (value > maxVolume)
				value = maxVolume;
			
			if (value < minVolume)
				value = minVolume;
			volumeBGM_ = value;
			
			PlayerPrefs.SetFloat("BGMVolumeSetting", volumeBGM_);
			if (null != BGMChannel)
				BGMChannel.SetVolume(volumeBGM_);
		}
		get{
			return volumeBGM_;
		}
	}
	
	[SerializeField] private int channelEFSCount = 11;										// EFS 채널수
	private Dictionary<string, AudioClip> soundEFSResources = new Dictionary<string, AudioClip>();	// Resources에 저장된 EFS SoundList
	private List<SoundChannel> EFSChannels = new List<SoundChannel>();						// EFS SoundChannelList
	private float volumeEFS_ = 1f; //EFS 볼륨조절 -> 1(max)~0(min)
	/// <summary>
	/// Same clamp with literal bounds; the value is pushed to every effect channel, including ones
	/// already playing.
	/// </summary>
	public float volumeEFS
	{
		set{
			if (1f < value)
				value = 1f;
			
			if (0f > value)
				value = 0f;
			volumeEFS_ = value;
			
			PlayerPrefs.SetFloat("EFSVolumeSetting", volumeEFS_);
			
			int i = 0;
			for (int MAX = EFSChannels.Count; i < MAX; ++i) {
				EFSChannels[i].SetVolume(volumeEFS_);
			}
		}
		get{
			return volumeEFS_;
		}
	}


	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
		
		thisTransform = transform;
		// Channels must exist before the volume setters run below, or the loaded volumes would not
		// reach them; missing keys default to full volume.
		CreateSoundChannels();

		// BGM 볼륨 로드
		if (!PlayerPrefs.HasKey("BGMVolumeSetting")) 
		{
			PlayerPrefs.SetFloat("BGMVolumeSetting", 1.0f);
		}
		volumeBGM = PlayerPrefs.GetFloat("BGMVolumeSetting");

		// EFS 볼륨 로드
		if (!PlayerPrefs.HasKey("EFSVolumeSetting")) 
		{
			PlayerPrefs.SetFloat("EFSVolumeSetting", 1.0f);
		}
		volumeEFS = PlayerPrefs.GetFloat("EFSVolumeSetting");
	}
	
	// 갯수에 맞게 SoundChannel 생성
	void CreateSoundChannels()
	{
		GameObject channelObj = new GameObject();
		channelObj.name = "BGM Channel";
		channelObj.transform.parent = thisTransform;
		BGMChannel = channelObj.AddComponent<SoundChannel>();
		
		// A zero or negative serialized count is raised to 1, so the effect pool always has a
		// channel.
		if (0 >= channelEFSCount)
			channelEFSCount = 1;
		
		for (int i = 0; i < channelEFSCount; ++i) {
			channelObj = new GameObject();
			channelObj.name = string.Format("EFS Channel {0}", i);
			channelObj.transform.parent = thisTransform;
			SoundChannel newEFSChannel = channelObj.AddComponent<SoundChannel>();
			EFSChannels.Add(newEFSChannel);
		}
	}
	
	// 지정된 채널에서 지정된 SoundClip을 재생한다.
	void Play(SoundChannel _targetChannel, AudioClip _targetClip, bool _loop, float _volume, AppDefines.DelegateSoundEventListener _stopCallback)
	{
		_targetChannel.SetAudioClip(_targetClip);
		_targetChannel.SetLoop(_loop);
		_targetChannel.SetVolume(_volume);
		_targetChannel.SetStopCallback(_stopCallback);
		_targetChannel.Play();
	}


	/* 배경음
	 */
	// Capsa_Lobby_VER02
	public void PlayBGM()
	{
		// BGM 볼륨 적용
		if (null != BGMChannel)
		{
			BGMChannel.SetVolume(volumeBGM_);
		}
		PlayBGM("Capsa_Lobby_VER02");
	}
	public void PlayBGM(string _targetID, AppDefines.DelegateSoundEventListener _stopCallback = null)
	{
		// If the same track is requested, it is restarted only when it is not playing, and nothing
		// is reloaded.
		if (BGMChannel.GetClipName().Equals(_targetID)) {
			if (!BGMChannel.IsPlaying()) {
				BGMChannel.SetStopCallback(_stopCallback);
				BGMChannel.Play();
			}
			return;
		}
		BGMChannel.Stop();
		// Stopping first silences the old track during the async load; if the load fails, the
		// channel stays stopped.
		StartCoroutine(PlayBGMProcess(_targetID, _stopCallback));
	}
	IEnumerator PlayBGMProcess(string _targetID, AppDefines.DelegateSoundEventListener _stopCallback)
	{
		ResourceRequest req = Resources.LoadAsync(string.Format("{0}/{1}", "Audio", _targetID));
		yield return req;
		if (null != req.asset)
		{
			// Music always loops and uses the stored volumeBGM, not any faded level.
			BGMChannel.Stop();
			BGMChannel.RemoveAudioClip();
			Play(BGMChannel, req.asset as AudioClip, true, volumeBGM, _stopCallback);
		} else {
			GOSLog.LogError(string.Format("PlayBGMProcess :: Can not found AudioClip by {0}", _targetID));
		}
	}
	public void ReplayBGM(bool _fadeIn=false)
	{
		BGMChannel.Replay();
		if (_fadeIn) {
			// Starting from 0 makes the fade rise from silence.
			fadeVolume = 0f;
			StartCoroutine(FadeInBGM());
		}
	}
	WaitForSeconds fadeWaitTerm = new WaitForSeconds(0.1f);
	float fadeVolume = 0f;
	IEnumerator FadeInBGM(){
		// Adds a tenth of the target every 0.1 s: with volumeBGM 0.8, ten steps of 0.08 take about
		// one second. The final set corrects float drift.
		while (volumeBGM > fadeVolume)
		{
			fadeVolume += volumeBGM * 0.1f;
			if (null != BGMChannel) BGMChannel.SetVolume(fadeVolume);
			yield return fadeWaitTerm;
		}
		if (null != BGMChannel) BGMChannel.SetVolume(volumeBGM);
	}
	IEnumerator FadeOutBGM(){
		// Lowers the volume by a fixed 0.1 every 0.1 s, so from 0.5 it takes about five steps.
		while (0f < fadeVolume)
		{
			fadeVolume -= 0.1f;
			if (null != BGMChannel) BGMChannel.SetVolume(fadeVolume);
			yield return fadeWaitTerm;
		}
	}
	public void PauseBGM()
	{
		BGMChannel.Pause();
	}
	
	public void ResumeBGM()
	{
		BGMChannel.Resume();
	}
	
	public void StopBGM()
	{
		BGMChannel.Stop();
	}

	public bool IsPlayingBGM()
	{
		return BGMChannel.IsPlaying();
	}

	public string GetCurrentBGMClipName()
	{
		return BGMChannel.GetClipName();
	}



	/* 이펙트
	 */
	private SoundChannel SelectAvailableEFSChannel()
	{
		// Returns the first idle channel in list order, or null when all are busy; callers then
		// drop the sound.
		int i = 0;
		for (int MAX = EFSChannels.Count; i < MAX; ++i) {
			if (!EFSChannels[i].IsPlaying()) {
				return EFSChannels[i];
			}
		}
		
		return null;
	}

	/// <summary>
	/// True only when a channel is playing this clip and is flagged exclusive, so non-exclusive
	/// copies never block a new play.
	/// </summary>
	private bool ContainsExclusiveClipEFSChannel(string _targetClipName)
	{
		int i = 0;
		for (int MAX = EFSChannels.Count; i < MAX; ++i) {
			if (EFSChannels[i].IsPlaying()) {
				if (EFSChannels[i].GetClipName().Equals(_targetClipName)) {
					if (EFSChannels[i].isExclusiveClip)
						return true;
				}
			}
		}
		
		return false;
	}

	private List<SoundChannel> SelectEFSChannelsByAudioClipName(string _targetClipName)
	{
		List<SoundChannel> resultList = new List<SoundChannel>();
		int i = 0;
		for (int MAX = EFSChannels.Count; i < MAX; ++i) {
			// Matches by clip name whether or not the channel is currently playing.
			if (EFSChannels[i].GetClipName().Equals(_targetClipName)) {
				resultList.Add(EFSChannels[i]);
			}
		}
		
		return resultList;
	}

	/// <summary>
	/// Gets the EFS audio clip.
	/// </summary>
	/// <returns>The EFS audio clip.</returns>
	/// <param name="_targetID">Target ID.</param>
	private AudioClip GetEFSAudioClip(string _targetID)
	{
		AudioClip clip = null;
		// Failed loads are not cached, so every request for a missing ID retries Resources.Load
		// and logs again.
		if (soundEFSResources.ContainsKey(_targetID)) {
			clip = soundEFSResources[_targetID];
		} else {
			clip = Resources.Load(string.Format("{0}/{1}", "Audio", _targetID)) as AudioClip;
			if (null == clip) {
				GOSLog.LogError(string.Format("GetEFSAudioClip :: Can not found AudioClip by {0}", _targetID));
				return null;
			}
			soundEFSResources.Add(_targetID, clip);
		}

		return clip;
	}

	public void PlayEFS(
		string _targetID, bool _loop=false, bool _exclusiveSound=true,
		AppDefines.DelegateSoundEventListener _stopCallback=null)
	{
		AudioClip clip = GetEFSAudioClip(_targetID);
		if (null == clip) return;
		
		SoundChannel availableChannel = SelectAvailableEFSChannel();
		if (null == availableChannel) {
			return;
		}

		// This runs after a free channel is picked but before it is used, so a blocked request
		// leaves that channel untouched.
		if (ContainsExclusiveClipEFSChannel(_targetID))
			return;
		
		Play(availableChannel, clip, _loop, volumeEFS, _stopCallback);
		// Set after Play so later ContainsExclusiveClipEFSChannel calls see it; PlayOneShot never
		// touches this flag.
		availableChannel.isExclusiveClip = _exclusiveSound;
	}

	public void PlayOneShot(string _targetID, float _volume, AppDefines.DelegateSoundEventListener _stopCallback=null)
	{
		AudioClip clip = GetEFSAudioClip(_targetID);
		if (null == clip) return;

		SoundChannel availableChannel = SelectAvailableEFSChannel();
		if (null == availableChannel) {
			return;
		}
		
		// Uses the caller's volume instead of volumeEFS, never loops, and skips the exclusivity
		// check.
		Play(availableChannel, clip, false, _volume, _stopCallback);
	}
	
	/// <summary>
	/// Stops the EFS.
	/// </summary>
	/// <param name="_targetID">Target ID.</param>
	public void StopEFS(string _targetID)
	{
		List<SoundChannel> targetChannels = SelectEFSChannelsByAudioClipName(_targetID);
		if (0 >= targetChannels.Count) {
			return;
		}
		
		int i = 0;
		for (int MAX = targetChannels.Count; i < MAX; ++i)
			targetChannels[i].Stop();
	}
	/// <summary>
	/// Stops all EFS.
	/// </summary>
	public void StopAllEFS()
	{
		int i = 0;
		for (int MAX = EFSChannels.Count; i < MAX; ++i)
			EFSChannels[i].Stop();
	}

	public void StopAll()
	{
		StopBGM();
		StopAllEFS();
	}


	/// <summary>
	/// Determines whether the EFS is playing.
	/// </summary>
	/// <returns><c>true</c>, if the EFS is playing, <c>false</c> otherwise.</returns>
	/// <param name="_targetID">Target ID.</param>
	public bool IsPlayingEFS(string _targetID)
	{
		// Only IDs already loaded through GetEFSAudioClip can count as playing; the scan then
		// looks for any matching channel that is still playing.
		if (!soundEFSResources.ContainsKey(_targetID))
			return false;
		
		List<SoundChannel> targetChannels = SelectEFSChannelsByAudioClipName(_targetID);
		if (0 >= targetChannels.Count)
			return false;
		
		bool _isPlaying = false;
		int i = 0;
		for (int MAX = targetChannels.Count; i < MAX; ++i) {
			if (targetChannels[i].IsPlaying())
				_isPlaying = true;
		}
		
		return _isPlaying;
	}


}
