/*
 * Holds the player's session values as strings and plays the game's sounds through three
 * AudioSources. Awake publishes the component as DataGlobal.instance and keeps its GameObject
 * alive across scene loads, so code in any later scene reaches the same values and sources. Music
 * and running-text clips replace whatever their source was playing, because the clip is swapped
 * before Play. Effects go through PlayOneShot and can overlap one another.
 */
using UnityEngine;

/// <summary>
/// The logged-in player's data and the game's sounds. Kept across scenes, so the login scene fills
/// it and GameplayScreen reads it.
/// </summary>
public class DataGlobal : MonoBehaviour
{
    /// <summary>
    /// Set only in Awake, so it is null until this object has awoken. Callers reaching it any
    /// earlier get a NullReferenceException.
    /// </summary>
    public static DataGlobal instance;

    public string Username = "";
    /// <summary>
    /// Kept as decimal strings. The MenuPanel code passes Presentase to int.Parse, so it must
    /// always hold an integer string.
    /// </summary>
    public string Deposit = "0";
    public string Cashback = "0";
    public string Presentase = "0";
    public string Port = "";
    public string RoomTable = "";
    public string RoomTableSelected = "";

    // Music, the running text's sound and the short effects each play on their own source.
    [SerializeField] private AudioSource Musik;
    [SerializeField] private AudioSource RunningText;
    [SerializeField] private AudioSource Efek;

    [SerializeField] private AudioClip Intro, WinRf, Win4kStrf5k1, Win4kStrf5k2, Win4kStrf5k3, Win4kStrf5k4, Win4kStrf5k5, Colok1, Colok2, Colok3, Colok4, Colok5, Colok6;
    [SerializeField] private AudioClip TextWinRF, TextWin4KSTR5K1, TextWin4KSTR5K2, TextWin4KSTR5K3, TextWin4KSTR5K4, TextWin4KSTR5K5;
    [SerializeField] private AudioClip PesanPeringatan, GantiColok, JpTing, WinHarian, KlikCepat, KartuBuka, KartuHidup, KartuMati;

    private void Awake()
    {
        // The assignment is unconditional. The newest DataGlobal to wake becomes instance, and an
        // earlier one stays alive under DontDestroyOnLoad.
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Swapping the clip and calling Play stops the clip the music source held and starts the new
    /// one from its beginning, so only one music clip sounds at a time.
    /// </summary>
    private void PutarMusik(AudioClip clip)
    {
        Musik.clip = clip;
        Musik.Play();
    }

    /// <summary>
    /// Works like PutarMusik but on its own source, so a running-text clip plays over the music
    /// without cutting it.
    /// </summary>
    private void PutarRunningText(AudioClip clip)
    {
        RunningText.clip = clip;
        RunningText.Play();
    }

    /// <summary>
    /// Stops only the music source. Running text and effects keep playing.
    /// </summary>
    public void StopSound()
    {
        Musik.Stop();
    }

    public void StopSoundRunningText()
    {
        RunningText.Stop();
    }

    public void SoundIntro()
    {
        PutarMusik(Intro);
    }

    public void SoundWinRf()
    {
        PutarMusik(WinRf);
    }

    public void SoundWin4kStrf5k1()
    {
        PutarMusik(Win4kStrf5k1);
    }

    public void SoundWin4kStrf5k2()
    {
        PutarMusik(Win4kStrf5k2);
    }

    public void SoundWin4kStrf5k3()
    {
        PutarMusik(Win4kStrf5k3);
    }

    public void SoundWin4kStrf5k4()
    {
        PutarMusik(Win4kStrf5k4);
    }

    public void SoundWin4kStrf5k5()
    {
        PutarMusik(Win4kStrf5k5);
    }

    public void SoundColok1()
    {
        PutarMusik(Colok1);
    }

    public void SoundColok2()
    {
        PutarMusik(Colok2);
    }

    public void SoundColok3()
    {
        PutarMusik(Colok3);
    }

    public void SoundColok4()
    {
        PutarMusik(Colok4);
    }

    public void SoundColok5()
    {
        PutarMusik(Colok5);
    }

    public void SoundColok6()
    {
        PutarMusik(Colok6);
    }

    public void SoundTextWinRF()
    {
        PutarRunningText(TextWinRF);
    }

    public void SoundTextWin4KSTR5K1()
    {
        PutarRunningText(TextWin4KSTR5K1);
    }

    public void SoundTextWin4KSTR5K2()
    {
        PutarRunningText(TextWin4KSTR5K2);
    }

    public void SoundTextWin4KSTR5K3()
    {
        PutarRunningText(TextWin4KSTR5K3);
    }

    public void SoundTextWin4KSTR5K4()
    {
        PutarRunningText(TextWin4KSTR5K4);
    }

    public void SoundTextWin4KSTR5K5()
    {
        PutarRunningText(TextWin4KSTR5K5);
    }

    /// <summary>
    /// PlayOneShot leaves the effect source's clip untouched, so effects fired close together mix
    /// instead of cutting each other off.
    /// </summary>
    public void SoundPesanPeringatan()
    {
        Efek.PlayOneShot(PesanPeringatan);
    }

    public void SoundGantiColok()
    {
        Efek.PlayOneShot(GantiColok);
    }

    public void SoundJpTing()
    {
        Efek.PlayOneShot(JpTing);
    }

    public void SoundWinHarian()
    {
        Efek.PlayOneShot(WinHarian);
    }

    public void SoundKlikCepat()
    {
        Efek.PlayOneShot(KlikCepat);
    }

    public void SoundKartuBuka()
    {
        Efek.PlayOneShot(KartuBuka);
    }

    public void SoundKartuHidup()
    {
        Efek.PlayOneShot(KartuHidup);
    }

    public void SoundKartuMati()
    {
        Efek.PlayOneShot(KartuMati);
    }
}
