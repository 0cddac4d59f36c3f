/*
 * Full-hint button. With hints in stock, a click spends one, sets the current level's HintsUsed to
 * 3, saves the profile and shows the full tips. If HintsUsed is already 3, the tips show again
 * without spending a hint; otherwise the buy-hints popup opens. A rewarded ad grants the full hint
 * for the level without spending one. Start copies the serialized references into static fields so
 * the static SetHintsCount can update the counter, badge and sprite; it relies on Start having
 * run.
 */
using Assets.Scripts.Enumerators;
using Assets.Scripts.GameState.Persistance;
using Assets.Scripts.Settings;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HintFullButtonBehaviour : UiButtonBehaviourBase
{
    [SerializeField]
    private static UserActionType _userAction = UserActionType.FullHint;

    [SerializeField]
    private Sprite Low, Normal;

    /// <summary>
    /// These statics are shared by all instances, and the last instance to run Start sets them.
    /// </summary>
    private static Sprite _low, _normal;


    [SerializeField]
    private Text HintsCountIndicator;
    [SerializeField]
    private GameObject BuyMoreIndicator;
    [SerializeField]
    private Image CountImageIndicator;

    private static Image CountIndicator;
    private static GameObject _BuyMore;
    private static Text _hintIndicator;

    void Start()
    {
        _low = Low;
        _normal = Normal;
        CountIndicator = CountImageIndicator;
        _BuyMore = BuyMoreIndicator;
        _hintIndicator = HintsCountIndicator;
    }

    protected override void OnClick()
    {
        // HintsUsed equal to 3 marks the full hint as already taken on this level. For example, 0
        // hints in stock with HintsUsed 3 still shows the tips, and nothing is spent.
        if (GameData.ProfileData.HintsCount > 0 || GameData.CurrentLevelData.HintsUsed == 3)
        {
            if (GameData.CurrentLevelData.HintsUsed != 3)
            {
                GameData.ProfileData.HintsCount--;
                AudioManager.Instance.PlayButtonSound(ButtonSound.Hint);
                LevelData currentLevelData = GameData.CurrentLevelData;
                currentLevelData.HintsUsed = 3;
                GameData.ProfileData.SaveToFile();
            }
            HintsController.Instance.ShowTips(UserActionType.FullHint);
        }
        else
        {

            AdsPopupBehaviour.Instance.ShowBuyHintsPopup();
        }
    }

    public void OnShowAds()
    {
        AdsManager.Instance.ShowRewardedAd(FullHintShowAdHandler);
    }

    private void FullHintShowAdHandler()
    {
        LevelData currentLevelData = GameData.CurrentLevelData;
        // Without level data nothing is granted, and the popup stays open.
        if (currentLevelData == null)
        {
            Debug.LogWarning("Using hints: No current level data available");
            return;
        }
        // The level is marked as fully hinted, as a paid click would do, but the profile's hint
        // count is not reduced.
        currentLevelData.HintsUsed = 3;
        GameData.ProfileData.SaveToFile();
        AdsPopupBehaviour.Instance.HideBuyHintsPopup();
        // The fade panel's image is disabled so the tips are not covered after the popup closes.
        ScreenFadePanelBehaviour.Instance.gameObject.GetComponent<Image>().enabled = false;
        HintsController.Instance.ShowTips(UserActionType.FullHint);
    }

    public static void SetHintsCount()
    {
        // There are three displays. A used full hint gives the low sprite, no text and no badge.
        // No hints left gives the buy-more badge, the normal sprite and "0". Otherwise the count
        // is shown, for example "4".
        if (GameData.CurrentLevelData.HintsUsed != 3)
        {
            if (GameData.ProfileData.HintsCount <= 0)
            {
                _BuyMore.SetActive(true);

                CountIndicator.sprite = _normal;

                _hintIndicator.text = "0";
            }
            else
            {
                _BuyMore.SetActive(false);


                CountIndicator.sprite = _normal;

                _hintIndicator.text = GameData.ProfileData.HintsCount.ToString();

            }
        }
        else
        {
            _BuyMore.SetActive(false);

            CountIndicator.sprite = _low;

            _hintIndicator.text = string.Empty;

        }
    }

    public void Refersh()
    {
        SetHintsCount();
    }

}
