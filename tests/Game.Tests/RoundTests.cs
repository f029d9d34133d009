/*
 * Plays whole rounds at a seated table through the Game harness and checks MenuPanel's credit,
 * line bets, bonus meters, card tints, sounds and pending timers. The hand strings are deals
 * served in constructor order, and after a round ends MenuPanel.eData holds the next one, which
 * lets tests check that a round has been closed. Tint and Grey compare card colors as strings so
 * that a Color can be matched exactly. RoundRuleTests covers how bets are funded, how bonuses grow
 * and how payouts are split.
 */
using UnityEngine;

namespace Game.Tests;

public class RoundTests
{
    private const string Lose = "c2d5h9sJc4d7hK X 24";
    private const string Flush = "h2h5h9hJhKc3d8 F 67";
    private const string FourOfAKind = "c9d9h9s9dKc2h5 4K 67";
    /// <summary>
    /// This hand carries an extra field before its code FH, and the full house is aces over threes,
    /// which later becomes Colok1 and Colok2.
    /// </summary>
    private const string FullHouseOfAces = "cAdAhAs3h3c8d2 0 FH 67";
    /// <summary>
    /// The text after the bar is the jackpot code, which lbKodeJP takes up once this hand is the
    /// next one loaded.
    /// </summary>
    private const string Jackpot = "c7d7h7sKc2h9d4 3K 67|J4K";

    private static MenuPanel Menu => MenuPanel.instance;

    /// <summary>
    /// Reads the private Kartu array and returns the tint of one card renderer.
    /// </summary>
    private static string Tint(int card) => ((SpriteRenderer[])Game.Field(Menu, "Kartu"))[card].color.ToString();

    /// <summary>
    /// Builds an opaque grey; Color32 converts to Color by dividing by 255, so 77 becomes about
    /// 0.302 on each channel.
    /// </summary>
    private static string Grey(byte shade) => ((Color)new Color32(shade, shade, shade, 255)).ToString();

    [Fact]
    public void CoinInMovesABetsWorthOrWhatIsLeftAndCoinOutMovesAllCreditBack()
    {
        using var game = new Game(null, Lose);
        game.Seat("x10", 0, "100000");

        // In room x10, lbKali is 10 and bPlay is 50, so one coin-in moves 50 credit and takes 50
        // times 10 = 500 from the deposit of 1000.
        Assert.Equal(new[] { "MenuPanel.AngkaDeposit = \"500\"", "MenuPanel.AngkaCredit = \"50\"", "MenuPanel.TombolCoinMinus enabled", "MenuPanel.TombolBetCollect enabled",
            "MenuPanel.ImageTombolBet sprite MenuPanel.ImageTombolBetSprites[0]" }, game.Run("click MenuPanel.CoinPlus"));
        // The second coin-in takes the remaining 500, credit reaches 100, and with the deposit at
        // 0 the plus button is disabled.
        Assert.Contains("MenuPanel.TombolCoinPlus disabled", game.Run("click MenuPanel.CoinPlus"));
        Assert.Equal("100", Menu.AngkaCredit.text);
        game.Run("click MenuPanel.CoinMinus");
        // CoinMinus returns all credit, so the deposit is back at 1000 and the minus button is
        // disabled.
        Assert.Equal(("1000", "0", false), (Menu.AngkaDeposit.text, Menu.AngkaCredit.text, Menu.TombolCoinMinus.interactable));
        game.Run("click MenuPanel.CoinPlus");
        game.Restart();
        // The credit left after the last coin-in survives Restart.
        Assert.Contains("MenuPanel.AngkaCredit = \"50\"", game.Login("andi", "rahasia"));
    }

    [Fact]
    public void ALosingRoundTakesEachLineDarkensTheHandAndReadiesTheNext()
    {
        using var game = new Game(null, Lose, Flush);
        game.Seat("50c", 0);
        game.Run("click MenuPanel.CoinPlus", "click MenuPanel.CoinPlus", "click MenuPanel.CoinPlus", "click MenuPanel.CoinPlus", "click MenuPanel.CoinPlus");
        // BetAll places a bet on each of the four lines, here 50 each in room 50c.
        game.BetAll();

        Assert.Equal(new[] { "50", "50", "50", "50" }, new[] { Menu.BetSatu.text, Menu.BetDua.text, Menu.BetTiga.text, Menu.BetEmpat.text });
        // Losing darkens the last card to shade 77.
        Assert.Equal(Grey(77), Tint(7));
        Assert.Contains("sound DataGlobal.KartuMati", game.Shown);
        game.Run("wait 2");
        // Two seconds later the bets are cleared and eData already holds the next hand, Flush.
        Assert.Equal(("0", "h2h5h9hJhKc3d8 F 67"), (Menu.BetSatu.text, Menu.eData));
        Assert.Contains("MenuPanel.Kartu[7] sprite none", game.Shown);
    }

