/*
 * Raises MouseClick when Unity reports a press and release on this object's collider, unless
 * _ignoreUiActions is set and the pointer is over UI.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class SpriteMouseListener : MonoBehaviour
{
    public event Action MouseClick;

    [SerializeField]
    private bool _ignoreUiActions = true;

    public void OnMouseUpAsButton()
    {
        if (MouseClick != null && !IsPointerOverEventSystemObject())
        {
            MouseClick();
        }
    }

    private bool IsPointerOverEventSystemObject()
    {
        return _ignoreUiActions && EventSystem.current.IsPointerOverGameObject();
    }
}
