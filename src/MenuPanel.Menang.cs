/*
 * Plays out the end of a winning hand in a poker-style machine. MusikMain reads the hand rank from
 * bType (1 to 10) and starts a repeating blink for that rank's label. Ranks 7 to 10 play a win
 * sound, may double the shown prize and compute a bonus from the four bets. Lower ranks either
 * enable collecting, when lbKodeJP is "B", or pass to GetWinOrNot, which starts the TimerDetectJP
 * sweep through the rank backgrounds that can stop on a jackpot rank. Nilaicepat and NilaicepatJP
 * move a rank's prize text into AngkaCredit. The timers keep their step counters as numeric
 * strings (bTimer, lbTimer, lbTimerJP, lbTimerTakeCoinWin), parsing, incrementing and resetting
 * them on each tick.
 */
using UnityEngine;

public partial class MenuPanel : MonoBehaviour
{
  /// <summary>
  /// Branches on the rank in bType. Every branch that ends a win either schedules TimerNilai after
  /// 0.02 s or enables the collect and big/small buttons, with TimerTakeCoinWin blinking the bet
  /// button. When lbKodeJP is not "B" it goes to the jackpot sweep instead. Each blink started here
  /// runs until Nilaicepat cancels it by name, so the method names passed to InvokeRepeating must
  /// match the names used in CancelInvoke there.
  /// </summary>
  private void MusikMain()
    {
        TombolPenarikanSamping.interactable = false; //Tombol penarikan samping kalo di klik ga bisa lagi
        TombolTransferSamping.interactable = false;//Tombol Transfer samping kalo di klik ga bisa lagi
        TombolPilihanSamping.interactable = false;//Tombol pilihan samping kalo di klik ga bisa lagi
        TombolGantungSamping.interactable = false;//Tombol gantung samping kalo di klik ga bisa lagi

        // int.Parse throws a FormatException if bType is not numeric text. A value outside 1 to 10
        // matches no branch, so only the four side buttons end up disabled.
        int iTipe = int.Parse(bType);   

        // The top rank always plays SoundWinRf rather than a random pick, then goes on to
        // BonusRoyal.
        if (iTipe == 10) 
        { 
            WinMusic = true;
            DataGlobal.instance.StopSoundRunningText();
            DataGlobal.instance.SoundWinRf();
            // When eStatus is "RFM" or "RF4K" the prize label is doubled in place, for example
            // "500" becomes "1000". Nilaicepat later reads this same label, so the doubled figure
            // is the one credited.
            if (eStatus == "RFM" || eStatus == "RF4K") 
            {
                NilaiRoyalFlush.text = System.Convert.ToString(int.Parse(NilaiRoyalFlush.text) * 2);
            }
            // Ticks every 0.25 s from now. TimerRoyalFlush shows and clears the label on alternate
            // ticks, so one on/off cycle takes 0.5 s.
            InvokeRepeating("TimerRoyalFlush", 0f, 0.25f);
            // Sets the bet button to element 3 of ImageTombolBetSprites, so the array needs at
            // least four entries.
            ImageTombolBet.sprite = ImageTombolBetSprites[3];
            BonusRoyal();
        }
        else if (iTipe == 9)
        {
            WinMusic = true;
            DataGlobal.instance.StopSoundRunningText();
            // random.Next(n) returns 0 to n-1, so any entry of MusicWin4KStrf5k can be chosen.
            // Only the texts "1" to "5" play a sound; any other entry plays nothing, and an empty
            // array makes the indexing throw.
            AcakMusikWin4KStrf5k = random.Next(MusicWin4KStrf5k.Length);
            MusicAcakWin4KStrf5k = MusicWin4KStrf5k[AcakMusikWin4KStrf5k];
            if (MusicAcakWin4KStrf5k == "1")
            {
                DataGlobal.instance.SoundWin4kStrf5k1();
            }
            else if (MusicAcakWin4KStrf5k == "2")
            {
                DataGlobal.instance.SoundWin4kStrf5k2();
            }
            else if (MusicAcakWin4KStrf5k == "3")
            {
                DataGlobal.instance.SoundWin4kStrf5k3();
            }
            else if (MusicAcakWin4KStrf5k == "4")
            {
                DataGlobal.instance.SoundWin4kStrf5k4();
            }
            else if (MusicAcakWin4KStrf5k == "5")
            {
                DataGlobal.instance.SoundWin4kStrf5k5();

            }

            // Here only the single code "5K4K" doubles the prize label, unlike the two-code checks
            // used for the other ranks.
            if (eStatus == "5K4K") 
            {
                NilaiAKingOf5.text = System.Convert.ToString(int.Parse(NilaiAKingOf5.text) * 2);
            }
            // Same 0.25 s blink as the top rank, on the five-of-a-kind label. The bonus is twenty
            // times the bet sum.
            InvokeRepeating("TimerLimaofAkind", 0f, 0.25f);
            ImageTombolBet.sprite = ImageTombolBetSprites[3];
            Bonus5();
        }
        else if (iTipe == 8)
        { 
            WinMusic = true;
            DataGlobal.instance.StopSoundRunningText();
            AcakMusikWin4KStrf5k = random.Next(MusicWin4KStrf5k.Length);
            MusicAcakWin4KStrf5k = MusicWin4KStrf5k[AcakMusikWin4KStrf5k];
            if (MusicAcakWin4KStrf5k == "1")
            {
                DataGlobal.instance.SoundWin4kStrf5k1();
            }
            else if (MusicAcakWin4KStrf5k == "2")
            {
                DataGlobal.instance.SoundWin4kStrf5k2();
            }
            else if (MusicAcakWin4KStrf5k == "3")
            {
                DataGlobal.instance.SoundWin4kStrf5k3();
            }
            else if (MusicAcakWin4KStrf5k == "4")
            {
                DataGlobal.instance.SoundWin4kStrf5k4();
            }
            else if (MusicAcakWin4KStrf5k == "5")
            {
                DataGlobal.instance.SoundWin4kStrf5k5();

            }

            // "STRM" or "STR4K" doubles the straight flush prize, in the same way as the top rank.
            if (eStatus == "STRM" || eStatus == "STR4K")
            {
                NilaiStraightFlush.text = System.Convert.ToString(int.Parse(NilaiStraightFlush.text) * 2);
            }
            // The bonus for this rank, computed in BonusSTR, is ten times the bet sum.
            InvokeRepeating("TimerSTRFlush", 0f, 0.25f);
            ImageTombolBet.sprite = ImageTombolBetSprites[3];
            BonusSTR();
        }
        else if (iTipe == 7)
        {
            WinMusic = true;
            DataGlobal.instance.StopSoundRunningText();
            AcakMusikWin4KStrf5k = random.Next(MusicWin4KStrf5k.Length);
            MusicAcakWin4KStrf5k = MusicWin4KStrf5k[AcakMusikWin4KStrf5k];
            if (MusicAcakWin4KStrf5k == "1")
            {
                DataGlobal.instance.SoundWin4kStrf5k1();
            }
            else if (MusicAcakWin4KStrf5k == "2")
            {
                DataGlobal.instance.SoundWin4kStrf5k2();
            }
            else if (MusicAcakWin4KStrf5k == "3")
            {
                DataGlobal.instance.SoundWin4kStrf5k3();
            }
            else if (MusicAcakWin4KStrf5k == "4")
            {
                DataGlobal.instance.SoundWin4kStrf5k4();
            }
            else if (MusicAcakWin4KStrf5k == "5")
            {
                DataGlobal.instance.SoundWin4kStrf5k5();

            }

            // "4KM" or "4K4K" doubles the four-of-a-kind prize. Bonus4 then sets the bonus to five
            // times the bet sum.
            if (eStatus == "4KM" || eStatus == "4K4K") 
            {
                NilaiAKingOf4.text = System.Convert.ToString(int.Parse(NilaiAKingOf4.text) * 2);
            }
            InvokeRepeating("TimerEmpatofAkind", 0f, 0.25f);
            ImageTombolBet.sprite = ImageTombolBetSprites[3];
            Bonus4();
        }
        else if (iTipe == 6)
        {
            // A full house is special-cased. Whether the win sound and TimerNilai run depends on
            // the number shown in AngkaFull matching one of the Colok values, not on the rank
            // alone.
            string co;

            // When both Colok3 and TutupColok3 are empty strings, only Colok1 and Colok2 are
            // compared. Otherwise the else branch also compares Colok3.
            if (Colok3 == "" && TutupColok3 == "" )
            {
                co = AngkaFull.text;

                // The text "10" is mapped to "0" before comparing. For example, AngkaFull showing
                // "10" matches a Colok1 of "0".
                if (co == "10")
                {
                    co = "0";
                }

                // A match is treated like the higher ranks: a random sound, the bet button set to
                // element 3 and TimerNilai. No match falls back to the plain collect path of ranks
                // 1 to 5.
                if (co == Colok1 || co == Colok2) 
                {
                    // The full house blink starts whether or not the number matches. Only what
                    // follows differs.
                    InvokeRepeating("TimerFullHouse", 0f, 0.25f);
                    // Only the code "B" plays out the win here. Any other lbKodeJP goes to
                    // GetWinOrNot and the jackpot sweep.
                    if (lbKodeJP == "B")
                    {
                        WinMusic = true;
                        DataGlobal.instance.StopSoundRunningText();
                        // The pick works like the four-of-a-kind one, but over MusicWinColok with
                        // six possible sounds, "1" to "6".
                        AcakMusikColok = random.Next(MusicWinColok.Length);
                        MusicAcakWinColok = MusicWinColok[AcakMusikColok];
                        if (MusicAcakWinColok == "1")
                        {
                            DataGlobal.instance.SoundColok1();
                        }
                        else if (MusicAcakWinColok == "2")
                        {
                            DataGlobal.instance.SoundColok2();
                        }
                        else if (MusicAcakWinColok == "3")
                        {
                            DataGlobal.instance.SoundColok3();
                        }
                        else if (MusicAcakWinColok == "4")
                        {
                            DataGlobal.instance.SoundColok4();
                        }
                        else if (MusicAcakWinColok == "5")
                        {
                            DataGlobal.instance.SoundColok5();
                        }
                        else if (MusicAcakWinColok == "6")
                        {
                            DataGlobal.instance.SoundColok6();
                        }

                        ImageTombolBet.sprite = ImageTombolBetSprites[3];
                        Invoke("TimerNilai", 0.02f);
                    }
                    else GetWinOrNot();
                }
                else
                {
                    InvokeRepeating("TimerFullHouse", 0f, 0.25f);
                    if (lbKodeJP == "B") 
                    {
                        // Enables big/small and collect, sets bKlik and bMouse to their literal
                        // values, and zeroes timer. This same block recurs for every non-jackpot
                        // win when lbKodeJP is "B".
                        TombolBigSmall.interactable = true;
                        bKlik = "1";
                        bMouse = "9";
                        TombolBetCollect.interactable = true;
                        timer = 0;
                        // lbTimer is also the step counter of TimerDetectJP and the jackpot
                        // blinkers, so it is reset to "0" here before any of them can run.
                        lbTimer = "0";
                        // TimerTakeCoinWin switches the bet button between sprites 2 and 1 every
                        // 0.25 s until it is cancelled elsewhere.
                        InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                    }
                    else GetWinOrNot();
                }
            }
            else
            {
                // Same check as the two-value branch above, with Colok3 added as a third possible
                // match. "10" is still read as "0".
                string coa = AngkaFull.text;

                if (coa == "10")
                {
                    coa = "0";
                }
                if (coa == Colok1 || coa == Colok2 || coa == Colok3)
                {
                    InvokeRepeating("TimerFullHouse", 0f, 0.25f);
                    if (lbKodeJP == "B")
                    {
                        WinMusic = true;
                        DataGlobal.instance.StopSoundRunningText();
                        AcakMusikColok = random.Next(MusicWinColok.Length);
                        MusicAcakWinColok = MusicWinColok[AcakMusikColok];
                        if (MusicAcakWinColok == "1")
                        {
                            DataGlobal.instance.SoundColok1();
                        }
                        else if (MusicAcakWinColok == "2")
                        {
                            DataGlobal.instance.SoundColok2();
                        }
                        else if (MusicAcakWinColok == "3")
                        {
                            DataGlobal.instance.SoundColok3();
                        }
                        else if (MusicAcakWinColok == "4")
                        {
                            DataGlobal.instance.SoundColok4();
                        }
                        else if (MusicAcakWinColok == "5")
                        {
                            DataGlobal.instance.SoundColok5();
                        }
                        else if (MusicAcakWinColok == "6")
                        {
                            DataGlobal.instance.SoundColok6();
                        }

                        ImageTombolBet.sprite = ImageTombolBetSprites[3];
                        Invoke("TimerNilai", 0.02f);
                    }
                    else GetWinOrNot();
                }
                else
                {
                    InvokeRepeating("TimerFullHouse", 0f, 0.25f);
                    if (lbKodeJP == "B") 
                    {
                        TombolBigSmall.interactable = true;
                        bKlik = "1";
                        bMouse = "9";
                        TombolBetCollect.interactable = true;
                        timer = 0;
                        lbTimer = "0";
                        InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                    }
                    else GetWinOrNot();
                }
            }
        }
        else if (iTipe == 5)
        {
            // Ranks 5 down to 1 share one pattern: start the rank's blink, then either enable
            // collecting ("B") or start jackpot detection. There is no sound choice, no prize
            // doubling and no bonus.
            InvokeRepeating("TimerFlush", 0f, 0.25f);
            if (lbKodeJP == "B")
            {
                TombolBigSmall.interactable = true;
                bKlik = "1";
                bMouse = "9";
                TombolBetCollect.interactable = true;
                timer = 0;
                lbTimer = "0";
                InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
            }
            else GetWinOrNot();
        }
        else if (iTipe == 4)
        {
            InvokeRepeating("TimerStraight", 0f, 0.25f);
            if (lbKodeJP == "B") 
            {
                TombolBigSmall.interactable = true;
                bKlik = "1";
                bMouse = "9";
                TombolBetCollect.interactable = true;
                timer = 0;
                lbTimer = "0";
                InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
            }
            else GetWinOrNot();
        }
        else if (iTipe == 3)
        {
            InvokeRepeating("TimerTigaofAkind", 0f, 0.25f);
            if (lbKodeJP == "B") 
            {
                TombolBigSmall.interactable = true;
                bKlik = "1";
                bMouse = "9";
                TombolBetCollect.interactable = true;
                timer = 0;
                lbTimer = "0";
                InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
            }
            else GetWinOrNot();
        }
        else if (iTipe == 2)
        {
            InvokeRepeating("TimerDuaPair", 0f, 0.25f);
            if (lbKodeJP == "B") 
            {
                TombolBigSmall.interactable = true;
                bKlik = "1";
                bMouse = "9";
                TombolBetCollect.interactable = true;
                timer = 0;
                lbTimer = "0";
                InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
            }
            else GetWinOrNot();
        }
        else if (iTipe == 1)
        {
            InvokeRepeating("TimerAcePair", 0f, 0.25f);
            if (lbKodeJP == "B") 
            {
                TombolBigSmall.interactable = true;
                bKlik = "1";
                bMouse = "9";
                TombolBetCollect.interactable = true;
                timer = 0;
                lbTimer = "0";
                InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
            }
            else GetWinOrNot();
        }
    }
    /// <summary>
    /// Shows the JP image and starts its two-state blink at 0.5 s per tick. lanjuthasil then
    /// records the jackpot code and starts the background sweep one second later.
    /// </summary>
    private void GetWinOrNot()
    {
        JP.gameObject.SetActive(true);
        InvokeRepeating("TimerWinOrNot", 0f, 0.5f);  

        lanjuthasil();
    }
    #region Timing

