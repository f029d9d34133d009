/*
 * Highlights the selected room's table button and loads that room's table list into reusable
 * on-screen rows. OnEnable reads MenuPanel.instance.Room.text and gives one of six button images
 * its highlighted sprite. A public ActivateWindow method opens the window, stores the room in
 * DataGlobal and starts ShowTable. ShowTable posts the room to DataStatic.PilihRoom and parses the
 * JSON reply into MejaArray. It then reuses or grows the DetailTable pool and fills each row with
 * decrypted, formatted values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using TMPro;

public class AllTable : MonoBehaviour
{
    [SerializeField] GameObject loading;

    /// <summary>
    /// Each sprite array below is indexed the same way: 0 is the normal look and 1 the highlighted
    /// look. OnEnable reads both indexes, so every array needs at least two entries.
    /// </summary>
    [SerializeField] Image Meja10cImage;
    [SerializeField] Sprite[] Meja10cSprites;
    [SerializeField] Image Meja20cImage;
    [SerializeField] Sprite[] Meja20cSprites;
    [SerializeField] Image Meja50cImage;
    [SerializeField] Sprite[] Meja50cSprites;
    [SerializeField] Image Mejax2Image;
    [SerializeField] Sprite[] Mejax2Sprites;
    [SerializeField] Image Mejax5Image;
    [SerializeField] Sprite[] Mejax5Sprites;
    [SerializeField] Image Mejax10Image;
    [SerializeField] Sprite[] Mejax10Sprites;

    public GameObject tableRoom;
    public GameObject tablePilihan;

    public GameObject WindowToActivate;

    [SerializeField] GameObject tableToSpawn;
    [SerializeField] Transform tableArea;
    /// <summary>
    /// Pool of row views. Rows are only ever added and never removed, and rows beyond the current
    /// table count are kept hidden for later reuse.
    /// </summary>
    public List<TableDetail> DetailTable;

    /// <summary>
    /// Replaced on every ShowTable run; after a run its meja and username fields hold decrypted
    /// text.
    /// </summary>
    public MejaArray meja;
    public static AllTable instance;

    private void Awake()
    {
        // Set on every Awake, so the last AllTable to wake is the one other code reaches through
        // instance.
        instance = this;
    }

    private void OnEnable()
    {
        // At most one button is highlighted. If the room text matches none of the six labels,
        // every image falls back to sprite 0.
        if (MenuPanel.instance.Room.text == "10c")
        {
            Meja10cImage.sprite = Meja10cSprites[1];
            Meja20cImage.sprite = Meja20cSprites[0];
            Meja50cImage.sprite = Meja50cSprites[0];
            Mejax2Image.sprite = Mejax2Sprites[0];
            Mejax5Image.sprite = Mejax5Sprites[0];
            Mejax10Image.sprite = Mejax10Sprites[0];
        }
        else if (MenuPanel.instance.Room.text == "20c")
        {
            Meja10cImage.sprite = Meja10cSprites[0];
            Meja20cImage.sprite = Meja20cSprites[1];
            Meja50cImage.sprite = Meja50cSprites[0];
            Mejax2Image.sprite = Mejax2Sprites[0];
            Mejax5Image.sprite = Mejax5Sprites[0];
            Mejax10Image.sprite = Mejax10Sprites[0];
        }
        else if (MenuPanel.instance.Room.text == "50c")
        {
            Meja10cImage.sprite = Meja10cSprites[0];
            Meja20cImage.sprite = Meja20cSprites[0];
            Meja50cImage.sprite = Meja50cSprites[1];
            Mejax2Image.sprite = Mejax2Sprites[0];
            Mejax5Image.sprite = Mejax5Sprites[0];
            Mejax10Image.sprite = Mejax10Sprites[0];
        }
        else if (MenuPanel.instance.Room.text == "x2")
        {
            Meja10cImage.sprite = Meja10cSprites[0];
            Meja20cImage.sprite = Meja20cSprites[0];
            Meja50cImage.sprite = Meja50cSprites[0];
            Mejax2Image.sprite = Mejax2Sprites[1];
            Mejax5Image.sprite = Mejax5Sprites[0];
            Mejax10Image.sprite = Mejax10Sprites[0];
        }
        else if (MenuPanel.instance.Room.text == "x5")
        {
            Meja10cImage.sprite = Meja10cSprites[0];
            Meja20cImage.sprite = Meja20cSprites[0];
            Meja50cImage.sprite = Meja50cSprites[0];
            Mejax2Image.sprite = Mejax2Sprites[0];
            Mejax5Image.sprite = Mejax5Sprites[1];
            Mejax10Image.sprite = Mejax10Sprites[0];
        }
        else if (MenuPanel.instance.Room.text == "x10")
        {
            Meja10cImage.sprite = Meja10cSprites[0];
            Meja20cImage.sprite = Meja20cSprites[0];
            Meja50cImage.sprite = Meja50cSprites[0];
            Mejax2Image.sprite = Mejax2Sprites[0];
            Mejax5Image.sprite = Mejax5Sprites[0];
            Mejax10Image.sprite = Mejax10Sprites[1];
        }
        else
        {
            Meja10cImage.sprite = Meja10cSprites[0];
            Meja20cImage.sprite = Meja20cSprites[0];
            Meja50cImage.sprite = Meja50cSprites[0];
            Mejax2Image.sprite = Mejax2Sprites[0];
            Mejax5Image.sprite = Mejax5Sprites[0];
            Mejax10Image.sprite = Mejax10Sprites[0];
        }
    }

    #region Untuk Window

    public void ActivateWindow10c()
    {
        OpenWindow("10c");
    }

    public void ActivateWindow20c()
    {
        OpenWindow("20c");
    }

    public void ActivateWindow50c()
    {
        OpenWindow("50c");
    }

    public void ActivateWindowx2()
    {
        OpenWindow("x2");
    }

    public void ActivateWindowx5()
    {
        OpenWindow("x5");
    }

    public void ActivateWindowx10()
    {
        OpenWindow("x10");
    }

    /// <summary>
    /// The window is activated first and the room is stored globally before the request starts.
    /// </summary>
    void OpenWindow(string Room)
    {
        WindowToActivate.SetActive(true);
        DataGlobal.instance.RoomTableSelected = Room;
        StartCoroutine(ShowTable(Room));
    }

    #endregion

    #region Untuk Mendapatkan Detail Table

    IEnumerator ShowTable(string Room)
    {
        loading.SetActive(true);

        WWWForm form = new WWWForm();
        form.AddField("room", AESEncrypt.Encrypt(Room));

        using UnityWebRequest www = UnityWebRequest.Post(DataStatic.PilihRoom, form);
        yield return www.SendWebRequest();

        // A failed request reads as a room without tables.
        meja = new MejaArray { meja = new MejaDetail[0] };
        // Only a successful request replaces the empty array, so any failure hides every row.
        if (www.result == UnityWebRequest.Result.Success)
        {
            meja = JsonUtility.FromJson<MejaArray>(www.downloadHandler.text);
        }

        // Every row is hidden first, so rows left over from a larger previous room stay hidden.
        foreach (TableDetail table in DetailTable)
        {
            table.gameObject.SetActive(false);
        }

        for (int j = 0; j < meja.meja.Length; j++)
        {
            // Grows the pool one row at a time when the index reaches its size. For example, with
            // 3 pooled rows and 5 tables, new rows are spawned at j = 3 and j = 4.
            if (DetailTable.Count - 1 < j)
            {
                TableDetail instantiateTable = Instantiate(tableToSpawn, tableArea).GetComponent<TableDetail>();
                DetailTable.Add(instantiateTable);
            }

            DetailTable[j].gameObject.SetActive(true);

            // The decrypted table number must parse as an int. Zero-padding makes it three
            // characters: 7 gives "007", 42 gives "042", and 123 stays "123".
            meja.meja[j].meja = AESEncrypt.Decrypt(meja.meja[j].meja);
            if (int.Parse(meja.meja[j].meja) < 10)
            {
                DetailTable[j].meja.text = "00" + meja.meja[j].meja;
            }
            else if (int.Parse(meja.meja[j].meja) > 9 && int.Parse(meja.meja[j].meja) < 100)
            {
                DetailTable[j].meja.text = "0" + meja.meja[j].meja;
            }
            else
            {
                DetailTable[j].meja.text = meja.meja[j].meja;
            }

            meja.meja[j].username = AESEncrypt.Decrypt(meja.meja[j].username);
            // An empty seat is sent as the literal text "null" and is shown as blank.
            if (meja.meja[j].username != "null")
            {
                DetailTable[j].username.text = meja.meja[j].username;
            }
            else
            {
                DetailTable[j].username.text = "";
            }
            DetailTable[j].royalflush.text = AESEncrypt.Decrypt(meja.meja[j].royalflush);
            DetailTable[j].fiveking.text = AESEncrypt.Decrypt(meja.meja[j].fiveking);
            DetailTable[j].strflush.text = AESEncrypt.Decrypt(meja.meja[j].strflush);
            DetailTable[j].fourking.text = AESEncrypt.Decrypt(meja.meja[j].fourking);
            DetailTable[j].history.text = AESEncrypt.Decrypt(meja.meja[j].histori);
            #region Warna untuk mendapat -- special number ( RF, 5K, STR, JPRF, JP5K, JPSTR )
            // Each space-separated word of the history is wrapped red if it is one of the listed
            // tokens and black otherwise. Bab2 starts with a space before the first word.
            string Bab2 = "";
            string[] Kata2 = DetailTable[j].history.text.Split(' ');

            for (int j2 = 0; j2 < Kata2.Length; j2++)
            {
                if (Kata2[j2].Equals("RFM") || Kata2[j2].Equals("RFM1") || Kata2[j2].Equals("RFM2") || Kata2[j2].Equals("RFM3") || Kata2[j2].Equals("RF") || Kata2[j2].Equals("RF1") || Kata2[j2].Equals("RF2") || Kata2[j2].Equals("RF3") || Kata2[j2].Equals("5K") || Kata2[j2].Equals("5K1") || Kata2[j2].Equals("5K2") || Kata2[j2].Equals("5K3") || Kata2[j2].Equals("STRM") || Kata2[j2].Equals("STRM1") || Kata2[j2].Equals("STRM2") || Kata2[j2].Equals("STRM3") || Kata2[j2].Equals("STR") || Kata2[j2].Equals("STR1") || Kata2[j2].Equals("STR2") || Kata2[j2].Equals("STR3") || Kata2[j2].Equals("JPSTR") || Kata2[j2].Equals("JPSTR1") || Kata2[j2].Equals("JPSTR2") || Kata2[j2].Equals("JPSTR3") || Kata2[j2].Equals("JP5K") || Kata2[j2].Equals("JP5K1") || Kata2[j2].Equals("JP5K2") || Kata2[j2].Equals("JP5K3") || Kata2[j2].Equals("JPRF") || Kata2[j2].Equals("JPRF1") || Kata2[j2].Equals("JPRF2") || Kata2[j2].Equals("JPRF3"))
                {
                    Kata2[j2] = "<color=red>" + Kata2[j2] + "</color>";
                }
                else
                {
                    Kata2[j2] = "<color=black>" + Kata2[j2] + "</color>";
                }

                Bab2 = (Bab2 + " ") + Kata2[j2];
            }
            // The replacement covers the whole rebuilt string, so every 1, 2 or 3 becomes a
            // superscript. For example, "RF2" becomes "<color=red>RF²</color>".
            DetailTable[j].history.text = Bab2.Replace("1", "¹").Replace("2", "²").Replace("3", "³");
            #endregion
        }

        // The spinner is hidden only after every row has been filled.
        loading.SetActive(false);

        yield return null;
    }

    #endregion
}

#region Kelas

/// <summary>
/// Field names must match the JSON keys for JsonUtility to fill them.
/// </summary>
[System.Serializable]
public class MejaArray
{
    public MejaDetail[] meja;
}

/// <summary>
/// Every field arrives encrypted; ShowTable decrypts each one before display.
/// </summary>
[System.Serializable]
public class MejaDetail
{
    public string meja;
    public string username;

    public string royalflush;
    public string fiveking;
    public string strflush;
    public string fourking;

    public string histori;
}

#endregion
