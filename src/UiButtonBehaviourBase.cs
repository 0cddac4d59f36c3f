/*
 * Base for UI buttons. Awake caches the Animator, the required Button and a container object, and
 * routes the Button's clicks to the ButtonClicked event and then the virtual OnClick. Showing and
 * hiding acts on the container rather than on the button itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public abstract class UiButtonBehaviourBase : MonoBehaviour
{
    public event Action ButtonClicked;

    protected Animator ButtonAnimator;
    protected GameObject ParentContainerObject;
    
    protected Button Button;

    protected virtual void Awake()
    {
        ButtonAnimator = GetComponent<Animator>();
        Button = GetComponent<Button>();
        Button.onClick.AddListener(OnButtonClicked);

        // A button with no parent uses itself as the container.
        ParentContainerObject = transform.parent != null ? transform.parent.gameObject : gameObject;
    }
    
    private void OnButtonClicked()
    {
        // Subscribers are notified before the subclass's OnClick runs.
        if(ButtonClicked != null)
            ButtonClicked();
        
        OnClick();
    }
    
    protected virtual void OnClick()
    {
    }


    protected virtual void DisableButtonObject()
    {
        ParentContainerObject.SetActive(false);
    }

    protected virtual void EnableButtonObject()
    {
       ParentContainerObject.SetActive(true);
    }

    protected virtual void OnHintsModeFinished()
    {
        // Only an active container is animated; its Animator is looked up on each call and must
        // exist there.
        if(ParentContainerObject.activeSelf)
            ParentContainerObject.GetComponent<Animator>().SetBool("isActive", true);
    }

    protected virtual void OnWorldRecreated()
    {
        // Tutorial worlds hide the container; any other world, or no manager at all, shows it.
        if(WorldPresentationManager.IsInstantiated && WorldPresentationManager.Instance.World.IsTutorial)
            DisableButtonObject();
        else
            EnableButtonObject();
    }
    

    protected void PlaySound(ButtonSound buttonSound)
    {
        AudioManager.Instance.PlayButtonSound(buttonSound);
    }
}
