/*
 * Shows a single-message warning popup with DataGlobal's warning sound; closing it hides the popup
 * and empties the text without quitting. The static instance is set in Start and is null before
 * then.
 */
using TMPro;
using UnityEngine;

public class PeringatanPlay : MonoBehaviour
{
    public static PeringatanPlay instance;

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
    }
}
