using Assets.Scripts.Options_Scripts;
using UnityEngine;

/// <summary>
/// Plays the music in a loop at the music volume of the settings, fading it out while the loading
/// doors are closed and in again when they open.
/// </summary>
public class MusicManager : SingletonPersistantPrefabedMonoBehaviour<MusicManager>
{
    [SerializeField] private AudioClip _music;

    private AudioSource _audioSource;
    private float _fade = 1f;
    private float _fadeTarget = 1f;
    private float _fadeSpeed;

    /// <summary>
    /// The last music volume above zero, which unmuting brings back.
    /// </summary>
    public float LastHeardVolume { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        LastHeardVolume = 1f;
        _audioSource = gameObject.AddComponent<AudioSource>();
        _audioSource.clip = _music;
        _audioSource.loop = true;
        _audioSource.Play();
    }

    public void MuteCurrent(float duration)
    {
        FadeTo(0f, duration);
    }

    public void UnmuteCurrent(float duration)
    {
        FadeTo(1f, duration);
    }

    private void FadeTo(float target, float duration)
    {
        _fadeTarget = target;
        _fadeSpeed = duration > 0f ? Mathf.Abs(target - _fade) / duration : float.MaxValue;
    }

    private void Update()
    {
        if (GameSettings.MusicVolume > 0f)
            LastHeardVolume = GameSettings.MusicVolume;

        _fade = Mathf.Abs(_fadeTarget - _fade) <= _fadeSpeed * Time.deltaTime ? _fadeTarget : _fade + Mathf.Sign(_fadeTarget - _fade) * _fadeSpeed * Time.deltaTime;
        _audioSource.volume = GameSettings.MusicVolume * _fade;
    }
}