    [Fact]
    public void AWinBlinksDarkensTheClosedCardsWaitsAndPaysIntoCreditOnBet()
    {
        using var game = new Game(null, Flush, Lose);
        game.Seat("10c", 0);
        game.Run("click MenuPanel.CoinPlus", "click MenuPanel.CoinPlus", "click MenuPanel.CoinPlus", "click MenuPanel.CoinPlus");
        game.BetAll();
        game.Run("wait 1");

        // After a win the closed card is dimmed to 110 while the hand's cards stay fully white.
        Assert.Equal((Grey(110), Grey(255)), (Tint(6), Tint(5)));
        Assert.Contains("MenuPanel.TombolBigSmall enabled", game.Shown);
        // Both timers must be pending, with the win of 200 shown but not yet in credit.
        Assert.True(Menu.IsInvoking("TimerFlush") && Menu.IsInvoking("TimerTakeCoinWin"));
        Assert.Equal(("4", "200"), (Menu.AngkaCredit.text, Menu.NilaiFlush.text));
        // The next bet moves the pending 200 into credit, giving 4 + 200 = 204, and loads the next
        // hand.
        Assert.Contains("sound DataGlobal.WinHarian", game.Run("click MenuPanel.bet", "wait 7"));
        Assert.Equal(("204", Lose), (Menu.AngkaCredit.text, Menu.eData));
    }

    [Fact]
    public void ABigWinPaysItsBonusThenThePayoutAndABetCollectsTheRestAtOnce()
    {
        using var game = new Game(null, FourOfAKind, Lose);
        game.Seat("10c", 0);
        game.Run("click MenuPanel.CoinPlus");
        game.BetAndDeal("3");

        // A four of a kind first plays its win sound and starts counting into credit.
        Assert.Contains(game.Shown, line => line.StartsWith("sound DataGlobal.Win4kStrf5k"));
        game.Run("wait 1");
        Assert.Equal("0", Menu.NilaiBonus4ofAKing.text);
        // One second after the deal the bonus meter is empty and only part of the win has been
        // counted in, so a range is checked.
        Assert.InRange(int.Parse(Menu.AngkaCredit.text), 52, 60);
        game.Run("click MenuPanel.bet", "wait 1");
        // A bet collects the remainder at once, and the 4K bonus meter starts again at 50.
        Assert.Equal(("551", "50"), (Menu.AngkaCredit.text, Menu.NilaiBonus4ofAKing.text));
        game.Run("show AllTable", "click AllTable.ActivateWindow10c");
        Assert.Equal(" <color=black>4K¹</color>", Game.Get<TableDetail>().history.text);
    }

    [Fact]
    public void AJackpotHandSweepsStopsOnTheJackpotAndPaysIt()
    {
        using var game = new Game(null, Lose, Jackpot, Lose);
        game.Seat("50c", 0);
        game.Run("click MenuPanel.CoinPlus");
        game.BetAndDeal("4");
        // The jackpot code is read from the coming hand as soon as the current round ends.
        Assert.Equal("J4K", Game.Field(Menu, "lbKodeJP"));
        game.BetAndDeal("3");

        Assert.Contains("MenuPanel.JP on", game.Shown);
        Assert.Contains("sound DataGlobal.JpTing", game.Shown);
        game.Run("wait 7");
        // After seven seconds the sweep has stopped, leaving lbType at 7 and bMouse at 8.
        Assert.Equal(("7", "8"), (Game.Field(Menu, "lbType"), Game.Field(Menu, "bMouse")));
        game.Run("click MenuPanel.bet", "wait 1");
        Assert.Equal("250", Menu.AngkaCredit.text);
        game.Run("show AllTable", "click AllTable.ActivateWindow50c");
        // The history lists the jackpot round first, then the losing round.
        Assert.Equal(" <color=black>JP4K¹</color> <color=black>X</color>", Game.Get<TableDetail>().history.text);
    }

    [Fact]
    public void ColokCyclesIsSentAndAChangeOntoTheComingFullHouseBringsAnotherHand()
    {
        using var game = new Game(null, Lose, FullHouseOfAces, Flush);
        game.Seat("10c", 0);
        game.Run("click MenuPanel.CoinPlus");
        game.BetAndDeal("4");
        // With the full house next in line, the colok values are its two ranks, A and 3.
        Assert.Equal(("A", "3"), (Game.Field(Menu, "Colok1"), Game.Field(Menu, "Colok2")));
        game.Run("click MenuPanel.UbahColok");

        // The first change raises AngkaFull to 2 and keeps the same coming hand.
        Assert.Contains("MenuPanel.AngkaFull = \"2\"", game.Shown);
        Assert.Contains("sound DataGlobal.GantiColok", game.Shown);
        Assert.Equal(FullHouseOfAces, Menu.eData);
        game.Run("click MenuPanel.UbahColok");
        // A second change replaces the coming hand with the next deal.
        Assert.Equal(Flush, Menu.eData);
        game.Restart();
        // AngkaFull is saved, so the count of 3 returns after Restart.
        Assert.Contains("MenuPanel.AngkaFull = \"3\"", game.Login("andi", "rahasia"));
    }

