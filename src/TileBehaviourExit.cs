/*
 * Exit tile whose key pass object is shown in the gameplay scene only while the current level is
 * uncompleted.
 */
using Assets.Scripts.GameStateScripts;
using Assets.Scripts.SceneManagement;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TileBehaviourExit : TileBehaviourBase
{


    [Header("--Other--")]
    [SerializeField]
    private GameObject _keypass;


    protected override void Awake()
    {
        base.Awake();

        // In other scenes _keypass keeps its serialized active state.
        if (SceneManager.GetActiveScene().name.Equals(SceneNames.GameplayScene, System.StringComparison.Ordinal))
        {
            _keypass.SetActive(!GameData.CurrentLevelData.Completed);
        }
    }

    public void HideKeyPass()
    {
        _keypass.SetActive(false);
    }
}
