/*
 * Shows a popup with two texts, filling both labels and playing DataGlobal's warning sound;
 * closing it hides the popup and empties both labels. The static instance is set in Start, so it
 * is null until then.
 */
using TMPro;
using UnityEngine;

public class PesanBonusCoin : MonoBehaviour
{
    public static PesanBonusCoin instance;

    [SerializeField] private TextMeshProUGUI textTMP;
    [SerializeField] private TextMeshProUGUI textTMP2;
    [SerializeField] private GameObject popUpObject;

    private void Start()
    {
        instance = this;
    }
    public void PopupText(string text, string text2)
    {
        textTMP.text = text;
        textTMP2.text = text2;
        popUpObject.SetActive(true);

        DataGlobal.instance.SoundPesanPeringatan();
    }
    public void ClosePopupText()
    {
        popUpObject.SetActive(false);
        textTMP.text = "";
        textTMP2.text = "";
    }
}
