/*
 * Wraps the AudioSource on its GameObject as one playback channel: a clip is assigned, optionally
 * looped, and played. For a non-looping clip, a coroutine polls each frame until playback ends,
 * then fires the registered stop callback once with the clip name and clears isExclusiveClip. Stop
 * reaches the same end state at once, while RemoveAudioClip stops playback, cancels the watcher
 * and unloads the clip without calling back. Each method taking this null check returns early
 * until OnEnable has cached the source.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class SoundChannel : MonoBehaviour {
    private AudioSource targetSource = null;
    public bool isExclusiveClip = false;
    private AppDefines.DelegateSoundEventListener stopCallback;
    private Coroutine stopProcess = null;

    /// <summary>
    /// Caches the source, adding one if none is found, and disables playOnAwake so audio starts
    /// only through Play.
    /// </summary>
    void OnEnable() {
        if(null == targetSource) {
            targetSource = GetComponent<AudioSource>();
        }

        if(null == targetSource) {
            AudioSource tempScript = gameObject.AddComponent<AudioSource>();
            targetSource = GetComponent<AudioSource>();
        }

        targetSource.playOnAwake = false;
    }

    public void SetAudioClip(AudioClip _targetClip) {
        if(null == targetSource) {
            return;
        }

        targetSource.clip = _targetClip;
    }

    public void RemoveAudioClip() {
        if(null == targetSource) {
            return;
        }

        if(true == targetSource.isPlaying) {
            targetSource.Stop();
        }

        if(null != stopProcess) {
            StopCoroutine(stopProcess);
            stopProcess = null;
        }
        // Unloads the clip asset from memory; the registered stop callback stays set and is not
        // called.
        Resources.UnloadAsset(targetSource.clip);
        targetSource.clip = null;
    }

    public void SetLoop(bool _loop) {
        if(null == targetSource) {
            return;
        }
            
        targetSource.loop = _loop;
    }

    public void SetVolume(float _value) {
        if(null == targetSource) {
            return;
        }

        targetSource.volume = _value;
    }

    /// <summary>
    /// The callback is cleared after it fires, so it must be set again before each play that needs
    /// it.
    /// </summary>
    public void SetStopCallback(AppDefines.DelegateSoundEventListener _stopCallback) {
        stopCallback = _stopCallback;
    }

    public void Play() {
        if(null == targetSource) {
            return;
        }

        if(null == targetSource.clip) {
            return;
        }

        targetSource.Play();

        if(false == targetSource.loop) {
            // Looping clips never end by themselves, so no watcher is started for them and only
            // Stop fires their callback.
            stopProcess = StartCoroutine(SourceStopProcess());
        }
    }


    IEnumerator SourceStopProcess() {
        // AudioSource.isPlaying is also false while paused, so pausing a non-looping clip ends
        // this loop and fires the callback. Coroutines stop when the GameObject is disabled, and
        // then nothing fires.
        while(true == targetSource.isPlaying) {
            yield return null;
        }

        if(null != stopCallback) {
            stopCallback(targetSource.clip.name);
            stopCallback = null;
        }

        isExclusiveClip = false;
    }

    public bool IsPlaying() {
        if(null == targetSource) {
            return false;
        }

        if(null == targetSource.clip) {
            return false;
        }

        return targetSource.isPlaying;
    }

    public void Pause() {
        if(null == targetSource) {
            return;
        }

        targetSource.Pause();
    }

    public void Resume() {
        if(null == targetSource) {
            return;
        }

        targetSource.UnPause();
    }

    public void Stop() {
        if(null == targetSource) {
            return;
        }

        if(null == targetSource.clip) {
            return;
        }

        if(null != stopProcess) {
            StopCoroutine(stopProcess);
            stopProcess = null;
        }
        targetSource.Stop();
        if(null != stopCallback) {
            stopCallback(targetSource.clip.name);
            stopCallback = null;
        }
        
        isExclusiveClip = false;
    }

    public void Replay() {
        if(null == targetSource) {
            return;
        }

        if(null == targetSource.clip) {
            return;
        }

        // Restarts from the beginning without starting a new watcher. One that is already running
        // keeps waiting, because the source is playing again by its next check.
        targetSource.Stop();
        targetSource.Play();
    }

    public string GetClipName() {
        if(null == targetSource) {
            return string.Empty;
        }

        if(null == targetSource.clip) {
            return string.Empty;
        }
        
        return targetSource.clip.name;
    }
}
