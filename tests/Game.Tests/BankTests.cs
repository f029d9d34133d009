/*
 * Drives the bank panel end to end through the Game harness: each test logs in, opens BankScript
 * canvases with show commands, types and clicks, and checks the lines the game prints or the live
 * MenuPanel. A deposit goes through a confirmation form, closes the bank at once and reaches the
 * deposit counter only after waiting. Withdrawals and transfers lower that counter at once, and
 * the result must survive a restart and a fresh login. Game.Deposit("500000") gives the 5000 coins
 * that most of these tests start from.
 */
namespace Game.Tests;

public class BankTests
{
    /// <summary>
    /// MenuPanel's static instance lets assertions read the live deposit text instead of the
    /// printed lines.
    /// </summary>
    private static MenuPanel Menu => MenuPanel.instance;

    [Fact]
    public void CompanyAccountShowsTheServersText()
    {
        // The --account option sets the company account text, which must appear word for word in
        // InfoRekening.
        using var game = new Game(new[] { "--account", "MANDIRI 999 A/N PT UJI" });
        game.Enter("andi");

        Assert.Contains("BankScript.InfoRekening = \"MANDIRI 999 A/N PT UJI\"", game.Run("show BankScript", "click BankScript.InformasiRekening"));
    }

    [Fact]
    public void ADepositConfirmationIsApprovedAndArrivesOnThePlayScreen()
    {
        using var game = new Game();
        game.Enter("andi", "555");
        // The second argument to Enter is expected back as the account number on the confirmation
        // form.
        game.Run("show BankScript", "show BankScript.CanvasKonfirmasiDeposit", "click BankScript.KonfirmasiDeposit");
        Assert.Contains("BankScript.NomerRekeningKonfirmasiDeposit = \"555\"", game.Shown);

        // 123456 rupiah shows as 1234 coins: one coin per 100 rupiah, with the remaining 56
        // dropped.
        Assert.Contains("BankScript.NilaiCoinKonfirmasiDeposit = \"1234\"", game.Run("type BankScript.NilaiRupiahKonfirmasiDeposit 123456"));
        // Sending reports success on the play screen and closes the bank panel, but the counter
        // and bonus popup are checked only after seven seconds of game time.
        Assert.Contains("PeringatanPlay.textTMP = \"Konfirmasi deposit berhasil\"", game.Run("click BankScript.KirimKonfirmasiDeposit"));
        Assert.Contains("BankScript off", game.Shown);
        game.Run("wait 7");
        Assert.Contains("MenuPanel.AngkaDeposit = \"1234\"", game.Shown);
        Assert.Contains("PesanBonusCoin.textTMP = \"DEPOSIT 1234\"", game.Shown);
        // The cashback of 123 is a tenth of 1234, rounded down.
        Assert.Contains("PesanBonusCoin.textTMP2 = \"CASHBACK 123\"", game.Shown);
    }

    [Fact]
    public void ADeliveryWhoseCheckGetsNoReplyArrivesWithTheNextCheck()
    {
        using var game = new Game();
        game.Enter("andi");
        game.Run("show BankScript", "show BankScript.CanvasKonfirmasiDeposit", "click BankScript.KonfirmasiDeposit",
            "type BankScript.NilaiRupiahKonfirmasiDeposit 500000", "click BankScript.KirimKonfirmasiDeposit");
        while (!(bool)Game.Field(Menu, "CekKirimanDeposit")) game.Run("wait 0.5");
        game.Offline(true);
        game.Run("wait 3");
        game.Offline(false);

        // 500000 rupiah gives 5000 coins, which the next check delivers within four more seconds
        // even though the earlier check got no reply.
        Assert.Contains("MenuPanel.AngkaDeposit = \"5000\"", game.Run("wait 4"));
    }

