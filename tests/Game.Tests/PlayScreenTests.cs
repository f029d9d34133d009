/*
 * Drives the play screen through the Game test harness. Each test scripts logins, seats, clicks
 * and waits as text commands, then checks the display lines that Game records in Shown or returns
 * from a call, together with fields of MenuPanel, AllTable and TableDetail. The hand strings
 * passed to Game's constructor come out as deals in that order, so a test fixes its rounds up
 * front. Offline(true) leaves requests unanswered until Offline(false), which is how the retry
 * paths are reached.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests;

public class PlayScreenTests
{
    /// <summary>
    /// Seven two-character cards, suit letter then rank, then the result code X and a trailing
    /// number; c2 and h9 are what later show as club[2] and heart[9].
    /// </summary>
    private const string Lose = "c2d5h9sJc4d7hK X 24";
    /// <summary>
    /// Five hearts from 9 down to 5 plus two other cards, with code STRF, which the winner line in
    /// the running text repeats.
    /// </summary>
    private const string StraightFlush = "h9h8h7h6h5c2dK STRF 67";

    [Fact]
    public void APlayerWithoutATableGetsTheFirstMessage()
    {
        using var game = new Game();
        game.Enter("andi");

        // The username is shown upper-cased, and a player with no table starts with a deposit of 0
        // and BigSmall disabled.
        Assert.Contains("MenuPanel.Username = \"ANDI\"", game.Shown);
        Assert.Contains("MenuPanel.AngkaDeposit = \"0\"", game.Shown);
        Assert.Contains("MenuPanel.TombolBigSmall disabled", game.Shown);
        Assert.Contains("MenuPanel.PesanPertamaText = \"SELAMAT DATANG ANDI, SILAHKAN PILIH ROOM DAN MEJA\"", game.Shown);
        MenuPanel menu = MenuPanel.instance;
        // The loading overlay must be hidden once the start has been answered.
        Assert.False(((GameObject)Game.Field(menu, "loading")).activeSelf);
        // Sekarang holds the local date as dd-MM-yyyy.
        Assert.Equal(DateTime.Now.ToString("dd-MM-yyyy"), Game.Field(menu, "Sekarang"));
    }

    [Fact]
    public void AMessageWaitingAtLoginOpensThePlayScreensChat()
    {
        using var game = new Game(new[] { "--chat" });
        game.Register("andi", "rahasia");
        // Closing the login screen's own chat first means only the play screen's ChatCanvas can
        // satisfy the check below.
        game.Run("wait 1", "click LoginScript.TutupChatting");

        // The two outputs are joined because the canvas may open during login or within the four
        // seconds after it.
        Assert.Contains("MenuPanel.ChatCanvas on", game.Login("andi", "rahasia").Concat(game.Run("wait 4")));
    }

    [Fact]
    public void ASavedTableComesBackAsSaved()
    {
        using var game = new Game(null, Lose);
        game.Seat("50c", 1);
        game.Run("click MenuPanel.CoinPlus", "click MenuPanel.bet", "wait 1");
        // After Restart the table must be rebuilt from what was saved, not from anything still in
        // memory.
        game.Restart();
        game.Login("andi", "rahasia");

        // Seat index 1 in room 50c shows as table 008; Kartu[2] shows the closed back tutup[0]
        // while cards 1 and 3 show c2 and h9 from Lose.
        foreach (string shown in new[] { "MenuPanel.Meja = \"008\"", "MenuPanel.Room = \"50c\"", "MenuPanel.BetSatu = \"50\"",
            "MenuPanel.NilaiRoyalFlush = \"25000\"", "MenuPanel.Kartu[1] sprite MenuPanel.club[2]", "MenuPanel.Kartu[2] sprite MenuPanel.tutup[0]",
            "MenuPanel.Kartu[3] sprite MenuPanel.heart[9]", "MenuPanel.TombolColok disabled" })
            Assert.Contains(shown, game.Shown);
        // A restored table skips the first-time welcome.
        Assert.DoesNotContain("MenuPanel.PesanPertamaCanvas on", game.Shown);
    }

    [Fact]
    public void TheRunningTextScrollsComesBackAndAWinnersLinePlaysItsSound()
    {
        using var game = new Game(null, StraightFlush, Lose);
        game.Seat("10c", 0);
        game.Run("click MenuPanel.CoinPlus");
        game.BetAndDeal("8");
        game.Run("click MenuPanel.bet");

        // The first 12-second cycle shows the standing announcement; the next cycle shows the
        // winner line as name, table, room and result code.
        Assert.Contains("MenuPanel.TextBerjalan = \"DEPOSIT DAN PENARIKAN DILAYANI 24 JAM\"", game.Run("wait 12"));
        game.Run("wait 12");
        Assert.Contains("MenuPanel.TextBerjalan = \"ANDI Meja 001 10c - STRF\"", game.Shown);
        // Only the start of the sound line is fixed, so any suffix after the sound name passes.
        Assert.Contains(game.Shown, line => line.StartsWith("sound DataGlobal.TextWin4KSTR5K"));
    }

    [Fact]
    public void TheRunningTextScrollsOnThroughAnAnnouncementWithoutAReply()
    {
        using var game = new Game();
        game.Enter("andi");
        // The announcement request goes unanswered for one whole cycle, yet the text must still
        // come back to the standing line afterwards.
        game.Offline(true);
        game.Run("wait 12");
        game.Offline(false);

        Assert.Contains("MenuPanel.TextBerjalan = \"DEPOSIT DAN PENARIKAN DILAYANI 24 JAM\"", game.Run("wait 12"));
    }

    [Fact]
    public void ThePlayScreenAsksAgainUntilItsStartIsAnswered()
    {
        using var game = new Game();
        game.Register("andi", "rahasia");
        // The login is typed rather than done through Login so that the offline window covers the
        // play screen's first start request.
        game.Run("type LoginScript.username andi", "type LoginScript.password rahasia", "click LoginScript.Login");
        game.Offline(true);
        game.Run("wait 3");
        game.Offline(false);

        // Within two seconds of coming back online the welcome appears, which can only happen if
        // the start request was sent again.
        Assert.Contains("MenuPanel.PesanPertamaText = \"SELAMAT DATANG ANDI, SILAHKAN PILIH ROOM DAN MEJA\"", game.Run("wait 2"));
        Assert.False(((GameObject)Game.Field(MenuPanel.instance, "loading")).activeSelf);
    }

    [Fact]
    public void TheSeatCheckQuitsWhenTheSeatIsGone()
    {
        using var game = new Game();
        game.Enter("andi");
        // Posting exitlogin with the player's Port removes the seat on the server side, so the
        // periodic seat check must end in quit within three seconds.
        game.Post("exitlogin", "port", DataGlobal.instance.Port);

        Assert.Contains("quit", game.Run("wait 3"));
    }

    [Fact]
    public void ARoomListsItsTablesInReusedRowsAndMarksTheCurrentRoom()
    {
        using var game = new Game(null, StraightFlush, Lose);
        game.Seat("x2", 2);
        game.Run("click MenuPanel.CoinPlus");
        game.BetAndDeal("8");
        game.Run("click MenuPanel.bet", "wait 1");
        game.Run("show AllTable", "click AllTable.ActivateWindowx2");

        // The current room's button shows the second sprite of its set.
        Assert.Contains("AllTable.Mejax2Image sprite AllTable.Mejax2Sprites[1]", game.Shown);
        TableDetail row = Game.Get<TableDetail>(2);
        // Seat index 2 in room x2 is table 012; the history cell is a colored rich-text code with
        // a superscript count.
        Assert.Equal(new[] { "012", "ANDI", "400", "100", " <color=red>STR¹</color>" },
            new[] { row.meja.text, row.username.text, row.royalflush.text, row.strflush.text, row.history.text });
        // Switching rooms refills the same rows: row 2 now shows table 003 with an empty username,
        // and the row count stays at three.
        game.Run("click AllTable.ActivateWindow10c");
        Assert.Contains("TableDetail#2.meja = \"003\"", game.Shown);
        Assert.Contains("TableDetail#2.username = \"\"", game.Shown);
        Assert.Equal(3, Host.Objects.Count(g => g.GetComponent<TableDetail>() != null));
    }

    [Theory]
    [InlineData(false, false, "DEPOSIT TIDAK CUKUP\\nSILAHKAN ISI DEPOSIT TERLEBIH DAHULU")]
    [InlineData(true, true, "TIDAK BISA MASUK MEJA\\nSILAHKAN 0 KREDIT TERLEBIH DAHULU")]
    [InlineData(true, false, "ANDA TELAH MENINGGALKAN MEJA 001\\nDAN PINDAH KE MEJA 002")]
    public void SittingIsRefusedWithoutDepositOrWithCreditAndAMoveSaysSo(bool deposit, bool credit, string warning)
    {
        using var game = new Game();
        game.Enter("andi");
        // Cases: no deposit gets the deposit warning; a seated player with credit must empty it
        // before sitting elsewhere; a seated player with no credit is moved from 001 to 002.
        if (deposit) game.Deposit("500000");
        if (deposit) game.Sit("10c", 0);
        if (credit) game.Run("click MenuPanel.CoinPlus");

        Assert.Contains("PeringatanPlay.textTMP = \"" + warning + "\"", game.Sit("10c", 1));
    }

    [Fact]
    public void WithoutARoomsReplyItShowsNoTablesAndSittingWithoutAReplySaysItFailed()
    {
        using var game = new Game();
        game.Enter("andi");
        game.Deposit("500000");
        game.Run("show AllTable", "click AllTable.ActivateWindow10c");
        // Going offline after the room list loads makes the seat request fail: the warning shows,
        // Meja stays empty, and a room switch with no reply hides row 0 without leaving the
        // loading overlay on.
        game.Offline(true);

        Assert.Contains("PeringatanPlay.textTMP = \"GAGAL MASUK MEJA\\nSILAHKAN COBA LAGI\"", game.Run("click TableDetail#0.SelectMeja"));
        Assert.Equal("", MenuPanel.instance.Meja.text);
        Assert.Contains("TableDetail#0 off", game.Run("click AllTable.ActivateWindow20c"));
        Assert.False(((GameObject)Game.Field(AllTable.instance, "loading")).activeSelf);
    }

    [Fact]
    public void AnOccupiedTableRefuses()
    {
        using var game = new Game();
        // The second argument differs between the two players because registration refuses an
        // account number that is already used.
        game.Enter("budi", "111");
        game.Deposit("500000");
        game.Sit("10c", 0);
        game.Restart();
        game.Enter("andi", "222");
        game.Deposit("500000");

        // Seat index 0 in room 10c is reported as table 1.
        Assert.Contains("PeringatanPlay.textTMP = \"MEJA 1 SEDANG DIPAKAI\\nSILAHKAN PILIH MEJA LAIN\"", game.Sit("10c", 0));
        Assert.Equal("", MenuPanel.instance.Meja.text);
    }

    [Theory]
    [InlineData("20c", "1", "20")]
    [InlineData("x10", "10", "50")]
    public void SittingLoadsTheTableRegistersAndSavesItAndStartsTheFlash(string room, string kali, string play)
    {
        using var game = new Game(null, StraightFlush);
        game.Enter("andi");
        game.Deposit("500000");
        game.Sit(room, 0);

        MenuPanel menu = MenuPanel.instance;
        // Each room sets its own lbKali and bPlay: 20c gives 1 and 20, x10 gives 10 and 50.
        Assert.Equal((kali, play), (menu.lbKali, menu.bPlay));
        // The seven card fields concatenated must equal the dealt cards of StraightFlush.
        Assert.Equal("h9h8h7h6h5c2dK", menu.bSatu + menu.bDua + menu.bTiga + menu.bEmpat + menu.bLima + menu.bEnam + menu.bTujuh);
        Assert.Contains("AllTable off", game.Shown);
        Assert.True(menu.IsInvoking("KartuFlash"));
        game.Restart();
        // The room is saved with the seat, so it returns after Restart.
        Assert.Contains("MenuPanel.Room = \"" + room + "\"", game.Login("andi", "rahasia"));
    }

    [Fact]
    public void TheHistoryListsTheTablesRoundsAndAClickShowsAndMarksOne()
    {
        using var game = new Game(null, Lose, Lose);
        game.Seat("10c", 1);
        game.Run("click MenuPanel.CoinPlus");
        game.BetAndDeal("4");
        game.Run("show AllTable", "click AllTable.ActivateWindow10c", "click TableDetail#1.SelectHistory");

        // Row 0 lists the one finished round as its number and result code.
        Assert.Contains("TableHistory#0.text = \"1. X\"", game.Shown);
        Assert.Contains("HistoryDetail.Info = \"KARTU c2d5h9sJc4d7hK\\nX\\nBET 10\\nMENANG 0\"", game.Run("click TableHistory#0.ButtonClickedFunction"));
        // The clicked history row is marked by a color other than white.
        Assert.NotEqual(Color.white.ToString(), Game.Get<TableHistory>().text.color.ToString());
    }
}
