using GameServer;
using Player;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests;

/// <summary>
/// One run as the Player does it: the server stand-in in-process on a free port, the real scenes
/// and the real requests. The tests share one engine world, so they run one at a time.
/// </summary>
public sealed class Game : IDisposable
{
    private readonly Server server;
    private readonly string data = Directory.CreateTempSubdirectory("game-test").FullName;

    static Game() => Scenes.Register();

    /// <summary>Starts the server with those options (and those hand lines, if any) and the client.</summary>
    public Game(string[] options = null, params string[] hands)
    {
        var list = new List<string>(options ?? new string[0]) { "--port", "0" };
        if (hands.Length > 0)
        {
            string file = Path.Combine(data, "hands.txt");
            File.WriteAllLines(file, hands);
            list.AddRange(new[] { "--hands", file });
        }
        server = new Server(Options.Parse(list.ToArray())).Start();
        Restart();
    }

    public Session Session { get; private set; }

    /// <summary>The server's address, as the client is given it.</summary>
    private string Address => "http://localhost:" + server.Port + "/";

    /// <summary>Starts the client again, on the same server and data folder.</summary>
    public List<string> Restart()
    {
        Session = new Session(Address, data);
        return Shown = Session.Start();
    }

    /// <summary>Registers, then leaves the form as its go-to-login button does.</summary>
    public List<string> Register(string user, string password, string rekening = "1234567890") => Run(
        "click LoginScript.ScreenRegistrasiPortrait", "type RegistrasiLoginScript.username " + user,
        "type RegistrasiLoginScript.password " + password, "type RegistrasiLoginScript.namarekening " + user,
        "type RegistrasiLoginScript.nomerrekening " + rekening, "type RegistrasiLoginScript.nomerhandphone 0811",
        "click RegistrasiLoginScript.CekRegistrasi", "hide LoginScript.RegistrasiCanvas");

    /// <summary>Logs in and waits out the loading bar, into GameplayScreen.</summary>
    public List<string> Login(string user, string password) => Run(
        "type LoginScript.username " + user, "type LoginScript.password " + password, "click LoginScript.Login", "wait 3");

    /// <summary>What the last commands printed.</summary>
    public List<string> Shown { get; private set; }

    public string Data => data;

    public List<string> Run(params string[] commands)
    {
        Shown = commands.SelectMany(Session.Run).ToList();
        return Shown;
    }

    /// <summary>Registers and logs in, into GameplayScreen.</summary>
    public List<string> Enter(string user, string rekening = "1234567890")
    {
        Register(user, "rahasia", rekening);
        return Login(user, "rahasia");
    }

    /// <summary>Confirms a deposit at the bank and waits for its delivery.</summary>
    public List<string> Deposit(string rupiah) => Run(
        "show BankScript", "show BankScript.CanvasKonfirmasiDeposit", "click BankScript.KonfirmasiDeposit",
        "type BankScript.NilaiRupiahKonfirmasiDeposit " + rupiah, "click BankScript.KirimKonfirmasiDeposit", "wait 7");

    /// <summary>Opens the room's tables and sits at the n-th.</summary>
    public List<string> Sit(string room, int n) => Run("show AllTable", "click AllTable.ActivateWindow" + room, "click TableDetail#" + n + ".SelectMeja");

    /// <summary>Enters with a delivered deposit and sits at the room's n-th table.</summary>
    public List<string> Seat(string room, int n, string rupiah = "500000")
    {
        Enter("andi");
        Deposit(rupiah);
        return Sit(room, n);
    }

    /// <summary>Bets all four lines, each after the cards of the one before are out.</summary>
    public List<string> BetAll() => Run("click MenuPanel.bet", "wait 1", "click MenuPanel.bet", "click MenuPanel.bet", "click MenuPanel.bet", "wait 1");

    /// <summary>Bets the first line and deals the rest, then lets that much time pass.</summary>
    public List<string> BetAndDeal(string seconds) => Run("click MenuPanel.bet", "wait 1", "click MenuPanel.deal", "wait " + seconds);

    /// <summary>Cuts the client off from the server, as a network failure does, or joins it again.</summary>
    public void Offline(bool off) => DataStatic.Server = off ? "http://localhost:1/" : Address;

    /// <summary>A request to the server that the client doesn't make, as another party would.</summary>
    public string Post(string endpoint, params string[] fields)
    {
        var form = new Dictionary<string, string>();
        for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = AESEncrypt.Encrypt(fields[i + 1]);
        using var http = new HttpClient();
        return http.PostAsync(Address + endpoint, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
    }

    public static T Get<T>(int n = 0) where T : MonoBehaviour =>
        Host.Objects.SelectMany(g => g.GetComponents<T>()).Skip(n).First();

    public static object Field(object owner, string name) => Host.FieldOf(owner, name).GetValue(owner);

    public void Dispose()
    {
        Host.Reset();
        server.Stop();
    }
}
