/*
 * Shows a single-message popup on the login screen and plays DataGlobal's warning sound; closing
 * the popup quits the app. The static instance is set only in Start, so callers depend on it
 * having started.
 */
using TMPro;
using UnityEngine;

public class PeringatanLogin : MonoBehaviour
{
    public static PeringatanLogin instance;

    [SerializeField] private TextMeshProUGUI textTMP;
    [SerializeField] private GameObject popUpObject;

    private void Start()
    {
        instance = this;
    }
    public void PopupText(string text)
    {
        textTMP.text = text;
        popUpObject.SetActive(true);

        DataGlobal.instance.SoundPesanPeringatan();
    }
    public void ClosePopupText()
    {
        popUpObject.SetActive(false);
        textTMP.text = "";

        Application.Quit();
    }
}
