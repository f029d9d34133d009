/*
 * Drives a change-password panel with three masked input fields, a show/hide toggle and two ways
 * to submit. GantiPassword checks every field locally and then posts the username, old and new
 * password in one request. The Per Box methods instead walk the user through the fields one at a
 * time, asking the server to check the old password before the new-password field is revealed.
 * Every path reports through the single peringatan label, and OnEnable empties the fields and the
 * label whenever the panel is shown again.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class GantiPasswordScript : MonoBehaviour
{
    /// <summary>
    /// Its displayed text is what is sent as the account name; this class only reads it.
    /// </summary>
    [SerializeField] private TextMeshProUGUI Username;
    [SerializeField] private InputField PasswordLama;
    [SerializeField] private InputField PasswordBaru;
    [SerializeField] private InputField PasswordBaruUlangi;
    [SerializeField] private TextMeshProUGUI peringatan;

    [SerializeField] private Button tombolPasswordLama;
    [SerializeField] private Button tombolPasswordBaru;
    [SerializeField] private Button tombolPasswordBaruUlangi;
    /// <summary>
    /// Index 0 is shown while a field is masked and index 1 while it shows plain text, so at least
    /// two sprites are needed.
    /// </summary>
    [SerializeField] private Sprite[] gambarTombolShowHintPassword;

    /// <summary>
    /// Shown while GantiPasswordProgress waits for the server; the per-box old-password check does
    /// not use it.
    /// </summary>
    [SerializeField] private GameObject loading;

    #region GantiCharPassword
    /// <summary>
    /// The three methods replace the default mask character and differ only in which field they
    /// change.
    /// </summary>
    public void GantiCharPasswordLama()
    {
        PasswordLama.asteriskChar = '■';
    }
    public void GantiCharPasswordBaru()
    {
        PasswordBaru.asteriskChar = '■';
    }
    public void GantiCharPasswordBaruUlangi()
    {
        PasswordBaruUlangi.asteriskChar = '■';
    }
    #endregion

    #region ShowHintPassword
    /// <summary>
    /// One press flips each of the three fields from its own current state, so fields that were out
    /// of step stay out of step. Each field is selected after it changes, so focus ends on
    /// PasswordBaruUlangi.
    /// </summary>
    public void ShowHintPassword()
    {
        if (PasswordLama.contentType == InputField.ContentType.Password)
        {
            PasswordLama.contentType = InputField.ContentType.Standard;
            tombolPasswordLama.GetComponent<Image>().sprite = gambarTombolShowHintPassword[1];
            PasswordLama.Select();
        }
        else
        {
            PasswordLama.contentType = InputField.ContentType.Password;
            tombolPasswordLama.GetComponent<Image>().sprite = gambarTombolShowHintPassword[0];
            PasswordLama.Select();
        }
        if (PasswordBaru.contentType == InputField.ContentType.Password)
        {
            PasswordBaru.contentType = InputField.ContentType.Standard;
            tombolPasswordBaru.GetComponent<Image>().sprite = gambarTombolShowHintPassword[1];
            PasswordBaru.Select();
        }
        else
        {
            PasswordBaru.contentType = InputField.ContentType.Password;
            tombolPasswordBaru.GetComponent<Image>().sprite = gambarTombolShowHintPassword[0];
            PasswordBaru.Select();
        }
        if (PasswordBaruUlangi.contentType == InputField.ContentType.Password)
        {
            PasswordBaruUlangi.contentType = InputField.ContentType.Standard;
            tombolPasswordBaruUlangi.GetComponent<Image>().sprite = gambarTombolShowHintPassword[1];
            PasswordBaruUlangi.Select();
        }
        else
        {
            PasswordBaruUlangi.contentType = InputField.ContentType.Password;
            tombolPasswordBaruUlangi.GetComponent<Image>().sprite = gambarTombolShowHintPassword[0];
            PasswordBaruUlangi.Select();
        }
    }
    #endregion

    #region Ganti Password Progress
    public void GantiPassword()
    {
        // Clearing first means a check shows at most one message, the one for the first rule that
        // fails.
        peringatan.text = "";

        if (PasswordLama.text.Length == 0)
        {
            peringatan.text = "Password lama tidak boleh kosong";
            return;
        }
        if (PasswordBaru.text.Length == 0)
        {
            peringatan.text = "Password baru tidak boleh kosong";
            return;
        }
        // Only lengths 6 to 8 pass: a 5-character entry fails here and a 9-character one fails on
        // the next check.
        if (PasswordBaru.text.Length < 6)
        {
            peringatan.text = "Password baru kurang dari 6 karakter";
            return;
        }
        if (PasswordBaru.text.Length > 8)
        {
            peringatan.text = "Password baru lebih dari 8 karakter";
            return;
        }
        // The confirmation has no length rule of its own; it passes only by equalling the new
        // password, which has already passed the 6-to-8 rule.
        if (PasswordBaruUlangi.text.Length == 0)
        {
            peringatan.text = "Password verifikasi tidak boleh kosong";
            return;
        }

        string pw1 = PasswordBaru.text;
        string pw2 = PasswordBaruUlangi.text;
        // Ordinal, case-sensitive comparison: "abc123" and "ABC123" do not match.
        if (pw1 == pw2)
        {
            StartCoroutine(GantiPasswordProgress());
        }
        else
        {
            peringatan.text = "Password verifikasi salah";
        }
    }
    /// <summary>
    /// Each value goes through AESEncrypt.Encrypt, and the reply is compared as plain text. Only
    /// "Success" empties the fields; a reply matching none of the three codes leaves the label as
    /// GantiPassword cleared it.
    /// </summary>
    IEnumerator GantiPasswordProgress()
    {
        loading.SetActive(true);

        WWWForm form = new WWWForm();

        form.AddField("username", AESEncrypt.Encrypt(Username.text));
        form.AddField("passwordlama", AESEncrypt.Encrypt(PasswordLama.text));
        form.AddField("passwordbaru", AESEncrypt.Encrypt(PasswordBaru.text));

        using UnityWebRequest www = UnityWebRequest.Post(DataStatic.GantiPassword, form);
        yield return www.SendWebRequest();

        if (www.downloadHandler.text == "Success")
        {
            peringatan.text = "Ganti password sukses";
            PasswordLama.text = "";
            PasswordBaru.text = "";
            PasswordBaruUlangi.text = "";
        }
        else if (www.downloadHandler.text == "Fail")
        {
            peringatan.text = "Ganti password gagal";
        }
        else if (www.downloadHandler.text == "Salah")
        {
            // Focus returns to the old-password field so the user can retype it.
            PasswordLama.Select();
            peringatan.text = "Password lama salah";
        }
        // The loading object is hidden one frame after the reply has been handled.
        yield return null;

        loading.SetActive(false);
    }
    /// <summary>
    /// Runs each time the panel is enabled, so a reopened panel does not show earlier input or
    /// messages.
    /// </summary>
    private void OnEnable()
    {
        PasswordLama.text = "";
        PasswordBaru.text = "";
        PasswordBaruUlangi.text = "";
        peringatan.text = "";
    }
    #endregion

    #region Per Box
    /// <summary>
    /// First step of the field-by-field flow: only emptiness is checked here, and whether the old
    /// password is right is left to CekPasswordLama.
    /// </summary>
    public void CekGantiPasswordLama()
    {
        if (PasswordLama.text.Length == 0)
        {
            peringatan.text = "Password lama tidak boleh kosong";
            return;
        }

        StartCoroutine(CekPasswordLama());
    }
    /// <summary>
    /// Its form fields are named "user" and "password", unlike "username" and "passwordlama" in
    /// GantiPasswordProgress. Reply "0" means the old password was rejected; any other reply
    /// reveals and focuses PasswordBaru so the flow can continue.
    /// </summary>
    IEnumerator CekPasswordLama()
    {
        WWWForm form = new WWWForm();

        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        form.AddField("password", AESEncrypt.Encrypt(PasswordLama.text));

        using UnityWebRequest www = UnityWebRequest.Post(DataStatic.CekPassword, form);
        yield return www.SendWebRequest();

        if (www.downloadHandler.text == "0")
        {
            peringatan.text = "Password lama salah";
        }
        else
        {
            peringatan.text = "";
            PasswordBaru.gameObject.SetActive(true);
            PasswordBaru.Select();
        }
    }
    /// <summary>
    /// Applies the same 6-to-8 rule as GantiPassword with different wording; passing it reveals and
    /// focuses the confirmation field.
    /// </summary>
    public void CekGantiPasswordBaru()
    {
        if (PasswordBaru.text.Length == 0)
        {
            peringatan.text = "Password baru tidak boleh kosong";
            return;
        }
        if (PasswordBaru.text.Length < 6)
        {
            peringatan.text = "Password baru minimal 6 karakter";
            return;
        }
        if (PasswordBaru.text.Length > 8)
        {
            peringatan.text = "Password baru maksimal 8 karakter";
            return;
        }

        peringatan.text = "";
        PasswordBaruUlangi.gameObject.SetActive(true);
        PasswordBaruUlangi.Select();
    }
    /// <summary>
    /// Length is checked only after the two entries match, so a mismatch is reported first. For
    /// example, "abc" typed twice reports the 6-character minimum, while "abcdef" against "abcdeg"
    /// reports the mismatch.
    /// </summary>
    public void CekGantiPasswordBaruUlangi()
    {
        if (PasswordBaruUlangi.text.Length == 0)
        {
            peringatan.text = "Password baru tidak boleh kosong";
            return;
        }

        string pw1 = PasswordBaru.text;
        string pw2 = PasswordBaruUlangi.text;
        if (pw1 == pw2)
        {
            if (PasswordBaruUlangi.text.Length < 6)
            {
                peringatan.text = "Password baru minimal 6 karakter";
            }
            else if (PasswordBaruUlangi.text.Length > 8)
            {
                peringatan.text = "Password baru maksimal 8 karakter";
            }
            else
            {
                peringatan.text = "";
            }
        }
        else
        {
            peringatan.text = "Password verifikasi salah";
        }
    }
    #endregion
}