    /// <summary>
    /// Two-step toggle driven by lbTimerJP. Step 0 shows JPSprites[1], and step 1 shows
    /// JPSprites[0] and resets the counter, so a full cycle lasts 1 s at the 0.5 s rate.
    /// </summary>
    private void TimerWinOrNot()
    {
        gantian8 = int.Parse(lbTimerJP);
        lbTimerJP = System.Convert.ToString(gantian8 + 1);
        if (gantian8 == 0)
        {
            JP.sprite = JPSprites[1];
        }
        else if (gantian8 == 1)
        {
            JP.sprite = JPSprites[0];
            lbTimerJP = "0";
        }
    }    
    #endregion

    /// <summary>
    /// Pays by lbType, which TimerDetectJP sets when it stops on a jackpot rank, rather than by
    /// bType. Only ranks 7 to 10 are handled. For example, a prize of "800" and a credit of "150"
    /// leave the credit at "950" and the prize at "0". It does not cancel blinks or restore labels
    /// the way Nilaicepat does.
    /// </summary>
    private void NilaicepatJP()
    {
        int jp;

        // Any lbType other than "7" to "10" leaves both the prize and the credit untouched.
        if (lbType == "10")
        {
            jp = int.Parse(NilaiRoyalFlush.text);
            NilaiRoyalFlush.text = "0";
            NilaiCredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = System.Convert.ToString(jp + NilaiCredit);
        }
        else if (lbType == "9")
        {
            jp = int.Parse(NilaiAKingOf5.text);
            NilaiAKingOf5.text = "0";
            NilaiCredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = System.Convert.ToString(jp + NilaiCredit);
        }
        else if (lbType == "8")
        {
            jp = int.Parse(NilaiStraightFlush.text);
            NilaiStraightFlush.text = "0";
            NilaiCredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = System.Convert.ToString(jp + NilaiCredit);
        }
        else if (lbType == "7")
        {
            jp = int.Parse(NilaiAKingOf4.text);
            NilaiAKingOf4.text = "0";
            NilaiCredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = System.Convert.ToString(jp + NilaiCredit);
        }
    }

