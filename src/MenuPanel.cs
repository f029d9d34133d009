/*
 * Runs the table screen of a card game client. Start waits 0.45 s, fills the name and balances
 * from DataGlobal, then chains server calls: a date fetch, then the table load, each retrying
 * every second until it succeeds. The table load either opens a first-message screen for a player
 * with no table, or copies '>'-separated fields into labels and round state and then reads the
 * cards. While PlayActive is set, Update runs three timers: a masukKartu call after waitTime, the
 * scrolling announcement that is fetched again on each wrap, and a seat check every refreshRate
 * seconds that can request a deposit fetch for the next tick.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public partial class MenuPanel : MonoBehaviour
{
    public Image ImageTombolDeal;
    public Sprite[] GambarTombolDeal;

    public Button TombolPenarikanSamping;
    public Button TombolTransferSamping;
    public Button TombolPilihanSamping;
    public Button TombolGantungSamping;
    private int gantian5, gantian6, gantian7, gantian8;

    [SerializeField] private UnityEngine.UI.Slider VolumeSlider;
    [SerializeField] private UnityEngine.UI.Toggle soundOnToggle;

    /// <summary>
    /// Set true only at the end of StarFormPlay, so Update does nothing until m_textRectTransform
    /// and the scroll start position exist.
    /// </summary>
    private Boolean PlayActive;
    /// <summary>
    /// KirimanDeposit, KirimanCashback, Hitung and HitungCashback hold the amounts
    /// CekDepositCoroutine parses and the new totals it writes back to the labels.
    /// </summary>
    private int TakeCoinWin, NilaiDeposit, NilaiCashback, NilaiCredit, Kali, bet01, bet02, bet03, bet04,
        AcakKartuBigSmall, Acak, AcakMusikWin4KStrf5k, AcakMusikColok, KirimanDeposit, KirimanCashback, Hitung, HitungCashback, hasil;
    public string lSatu, lDua, lTiga, lEmpat, lLima, lEnam, lTujuh;
    /// <summary>
    /// Filled by lanjutBacaKartuLagi with the seven two-character slices of eData, in order.
    /// </summary>
    public string bSatu = "", bDua = "", bTiga = "", bEmpat = "", bLima = "", bEnam = "", bTujuh = "";
    /// <summary>
    /// eData is the card string from field 25 of the AwalMain reply; bPlay and lbKali come from
    /// fields 28 and 29.
    /// </summary>
    public string eData = "", bPlay = "0", lbKali = "1";
    /// <summary>
    /// WinMusic false lets getAnnouncement play a win sound, and lanjutBacaKartuLagi sets it false
    /// again. FlashAktif true lets KartuFlashStart begin the flash loop; Start sets it false and
    /// KartuFlashStop sets it back to true.
    /// </summary>
    public bool WinMusic, FlashAktif = true;
    // Round state, each starting at the value that the code resets it to where it does.
    private string bKlik = "0", bMouse = "0", eScan = "1", eBet = "", bType = "0", lbType = "0", lbKodeJP = "B",
        eStatus = "B", eStatusJP = "JP B", lbGantiColok = "TDK", lbABonus = "0", lbKecil = "", keterangan = "";
    private string lbTimer = "0", bTimer = "0", lbTimerJP = "0", lbTimerTakeCoinWin = "0", lbJPnya = "0";
    private string Colok1 = "", Colok2 = "", Colok3 = "", TutupColok1 = "", TutupColok2 = "", TutupColok3 = "";
    private string PilihGame = "BOLATANGKAS", MusicAcakWin4KStrf5k = "", MusicAcakWinColok = "";
    /// <summary>
    /// getAnnouncement picks one of these five values at random, and each value selects one of five
    /// DataGlobal sounds.
    /// </summary>
    private String[] MusicWin4KStrf5k = { "1", "2", "3", "4", "5" };
    private String[] MusicWinColok = { "1", "2", "3", "4", "5", "6" };
    private System.Random random = new System.Random();
    /// <summary>
    /// tempPengumuman is the last announcement number, sent as NoPeng and replaced by the number in
    /// the reply.
    /// </summary>
    private int PosisiKartu = 1, tempPengumuman;
    /// <summary>
    /// CekKirimanDeposit is set when the seat check answers "2" and is cleared by the next tick of
    /// Update before the deposit fetch starts.
    /// </summary>
    private bool FormMain, CekKirimanDeposit;
    private Color warnaGelap = new Color32(110, 110, 110, byte.MaxValue);
    private Color warnaGelapMati = new Color32(77, 77, 77, byte.MaxValue);
    // Seconds: a card opened, a flash step, a save without masukKartu, a seat check; and the running
    // text's speed.
    private float KecepatanBukaanKartu = 0.2f, KecepatanBukaanKartuFlash = 0.5f, waitTime = 10f, interpolationPeriod = refreshRate, scrollSpeed = 10f;
    /// <summary>
    /// Adds up for the seat check. The interval is subtracted, not zeroed, so the leftover fraction
    /// counts toward the next check.
    /// </summary>
    private float time;
    /// <summary>
    /// eData split on spaces; exactly four parts send card reading to
    /// scanKembarlanjutBacaKartuLagi.
    /// </summary>
    private String[] ptgKartu;
    private String[] KartuBigSmallDraw; //Untuk Bukaan Big Small Nanti
    private String[] KartuDrawSmallBig;//Untuk Bukaan Big Small juga
    [SerializeField]
    private SpriteRenderer[] Kartu;
    public Sprite[] club, diamond, heart, spade, tutup, joker;

    [SerializeField]
    private int posisiBerapa;
    public int modeBerapa;



    public Button TombolColok,
        TombolCoinPlus,
        TombolCoinMinus,
        TombolBigSmall,
        TombolBetCollect,
        TombolDeal,
        TombolMenu;

    [SerializeField]
    private Button
        TombolBigSmallExit,
        TombolBigSmallBig,
        TombolBigSmallSmall;

    public Button
        TombolHome;

    public TextMeshProUGUI
        Username,
        AngkaDeposit,
        AngkaCashback,
        AngkaCreditAwal,
        AngkaDepositAwal,
        Meja,
        Room;
    public GameObject Full;
    public TextMeshProUGUI AngkaFull;
    public GameObject Credit;
    public TextMeshProUGUI AngkaCredit;
    public GameObject Bet;
    public TextMeshProUGUI BetSatu, BetDua, BetTiga, BetEmpat, M1, M2, X, Dua;

    public TextMeshProUGUI
        NilaiBonusRoyalFlush,
        NilaiBonus5ofAKing,
        NilaiBonusStraightFlush,
        NilaiBonus4ofAKing,
        NilaiBonusFullHouse,
        NilaiBonus,
        NilaiRoyalFlush,
        NilaiAKingOf5,
        NilaiStraightFlush,
        NilaiAKingOf4,
        NilaiFullHouse,
        NilaiFlush,
        NilaiStraight,
        NilaiAKingOf3,
        NilaiPair2,
        NilaiAcePair;
    public TextMeshProUGUI
        RoyalFlush,
        FiveOfKind,
        StraightFlush,
        FourOfKind,
        FullHouse,
        Flush,
        Straight,
        ThreeOfKind,
        TwoPairs,
        AcePair;

    public TextMeshProUGUI HasilBigSmall;

    [SerializeField]
    private GameObject
        PesanPertamaCanvas;

    [SerializeField]
    private TextMeshProUGUI
        PesanPertamaText;

    [SerializeField]
    private GameObject
        ChatCanvas,
        loading;
    public GameObject MenuAwal;

    public Image BackgroundPlay;
    public Sprite[] gambarBackgroundPlay;
    public Image BackgroundLogoPlay;

    private string Port;
    private string Sekarang;
    private string Kemarin;

    /// <summary>
    /// Used both as interpolationPeriod, the seat check, and as the repeat interval of the message
    /// poll.
    /// </summary>
    const float refreshRate = 3f; //Checking interval

    /// <summary>
    /// Set in Awake, so if several MenuPanel objects wake, the last one is the one that is
    /// reachable here.
    /// </summary>
    public static MenuPanel instance;
    private int PosisiKartuFlash;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Camera.main.aspect = 2.0f;
        Screen.orientation = ScreenOrientation.LandscapeLeft; //Setting Orientasi always LandscapeLeft
        // Called by name through Invoke, so renaming StarFormPlay silently stops the screen from
        // starting.
        Invoke("StarFormPlay", 0.45f);


    }

    private void StarFormPlay()
    {
        BackgroundPlay.GetComponent<Image>().sprite = gambarBackgroundPlay[0];

        MenuAwal.gameObject.SetActive(true);
        Username.gameObject.SetActive(true);
        Username.text = DataGlobal.instance.Username;
        AngkaDeposit.gameObject.SetActive(true);
        AngkaDeposit.text = DataGlobal.instance.Deposit;
        AngkaCashback.text = DataGlobal.instance.Cashback;
        // The cashback label is only ever shown here and in the deposit paths, never hidden, so a
        // zero balance keeps whatever visibility the scene gives it.
        if (AngkaCashback.text != "0")
        {
            AngkaCashback.gameObject.SetActive(true);
        }
        Port = DataGlobal.instance.Port;
        // The loading overlay stays up until ShowPesanPertama hides it. That only happens on the
        // no-table path shown here.
        loading.SetActive(true);
        StartCoroutine(CekTanggal());

        m_textRectTransform = TextBerjalan.GetComponent<RectTransform>();
        startPosition = m_textRectTransform.position;
        // The text is placed at x = -scrollPosition, so it starts at x 326 and moves left as
        // scrollPosition grows.
        scrollPosition = -326f;
        UpdateAnnouncement();

        // Starts a ping loop that runs for as long as this object runs coroutines.
        CheckPing("https://ping.game-host.example/");

        PlayActive = true;
    }

    private void UpdateAnnouncement()
    {
        StartCoroutine(getAnnouncement());
    }

    [SerializeField]
    private TextMeshProUGUI TextBerjalan;
    private TextMeshProUGUI m_cloneTextObject;
    private RectTransform m_textRectTransform;
    /// <summary>
    /// The last winner number, sent as NoWin and replaced by the reply the same way as
    /// tempPengumuman.
    /// </summary>
    private int tempWinner;
    private bool okToScroll;
    /// <summary>
    /// Preferred width of the current announcement text; Update's wrap test uses it.
    /// </summary>
    private float lebar;
    private float scrollPosition;
    private Vector3 startPosition;
    private IEnumerator getAnnouncement()
    {
        // Scrolling pauses while the request is pending. It resumes only after the new width is
        // measured, so the wrap check in Update uses the width of the new text; a failed request
        // lets the old text scroll on, and the next wrap asks again.
        okToScroll = false;
        WWWForm form = new WWWForm();
        // Both counters are sent encrypted, so the server can answer with the announcement after
        // the ones already shown.
        form.AddField("NoPeng", AESEncrypt.Encrypt(tempPengumuman.ToString()));
        form.AddField("NoWin", AESEncrypt.Encrypt(tempWinner.ToString()));
        using UnityWebRequest request = UnityWebRequest.Post(DataStatic.Pengumuman, form);
        yield return request.SendWebRequest();
        if (request.result != UnityWebRequest.Result.Success)
        {
            okToScroll = true;
            yield break;
        }
        // The decrypted reply is "number#number#text". If either number fails to parse, the
        // coroutine ends here and okToScroll stays false.
        string[] parameter = AESEncrypt.Decrypt(request.downloadHandler.text).Split('#');
        tempPengumuman = int.Parse(parameter[0]);
        tempWinner = int.Parse(parameter[1]);
        TextBerjalan.text = parameter[2];
        lebar = TextBerjalan.preferredWidth;
        okToScroll = true;

        if (WinMusic == false)
        {
            // The 5K/STRF test must come before the RF test, because any text containing "STRF"
            // also contains "RF" and would otherwise get the RF sound.
            if (TextBerjalan.text.Contains("5KM") || TextBerjalan.text.Contains("5K") || TextBerjalan.text.Contains("STRFM") || TextBerjalan.text.Contains("STRF"))
            {
                DataGlobal.instance.StopSoundRunningText();
                // Next(5) gives 0 to 4, which maps to "1" to "5"; for example 2 gives "3" and
                // plays SoundTextWin4KSTR5K3.
                AcakMusikWin4KStrf5k = random.Next(MusicWin4KStrf5k.Length);
                MusicAcakWin4KStrf5k = MusicWin4KStrf5k[AcakMusikWin4KStrf5k];
                if (MusicAcakWin4KStrf5k == "1")
                {
                    DataGlobal.instance.SoundTextWin4KSTR5K1();
                }
                else if (MusicAcakWin4KStrf5k == "2")
                {
                    DataGlobal.instance.SoundTextWin4KSTR5K2();
                }
                else if (MusicAcakWin4KStrf5k == "3")
                {
                    DataGlobal.instance.SoundTextWin4KSTR5K3();
                }
                else if (MusicAcakWin4KStrf5k == "4")
                {
                    DataGlobal.instance.SoundTextWin4KSTR5K4();
                }
                else if (MusicAcakWin4KStrf5k == "5")
                {
                    DataGlobal.instance.SoundTextWin4KSTR5K5();
                }
            }
            else if (TextBerjalan.text.Contains("RFM") || TextBerjalan.text.Contains("RF"))
            {
                DataGlobal.instance.StopSoundRunningText();
                DataGlobal.instance.SoundTextWinRF();
            }
        }
    }

    #region CHEKING OFFLINE OR ONLINE
    public void CheckPing(string ip)
    {
        StartCoroutine(StartPing(ip));
    }

    /// <summary>
    /// Checks isDone every 0.05 s, destroys the finished ping, and calls CheckPing again. Each
    /// round starts a new coroutine with a new Ping to the same host.
    /// </summary>
    IEnumerator StartPing(string ip)
    {
        var delay = new WaitForSeconds(0.05f);
        Ping p = new Ping(ip);
        while (!p.isDone)
        {
            yield return delay;
        }
        p.DestroyPing();
        CheckPing(ip);
    }
    #endregion

    #region UPDATE
    private float timer = 0.0f; //ini timernya

    private void Update()
    {
        if (PlayActive == true)
        {
            timer += Time.deltaTime;//menghitung waktu per detik secara otomatis
            // With waitTime at 10, masukExt runs about every 10 s unless the timer is reset
            // elsewhere first.
            if (timer > waitTime)
            {
                timer = 0.0f;
                masukExt();
            }
            if (okToScroll)
            {
                // The text was hidden at the last wrap and comes back only once the new
                // announcement is measured, so it is invisible while the request is pending.
                if (TextBerjalan.gameObject.activeSelf == false)
                    TextBerjalan.gameObject.SetActive(true);
                m_textRectTransform.localPosition = new Vector3(-scrollPosition, 152f, startPosition.z);
                // Moves at scrollSpeed × 9 = 90 units per second. With lebar 800, the run from
                // -326 to past 1126 is 1452 units, about 16 s per pass.
                scrollPosition = scrollPosition + scrollSpeed * 9 * Time.deltaTime;
                if (scrollPosition > lebar + 326)
                {
                    scrollPosition = -326;
                    TextBerjalan.gameObject.SetActive(false);
                    UpdateAnnouncement();
                }
            }
            time += Time.deltaTime;
            if (time >= interpolationPeriod)
            {
                // With interpolationPeriod 3, a port check starts every 3 s. A deposit flagged by
                // one check is fetched on the next tick, 3 s later.
                time -= interpolationPeriod;
                StartCoroutine(CekPortCoroutine());
                if (CekKirimanDeposit == true)
                {
                    // Cleared before the fetch starts, so the ticks that follow do not start a
                    // second fetch; only a failed fetch sets it again.
                    CekKirimanDeposit = false;
                    StartCoroutine(CekDepositCoroutine());
                }
            }
        }
    }
    #endregion
    #region CEK PORT, DEPOSIT DAN PESAN

    /// <summary>
    /// Runs when timer passes waitTime. Every reset of timer follows a masukKartu, so this saves a
    /// seated table's state once waitTime has gone by without one.
    /// </summary>
    private void masukExt()
    {
        // Meja stays empty when AwalMain finds no table, so nothing runs for a player without one.
        if (Meja.text != "")
        {
            masukKartu();
        }
    }

    /// <summary>
    /// The seat check: "0" means the seat is gone and quits, "2" means a deposit waits to be
    /// delivered, which the next check fetches.
    /// </summary>
    IEnumerator CekPortCoroutine()
    {
        WWWForm form = new WWWForm();
        form.AddField("port", AESEncrypt.Encrypt(Port));
        form.AddField("user", AESEncrypt.Encrypt(Username.text));

        UnityWebRequest www = UnityWebRequest.Post(DataStatic.CekPort, form);
        yield return www.SendWebRequest();

        // The reply is compared as raw text, without decryption, unlike the other replies here.
        if (www.downloadHandler.text == "0")
        {
            // Application.Quit has no effect in the Unity Editor, so there this reply leaves the
            // screen running.
            Application.Quit();
        }
        else if (www.downloadHandler.text == "2")
        {
            CekKirimanDeposit = true;
        }
    }

    /// <summary>
    /// Adds the delivered "deposit>cashback" to the displays and shows both in PesanBonusCoin.
    /// </summary>
    IEnumerator CekDepositCoroutine()
    {
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));

        UnityWebRequest www = UnityWebRequest.Post(DataStatic.CekDeposit, form);
        yield return www.SendWebRequest();
        if (www.result != UnityWebRequest.Result.Success)
        {
            // The delivery is fetched again with the next port check.
            CekKirimanDeposit = true;
            yield break;
        }

        // Example: with the labels at 5000 and 0, the reply "2000>100" makes them 7000 and 100 and
        // shows the cashback label.
        string[] kiriman = AESEncrypt.Decrypt(www.downloadHandler.text).Split('>');
        KirimanDeposit = int.Parse(kiriman[0]);
        KirimanCashback = int.Parse(kiriman[1]);
        // The totals are built by parsing the labels, so the displayed text serves as the running
        // balance.
        Hitung = int.Parse(AngkaDeposit.text) + KirimanDeposit;
        HitungCashback = int.Parse(AngkaCashback.text) + KirimanCashback;
        AngkaDeposit.text = Hitung.ToString();
        AngkaCashback.text = HitungCashback.ToString();
        if (AngkaCashback.text != "0")
        {
            AngkaCashback.gameObject.SetActive(true);
        }
        PesanBonusCoin.instance.PopupText("DEPOSIT " + KirimanDeposit, "CASHBACK " + KirimanCashback);
    }

    /// <summary>
    /// The first-message screen of a player with no table; ends with the loading overlay hidden.
    /// </summary>
    IEnumerator ShowPesanPertama()
    {
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));

        UnityWebRequest www = UnityWebRequest.Post(DataStatic.PesanPertama, form);
        yield return www.SendWebRequest();

        PesanPertamaText.text = AESEncrypt.Decrypt(www.downloadHandler.text);
        loading.SetActive(false);
    }

    /// <summary>
    /// The message poll, as in LoginScript: "1" stops it and opens the chat.
    /// </summary>
    public void StartCekPesan()
    {
        // The IsInvoking guard keeps repeated calls from stacking several polls.
        if (!IsInvoking("CekPesan"))
        {
            InvokeRepeating("CekPesan", 1f, refreshRate);
        }
    }
    void CekPesan()
    {
        StartCoroutine(CekPesanCoroutine());
    }
    IEnumerator CekPesanCoroutine()
    {
        WWWForm form = new WWWForm();
        // The "user" field carries the device's IPv4 address here, not the username.
        form.AddField("user", AESEncrypt.Encrypt(IPManager.GetIpv4()));

        UnityWebRequest www = UnityWebRequest.Post(DataStatic.CekPesan, form);
        yield return www.SendWebRequest();

        if (www.downloadHandler.text == "1")
        {
            // Stops the poll after the chat opens; a later StartCekPesan can start it again.
            CancelInvoke("CekPesan");
            ChatCanvas.SetActive(true);
        }
    }
    #endregion
    #region KARTU FLASH

    /// <summary>
    /// Restarts the flash only when it is already running. The stop sets FlashAktif to true, so the
    /// start passes its guard and resets PosisiKartuFlash to 0.
    /// </summary>
    public void CekKartuFlash()
    {
        if (IsInvoking("KartuFlash"))
        {
            KartuFlashStop();
            KartuFlashStart();
        }
    }

    public void KartuFlashStop()
    {
        if (IsInvoking("KartuFlash"))
        {
            CancelInvoke("KartuFlash");
            ResetFlash();
            FlashAktif = true;
        }
        // FormMain is cleared even when no flash was running.
        FormMain = false;
    }

    public void KartuFlashStart()
    {

        // With no table the flash never starts; the only effect is hiding the first-message
        // screen.
        if (Meja.text == "")
        {
            if (PesanPertamaCanvas.activeSelf == true)
            {
                PesanPertamaCanvas.SetActive(false);
            }
        }
        else
        {
            if (FlashAktif == true)
            {
                PosisiKartuFlash = 0;
                if (!IsInvoking("KartuFlash"))
                {
                    // The first flash step comes after 1 s, then one step every 0.5 s.
                    InvokeRepeating("KartuFlash", 1f, KecepatanBukaanKartuFlash);
                }
                FlashAktif = false;
            }
            FormMain = true;
        }
    }
    #endregion

    public IEnumerator CekTanggal()
    {
        UnityWebRequest request = UnityWebRequest.Get(DataStatic.CekTanggal);
        yield return request.SendWebRequest();
        if (request.result != UnityWebRequest.Result.Success)
        {
            // Retries indefinitely, once a second, by starting a fresh coroutine.
            yield return new WaitForSeconds(1f);
            StartCoroutine(CekTanggal());
            yield break;
        }

        string[] parameter = AESEncrypt.Decrypt(request.downloadHandler.text).Split('>');

        // The first field has its year at 0–3, month at 5–6 and day at 8–9; the second field has
        // no separators, with month at 4–5 and day at 6–7. Both are rewritten as day-month-year
        // with dashes.
        Sekarang = parameter[0].Substring(8, 2) + "-" + parameter[0].Substring(5, 2) + "-" + parameter[0].Substring(0, 4);
        Kemarin = parameter[1].Substring(6, 2) + "-" + parameter[1].Substring(4, 2) + "-" + parameter[1].Substring(0, 4);
        yield return null;
        // The table load starts only after both dates are parsed.
        StartCoroutine(AwalMain());
    }
    public IEnumerator AwalMain()
    {
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));

        UnityWebRequest request = UnityWebRequest.Post(DataStatic.AwalMain, form);
        yield return request.SendWebRequest();
        if (request.result != UnityWebRequest.Result.Success)
        {
            yield return new WaitForSeconds(1f);
            StartCoroutine(AwalMain());
            yield break;
        }
        // The raw text "null" means the player has no table. Big/Small is disabled and the
        // first-message screen and message poll start.
        if (request.downloadHandler.text == "null")
        {
            TombolBigSmall.interactable = false;
            PesanPertamaCanvas.SetActive(true);
            StartCoroutine(ShowPesanPertama());
            StartCekPesan();
        }
        else
        {
            DataGlobal.instance.StopSound();
            string[] parameter = AESEncrypt.Decrypt(request.downloadHandler.text).Split('>');
            // Pads the table number to three digits: 7 becomes "007", 42 becomes "042", and 123
            // stays as it is.
            if (int.Parse(parameter[0]) < 10)
            {
                Meja.text = "00" + parameter[0];
            }
            else if (int.Parse(parameter[0]) > 9 && int.Parse(parameter[0]) < 100)
            {
                Meja.text = "0" + parameter[0];
            }
            else
            {
                Meja.text = parameter[0];
            }
            // The reply needs at least 33 fields. Fields 3–6 are bets, 7–11 bonuses, 12–21
            // payouts, 22–23 balances and 24 the room.
            AngkaFull.text = parameter[1];
            BetSatu.text = parameter[3];
            BetDua.text = parameter[4];
            BetTiga.text = parameter[5];
            BetEmpat.text = parameter[6];
            NilaiBonusRoyalFlush.text = parameter[7];
            NilaiBonus5ofAKing.text = parameter[8];
            NilaiBonusStraightFlush.text = parameter[9];
            NilaiBonus4ofAKing.text = parameter[10];
            NilaiBonusFullHouse.text = parameter[11];
            NilaiRoyalFlush.text = parameter[12];
            NilaiAKingOf5.text = parameter[13];
            NilaiStraightFlush.text = parameter[14];
            NilaiAKingOf4.text = parameter[15];
            NilaiFullHouse.text = parameter[16];
            NilaiFlush.text = parameter[17];
            NilaiStraight.text = parameter[18];
            NilaiAKingOf3.text = parameter[19];
            NilaiPair2.text = parameter[20];
            NilaiAcePair.text = parameter[21];
            AngkaDeposit.text = parameter[22];
            AngkaCashback.text = parameter[23];
            if (AngkaCashback.text != "0")
            {
                AngkaCashback.gameObject.SetActive(true);
            }
            Room.text = parameter[24];
            eData = parameter[25];
            bMouse = parameter[26];
            bKlik = parameter[27];
            bPlay = parameter[28];
            lbKali = parameter[29];
            AngkaCredit.text = parameter[2];
            eBet = parameter[30];
            lbKodeJP = parameter[31];
            // The field is stored in DataGlobal, where other scripts can read it.
            DataGlobal.instance.Presentase = parameter[32];
            // Called last, after every state field it depends on (eData, bMouse, bKlik, bPlay,
            // lbKali, eBet) has been set.
            lanjutBacaKartuLagi();
        }
        yield return null;
    }

    [SerializeField]
    Sprite[] JPSprites;
    [SerializeField]
    Image JP;

    private void lanjutBacaKartuLagi()
    {
        WinMusic = false;
        showing();
        OnOffTombolBetCollect();//ON OFF Tombol Bet atau Take Coin
        // eData must hold at least 14 characters. Characters 0–1 go to bSatu and so on up to
        // characters 12–13 in bTujuh; a shorter string throws here.
        bSatu = eData.Substring(0, 2);
        bDua = eData.Substring(2, 2);
        bTiga = eData.Substring(4, 2);
        bEmpat = eData.Substring(6, 2);
        bLima = eData.Substring(8, 2);
        bEnam = eData.Substring(10, 2);
        bTujuh = eData.Substring(12, 2);

        ptgKartu = eData.Split(' ');
        // The colok values are cleared before either reading path runs, so no value is left over
        // from the previous round.
        Colok1 = ""; Colok2 = ""; Colok3 = "";
        TutupColok1 = ""; TutupColok2 = ""; TutupColok3 = "";
        if (ptgKartu.Length == 4)
        {
            scanKembarlanjutBacaKartuLagi();
        }
        else
        {
            lanjutBacaKartuLagi2();
        }
    }

    public Image ImageTombolBet;
    public Sprite[] ImageTombolBetSprites;

    [SerializeField]
    private GameObject BackgroundRoyalFlush; //1
    [SerializeField]
    private GameObject BackgroundFiveOfKind; //2
    [SerializeField]
    private GameObject BackgroundStraightFlush;//3
    [SerializeField]
    private GameObject BackgroundFourOfKind; //4
    [SerializeField]
    private GameObject BackgroundFullHouse; //5
    [SerializeField]
    private GameObject BackgroundFlush; //6
    [SerializeField]
    private GameObject BackgroundStraight;//7
    [SerializeField]
    private GameObject BackgroundThreeOfKind;//8
    [SerializeField]
    private GameObject BackgroundTwoPairs;//9
    [SerializeField]
    private GameObject BackgroundAcePair;//10

    public Button TombolKartu;
    public Button TombolMeja;


}
