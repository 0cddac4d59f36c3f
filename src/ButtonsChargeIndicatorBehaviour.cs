/*
 * Shows the energy cost of one user action on its button. A positive cost uses the normal sprite
 * and shows the number; a cost of zero or less uses the free sprite with empty text. The display
 * refreshes when the WorldPresentationManager recreates or restarts the world. If that manager
 * doesn't exist yet at Start, this waits for its NewInstance event. Restart and undo indicators
 * also deactivate when the disable-ads purchase succeeds.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameState.Persistance;
using Assets.Scripts.Settings;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonsChargeIndicatorBehaviour : MonoBehaviour
{

    [SerializeField]
    private UserActionType _userAction;

    [SerializeField]
    private Text _chargeIndicator;

    [SerializeField]
    private Sprite normal;
    [SerializeField]
    private Sprite free;

    void Start()
    {
        if (_userAction == UserActionType.Restart || _userAction == UserActionType.UndoMove)
        {
            // Only the restart and undo indicators react to this purchase, by deactivating this
            // object.
            IapManager.Instance.DisableAdsPurchaseSuccessful += () =>
            {
                this.gameObject.SetActive(false);
            };
        }

        if (WorldPresentationManager.IsInstantiated)
        {
            SetupWorldPresentationManagerEventsHandlers(true);
        }
        else
        {
            WorldPresentationManager.NewInstance += OnNewWorldPresentationManagerInstance;
        }
    }

    void OnDestroy()
    {
        WorldPresentationManager.NewInstance -= OnNewWorldPresentationManagerInstance;
        // The false path checks IsInstantiated itself, so it does nothing once the manager is
        // gone.
        SetupWorldPresentationManagerEventsHandlers(false);
    }

    private void OnNewWorldPresentationManagerInstance(WorldPresentationManager worldPresentationManager)
    {
        SetupWorldPresentationManagerEventsHandlers(true);
    }

    private void SetupWorldPresentationManagerEventsHandlers(bool assign)
    {
        if (assign)
        {
            // The assign path reads Instance directly. It is reached only after IsInstantiated was
            // true or from the manager's NewInstance event.
            WorldPresentationManager.Instance.WorldRecreated += OnWorldRecreated;
            WorldPresentationManager.Instance.RestartCompleted += OnWorldRecreated;
        }
        else if (WorldPresentationManager.IsInstantiated)
        {
            WorldPresentationManager.Instance.WorldRecreated -= OnWorldRecreated;
            WorldPresentationManager.Instance.RestartCompleted -= OnWorldRecreated;
        }
    }

    void OnWorldRecreated()
    {
        if (_chargeIndicator == null)
        {
            // The Text is looked up lazily, including inactive children, when none is assigned.
            _chargeIndicator = this.GetComponentInChildren<Text>(true);
        }

        // For example, a cost of 2 gives the normal sprite and "2". A cost of 0 gives the free
        // sprite and no text.
        if (UserActionCostParameters.GetCostOfAction(_userAction) > 0)
        {
            this.GetComponent<Image>().sprite = normal;
            _chargeIndicator.text = UserActionCostParameters.GetCostOfAction(_userAction).ToString();
        }
        else
        {
            this.GetComponent<Image>().sprite = free;
            _chargeIndicator.text = string.Empty;

        }
    }
}
