/*
 * Drives the bank panels: showing the company account, confirming a deposit, withdrawing from the
 * deposit and transferring deposit to another user. Each button handler resets or checks its panel
 * and starts a coroutine. That coroutine shows the loading object, posts a WWWForm whose values
 * are all AES-encrypted to a URL held in DataStatic, and reads a plain or encrypted reply.
 * Withdrawals and transfers run in three steps: local validation, a password check against
 * DataStatic.CekPassword, then the request. The Deposit and Credit labels supply every balance and
 * change locally only after a "Success" reply.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using DG.Tweening;

public class BankScript : MonoBehaviour
{
    // ========== CANVAS ==========
    [SerializeField] private GameObject CanvasBank; // Canvas Bank
    /// <summary>
    /// Each of these sub-panels is hidden together with CanvasBank after its request succeeds.
    /// </summary>
    [SerializeField] private GameObject CanvasKonfirmasiDeposit; // Canvas konfirmasi deposit
    [SerializeField] private GameObject CanvasPenarikanDeposit; // Canvas penarikan deposit
    [SerializeField] private GameObject CanvasTransferDeposit; // Canvas transfer deposit

    // ========== UI ==========
    // Bank
    [SerializeField] private TextMeshProUGUI Username; // Username
    /// <summary>
    /// Credit and Deposit are parsed as integers by the withdrawal and transfer code, so they must
    /// hold plain digits; Deposit is rewritten with the new balance after a successful withdrawal
    /// or transfer.
    /// </summary>
    [SerializeField] private TextMeshProUGUI Credit; // Credit
    [SerializeField] private TextMeshProUGUI Deposit; // Deposit
    [SerializeField] private TextMeshProUGUI InfoRekening; // Info Rekening Perusahaan

    // Konfirmasi
    [SerializeField] private TextMeshProUGUI UsernameKonfirmasiDeposit; // UsernameKonfirmasiDeposit
    [SerializeField] private TextMeshProUGUI BankKonfirmasiDeposit; // BankKonfirmasiDeposit
    [SerializeField] private TextMeshProUGUI NamaRekeningKonfirmasiDeposit; // NamaRekeningKonfirmasiDeposit
    [SerializeField] private TextMeshProUGUI NomerRekeningKonfirmasiDeposit; // NomerRekeningKonfirmasiDeposit
    /// <summary>
    /// Typed rupiah amount; NilaiCoin turns it into coins for the label below, and its raw text is
    /// what gets sent.
    /// </summary>
    [SerializeField] private InputField NilaiRupiahKonfirmasiDeposit; // NilaiRupiahKonfirmasiDeposit
    [SerializeField] private TextMeshProUGUI NilaiCoinKonfirmasiDeposit; // NilaiCoinKonfirmasiDeposit

    // Penarikan
    [SerializeField] private TextMeshProUGUI UsernamePenarikanDeposit; // UsernamePenarikanDeposit
    [SerializeField] private TextMeshProUGUI BankPenarikanDeposit; // BankPenarikanDeposit
    [SerializeField] private TextMeshProUGUI NamaRekeningPenarikanDeposit; // NamaRekeningPenarikanDeposit
    [SerializeField] private TextMeshProUGUI NomerRekeningPenarikanDeposit; // NomerRekeningPenarikanDeposit
    [SerializeField] private TextMeshProUGUI SaldoPenarikanDeposit; // SaldoPenarikanDeposit
    [SerializeField] private InputField PenarikanSaldoDeposit; // PenarikanSaldoDeposit
    [SerializeField] private InputField PasswordPenarikanDeposit; // Password Penarikan Deposit
    [SerializeField] private Button tombolPasswordPenarikanDeposit; // Button mata password penarikan deposit

    // Transfer
    [SerializeField] private TextMeshProUGUI UsernameTransferDeposit; // UsernameTransferDeposit
    [SerializeField] private Dropdown NamaPenerimaTransferDeposit; // NamaPenerimaTransferDeposit
    [SerializeField] private TextMeshProUGUI SaldoTransferDeposit; // SaldoTransferDeposit
    [SerializeField] private InputField TransferSaldoDeposit; // TransferSaldoDeposit
    [SerializeField] private InputField PasswordTransferDeposit; // Password Transfer Deposit
    [SerializeField] private Button tombolPasswordTransferDeposit; // Button mata password transfer deposit
    /// <summary>
    /// Eye icons shared by both password buttons: index 0 while the text is masked, index 1 while
    /// it is shown.
    /// </summary>
    [SerializeField] private Sprite[] gambartombolPasswordTransferDeposit;


    // Dan yang lainnya
    [SerializeField] private GameObject loading; // Loading UI

    [SerializeField] private TextMeshProUGUI PesanPeringatanKonfirmasiDeposit; // Pesan peringatan konfirmasi deposit
    [SerializeField] private TextMeshProUGUI PesanPeringatanPenarikanDeposit; // Pesan peringatan penarikan deposit
    [SerializeField] private TextMeshProUGUI PesanPeringatanTransferDeposit; // Pesan peringatan transfer deposit

    [SerializeField] private Button tombolKonfirmasiDeposit; // Tombol kirim konfirmasi deposit
    [SerializeField] private Button tombolPenarikanDeposit; // Tombol kirim penarikan deposit
    /// <summary>
    /// Enabled only when the server returned at least one recipient; PenerimaDepositProgress sets
    /// it.
    /// </summary>
    [SerializeField] private Button tombolTransferDeposit; // Tombol kirim transfer deposit

    // ========== VARIABLE ==========
    int AngkaDeposit;
    /// <summary>
    /// AngkaDeposit and these two are overwritten on every withdrawal or transfer run and are only
    /// read within that run.
    /// </summary>
    int AngkaWithdraw;
    int AngkaPenarikan;

    // Transfer
    private List<string> transfer = new List<string>();
    /// <summary>
    /// Parsed reply of PenerimaDeposit; its usernames are decrypted in place before they are copied
    /// into transfer.
    /// </summary>
    private NamaPenerima DaftarPenerima; // Variable untuk nama penerima transfer deposit

    // ========== BUTTON ==========
    // Ganti char password penarikan deposit
    public void GantiCharPasswordPenarikanDeposit()
    {
        // Changes the mask character, which only shows while contentType is Password.
        PasswordPenarikanDeposit.asteriskChar = '■';
    }

    // Ganti char password transfer deposit
    public void GantiCharPasswordTransferDeposit()
    {
        PasswordTransferDeposit.asteriskChar = '■';
    }

    // Cek password penarikan
    IEnumerator CekPasswordPenarikan()
    {
        // Both user and password are encrypted; the reply is plain text, where "0" means the
        // password did not match.
        WWWForm form = new WWWForm();

        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        form.AddField("password", AESEncrypt.Encrypt(PasswordPenarikanDeposit.text));

        var www = UnityWebRequest.Post(DataStatic.CekPassword, form);

        // ========== SEND TO SERVER ==========
        yield return www.SendWebRequest();

        // Any reply other than "0" starts the withdrawal, which sends the password again and can
        // still get "Salah" back.
        if (www.downloadHandler.text == "0")
        {
            PesanPeringatanPenarikanDeposit.text = "Password salah";
        }
        else
        {
            StartCoroutine(KirimPenarikanDepositProgress());
        }

        yield return null;
    }

    // ========== BUTTON ==========
    // Cek nama penerima transfer deposit
    public void CekNamaPenerimaTransferDeposit()
    {
        // The dropdown is interactable only after PenerimaDepositProgress loaded a non-empty
        // recipient list, so this stands for "recipients exist".
        if (NamaPenerimaTransferDeposit.IsInteractable() == false)
        {
            PesanPeringatanTransferDeposit.text = "Silahkan pilih tujuan";
        }
        else
        {
            PesanPeringatanTransferDeposit.text = "";
            // The amount and password fields stay hidden from PenerimaDeposit until this check
            // passes; the password is cleared each time they appear.
            TransferSaldoDeposit.gameObject.SetActive(true);
            TransferSaldoDeposit.Select();
            PasswordTransferDeposit.text = "";
            PasswordTransferDeposit.gameObject.SetActive(true);
        }
    }

    // Cek password transfer
    IEnumerator CekPasswordTransfer()
    {
        // Same check as CekPasswordPenarikan, but a reply other than "0" starts the transfer
        // request.
        WWWForm form = new WWWForm();

        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        form.AddField("password", AESEncrypt.Encrypt(PasswordTransferDeposit.text));

        var www = UnityWebRequest.Post(DataStatic.CekPassword, form);

        // ========== SEND TO SERVER ==========
        yield return www.SendWebRequest();

        if (www.downloadHandler.text == "0")
        {
            PesanPeringatanTransferDeposit.text = "Password salah";
        }
        else
        {
            StartCoroutine(KirimTransferDepositProgress());
        }

        yield return null;
    }

    // ========== BUTTON ==========
    // Menampilkan password penarikan deposit
    public void ShowHintPasswordPenarikanDeposit()
    {
        // Toggles between masked and visible text and swaps the eye icon to match; Select gives
        // focus back to the field.
        if (PasswordPenarikanDeposit.contentType == InputField.ContentType.Password)
        {
            PasswordPenarikanDeposit.contentType = InputField.ContentType.Standard;
            tombolPasswordPenarikanDeposit.GetComponent<Image>().sprite = gambartombolPasswordTransferDeposit[1];
            PasswordPenarikanDeposit.Select();
        }
        else
        {
            PasswordPenarikanDeposit.contentType = InputField.ContentType.Password;
            tombolPasswordPenarikanDeposit.GetComponent<Image>().sprite = gambartombolPasswordTransferDeposit[0];
            PasswordPenarikanDeposit.Select();
        }
    }

    // Menampilkan password transfer deposit
    public void ShowHintPasswordTransferDeposit()
    {
        // Same toggle as the withdrawal field, using the same two sprites.
        if (PasswordTransferDeposit.contentType == InputField.ContentType.Password)
        {
            PasswordTransferDeposit.contentType = InputField.ContentType.Standard;
            tombolPasswordTransferDeposit.GetComponent<Image>().sprite = gambartombolPasswordTransferDeposit[1];
            PasswordTransferDeposit.Select();
        }
        else
        {
            PasswordTransferDeposit.contentType = InputField.ContentType.Password;
            tombolPasswordTransferDeposit.GetComponent<Image>().sprite = gambartombolPasswordTransferDeposit[0];
            PasswordTransferDeposit.Select();
        }
    }

    // ========== BANK ==========
    // ========== BUTTON ==========
    public void InformasiRekening()
    {
        // Cleared first so old text does not stay visible while the request runs.
        InfoRekening.text = "";
        StartCoroutine(InformasiRekeningProgress());
    }

    IEnumerator InformasiRekeningProgress()
    {
        // Tampilkan loading
        loading.SetActive(true);

        // Kirim permintaan informasi rekening ke server
        var www = UnityWebRequest.Get(DataStatic.InformasiRekening);

        yield return www.SendWebRequest();

        // The reply must be AES-encrypted Base64; Decrypt throws on anything else, which ends the
        // coroutine with the loading object still shown.
        InfoRekening.text = AESEncrypt.Decrypt(www.downloadHandler.text);

        // Waits one frame before hiding the loading object.
        yield return null;

        // Matikan loading
        loading.SetActive(false);
    }

    // ========== BANK ==========
    // ========== BUTTON ==========
    public void KonfirmasiDeposit()
    {
        // Every field is reset before the request, warning included, so an earlier deposit attempt
        // leaves nothing behind.
        UsernameKonfirmasiDeposit.text = "";
        BankKonfirmasiDeposit.text = "";
        NamaRekeningKonfirmasiDeposit.text = "";
        NomerRekeningKonfirmasiDeposit.text = "";
        NilaiRupiahKonfirmasiDeposit.text = "";
        NilaiCoinKonfirmasiDeposit.text = "";
        PesanPeringatanKonfirmasiDeposit.text = "";
        StartCoroutine(KonfirmasiDepositProgress());
    }

    IEnumerator KonfirmasiDepositProgress()
    {
        // Tampilkan loading
        loading.SetActive(true);

        // Kirim permintaan data rekening ke server
        WWWForm form = new WWWForm();

        form.AddField("user", AESEncrypt.Encrypt(Username.text));

        // KonfirmasiDeposit returns the bank details used here and again in
        // PenarikanDepositProgress.
        var www = UnityWebRequest.Post(DataStatic.KonfirmasiDeposit, form);

        yield return www.SendWebRequest();


        // The decrypted reply needs at least three '>'-separated parts, in this order: bank,
        // account name, account number; e.g. "bank>name>123" gives BANK, NAME and 123, while fewer
        // parts throw IndexOutOfRangeException.
        string[] text = AESEncrypt.Decrypt(www.downloadHandler.text).Split('>');
        UsernameKonfirmasiDeposit.text = Username.text.ToUpper();
        BankKonfirmasiDeposit.text = text[0].ToUpper();
        NamaRekeningKonfirmasiDeposit.text = text[1].ToUpper();
        NomerRekeningKonfirmasiDeposit.text = text[2];
        // Focus moves to the rupiah field so the amount can be typed next.
        NilaiRupiahKonfirmasiDeposit.Select();

        yield return null;

        // Matikan loading
        loading.SetActive(false);
    }

    // ========== BUTTON ==========
    public void NilaiCoin()
    {
        // Converts rupiah to coins at 100 rupiah per coin for amounts of at least 100000; smaller
        // amounts clear the coin label. Example: 150050 gives 150050 / 100 = 1500 coins, the
        // remainder dropped by integer division. int.Parse throws on non-digits or on values above
        // 2147483647.
        if (NilaiRupiahKonfirmasiDeposit.text.Length == 0)
        {
            NilaiCoinKonfirmasiDeposit.text = "";
        }
        else if (int.Parse(NilaiRupiahKonfirmasiDeposit.text) >= 100000)
        {
            int temp = int.Parse(NilaiRupiahKonfirmasiDeposit.text);
            int angka = (temp / 100);
            // Writing the parsed value back drops leading zeros, e.g. "0150000" becomes "150000".
            NilaiRupiahKonfirmasiDeposit.text = temp.ToString();
            NilaiCoinKonfirmasiDeposit.text = angka.ToString();
        }
        else
        {
            NilaiCoinKonfirmasiDeposit.text = "";
        }
    }

    // Kirim permintaan konfirmasi deposit
    public void KirimKonfirmasiDeposit()
    {
        // Checks run in order and only the first empty field is reported; the coin label is not
        // among them, so an amount under 100000 is sent with an empty deposit value.
        if (BankKonfirmasiDeposit.text.Length == 0)
        {
            PesanPeringatanKonfirmasiDeposit.text = "Bank tidak boleh kosong";
        }
        else if (NamaRekeningKonfirmasiDeposit.text.Length == 0)
        {
            PesanPeringatanKonfirmasiDeposit.text = "Nama rekening tidak boleh kosong";
        }
        else if (NomerRekeningKonfirmasiDeposit.text.Length == 0)
        {
            PesanPeringatanKonfirmasiDeposit.text = "Nomer rekening tidak boleh kosong";
        }
        else if (NilaiRupiahKonfirmasiDeposit.text.Length == 0)
        {
            PesanPeringatanKonfirmasiDeposit.text = "Nilai deposit tidak boleh kosong";
        }
        else
        {
            StartCoroutine(KirimKonfirmasiDepositProgress());
        }
    }

    IEnumerator KirimKonfirmasiDepositProgress()
    {
        // Tampilkan loading
        loading.SetActive(true);

        // Kirim konfirmasi deposit ke server
        WWWForm form = new WWWForm();

        // All five values are sent encrypted, each as the text currently shown in its field.
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        form.AddField("namarekening", AESEncrypt.Encrypt(NamaRekeningKonfirmasiDeposit.text));
        form.AddField("nomerrekening", AESEncrypt.Encrypt(NomerRekeningKonfirmasiDeposit.text));
        form.AddField("rupiah", AESEncrypt.Encrypt(NilaiRupiahKonfirmasiDeposit.text));
        form.AddField("deposit", AESEncrypt.Encrypt(NilaiCoinKonfirmasiDeposit.text));

        var www = UnityWebRequest.Post(DataStatic.KirimKonfirmasiDeposit, form);

        yield return www.SendWebRequest();

        // Matikan loading
        loading.SetActive(false);

        // Only "Success" and "Fail" change the UI; any other reply leaves the panel open with its
        // current warning.
        if (www.downloadHandler.text == "Success")
        {
            NilaiRupiahKonfirmasiDeposit.text = "";
            NilaiCoinKonfirmasiDeposit.text = "";
            PesanPeringatanKonfirmasiDeposit.text = "";
            // Both canvases are hidden and a popup reports success; the amounts were cleared so
            // the next visit starts empty.
            CanvasBank.SetActive(false);
            CanvasKonfirmasiDeposit.SetActive(false);
            PeringatanPlay.instance.PopupText("Konfirmasi deposit berhasil");
        }
        else if (www.downloadHandler.text == "Fail")
        {
            PesanPeringatanKonfirmasiDeposit.text = "Konfirmasi deposit gagal";
        }

        yield return null;
    }

    // ========== BANK ==========
    // ========== BUTTON ==========
    // Menampilkan body penarikan deposit berdasarkan username
    public void PenarikanDeposit()
    {
        // Resets the panel, password included, before loading the account details.
        UsernamePenarikanDeposit.text = "";
        BankPenarikanDeposit.text = "";
        NamaRekeningPenarikanDeposit.text = "";
        NomerRekeningPenarikanDeposit.text = "";
        SaldoPenarikanDeposit.text = "";
        PenarikanSaldoDeposit.text = "";
        PasswordPenarikanDeposit.text = "";
        PesanPeringatanPenarikanDeposit.text = "";
        PenarikanSaldoDeposit.Select();
        StartCoroutine(PenarikanDepositProgress());
    }

    IEnumerator PenarikanDepositProgress()
    {
        // Tampilkan loading
        loading.SetActive(true);

        // Kirim permintaan penarikan deposit ke server
        WWWForm form = new WWWForm();

        // Isi username
        form.AddField("user", AESEncrypt.Encrypt(Username.text));

        // Posts to the same KonfirmasiDeposit URL and parses the reply the same way as
        // KonfirmasiDepositProgress.
        var www = UnityWebRequest.Post(DataStatic.KonfirmasiDeposit, form);

        // ========== SEND TO SERVER ==========
        yield return www.SendWebRequest();

        // Ambil data bank deposit
        string[] text = AESEncrypt.Decrypt(www.downloadHandler.text).Split('>');
        UsernamePenarikanDeposit.text = Username.text.ToUpper();
        BankPenarikanDeposit.text = text[0].ToUpper();
        NamaRekeningPenarikanDeposit.text = text[1].ToUpper();
        NomerRekeningPenarikanDeposit.text = text[2];
        // The balance shown here is copied from the Deposit label, not from the server reply;
        // validation compares against it.
        SaldoPenarikanDeposit.text = Deposit.text;

        yield return null;

        // Matikan loading
        loading.SetActive(false);
    }

    // ========== BUTTON ==========
    public void KirimPenarikanDeposit() // Validasi kirim penarikan deposit
    {
        // Validates the withdrawal locally before any password check; the first failing rule sets
        // the warning and stops.
        if (BankPenarikanDeposit.text.Length == 0)
        {
            PesanPeringatanPenarikanDeposit.text = "Bank tidak boleh kosong";
        }
        else if (NamaRekeningPenarikanDeposit.text.Length == 0)
        {
            PesanPeringatanPenarikanDeposit.text = "Nama rekening tidak boleh kosong";
        }
        else if (NomerRekeningPenarikanDeposit.text.Length == 0)
        {
            PesanPeringatanPenarikanDeposit.text = "Nomer rekening tidak boleh kosong";
        }
        else if (SaldoPenarikanDeposit.text.Length == 0)
        {
            PesanPeringatanPenarikanDeposit.text = "Saldo deposit tidak boleh kosong";
        }
        else if (PenarikanSaldoDeposit.text.Length == 0)
        {
            PesanPeringatanPenarikanDeposit.text = "Penarikan harus lebih dari 0";
        }
        else
        {
            if (PenarikanSaldoDeposit.text != "")
            {
                // int.Parse throws on non-digit text, so both fields must hold plain integers.
                int PSaldo = int.Parse(PenarikanSaldoDeposit.text);
                int Saldo = int.Parse(SaldoPenarikanDeposit.text);

                // Rules run in this order, e.g. with balance 50000: 60000 exceeds the balance,
                // -1000 is not above 0, 25500 is not a multiple of 1000, and 25000 goes on to the
                // password check.
                if (PSaldo > Saldo)
                {
                    PesanPeringatanPenarikanDeposit.text = "Penarikan melebihi saldo";
                }
                else if (PSaldo <= 0)
                {
                    PesanPeringatanPenarikanDeposit.text = "Penarikan harus lebih dari 0";
                }
                else if (PSaldo % 1000 != 0)
                {
                    PesanPeringatanPenarikanDeposit.text = "Penarikan harus kelipatan 1000";
                }
                else if (PasswordPenarikanDeposit.text.Length == 0)
                {
                    PesanPeringatanPenarikanDeposit.text = "Password tidak boleh kosong";
                }
                else
                {
                    // CekPasswordPenarikan starts KirimPenarikanDepositProgress only on a reply
                    // other than "0".
                    StartCoroutine(CekPasswordPenarikan());
                }
            }
        }
    }

    IEnumerator KirimPenarikanDepositProgress()
    {
        // Tampilkan loading
        loading.SetActive(true);

        // The Deposit label, not SaldoPenarikanDeposit, gives the current balance; e.g. 50000 -
        // 20000 = 30000 is sent as the new balance.
        AngkaDeposit = int.Parse(Deposit.text);
        AngkaPenarikan = int.Parse(PenarikanSaldoDeposit.text);
        int DepositSekarang = AngkaDeposit - AngkaPenarikan;

        // Ambil credit x pengali
        int CreditKali = int.Parse(MenuPanel.instance.lbKali) * int.Parse(Credit.text);

        // Kirim permintaan penarikan deposit ke server
        WWWForm form = new WWWForm();

        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        form.AddField("debet", AESEncrypt.Encrypt(PenarikanSaldoDeposit.text));
        form.AddField("nomerrekening", AESEncrypt.Encrypt(NomerRekeningPenarikanDeposit.text));

        // The client-computed new balance goes out alongside the original balance in depositawal.
        form.AddField("deposit", AESEncrypt.Encrypt(DepositSekarang.ToString()));
        form.AddField("password", AESEncrypt.Encrypt(PasswordPenarikanDeposit.text));

        // Cashback is always sent as zero.
        form.AddField("cashback", AESEncrypt.Encrypt("0"));
        form.AddField("depositawal", AESEncrypt.Encrypt(Deposit.text));
        form.AddField("credit", AESEncrypt.Encrypt(Credit.text));
        // creditkali is MenuPanel.instance.lbKali times the Credit label, e.g. 5 * 200 = 1000;
        // both must parse as integers or the coroutine stops with the loading object shown.
        form.AddField("creditkali", AESEncrypt.Encrypt(CreditKali.ToString()));

        var www = UnityWebRequest.Post(DataStatic.KirimPenarikanDeposit, form);

        // ========== SEND TO SERVER ==========
        yield return www.SendWebRequest();

        // Matikan loading
        loading.SetActive(false);

        // Labels take the locally computed balance only on "Success"; "Fail" and "Salah" set a
        // warning and leave the balance as is, and other replies change nothing.
        if (www.downloadHandler.text == "Success")
        {
            Deposit.text = DepositSekarang.ToString();
            SaldoPenarikanDeposit.text = DepositSekarang.ToString();
            PenarikanSaldoDeposit.text = "";
            PasswordPenarikanDeposit.text = "";
            PesanPeringatanPenarikanDeposit.text = "";
            CanvasBank.SetActive(false);
            CanvasPenarikanDeposit.SetActive(false);
            PeringatanPlay.instance.PopupText("Penarikan deposit berhasil");
        }
        else if (www.downloadHandler.text == "Fail")
        {
            PesanPeringatanPenarikanDeposit.text = "Penarikan deposit gagal";
        }
        else if (www.downloadHandler.text == "Salah")
        {
            PesanPeringatanPenarikanDeposit.text = "Password salah";
        }

        yield return null;
    }

    // ========== BANK ==========
    // ========== BUTTON ==========
    public void PenerimaDeposit()
    {
        // Resets the transfer panel and hides the amount and password fields until
        // CekNamaPenerimaTransferDeposit shows them.
        UsernameTransferDeposit.text = "";
        SaldoTransferDeposit.text = "";
        // Index 0 is the "Penerima Transfer" placeholder once the options are loaded.
        NamaPenerimaTransferDeposit.value = 0;
        TransferSaldoDeposit.text = "";
        TransferSaldoDeposit.gameObject.SetActive(false);
        PasswordTransferDeposit.text = "";
        PasswordTransferDeposit.gameObject.SetActive(false);
        PesanPeringatanTransferDeposit.text = "";
        StartCoroutine(PenerimaDepositProgress());
    }

    IEnumerator PenerimaDepositProgress()
    {
        // Tampilkan loading
        loading.SetActive(true);

        // Kirim permintaan daftar penerima transfer deposit ke server
        WWWForm form = new WWWForm();

        // Isi username
        form.AddField("user", AESEncrypt.Encrypt(Username.text));

        var www = UnityWebRequest.Post(DataStatic.PenerimaDeposit, form);

        // ========== SEND TO SERVER ==========
        yield return www.SendWebRequest();

        UsernameTransferDeposit.text = Username.text;

        // "kosong" means no recipients: the dropdown is emptied and it and the send button are
        // disabled, which KirimTransferDeposit and CekNamaPenerimaTransferDeposit read as no
        // destination.
        if (www.downloadHandler.text == "kosong")
        {
            transfer.Clear();

            NamaPenerimaTransferDeposit.ClearOptions();

            NamaPenerimaTransferDeposit.interactable = false;

            tombolTransferDeposit.interactable = false;
        }
        else
        {
            // Ambil daftar nama
            DaftarPenerima = JsonUtility.FromJson<NamaPenerima>(www.downloadHandler.text);

            // The list is rebuilt on every load with the placeholder first, so recipient names
            // start at index 1.
            transfer.Clear();

            transfer.Add("Penerima Transfer");

            // Tampilkan semua daftar penerima
            foreach (penerima detailpenerima in DaftarPenerima.transfer)
            {
                // Each username arrives encrypted and is decrypted in place before it is listed.
                detailpenerima.username = AESEncrypt.Decrypt(detailpenerima.username);
                transfer.Add(detailpenerima.username);
            }

            NamaPenerimaTransferDeposit.ClearOptions();

            NamaPenerimaTransferDeposit.AddOptions(transfer);

            NamaPenerimaTransferDeposit.interactable = true;

            tombolTransferDeposit.interactable = true;

            // Waits a frame only in this branch; in the empty case the loading object is hidden in
            // the same frame.
            yield return null;
        }

        // The balance shown on the transfer panel is copied from the Deposit label.
        SaldoTransferDeposit.text = Deposit.text;

        // Matikan loading
        loading.SetActive(false);
    }

    // ========== BUTTON ==========
    public void KirimTransferDeposit() // Validasi kirim transfer deposit
    {
        // Same rule order as the withdrawal: recipients exist, balance and amount present, then
        // amount within balance, above 0, a multiple of 1000, and a password entered.
        if (NamaPenerimaTransferDeposit.IsInteractable() == false)
        {
            PesanPeringatanTransferDeposit.text = "Silahkan pilih tujuan";
        }
        else if (SaldoTransferDeposit.text.Length == 0)
        {
            PesanPeringatanTransferDeposit.text = "Saldo deposit tidak boleh kosong";
        }
        else if (TransferSaldoDeposit.text.Length == 0)
        {
            PesanPeringatanTransferDeposit.text = "Transfer harus lebih dari 0";
        }
        else
        {
            // Example with balance 50000: 60000 is over the balance, 0 is not above 0, 1500 is not
            // a multiple of 1000, and 10000 goes on to CekPasswordTransfer.
            int JmlTransfer = int.Parse(TransferSaldoDeposit.text);
            int JmlSaldoTransfer = int.Parse(SaldoTransferDeposit.text);

            if (JmlTransfer > JmlSaldoTransfer)
            {
                PesanPeringatanTransferDeposit.text = "Transfer melebihi saldo deposit";
            }
            else if (JmlTransfer <= 0)
            {
                PesanPeringatanTransferDeposit.text = "Transfer harus lebih dari 0";
            }
            else if (JmlTransfer % 1000 != 0)
            {
                PesanPeringatanTransferDeposit.text = "Transfer harus kelipatan 1000";
            }
            else if (PasswordTransferDeposit.text.Length == 0)
            {
                PesanPeringatanTransferDeposit.text = "Password tidak boleh kosong";
            }
            else
            {
                StartCoroutine(CekPasswordTransfer());
            }
        }
    }

    IEnumerator KirimTransferDepositProgress()
    {
        // Tampilkan loading
        loading.SetActive(true);

        // Variable angka yang mau diproses
        AngkaDeposit = int.Parse(Deposit.text);
        // The new balance comes from the Deposit label, e.g. 50000 - 10000 = 40000, and is sent as
        // deposit.
        AngkaWithdraw = int.Parse(TransferSaldoDeposit.text);
        int DepositSekarang = AngkaDeposit - AngkaWithdraw;

        // Ambil credit x pengali
        int CreditKali = int.Parse(MenuPanel.instance.lbKali) * int.Parse(Credit.text);

        // Kirim permintaan transfer deposit ke server
        WWWForm form = new WWWForm();

        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        // The recipient is the text of the selected dropdown option, the decrypted username,
        // encrypted again for the request.
        form.AddField("penerima", AESEncrypt.Encrypt(NamaPenerimaTransferDeposit.options[NamaPenerimaTransferDeposit.value].text));
        form.AddField("transfer", AESEncrypt.Encrypt(TransferSaldoDeposit.text));
        form.AddField("deposit", AESEncrypt.Encrypt(DepositSekarang.ToString()));
        form.AddField("password", AESEncrypt.Encrypt(PasswordTransferDeposit.text));

        form.AddField("cashback", AESEncrypt.Encrypt("0"));
        form.AddField("depositawal", AESEncrypt.Encrypt(Deposit.text));
        form.AddField("credit", AESEncrypt.Encrypt(Credit.text));
        // creditkali is computed as in the withdrawal request.
        form.AddField("creditkali", AESEncrypt.Encrypt(CreditKali.ToString()));

        var www = UnityWebRequest.Post(DataStatic.KirimTransferDeposit, form);

        // ========== SEND TO SERVER ==========
        yield return www.SendWebRequest();

        // Matikan loading
        loading.SetActive(false);

        // On "Success" the panel returns to its initial state, the balance labels take the new
        // value and a popup confirms; "Fail" and "Salah" only set the warning.
        if (www.downloadHandler.text == "Success")
        {
            NamaPenerimaTransferDeposit.value = 0;
            Deposit.text = DepositSekarang.ToString();
            SaldoTransferDeposit.text = DepositSekarang.ToString();
            TransferSaldoDeposit.text = "";
            TransferSaldoDeposit.gameObject.SetActive(false);
            PasswordTransferDeposit.text = "";
            PasswordTransferDeposit.gameObject.SetActive(false);
            PesanPeringatanTransferDeposit.text = "";
            CanvasBank.SetActive(false);
            CanvasTransferDeposit.SetActive(false);
            PeringatanPlay.instance.PopupText("Transfer deposit berhasil");
        }
        else if (www.downloadHandler.text == "Fail")
        {
            PesanPeringatanTransferDeposit.text = "Transfer deposit gagal";
        }
        else if (www.downloadHandler.text == "Salah")
        {
            PesanPeringatanTransferDeposit.text = "Password salah";
        }

        yield return null;
    }
}

/// <summary>
/// The recipients' reply of PenerimaDeposit; each username arrives encrypted.
/// </summary>
[System.Serializable]
public class NamaPenerima
{
    /// <summary>
    /// Filled by JsonUtility from the reply's "transfer" key, so the field name must match the
    /// JSON.
    /// </summary>
    public penerima[] transfer;
}

/// <summary>
/// Serializable so JsonUtility can fill it; username must match the JSON field name.
/// </summary>
[System.Serializable]
public class penerima
{
    public string username;
}
