// Stand-in for the game's server: every endpoint that DataStatic names, answering from what the
// client sent and from the state it holds in memory, in the form the client's lines read. It binds
// to localhost alone.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Web;
using System.Collections.Specialized;

namespace GameServer;

/// <summary>
/// Options reads command-line flags and throws on an unknown one. Server builds eighteen tables,
/// three per room, and loads the non-blank lines of the hands file. It serves HTTP on one
/// background thread and handles requests one at a time under a lock. The URL path picks a handler,
/// which reads form fields through AESEncrypt. A failure becomes status 500 carrying the
/// exception's message. Seat flags give out port 7001 plus their index. Accounts and tables live
/// only in memory. Each deal takes the next hand line, wrapping round, and any text after '|' is
/// the jackpot.
/// </summary>
public sealed class Options
{
    public int Port = 8080;
    public string Version = DataStatic.AplicationVersion;
    public List<string> Old = new();
    public int Seats = 10;
    public bool Closed;
    public List<string> Blocked = new();
    public bool Chat;
    public string Hands = Path.Combine(AppContext.BaseDirectory, "hands.txt");
    public string Website = "https://bolatangkas.example/";
    public string Account = "BCA 0123456789 A/N PT CONTOH";

    public static Options Parse(string[] args)
    {
        var o = new Options();
        for (int i = 0; i < args.Length; i++)
        {
            string value() => args[++i];
            switch (args[i])
            {
                case "--port": o.Port = int.Parse(value()); break;
                case "--version": o.Version = value(); break;
                case "--old": o.Old.Add(value()); break;
                case "--seats": o.Seats = int.Parse(value()); break;
                case "--closed": o.Closed = true; break;
                case "--blocked": o.Blocked.Add(value().ToUpper()); break;
                case "--chat": o.Chat = true; break;
                case "--hands": o.Hands = value(); break;
                case "--website": o.Website = value(); break;
                case "--account": o.Account = value(); break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
        }
        return o;
    }
}

public sealed class Server
{
    private sealed class Akun
    {
        public string Username, Password, Bank, NamaRekening, NomerRekening, Handphone, Email;
        public int Deposit, Cashback, Presentase = 10;
        public int KirimanDeposit, KirimanCashback;
        public bool Kiriman;
    }

    private sealed class Ronde
    {
        public string Kartu, Status, Bet, Menang;
    }

    private sealed class Meja
    {
        public int Nomer;
        public string Room, User = "", Colok = "A", Data = "", Jp = "";
        public int Royal = 400, Five = 200, Str = 100, Four = 50;
        public NameValueCollection State;
        public readonly List<Ronde> Histori = new();
    }

    private static readonly string[] Rooms = { "10c", "20c", "50c", "x2", "x5", "x10" };
    private const string Lines = "07050302010100";

    private static readonly string[] Operator =
    {
        "SELAMAT DATANG DI BOLATANGKAS",
        "DEPOSIT DAN PENARIKAN DILAYANI 24 JAM"
    };

    private readonly Options options;
    private readonly Dictionary<string, Akun> akun = new();
    private readonly List<Meja> meja = new();
    private readonly bool[] seats;
    private readonly HashSet<string> chatted = new();
    private readonly List<string> winners = new();
    private readonly List<string> hands;
    private int nextHand;
    private readonly HttpListener listener = new();
    private readonly object gate = new();

    public int Port { get; private set; }

    public Server(Options options)
    {
        this.options = options;
        seats = new bool[options.Seats];
        hands = File.ReadAllLines(options.Hands).Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
        int nomer = 1;
        foreach (string room in Rooms)
            for (int i = 0; i < 3; i++)
                meja.Add(new Meja { Nomer = nomer++, Room = room });
    }

    /// <summary>Starts listening on localhost, on options.Port or, when that is 0, a free port.</summary>
    public Server Start()
    {
        Port = options.Port;
        if (Port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        listener.Prefixes.Add("http://localhost:" + Port + "/");
        listener.Start();
        new Thread(Loop) { IsBackground = true }.Start();
        return this;
    }

    public void Stop() => listener.Close();

    // One request at a time, on a thread of its own.
    private void Loop()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            string reply;
            try
            {
                lock (gate) reply = Handle(context.Request.Url.AbsolutePath.Trim('/'), HttpUtility.ParseQueryString(body));
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                reply = e.Message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "text/plain";
            context.Response.KeepAlive = false;
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }
    }

    private static string Enc(string text) => AESEncrypt.Encrypt(text);

