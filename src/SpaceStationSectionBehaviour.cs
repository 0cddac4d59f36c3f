/*
 * Manages one section of the station: its rooms manager, an optional lock and the front sprites
 * that cover the rooms. PreInitialize reports the room count so the caller can hand Initialize the
 * matching slice of level data and the section id. When the lock is bought, NextSectionUnlocked
 * reports the following section's id, and ShowSectionInternals fades the fronts to transparent,
 * instantly or over _fadeTime.
 */
using Assets.Scripts.Extensions;
using Assets.Scripts.GameState.Persistance;
using UnityEngine;
using System;
using System.Collections;

public class SpaceStationSectionBehaviour : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer[] _sectionFronts;
    [SerializeField, Range(0f, 15f)]
    private float _fadeTime = 1f;

    public event Action<int> NextSectionUnlocked;

    [HideInInspector]
    public LevelData[] LevelsData;
    [HideInInspector]
    public int RoomsCount;
    [HideInInspector]
    public int SectionId;

    private SpaceStationSectionLockBehaviour _lockBehaviour;
    private SpaceStationRoomsManager _roomsManager;
    private IEnumerator _fadeFrontsRenderersCoroutine;

    public int PreInitialize()
    {
        // With no fronts set in the inspector, the first SpriteRenderer among the children,
        // inactive ones included, is used as the front.
        if (_sectionFronts.Length == 0)
        {
            _sectionFronts = new SpriteRenderer[] { GetComponentInChildren<SpriteRenderer>(true) };
        }

        _lockBehaviour = GetComponentInChildren<SpaceStationSectionLockBehaviour>();
        _roomsManager = GetComponentInChildren<SpaceStationRoomsManager>(true);
        RoomsCount = _roomsManager.PreInitialize();
        return RoomsCount;
    }

    public void Initialize(LevelData[] levelsData, int sectionId, bool connectorUnlocked)
    {
        LevelsData = levelsData;
        SectionId = sectionId;

        _roomsManager.Initialize(LevelsData);

        if (_lockBehaviour != null)
        {
            _lockBehaviour.Initialize(sectionId, connectorUnlocked);
            // An already unlocked connector needs no listener, since its lock deactivates itself
            // in Initialize.
            if (!connectorUnlocked)
            {
                _lockBehaviour.SectionUnlocked += OnSectionUnlocked;
            }
        }
    }

    private void OnSectionUnlocked()
    {
        if (NextSectionUnlocked != null)
        {
            NextSectionUnlocked(SectionId + 1);
        }
    }

    public SpaceStationRoomBehaviour GetLevelsRoomBehaviour(LevelData levelData)
    {
        return _roomsManager.GetLevelsRoomBehaviour(levelData);
    }

    public void ShowSectionInternals(bool immediately)
    {
        FadeSectionFront(_sectionFronts, immediately ? 0f : _fadeTime);
    }

    private void FadeSectionFront(SpriteRenderer[] sectionFronts, float fadeTime)
    {
        if (_fadeFrontsRenderersCoroutine != null)
        {
            StopCoroutine(_fadeFrontsRenderersCoroutine);
        }

        if (sectionFronts == null || sectionFronts.Length == 0)
        {
            return;
        }

        // The immediate path clears the fronts first, so the coroutine started next reads a
        // starting alpha of 0.
        if (fadeTime == 0f)
        {
            for (int i = 0; i < sectionFronts.Length; ++i)
            {
                if (sectionFronts[i] != null)
                {
                    sectionFronts[i].color = Color.clear;
                }
            }
        }

        _fadeFrontsRenderersCoroutine = FadeSectionFrontCoroutine(sectionFronts, 0f, fadeTime);
        StartCoroutine(_fadeFrontsRenderersCoroutine);
    }

    private IEnumerator FadeSectionFrontCoroutine(SpriteRenderer[] sectionFronts, float targetAlpha, float fadeTime)
    {
        // Nulls are removed so the first remaining renderer can supply the base color.
        sectionFronts = sectionFronts.RemoveNullElements();
        if (sectionFronts.Length == 0)
        {
            yield break;
        }

        float startingAlpha = sectionFronts[0].color.a;
        // With fadeTime 1 the ratio grows by deltaTime each frame and reaches 1 after one second.
        float fadeStep = 1f / fadeTime;
        float currentFadeRatio = 0f;

        while (currentFadeRatio < 1f)
        {
            currentFadeRatio = Mathf.Clamp01(currentFadeRatio + fadeStep * Time.deltaTime);
            // Every front is given the first front's color with the eased alpha, so differing
            // tints are unified during the fade.
            Color currentFrontColor = sectionFronts[0].color;
            currentFrontColor.a = Mathf.SmoothStep(startingAlpha, targetAlpha, currentFadeRatio);

            for (int i = 0; i < sectionFronts.Length; ++i)
            {
                sectionFronts[i].color = currentFrontColor;
            }

            yield return null;
        }

        _fadeFrontsRenderersCoroutine = null;
    }
}
