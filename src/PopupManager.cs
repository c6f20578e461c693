/*
 * A static factory that spawns popup prefabs from resource paths and wires their text and
 * callbacks. Each Create method spawns through CreationHelper at a fixed depth, calls the popup's
 * Init, then sets the text and any choice callbacks. Choice-style popups pass a null confirm
 * action to Init, because their own buttons run Choose1, Choose2 or Choose3 instead.
 */
using System;
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    public const string spendConfirmPopupPath = "Prefabs/Popups/PopupSpend";
    /// <summary>
    /// Confirm and info popups share one prefab; only the callbacks and text differ.
    /// </summary>
    public const string confirmPopupPath = "Prefabs/Popups/Popup";
    public const string infoPopupPath = "Prefabs/Popups/Popup";
    public const string infoPopupChoose = "Prefabs/Popups/PopupChoose";
    public const string infoPopupNewCar = "Prefabs/Popups/PopupNewCar";
    public const string infoPopupRater = "Prefabs/Popups/PopupRater";
    public const string infoPopupThanks = "Prefabs/Popups/PopupRaterThanks";

    public const string insufficientFundsPopupPath = "Prefabs/Popups/PopupPurchase";

    public const string noResourcesString = "YOU DON'T HAVE ENOUGH\nFUNDS";

    /// <summary>
    /// The shared spawn position for most popups; both rater popups use z -3.7 instead.
    /// </summary>
    static readonly Vector3 popupPosition = new Vector3(0, 0, -4.5f);

    public static void CreatePopup(PopupType type, Action confirmAction, Action closeAction, string label, string body)
    {
        Popup popup = CreationHelper.Spawn<Popup>(GetPopupPath(type), popupPosition);
        popup.Init(confirmAction, closeAction);
        popup.SetStrings(label, body);
    }

    public static void CreateSpendConfirmPopup(Price price, Action confirmAction, Action closeAction, string label, string body, string actionName)
    {
        SpendPopup popup = CreationHelper.Spawn<SpendPopup>(GetPopupPath(PopupType.ConfirmSpend), popupPosition);
        popup.Init(confirmAction, closeAction);
        popup.SetStrings(label, body);
        // The price and action name are passed on after the base text is set.
        popup.SetPrice(price, actionName);
    }

    public static void CreateChoosePopup(Action confirmAction1, Action confirmAction2, Action closeAction, string label, string body, string actionName)
    {
        ChoosePopup popup = CreationHelper.Spawn<ChoosePopup>(GetPopupPath(PopupType.Choose), popupPosition);
        // Confirm stays null because the two choice handlers run Choose1 and Choose2 and then
        // close.
        popup.Init(null, closeAction);
        popup.SetStrings(label, body);

        popup.Choose1 = confirmAction1;
        popup.Choose2 = confirmAction2;
    }

    public static void CreateNewCarPopup(Action confirmAction1, Action closeAction, string label, string body)
    {
        // Only Choose1 is set, so the prefab's second handler finds Choose2 null and just closes.
        NewCarPopup popup = CreationHelper.Spawn<NewCarPopup>(GetPopupPath(PopupType.NewCar), popupPosition);
        popup.Init(null, closeAction);
        popup.SetStrings(label, body);

        popup.Choose1 = confirmAction1;
    }

    public static void CreateInsufficientFundsPopup(Price price, string eventName = null)
    {
        // Uses its path constant directly, because GetPopupPath has no case for this popup.
        InsufficientFundsPopup popup = CreationHelper.Spawn<InsufficientFundsPopup>(insufficientFundsPopupPath, popupPosition);
        popup.Init(price, eventName);
    }

    public static void CreateRaterPopup(Action confirmAction1, Action confirmAction2, Action confirmAction3,
                                        Action closeAction, string label, string body, string actionName)
    {
        RaterPopup popup = CreationHelper.Spawn<RaterPopup>(GetPopupPath(PopupType.Rater), new Vector3(0, 0, -3.7f));

        // Returns without setting anything if spawning yields no popup.
        if (popup == null)
        {
            return;
        }

        popup.Init(null, closeAction);
        popup.SetStrings(label, body);

        popup.Choose1 = confirmAction1;
        popup.Choose2 = confirmAction2;
        popup.Choose3 = confirmAction3;
    }

    public static void CreateRaterThanksPopup(Action confirmAction, Action closeAction, string label, string body)
    {
        // The thanks prefab is spawned as a RaterPopup but given a normal confirm action, so it
        // confirms through the base Popup handler.
        RaterPopup popup = CreationHelper.Spawn<RaterPopup>(infoPopupThanks, new Vector3(0, 0, -3.7f));

        if (popup == null)
        {
            return;
        }

        popup.Init(confirmAction, closeAction);
        popup.SetStrings(label, body);
    }

    static string GetPopupPath(PopupType type)
    {
        switch (type)
        {
            case PopupType.ConfirmSpend:
                return spendConfirmPopupPath;
            case PopupType.Confirm:
                return confirmPopupPath;
            case PopupType.Info:
                return infoPopupPath;
            case PopupType.Choose:
                return infoPopupChoose;
            case PopupType.NewCar:
                return infoPopupNewCar;
            case PopupType.Rater:
                return infoPopupRater;
        }

        // Unlisted types fall back to the plain confirm prefab.
        return confirmPopupPath;
    }
}
