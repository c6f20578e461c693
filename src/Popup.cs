/*
 * A base popup that registers with the escape handler on Init and deregisters when destroyed.
 * Confirm and close run their optional callbacks, then destroy the popup. The escape button acts
 * as close.
 */
using System;
using UnityEngine;

public class Popup : MonoBehaviour, IEscapeBackable
{
    public TextMesh labelDisplay;
    public TextMesh bodyDisplay;

    protected Action onConfirmAction;
    protected Action onCloseAction;

    public void Init(Action confirmAction, Action closeAction)
    {
        // Escape handling reaches a popup only after its Init has run.
        EscapeButtonHandler.Register(this);

        onConfirmAction = confirmAction;
        onCloseAction = closeAction;
    }

    #region Display

    public void SetStrings(string label, string body)
    {
        labelDisplay.text = label;
        bodyDisplay.text = body;
    }

    #endregion

    #region Actions

    void ConfirmAction()
    {
        if (onConfirmAction != null)
        {
            onConfirmAction();
        }

        Close();
    }

    void CloseAction()
    {
        if (onCloseAction != null)
        {
            onCloseAction();
        }

        Close();
    }

    public void Close()
    {
        // Destroying the object triggers OnDestroy, which removes the popup from the escape
        // handler.
        Destroy(gameObject);
    }

    #endregion

    #region System

    public void EscapeButtonAction()
    {
        CloseAction();
    }

    void OnDestroy()
    {
        EscapeButtonHandler.Deregister(this);
    }

    #endregion
}