    [Fact]
    public void DepositCoinsStartAt100000RupiahAndEmptyFieldsAreRefused()
    {
        using var game = new Game();
        game.Enter("andi");
        game.Run("show BankScript", "show BankScript.CanvasKonfirmasiDeposit");

        // Sending before KonfirmasiDeposit is clicked is refused for the empty bank; after the
        // click, only the amount is checked.
        Assert.Contains("BankScript.PesanPeringatanKonfirmasiDeposit = \"Bank tidak boleh kosong\"", game.Run("click BankScript.KirimKonfirmasiDeposit"));
        game.Run("click BankScript.KonfirmasiDeposit");
        // 100000 rupiah is the smallest amount that converts: it gives 1000 coins, while 99999
        // leaves the coin field blank.
        Assert.Contains("BankScript.NilaiCoinKonfirmasiDeposit = \"1000\"", game.Run("type BankScript.NilaiRupiahKonfirmasiDeposit 100000"));
        Assert.Contains("BankScript.NilaiCoinKonfirmasiDeposit = \"\"", game.Run("type BankScript.NilaiRupiahKonfirmasiDeposit 99999"));
        // A type command with no text empties the field, so the next send is refused for the
        // missing amount.
        game.Run("type BankScript.NilaiRupiahKonfirmasiDeposit");
        Assert.Contains("BankScript.PesanPeringatanKonfirmasiDeposit = \"Nilai deposit tidak boleh kosong\"", game.Run("click BankScript.KirimKonfirmasiDeposit"));
    }

    [Fact]
    public void AWithdrawalLowersTheDeposit()
    {
        using var game = new Game();
        game.Enter("andi");
        // 500000 rupiah puts 5000 coins on the account before the bank panel is opened.
        game.Deposit("500000");
        game.Run("show BankScript", "show BankScript.CanvasPenarikanDeposit", "click BankScript.PenarikanDeposit");

        Assert.Contains("BankScript.SaldoPenarikanDeposit = \"5000\"", game.Shown);
        // 2000 of the 5000 coins are withdrawn with the account's password, leaving 3000.
        game.Run("type BankScript.PenarikanSaldoDeposit 2000", "type BankScript.PasswordPenarikanDeposit rahasia", "click BankScript.KirimPenarikanDeposit");
        Assert.Contains("PeringatanPlay.textTMP = \"Penarikan deposit berhasil\"", game.Shown);
        Assert.Contains("MenuPanel.AngkaDeposit = \"3000\"", game.Shown);
        // The lowered balance must come back after a restart and a new login, so it has to outlast
        // the session.
        game.Restart();
        Assert.Contains("MenuPanel.AngkaDeposit = \"3000\"", game.Login("andi", "rahasia"));
    }

    /// <summary>
    /// Each row breaks one rule against a 5000-coin balance: 6000 is over it, 0 is not above zero,
    /// 1500 is not a multiple of 1000, and the last two rows pair a valid 1000 with an empty or a
    /// wrong password.
    /// </summary>
    [Theory]
    [InlineData("Penarikan", "6000", "rahasia", "Penarikan melebihi saldo")]
    [InlineData("Penarikan", "0", "rahasia", "Penarikan harus lebih dari 0")]
    [InlineData("Penarikan", "1500", "rahasia", "Penarikan harus kelipatan 1000")]
    [InlineData("Penarikan", "1000", "", "Password tidak boleh kosong")]
    [InlineData("Penarikan", "1000", "salah", "Password salah")]
    [InlineData("Transfer", "6000", "rahasia", "Transfer melebihi saldo deposit")]
    [InlineData("Transfer", "0", "rahasia", "Transfer harus lebih dari 0")]
    [InlineData("Transfer", "1500", "rahasia", "Transfer harus kelipatan 1000")]
    [InlineData("Transfer", "1000", "", "Password tidak boleh kosong")]
    [InlineData("Transfer", "1000", "salah", "Password salah")]
    public void WithdrawalsAndTransfersRefuseWhatTheBalanceOrPasswordDoesNotAllow(string kind, string amount, string password, string message)
    {
        using var game = new Game();
        // A second account is registered so that the transfer list has someone to choose.
        game.Register("budi", "rahasia", "222");
        game.Enter("andi");
        game.Deposit("500000");
        game.Run("show BankScript", "show BankScript.Canvas" + kind + "Deposit",
            kind == "Transfer" ? "click BankScript.PenerimaDeposit" : "click BankScript.PenarikanDeposit");
        if (kind == "Transfer") game.Run("choose BankScript.NamaPenerimaTransferDeposit BUDI");
        game.Run("type BankScript." + kind + "SaldoDeposit " + amount, "type BankScript.Password" + kind + "Deposit " + password);

        Assert.Contains("BankScript.PesanPeringatan" + kind + "Deposit = \"" + message + "\"", game.Run("click BankScript.Kirim" + kind + "Deposit"));
        // A refused request must leave the deposit untouched at 5000.
        Assert.Equal("5000", Menu.AngkaDeposit.text);
    }