    /// <summary>
    /// Ends the win for bType. It clears WinMusic, cancels that rank's blink, writes the label text
    /// back, adds the prize label to AngkaCredit and zeroes the prize. For ranks 7 to 10 it also
    /// resets the bonus label to a fixed figure. It enables TombolCoinMinus and finally calls
    /// lanjutMasukHistori, for any bType.
    /// </summary>
    private void Nilaicepat()
    {
        WinMusic = false;

        if (bType == "10")
        {
            // The blink is cancelled before the label is rewritten, so no later tick can blank it
            // again. The blink may have stopped with the label empty, which is why the text is
            // always set afterwards.
            CancelInvoke("TimerRoyalFlush");
            RoyalFlush.text = "ROYAL FLUSH";
            int jp = int.Parse(NilaiRoyalFlush.text);
            NilaiRoyalFlush.text = "0";
            NilaiCredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = System.Convert.ToString(jp + NilaiCredit);
            // The royal bonus label goes back to "400". Ranks 9, 8 and 7 below use "200", "100"
            // and "50".
            NilaiBonusRoyalFlush.text = "400";
            TombolCoinMinus.interactable = true;
        }
        else if (bType == "9")
        {
            CancelInvoke("TimerLimaofAkind");
            FiveOfKind.text = "5 OF A KIND";
            int jp = int.Parse(NilaiAKingOf5.text);
            NilaiAKingOf5.text = "0";
            NilaiCredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = System.Convert.ToString(jp + NilaiCredit);
            NilaiBonus5ofAKing.text = "200";
            TombolCoinMinus.interactable = true;
        }
        else if (bType == "8")
        {
            CancelInvoke("TimerSTRFlush");
            StraightFlush.text = "STR FLUSH";
            int jp = int.Parse(NilaiStraightFlush.text);
            NilaiStraightFlush.text = "0";
            NilaiCredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = System.Convert.ToString(jp + NilaiCredit);
            NilaiBonusStraightFlush.text = "100";
            TombolCoinMinus.interactable = true;
        }
        else if (bType == "7")
        {
            CancelInvoke("TimerEmpatofAkind");
            FourOfKind.text = "4 OF A KIND";
            int jp = int.Parse(NilaiAKingOf4.text);
            NilaiAKingOf4.text = "0";
            NilaiCredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = System.Convert.ToString(jp + NilaiCredit);
            NilaiBonus4ofAKing.text = "50";
            TombolCoinMinus.interactable = true;
        }
        else if (bType == "6")
        {
            // Ranks 6 to 1 have no bonus label to restore. Each just stops its blink, restores the
            // title and moves its prize into the credit.
            CancelInvoke("TimerFullHouse");
            FullHouse.text = "FULLHOUSE";
            int jp = int.Parse(NilaiFullHouse.text);
            NilaiFullHouse.text = "0";
            NilaiCredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = System.Convert.ToString(jp + NilaiCredit);
            TombolCoinMinus.interactable = true;

        }
        else if (bType == "5")
        {
            CancelInvoke("TimerFlush");
            Flush.text = "F L U S H";
            int jp = int.Parse(NilaiFlush.text);
            NilaiFlush.text = "0";
            NilaiCredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = System.Convert.ToString(jp + NilaiCredit);
            TombolCoinMinus.interactable = true;

        }
        else if (bType == "4")
        {
            CancelInvoke("TimerStraight");
            Straight.text = "STRAIGHT";
            int jp = int.Parse(NilaiStraight.text);
            NilaiStraight.text = "0";
            NilaiCredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = System.Convert.ToString(jp + NilaiCredit);
            TombolCoinMinus.interactable = true;

        }
        else if (bType == "3")
        {
            CancelInvoke("TimerTigaofAkind");
            ThreeOfKind.text = "3 OF A KIND";
            int jp = int.Parse(NilaiAKingOf3.text);
            NilaiAKingOf3.text = "0";
            NilaiCredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = System.Convert.ToString(jp + NilaiCredit);
            TombolCoinMinus.interactable = true;

        }
        else if (bType == "2")
        {
            CancelInvoke("TimerDuaPair");
            // The restored text for this rank is "2 PAIRS 10", not just the rank name.
            TwoPairs.text = "2 PAIRS 10";
            int jp = int.Parse(NilaiPair2.text);
            NilaiPair2.text = "0";
            NilaiCredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = System.Convert.ToString(jp + NilaiCredit);
            TombolCoinMinus.interactable = true;

        }
        else if (bType == "1")
        {
            CancelInvoke("TimerAcePair");
            AcePair.text = "ACE PAIR";
            int jp = int.Parse(NilaiAcePair.text);
            NilaiAcePair.text = "0";
            NilaiCredit = int.Parse(AngkaCredit.text);
            AngkaCredit.text = System.Convert.ToString(jp + NilaiCredit);
            TombolCoinMinus.interactable = true;

        }

        // Runs for every bType, including values that matched no branch above.
        lanjutMasukHistori();
    }

