// Stand-in for Other.Info PrivacyPolicy: the policy window shown at start until the player accepts it once.
using System;
using UnityEngine;

namespace MIVEFEN.Other.Info
{
    public class PrivacyPolicy : MonoBehaviour
    {
        const string acceptedKey = "PrivacyPolicyAccepted";

        public static event Action<bool> onClosed;

        void OnEnable()
        {
            if (PlayerPrefs.GetInt(acceptedKey, 0) == 1)
            {
                Close();
                return;
            }

            TextMesh text = GetComponentInChildren<TextMesh>();
            if (text != null)
                text.text = "PRIVACY POLICY\nBy playing you accept our privacy policy.\nTap to accept and continue.";
        }

        void OnMouseUp()
        {
            Close();
        }

        public void Close()
        {
            gameObject.SetActive(false);
            PlayerPrefs.SetInt(acceptedKey, 1);
            PlayerPrefs.Save();
            if (onClosed != null)
                onClosed(true);
        }
    }
}
