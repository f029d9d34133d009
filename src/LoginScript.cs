/*
 * Runs the login screen and its background session with the server. Start fixes the camera aspect,
 * keeps the screen awake and sends the app version; the reply opens an update notice, shows a
 * popup, or is taken as a port for PlayGame. PlayGame restores the saved username and starts
 * polling CekPort and CekPesan. Login and TryLogin send the credentials with that port; on success
 * the username is saved, the account values go to DataGlobal, and GameplayScreen loads behind a
 * 14-frame loading bar. A "1" from CekPesan swaps the login form for the chatting canvas.
 */
using DG.Tweening;
using System.Collections;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LoginScript : MonoBehaviour
{
    [SerializeField] private InputField username;
    [SerializeField] private InputField password;
    [SerializeField] private Image loadingBar;
    /// <summary>
    /// ProgresBar shows indices 0 to 13, so at least 14 frames are needed.
    /// </summary>
    [SerializeField] private Sprite[] gambarloadingBar;
    [SerializeField] private GameObject loading;
    [SerializeField] private Button tombolHintShowPawwordLogin;
    /// <summary>
    /// Index 0 is shown while the password is masked and index 1 while it is visible.
    /// </summary>
    [SerializeField] private Sprite[] gambarHintShowPawwordLogin;
    /// <summary>
    /// Login disables these four buttons together, and every failure branch of TryLogin re-enables
    /// them together.
    /// </summary>
    [SerializeField] private Button tombolLogin;
    [SerializeField] private Button tombolRegistrasi;
    [SerializeField] private Button tombolChatting;
    [SerializeField] private Button tombolExit;

    /// <summary>
    /// Set by PlayGame from a server reply and sent with the login, port-check and exit requests;
    /// it is null until PlayGame has run.
    /// </summary>
    private string Port;
    /// <summary>
    /// Index of the next loading-bar frame; it starts at 0 and is never reset.
    /// </summary>
    int NilaiLoadingBar;
    /// <summary>
    /// Seconds between port and message polls. Divided by 15 it also sets the loading-bar step:
    /// 3.0 / 15 = 0.2 s.
    /// </summary>
    const float refreshRate = 3.0f;
    /// <summary>
    /// Kept between TryLogin and ProgresBar so the loaded scene can be activated only when the bar
    /// finishes.
    /// </summary>
    AsyncOperation ao;

    /// <summary>
    /// When the field named in LoginSalah gains focus, it is emptied along with the warning, so the
    /// user does not have to delete a rejected entry by hand.
    /// </summary>
    void Update()
    {
        if (username.isFocused)
        {
            if (LoginSalah == "Username")
            {
                username.text = "";
                PesanPeringatanLogin.text = "";
                LoginSalah = "";
                return;
            }
        }
        else if (password.isFocused)
        {
            if (LoginSalah == "Password")
            {
                password.text = "";
                PesanPeringatanLogin.text = "";
                LoginSalah = "";
            }
        }
    }

    void Start()
    {
        // With the default ratio fields this is 18 / 9 = 2.0; the inspector can change both
        // values.
        Camera.main.aspect = ratioWidth / ratioHeight;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // DataGlobal.instance must already exist when this runs.
        DataGlobal.instance.SoundIntro();

        // Everything that follows, including the port used for login, depends on the reply to this
        // check.
        StartCoroutine(CekVersi());
    }

    #region Form
    [SerializeField] private TextMeshProUGUI PesanPeringatanLogin;
    [SerializeField] private GameObject LoginCanvas;
    [SerializeField] private GameObject RegistrasiCanvas;
    [SerializeField] private GameObject ChattingCanvas;
    [SerializeField] private GameObject peringatanUpdateCanvas;
    [SerializeField] private TextMeshProUGUI TextUpdate;
    [SerializeField] private GameObject peringatanPlayUpdateCanvas;
    [SerializeField] private TextMeshProUGUI TextUpdatePlay;
    [SerializeField] private float ratioWidth = 18;
    [SerializeField] private float ratioHeight = 9;
    /// <summary>
    /// Names the field rejected by the last login attempt: "Username", "Password", or empty. Update
    /// reads it and resets it.
    /// </summary>
    public string LoginSalah = "";
    /// <summary>
    /// Remembers which screen opened the chat so TutupChatting can return to it.
    /// </summary>
    private string JenisChatting = "";

    private void FormLogin()
    {
        LoginCanvas.SetActive(true);
    }
    private void FormRegistrasi()
    {
        RegistrasiCanvas.SetActive(true);
    }
    private void FormChatting()
    {
        ChattingCanvas.SetActive(true);
    }
    /// <summary>
    /// Invoke looks the method up by name, so renaming FormLogin, FormRegistrasi or FormChatting
    /// breaks these delayed calls without a compile error. The canvas appears 0.45 s after the
    /// orientation is requested.
    /// </summary>
    public void ScreenLoginLandscape()
    {
        Camera.main.aspect = ratioWidth / ratioHeight;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Invoke("FormLogin", 0.45f);
    }
    public void ScreenRegistrasiPortrait()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        // Portrait uses the inverse ratio: 9 / 18 = 0.5 with the defaults.
        Camera.main.aspect = ratioHeight / ratioWidth;
        Invoke("FormRegistrasi", 0.45f);
    }
    public void ScreenChattingLandscape()
    {
        Camera.main.aspect = ratioWidth / ratioHeight;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Invoke("FormChatting", 0.45f);
    }
    #endregion

    #region Play
    public void Play()
    {
        StartCoroutine(CekFreePort());
    }

    /// <summary>
    /// Any reply other than "FULLTABLE" to a request that succeeded is taken as the port and passed
    /// to PlayGame.
    /// </summary>
    IEnumerator CekFreePort()
    {
        loading.SetActive(true);

        WWWForm form = new WWWForm();

        form.AddField("ip", AESEncrypt.Encrypt(IPManager.GetIpv4()));

        UnityWebRequest www = UnityWebRequest.Post(DataStatic.CekFreePort, form);
        yield return www.SendWebRequest();
        string getdata = AESEncrypt.Decrypt(www.downloadHandler.text);

        loading.SetActive(false);

        // "FULLTABLE" is tested before the request status, so that code is acted on whatever the
        // status.
        if (getdata == "FULLTABLE")
        {
            PeringatanLogin.instance.PopupText("Meja penuh, silahkan login lagi nanti");
        }
        else if (www.result != UnityWebRequest.Result.Success)
        {
            PeringatanLogin.instance.PopupText("Koneksi gagal, silahkan login lagi nanti");
        }
        else
        {
            PlayGame(getdata);
        }
    }
    #endregion

    #region UpdateWebsite
    public void UpdateWebsite()
    {
        StartCoroutine(CekWebsite());
    }
    IEnumerator CekWebsite(string play)
    {
        WWWForm form = new WWWForm();

        UnityWebRequest www = UnityWebRequest.Post(DataStatic.CekWebsite, form);
        yield return www.SendWebRequest();
        string getdata = AESEncrypt.Decrypt(www.downloadHandler.text);

        if (play == "PLAYOLD")
        {
            TextUpdatePlay.text = getdata.Replace("https://", "");
            peringatanPlayUpdateCanvas.gameObject.SetActive(true);
        }
        else if (play == "NEWUPDATE")
        {
            TextUpdate.text = getdata.Replace("https://", "");
            peringatanUpdateCanvas.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// This overload takes no code and is reached from UpdateWebsite. It opens the fetched address
    /// directly, and OpenURL then quits the app.
    /// </summary>
    IEnumerator CekWebsite()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();

        UnityWebRequest www = UnityWebRequest.Post(DataStatic.CekWebsite, form);
        yield return www.SendWebRequest();
        string getdata = AESEncrypt.Decrypt(www.downloadHandler.text);
        loading.SetActive(false);

        OpenURL(getdata);
    }
    #endregion

    #region GantiCharPassword
    /// <summary>
    /// Replaces the default mask character of the password field.
    /// </summary>
    public void GantiCharPassword()
    {
        password.asteriskChar = '■';
    }
    #endregion

    #region ShowHintPassword
    /// <summary>
    /// Each press flips between masked and plain text, swaps the button sprite to match and keeps
    /// focus in the field.
    /// </summary>
    public void ShowHintPasswordLogin()
    {
        if (password.contentType == InputField.ContentType.Password)
        {
            password.contentType = InputField.ContentType.Standard;
            tombolHintShowPawwordLogin.GetComponent<Image>().sprite = gambarHintShowPawwordLogin[1];
            password.Select();
        }
        else
        {
            password.contentType = InputField.ContentType.Password;
            tombolHintShowPawwordLogin.GetComponent<Image>().sprite = gambarHintShowPawwordLogin[0];
            password.Select();
        }
    }
    #endregion

    #region CekVersi
    IEnumerator CekVersi()
    {
        loading.SetActive(true);

        WWWForm form = new WWWForm();

        form.AddField("versi", AESEncrypt.Encrypt(DataStatic.AplicationVersion));
        form.AddField("ip", AESEncrypt.Encrypt(IPManager.GetIpv4()));

        UnityWebRequest www = UnityWebRequest.Post(DataStatic.CekVersion, form);
        yield return www.SendWebRequest();
        string getdata = AESEncrypt.Decrypt(www.downloadHandler.text);

        loading.SetActive(false);

        // Replies outside the four known codes are taken as a port number, once the request has
        // succeeded.
        if (getdata == "PLAYOLD")
        {
            StartCoroutine(CekWebsite(getdata));
        }
        else if (getdata == "NEWUPDATE")
        {
            StartCoroutine(CekWebsite(getdata));
        }
        else if (getdata == "FULLTABLE")
        {
            PeringatanLogin.instance.PopupText("Meja penuh, silahkan login lagi nanti");
        }
        else if (getdata == "TUTUP")
        {
            PeringatanLogin.instance.PopupText("Internet bolatangkas belum buka");
        }
        else if (www.result != UnityWebRequest.Result.Success)
        {
            PeringatanLogin.instance.PopupText("Koneksi gagal, silahkan login lagi nanti");
        }
        else
        {
            PlayGame(getdata);
        }
    }
    #endregion

    #region PlayGame
    public void PlayGame(string text)
    {
        // TryLogin keeps this file to one line, and reading to the end keeps the last line in any
        // case; the decrypted value prefills the username field. If the file is absent, the field
        // is left as it is.
        string path = Application.persistentDataPath + "/18T1D.txt";
        if (File.Exists(path))
        {
            string line = "";
            StreamReader file = new StreamReader(path);
            while (!file.EndOfStream)
            {
                line = file.ReadLine();
            }
            file.Close();

            username.text = AESEncrypt.Decrypt(line);
        }
        // Must be set before the polls start, since CekPort sends it.
        Port = text;

        // The first port check runs after 1 s, then every 3 s; the string must match the method
        // name CekPort.
        InvokeRepeating("CekPort", 1f, refreshRate);

        StartCekPesan();
    }
    /// <summary>
    /// The app quits 0.45 s after the address is handed to the system.
    /// </summary>
    public void OpenURL(string text)
    {
        Application.OpenURL(text);

        Invoke("Exit", 0.45f);
    }
    #endregion

    #region Login
    /// <summary>
    /// Empty fields are rejected locally, and LoginSalah is set so Update clears the rejected field
    /// when it is focused.
    /// </summary>
    public void Login()
    {
        PesanPeringatanLogin.text = "";
        if (username.text.Length == 0)
        {
            PesanPeringatanLogin.text = "Username tidak boleh kosong";
            LoginSalah = "Username";
            return;
        }

        if (password.text.Length == 0)
        {
            PesanPeringatanLogin.text = "Password tidak boleh kosong";
            LoginSalah = "Password";
            return;
        }

        // The buttons stay disabled until TryLogin gets a reply; on success they stay disabled
        // while the scene loads.
        loading.SetActive(true);
        tombolLogin.interactable = false;
        tombolRegistrasi.interactable = false;
        tombolChatting.interactable = false;
        tombolExit.interactable = false;

        StartCoroutine(TryLogin());
    }
    /// <summary>
    /// Replies here are compared as plain text, not decrypted. The three known failures, a failed
    /// request and a reply without three '>'-separated fields re-enable the buttons that Login
    /// disabled.
    /// </summary>
    IEnumerator TryLogin()
    {
        WWWForm form = new WWWForm();

        form.AddField("user", AESEncrypt.Encrypt(username.text));
        form.AddField("password", AESEncrypt.Encrypt(password.text));
        form.AddField("ip", AESEncrypt.Encrypt(IPManager.GetIpv4()));
        // Port is whatever PlayGame stored from the version check or the free-port check.
        form.AddField("port", AESEncrypt.Encrypt(Port));

        UnityWebRequest www = UnityWebRequest.Post(DataStatic.Login, form);
        yield return www.SendWebRequest();

        loading.SetActive(false);
        if (www.downloadHandler.text == "unknownuser")
        {
            PesanPeringatanLogin.text = "Username salah / tidak terdaftar";
            LoginSalah = "Username";
            tombolLogin.interactable = true;
            tombolRegistrasi.interactable = true;
            tombolChatting.interactable = true;
            tombolExit.interactable = true;
        }
        else if (www.downloadHandler.text == "unknownpassword")
        {
            PesanPeringatanLogin.text = "Password salah";
            LoginSalah = "Password";
            tombolLogin.interactable = true;
            tombolRegistrasi.interactable = true;
            tombolChatting.interactable = true;
            tombolExit.interactable = true;
        }
        else if (www.downloadHandler.text == "payah")
        {
            // The rejected username is shown in upper case.
            PesanPeringatanLogin.text = "Username " + username.text.ToUpper() + " tidak bisa digunakan";
            LoginSalah = "Username";
            tombolLogin.interactable = true;
            tombolRegistrasi.interactable = true;
            tombolChatting.interactable = true;
            tombolExit.interactable = true;
        }
        else if (www.result != UnityWebRequest.Result.Success || www.downloadHandler.text.Split('>').Length < 3)
        {
            PesanPeringatanLogin.text = "Login gagal";
            tombolLogin.interactable = true;
            tombolRegistrasi.interactable = true;
            tombolChatting.interactable = true;
            tombolExit.interactable = true;
        }
        else
        {
            //simpan username login sukses
            string path = Application.persistentDataPath + "/18T1D.txt";
            // File.Delete does nothing if the file is absent; deleting before opening in append
            // mode leaves exactly one line.
            File.Delete(path);
            StreamWriter file = new StreamWriter(path, true);
            file.WriteLine(AESEncrypt.Encrypt(username.text));
            file.Close();

            //Parsing Data User
            string[] s = www.downloadHandler.text.Split('>');
            // For example, a reply "1000>50>10" gives Deposit "1000", Cashback "50" and Presentase
            // "10"; any fields after the third are ignored.
            DataGlobal.instance.Username = username.text.ToUpper();
            DataGlobal.instance.Deposit = s[0];
            DataGlobal.instance.Cashback = s[1];
            DataGlobal.instance.Presentase = s[2];
            DataGlobal.instance.Port = Port;

            //pindah ke Scene GameplayScreen
            ao = SceneManager.LoadSceneAsync("GameplayScreen");
            // The scene loads in the background but is not shown until ProgresBar sets this back
            // to true.
            ao.allowSceneActivation = false;
            loadingBar.gameObject.SetActive(true);
            // ProgresBar runs at once and then repeats on each step.
            InvokeRepeating("ProgresBar", 0f, refreshRate / 15);
        }
    }
    /// <summary>
    /// Frames 0 to 13 are shown over 14 calls; the 14th call, about 2.6 s after the first, releases
    /// the scene.
    /// </summary>
    void ProgresBar()
    {
        loadingBar.GetComponent<Image>().sprite = gambarloadingBar[NilaiLoadingBar];
        NilaiLoadingBar++;

        if (NilaiLoadingBar == 14)
        {
            CancelInvoke("ProgresBar");
            ao.allowSceneActivation = true;
        }
    }
    #endregion

    #region ExitLogin
    public void ExitLogin()
    {
        StartCoroutine(TryExit());
    }
    /// <summary>
    /// Sends the device's IPv4 address under "user" together with the stored port. Only a decrypted
    /// "CLOSE" stops both polls and quits; any other reply just hides the loading object.
    /// </summary>
    IEnumerator TryExit()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();

        form.AddField("user", AESEncrypt.Encrypt(IPManager.GetIpv4()));
        form.AddField("port", AESEncrypt.Encrypt(Port));

        UnityWebRequest www = UnityWebRequest.Post(DataStatic.ExitLogin, form);
        yield return www.SendWebRequest();
        string getdata = AESEncrypt.Decrypt(www.downloadHandler.text);
        loading.SetActive(false);

        if (getdata == "CLOSE")
        {
            // Waits one frame before stopping the polls and quitting.
            yield return null;
            CancelInvoke("CekPort");
            CancelInvoke("CekPesan");
            Exit();
        }
    }
    #endregion

    #region CekPort
    /// <summary>
    /// Started by name from PlayGame; each call starts a new request without waiting for earlier
    /// ones to finish.
    /// </summary>
    void CekPort()
    {
        StartCoroutine(CekPortCoroutine());
    }
    IEnumerator CekPortCoroutine()
    {
        WWWForm form = new WWWForm();

        form.AddField("port", AESEncrypt.Encrypt(Port));

        using UnityWebRequest www = UnityWebRequest.Post(DataStatic.CekPortLogin, form);
        yield return www.SendWebRequest();

        // The reply is compared as plain text: "0" quits the app at once, and any other reply
        // keeps it running.
        if (www.downloadHandler.text == "0")
        {
            Exit();
        }
    }
    #endregion

    #region CekPesan
    /// <summary>
    /// The IsInvoking guard stops repeated calls from scheduling CekPesan twice.
    /// </summary>
    public void StartCekPesan()
    {
        if (!IsInvoking("CekPesan"))
        {
            InvokeRepeating("CekPesan", 1f, refreshRate);
        }
    }
    public void StopCekPesan()
    {
        CancelInvoke("CekPesan");
    }
    void CekPesan()
    {
        StartCoroutine(CekPesanCoroutine());
    }
    IEnumerator CekPesanCoroutine()
    {
        WWWForm form = new WWWForm();

        // Identifies the device by its IPv4 address, not by username.
        form.AddField("user", AESEncrypt.Encrypt(IPManager.GetIpv4()));

        using UnityWebRequest www = UnityWebRequest.Post(DataStatic.CekPesan, form);
        yield return www.SendWebRequest();

        // On "1" the message poll stops and the login form is cleared and replaced by the chatting
        // canvas, while the port poll keeps running. StartCekPesan must be called again to resume
        // message polling.
        if (www.downloadHandler.text == "1")
        {
            CancelInvoke("CekPesan");

            LoginCanvas.gameObject.SetActive(false);
            username.text = "";
            password.text = "";
            PesanPeringatanLogin.text = "";

            ChattingLogin();
            ScreenChattingLandscape();
        }
    }
    #endregion

    #region TutupChatting
    public void ChattingRegistrasi()
    {
        JenisChatting = "Registrasi";
    }
    public void ChattingLogin()
    {
        JenisChatting = "Login";
    }
    /// <summary>
    /// Any value other than "Registrasi", including empty, returns to the landscape login form.
    /// </summary>
    public void TutupChatting()
    {
        if (JenisChatting == "Registrasi")
        {
            ScreenRegistrasiPortrait();
        }
        else
        {
            ScreenLoginLandscape();
        }
    }
    #endregion

    #region Exit
    /// <summary>
    /// Application.Quit has no effect inside the Unity Editor.
    /// </summary>
    public void Exit()
    {
        Application.Quit();
    }
    #endregion
}
