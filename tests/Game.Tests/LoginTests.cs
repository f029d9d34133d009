/*
 * Checks the login screen through the Game harness: the replies at start-up, taking a seat, login
 * and its failures, switching to chat and registration, and the password masks. Options such as
 * --version, --seats, --closed and --blocked shape the replies the game gets. Restart begins a new
 * session that keeps saved data. Private fields such as Port are read with Game.Field.
 */
using UnityEngine;

namespace Game.Tests;

public class LoginTests
{
    [Fact]
    public void StartUpTakesASeatPollsAndPutsTheLastUsernameBack()
    {
        using var game = new Game();
        game.Register("andi", "rahasia");
        game.Login("andi", "rahasia");
        // The restarted game must read back the username that the login saved.
        game.Restart();

        LoginScript login = Game.Get<LoginScript>();
        Assert.Contains("LoginScript.username = \"andi\"", game.Shown);
        // A first login in a fresh game gets port 7001, so this second start is expected to sit at
        // 7002.
        Assert.Equal("7002", Game.Field(login, "Port"));
        // Both repeated polls must already be scheduled by the end of start-up.
        Assert.True(login.IsInvoking("CekPort") && login.IsInvoking("CekPesan"));
    }

    /// <summary>
    /// Each option set gives one reply to the start-up version check: a newer version together with
    /// --old, a newer version alone, no free seat, or the service closed.
    /// </summary>
    [Theory]
    [InlineData("--version 2 --old 1.0.0", "LoginScript.TextUpdatePlay = \"bolatangkas.example/\"")]
    [InlineData("--version 2", "LoginScript.TextUpdate = \"bolatangkas.example/\"")]
    [InlineData("--seats 0", "PeringatanLogin.textTMP = \"Meja penuh, silahkan login lagi nanti\"")]
    [InlineData("--closed", "PeringatanLogin.textTMP = \"Internet bolatangkas belum buka\"")]
    public void StartUpAnswersEachVersionCheckReply(string options, string shown)
    {
        using var game = new Game(options.Split(' '));

        Assert.Contains(shown, game.Shown);
    }

    [Theory]
    [InlineData("1", "7001", null)]
    [InlineData("0", null, "PeringatanLogin.textTMP = \"Meja penuh, silahkan login lagi nanti\"")]
    public void PlayFromThePlayUpdatePromptTakesAFreeSeat(string seats, string port, string shown)
    {
        // Play on the update prompt takes a seat: with one free seat the port is 7001, and with
        // none Port stays null and the table-full warning shows.
        using var game = new Game(new[] { "--version", "2", "--old", "1.0.0", "--seats", seats });
        game.Run("click LoginScript.Play");

        Assert.Equal(port, Game.Field(Game.Get<LoginScript>(), "Port"));
        if (shown != null) Assert.Contains(shown, game.Shown);
    }

    [Fact]
    public void UpdateWebsiteOpensItAndQuits()
    {
        using var game = new Game(new[] { "--website", "https://unduh.example/" });

        // Exactly two actions follow the click: the configured address is opened, then the game
        // quits.
        Assert.Equal(new[] { "open https://unduh.example/", "quit" }, game.Run("click LoginScript.UpdateWebsite"));
    }

    [Fact]
    public void LoginSavesTheUsernameFillsDataGlobalAndOpensGameplay()
    {
        using var game = new Game();
        game.Register("andi", "rahasia");
        // After 1.5 seconds the scene has not changed yet; one more second brings GameplayScreen,
        // so the switch happens between those two times.
        game.Run("type LoginScript.username andi", "type LoginScript.password rahasia", "click LoginScript.Login", "wait 1.5");
        Assert.DoesNotContain("scene GameplayScreen", game.Shown);
        game.Run("wait 1");

        Assert.Contains("scene GameplayScreen", game.Shown);
        // The saved username file must hold the encrypted name, compared after Trim so that a
        // trailing newline does not matter.
        Assert.Equal(AESEncrypt.Encrypt("andi"), File.ReadAllText(Path.Combine(game.Data, "18T1D.txt")).Trim());
        DataGlobal data = DataGlobal.instance;
        // DataGlobal gets the username upper-cased, zero deposit and cashback, a percentage of 10
        // and the seat's port 7001.
        Assert.Equal(new[] { "ANDI", "0", "0", "10", "7001" }, new[] { data.Username, data.Deposit, data.Cashback, data.Presentase, data.Port });
    }

