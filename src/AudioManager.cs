/*
 * Plays the game's interface and gameplay sound effects from clips assigned in the inspector, as a
 * scene-wide singleton. Each sound's volume is the global SFX setting, multiplied by a per-clip
 * default when the clip appears in the volume map. One-shot sounds share one source created in
 * Start. Each looping sound takes its own child source from a pool that reuses idle sources and
 * grows when all are busy. Callers pick sounds through button or action enums, and stop a looping
 * sound through the delegate LoopSound returns.
 */
using Assets.Scripts.Extensions;
using Assets.Scripts.Options_Scripts;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
    /// <summary>
    /// Clips for the gameplay toolbar buttons; an unassigned clip plays nothing because PlayOneShot
    /// returns early on a null clip.
    /// </summary>
    [Header("--Buttons--")]
    [SerializeField]
    private AudioClip OptionButtonAudioClip;

    [SerializeField]
    private AudioClip AdsButtonAudioClip;

    [SerializeField]
    private AudioClip HintButtonAudioClip;

    [SerializeField]
    private AudioClip ReloadButtonAudioClip;

    [SerializeField]
    private AudioClip UndoButtonAudioClip;

    [SerializeField]
    private AudioClip SkipButtonAudioClip;

    [Header("--Main Menu--")]
    [SerializeField]
    private AudioClip PlayButtonAudioClip;

    [SerializeField]
    private AudioClip LevelSelectButtonAudioClip;

    [SerializeField]
    private AudioClip UnlockSectionAudioClip;

    [Header("--Battery--")]
    [SerializeField]
    private AudioClip BatteryDischarge;

    [SerializeField]
    private AudioClip BatteryCharge;

    [Header("--Loading screen doors--")]
    [SerializeField]
    private AudioClip DoorsClosing;

    [SerializeField]
    private AudioClip DoorsOpening;

    [Header("--Sliding panels--")]
    [SerializeField]
    private AudioClip OptionsPanelShow;

    [SerializeField]
    private AudioClip OptionsPanelHide;

    [SerializeField]
    private AudioClip HintPanelShow;

    [SerializeField]
    private AudioClip HintPanelHide;

    [Header("--Low energy popup--")]
    [SerializeField]
    private AudioClip PopupShow;

    [SerializeField]
    private AudioClip PopupHide;

    [Header("--EndGameSounds--")]
    [SerializeField]
    private AudioClip RobotJumpIn;

    [SerializeField]
    private AudioClip EndGameParticles;

    [Header("--SFX--")]
    [SerializeField] private AudioSource _audioSource;
    // Кеш AudioSource-ов, которые должны проигрывать только один клип

    private AudioSource[] _audioSources = new AudioSource[0];

    /// <summary>
    /// Per-clip default volumes. Only the first entry holding a given clip is used, and clips not
    /// listed play at the plain SFX volume.
    /// </summary>
    [SerializeField]
    private List<VolumedAudioClip> _audioSourceVolumeMap;

    /// <summary>
    /// Read on every play, so a settings change affects the next sound, while an already looping
    /// source keeps the volume it started with.
    /// </summary>
    private float SfxVolume => GameSettings.SfxVolume;

    private void Start()
    {
        // Every one-shot sound goes through this single source. Unity's PlayOneShot lets several
        // clips overlap on it, unlike the looping sources, which each hold one clip.
        _audioSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayOneShot(AudioClip clip)
    {
        if (clip == null)
            return;

        // Если есть клип в карте, то применяем его дефолтную громкость
        var clipInMap = ClipInVolumeMap(clip);
        // Example: a map volume of 0.5 and an SFX setting of 0.8 play the clip at 0.4.
        if (clipInMap > -1)
        {
            _audioSource.PlayOneShot(clip, _audioSourceVolumeMap[clipInMap].Volume * SfxVolume);
        }
        else
        {
            _audioSource.PlayOneShot(clip, SfxVolume);
        }
    }

    /// <summary>
    /// Takes an idle or new pooled source, sets its volume the same way as PlayOneShot, and plays
    /// the clip on repeat. The returned delegate is that source's Stop method; once it is called,
    /// the source is no longer playing and GetUnusedAudioSource can hand it to the next looping
    /// clip.
    /// </summary>
    public Action LoopSound(AudioClip clip)
    {
        int soundBinding = ClipInVolumeMap(clip);

        var availableSourceToPlayRepeatingClip = GetUnusedAudioSource(clip);
        if (soundBinding > -1)
        {
            availableSourceToPlayRepeatingClip.volume = _audioSourceVolumeMap[soundBinding].Volume * SfxVolume;
        }
        else
        {
            availableSourceToPlayRepeatingClip.volume = SfxVolume;
        }

        // loop is set before Play so the clip repeats from its first pass.
        availableSourceToPlayRepeatingClip.loop = true;
        availableSourceToPlayRepeatingClip.Play();

        return availableSourceToPlayRepeatingClip.Stop;
    }

    #region Helper Methods
    /// <summary>
    /// Scans the whole pool and keeps the last source that is not playing, so with several idle
    /// sources the latest one in the array wins. When every source is busy, a new child object gets
    /// a source that joins the pool for later reuse.
    /// </summary>
    private AudioSource GetUnusedAudioSource(AudioClip clip)
    {
        AudioSource returnedSource = null;
        // Ищем среди зарезервированных AudioSource свободные
        for (int i = 0; i < _audioSources.Length; ++i)
        {
            if (!_audioSources[i].isPlaying) returnedSource = _audioSources[i];
        }

        // Если свободного не нашли, создадим новый
        if (returnedSource == null)
        {
            GameObject go = new GameObject("StandaloneAudioSource");
            go.transform.SetParent(transform);
            returnedSource = go.AddComponent<AudioSource>();
            // The extension's result is stored back, so the pool array grows by one source.
            _audioSources = _audioSources.Add(returnedSource);
        }
        returnedSource.clip = clip;
        return returnedSource;
    }
    // Ищет AudioClip в коллекции AudioSourceVolumeMap
    // Вернет индекс в листе AudioSourceVolumeMap, где есть AudioClip
    // Или -1 если AudioClip там нет
    private int ClipInVolumeMap(AudioClip clip)
    {
        // With no map assigned, every clip falls back to the plain SFX volume.
        if (_audioSourceVolumeMap == null) return -1;
        for (var i = 0; i < _audioSourceVolumeMap.Count; i++)
        {
            var item = _audioSourceVolumeMap[i];
            if (item.AudioClip == clip)
            {
                return i;
            }
        }
        return -1;
    }
    #endregion

    #region IButtonSoundResponsive

    public void PlayButtonSound(ButtonSound sound)
    {
        // Any value not tested above falls through to the skip button clip.
        if (sound == ButtonSound.Advertisement)
            PlayOneShot(AdsButtonAudioClip);
        else if (sound == ButtonSound.Hint)
            PlayOneShot(HintButtonAudioClip);
        else if (sound == ButtonSound.Options)
            PlayOneShot(OptionButtonAudioClip);
        else if (sound == ButtonSound.RestartLevel)
            PlayOneShot(ReloadButtonAudioClip);
        else if (sound == ButtonSound.UndoMove)
            PlayOneShot(UndoButtonAudioClip);
        else if (sound == ButtonSound.Play)
            PlayOneShot(PlayButtonAudioClip);
        else if (sound == ButtonSound.LevelSelect)
            PlayOneShot(LevelSelectButtonAudioClip);
        else
            PlayOneShot(SkipButtonAudioClip);
    }

    #endregion

    public void PlayActionSound(ActionSoundType soundType)
    {
        // Values without a case play nothing.
        switch (soundType)
        {
            case ActionSoundType.BatteryCharge: PlayOneShot(BatteryCharge); break;
            case ActionSoundType.BatteryDischarge: PlayOneShot(BatteryDischarge); break;
            case ActionSoundType.DoorsClosing: PlayOneShot(DoorsClosing); break;
            case ActionSoundType.DoorsOpening: PlayOneShot(DoorsOpening); break;
            case ActionSoundType.OptionsPanelShow: PlayOneShot(OptionsPanelShow); break;
            case ActionSoundType.OptionsPanelHide: PlayOneShot(OptionsPanelHide); break;
            case ActionSoundType.HintPanelShow: PlayOneShot(HintPanelShow); break;
            case ActionSoundType.HintPanelHide: PlayOneShot(HintPanelHide); break;
            case ActionSoundType.PopupHide: PlayOneShot(PopupHide); break;
            case ActionSoundType.PopupShow: PlayOneShot(PopupShow); break;
            case ActionSoundType.RobotJumpIn: PlayOneShot(RobotJumpIn); break;
            case ActionSoundType.EndGameParticles: PlayOneShot(EndGameParticles); break;
            case ActionSoundType.UnlockSekcion: PlayOneShot(UnlockSectionAudioClip); break;
        }
    }

    #region EDITOR
    [ExecuteInEditMode]
    public void RefreshVolumeMap()
    {

    }
    #endregion
}