    /// <summary>
    /// NilaiBet is called before bet01 to bet04 are read. The royal bonus is their sum times 50;
    /// for example, bets 1, 2, 0 and 5 give 8 × 50 = 400. TimerNilai is then scheduled after 0.02
    /// s.
    /// </summary>
    private void BonusRoyal()
    {
        NilaiBet();
        NilaiBonus.text = ((bet01 + bet02 + bet03 + bet04) * 50).ToString();
        Invoke("TimerNilai", 0.02f);
    }
    /// <summary>
    /// Same as BonusRoyal with a multiplier of 20. Bets summing to 8 give "160".
    /// </summary>
    private void Bonus5()
    {
        NilaiBet();
        NilaiBonus.text = ((bet01 + bet02 + bet03 + bet04) * 20).ToString();
        Invoke("TimerNilai", 0.02f);
    }
    /// <summary>
    /// Multiplier of 10, so a bet sum of 8 gives "80".
    /// </summary>
    private void BonusSTR()
    {
        NilaiBet();
        NilaiBonus.text = ((bet01 + bet02 + bet03 + bet04) * 10).ToString();
        Invoke("TimerNilai", 0.02f);     
    }
    /// <summary>
    /// Multiplier of 5, so a bet sum of 8 gives "40".
    /// </summary>
    private void Bonus4()
    {
        NilaiBet();
        NilaiBonus.text = ((bet01 + bet02 + bet03 + bet04) * 5).ToString();
        Invoke("TimerNilai", 0.02f);
    }