    [Fact]
    public void ATransferListsTheOtherPlayersAndMovesTheCoinsToTheChosenOne()
    {
        using var game = new Game();
        game.Register("budi", "rahasia", "222");
        game.Enter("andi");
        game.Deposit("500000");
        game.Run("show BankScript", "show BankScript.CanvasTransferDeposit", "click BankScript.PenerimaDeposit");

        // The recipient list starts on a placeholder entry, and choosing the other account's
        // upper-cased name enables the amount field.
        Assert.Contains("BankScript.NamaPenerimaTransferDeposit = \"Penerima Transfer\"", game.Shown);
        Assert.Contains("BankScript.TransferSaldoDeposit on", game.Run("choose BankScript.NamaPenerimaTransferDeposit BUDI"));
        game.Run("type BankScript.TransferSaldoDeposit 2000", "type BankScript.PasswordTransferDeposit rahasia", "click BankScript.KirimTransferDeposit");
        Assert.Contains("PeringatanPlay.textTMP = \"Transfer deposit berhasil\"", game.Shown);
        Assert.Contains("MenuPanel.AngkaDeposit = \"3000\"", game.Shown);
        game.Restart();
        // After the restart the receiver logs in and sees the 2000 that was moved, while the
        // sender kept 3000.
        Assert.Contains("MenuPanel.AngkaDeposit = \"2000\"", game.Login("budi", "rahasia"));
    }

    [Fact]
    public void WithNoOtherPlayersTheTransferListAndButtonAreDisabled()
    {
        using var game = new Game();
        game.Enter("andi");
        game.Run("show BankScript", "show BankScript.CanvasTransferDeposit", "click BankScript.PenerimaDeposit");

        // With only one account the recipient list and the send button are disabled, and a send
        // still asks for a recipient.
        Assert.Contains("BankScript.NamaPenerimaTransferDeposit disabled", game.Shown);
        Assert.Contains("BankScript.tombolTransferDeposit disabled", game.Shown);
        Assert.Contains("BankScript.PesanPeringatanTransferDeposit = \"Silahkan pilih tujuan\"", game.Run("click BankScript.KirimTransferDeposit"));
    }

    [Fact]
    public void BankPasswordsShowHideAndTakeTheSquareMaskAndPopUpsCloseAndClear()
    {
        using var game = new Game();
        game.Enter("andi");
        // This deposit also leaves the bonus popup open with text, which the close step below
        // clears.
        game.Deposit("100000");
        game.Run("show BankScript", "show BankScript.CanvasPenarikanDeposit", "type BankScript.PasswordPenarikanDeposit abc",
            "click BankScript.GantiCharPasswordPenarikanDeposit");

        // GantiChar switches the mask to the square character, so three typed letters show as
        // three squares.
        Assert.Contains("BankScript.PasswordPenarikanDeposit = \"■■■\"", game.Shown);
        Assert.Contains("BankScript.PasswordPenarikanDeposit = \"abc\"", game.Run("click BankScript.ShowHintPasswordPenarikanDeposit"));
        // Closing the bonus popup hides it and blanks both of its texts, and nothing else is
        // printed.
        Assert.Equal(new[] { "PesanBonusCoin.popUpObject off", "PesanBonusCoin.textTMP = \"\"", "PesanBonusCoin.textTMP2 = \"\"" },
            game.Run("click PesanBonusCoin.ClosePopupText"));
        // Withdrawing 1000 of the 1000 coins from the 100000-rupiah deposit opens the play-screen
        // popup that the last step closes.
        game.Run("click BankScript.PenarikanDeposit", "type BankScript.PenarikanSaldoDeposit 1000", "click BankScript.ShowHintPasswordPenarikanDeposit",
            "type BankScript.PasswordPenarikanDeposit rahasia", "click BankScript.KirimPenarikanDeposit");
        Assert.Equal(new[] { "PeringatanPlay.popUpObject off", "PeringatanPlay.textTMP = \"\"" }, game.Run("click PeringatanPlay.ClosePopupText"));
    }
}