    [Theory]
    [InlineData("nobody", "rahasia", "", "Username salah / tidak terdaftar", "username")]
    [InlineData("andi", "salah1", "", "Password salah", "password")]
    [InlineData("andi", "rahasia", "--blocked andi", "Username ANDI tidak bisa digunakan", "username")]
    public void LoginFailuresSayWhyFreeTheButtonsAndClearOnFocus(string user, string password, string options, string message, string cleared)
    {
        // RemoveEmptyEntries turns the empty options of the first two rows into no arguments
        // instead of one empty string.
        using var game = new Game(options.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        game.Register("andi", "rahasia");
        game.Run("type LoginScript.username " + user, "type LoginScript.password " + password, "click LoginScript.Login");

        Assert.Contains("LoginScript.PesanPeringatanLogin = \"" + message + "\"", game.Shown);
        // The login button must be interactable again after the failure.
        Assert.True(((UnityEngine.UI.Button)Game.Field(Game.Get<LoginScript>(), "tombolLogin")).interactable);
        // Typing into the field named by the row must clear the warning.
        Assert.Contains("LoginScript.PesanPeringatanLogin = \"\"", game.Run("type LoginScript." + cleared + " x"));
    }

    [Fact]
    public void ALoginWithoutAReplySaysItFailedAndFreesTheButtons()
    {
        using var game = new Game();
        game.Register("andi", "rahasia");
        // Going offline before the login means the request gets no reply, and that must end as a
        // failure message.
        game.Offline(true);
        game.Run("type LoginScript.username andi", "type LoginScript.password rahasia", "click LoginScript.Login");

        Assert.Contains("LoginScript.PesanPeringatanLogin = \"Login gagal\"", game.Shown);
        Assert.True(((UnityEngine.UI.Button)Game.Field(Game.Get<LoginScript>(), "tombolLogin")).interactable);
    }

    [Fact]
    public void EmptyLoginFieldsAreRefusedInOrderAndTheNextFocusClearsTheMessage()
    {
        using var game = new Game();

        // Username is checked before password; typing a username clears the warning, and the next
        // login then refuses the empty password.
        Assert.Contains("LoginScript.PesanPeringatanLogin = \"Username tidak boleh kosong\"", game.Run("click LoginScript.Login"));
        Assert.Contains("LoginScript.PesanPeringatanLogin = \"\"", game.Run("type LoginScript.username andi"));
        Assert.Contains("LoginScript.PesanPeringatanLogin = \"Password tidak boleh kosong\"", game.Run("click LoginScript.Login"));
    }

    [Fact]
    public void ExitFreesTheSeatAndQuits()
    {
        using var game = new Game(new[] { "--seats", "1" });

        // With a single seat, exit must give the seat back before quitting, so the restart finds
        // it free and shows no table-full warning.
        Assert.Equal(new[] { "quit" }, game.Run("click LoginScript.ExitLogin"));
        Assert.DoesNotContain("PeringatanLogin.textTMP = \"Meja penuh, silahkan login lagi nanti\"", game.Restart());
    }

    [Fact]
    public void AMessageClearsAndHidesTheLoginAndOpensTheChat()
    {
        using var game = new Game(new[] { "--chat" });
        game.Run("type LoginScript.username andi");

        // With --chat a message arrives within one second, switching from login to chat and
        // blanking the username typed before it.
        Assert.Equal(new[] { "LoginScript.ChattingCanvas on", "LoginScript.LoginCanvas off", "LoginScript.username = \"\"" }, game.Run("wait 1"));
        Assert.Contains("LoginScript.LoginCanvas on", game.Run("click LoginScript.TutupChatting"));
        // Closing a chat that was opened from registration returns to registration, not to login.
        Assert.Contains("LoginScript.RegistrasiCanvas on", game.Run("click LoginScript.ChattingRegistrasi", "click LoginScript.TutupChatting"));
    }

    [Fact]
    public void PasswordsShowHideAndTakeTheSquareMask()
    {
        using var game = new Game();
        game.Run("type LoginScript.password abc", "click LoginScript.GantiCharPassword");

        Assert.Contains("LoginScript.password = \"■■■\"", game.Shown);
        Assert.Contains("LoginScript.password = \"abc\"", game.Run("click LoginScript.ShowHintPasswordLogin"));
        game.Run("click LoginScript.ScreenRegistrasiPortrait", "type RegistrasiLoginScript.password xyz", "click RegistrasiLoginScript.GantiCharPassword");
        Assert.Contains("RegistrasiLoginScript.password = \"■■■\"", game.Shown);
        // The registration screen has its own mask toggle, and ShowHint there swaps the button's
        // sprite to index 1 of its sprite array.
        Assert.Contains("RegistrasiLoginScript.TombolShowHintPassword sprite RegistrasiLoginScript.GambarShowHintPassword[1]", game.Run("click RegistrasiLoginScript.ShowHintPassword"));
    }

    [Fact]
    public void InfoShowsTheApplicationVersion()
    {
        using var game = new Game();

        // Info must show DataStatic's version constant exactly as it is.
        Assert.Contains("InfoScript.Versi = \"" + DataStatic.AplicationVersion + "\"", game.Shown);
    }

    [Fact]
    public void ClosingTheLoginWarningHidesItAndQuits()
    {
        using var game = new Game(new[] { "--closed" });

        // Closing the warning hides and clears it, then quits.
        Assert.Equal(new[] { "PeringatanLogin.popUpObject off", "PeringatanLogin.textTMP = \"\"", "quit" }, game.Run("click PeringatanLogin.ClosePopupText"));
    }
}