    /// <summary>
    /// Maps the four jackpot codes in lbKodeJP to eStatusJP. Any other code, "B" included, leaves
    /// eStatusJP as it was. Detection then starts regardless of the code.
    /// </summary>
    private void lanjuthasil()
    {
        if(lbKodeJP == "J4K")
        {
            eStatusJP = "JP4K";
        }
        else if(lbKodeJP == "JSTRF")
        {
            eStatusJP = "JPSTR";
        }
        else if (lbKodeJP == "J5K")
        {
            eStatusJP = "JP5K";
        }
        else if (lbKodeJP == "JRF")
        {
            eStatusJP = "JPRF";
        }

        // First tick after 1 s, then every 0.25 s, until TimerDetectJP cancels itself on a
        // matching rank.
        InvokeRepeating("TimerDetectJP", 1f, 0.25f);
    }
    #region Timing
    /// <summary>
    /// An 11-step cycle on lbTimer. Steps 0 to 9 light the rank backgrounds one at a time, from
    /// BackgroundAcePair up to BackgroundRoyalFlush, turning off the previous one and playing a
    /// ting. Step 10 clears the last background and resets the counter, so one sweep takes 11
    /// ticks, or 2.75 s.
    /// </summary>
    private void TimerDetectJP()
    {
        gantian7 = int.Parse(lbTimer);
        lbTimer = System.Convert.ToString(gantian7 + 1);

        // lbJPnya counts sweeps and is raised once at step 0. Steps 6 to 9 see the value after
        // that raise. For example, if it held "1" when detection began, the check for 2 already
        // holds during the first sweep.
        int jpnya = int.Parse(lbJPnya);

        if (gantian7 == 0)
        {
            BackgroundAcePair.SetActive(true);
            lbJPnya = System.Convert.ToString(jpnya + 1);
            DataGlobal.instance.SoundJpTing();
        }
        else if (gantian7 == 1)
        {
            BackgroundAcePair.SetActive(false);
            BackgroundTwoPairs.SetActive(true);
            DataGlobal.instance.SoundJpTing();
        }
        else if (gantian7 == 2)
        {
            BackgroundTwoPairs.SetActive(false);
            BackgroundThreeOfKind.SetActive(true);
            DataGlobal.instance.SoundJpTing();
        }
        else if (gantian7 == 3)
        {
            BackgroundThreeOfKind.SetActive(false);
            BackgroundStraight.SetActive(true);
            DataGlobal.instance.SoundJpTing();
        }
        else if (gantian7 == 4)
        {
            BackgroundStraight.SetActive(false);
            BackgroundFlush.SetActive(true);
            DataGlobal.instance.SoundJpTing();
        }
        else if (gantian7 == 5)
        {
            BackgroundFlush.SetActive(false);
            BackgroundFullHouse.SetActive(true);
            DataGlobal.instance.SoundJpTing();
        }
        else if (gantian7 == 6)
        {
            BackgroundFullHouse.SetActive(false);
            BackgroundFourOfKind.SetActive(true);
            DataGlobal.instance.SoundJpTing();
            // Stops the sweep on four of a kind when the sweep count is 2 and the code is "J4K".
            // The background just lit stays on and TimerEmpatofAkindJP takes over its blinking.
            if (jpnya == 2 && lbKodeJP == "J4K")
            {
                WinMusic = true;
                DataGlobal.instance.StopSoundRunningText();
                // Cancelling first stops the sweep from moving the highlight on while the jackpot
                // plays.
                CancelInvoke("TimerDetectJP");
                masukKartu();
                // lbType "7" makes NilaicepatJP pay NilaiAKingOf4 later.
                lbType = "7";
                // The jackpot blinker shares lbTimer. Without this reset it would start counting
                // from 7, never hit step 0 or 1, and never blink.
                lbTimer = "0";

                AcakMusikWin4KStrf5k = random.Next(MusicWin4KStrf5k.Length);
                MusicAcakWin4KStrf5k = MusicWin4KStrf5k[AcakMusikWin4KStrf5k];
                if (MusicAcakWin4KStrf5k == "1")
                {
                    DataGlobal.instance.SoundWin4kStrf5k1();
                }
                else if (MusicAcakWin4KStrf5k == "2")
                {
                    DataGlobal.instance.SoundWin4kStrf5k2();
                }
                else if (MusicAcakWin4KStrf5k == "3")
                {
                    DataGlobal.instance.SoundWin4kStrf5k3();
                }
                else if (MusicAcakWin4KStrf5k == "4")
                {
                    DataGlobal.instance.SoundWin4kStrf5k4();
                }
                else if (MusicAcakWin4KStrf5k == "5")
                {
                    DataGlobal.instance.SoundWin4kStrf5k5();

                }

                // Blinks the four-of-a-kind background every 0.25 s, and TimerNilai follows after
                // 0.02 s.
                InvokeRepeating("TimerEmpatofAkindJP", 0f, 0.25f);
                Invoke("TimerNilai", 0.02f);
            }
        }
        else if (gantian7 == 7)
        {
            BackgroundFourOfKind.SetActive(false);
            BackgroundStraightFlush.SetActive(true);
            DataGlobal.instance.SoundJpTing();
            // Straight flush jackpot: same stop sequence, with lbType "8" and the straight flush
            // blinker.
            if (jpnya == 2 && lbKodeJP == "JSTRF")
            {
                WinMusic = true;
                DataGlobal.instance.StopSoundRunningText();
                CancelInvoke("TimerDetectJP");
                masukKartu();
                lbType = "8";
                lbTimer = "0";
                AcakMusikWin4KStrf5k = random.Next(MusicWin4KStrf5k.Length);
                MusicAcakWin4KStrf5k = MusicWin4KStrf5k[AcakMusikWin4KStrf5k];
                if (MusicAcakWin4KStrf5k == "1")
                {
                    DataGlobal.instance.SoundWin4kStrf5k1();
                }
                else if (MusicAcakWin4KStrf5k == "2")
                {
                    DataGlobal.instance.SoundWin4kStrf5k2();
                }
                else if (MusicAcakWin4KStrf5k == "3")
                {
                    DataGlobal.instance.SoundWin4kStrf5k3();
                }
                else if (MusicAcakWin4KStrf5k == "4")
                {
                    DataGlobal.instance.SoundWin4kStrf5k4();
                }
                else if (MusicAcakWin4KStrf5k == "5")
                {
                    DataGlobal.instance.SoundWin4kStrf5k5();

                }

                InvokeRepeating("TimerSTRFlushJP", 0f, 0.25f);
                Invoke("TimerNilai", 0.02f);
            }       
        }
        else if (gantian7 == 8)
        {
            BackgroundStraightFlush.SetActive(false);
            BackgroundFiveOfKind.SetActive(true);
            DataGlobal.instance.SoundJpTing();
            // Five-of-a-kind jackpot, stored as lbType "9".
            if (jpnya == 2 && lbKodeJP == "J5K")
            {
                WinMusic = true;
                DataGlobal.instance.StopSoundRunningText();
                CancelInvoke("TimerDetectJP");
                masukKartu();
                lbType = "9";
                lbTimer = "0";
                AcakMusikWin4KStrf5k = random.Next(MusicWin4KStrf5k.Length);
                MusicAcakWin4KStrf5k = MusicWin4KStrf5k[AcakMusikWin4KStrf5k];
                if (MusicAcakWin4KStrf5k == "1")
                {
                    DataGlobal.instance.SoundWin4kStrf5k1();
                }
                else if (MusicAcakWin4KStrf5k == "2")
                {
                    DataGlobal.instance.SoundWin4kStrf5k2();
                }
                else if (MusicAcakWin4KStrf5k == "3")
                {
                    DataGlobal.instance.SoundWin4kStrf5k3();
                }
                else if (MusicAcakWin4KStrf5k == "4")
                {
                    DataGlobal.instance.SoundWin4kStrf5k4();
                }
                else if (MusicAcakWin4KStrf5k == "5")
                {
                    DataGlobal.instance.SoundWin4kStrf5k5();

                }

                InvokeRepeating("TimerLimaofAkindJP", 0f, 0.25f);
                Invoke("TimerNilai", 0.02f);
            }
        }
        else if (gantian7 == 9)
        {
            BackgroundFiveOfKind.SetActive(false);
            BackgroundRoyalFlush.SetActive(true);
            DataGlobal.instance.SoundJpTing();
            // Royal flush jackpot, stored as lbType "10". It plays SoundWinRf instead of a random
            // pick.
            if (jpnya == 2 && lbKodeJP == "JRF")
            {
                WinMusic = true;
                DataGlobal.instance.StopSoundRunningText();
                CancelInvoke("TimerDetectJP");
                masukKartu();
                lbType = "10";
                lbTimer = "0";
                DataGlobal.instance.SoundWinRf();
                InvokeRepeating("TimerRoyalFlushJP", 0f, 0.25f);
                Invoke("TimerNilai", 0.02f);      
           }    
        }
        else if (gantian7 == 10)
        {
            // Step 10 only clears the top background and restarts the sweep. lbJPnya is raised
            // again at the next step 0.
            BackgroundRoyalFlush.SetActive(false);
            lbTimer = "0";
        }
    }    
    #endregion
    #region Timing