    [Theory]
    [InlineData(Lose, false)]
    [InlineData(FourOfAKind, true)]
    public void ARoundsReportWithoutAReplyIsSentAgainUntilTheNextHandComes(string hand, bool win)
    {
        using var game = new Game(null, hand, Flush);
        game.Seat("10c", 0);
        game.Run("click MenuPanel.CoinPlus", "click MenuPanel.bet", "wait 1");
        // A winning hand must be dealt and allowed to finish before its report goes out with the
        // next bet.
        if (win) game.Run("click MenuPanel.deal", "wait 8");
        game.Offline(true);
        game.Run(win ? "click MenuPanel.bet" : "click MenuPanel.deal", "wait 8");
        // While offline the report gets no reply, so the old hand stays loaded.
        Assert.Equal(hand, Menu.eData);
        game.Offline(false);

        game.Run("wait 2");
        // Within two seconds of coming back online the report is sent again and the next hand
        // arrives.
        Assert.Equal(Flush, Menu.eData);
    }

    [Fact]
    public void AColokChangeWhoseNewHandGetsNoReplyAsksAgain()
    {
        using var game = new Game(null, Lose, FullHouseOfAces, Flush);
        game.Seat("10c", 0);
        game.Run("click MenuPanel.CoinPlus");
        game.BetAndDeal("4");
        game.Run("click MenuPanel.UbahColok");
        game.Offline(true);
        // The second change asks for a new hand while offline, so eData keeps the full house until
        // the request is repeated.
        game.Run("click MenuPanel.UbahColok");
        Assert.Equal(FullHouseOfAces, Menu.eData);
        game.Offline(false);

        game.Run("wait 2");
        Assert.Equal(Flush, Menu.eData);
    }

    [Theory]
    [InlineData("A", "sound DataGlobal.Colok")]
    [InlineData("2", "MenuPanel.TombolBigSmall enabled")]
    public void AFullHouseOnTheColokPaysAtOnceAndAnyOtherWaits(string colok, string shown)
    {
        using var game = new Game(null, Lose, FullHouseOfAces, Lose);
        game.Seat("10c", 0);
        game.Run("click MenuPanel.CoinPlus", "click MenuPanel.CoinPlus");
        game.BetAndDeal("4");
        // Any change away from A makes the colok miss the aces full house, so the win waits with
        // BigSmall enabled instead of paying at once.
        if (colok != "A") game.Run("click MenuPanel.UbahColok");
        game.BetAndDeal("3");

        Assert.Contains(game.Shown, line => line.StartsWith(shown));
    }

    [Fact]
    public void TheAttractFlashRunsWithNoCreditStopsOnCoinInAndReturnsOnCoinOut()
    {
        using var game = new Game(null, Lose);
        game.Seat("10c", 0);

        // With no credit the attract flash shows joker[1] on the first card.
        Assert.Contains("MenuPanel.Kartu[1] sprite MenuPanel.joker[1]", game.Run("wait 1.2"));
        game.Run("click MenuPanel.CoinPlus");
        var round = game.Run("click MenuPanel.bet", "wait 1", "click MenuPanel.deal", "wait 1");
        Assert.Contains("MenuPanel.Kartu[1] sprite MenuPanel.club[2]", round);
        // Once credit is in, the flash stops and the dealt card is never blanked during the round.
        Assert.DoesNotContain("MenuPanel.Kartu[1] sprite none", round);
        game.Run("wait 3", "click MenuPanel.CoinMinus");
        // Moving all credit out restarts the flash within two seconds.
        Assert.Contains("MenuPanel.Kartu[1] sprite MenuPanel.joker[1]", game.Run("wait 2"));
    }
}

/// <summary>
/// Checks the arithmetic of a round: which balance pays a bet, how bets feed the bonus meters, and
/// how a four-of-a-kind payout is split by room and by how evenly the lines are bet.
/// </summary>
public class RoundRuleTests
{
    private const string Lose = "c2d5h9sJc4d7hK X 24";
    private const string FourOfAKind = "c9d9h9s9dKc2h5 4K 67";

    private static MenuPanel Menu => MenuPanel.instance;

