/*
 * Static event hub between UI controls and game logic. A button calls a Rise method, which invokes
 * the matching event on every subscribed handler, such as UiActionsHandler. The events are static,
 * so they last across scene loads and hold references to their subscribers; each subscriber must
 * remove its handlers when it is destroyed. Each Rise method checks for null first, so raising an
 * event with no subscribers does nothing instead of throwing.
 */
using System;
using UnityEngine;

/// <summary>
/// Handlers run synchronously, in subscription order, on the caller's thread. An exception in one
/// handler stops the ones after it and reaches the code that raised the event.
/// </summary>
public static class UiActionsListener {
    public static event Action ShowAdButtonClicked;
    public static event Action RestartButtonClicked;
    public static event Action UndoMoveButtonClicked;
    public static event Action SkipLevelButtonClicked;
    public static event Action HintSmallButtonClicked;
    public static event Action HintMediumButtonClicked;
    public static event Action HintFullButtonClicked;
    public static event Action HomeButtonClicked;
    public static event Action MuteButtonClicked;
    public static event Action CloseAdsButtonClicked;
    public static event Action NextLevelButtonClicked;
    public static event Action HintPanelClicked;
    public static event Action CreditsButtonClicked;
    public static event Action HintStopped;
    public static event Action CreditsCloseButtonClicked;

    /// <summary>
    /// UiActionsHandler calls this, not a button. It does so before leaving, restarting or skipping
    /// a level while a hint controller exists.
    /// </summary>
    public static void RiseHintStoppedClicked() {
        if (HintStopped != null) {
            HintStopped();
        }
    }

    public static void RiseCreditsCloseButtonClicked() {
        if (CreditsCloseButtonClicked != null) {
            CreditsCloseButtonClicked();
        }
    }
    public static void RiseHintPanelClicked() {
        if (HintPanelClicked != null) {
            HintPanelClicked();
        }
    }

    public static void RiseNextLevelButtonClickedEvent() {
        if (NextLevelButtonClicked != null) {
            NextLevelButtonClicked();
        }
    }

    public static void RiseShowAdButtonClickedEvent() {
        if (ShowAdButtonClicked != null) {
            ShowAdButtonClicked();
        }
    }

    public static void RiseRestartButtonClickedEvent() {
        if (RestartButtonClicked != null) {
            RestartButtonClicked();
        }
    }

    public static void RiseUndoMoveButtonClickedEvent() {
        if (UndoMoveButtonClicked != null) {
            UndoMoveButtonClicked();
        }
    }

    public static void RiseSkipLevelButtonClickedEvent() {
        if (SkipLevelButtonClicked != null) {
            SkipLevelButtonClicked();
        }
    }

    public static void RiseHintSmallButtonClickedEvent() {
        if (HintSmallButtonClicked != null) {
            HintSmallButtonClicked();
        }
    }

    public static void RiseHintMediumButtonClickedEvent() {
        if (HintMediumButtonClicked != null) {
            HintMediumButtonClicked();
        }
    }

    public static void RiseHintFullButtonClickedEvent() {
        if (HintFullButtonClicked != null) {
            HintFullButtonClicked();
        }
    }

    public static void RiseHomeButtonClickedEvent() {
        if (HomeButtonClicked != null) {
            HomeButtonClicked();
        }
    }

    public static void RiseMuteButtonClickedEvent() {
        if (MuteButtonClicked != null) {
            MuteButtonClicked();
        }
    }

    public static void RiseCloseAdsButtonClickedEvent() {
        if (CloseAdsButtonClicked != null) {
            CloseAdsButtonClicked();
        }
    }
    
    public static void RiseCreditsButtonClicked() {
        if (CreditsButtonClicked != null) {
            CreditsButtonClicked();
        }
    }
}