    /// <summary>
    /// Alternates the bet button between sprites 2 and 1 on a two-step lbTimerTakeCoinWin counter,
    /// overriding any sprite set before it starts.
    /// </summary>
    private void TimerTakeCoinWin()
    {
        TakeCoinWin = int.Parse(lbTimerTakeCoinWin);
        lbTimerTakeCoinWin = System.Convert.ToString(TakeCoinWin + 1);
        if (TakeCoinWin == 0)
        {
            ImageTombolBet.sprite = ImageTombolBetSprites[2];
        }
        else if (TakeCoinWin == 1)
        {
            ImageTombolBet.sprite = ImageTombolBetSprites[1];
            lbTimerTakeCoinWin = "0";
        }
    }
    /// <summary>
    /// The four jackpot blinkers share gantian6 and lbTimer. Step 0 shows the background and step 1
    /// hides it and resets the counter, giving a 0.5 s cycle. Because they share lbTimer with
    /// TimerDetectJP, the sweep is cancelled and the counter reset before any of them starts.
    /// </summary>
    private void TimerRoyalFlushJP()
    {
        gantian6 = int.Parse(lbTimer);
        lbTimer = System.Convert.ToString(gantian6 + 1);
        if (gantian6 == 0)
        {
            BackgroundRoyalFlush.SetActive(true);
        }
        else if (gantian6 == 1)
        {
            BackgroundRoyalFlush.SetActive(false);
            lbTimer = "0";
        }
    }
    private void TimerLimaofAkindJP()
    {
        gantian6 = int.Parse(lbTimer);
        lbTimer = System.Convert.ToString(gantian6 + 1);
        if (gantian6 == 0)
        {
            BackgroundFiveOfKind.SetActive(true);
        }
        else if (gantian6 == 1)
        {
            BackgroundFiveOfKind.SetActive(false);
            lbTimer = "0";
        }
    }
    private void TimerSTRFlushJP()
    {
        gantian6 = int.Parse(lbTimer);
        lbTimer = System.Convert.ToString(gantian6 + 1);
        if (gantian6 == 0)
        {
            BackgroundStraightFlush.SetActive(true);
        }
        else if (gantian6 == 1)
        {
            BackgroundStraightFlush.SetActive(false);
            lbTimer = "0";
        }
    }
    private void TimerEmpatofAkindJP()
    {
        gantian6 = int.Parse(lbTimer);
        lbTimer = System.Convert.ToString(gantian6 + 1);
        if (gantian6 == 0)
        {
            BackgroundFourOfKind.SetActive(true);
        }
        else if (gantian6 == 1)
        {
            BackgroundFourOfKind.SetActive(false);
            lbTimer = "0";
        }

    }

    /// <summary>
    /// Label blinkers for ranks 10, 9 and 8, all stepping the shared bTimer counter and gantian5.
    /// Step 0 writes the rank text and step 1 empties it. Nilaicepat writes the text back after
    /// cancelling, since the label may be blank when the blink stops.
    /// </summary>
    private void TimerRoyalFlush()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = System.Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            RoyalFlush.text = "ROYAL FLUSH";
        }
        else if (gantian5 == 1)
        {
            RoyalFlush.text = "";
            bTimer = "0";
        }
    }
    private void TimerLimaofAkind()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = System.Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            FiveOfKind.text = "5 OF A KIND";
        }
        else if (gantian5 == 1)
        {
            FiveOfKind.text = "";
            bTimer = "0";
        }
    }
    private void TimerSTRFlush()
    {
        gantian5 = int.Parse(bTimer);
        bTimer = System.Convert.ToString(gantian5 + 1);
        if (gantian5 == 0)
        {
            StraightFlush.text = "STR FLUSH";
        }
        else if (gantian5 == 1)
        {
            StraightFlush.text = "";
            bTimer = "0";
        }
    }    
    #endregion
}
