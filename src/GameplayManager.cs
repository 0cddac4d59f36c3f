/*
 * Refunds the energy cost of selecting a level when the gameplay controller is destroyed before
 * the robot moved, unless ads are disabled in the profile.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameState.Persistance;
using Assets.Scripts.Settings;
using UnityEngine;

public class GameplayManager : MonoBehaviour
{
    private void Start()
    {
        GameController.Instance.GameDestruction += OnGameDestruction;
    }

    private void OnGameDestruction(GameController gameController)
    {
        // Unsubscribes so the handler runs once per controller.
        gameController.GameDestruction -= OnGameDestruction;

        LevelExitRefund(gameController);
    }


    private void LevelExitRefund(GameController gameController)
    {
        if (!gameController.RobotWasMoved && !GameData.ProfileData.AdsDisabled)
        {
            var refundAmount = UserActionCostParameters.GetCostOfAction(UserActionType.LevelSelected);
            GameData.EnergyData.AddEnergy(refundAmount, false);
            GameData.EnergyData.RaiseEnergyLevelChangedEvent();
        }
    }
}