    private static string Dec(NameValueCollection form, string field) => form[field] == null ? "" : AESEncrypt.Decrypt(form[field]);

    private static int Angka(string text) => int.TryParse(text, out int n) ? n : 0;

    private Akun Cari(string user) => akun.GetValueOrDefault(user.ToUpper());

    private Meja CariMeja(string nomer) => meja.FirstOrDefault(m => m.Nomer == Angka(nomer));

    private string Handle(string endpoint, NameValueCollection f)
    {
        switch (endpoint)
        {
            case "cekversion":
                if (options.Closed) return Enc("TUTUP");
                string versi = Dec(f, "versi");
                if (versi == options.Version) return Enc(Seat());
                return Enc(options.Old.Contains(versi) ? "PLAYOLD" : "NEWUPDATE");
            case "cekfreeport": return Enc(Seat());
            case "cekwebsite": return Enc(options.Website);
            case "exitlogin": Free(Dec(f, "port")); return Enc("CLOSE");
            case "cekportlogin": return Held(Dec(f, "port")) ? "1" : "0";
            case "cekport":
            {
                if (!Held(Dec(f, "port"))) return "0";
                // A delivery is told once; the deposit check that follows fetches it.
                Akun a = Cari(Dec(f, "user"));
                if (a == null || !a.Kiriman) return "1";
                a.Kiriman = false;
                return "2";
            }
            case "cekpesan": return options.Chat && chatted.Add(Dec(f, "user")) ? "1" : "0";
            case "login": return Login(f);
            case "registrasi": return Registrasi(f);
            case "cekpassword": return Cari(Dec(f, "user"))?.Password == Dec(f, "password") ? "1" : "0";
            case "gantipassword": return GantiPassword(f);
            case "informasirekening": return Enc(options.Account);
            case "konfirmasideposit":
            {
                Akun a = Cari(Dec(f, "user"));
                return Enc(a == null ? ">>" : a.Bank + ">" + a.NamaRekening + ">" + a.NomerRekening);
            }
            case "kirimkonfirmasideposit": return KonfirmasiDeposit(f);
            case "cekdeposit": return CekDeposit(f);
            case "kirimpenarikandeposit": return Penarikan(f);
            case "penerimadeposit": return Penerima(f);
            case "kirimtransferdeposit": return Transfer(f);
            case "cektanggal":
                return Enc(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ">" + DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
            case "pesanpertama":
                return Enc("SELAMAT DATANG " + Dec(f, "user").ToUpper() + ", SILAHKAN PILIH ROOM DAN MEJA");
            case "pengumuman": return Pengumuman(f);
            case "pilihroom": return PilihRoom(Dec(f, "room"));
            case "masukmeja": return MasukMeja(f);
            case "masuktipe": Duduk(CariMeja(Dec(f, "meja")), Dec(f, "user")); return "";
            case "masukkartu": return MasukKartu(f);
            case "ubahcolok":
            {
                Meja m = CariMeja(Dec(f, "meja"));
                if (m != null && m.User == Dec(f, "user").ToUpper())
                {
                    m.Colok = Dec(f, "colok");
                    m.State?.Set("colok", f["colok"]);
                }
                return "";
            }
            case "awalmain": return AwalMain(Dec(f, "user"));
            case "refresh": return AkhirRonde(f, Dec(f, "win"), null);
            case "refreshwin":
                // The running text's reply is '#'-separated, so the winner's line carries none.
                winners.Add(Dec(f, "keterangan").Replace("#", "-"));
                return AkhirRonde(f, Dec(f, "coinmenang"), Dec(f, "status"));
            case "gantikartu":
            {
                Meja m = CariMeja(Dec(f, "meja"));
                Deal(m);
                return Enc("KARTU>" + m.Data + ">" + Presentase(Dec(f, "user")));
            }
            case "historimeja": return Histori(Dec(f, "meja"));
            default: throw new InvalidOperationException("no endpoint " + endpoint);
        }
    }

    private string Seat()
    {
        int free = Array.IndexOf(seats, false);
        if (free < 0) return "FULLTABLE";
        seats[free] = true;
        return (7001 + free).ToString();
    }

    private bool Held(string port)
    {
        int i = Angka(port) - 7001;
        return i >= 0 && i < seats.Length && seats[i];
    }

    private void Free(string port)
    {
        if (Held(port)) seats[Angka(port) - 7001] = false;
    }

    private string Login(NameValueCollection f)
    {
        Akun a = Cari(Dec(f, "user"));
        if (a == null) return "unknownuser";
        if (options.Blocked.Contains(a.Username)) return "payah";
        if (a.Password != Dec(f, "password")) return "unknownpassword";
        chatted.Remove(Dec(f, "ip"));
        return a.Deposit + ">" + a.Cashback + ">" + a.Presentase;
    }

    private string Registrasi(NameValueCollection f)
    {
        string user = Dec(f, "username").ToUpper();
        if (akun.ContainsKey(user)) return "2";
        string nomer = Dec(f, "nomerrekening");
        if (akun.Values.Any(a => a.NomerRekening == nomer)) return "3";
        akun[user] = new Akun
        {
            Username = user,
            Password = Dec(f, "password"),
            Bank = Dec(f, "bank"),
            NamaRekening = Dec(f, "namarekening"),
            NomerRekening = nomer,
            Handphone = Dec(f, "nomerhandphone"),
            Email = Dec(f, "email")
        };
        return "1";
    }

    private string GantiPassword(NameValueCollection f)
    {
        Akun a = Cari(Dec(f, "username"));
        if (a == null || Dec(f, "passwordbaru").Length == 0) return "Fail";
        if (a.Password != Dec(f, "passwordlama")) return "Salah";
        a.Password = Dec(f, "passwordbaru");
        return "Success";
    }

    // A confirmed deposit is approved at once and waits, with a bonus of the house percentage as
    // cashback, until the play screen's deposit check fetches it.
    private string KonfirmasiDeposit(NameValueCollection f)
    {
        Akun a = Cari(Dec(f, "user"));
        int coin = Angka(Dec(f, "deposit"));
        if (a == null || coin <= 0) return "Fail";
        a.KirimanDeposit += coin;
        a.KirimanCashback += coin * a.Presentase / 100;
        a.Kiriman = true;
        return "Success";
    }

    private string CekDeposit(NameValueCollection f)
    {
        Akun a = Cari(Dec(f, "user"));
        if (a == null) return Enc("0>0");
        string kiriman = a.KirimanDeposit + ">" + a.KirimanCashback;
        a.Deposit += a.KirimanDeposit;
        a.Cashback += a.KirimanCashback;
        a.KirimanDeposit = a.KirimanCashback = 0;
        return Enc(kiriman);
    }

    private string Penarikan(NameValueCollection f)
    {
        Akun a = Cari(Dec(f, "user"));
        if (a == null) return "Fail";
        if (a.Password != Dec(f, "password")) return "Salah";
        int debet = Angka(Dec(f, "debet"));
        if (debet <= 0 || debet > a.Deposit) return "Fail";
        a.Deposit -= debet;
        return "Success";
    }

    private string Penerima(NameValueCollection f)
    {
        string user = Dec(f, "user").ToUpper();
        var others = akun.Values.Where(a => a.Username != user).Select(a => new { username = Enc(a.Username) }).ToList();
        return others.Count == 0 ? "kosong" : JsonSerializer.Serialize(new { transfer = others });
    }

    private string Transfer(NameValueCollection f)
    {
        Akun a = Cari(Dec(f, "user"));
        Akun to = Cari(Dec(f, "penerima"));
        if (a == null) return "Fail";
        if (a.Password != Dec(f, "password")) return "Salah";
        int jumlah = Angka(Dec(f, "transfer"));
        if (to == null || to == a || jumlah <= 0 || jumlah > a.Deposit) return "Fail";
        a.Deposit -= jumlah;
        to.Deposit += jumlah;
        return "Success";
    }

    // The operator's lines come first, then the winners not yet shown; then the operator's again.
    private string Pengumuman(NameValueCollection f)
    {
        int peng = Angka(Dec(f, "NoPeng"));
        int win = Angka(Dec(f, "NoWin"));
        string text;
        if (peng < Operator.Length) text = Operator[peng++];
        else if (win < winners.Count) text = winners[win++];
        else
        {
            text = Operator[0];
            peng = 1;
        }
        return Enc(peng + "#" + win + "#" + text);
    }

    private string PilihRoom(string room)
    {
        var tables = meja.Where(m => m.Room == room).Select(m => new
        {
            meja = Enc(m.Nomer.ToString()),
            username = Enc(m.User == "" ? "null" : m.User),
            royalflush = Enc(m.Royal.ToString()),
            fiveking = Enc(m.Five.ToString()),
            strflush = Enc(m.Str.ToString()),
            fourking = Enc(m.Four.ToString()),
            histori = Enc(string.Join(" ", m.Histori.Take(8).Select(r => r.Status)))
        });
        return JsonSerializer.Serialize(new { meja = tables });
    }

    private string MasukMeja(NameValueCollection f)
    {
        Meja m = CariMeja(Dec(f, "meja"));
        string user = Dec(f, "user").ToUpper();
        if (m.Data == "") Deal(m);
        var d = new List<string>
        {
            m.Nomer.ToString(), m.User == user ? "" : m.User, m.Colok,
            m.Royal.ToString(), m.Five.ToString(), m.Str.ToString(), m.Four.ToString()
        };
        for (int i = 0; i < 7; i++) d.Add(Lines.Substring(i * 2, 2));
        d.Add(m.Data);
        d.Add(Presentase(user));
        return string.Join(">", d.Select(Enc));
    }

    private void Duduk(Meja m, string user)
    {
        user = user.ToUpper();
        foreach (Meja other in meja.Where(x => x.User == user && x != m)) other.User = "";
        m.User = user;
    }

    // The table's state as the client last sent it; the account's deposit and cashback follow it.
    private string MasukKartu(NameValueCollection f)
    {
        Meja m = CariMeja(Dec(f, "meja"));
        Duduk(m, Dec(f, "user"));
        m.State = f;
        m.Data = Dec(f, "data");
        m.Colok = Dec(f, "colok");
        m.Royal = Angka(Dec(f, "bnsroyal"));
        m.Five = Angka(Dec(f, "bns5"));
        m.Str = Angka(Dec(f, "bnsstr"));
        m.Four = Angka(Dec(f, "bns4"));
        Simpan(f);
        return "";
    }

    private void Simpan(NameValueCollection f)
    {
        Akun a = Cari(Dec(f, "user"));
        if (a == null) return;
        a.Deposit = Angka(Dec(f, "deposit"));
        a.Cashback = Angka(Dec(f, "cashback"));
    }

    private string AwalMain(string user)
    {
        Meja m = meja.FirstOrDefault(x => x.User == user.ToUpper() && x.State != null);
        if (m == null) return "null";
        Akun a = Cari(user);
        string[] fields =
        {
            "meja", "colok", "credit", "bet1", "bet2", "bet3", "bet4", "bnsroyal", "bns5", "bnsstr", "bns4", "bnsfull",
            "royalflush", "akindof5", "strflush", "akindof4", "fullhouse", "flush", "straight", "akindof3", "pair2", "acepair"
        };
        var d = fields.Select(x => Dec(m.State, x)).ToList();
        d.Add(a.Deposit.ToString());
        d.Add(a.Cashback.ToString());
        d.AddRange(new[] { "play", "data", "mouse", "klik", "coin", "kali", "bet", "jp" }.Select(x => Dec(m.State, x)));
        d.Add(a.Presentase.ToString());
        return Enc(string.Join(">", d));
    }

    // A round ends: it goes into the table's history and the next hand is dealt.
    private string AkhirRonde(NameValueCollection f, string menang, string status)
    {
        Meja m = CariMeja(Dec(f, "meja"));
        string[] hand = m.Data.Split(' ');
        m.Histori.Insert(0, new Ronde
        {
            Kartu = m.Data.Length < 14 ? m.Data : m.Data.Substring(0, 14),
            Status = status ?? (hand.Length > 2 ? hand[hand.Length - 2] : "-"),
            Bet = Dec(f, "bet"),
            Menang = menang
        });
        Simpan(f);
        Deal(m);
        string user = Dec(f, "user");
        return Enc(m.Jp == "" ? "KARTU>" + m.Data + ">" + Presentase(user) : "KIRIMAN>" + m.Data + ">" + m.Jp + ">" + Presentase(user));
    }

    private void Deal(Meja m)
    {
        string[] line = hands[nextHand++ % hands.Count].Split('|');
        m.Data = line[0];
        m.Jp = line.Length > 1 ? line[1] : "";
    }

    private string Presentase(string user) => (Cari(user)?.Presentase ?? 10).ToString();

    private string Histori(string nomer)
    {
        var rounds = CariMeja(nomer).Histori.Select(r => new
        {
            kartu = Enc(r.Kartu),
            status = Enc(r.Status),
            bet = Enc(r.Bet),
            menang = Enc(r.Menang)
        });
        return JsonSerializer.Serialize(new { histori = rounds });
    }
}