    [Theory]
    [InlineData(true, "5", "95")]
    [InlineData(false, "0", "0")]
    public void ABetTakesItsShareFromCashbackWhileThereIsAnyElseAllFromCredit(bool cashback, string credit, string left)
    {
        using var game = new Game(null, Lose);
        // A player who deposits directly gets cashback; one who only receives a transfer from
        // another player gets none.
        if (cashback)
        {
            game.Enter("andi");
            game.Deposit("100000");
        }
        else
        {
            game.Register("andi", "rahasia", "111");
            game.Enter("budi", "222");
            game.Deposit("100000");
            game.Run("show BankScript", "show BankScript.CanvasTransferDeposit", "click BankScript.PenerimaDeposit", "choose BankScript.NamaPenerimaTransferDeposit ANDI",
                "type BankScript.TransferSaldoDeposit 1000", "type BankScript.PasswordTransferDeposit rahasia", "click BankScript.KirimTransferDeposit");
            game.Restart();
            game.Login("andi", "rahasia");
        }
        game.Sit("50c", 0);
        game.Run("click MenuPanel.CoinPlus", "click MenuPanel.bet");

        // With cashback the bet of 50 leaves credit at 5 and cashback at 95; without it all 50
        // comes from credit.
        Assert.Equal(("50", credit, left), (Menu.BetSatu.text, Menu.AngkaCredit.text, Menu.AngkaCashback.text));
    }

    [Fact]
    public void EachHundredBetRaisesTheTopBonusesByOne()
    {
        using var game = new Game(null, Lose);
        game.Seat("50c", 0);
        game.Run("click MenuPanel.CoinPlus", "click MenuPanel.CoinPlus", "click MenuPanel.bet");
        // A single bet of 50 does not move the meter from 400.
        Assert.Equal("400", Menu.NilaiBonusRoyalFlush.text);

        game.Run("wait 1", "click MenuPanel.bet");
        // The second bet of 50 completes 100 bet, so each top meter rises by exactly one.
        Assert.Equal(new[] { "401", "201", "101", "51" },
            new[] { Menu.NilaiBonusRoyalFlush.text, Menu.NilaiBonus5ofAKing.text, Menu.NilaiBonusStraightFlush.text, Menu.NilaiBonus4ofAKing.text });
        // lbABonus is back to 0 once the increment has been applied.
        Assert.Equal("0", Game.Field(Menu, "lbABonus"));
    }

    [Theory]
    [InlineData("10c", 9, 11)]
    [InlineData("20c", 18, 22)]
    public void TheSmallRoomsPayTheirPayoutAtTheirOwnRate(string room, int least, int most)
    {
        using var game = new Game(null, FourOfAKind, Lose);
        game.Seat(room, 0);
        game.Run("click MenuPanel.CoinPlus");
        // Before the payout is counted in, the 4K bonus meter must already be empty.
        game.BetAndDeal("4.5");
        Assert.Equal("0", Menu.NilaiBonus4ofAKing.text);
        int paid = int.Parse(Menu.AngkaCredit.text);

        game.Run("wait 1");
        // Over the following second room 10c adds between 9 and 11 and room 20c between 18 and 22,
        // about twice as much.
        Assert.InRange(int.Parse(Menu.AngkaCredit.text) - paid, least, most);
    }

    [Theory]
    [InlineData(4, true)]
    [InlineData(3, false)]
    public void InTheBigRoomsEqualBetsDrainTheMasterBonusBeforeThePayout(int lines, bool master)
    {
        using var game = new Game(null, FourOfAKind, Lose);
        game.Seat("50c", 0);
        game.Run("click MenuPanel.CoinPlus", "click MenuPanel.CoinPlus", "click MenuPanel.CoinPlus", "click MenuPanel.CoinPlus", "click MenuPanel.CoinPlus");
        game.Run("click MenuPanel.bet", "wait 1", "click MenuPanel.bet", "click MenuPanel.bet");
        // Four clicks on bet cover every line equally; three bets followed by a deal leave one
        // line unbet.
        game.Run(lines == 4 ? "click MenuPanel.bet" : "click MenuPanel.deal", "wait 6");
        // Both values are taken just before the last second of counting so the change can be seen.
        string bonus = Menu.NilaiBonus.text, payout = Menu.NilaiAKingOf4.text;

        game.Run("wait 1");
        Assert.Equal("0", Menu.NilaiBonus4ofAKing.text);
        // With equal bets the master bonus NilaiBonus is drained and NilaiAKingOf4 stays put; with
        // unequal bets the opposite happens.
        Assert.Equal(master, Menu.NilaiBonus.text != bonus);
        Assert.Equal(master, Menu.NilaiAKingOf4.text == payout);
    }
}
