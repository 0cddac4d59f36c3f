using System;
using UnityEngine;

/// <summary>
/// A clip with the base volume it plays at, before the global SFX volume is applied.
/// </summary>
[Serializable]
public class VolumedAudioClip
{
    public AudioClip AudioClip;

    [Range(0f, 1f)]
    public float Volume = 1f;
}
