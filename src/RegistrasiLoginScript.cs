/*
 * Runs a registration form: it resets its fields, filters the username as it is typed, checks
 * every field in a fixed chain, and submits the result. OnEnable clears and shows the inputs.
 * Input callbacks limit the username to letters, digits and one separator, uppercase text, toggle
 * password masking, and swap the bank dropdown for a free-text bank name. CekRegistrasi,
 * CekRegistrasi1 and CekRegistrasi2 run in that order. Each writes the first failed rule to
 * PesanPeringatanRegistrasi and stops; only when all pass does the Registrasi coroutine post the
 * encrypted fields. The server's reply code then decides whether the form is replaced by a
 * go-to-login button or a warning is shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using TMPro;

using UnityEngine.Networking;

public class RegistrasiLoginScript : MonoBehaviour
{
    [SerializeField] Image BackgroundRegistrasi;
    /// <summary>
    /// Index 0 is the form background and index 1 the background shown after a successful
    /// registration.
    /// </summary>
    [SerializeField] Sprite[] GambarBackgroundRegistrasi;

    [SerializeField] Button tombolGoToLogin;
    [SerializeField] Button tombolExit;

    [SerializeField] InputField username;
    [SerializeField] InputField password;

    [SerializeField] Dropdown bank;
    [SerializeField] InputField namabank;

    [SerializeField] InputField namarekening;
    [SerializeField] InputField nomerrekening;
    [SerializeField] InputField nomerhandphone;
    [SerializeField] InputField email;

    [SerializeField] Button TombolShowHintPassword;
    /// <summary>
    /// Index 0 is shown while the password is masked and index 1 while it is visible.
    /// </summary>
    [SerializeField] Sprite[] GambarShowHintPassword;

    [SerializeField] GameObject RegistrasiCanvas;
    [SerializeField] GameObject LoginCanvas;
    [SerializeField] GameObject loading;

    [SerializeField] TextMeshProUGUI PesanPeringatanRegistrasi;

    [SerializeField] Button tombolRegistrasi;

    /// <summary>
    /// Puts the form back to its starting state every time it is enabled. The free-text bank field
    /// stays hidden until the other-bank option is chosen, and the go-to-login button stays hidden
    /// until a registration succeeds.
    /// </summary>
    void OnEnable()
    {
        BackgroundRegistrasi.sprite = GambarBackgroundRegistrasi[0];

        // Tombol tombol
        tombolExit.gameObject.SetActive(true);

        // Data-data
        username.gameObject.SetActive(true);
        username.text = "";
        username.Select();

        password.gameObject.SetActive(true);
        password.text = "";
        TombolShowHintPassword.gameObject.SetActive(true);

        // Showing the dropdown again here undoes the swap made by IsiNamaBankLain.
        bank.gameObject.SetActive(true);
        bank.value = 0;

        namabank.gameObject.SetActive(false);
        namabank.text = "";
        namarekening.gameObject.SetActive(true);
        namarekening.text = "";
        nomerrekening.gameObject.SetActive(true);
        nomerrekening.text = "";

        nomerhandphone.gameObject.SetActive(true);
        nomerhandphone.text = "";
        email.gameObject.SetActive(true);
        email.text = "";

        // Pesan Peringatan
        PesanPeringatanRegistrasi.text = "";

        // Tombol Go To Login
        tombolGoToLogin.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs when the option text is exactly "LAINNYA". The dropdown is hidden but keeps that value,
    /// and the later checks rely on it to require and send namabank instead. The swap lasts until
    /// OnEnable runs again.
    /// </summary>
    public void IsiNamaBankLain()
    {
        if (bank.options[bank.value].text == "LAINNYA")
        {
            bank.gameObject.SetActive(false);
            namabank.gameObject.SetActive(true);
            namabank.text = "";
            namabank.Select();
        }
    }

    public void GantiCharPassword()
    {
        // Only changes the mask character. Whether the text is masked is still decided by
        // contentType.
        password.asteriskChar = '■';
    }

    /// <summary>
    /// Toggles between masked and plain text and swaps the button sprite to match. Selecting the
    /// field again keeps focus on the password while it is toggled.
    /// </summary>
    public void ShowHintPassword()
    {
        if (password.contentType == InputField.ContentType.Password)
        {
            password.contentType = InputField.ContentType.Standard;
            TombolShowHintPassword.gameObject.GetComponent<Image>().sprite = GambarShowHintPassword[1];
            password.Select();
        }
        else
        {
            password.contentType = InputField.ContentType.Password;
            TombolShowHintPassword.gameObject.GetComponent<Image>().sprite = GambarShowHintPassword[0];
            password.Select();
        }
    }

    public void UseNamaBank()
    {
        namabank.text = namabank.text.ToUpper();
    }

    public void UseNamaRekening()
    {
        namarekening.text = namarekening.text.ToUpper();
    }

    /// <summary>
    /// Filters the username after each edit so it holds only ASCII letters, digits and at most one
    /// '.' or '-' in total. There are three cases: a one-character text, a caret inside the text,
    /// and a caret at the end.
    /// </summary>
    public void UseUsername()
    {
        #region Untuk Jaga jaga -> -, --, ., .., -.-, dan sebagainya

        if (username.text.Length != 0)
        {
            // A lone character is kept only if it is a letter or digit, so a name can never start
            // with '.' or '-'.
            if (username.text.Length == 1)
            {
                if (username.text == "." || username.text == "-")
                {
                    username.text = "";
                }
                else if (username.text == "0" || username.text == "1" || username.text == "2" || username.text == "3" || username.text == "4" || username.text == "5" || username.text == "6" || username.text == "7" || username.text == "8" ||
                    username.text == "9" ||
                    username.text == "A" || username.text == "B" || username.text == "C" || username.text == "D" || username.text == "E" || username.text == "F" || username.text == "G" || username.text == "H" || username.text == "I" ||
                    username.text == "J" || username.text == "K" || username.text == "L" || username.text == "M" || username.text == "N" || username.text == "O" || username.text == "P" || username.text == "Q" || username.text == "R" || username.text == "S" ||
                    username.text == "T" || username.text == "U" || username.text == "V" || username.text == "W" || username.text == "X" || username.text == "Y" || username.text == "Z" ||
                    username.text == "a" || username.text == "b" || username.text == "c" || username.text == "d" || username.text == "e" || username.text == "f" || username.text == "g" || username.text == "h" || username.text == "i" ||
                    username.text == "j" || username.text == "k" || username.text == "l" || username.text == "m" || username.text == "n" || username.text == "o" || username.text == "p" || username.text == "q" || username.text == "r" || username.text == "s" ||
                    username.text == "t" || username.text == "u" || username.text == "v" || username.text == "w" || username.text == "x" || username.text == "y" || username.text == "z")
                {
                }
                else
                {
                    username.text = "";
                }
            }
            else
            {
                // The warning is cleared only once the name has two or more characters.
                PesanPeringatanRegistrasi.text = "";
                // With the caret before the end, the edit was in the middle, and the character
                // just left of the caret is the one checked.
                if (username.caretPosition < username.text.Length)
                {
                    // A typed separator is removed if any '.' or '-' already exists on either
                    // side. For example, typing '-' after "AB" in "AB.CD" gives "AB-.CD" with the
                    // caret at 3. The right part ".CD" holds a '.', so the text goes back to
                    // "AB.CD".
                    if (username.caretPosition > 0 && (username.text.Substring(username.caretPosition - 1, 1) == "." || username.text.Substring(username.caretPosition - 1, 1) == "-"))
                    {
                        if (username.text.Substring(0, username.caretPosition - 1).Contains("."))
                        {
                            username.text = username.text.Substring(0, username.caretPosition - 1) + username.text.Substring(username.caretPosition);
                        }
                        else if (username.text.Substring(username.caretPosition).Contains("."))
                        {
                            username.text = username.text.Substring(0, username.caretPosition - 1) + username.text.Substring(username.caretPosition);
                        }
                        else if (username.text.Substring(0, username.caretPosition - 1).Contains("-"))
                        {
                            username.text = username.text.Substring(0, username.caretPosition - 1) + username.text.Substring(username.caretPosition);
                        }
                        else if (username.text.Substring(username.caretPosition).Contains("-"))
                        {
                            username.text = username.text.Substring(0, username.caretPosition - 1) + username.text.Substring(username.caretPosition);
                        }
                    }
                    // Any other character but an ASCII letter or digit is removed there too.
                    else if (username.caretPosition > 0 && !"0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz".Contains(username.text.Substring(username.caretPosition - 1, 1)))
                    {
                        username.text = username.text.Substring(0, username.caretPosition - 1) + username.text.Substring(username.caretPosition);
                    }
                }
                else
                {
                    // With the caret at the end, the last character is checked. A letter, digit,
                    // '.' or '-' is kept for now; anything else is removed.
                    if (username.text.Substring(username.text.Length - 1) == "0" || username.text.Substring(username.text.Length - 1) == "1" || username.text.Substring(username.text.Length - 1) == "2" || username.text.Substring(username.text.Length - 1) == "3" || username.text.Substring(username.text.Length - 1) == "4" ||
                        username.text.Substring(username.text.Length - 1) == "5" || username.text.Substring(username.text.Length - 1) == "6" || username.text.Substring(username.text.Length - 1) == "7" || username.text.Substring(username.text.Length - 1) == "8" || username.text.Substring(username.text.Length - 1) == "9" ||
                        username.text.Substring(username.text.Length - 1) == "A" || username.text.Substring(username.text.Length - 1) == "B" || username.text.Substring(username.text.Length - 1) == "C" || username.text.Substring(username.text.Length - 1) == "D" || username.text.Substring(username.text.Length - 1) == "E" || username.text.Substring(username.text.Length - 1) == "F" || username.text.Substring(username.text.Length - 1) == "G" || username.text.Substring(username.text.Length - 1) == "H" || username.text.Substring(username.text.Length - 1) == "I" || username.text.Substring(username.text.Length - 1) == "J" ||
                        username.text.Substring(username.text.Length - 1) == "K" || username.text.Substring(username.text.Length - 1) == "L" || username.text.Substring(username.text.Length - 1) == "M" || username.text.Substring(username.text.Length - 1) == "N" || username.text.Substring(username.text.Length - 1) == "O" || username.text.Substring(username.text.Length - 1) == "P" || username.text.Substring(username.text.Length - 1) == "Q" || username.text.Substring(username.text.Length - 1) == "R" || username.text.Substring(username.text.Length - 1) == "S" || username.text.Substring(username.text.Length - 1) == "T" ||
                        username.text.Substring(username.text.Length - 1) == "U" || username.text.Substring(username.text.Length - 1) == "V" || username.text.Substring(username.text.Length - 1) == "W" || username.text.Substring(username.text.Length - 1) == "X" || username.text.Substring(username.text.Length - 1) == "Y" || username.text.Substring(username.text.Length - 1) == "Z" ||
                        username.text.Substring(username.text.Length - 1) == "a" || username.text.Substring(username.text.Length - 1) == "b" || username.text.Substring(username.text.Length - 1) == "c" || username.text.Substring(username.text.Length - 1) == "d" || username.text.Substring(username.text.Length - 1) == "e" || username.text.Substring(username.text.Length - 1) == "f" || username.text.Substring(username.text.Length - 1) == "g" || username.text.Substring(username.text.Length - 1) == "h" || username.text.Substring(username.text.Length - 1) == "i" || username.text.Substring(username.text.Length - 1) == "j" ||
                        username.text.Substring(username.text.Length - 1) == "k" || username.text.Substring(username.text.Length - 1) == "l" || username.text.Substring(username.text.Length - 1) == "m" || username.text.Substring(username.text.Length - 1) == "n" || username.text.Substring(username.text.Length - 1) == "o" || username.text.Substring(username.text.Length - 1) == "p" || username.text.Substring(username.text.Length - 1) == "q" || username.text.Substring(username.text.Length - 1) == "r" || username.text.Substring(username.text.Length - 1) == "s" || username.text.Substring(username.text.Length - 1) == "t" ||
                        username.text.Substring(username.text.Length - 1) == "u" || username.text.Substring(username.text.Length - 1) == "v" || username.text.Substring(username.text.Length - 1) == "w" || username.text.Substring(username.text.Length - 1) == "x" || username.text.Substring(username.text.Length - 1) == "y" || username.text.Substring(username.text.Length - 1) == "z" ||
                        username.text.Substring(username.text.Length - 1) == "." || username.text.Substring(username.text.Length - 1) == "-")
                    {
                        if (username.text.Substring(username.text.Length - 1) == ".")
                        {
                            // Split lengths minus one give the counts of '.' and '-'. For example,
                            // "A.B." splits into three parts on '.', which is 2 dots, so the
                            // trailing '.' is removed to give "A.B".
                            if ((username.text.Split('.').Length - 1) + (username.text.Split('-').Length - 1) > 1)
                            {
                                username.text = username.text.Substring(0, username.text.Length - 1);
                            }
                        }
                        else if (username.text.Substring(username.text.Length - 1) == "-")
                        {
                            if ((username.text.Split('-').Length - 1) + (username.text.Split('.').Length - 1) > 1)
                            {
                                username.text = username.text.Substring(0, username.text.Length - 1);
                            }
                        }
                    }
                    else
                    {
                        username.text = username.text.Substring(0, username.text.Length - 1);
                    }
                }
            }
        }

        #endregion

        // Menyamakan username ke uppercase
        username.text = username.text.ToUpper();
    }

    /// <summary>
    /// First stage of the check chain. The username must be 3 to 12 characters with at most one
    /// separator, and the password 6 to 8 characters; then CekRegistrasi1 runs. Every failure sets
    /// one message and returns without sending anything.
    /// </summary>
    public void CekRegistrasi()
    {
        if (username.text.Length == 0)
        {
            PesanPeringatanRegistrasi.text = "Username kosong";
            return;
        }
        else if (username.text.Length < 3)
        {
            PesanPeringatanRegistrasi.text = "Username minimal 3 sampai 12 character";
            return;
        }
        else if (username.text.Length > 12)
        {
            PesanPeringatanRegistrasi.text = "Username minimal 3 sampai 12 character";
            return;
        }
        else
        {
            // Both counts are taken from the typed text, so a name that passed UseUsername is
            // still checked here.
            int jumlahminus = 0;
            for (int i = 0; i < username.text.Length; i++)
            {
                if (username.text[i] == '-')
                {
                    jumlahminus++;
                }
            }
            int jumlahtitik = 0;
            for (int i = 0; i < username.text.Length; i++)
            {
                if (username.text[i] == '.')
                {
                    jumlahtitik++;
                }
            }
            if (jumlahminus > 1)
            {
                PesanPeringatanRegistrasi.text = "Hanya boleh memakai tanda minus (-) 1 kali saja";
                return;
            }
            else if (jumlahtitik > 1)
            {
                PesanPeringatanRegistrasi.text = "Hanya boleh memakai tanda titik (.) 1 kali saja";
                return;
            }
            else if (jumlahtitik == 1 && jumlahminus == 0 || jumlahtitik == 0 && jumlahminus == 1 || jumlahtitik == 0 && jumlahminus == 0)
            {
                if (password.text.Length == 0)
                {
                    PesanPeringatanRegistrasi.text = "Password kosong";
                    return;
                }
                else if (password.text.Length < 6)
                {
                    PesanPeringatanRegistrasi.text = "Password 6 sampai 8 huruf atau angka";
                    return;
                }
                else if (password.text.Length > 8)
                {
                    PesanPeringatanRegistrasi.text = "Password 6 sampai 8 huruf atau angka";
                    return;
                }
                else
                {
                    CekRegistrasi1();
                }
            }
            else
            {
                PesanPeringatanRegistrasi.text = "Hanya boleh memakai salah satu tanda minus (-) atau titik (.)";
                return;
            }
        }
    }

    /// <summary>
    /// Second stage: the account name and number must be filled, then the number length is checked
    /// against the selected bank option. Only a maximum is enforced, so a shorter number passes. If
    /// the option text matches none of the listed labels, no message is set and no request is made.
    /// </summary>
    void CekRegistrasi1()
    {
        if (namarekening.text.Length == 0)
        {
            PesanPeringatanRegistrasi.text = "Nama rekening belum diisi";
            return;
        }
        else if (nomerrekening.text.Length == 0)
        {
            PesanPeringatanRegistrasi.text = "Nomer rekeningening belum diisi";
            return;
        }
        else
        {
            // Each named bank option has its own maximum (10, 13 or 15 characters), and the
            // other-bank option allows up to 21. For example, an 11-character number fails under a
            // 10-character limit.
            if (bank.options[bank.value].text == "BCA")
            {
                if (nomerrekening.text.Length > 10)
                {
                    PesanPeringatanRegistrasi.text = "Nomer rekening BCA hanya 10 digit";
                    return;
                }
                else
                {
                    CekRegistrasi2();
                    return;
                }
            }
            else if (bank.options[bank.value].text == "MANDIRI")
            {
                if (nomerrekening.text.Length > 13)
                {
                    PesanPeringatanRegistrasi.text = "Nomer rekening MANDIRI hanya 13 digit";
                    return;
                }
                else
                {
                    CekRegistrasi2();
                    return;
                }
            }
            else if (bank.options[bank.value].text == "BRI")
            {
                if (nomerrekening.text.Length > 15)
                {
                    PesanPeringatanRegistrasi.text = "Nomer rekening BRI hanya 15 digit";
                    return;
                }
                else
                {
                    CekRegistrasi2();
                    return;
                }
            }
            else if (bank.options[bank.value].text == "MAYBANK")
            {
                if (nomerrekening.text.Length > 10)
                {
                    PesanPeringatanRegistrasi.text = "Nomer rekening MAYBANK hanya 10 digit";
                    return;
                }
                else
                {
                    CekRegistrasi2();
                    return;
                }
            }
            else if (bank.options[bank.value].text == "PERMATA")
            {
                if (nomerrekening.text.Length > 10)
                {
                    PesanPeringatanRegistrasi.text = "Nomer rekening PERMATA hanya 10 digit";
                    return;
                }
                else
                {
                    CekRegistrasi2();
                    return;
                }
            }
            else if (bank.options[bank.value].text == "NIAGA")
            {
                if (nomerrekening.text.Length > 13)
                {
                    PesanPeringatanRegistrasi.text = "Nomer rekening NIAGA hanya 13 digit";
                    return;
                }
                else
                {
                    CekRegistrasi2();
                    return;
                }
            }
            else if (bank.options[bank.value].text == "BNI")
            {
                if (nomerrekening.text.Length > 10)
                {
                    PesanPeringatanRegistrasi.text = "Nomer rekening BNI hanya 10 digit";
                    return;
                }
                else
                {
                    CekRegistrasi2();
                    return;
                }
            }
            else if (bank.options[bank.value].text == "DANAMON")
            {
                if (nomerrekening.text.Length > 10)
                {
                    PesanPeringatanRegistrasi.text = "Nomer rekening DANAMON hanya 10 digit";
                    return;
                }
                else
                {
                    CekRegistrasi2();
                    return;
                }
            }
            else if (bank.options[bank.value].text == "LAINNYA")
            {
                if (nomerrekening.text.Length > 21)
                {
                    PesanPeringatanRegistrasi.text = "Nomer rekening maximal 21 digit";
                    return;
                }
                else
                {
                    CekRegistrasi2();
                }
            }
        }
    }

    /// <summary>
    /// Third stage: the phone number must be filled, and with the other-bank option the typed bank
    /// name must be too. It then builds the values to send and starts Registrasi.
    /// </summary>
    public void CekRegistrasi2()
    {
        if (nomerhandphone.text.Length == 0)
        {
            PesanPeringatanRegistrasi.text = "Nomer handphone belum diisi";
            return;
        }
        else if (bank.options[bank.value].text == "LAINNYA" && namabank.text.Length == 0)
        {
            PesanPeringatanRegistrasi.text = "Nama bank belum diisi";
            return;
        }
        else
        {
            string CekBank;

            // The bank sent is the typed name for the other-bank option and the option label
            // otherwise.
            if (bank.options[bank.value].text == "LAINNYA")
            {
                CekBank = namabank.text;
            }
            else
            {
                CekBank = bank.options[bank.value].text;
            }

            string CekEmail;
            // An empty email is sent as the literal "Tidak ada", so that field is never empty.
            if (email.text.Length == 0)
            {
                CekEmail = "Tidak ada";
            }
            else
            {
                CekEmail = email.text;
            }

            StartCoroutine(Registrasi(username.text, password.text, CekBank, namarekening.text, nomerrekening.text, nomerhandphone.text, CekEmail));
        }
    }

    /// <summary>
    /// Every field, plus a fixed "Tidak ada" for refrensi, is passed through AESEncrypt.Encrypt
    /// before it is posted to DataStatic.Registrasi.
    /// </summary>
    IEnumerator Registrasi(string _username, string _password, string _bank, string _namarekening, string _nomerrekening, string _nomerhandphone, string _email)
    {
        loading.SetActive(true);

        WWWForm form = new WWWForm();
        form.AddField("username", AESEncrypt.Encrypt(_username));
        form.AddField("password", AESEncrypt.Encrypt(_password));
        form.AddField("bank", AESEncrypt.Encrypt(_bank));
        form.AddField("namarekening", AESEncrypt.Encrypt(_namarekening));
        form.AddField("nomerrekening", AESEncrypt.Encrypt(_nomerrekening));
        form.AddField("nomerhandphone", AESEncrypt.Encrypt(_nomerhandphone));
        form.AddField("email", AESEncrypt.Encrypt(_email));
        form.AddField("refrensi", AESEncrypt.Encrypt("Tidak ada"));

        using UnityWebRequest www = UnityWebRequest.Post(DataStatic.Registrasi, form);

        yield return www.SendWebRequest();

        // The spinner is hidden as soon as the request ends, whatever the result.
        loading.SetActive(false);

        // The reply body is compared as plain text. "1" means success: the inputs are hidden and
        // cleared, the second background is shown, and the go-to-login button appears. "2" and "3"
        // give specific warnings, and any other body gives the generic failure message.
        if (www.downloadHandler.text == "1")
        {
            BackgroundRegistrasi.sprite = GambarBackgroundRegistrasi[1];

            // Tombol tombol
            tombolExit.gameObject.SetActive(false);

            // Data-data
            username.gameObject.SetActive(false);
            username.text = "";
            username.Select();

            password.gameObject.SetActive(false);
            password.text = "";
            TombolShowHintPassword.gameObject.SetActive(false);

            bank.gameObject.SetActive(false);
            bank.value = 0;

            namabank.gameObject.SetActive(false);
            namabank.text = "";
            namarekening.gameObject.SetActive(false);
            namarekening.text = "";
            nomerrekening.gameObject.SetActive(false);
            nomerrekening.text = "";

            nomerhandphone.gameObject.SetActive(false);
            nomerhandphone.text = "";
            email.gameObject.SetActive(false);
            email.text = "";

            // Pesan Peringatan
            PesanPeringatanRegistrasi.text = "";

            // Tombol Go To Login
            tombolGoToLogin.gameObject.SetActive(true);
        }
        else if (www.downloadHandler.text == "2")
        {
            PesanPeringatanRegistrasi.text = "Username sudah ada yang menggunakan";
        }
        else if (www.downloadHandler.text == "3")
        {
            PesanPeringatanRegistrasi.text = "Nomer rekening tidak bisa digunakan";
        }
        else
        {
            PesanPeringatanRegistrasi.text = "Registrasi gagal";
        }

        yield return null;
    }
}
