/*
 * A three-button rating popup. The low, mid and high handlers run Choose1, Choose2 and Choose3
 * respectively when set, and each then destroys the popup.
 */
using System;
using UnityEngine;

public class RaterPopup : Popup
{
    public Action Choose1;
    public Action Choose2;
    public Action Choose3;
    public Action Back;

    void LowAction()
    {
        if (Choose1 != null)
        {
            Choose1();
        }

        Close();
    }

    void midAction()
    {
        if (Choose2 != null)
        {
            Choose2();
        }

        Close();
    }

    void HighAction()
    {
        if (Choose3 != null)
        {
            Choose3();
        }

        Close();
    }
}
