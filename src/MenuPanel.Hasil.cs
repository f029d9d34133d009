/*
 * Runs the end of a hand on the card table: it blinks pay-table labels, reads the hand code the
 * server put in eData, records a win or a losing hand, resets the table, plays an idle card
 * animation and reports the result to the server. Classification is a chain: scanRoyalFlush falls
 * through to scanFullHouse, which falls through to scanFlush. A recognised code with eScan "1"
 * snapshots credit and deposit and calls kecil, while a losing hand dims the cards and reaches
 * lanjutMasukHistori through KartuMati. lanjutMasukHistori posts the result, and the server's
 * reply writes the next eData. The string fields eData, eScan, eStatus and bTimer carry this state
 * between the calls.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TMPro;

public partial class MenuPanel : MonoBehaviour
{
    /// <summary>
    /// Blinks one label through the shared string counter bTimer. Starting from "0", a call shows
    /// the text and leaves "1", and the next call clears it and puts the counter back to "0". So
    /// calling it on a repeat toggles the label. The other six Timer methods follow the same
    /// pattern and share gantian5 and bTimer, so two blinks running at once would step the same
    /// counter.
    /// </summary>
    void TimerEmpatofAkind()
    {
        // int.Parse throws if bTimer is not numeric. If bTimer is "2" or more, neither branch runs
        // and the counter keeps growing without resetting.
        gantian5 = int.Parse(bTimer);
        bTimer = Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            FourOfKind.text = "4 OF A KIND";
        }
        else if (gantian5 == 1)
        {
            FourOfKind.text = "";
            // The increment above already left "2", so the cycle is forced back to its start.
            bTimer = "0";
        }
    }
    void TimerFullHouse()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            FullHouse.text = "FULLHOUSE";
        }
        else if (gantian5 == 1)
        {
            FullHouse.text = "";
            bTimer = "0";
        }
    }
    void TimerFlush()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            Flush.text = "F L U S H";
        }
        else if (gantian5 == 1)
        {
            Flush.text = "";
            bTimer = "0";
        }
    }
    void TimerStraight()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            Straight.text = "STRAIGHT";
        }
        else if (gantian5 == 1)
        {
            Straight.text = "";
            bTimer = "0";
        }
    }
    void TimerTigaofAkind()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            ThreeOfKind.text = "3 OF A KIND";
        }
        else if (gantian5 == 1)
        {
            ThreeOfKind.text = "";
            bTimer = "0";
        }
    }
    void TimerDuaPair()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            TwoPairs.text = "2 PAIRS 10";
        }
        else if (gantian5 == 1)
        {
            TwoPairs.text = "";
            bTimer = "0";
        }
    }
    void TimerAcePair()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            AcePair.text = "ACE PAIR";
        }
        else if (gantian5 == 1)
        {
            AcePair.text = "";
            bTimer = "0";
        }
    }

    /// <summary>
    /// Takes the hand code from eData and handles royal flush, five of a kind, straight flush and
    /// four of a kind. Any other code goes on to scanFullHouse. A matched code with eScan other
    /// than "1" does nothing here.
    /// </summary>
    void scanRoyalFlush()
    {
        // The code is the second token of a 3-token message or the third of a 4-token one, for
        // example "a RF4K 3" gives RF4K. Any other token count leaves kodeKartu null, which
        // matches no case and falls through to scanFullHouse.
        ptgKartu = eData.Split(' ');
        string kodeKartu = null;
        if (ptgKartu.Length == 3)
        {
            kodeKartu = ptgKartu[1];
        }
        else if (ptgKartu.Length == 4)
        {
            kodeKartu = ptgKartu[2];
        }

        if (kodeKartu == "RFNJ")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "10";
                eStatus = "RFM";
                // Snapshots credit and deposit at the start of the win, so lanjutMasukHistori can
                // later measure the gain against these values. Every winning branch in the three
                // scan methods does the same.
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else if (kodeKartu == "RF4K")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "10";
                eStatus = "RF4K";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else if (kodeKartu == "RF")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "10";
                eStatus = "RF";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else if (kodeKartu == "5K4K")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "9";
                eStatus = "5K4K";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else if (kodeKartu == "5K")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "9";
                eStatus = "5K";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else if (kodeKartu == "STRFNJ")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "8";
                eStatus = "STRM";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else if (kodeKartu == "STRF4K")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "8";
                eStatus = "STR4K";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else if (kodeKartu == "STRF")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "8";
                eStatus = "STR";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else if (kodeKartu == "4KNJ")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "7";
                eStatus = "4KM";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else if (kodeKartu == "4K4K")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "7";
                eStatus = "4K4K";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else if (kodeKartu == "4K")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "7";
                eStatus = "4K";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else
        {
            scanFullHouse();
        }
    }

    /// <summary>
    /// Handles the full-house code. With eScan "1" it records the win. Otherwise it checks whether
    /// the AngkaFull value matches one of the Colok picks. Codes that are not FH go to scanFlush,
    /// but only when eScan is "1".
    /// </summary>
    void scanFullHouse()
    {
        ptgKartu = eData.Split(' ');
        string kodeKartu = null;
        if (ptgKartu.Length == 3)
        {
            kodeKartu = ptgKartu[1];
        }
        else if (ptgKartu.Length == 4)
        {
            kodeKartu = ptgKartu[2];
        }

        if (kodeKartu == "FH")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "6";
                lbTimer = "5";
                eStatus = "FullHouse";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
            else
            {
                // The value "10" is compared as "0", so a pick of "0" matches an AngkaFull of 10.
                string angkaFullSementara = AngkaFull.text;
                if (angkaFullSementara == "10")
                {
                    angkaFullSementara = "0";
                }

                // When both Colok3 and TutupColok3 are empty, only two picks are compared.
                // Otherwise the third pick counts too.
                if (Colok3 == "" && TutupColok3 == "")
                {
                    if (angkaFullSementara == Colok1 || angkaFullSementara == Colok2)
                    {
                        StartCoroutine(step());
                    }
                    else if (lbGantiColok == "YA")
                    {
                        // Switching picks is used only once: lbGantiColok goes to "TDK" and eScan
                        // goes to "1", so the next pass takes the recording path.
                        eScan = "1";
                        lbGantiColok = "TDK";
                        masukKartu();
                        timer = 0;
                    }
                    else
                    {
                        // With no match and no switch left, the table is reset after a quarter of
                        // a second.
                        Invoke("TimerRefresh", 0.25f);
                    }
                }
                else
                {
                    if (angkaFullSementara == Colok1 || angkaFullSementara == Colok2 || angkaFullSementara == Colok3)
                    {
                        StartCoroutine(step());
                    }
                    else if (lbGantiColok == "YA")
                    {
                        eScan = "1";
                        lbGantiColok = "TDK";
                        masukKartu();
                        timer = 0;
                    }
                    else
                    {
                        Invoke("TimerRefresh", 0.25f);
                    }
                }
            }
        }
        else
        {
            if (eScan == "1")
            {
                scanFlush();
            }
            else if (lbGantiColok == "YA")
            {
                eScan = "1";
                lbGantiColok = "TDK";
                masukKartu();
                timer = 0;
            }
            else
            {
                Invoke("TimerRefresh", 0.25f);
            }
        }
    }

    /// <summary>
    /// Handles the lower hands. bType runs from 5 for a flush down to 1 for an ace pair, and
    /// lbTimer is always one less than bType. Any code left unmatched with eScan "1" is a losing
    /// hand.
    /// </summary>
    void scanFlush()
    {
        ptgKartu = eData.Split(' ');
        string kodeKartu = null;
        if (ptgKartu.Length == 3)
        {
            kodeKartu = ptgKartu[1];
        }
        else if (ptgKartu.Length == 4)
        {
            kodeKartu = ptgKartu[2];
        }

        if (kodeKartu == "F")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "5";
                lbTimer = "4";
                eStatus = "Flush";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else if (kodeKartu == "S")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "4";
                lbTimer = "3";
                eStatus = "Straight";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else if (kodeKartu == "3K")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "3";
                lbTimer = "2";
                eStatus = "3ofAkind";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else if (kodeKartu == "2P")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "2";
                lbTimer = "1";
                eStatus = "2Pair";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else if (kodeKartu == "1P")
        {
            if (eScan == "1")
            {
                masukKartu();
                bType = "1";
                lbTimer = "0";
                eStatus = "AcePair";
                AngkaCreditAwal.text = AngkaCredit.text;
                AngkaDepositAwal.text = AngkaDeposit.text;
                kecil();
            }
        }
        else
        {
            if (eScan == "1")
            {
                // Each position owns a block of seven card images starting at posisiBerapa*7+1,
                // with slot +0 not used here. For example, posisiBerapa 1 dims indices 8 to 14.
                Kartu[posisiBerapa * 7 + 1].color = warnaGelapMati;
                Kartu[posisiBerapa * 7 + 2].color = warnaGelapMati;
                Kartu[posisiBerapa * 7 + 3].color = warnaGelapMati;
                Kartu[posisiBerapa * 7 + 4].color = warnaGelapMati;
                Kartu[posisiBerapa * 7 + 5].color = warnaGelapMati;
                Kartu[posisiBerapa * 7 + 6].color = warnaGelapMati;
                Kartu[posisiBerapa * 7 + 7].color = warnaGelapMati;
                DataGlobal.instance.SoundKartuMati();
                // The two-second delay lets the dimmed cards and the sound play before the hand is
                // recorded.
                Invoke("KartuMati", 2f);
            }
        }
    }

    /// <summary>
    /// Finishes a losing hand. Because the snapshot is taken from the current values, awal equals
    /// akhir in lanjutMasukHistori and menang is 0 unless the values change in between. For
    /// example, credit 5 with Kali 10 and deposit 20 gives 70 both times.
    /// </summary>
    void KartuMati()
    {
        AngkaCreditAwal.text = AngkaCredit.text;
        AngkaDepositAwal.text = AngkaDeposit.text;
        lanjutMasukHistori();
    }

    /// <summary>
    /// Idle animation that runs while no bet is placed (BetSatu "0"). Each call advances
    /// PosisiKartuFlash and fills one of the seven card slots, and step 8 clears them and sets the
    /// counter back to 0, so repeated invokes loop. Once a bet appears, the repeating invoke is
    /// cancelled and FlashAktif is set.
    /// </summary>
    void KartuFlash()
    {
        if (BetSatu.text == "0")
        {
            PosisiKartuFlash = PosisiKartuFlash + 1;
            if (PosisiKartuFlash == 1)
            {
                BackgroundLogoPlay.gameObject.SetActive(false);
                // The joker and tutup sprite arrays hold two entries per mode, at modeBerapa*2 and
                // modeBerapa*2+1.
                Kartu[posisiBerapa * 7 + 1].sprite = joker[modeBerapa * 2 + 1];
            }
            else if (PosisiKartuFlash == 2)
            {
                Kartu[posisiBerapa * 7 + 2].sprite = tutup[modeBerapa * 2];
            }
            else if (PosisiKartuFlash == 3)
            {
                Kartu[posisiBerapa * 7 + 3].sprite = joker[modeBerapa * 2];
            }
            else if (PosisiKartuFlash == 4)
            {
                Kartu[posisiBerapa * 7 + 4].sprite = tutup[modeBerapa * 2 + 1];
            }
            else if (PosisiKartuFlash == 5)
            {
                if (modeBerapa == 2)
                {
                    // The suit arrays hold 13 sprites per mode. Mode 2 uses offset 8 and every
                    // other mode uses offset 12, so modeBerapa 1 picks heart[25].
                    Kartu[posisiBerapa * 7 + 5].sprite = heart[modeBerapa * 13 + 8];
                }
                else
                {
                    Kartu[posisiBerapa * 7 + 5].sprite = heart[modeBerapa * 13 + 12];
                }
            }
            else if (PosisiKartuFlash == 6)
            {
                if (modeBerapa == 2)
                {
                    Kartu[posisiBerapa * 7 + 6].sprite = spade[modeBerapa * 13 + 8];
                }
                else
                {
                    Kartu[posisiBerapa * 7 + 6].sprite = spade[modeBerapa * 13 + 12];
                }
            }
            else if (PosisiKartuFlash == 7)
            {
                if (modeBerapa == 2)
                {
                    Kartu[posisiBerapa * 7 + 7].sprite = diamond[modeBerapa * 13 + 8];
                }
                else
                {
                    Kartu[posisiBerapa * 7 + 7].sprite = diamond[modeBerapa * 13 + 12];
                }
            }
            else if (PosisiKartuFlash == 8)
            {
                ResetFlash();
            }
        }
        else
        {
            CancelInvoke("KartuFlash");
            ResetFlash();
            FlashAktif = true;
        }
    }

    /// <summary>
    /// Clears the cards, brings the logo back and restarts the animation at step 1 on its next
    /// call.
    /// </summary>
    void ResetFlash()
    {
        HapusKartu();
        BackgroundLogoPlay.gameObject.SetActive(true);
        PosisiKartuFlash = 0;
    }

    /// <summary>
    /// Returns the table to its waiting state. It enables the side buttons, zeroes the snapshots,
    /// type and timer strings, bets and prize values, hides the jackpot and the large-hand
    /// backgrounds, and clears the cards. It also restores every pay-table label text, because the
    /// Timer blink methods may have left one empty.
    /// </summary>
    void TimerRefresh()
    {
        TombolPenarikanSamping.interactable = true;
        TombolTransferSamping.interactable = true;
        TombolPilihanSamping.interactable = true;
        TombolGantungSamping.interactable = true;

        TombolNonAktif(true);
        AngkaCreditAwal.text = "0";
        AngkaDepositAwal.text = "0";
        bType = "0";
        lbType = "0";
        lbJPnya = "0";
        lbTimer = "0";
        lbTimerTakeCoinWin = "0";
        bTimer = "0";

        NilaiBonusFullHouse.text = "0";
        BetSatu.text = "0";
        BetDua.gameObject.SetActive(false);
        BetDua.text = "0";
        BetTiga.gameObject.SetActive(false);
        BetTiga.text = "0";
        BetEmpat.gameObject.SetActive(false);
        BetEmpat.text = "0";

        TombolColok.interactable = true;
        lbTimerJP = "0";
        CancelInvoke("TimerWinOrNot");
        JP.gameObject.SetActive(false);
        JP.sprite = JPSprites[1];
        BackgroundRoyalFlush.SetActive(false);
        BackgroundFiveOfKind.SetActive(false);
        BackgroundStraightFlush.SetActive(false);
        BackgroundFourOfKind.SetActive(false);
        RoyalFlush.text = "ROYAL FLUSH";
        FiveOfKind.text = "5 OF A KIND";
        StraightFlush.text = "STR FLUSH";
        FourOfKind.text = "4 OF A KIND";
        FullHouse.text = "FULLHOUSE";
        Flush.text = "F L U S H";
        Straight.text = "STRAIGHT";
        ThreeOfKind.text = "3 OF A KIND";
        TwoPairs.text = "2 PAIRS 10";
        AcePair.text = "ACE PAIR";

        // This is a text comparison, so a deposit shown in any other form, such as "00", does not
        // disable the button.
        if (AngkaDeposit.text == "0")
        {
            TombolCoinPlus.interactable = false;
        }
        NilaiRoyalFlush.text = "0";
        NilaiAKingOf5.text = "0";
        NilaiStraightFlush.text = "0";
        NilaiAKingOf4.text = "0";
        NilaiFullHouse.text = "0";
        NilaiFlush.text = "0";
        NilaiStraight.text = "0";
        NilaiAKingOf3.text = "0";
        NilaiPair2.text = "0";
        NilaiAcePair.text = "0";

        HapusKartu();
        BackgroundLogoPlay.gameObject.SetActive(true);
        TombolDeal.interactable = false;
        lbGantiColok = "TDK";
        // eScan "1" with lbGantiColok "TDK" means the next scan records the hand instead of
        // checking picks.
        eScan = "1";
        bKlik = "0";
        bMouse = "0";
        masukKartu();
        timer = 0;
        if (AngkaCredit.text == "0")
        {
            TombolCoinMinus.interactable = false;
            TombolBetCollect.interactable = false;
            // With no credit left, Mati is called only when the card animation is not already
            // scheduled.
            if (!IsInvoking("KartuFlash"))
            {
                Mati();
            }
        }
        else
        {
            // Collect becomes active again one second after the reset.
            Invoke("MulaiLagi", 1f);
        }
    }
    void MulaiLagi()
    {
        TombolBetCollect.interactable = true;
    }
    /// <summary>
    /// Records a finished hand. It works out the bet and the coin totals and sends either a win
    /// report through KirimDataWin or a plain result through KirimData. The server's reply then
    /// starts the next hand.
    /// </summary>
    void lanjutMasukHistori()
    {
        // A pending win-collect step is cancelled and the bet button gets its first sprite back,
        // so it cannot pay out after the hand is recorded.
        if (IsInvoking("TimerTakeCoinWin"))
        {
            CancelInvoke("TimerTakeCoinWin");
            ImageTombolBet.sprite = ImageTombolBetSprites[0];
        }

        TombolBetCollect.interactable = false;

        DataGlobal.instance.StopSound();
        bKlik = "1";
        bMouse = "7";

        Kali = int.Parse(lbKali);
        // The bet is in coins: the four bets times Kali. For example, bets 1, 2, 0 and 0 with Kali
        // 10 give 30.
        int bet = (bet01 + bet02 + bet03 + bet04) * Kali;

        ptgKartu = eData.Split(' ');
        // tutup is the last token of eData, and it stays 0 when the message has neither 3 nor 4
        // tokens. int.Parse throws if that token is not numeric.
        int tutup = 0;
        if (ptgKartu.Length == 3)
        {
            tutup = int.Parse(ptgKartu[2]);
        }
        else if (ptgKartu.Length == 4)
        {
            tutup = int.Parse(ptgKartu[3]);
        }

        int creditAwal = int.Parse(AngkaCreditAwal.text);
        int depositAwal = int.Parse(AngkaDepositAwal.text);
        int creditAkhir = int.Parse(AngkaCredit.text);
        int depositAkhir = int.Parse(AngkaDeposit.text);
        // Credit is converted to coins with Kali and the deposit is added. For example, credit 10,
        // deposit 50 and Kali 10 give awal 150; ending at credit 14 gives akhir 190 and menang 40.
        int awal = creditAwal * Kali + depositAwal;
        int akhir = creditAkhir * Kali + depositAkhir;
        int menang = akhir - awal;

        // Large hands are reported through eStatus first. The jackpot status is checked only when
        // eStatus is none of these.
        if (eStatus == "RFM" ||
             eStatus == "RF4K" ||
             eStatus == "RF" ||
             eStatus == "5K4K" ||
             eStatus == "5K" ||
             eStatus == "STRM" ||
             eStatus == "STR4K" ||
             eStatus == "STR" ||
             eStatus == "4KM" ||
             eStatus == "4K4K" ||
             eStatus == "4K")
        {
            keterangan = "";
            if (eStatus == "RFM")
            {
                keterangan = Username.text + " Meja " + Meja.text + " " + Room.text + " # RFM";
            }
            else if (eStatus == "RF4K")
            {
                // Variants that include a four of a kind are reported under the M status: RF4K
                // becomes RFM, 5K4K becomes 5KM, STR4K becomes STRM and 4K4K becomes 4KM.
                eStatus = "RFM";
                keterangan = Username.text + " Meja " + Meja.text + " " + Room.text + " # RFM";
            }
            else if (eStatus == "RF")
            {
                keterangan = Username.text + " Meja " + Meja.text + " " + Room.text + " # RF";
            }
            else if (eStatus == "5K")
            {
                keterangan = Username.text + " Meja " + Meja.text + " " + Room.text + " # 5K";
            }
            else if (eStatus == "5K4K")
            {
                eStatus = "5KM";
                keterangan = Username.text + " Meja " + Meja.text + " " + Room.text + " # 5KM";
            }
            else if (eStatus == "STRM")
            {
                keterangan = Username.text + " Meja " + Meja.text + " " + Room.text + " # STRFM";
            }
            else if (eStatus == "STR4K")
            {
                eStatus = "STRM";
                keterangan = Username.text + " Meja " + Meja.text + " " + Room.text + " # STRFM";
            }
            else if (eStatus == "STR")
            {
                keterangan = Username.text + " Meja " + Meja.text + " " + Room.text + " # STRF";
            }
            else if (eStatus == "4KM")
            {
                keterangan = Username.text + " Meja " + Meja.text + " " + Room.text + " # 4KM";
            }
            else if (eStatus == "4K4K")
            {
                eStatus = "4KM";
                keterangan = Username.text + " Meja " + Meja.text + " " + Room.text + " # 4KM";
            }
            else if (eStatus == "4K")
            {
                keterangan = Username.text + " Meja " + Meja.text + " " + Room.text + " # 4K";
            }

            // Spaces in the user name become "+" before it is sent as namanya.
            string namanya = Username.text.Replace(" ", "+");

            // The status sent is eStatus joined with lbKecil. The data is the seven trimmed card
            // strings bSatu to bTujuh joined with no separator.
            StartCoroutine(KirimDataWin(keterangan, eStatus.Trim() + lbKecil.Trim(),
                bSatu.Trim() + bDua.Trim() + bTiga.Trim() + bEmpat.Trim() + bLima.Trim() + bEnam.Trim() + bTujuh.Trim(),
                tutup, awal, menang, akhir, bet, namanya));
            // The report's values were already passed as arguments, so resetting the status
            // afterwards does not change what is sent.
            ResetHistori();
        }
        else if (eStatusJP == "JP4K" ||
            eStatusJP == "JPSTR" ||
            eStatusJP == "JP5K" ||
            eStatusJP == "JPRF")
        {
            keterangan = "";
            if (eStatusJP == "JPRF")
            {
                keterangan = Username.text + " Meja " + Meja.text + " " + Room.text + " # JP RF";
            }
            else if (eStatusJP == "JP5K")
            {
                keterangan = Username.text + " Meja " + Meja.text + " " + Room.text + " # JP 5K";
            }
            else if (eStatusJP == "JPSTR")
            {
                keterangan = Username.text + " Meja " + Meja.text + " " + Room.text + " # JP STRF";
            }
            else if (eStatusJP == "JP4K")
            {
                keterangan = Username.text + " Meja " + Meja.text + " " + Room.text + " # JP 4K";
            }
            string namanya = Username.text.Replace(" ", "+");
            StartCoroutine(KirimDataWin(keterangan, eStatusJP.Trim() + lbKecil.Trim(),
                bSatu.Trim() + bDua.Trim() + bTiga.Trim() + bEmpat.Trim() + bLima.Trim() + bEnam.Trim() + bTujuh.Trim(),
                tutup, awal, menang, akhir, bet, namanya));
            ResetHistori();
        }
        else
        {
            // Hands that are not large wins send only the coin gain and the bet.
            StartCoroutine(KirimData(menang, bet));
        }
    }

    /// <summary>
    /// These values match none of the status checks in lanjutMasukHistori, so a hand is not
    /// reported as a win again unless the scan sets a status anew.
    /// </summary>
    void ResetHistori()
    {
        eStatus = "B";
        eStatusJP = "JP B";
    }

    /// <summary>
    /// Posts an encrypted win report and acts on the server's encrypted reply. Every field passes
    /// through AESEncrypt.Encrypt before it is added. Credit is re-read at send time and sent in
    /// coins.
    /// </summary>
    IEnumerator KirimDataWin(string keterangan, string status, string data,
        int tutup, int awal, int menang, int akhir, int bet, string namanya)
    {
        NilaiCredit = int.Parse(AngkaCredit.text);
        Kali = int.Parse(lbKali);
        WWWForm form = new WWWForm();
        form.AddField("keterangan", AESEncrypt.Encrypt(keterangan));
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        // Meja is parsed and turned back into text, so "07" is sent as "7". Text that is not
        // numeric throws.
        form.AddField("meja", AESEncrypt.Encrypt(Convert.ToString(int.Parse(Meja.text))));
        form.AddField("ipuser", AESEncrypt.Encrypt(IPManager.GetIpv4()));
        form.AddField("bnsroyal", AESEncrypt.Encrypt(NilaiBonusRoyalFlush.text));
        form.AddField("bns5", AESEncrypt.Encrypt(NilaiBonus5ofAKing.text));
        form.AddField("bnsstr", AESEncrypt.Encrypt(NilaiBonusStraightFlush.text));
        form.AddField("bns4", AESEncrypt.Encrypt(NilaiBonus4ofAKing.text));
        form.AddField("room", AESEncrypt.Encrypt(Room.text));
        form.AddField("deposit", AESEncrypt.Encrypt(AngkaDeposit.text));
        form.AddField("cashback", AESEncrypt.Encrypt(AngkaCashback.text));
        form.AddField("credit", AESEncrypt.Encrypt(Convert.ToString(NilaiCredit * Kali)));
        form.AddField("colok", AESEncrypt.Encrypt(AngkaFull.text));
        form.AddField("kartu", AESEncrypt.Encrypt(PilihGame));
        form.AddField("port", AESEncrypt.Encrypt(Port));

        form.AddField("status", AESEncrypt.Encrypt(status));
        form.AddField("data", AESEncrypt.Encrypt(data));
        form.AddField("tutup", AESEncrypt.Encrypt(tutup.ToString()));
        form.AddField("coinawal", AESEncrypt.Encrypt(awal.ToString()));
        form.AddField("coinmenang", AESEncrypt.Encrypt(menang.ToString()));
        form.AddField("coinakhir", AESEncrypt.Encrypt(akhir.ToString()));
        form.AddField("bet", AESEncrypt.Encrypt(bet.ToString()));
        form.AddField("namanya", AESEncrypt.Encrypt(namanya));

        using UnityWebRequest www = UnityWebRequest.Post(DataStatic.RefreshWin, form);
        yield return www.SendWebRequest();
        if (www.result != UnityWebRequest.Result.Success)
        {
            // The report is sent again until the server answers it with the next hand.
            yield return new WaitForSeconds(1f);
            // The retry is a new coroutine with the same arguments, and this one ends. There is no
            // limit on attempts.
            StartCoroutine(KirimDataWin(keterangan, status, data, tutup, awal, menang, akhir, bet, namanya));
            yield break;
        }
        // The reply is split on '>'. Its first token selects the action, and a reply with too few
        // tokens throws when a later index is read.
        string[] x = AESEncrypt.Decrypt(www.downloadHandler.text).Split('>');
        if (x[0] == "KARTU")
        {
            // eScan "0" sends the next scan through the Colok-matching path in scanFullHouse, not
            // the recording path.
            eScan = "0";
            eData = x[1];
            DataGlobal.instance.Presentase = x[2];
            AcakKartu();
        }
        else if (x[0] == "KIRIMAN")
        {
            eData = x[1];
            // Only the listed jackpot codes are kept in lbKodeJP. Any other code becomes "B".
            if (x[2] == "J4K" ||
                x[2] == "JSTRF" ||
                x[2] == "J5K" ||
                x[2] == "JRF" ||
                x[2] == "RF+4K" ||
                x[2] == "5K1J" ||
                x[2] == "5K+4K" ||
                x[2] == "STRF+4K" ||
                x[2] == "4K+4K")
            {
                lbKodeJP = x[2];
            }
            else
            {
                lbKodeJP = "B";
            }
            DataGlobal.instance.Presentase = x[3];
            lanjutBacaDariServer();
        }
        // A reply that starts with neither KARTU nor KIRIMAN changes nothing.
        yield return null;
    }
}
