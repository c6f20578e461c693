/*
 * A popup announcing a new car. The first handler runs Choose1 when set and the second runs
 * Choose2; each then destroys the popup, which is placed at the origin.
 */
using System;
using UnityEngine;

public class NewCarPopup : Popup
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
        transform.position = Vector3.zero;
    }
}
