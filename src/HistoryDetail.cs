/*
 * Shows a table's round history fetched from the server. OpenHistory starts a coroutine that posts
 * the table number and parses the JSON reply into histori. It then decodes each round's fields in
 * place and fills a pooled list of TableHistory rows, each tagged with its index. A row's id is
 * later the key that UpdateInfo and HighLightHistory use into histori, so both depend on the last
 * fetch having finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using TMPro;

/// <summary>
/// A table's history window: OpenHistory lists the table's last rounds in TableHistory rows, and a
/// row's click shows that round and marks its row.
/// </summary>
public class HistoryDetail : MonoBehaviour
{
    [SerializeField] GameObject loading;
    [SerializeField] GameObject WindowToActivate;
    [SerializeField] TextMeshProUGUI Info;

    [SerializeField] GameObject historyToSpawn;
    [SerializeField] Transform historyArea;
    public List<TableHistory> DetailHistory;

    /// <summary>
    /// Replaced on every fetch. After ShowHistory its fields hold decoded text, which UpdateInfo
    /// reads directly.
    /// </summary>
    private HistoriArray histori;

    public static HistoryDetail instance;

    private void Awake()
    {
        instance = this;
    }

    public void ActivateWindow()
    {
        WindowToActivate.SetActive(true);
    }

    public void OpenHistory(int meja)
    {
        StartCoroutine(ShowHistory(meja));
    }

    IEnumerator ShowHistory(int meja)
    {
        loading.SetActive(true);
        Info.text = "";

        WWWForm form = new WWWForm();
        form.AddField("meja", AESEncrypt.Encrypt(meja.ToString()));

        UnityWebRequest www = UnityWebRequest.Post(DataStatic.HistoriMeja, form);
        yield return www.SendWebRequest();

        // JsonUtility fills HistoriArray by field name, so the reply's keys must be histori,
        // kartu, status, bet and menang.
        histori = JsonUtility.FromJson<HistoriArray>(www.downloadHandler.text);

        // Rows are pooled as in AllTable: hidden first, reused, and added only when needed.
        foreach (TableHistory row in DetailHistory)
        {
            row.gameObject.SetActive(false);
        }

        for (int j = 0; j < histori.histori.Length; j++)
        {
            // A row is made only when the pool is shorter than the reply. With 3 pooled rows and 5
            // rounds, j = 3 and j = 4 each add one row, and later fetches reuse all 5.
            if (DetailHistory.Count - 1 < j)
            {
                DetailHistory.Add(Instantiate(historyToSpawn, historyArea).GetComponent<TableHistory>());
            }

            // Decoding in place means UpdateInfo shows plain text without calling Decrypt again.
            histori.histori[j].kartu = AESEncrypt.Decrypt(histori.histori[j].kartu);
            histori.histori[j].status = AESEncrypt.Decrypt(histori.histori[j].status);
            histori.histori[j].bet = AESEncrypt.Decrypt(histori.histori[j].bet);
            histori.histori[j].menang = AESEncrypt.Decrypt(histori.histori[j].menang);

            // The id is the row's index into histori.histori, while the label counts from 1.
            DetailHistory[j].id = j;
            DetailHistory[j].text.text = (j + 1) + ". " + histori.histori[j].status;
            // The colour is reset so no highlight carries over from an earlier fetch.
            DetailHistory[j].text.color = Color.white;
            DetailHistory[j].gameObject.SetActive(true);
        }

        loading.SetActive(false);
    }

    public void UpdateInfo(int id)
    {
        // id indexes histori.histori from the latest fetch. An id past its length throws
        // IndexOutOfRangeException.
        Info.text = "KARTU " + histori.histori[id].kartu + "\n" + histori.histori[id].status
            + "\nBET " + histori.histori[id].bet + "\nMENANG " + histori.histori[id].menang;
    }

    public void HighLightHistory(int id)
    {
        // Every pooled row is visited, hidden ones too. Only the row whose id matches gets the
        // highlight colour, and all others go white.
        foreach (TableHistory row in DetailHistory)
        {
            if (row.id == id)
            {
                row.text.color = new Color32(255, 204, 0, byte.MaxValue);
            }
            else
            {
                row.text.color = Color.white;
            }
        }
    }
}

/// <summary>
/// The history reply: a table's rounds, newest first, each field encrypted.
/// </summary>
[System.Serializable]
public class HistoriArray
{
    public HistoriDetail[] histori;
}

[System.Serializable]
public class HistoriDetail
{
    /// <summary>
    /// All four arrive as encoded strings and are overwritten with their decoded text by
    /// ShowHistory.
    /// </summary>
    public string kartu;
    public string status;
    public string bet;
    public string menang;
}
