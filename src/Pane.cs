/*
 * Base class for menu screens driven by MenuControl. The default Show and Hide run their will and
 * finished steps back to back; animated subclasses override them and call the finished step after
 * a delay. WillShow initializes the pane on its first show. HideFinished deactivates the object
 * before reporting it hidden.
 */
using UnityEngine;

public class Pane : MonoBehaviour, IEscapeBackable
{
    public PaneType type;
    public bool hasBottomBar;

    protected bool isInitialized;

    public virtual void Init()
    {
        isInitialized = true;
    }

    public virtual void Refresh()
    {
    }

    protected virtual void WillShow()
    {
        // Init runs here only while the flag is unset, and the base Init sets it, so overrides
        // must call base.Init to keep this one-time.
        if (!this.isInitialized)
        {
            Init();
        }

        gameObject.SetActive(true);
    }

    protected virtual void ShowFinished()
    {
        MenuControl.instance.PaneShown(this);
    }

    protected virtual void WillHide()
    {
        MenuControl.instance.PaneWillHide(this);
    }

    protected virtual void HideFinished()
    {
        gameObject.SetActive(false);
        MenuControl.instance.PaneHidden(this);
    }

    public virtual void Show()
    {
        WillShow();

        ShowFinished();
    }

    public virtual void Hide()
    {
        WillHide();

        HideFinished();
    }

    public virtual bool CanHide()
    {
        return true;
    }

    public virtual void PrepareToHide()
    {
    }

    public void EscapeButtonAction()
    {
        if (MenuControl.inputEnabled)
        {
            Back();
        }
    }

    protected virtual void Back()
    {
        MenuControl.instance.GoBack();
    }

    public virtual void WillDestroy()
    {
    }
}
