/*
 * A popup with two choice buttons. Each handler runs its assigned callback if one is set, then
 * destroys the popup through Close.
 */
using System;
using UnityEngine;

public class ChoosePopup : Popup
{
    public Action Choose1;
    public Action Choose2;
    public Action Back;

    void ConfirmAction1()
    {
        if (Choose1 != null)
        {
            Choose1();
        }

        Close();
    }

    void ConfirmAction2()
    {
        if (Choose2 != null)
        {
            Choose2();
        }

        Close();
    }

    void Start()
    {
        transform.position = new Vector3(0, 0, -4);
    }
}
