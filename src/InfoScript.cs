/*
 * Shows DataStatic.AplicationVersion in the Versi label when the object starts.
 */
using TMPro;
using UnityEngine;

public class InfoScript : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI Versi;
    public void Start()
    {
        Versi.text = DataStatic.AplicationVersion;
    }
}
