/*
 * Drives the lock that guards a station section. Initialize hides an already unlocked lock, or
 * wires its button, shows UnlockCost on a text mesh and tracks key-pass changes to brighten the
 * button once the profile can afford the unlock. Clicking spends through
 * KeyPassData.UnlockNextSection and, on success, enables the lock's Animator, raises
 * SectionUnlocked and saves the profile.
 */
using Assets.Scripts.GameState.Persistance;
using Assets.Scripts.Settings;
using System;
using UnityEngine;

public class SpaceStationSectionLockBehaviour : MonoBehaviour
{
    public event Action SectionUnlocked;

    [HideInInspector]
    public int SectionId;

    private SpriteRenderer _buttonSpriteRenderer;

    public int UnlockCost = 10;

    public void Initialize(int sectionId, bool unlocked)
    {
        SectionId = sectionId;

        if (unlocked)
        {
            SetupUnlockedState();
        }
        else
        {
            SetupLockedState();
            GameData.ProfileData.KeyPassData.KeyPassAmountChanged += OnKeyPassAmountChanged;
            // Called once directly so the button reflects the current key passes without waiting
            // for a change.
            OnKeyPassAmountChanged(GameData.ProfileData.KeyPassData);
        }
    }

    void OnDestroy()
    {
        GameData.ProfileData.KeyPassData.KeyPassAmountChanged -= OnKeyPassAmountChanged;
    }

    private void OnKeyPassAmountChanged(KeyPassData keyPassData)
    {
        bool canUnlockSection = keyPassData.CanUnlockSection(this);

        if (canUnlockSection)
        {
            // The button is only ever brightened here; nothing in this class darkens it again.
            _buttonSpriteRenderer.color = Color.white;
        }
    }

    private void SetupUnlockedState()
    {
        gameObject.SetActive(false);
    }

    private void SetupLockedState()
    {
        SpriteMouseListener spriteMouseListener = GetComponentInChildren<SpriteMouseListener>();
        _buttonSpriteRenderer = spriteMouseListener.GetComponent<SpriteRenderer>();
        spriteMouseListener.MouseClick += OnButtonClick;
        SetupTextRenderer();
    }

    private void SetupTextRenderer()
    {
        TextMesh textMesh = GetComponentInChildren<TextMesh>();
        textMesh.text = UnlockCost.ToString();
        MeshRenderer textRenderer = textMesh.GetComponent<MeshRenderer>();
        textRenderer.sortingLayerName = SortingLayers.Foreground;
        textRenderer.sortingOrder = 7;
    }

    void OnButtonClick()
    {
        bool wasUnlocked = GameData.ProfileData.KeyPassData.UnlockNextSection(UnlockCost);

        if (!wasUnlocked)
        {
            return;
        }

        GameAnalitic.SectionsUnlock();

        Animator lockAnimator = GetComponent<Animator>();
        lockAnimator.enabled = true;
        // Unsubscribed before raising the change event so this lock does not react to its own
        // spend.
        GameData.ProfileData.KeyPassData.KeyPassAmountChanged -= OnKeyPassAmountChanged;

        GameData.ProfileData.KeyPassData.RaiseKeyPassAmountChangedEvent();

        SpriteMouseListener spriteMouseListener = _buttonSpriteRenderer.GetComponent<SpriteMouseListener>();
        // Removing the handler keeps a second click from spending again.
        spriteMouseListener.MouseClick -= OnButtonClick;

        AudioManager.Instance.PlayActionSound(ActionSoundType.UnlockSekcion);

        if (SectionUnlocked != null)
        {
            SectionUnlocked();
        }

        GameData.ProfileData.SaveToFile();
    }
}
