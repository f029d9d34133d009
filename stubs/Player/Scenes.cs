// The host's part in place of the editor's two scenes, which are not written: which script sits on
// which GameObject and which start hidden, the objects that several fields share, the prefabs, the
// registration's bank list, the onValueChanged listeners the scripts are written for and the play
// screen's starting texts. The engine stand-in wires every other field.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player;

public static class Scenes
{
    public const string Login = "LoginScreen";
    public const string Gameplay = "GameplayScreen";

    public static void Register()
    {
        Host.RegisterScene(Login, BuildLogin);
        Host.RegisterScene(Gameplay, BuildGameplay);
    }

    private static T Script<T>(bool hidden = false) where T : MonoBehaviour
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(!hidden);
        return go.AddComponent<T>();
    }

    private static T Field<T>(MonoBehaviour owner, string field) where T : UnityEngine.Object => (T)Host.Field(owner, field);

    private static void Share(MonoBehaviour owner, string field, object value) => Host.FieldOf(owner, field).SetValue(owner, value);

    private static void Hide(MonoBehaviour owner, params string[] fields)
    {
        foreach (string field in fields)
        {
            UnityEngine.Object value = Host.Field(owner, field);
            (value as GameObject ?? ((Component)value).gameObject).SetActive(false);
        }
    }

    private static void Password(MonoBehaviour owner, params string[] fields)
    {
        foreach (string field in fields) Field<InputField>(owner, field).contentType = InputField.ContentType.Password;
    }

    private static void OnChange(MonoBehaviour owner, string field, Action call)
    {
        UnityEngine.Object value = Host.Field(owner, field);
        if (value is Dropdown dropdown) dropdown.onValueChanged.AddListener(_ => call());
        else ((InputField)value).onValueChanged.AddListener(_ => call());
    }

    private static void BuildLogin()
    {
        Script<DataGlobal>();
        LoginScript login = Script<LoginScript>();
        Password(login, "password");
        Hide(login, "loading", "loadingBar", "ChattingCanvas", "peringatanUpdateCanvas", "peringatanPlayUpdateCanvas");

        var registrasiCanvas = Field<GameObject>(login, "RegistrasiCanvas");
        registrasiCanvas.SetActive(false);
        RegistrasiLoginScript registrasi = registrasiCanvas.AddComponent<RegistrasiLoginScript>();
        Share(registrasi, "RegistrasiCanvas", registrasiCanvas);
        Share(registrasi, "LoginCanvas", Host.Field(login, "LoginCanvas"));
        Share(registrasi, "loading", Host.Field(login, "loading"));
        Password(registrasi, "password");
        Field<Dropdown>(registrasi, "bank").AddOptions(new List<string> { "BCA", "MANDIRI", "BRI", "MAYBANK", "PERMATA", "NIAGA", "BNI", "DANAMON", "LAINNYA" });
        OnChange(registrasi, "username", registrasi.UseUsername);
        OnChange(registrasi, "namabank", registrasi.UseNamaBank);
        OnChange(registrasi, "namarekening", registrasi.UseNamaRekening);
        OnChange(registrasi, "bank", registrasi.IsiNamaBankLain);

        Hide(Script<PeringatanLogin>(), "popUpObject");
        Script<InfoScript>();
    }

    private static void BuildGameplay()
    {
        MenuPanel menu = Script<MenuPanel>();
        Hide(menu, "MenuAwal", "Username", "AngkaDeposit", "AngkaCashback", "Meja", "Room", "Full", "AngkaFull", "Credit", "AngkaCredit",
            "Bet", "BetSatu", "BetDua", "BetTiga", "BetEmpat", "M1", "M2", "X", "Dua",
            "NilaiBonusRoyalFlush", "NilaiBonus5ofAKing", "NilaiBonusStraightFlush", "NilaiBonus4ofAKing", "NilaiBonusFullHouse", "NilaiBonus",
            "NilaiRoyalFlush", "NilaiAKingOf5", "NilaiStraightFlush", "NilaiAKingOf4", "NilaiFullHouse", "NilaiFlush", "NilaiStraight",
            "NilaiAKingOf3", "NilaiPair2", "NilaiAcePair", "RoyalFlush", "FiveOfKind", "StraightFlush", "FourOfKind", "FullHouse", "Flush",
            "Straight", "ThreeOfKind", "TwoPairs", "AcePair", "TombolColok", "TombolCoinPlus", "TombolCoinMinus", "TombolBigSmall",
            "TombolBetCollect", "TombolDeal", "TombolMenu", "TombolHome", "BackgroundLogoPlay", "PesanPertamaCanvas", "ChatCanvas", "loading",
            "TextBerjalan", "JP", "BackgroundRoyalFlush", "BackgroundFiveOfKind", "BackgroundStraightFlush", "BackgroundFourOfKind",
            "BackgroundFullHouse", "BackgroundFlush", "BackgroundStraight", "BackgroundThreeOfKind", "BackgroundTwoPairs", "BackgroundAcePair");
        foreach (string field in new[] { "AngkaCredit", "AngkaCreditAwal", "AngkaDepositAwal", "BetSatu", "BetDua", "BetTiga", "BetEmpat",
            "NilaiBonusRoyalFlush", "NilaiBonus5ofAKing", "NilaiBonusStraightFlush", "NilaiBonus4ofAKing", "NilaiBonusFullHouse", "NilaiBonus",
            "NilaiRoyalFlush", "NilaiAKingOf5", "NilaiStraightFlush", "NilaiAKingOf4", "NilaiFullHouse", "NilaiFlush", "NilaiStraight",
            "NilaiAKingOf3", "NilaiPair2", "NilaiAcePair" })
            Field<TMP_Text>(menu, field).text = "0";

        BankScript bank = Script<BankScript>(hidden: true);
        Share(bank, "CanvasBank", bank.gameObject);
        Share(bank, "Username", menu.Username);
        Share(bank, "Credit", menu.AngkaCredit);
        Share(bank, "Deposit", menu.AngkaDeposit);
        Hide(bank, "CanvasKonfirmasiDeposit", "CanvasPenarikanDeposit", "CanvasTransferDeposit", "loading", "TransferSaldoDeposit", "PasswordTransferDeposit");
        Password(bank, "PasswordPenarikanDeposit", "PasswordTransferDeposit");
        foreach (string field in new[] { "NilaiRupiahKonfirmasiDeposit", "PenarikanSaldoDeposit", "TransferSaldoDeposit" })
            Field<InputField>(bank, field).contentType = InputField.ContentType.IntegerNumber;
        OnChange(bank, "NilaiRupiahKonfirmasiDeposit", bank.NilaiCoin);
        OnChange(bank, "NamaPenerimaTransferDeposit", bank.CekNamaPenerimaTransferDeposit);

        GantiPasswordScript gantiPassword = Script<GantiPasswordScript>(hidden: true);
        Share(gantiPassword, "Username", menu.Username);
        Password(gantiPassword, "PasswordLama", "PasswordBaru", "PasswordBaruUlangi");
        Hide(gantiPassword, "PasswordBaru", "PasswordBaruUlangi", "loading");

        AllTable allTable = Script<AllTable>(hidden: true);
        GameObject table = Host.Prefab("TableDetail");
        table.AddComponent<TableDetail>();
        Share(allTable, "tableToSpawn", table);
        allTable.DetailTable = new List<TableDetail>();
        Hide(allTable, "loading", "WindowToActivate");

        HistoryDetail history = Script<HistoryDetail>();
        GameObject row = Host.Prefab("TableHistory");
        row.AddComponent<TableHistory>();
        Share(history, "historyToSpawn", row);
        history.DetailHistory = new List<TableHistory>();
        Hide(history, "loading", "WindowToActivate");

        Hide(Script<PeringatanPlay>(), "popUpObject");
        Hide(Script<PesanBonusCoin>(), "popUpObject");
    }
}
