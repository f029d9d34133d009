/*
 * Runs a round at the table, from coin handling to the card reveal. Coin in and coin out move
 * value between the deposit and credit texts. play() takes the bet for the step that bMouse names
 * and starts a timed reveal, while deal() reveals all remaining cards from the current step. Each
 * reveal is an InvokeRepeating method driven by the shared PosisiKartu counter; at its last step
 * it cancels itself and resets the counter to 1, and the full reveals end in scanRoyalFlush.
 * Money, bets and payouts live as decimal strings in UI texts and are parsed on every use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;
using UnityEngine.Networking;
using UnityEngine.UI;
using TMPro;

public partial class MenuPanel : MonoBehaviour
{
    /// <summary>
    /// Acts only while bKlik is '0', before the last card is shown. bMouse gives the step reached:
    /// '1' reveals from slot 4 on, '2' from card 6, and '3' only card 7, and each ends with cards 2
    /// and 4.
    /// </summary>
    public void deal()
    {
        if (bKlik == "0")
        {
            ImageTombolDeal.sprite = GambarTombolDeal[1];
            switch (bMouse)
            {
                case "1":
                    // The next step's bet text is shown only when it already holds more than 0.
                    // Its value is not changed here.
                    if (int.Parse(BetDua.text) > 0)
                        BetDua.gameObject.SetActive(true);
                    InvokeRepeating("KartuKanan56724", 0, KecepatanBukaanKartu);
                    break;
                case "2":
                    if (int.Parse(BetTiga.text) > 0)
                        BetTiga.gameObject.SetActive(true);
                    InvokeRepeating("KartuKanan6724", 0, KecepatanBukaanKartu);
                    break;
                case "3":
                    if (int.Parse(BetEmpat.text) > 0)
                        BetEmpat.gameObject.SetActive(true);
                    InvokeRepeating("KartuKanan724", 0, KecepatanBukaanKartu);
                    break;
            }
        }
    }

    /// <summary>
    /// Coin in needs deposit and coin out needs credit. The tests compare text with '0', so they
    /// rely on values being written by Convert.ToString, without leading zeros.
    /// </summary>
    void OnOffCoinInOut()
    {
        if (AngkaDeposit.text == "0")
        {
            TombolCoinPlus.interactable = false;
        }
        else
        {
            TombolCoinPlus.interactable = true;
        }
        if (AngkaCredit.text == "0")
        {
            TombolCoinMinus.interactable = false;
        }
        else
        {
            TombolCoinMinus.interactable = true;
        }
    }

    /// <summary>
    /// Coin in: one bet's worth, bPlay credits at lbKali deposit each, or what deposit is left. The
    /// table is readied to play (Hidup), which stops the flash.
    /// </summary>
    public void CoinPlus()
    {
        Kali = int.Parse(lbKali);
        NilaiDeposit = int.Parse(AngkaDeposit.text);
        // Integer division caps the coins at whole multiples of Kali. bPlay 10, Kali 25 and
        // deposit 180 give min(10, 7) = 7 coins, leaving deposit 5 and adding 7 credit. A Kali of
        // 0 throws DivideByZeroException.
        int coin = Math.Min(int.Parse(bPlay), NilaiDeposit / Kali);
        AngkaDeposit.text = Convert.ToString(NilaiDeposit - coin * Kali);
        AngkaCredit.text = Convert.ToString(int.Parse(AngkaCredit.text) + coin);
        OnOffCoinInOut();
        OnOffTombolBetCollect();
        Hidup();
        // masukKartu reports the new balances. With all four bets at '0' it sends mouse and klik
        // as '0'.
        masukKartu();
    }

    /// <summary>
    /// Coin out: all credit back to deposit, at lbKali deposit each; with no credit the flash runs.
    /// </summary>
    public void CoinMinus()
    {
        Kali = int.Parse(lbKali);
        // Example: 7 credit at Kali 25 returns 175 to the deposit.
        AngkaDeposit.text = Convert.ToString(int.Parse(AngkaDeposit.text) + int.Parse(AngkaCredit.text) * Kali);
        AngkaCredit.text = "0";
        OnOffCoinInOut();
        OnOffTombolBetCollect();
        // Mati is called only when KartuFlash is not already being invoked.
        if (!IsInvoking("KartuFlash"))
        {
            Mati();
        }
        masukKartu();
    }

    /// <summary>
    /// bet01 to bet04 from the four bet texts.
    /// </summary>
    void NilaiBet()
    {
        bet01 = int.Parse(BetSatu.text);
        bet02 = int.Parse(BetDua.text);
        bet03 = int.Parse(BetTiga.text);
        bet04 = int.Parse(BetEmpat.text);
    }

    /// <summary>
    /// Locks (false) the buttons that a round in play must leave alone, and frees (true) them when
    /// it is over.
    /// </summary>
    void TombolNonAktif(bool _colok)
    {
        TombolCoinPlus.interactable = _colok;
        TombolCoinMinus.interactable = _colok;
        TombolHome.interactable = _colok;
        TombolMenu.interactable = _colok;
    }

    /// <summary>
    /// Bet (or collect) can be pressed while there is credit; without it the round goes on by deal.
    /// </summary>
    void OnOffTombolBetCollect()
    {
        TombolBetCollect.interactable = AngkaCredit.text != "0";
    }

    /// <summary>
    /// Places one step's bet from credit, chosen by bMouse. '0' is the opening bet on BetSatu, and
    /// '1' to '3' place the bet on BetDua to BetEmpat. Each branch runs only while its own bet text
    /// is still '0', so a second call for the same step does nothing.
    /// </summary>
    void play()
    {
        NilaiCredit = int.Parse(AngkaCredit.text);
        if (bMouse == "0")
        {
            if (BetSatu.text == "0")
            {
                TombolNonAktif(false);
                // The opening bet is bPlay, or all credit when there is less. With credit 6 and
                // bPlay 10, BetSatu gets 6, credit becomes 0 and the full-house bonus becomes 60.
                int bPlays = int.Parse(bPlay);
                if (NilaiCredit < bPlays)
                {
                    AngkaCredit.text = "0";
                    TombolCoinMinus.interactable = false;
                    BetSatu.text = NilaiCredit.ToString();
                    NilaiBonusFullHouse.text = Convert.ToString(NilaiCredit * 10);
                }
                else
                {
                    // Kurang takes the bet from credit, possibly splitting it with cashback, and
                    // BetSatu shows the full bPlay either way.
                    Kurang();
                    BetSatu.text = bPlays.ToString();
                    NilaiBonusFullHouse.text = Convert.ToString(bPlays * 10);
                }
                // Tambah1 rescales the payout texts to the new bet total. The bet is then added to
                // lbABonus, which Bonus draws down 100 at a time.
                Tambah1();
                int ALbonus = int.Parse(lbABonus);
                int Nilaibetsatu = int.Parse(BetSatu.text);
                lbABonus = Convert.ToString(ALbonus + Nilaibetsatu);
                Bonus();
                // While a colok change is pending, dealing waits in step2 for lbGantiColok to
                // clear.
                if (lbGantiColok == "YA")
                {
                    StartCoroutine(step2());
                }
                else
                {
                    TombolColok.interactable = false;
                    InvokeRepeating("Kartu123", 0, KecepatanBukaanKartu);
                }
            }
        }
        else
        {
            switch (bMouse)
            {
                case "1":
                    if (BetDua.text == "0")
                    {
                        // A later bet follows the step before it. If that step bet the full bPlay,
                        // the rules of the opening bet apply. Otherwise the same smaller amount is
                        // taken straight from credit without Kurang: BetSatu 6 and credit 20 give
                        // BetDua 6 and credit 14.
                        int Line1 = int.Parse(BetSatu.text);
                        int Asli1 = int.Parse(bPlay);
                        int Bonuspayline11 = int.Parse(NilaiBonusFullHouse.text);
                        BetDua.gameObject.SetActive(true);
                        if (Line1 == Asli1)
                        {
                            if (NilaiCredit < Asli1)
                            {
                                AngkaCredit.text = "0";
                                TombolCoinMinus.interactable = false;
                                BetDua.text = NilaiCredit.ToString();
                                // The full-house bonus grows by ten times each step's bet. BetSatu
                                // 10 makes it 100, and BetDua 10 then makes it 200.
                                NilaiBonusFullHouse.text = Convert.ToString((NilaiCredit * 10) + Bonuspayline11);
                            }
                            else
                            {
                                Kurang();
                                BetDua.text = Asli1.ToString();
                                NilaiBonusFullHouse.text = Convert.ToString((Asli1 * 10) + Bonuspayline11);
                            }
                        }
                        else
                        {
                            AngkaCredit.text = Convert.ToString(NilaiCredit - Line1);
                            if (AngkaCredit.text == "0")
                            {
                                TombolCoinMinus.interactable = false;
                            }
                            BetDua.text = Line1.ToString();
                            NilaiBonusFullHouse.text = Convert.ToString((Line1 * 10) + Bonuspayline11);
                        }
                        Tambah1();
                        int ALbonus = int.Parse(lbABonus);
                        int Nilaibetdua = int.Parse(BetDua.text);
                        lbABonus = Convert.ToString(ALbonus + Nilaibetdua);
                        Bonus();
                        InvokeRepeating("Kartu45", 0, KecepatanBukaanKartu);
                    }
                    break;
                case "2":
                    if (BetTiga.text == "0")
                    {
                        int Line2 = int.Parse(BetDua.text);
                        int Asli2 = int.Parse(bPlay);
                        int Bonuspayline12 = int.Parse(NilaiBonusFullHouse.text);
                        BetTiga.gameObject.SetActive(true);
                        if (Line2 == Asli2)
                        {
                            if (NilaiCredit < Asli2)
                            {
                                AngkaCredit.text = "0";
                                TombolCoinMinus.interactable = false;
                                BetTiga.text = NilaiCredit.ToString();
                                NilaiBonusFullHouse.text = Convert.ToString((NilaiCredit * 10) + Bonuspayline12);
                            }
                            else
                            {
                                Kurang();
                                BetTiga.text = Asli2.ToString();
                                NilaiBonusFullHouse.text = Convert.ToString((Asli2 * 10) + Bonuspayline12);
                            }
                        }
                        else
                        {
                            AngkaCredit.text = Convert.ToString(NilaiCredit - Line2);
                            if (AngkaCredit.text == "0")
                            {
                                TombolCoinMinus.interactable = false;
                            }
                            BetTiga.text = Line2.ToString();
                            NilaiBonusFullHouse.text = Convert.ToString((Line2 * 10) + Bonuspayline12);
                        }
                        Tambah1();
                        int ALbonus = int.Parse(lbABonus);
                        int Nilaibettiga = int.Parse(BetTiga.text);
                        lbABonus = Convert.ToString(ALbonus + Nilaibettiga);
                        Bonus();
                        InvokeRepeating("Kartu6", 0, KecepatanBukaanKartu);
                    }
                    break;
                case "3":
                    if (BetEmpat.text == "0")
                    {
                        int Line3 = int.Parse(BetTiga.text);
                        int Asli3 = int.Parse(bPlay);
                        int Bonuspayline1 = int.Parse(NilaiBonusFullHouse.text);
                        BetEmpat.gameObject.SetActive(true);
                        if (Line3 == Asli3)
                        {
                            if (NilaiCredit < Asli3)
                            {
                                AngkaCredit.text = "0";
                                TombolCoinMinus.interactable = false;
                                BetEmpat.text = NilaiCredit.ToString();
                                NilaiBonusFullHouse.text = Convert.ToString((NilaiCredit * 10) + Bonuspayline1);
                            }
                            else
                            {
                                Kurang();
                                BetEmpat.text = Asli3.ToString();
                                NilaiBonusFullHouse.text = Convert.ToString((Asli3 * 10) + Bonuspayline1);
                            }
                        }
                        else
                        {
                            AngkaCredit.text = Convert.ToString(NilaiCredit - Line3);
                            if (AngkaCredit.text == "0")
                            {
                                TombolCoinMinus.interactable = false;
                            }
                            BetEmpat.text = Line3.ToString();
                            NilaiBonusFullHouse.text = Convert.ToString((Line3 * 10) + Bonuspayline1);
                        }
                        Tambah1();
                        int ALbonus = int.Parse(lbABonus);
                        int Nilaibetempat = int.Parse(BetEmpat.text);
                        lbABonus = Convert.ToString(ALbonus + Nilaibetempat);
                        Bonus();
                        InvokeRepeating("Kartu7", 0, KecepatanBukaanKartu);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Takes the bPlay bet. Without cashback it all comes from credit. With cashback, Presentase
    /// percent of it is charged to cashback at Kali per credit and the rest to credit, both rounded
    /// down. Example: bPlay 10, Presentase 20 and Kali 25 charge 10*80/100 = 8 credit and
    /// 250*20/100 = 50 cashback. If cashback holds less than 50, the whole 10 comes from credit.
    /// </summary>
    void Kurang()
    {
        int bPlays = int.Parse(bPlay);
        NilaiCredit = int.Parse(AngkaCredit.text);
        if (AngkaCashback.text == "0")
        {
            AngkaCredit.text = Convert.ToString(NilaiCredit - bPlays);
        }
        else
        {
            int presentase = int.Parse(DataGlobal.instance.Presentase);
            int kredit = 100 - presentase;
            int BetPlayCredit = bPlays * kredit / 100;
            Kali = int.Parse(lbKali);
            int nilaiCashback = int.Parse(AngkaCashback.text);
            int bPlayCashback = (bPlays * Kali) * presentase / 100;
            if (nilaiCashback >= bPlayCashback)
            {
                AngkaCredit.text = Convert.ToString(NilaiCredit - BetPlayCredit);
                AngkaCashback.text = Convert.ToString(nilaiCashback - bPlayCashback);
                if (AngkaCashback.text == "0")
                {
                    // An emptied cashback hides its text, which still reads '0' and keeps later
                    // calls on the path without cashback.
                    AngkaCashback.gameObject.SetActive(false);
                }
            }
            else
            {
                AngkaCredit.text = Convert.ToString(NilaiCredit - bPlays);
            }
        }
        if (AngkaCredit.text == "0")
        {
            TombolCoinMinus.interactable = false;
        }
    }

    /// <summary>
    /// Each payout text is its multiplier times the total of all four bets. Bets 10, 10, 0 and 0
    /// give royal flush 10000, and the last two texts 20 each.
    /// </summary>
    void Tambah1()
    {
        NilaiBet();
        int PermainCoin = bet01 + bet02 + bet03 + bet04;
        NilaiRoyalFlush.text = Convert.ToString(500 * PermainCoin);
        NilaiAKingOf5.text = Convert.ToString(250 * PermainCoin);
        NilaiStraightFlush.text = Convert.ToString(120 * PermainCoin);
        NilaiAKingOf4.text = Convert.ToString(50 * PermainCoin);
        NilaiFullHouse.text = Convert.ToString(7 * PermainCoin);
        NilaiFlush.text = Convert.ToString(5 * PermainCoin);
        NilaiStraight.text = Convert.ToString(3 * PermainCoin);
        NilaiAKingOf3.text = Convert.ToString(2 * PermainCoin);
        NilaiPair2.text = Convert.ToString(1 * PermainCoin);
        NilaiAcePair.text = Convert.ToString(1 * PermainCoin);
    }
    /// <summary>
    /// Runs after each bet. Once lbABonus reaches 100, each of the four bonus texts rises by 1 up
    /// to its cap, and a value already past its cap is set back to it. Then 100 is taken from
    /// lbABonus. Only one step happens per call, so lbABonus 250 leaves 150 until the next bet.
    /// </summary>
    void Bonus()
    {
        int RF = int.Parse(NilaiBonusRoyalFlush.text);
        int f = int.Parse(NilaiBonus5ofAKing.text);
        int SF = int.Parse(NilaiBonusStraightFlush.text);
        int FK = int.Parse(NilaiBonus4ofAKing.text);
        if (int.Parse(lbABonus) >= 100)
        {
            if (RF < 10000)
            {
                NilaiBonusRoyalFlush.text = Convert.ToString(RF + 1);
            }
            else if (RF >= 10000)
            {
                NilaiBonusRoyalFlush.text = "10000";
            }
            if (f < 4000)
            {
                NilaiBonus5ofAKing.text = Convert.ToString(f + 1);
            }
            else if (f >= 4000)
            {
                NilaiBonus5ofAKing.text = "4000";
            }
            if (SF < 2000)
            {
                NilaiBonusStraightFlush.text = Convert.ToString(SF + 1);
            }
            else if (SF >= 2000)
            {
                NilaiBonusStraightFlush.text = "2000";
            }
            if (FK < 1000)
            {
                NilaiBonus4ofAKing.text = Convert.ToString(FK + 1);
            }
            else if (FK >= 1000)
            {
                NilaiBonus4ofAKing.text = "1000";
            }
            int Awal = int.Parse(lbABonus);
            Awal = Awal - 100;
            lbABonus = Awal.ToString();
        }
    }

    /// <summary>
    /// Sets the sprite of card slot Nomer in the current position from a two-character code. The
    /// first character picks the suit array, and the second the entry within the mode's block of
    /// 13, or of 2 for j. Example: posisiBerapa 1, modeBerapa 0 and 'hQ' set Kartu[8] to heart[11].
    /// Any other non-digit second character makes int.Parse throw, which the reveal methods catch;
    /// an unknown first character changes nothing.
    /// </summary>
    void TampilKartu(int Nomer, string Data)
    {
        string p = Data.Substring(0, 1);
        string k = Data.Substring(1, 1);
        if (p == "c")
        {
            if (k == "A")
            {
                // Ace uses entry 1 and a digit its own value, so J, Q and K take entries 10, 11
                // and 12 of the block.
                Kartu[(posisiBerapa * 7) + Nomer].sprite = club[(modeBerapa * 13) + 1];
            }
            else if (k == "J")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = club[(modeBerapa * 13) + 10];
            }
            else if (k == "Q")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = club[(modeBerapa * 13) + 11];
            }
            else if (k == "K")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = club[(modeBerapa * 13) + 12];
            }
            else
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = club[(modeBerapa * 13) + int.Parse(k)];
            }
        }
        else if (p == "d")
        {
            if (k == "A")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = diamond[(modeBerapa * 13) + 1];
            }
            else if (k == "J")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = diamond[(modeBerapa * 13) + 10];
            }
            else if (k == "Q")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = diamond[(modeBerapa * 13) + 11];
            }
            else if (k == "K")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = diamond[(modeBerapa * 13) + 12];
            }
            else
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = diamond[(modeBerapa * 13) + int.Parse(k)];
            }
        }
        else if (p == "h")
        {
            if (k == "A")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = heart[(modeBerapa * 13) + 1];
            }
            else if (k == "J")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = heart[(modeBerapa * 13) + 10];
            }
            else if (k == "Q")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = heart[(modeBerapa * 13) + 11];
            }
            else if (k == "K")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = heart[(modeBerapa * 13) + 12];
            }
            else
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = heart[(modeBerapa * 13) + int.Parse(k)];
            }
        }
        else if (p == "s")
        {
            if (k == "A")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = spade[(modeBerapa * 13) + 1];
            }
            else if (k == "J")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = spade[(modeBerapa * 13) + 10];
            }
            else if (k == "Q")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = spade[(modeBerapa * 13) + 11];
            }
            else if (k == "K")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = spade[(modeBerapa * 13) + 12];
            }
            else
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = spade[(modeBerapa * 13) + int.Parse(k)];
            }
        }
        else if (p == "j")
        {
            if (k == "B")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = joker[(modeBerapa * 2)];
            }
            else if (k == "R")
            {
                Kartu[(posisiBerapa * 7) + Nomer].sprite = joker[(modeBerapa * 2) + 1];
            }
        }
    }

    /// <summary>
    /// Only four jackpot codes are reported. The combined codes that KirimData keeps go out as 'B'.
    /// </summary>
    void masukKartu()
    {
        string Komplite;
        if (lbKodeJP == "J4K" || lbKodeJP == "JSTRF" || lbKodeJP == "J5K" || lbKodeJP == "JRF")
        {
            Komplite = lbKodeJP;
        }
        else
        {
            Komplite = "B";
        }
        string Mouse, Klik;
        // With no bet placed yet, mouse and klik go as '0' whatever bMouse and bKlik hold.
        if (BetSatu.text == "0" && BetDua.text == "0" && BetTiga.text == "0" && BetEmpat.text == "0")
        {
            Mouse = "0";
            Klik = "0";
        }
        else
        {
            Mouse = bMouse;
            Klik = bKlik;
        }
        StartCoroutine(masukKartuCoroutine(Mouse, Klik, Komplite));
    }

    /// <summary>
    /// Posts the table's full state, with each value passed through AESEncrypt.Encrypt. The reply
    /// is not read.
    /// </summary>
    IEnumerator masukKartuCoroutine(string Mouse, string Klik, string Jp)
    {
        var form = new WWWForm();
        form.AddField("meja", AESEncrypt.Encrypt(Convert.ToString(int.Parse(Meja.text))));
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        form.AddField("colok", AESEncrypt.Encrypt(AngkaFull.text));
        form.AddField("credit", AESEncrypt.Encrypt(AngkaCredit.text));
        form.AddField("bet1", AESEncrypt.Encrypt(BetSatu.text));
        form.AddField("bet2", AESEncrypt.Encrypt(BetDua.text));
        form.AddField("bet3", AESEncrypt.Encrypt(BetTiga.text));
        form.AddField("bet4", AESEncrypt.Encrypt(BetEmpat.text));
        form.AddField("bnsroyal", AESEncrypt.Encrypt(NilaiBonusRoyalFlush.text));
        form.AddField("bns5", AESEncrypt.Encrypt(NilaiBonus5ofAKing.text));
        form.AddField("bnsstr", AESEncrypt.Encrypt(NilaiBonusStraightFlush.text));
        form.AddField("bns4", AESEncrypt.Encrypt(NilaiBonus4ofAKing.text));
        form.AddField("bnsfull", AESEncrypt.Encrypt(NilaiBonusFullHouse.text));
        form.AddField("royalflush", AESEncrypt.Encrypt(NilaiRoyalFlush.text));
        form.AddField("akindof5", AESEncrypt.Encrypt(NilaiAKingOf5.text));
        form.AddField("strflush", AESEncrypt.Encrypt(NilaiStraightFlush.text));
        form.AddField("akindof4", AESEncrypt.Encrypt(NilaiAKingOf4.text));
        form.AddField("fullhouse", AESEncrypt.Encrypt(NilaiFullHouse.text));
        form.AddField("flush", AESEncrypt.Encrypt(NilaiFlush.text));
        form.AddField("straight", AESEncrypt.Encrypt(NilaiStraight.text));
        form.AddField("akindof3", AESEncrypt.Encrypt(NilaiAKingOf3.text));
        form.AddField("pair2", AESEncrypt.Encrypt(NilaiPair2.text));
        form.AddField("acepair", AESEncrypt.Encrypt(NilaiAcePair.text));
        form.AddField("deposit", AESEncrypt.Encrypt(AngkaDeposit.text));
        form.AddField("cashback", AESEncrypt.Encrypt(AngkaCashback.text));
        form.AddField("play", AESEncrypt.Encrypt(Room.text));
        form.AddField("data", AESEncrypt.Encrypt(eData));
        form.AddField("mouse", AESEncrypt.Encrypt(Mouse));
        form.AddField("klik", AESEncrypt.Encrypt(Klik));
        form.AddField("coin", AESEncrypt.Encrypt(bPlay));
        form.AddField("kali", AESEncrypt.Encrypt(lbKali));
        // The l values are joined in order into one string with no separator.
        form.AddField("bet", AESEncrypt.Encrypt(lSatu + lDua + lTiga + lEmpat + lLima + lEnam + lTujuh));
        form.AddField("jp", AESEncrypt.Encrypt(Jp));
        using UnityWebRequest www = UnityWebRequest.Post(DataStatic.MasukKartu, form);
        yield return www.SendWebRequest();
    }

    /// <summary>
    /// Does one step per InvokeRepeating tick, chosen by PosisiKartu: hide the logo, show card 1,
    /// put the back image on slot 2, show card 3, report with bMouse '1', then stop. A step that
    /// throws leaves PosisiKartu unchanged, so the next tick tries it again.
    /// </summary>
    void Kartu123()
    {
        if (PosisiKartu == 1)
        {
            BackgroundLogoPlay.gameObject.SetActive(false);
            PosisiKartu++;
        }
        else if (PosisiKartu == 2)
        {
            try
            {
                TampilKartu(1, bSatu);
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 2;
            }
        }
        else if (PosisiKartu == 3)
        {
            try
            {
                // Slot 2 gets the back image, not card 2. Card 2 is shown only in the final
                // reveal.
                Kartu[(posisiBerapa * 7) + 2].sprite = tutup[(modeBerapa * 2)];
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 3;
            }
        }
        else if (PosisiKartu == 4)
        {
            try
            {
                TampilKartu(3, bTiga);
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 4;
            }
        }
        else if (PosisiKartu == 5)
        {
            try
            {
                // bMouse becomes '1' before masukKartu, so the report names the step just reached.
                bMouse = "1";
                masukKartu();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 5;
            }
        }
        else if (PosisiKartu == 6)
        {
            // CancelInvoke stops the repeat, and PosisiKartu returns to 1 because the next reveal
            // method shares the counter. timer is zeroed, and the bet/collect and deal buttons are
            // freed for the player's next choice.
            CancelInvoke("Kartu123");
            PosisiKartu = 1;
            timer = 0;
            OnOffTombolBetCollect();
            TombolDeal.interactable = true;
            ImageTombolDeal.sprite = GambarTombolDeal[0];
        }
    }

    /// <summary>
    /// Reveal after the second bet: the second back image goes on slot 4, then card 5 is shown.
    /// bMouse '2' then readies the third bet.
    /// </summary>
    void Kartu45()
    {
        if (PosisiKartu == 1)
        {
            try
            {
                // This back image stays until card 4 is shown in the final reveal.
                Kartu[(posisiBerapa * 7) + 4].sprite = tutup[(modeBerapa * 2) + 1];
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 1;
            }
        }
        else if (PosisiKartu == 2)
        {
            try
            {
                TampilKartu(5, bLima);
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 2;
            }
        }
        else if (PosisiKartu == 3)
        {
            CancelInvoke("Kartu45");
            PosisiKartu = 1;
            bMouse = "2";
            timer = 0;
            OnOffTombolBetCollect();
            TombolDeal.interactable = true;
        }
    }

    /// <summary>
    /// Reveal after the third bet: card 6 is shown, then bMouse '3' readies the last bet.
    /// </summary>
    void Kartu6()
    {
        if (PosisiKartu == 1)
        {
            try
            {
                TampilKartu(6, bEnam);
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 1;
            }
        }
        else if (PosisiKartu == 2)
        {
            CancelInvoke("Kartu6");
            PosisiKartu = 1;
            bMouse = "3";
            timer = 0;
            OnOffTombolBetCollect();
            TombolDeal.interactable = true;
        }
    }

    /// <summary>
    /// Reveal after the last bet: cards 7, 2 and 4. The final step sets bKlik '1' so deal() does
    /// nothing more, sets bMouse '7' and eScan '1', then calls scanRoyalFlush.
    /// </summary>
    void Kartu7()
    {
        if (PosisiKartu == 1)
        {
            try
            {
                TampilKartu(7, bTujuh);
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 1;
            }
        }
        else if (PosisiKartu == 2)
        {
            try
            {
                TampilKartu(2, bDua);
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 2;
            }
        }
        else if (PosisiKartu == 3)
        {
            try
            {
                TampilKartu(4, bEmpat);
                DataGlobal.instance.SoundKartuBuka();
                ImageTombolDeal.sprite = GambarTombolDeal[1];
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 3;
            }
        }
        else if (PosisiKartu == 4)
        {
            CancelInvoke("Kartu7");
            PosisiKartu = 1;
            bKlik = "1";
            bMouse = "7";
            eScan = "1";
            scanRoyalFlush();
        }
    }

    /// <summary>
    /// Started by deal() when bMouse is '1'. It puts the back image on slot 4, shows cards 5, 6, 7,
    /// 2 and 4, and ends like Kartu7 but leaves bMouse at '1'.
    /// </summary>
    void KartuKanan56724()
    {
        if (PosisiKartu == 1)
        {
            try
            {
                Kartu[(posisiBerapa * 7) + 4].sprite = tutup[(modeBerapa * 2) + 1];
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 1;
            }
        }
        else if (PosisiKartu == 2)
        {
            try
            {
                TampilKartu(5, bLima);
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 2;
            }
        }
        else if (PosisiKartu == 3)
        {
            try
            {
                TampilKartu(6, bEnam);
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 3;
            }
        }
        else if (PosisiKartu == 4)
        {
            try
            {
                TampilKartu(7, bTujuh);
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 4;
            }
        }
        else if (PosisiKartu == 5)
        {
            try
            {
                TampilKartu(2, bDua);
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 5;
            }
        }
        else if (PosisiKartu == 6)
        {
            try
            {
                TampilKartu(4, bEmpat);
                DataGlobal.instance.SoundKartuBuka();
                ImageTombolDeal.sprite = GambarTombolDeal[1];
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 6;
            }
        }
        else if (PosisiKartu == 7)
        {
            CancelInvoke("KartuKanan56724");
            PosisiKartu = 1;
            bKlik = "1";
            bMouse = "1";
            eScan = "1";
            scanRoyalFlush();
        }
    }

    /// <summary>
    /// Started by deal() when bMouse is '2'. It shows cards 6, 7, 2 and 4 and keeps bMouse at '2'.
    /// </summary>
    void KartuKanan6724()
    {
        if (PosisiKartu == 1)
        {
            try
            {
                TampilKartu(6, bEnam);
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 1;
            }
        }
        else if (PosisiKartu == 2)
        {
            try
            {
                TampilKartu(7, bTujuh);
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 2;
            }
        }
        else if (PosisiKartu == 3)
        {
            try
            {
                TampilKartu(2, bDua);
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 3;
            }
        }
        else if (PosisiKartu == 4)
        {
            try
            {
                TampilKartu(4, bEmpat);
                DataGlobal.instance.SoundKartuBuka();
                ImageTombolDeal.sprite = GambarTombolDeal[1];
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 4;
            }
        }
        else if (PosisiKartu == 5)
        {
            CancelInvoke("KartuKanan6724");
            PosisiKartu = 1;
            bKlik = "1";
            bMouse = "2";
            eScan = "1";
            scanRoyalFlush();
        }
    }

    /// <summary>
    /// Started by deal() when bMouse is '3'. It shows cards 7, 2 and 4 and keeps bMouse at '3'.
    /// </summary>
    void KartuKanan724()
    {
        if (PosisiKartu == 1)
        {
            try
            {
                TampilKartu(7, bTujuh);
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 1;
            }
        }
        else if (PosisiKartu == 2)
        {
            try
            {
                TampilKartu(2, bDua);
                DataGlobal.instance.SoundKartuBuka();
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 2;
            }
        }
        else if (PosisiKartu == 3)
        {
            try
            {
                TampilKartu(4, bEmpat);
                DataGlobal.instance.SoundKartuBuka();
                ImageTombolDeal.sprite = GambarTombolDeal[1];
                PosisiKartu++;
            }
            catch (System.Exception)
            {
                PosisiKartu = 3;
            }
        }
        else if (PosisiKartu == 4)
        {
            CancelInvoke("KartuKanan724");
            PosisiKartu = 1;
            bKlik = "1";
            bMouse = "3";
            eScan = "1";
            scanRoyalFlush();
        }
    }

    /// <summary>
    /// lbKecil copies bMouse when it is '1' to '3' and is empty otherwise; bMouse '7' after Kartu7
    /// gives ''. The marked cards are then darkened.
    /// </summary>
    void kecil()
    {
        if (bMouse == "1")
        {
            lbKecil = "1";
        }
        else if (bMouse == "2")
        {
            lbKecil = "2";
        }
        else if (bMouse == "3")
        {
            lbKecil = "3";
        }
        else
        {
            lbKecil = "";
        }
        KartuTutup();
    }

    /// <summary>
    /// Darkens the two slots named by the last part of eData: the third part when there are 3, the
    /// fourth when there are 4. Its first character and the remainder each name a slot from 1 to 7,
    /// so '25' darkens slots 2 and 5. Any other part count leaves ak empty, and Substring(0, 1)
    /// throws.
    /// </summary>
    void TutupKartu()
    {
        ptgKartu = eData.Split(' ');
        string ak = "";
        if (ptgKartu.Length == 3)
        {
            ak = ptgKartu[2];
        }
        else if (ptgKartu.Length == 4)
        {
            ak = ptgKartu[3];
        }
        if (ak.Substring(0, 1) == "1")
        {
            Kartu[(posisiBerapa * 7) + 1].color = warnaGelap;
        }
        else if (ak.Substring(0, 1) == "2")
        {
            Kartu[(posisiBerapa * 7) + 2].color = warnaGelap;
        }
        else if (ak.Substring(0, 1) == "3")
        {
            Kartu[(posisiBerapa * 7) + 3].color = warnaGelap;
        }
        else if (ak.Substring(0, 1) == "4")
        {
            Kartu[(posisiBerapa * 7) + 4].color = warnaGelap;
        }
        else if (ak.Substring(0, 1) == "5")
        {
            Kartu[(posisiBerapa * 7) + 5].color = warnaGelap;
        }
        else if (ak.Substring(0, 1) == "6")
        {
            Kartu[(posisiBerapa * 7) + 6].color = warnaGelap;
        }
        else if (ak.Substring(0, 1) == "7")
        {
            Kartu[(posisiBerapa * 7) + 7].color = warnaGelap;
        }

        if (ak.Substring(1) == "1")
        {
            Kartu[(posisiBerapa * 7) + 1].color = warnaGelap;
        }
        else if (ak.Substring(1) == "2")
        {
            Kartu[(posisiBerapa * 7) + 2].color = warnaGelap;
        }
        else if (ak.Substring(1) == "3")
        {
            Kartu[(posisiBerapa * 7) + 3].color = warnaGelap;
        }
        else if (ak.Substring(1) == "4")
        {
            Kartu[(posisiBerapa * 7) + 4].color = warnaGelap;
        }
        else if (ak.Substring(1) == "5")
        {
            Kartu[(posisiBerapa * 7) + 5].color = warnaGelap;
        }
        else if (ak.Substring(1) == "6")
        {
            Kartu[(posisiBerapa * 7) + 6].color = warnaGelap;
        }
        else if (ak.Substring(1) == "7")
        {
            Kartu[(posisiBerapa * 7) + 7].color = warnaGelap;
        }
    }

    /// <summary>
    /// The cards are darkened first, the sound plays next, and MusikMain is called by name one
    /// second later.
    /// </summary>
    void KartuTutup()
    {
        TutupKartu();
        DataGlobal.instance.SoundKartuHidup();
        Invoke("MusikMain", 1f);
    }
}
