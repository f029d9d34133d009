using UnityEngine;
using UnityEngine.UI;
using TMPro;

public partial class MenuPanel : MonoBehaviour {
    /// <summary>
    /// Pays out one credit per call. Unless the payout is finished, it schedules its own next call
    /// with Invoke, so the count-out is a chain of single ticks. Any path that returns without
    /// scheduling ends the chain. Starting the method twice runs two chains that both pay into
    /// AngkaCredit.
    /// </summary>
    void TimerNilai() {
        // The displayed texts hold the running totals. Each tick re-reads AngkaCredit and the
        // counters and writes them back, so any other code that edits these texts changes the
        // payout. int.Parse throws on empty or non-integer text, and a throw leaves no next tick
        // scheduled.
        NilaiCredit = int.Parse(AngkaCredit.text);
        Kali = int.Parse(lbKali);
        // AUTO LEFT
        if (lbKodeJP == "B") { // cek JP full atau belum
            // The hand from 10 down to 1: lbType once a jackpot sweep has set it, else the scans'
            // bType. Any other value matches no branch, so nothing is paid and no next tick is
            // scheduled.
            int iType = int.Parse(lbType == "0" ? bType : lbType); // cek winning type
            if (iType == 10) { // 10 royal flush jp
                // Each stage ends only when its counter reads exactly 0. A stage whose counter
                // starts below 0 never reaches the finish path.
                int nbjp10 = int.Parse(NilaiBonus.text); // master nilai bonus
                int nrfjp = int.Parse(NilaiBonusRoyalFlush.text); // nilai bonus royal flush
                int jp10 = int.Parse(NilaiRoyalFlush.text); // nilai jp royal flush
                int playjp10 = int.Parse(bPlay);
                string roomjp10 = Room.text; // cek room
                // This runs before the bet01 to bet04 comparison in the else-room branch, and that
                // comparison reads those fields.
                NilaiBet(); // cek bet harus per koin 1 credit

                // Only "10c" and "20c" take this branch. Any other room text, not just "50c" or
                // "100c", takes the else branch with its faster payout rates and the master-bonus
                // rule.
                if (roomjp10 == "10c" || roomjp10 == "20c") {	//<<<<<<====== ROOM 10C 20C, TIPE ROYAL FLUSH, JP
                    if (jp10 == 0) { // nilai royal flush sudah habis
                        // If bMouse is "7", this test fails and nothing else runs. No credit is
                        // paid, nothing is reset and no next tick is scheduled, so the chain stops
                        // with the counter at 0.
                        if (bMouse != "7") {	  // >>>>> mengambil menang setelah royal flush
                            WinMusic = false;
                            // Resets the bonus counter for the next win. The reset values are 400
                            // for royal flush, 200 for five of a kind, 100 for straight flush and
                            // 50 for four of a kind. At 0.02 s per credit, those take at least 8,
                            // 4, 2 and 1 seconds to count out.
                            NilaiBonusRoyalFlush.text = "400";
                            CancelInvoke("TimerRoyalFlush"); // matikan timer royal flush
                            RoyalFlush.text = "ROYAL FLUSH"; // font winning kembali seperti awal
                            TombolCoinMinus.interactable = true; // tombol BetMinus aktif kembali
                            lanjutMasukHistori();
                            return;
                        }
                    } else {
                        // In these rooms the hand bonus drains first at 0.02 s per credit. Then
                        // the payout counter pays at the slower room-dependent rate below, and
                        // TimerTakeCoinWin starts.
                        if (nrfjp == 0) { // nilai bonus royal flush sudah habis
                            NilaiRoyalFlush.text = System.Convert.ToString((jp10 - 1));
                            AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                            bMouse = "5";
                            TombolBetCollect.interactable = true;
                            // Calling InvokeRepeating again would add a second repeating call.
                            // This check keeps TimerTakeCoinWin from being started twice while
                            // every payout tick passes through here.
                            if (!IsInvoking("TimerTakeCoinWin")) {
                                InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                            }
                            if (roomjp10 == "10c") {
                                // Every 20c delay in this method is the 10c delay divided by 2.5,
                                // for example 0.014703 / 2.5 = 0.005881. That gives about 68
                                // credits per second at 10c and 170 at 20c.
                                Invoke("TimerNilai", 0.014703f); // 10C, 1c untuk 24 menit
                            }
                            else if (roomjp10 == "20c") {
                                Invoke("TimerNilai", 0.005881f); // 20C, 1c untuk 60 menit
                            }
                            return;
                        }
                        else {
                            NilaiBonusRoyalFlush.text = System.Convert.ToString((nrfjp - 1));
                            AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                            Invoke("TimerNilai", 0.02f);
                            return;
                        }
                    }
                } else {	//<<<<<<====== ROOM 50C 100C, TIPE ROYAL FLUSH, JP
                    if (jp10 == 0) { // nilai royal flush sudah habis
                        if (bMouse != "7") {	// >>>>> mengambil menang setelah royal flush
                            // Types 7 to 10 finish the same way in both room branches. The only
                            // difference between the branches is the rate at which credits are
                            // paid.
                            WinMusic = false;        
                            NilaiBonusRoyalFlush.text = "400";
                            CancelInvoke("TimerRoyalFlush"); // matikan timer royal flush
                            RoyalFlush.text = "ROYAL FLUSH"; // font winning kembali seperti awal
                            TombolCoinMinus.interactable = true; // tombol BetMinus aktif kembali
                            lanjutMasukHistori();
                            return;
                        }
                    } else {
                        // KALO CREDIT = 1, DAN BONUSNYA NOL. PAS DIJALANISN NILAIBONUSNYA JADI 1
                        if (bet01 == playjp10 && bet02 == playjp10 && bet03 == playjp10 && bet04 == playjp10) { // cek bet 1 2 3 4 = nilai bet
                            // The stage is picked from the current values. If master is 0, the
                            // payout counter pays. Otherwise, if the hand bonus is 0, master pays.
                            // Otherwise the hand bonus pays. With a non-zero master, the hand
                            // bonus therefore runs out first, then master, then the payout
                            // counter. If master is already 0, the hand bonus is never drained
                            // here.
                            if (nbjp10 == 0) { // nilai master bonus sudah habis
                                // Hidden once master reaches 0. It is shown again only when a tick
                                // pays from master.
                                NilaiBonus.gameObject.SetActive(false);
                                NilaiRoyalFlush.text = System.Convert.ToString((jp10 - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                bMouse = "5";
                                TombolBetCollect.interactable = true;
                                if (!IsInvoking("TimerTakeCoinWin")) {
                                    InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                                }
                                // At 1 / 0.0006125 this asks for about 1633 ticks per second.
                                // Unity runs Invoke from its frame loop, and each tick schedules
                                // only one successor, so the chain never pays more than one credit
                                // per frame.
                                Invoke("TimerNilai", 0.0006125f); // 100C, 1c untuk 0.39 menit
                                return;
                            } 
                            else {
                                if (nrfjp == 0) {
                                    // Shown again while master pays, in case an earlier tick hid
                                    // it.
                                    NilaiBonus.gameObject.SetActive(true);
                                    NilaiBonus.text = System.Convert.ToString((nbjp10 - 1));
                                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                    Invoke("TimerNilai", 0.02f);
                                    return;
                                }
                                else {
                                    NilaiBonusRoyalFlush.text = System.Convert.ToString((nrfjp - 1));
                                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                    Invoke("TimerNilai", 0.02f);
                                    return;
                                }
                            }
                        } else {
                            if (nrfjp == 0) { // nilai bonus royal flush sudah habis
                                NilaiRoyalFlush.text = System.Convert.ToString((jp10 - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                bMouse = "5";
                                TombolBetCollect.interactable = true;
                                if (!IsInvoking("TimerTakeCoinWin")) {
                                    InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                                }
                                // Same rate as the equal-bet path. Only the master bonus handling
                                // differs between the two.
                                Invoke("TimerNilai", 0.0006125f);
                                return;
                            }
                            else {
                                NilaiBonusRoyalFlush.text = System.Convert.ToString((nrfjp - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                Invoke("TimerNilai", 0.02f);
                                return;
                            }
                        }
                    }
                }
            } else if (iType == 9) { // 9 lima of a kind jp
                int nbjp09 = int.Parse(NilaiBonus.text); // master nilai bonus
                int nbfokjp = int.Parse(NilaiBonus5ofAKing.text); // nilai bonus lima of a kind
                int jp09 = int.Parse(NilaiAKingOf5.text); // nilai jp lima of a kind
                int playjp9 = int.Parse(bPlay);
                string roomjp9 = Room.text; // cek room
                NilaiBet(); // cek bet harus per koin 1 credit

                if (roomjp9 == "10c" || roomjp9 == "20c") {	//<<<<<<====== ROOM 10C 20C, TIPE 5 OF A KIND, JP
                    if (jp09 == 0) { // nilai lima of a kind sudah habis
                        if (bMouse != "7") {	  // >>>>> mengambil menang setelah lima of a kind
                            WinMusic = false;
                            NilaiBonus5ofAKing.text = "200";
                            CancelInvoke("TimerLimaofAkind"); // matikan timer lima of a kind
                            FiveOfKind.text = "5 OF A KIND"; // font winning kembali seperti awal
                            TombolCoinMinus.interactable = true; // tombol BetMinus aktif kembali
                            lanjutMasukHistori();
                            return;
                        }
                    } else {
                        if (nbfokjp == 0) { // nilai bonus lima of a kind sudah habis
                            NilaiAKingOf5.text = System.Convert.ToString((jp09 - 1));
                            AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                            bMouse = "5";
                            TombolBetCollect.interactable = true;
                            if (!IsInvoking("TimerTakeCoinWin")) {
                                InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                            }
                            if (roomjp9 == "10c") {
                                // 0.026294 / 2.5 = 0.010517, which is about 38 credits per second
                                // at 10c and 95 at 20c.
                                Invoke("TimerNilai", 0.026294f); // 10C, 1c untuk 13.6 menit
                            }
                            else if (roomjp9 == "20c") {
                                Invoke("TimerNilai", 0.010517f); // 20C, 1c untuk 34 menit
                            }
                            return;
                        }
                        else {
                            NilaiBonus5ofAKing.text = System.Convert.ToString((nbfokjp - 1));
                            AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                            Invoke("TimerNilai", 0.02f);
                            return;
                        }
                    }
                } else {	//<<<<<<====== ROOM 50C 100C, TIPE 5 OF A KIND, JP
                    if (jp09 == 0) { // nilai lima of a kind sudah habis
                        if (bMouse != "7") {	// >>>>> mengambil menang setelah lima of a kind
                            WinMusic = false;        
                            NilaiBonus5ofAKing.text = "200";
                            CancelInvoke("TimerLimaofAkind"); // matikan timer lima of a kind
                            FiveOfKind.text = "5 OF A KIND"; // font winning kembali seperti awal
                            TombolCoinMinus.interactable = true; // tombol BetMinus aktif kembali
                            lanjutMasukHistori();
                            return;
                        }
                    } else {
                        // KALO CREDIT = 1, DAN BONUSNYA NOL. PAS DIJALANISN NILAIBONUSNYA JADI 1
                        if (bet01 == playjp9 && bet02 == playjp9 && bet03 == playjp9 && bet04 == playjp9) { // cek bet 1 2 3 4 = nilai bet
                            if (nbjp09 == 0) { // nilai master bonus sudah habis
                                NilaiBonus.gameObject.SetActive(false);
                                NilaiAKingOf5.text = System.Convert.ToString((jp09 - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                bMouse = "5";
                                TombolBetCollect.interactable = true;
                                if (!IsInvoking("TimerTakeCoinWin")) {
                                    InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                                }
                                // 0.0028 s per credit is about 357 credits per second. Rooms other
                                // than 10c and 20c use it whether or not the bets are equal.
                                Invoke("TimerNilai", 0.0028f); // 100C, 1c untuk 9 menit
                                return;
                            } 
                            else {
                                if (nbfokjp == 0) {
                                    NilaiBonus.gameObject.SetActive(true);
                                    NilaiBonus.text = System.Convert.ToString((nbjp09 - 1));
                                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                    Invoke("TimerNilai", 0.02f);
                                    return;
                                }
                                else {
                                    NilaiBonus5ofAKing.text = System.Convert.ToString((nbfokjp - 1));
                                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                    Invoke("TimerNilai", 0.02f);
                                    return;
                                }
                            }
                        } else {
                            if (nbfokjp == 0) { // nilai bonus lima of a kind sudah habis
                                NilaiAKingOf5.text = System.Convert.ToString((jp09 - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                bMouse = "5";
                                TombolBetCollect.interactable = true;
                                if (!IsInvoking("TimerTakeCoinWin")) {
                                    InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                                }
                                Invoke("TimerNilai", 0.0028f);
                                return;
                            }
                            else {
                                NilaiBonus5ofAKing.text = System.Convert.ToString((nbfokjp - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                Invoke("TimerNilai", 0.02f);
                                return;
                            }
                        }
                    }
                }
            } else if (iType == 8) { // 8 straight flush jp
                int nb08 = int.Parse(NilaiBonus.text); // master nilai bonus
                int nsf = int.Parse(NilaiBonusStraightFlush.text); // nilai bonus straight flush
                int sf = int.Parse(NilaiStraightFlush.text); // nilai straight flush
                int playjp8 = int.Parse(bPlay);
                string roomjp8 = Room.text; // cek room
                NilaiBet(); // cek bet harus per koin 1 credit

                if (roomjp8 == "10c" || roomjp8 == "20c") {		//<<<<<<====== ROOM 10C 20C, TIPE STRAIGHT FLUSH, JP
                    if (sf == 0) { // nilai straight flush sudah habis
                        if (bMouse != "7") {	  // >>>>> mengambil menang setelah straight flush
                            WinMusic = false;
                            NilaiBonusStraightFlush.text = "100";
                            CancelInvoke("TimerSTRFlush"); // matikan timer straight flush
                            StraightFlush.text = "STR FLUSH"; // font winning kembali seperti awal
                            TombolCoinMinus.interactable = true; // tombol BetMinus aktif kembali
                            lanjutMasukHistori();
                            return;
                        }
                    } else {
                        if (nsf == 0) { // nilai bonus straight flush sudah habis
                            NilaiStraightFlush.text = System.Convert.ToString((sf - 1));
                            AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                            bMouse = "5";
                            TombolBetCollect.interactable = true;
                            if (!IsInvoking("TimerTakeCoinWin")) {
                                InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                            }
                            if (roomjp8 == "10c") {
                                // 0.036914 / 2.5 = 0.014765, which is about 27 credits per second
                                // at 10c and 68 at 20c.
                                Invoke("TimerNilai", 0.036914f); // 10C, 1c untuk 9.7 menit
                            }
                            else if (roomjp8 == "20c") {
                                Invoke("TimerNilai", 0.014765f); // 20C, 1c untuk 24.3 menit
                            }
                            return;
                        }
                        else {
                            NilaiBonusStraightFlush.text = System.Convert.ToString((nsf - 1));
                            AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                            Invoke("TimerNilai", 0.02f);
                            return;
                        }
                    }
                } else {		//<<<<<<====== ROOM 50C 100C, TIPE STRAIGHT FLUSH, JP
                    if (sf == 0) { // nilai straight flush sudah habis
                        if (bMouse != "7") {	// >>>>> mengambil menang setelah straight flush
                            WinMusic = false;
                            NilaiBonusStraightFlush.text = "100";
                            CancelInvoke("TimerSTRFlush"); // matikan timer straight flush
                            StraightFlush.text = "STR FLUSH"; // font winning kembali seperti awal
                            TombolCoinMinus.interactable = true; // tombol BetMinus aktif kembali
                            lanjutMasukHistori();
                            return;
                        }
                    } else {
                        // KALO CREDIT = 1, DAN BONUSNYA NOL. PAS DIJALANISN NILAIBONUSNYA JADI 1
                        if (bet01 == playjp8 && bet02 == playjp8 && bet03 == playjp8 && bet04 == playjp8) { // cek bet 1 2 3 4 = nilai bet
                            if (nb08 == 0) { // nilai master bonus sudah habis
                                NilaiBonus.gameObject.SetActive(false);
                                NilaiStraightFlush.text = System.Convert.ToString((sf - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                bMouse = "5";
                                TombolBetCollect.interactable = true;
                                if (!IsInvoking("TimerTakeCoinWin")) {
                                    InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                                }
                                // 0.0047 s per credit is about 213 credits per second, used with
                                // equal and unequal bets alike.
                                Invoke("TimerNilai", 0.0047f); // 100C, 1c untuk 3.8 menit
                                return;
                            } 
                            else {
                                if (nsf == 0) {
                                    NilaiBonus.gameObject.SetActive(true);
                                    NilaiBonus.text = System.Convert.ToString((nb08 - 1));
                                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                    Invoke("TimerNilai", 0.02f);
                                    return;
                                }
                                else {
                                    NilaiBonusStraightFlush.text = System.Convert.ToString((nsf - 1));
                                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                    Invoke("TimerNilai", 0.02f);
                                    return;
                                }
                            }
                        } else {
                            if (nsf == 0) { // nilai bonus straight flush sudah habis
                                NilaiStraightFlush.text = System.Convert.ToString((sf - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                bMouse = "5";
                                TombolBetCollect.interactable = true;
                                if (!IsInvoking("TimerTakeCoinWin")) {
                                    InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                                }
                                Invoke("TimerNilai", 0.0047f);
                                return;
                            }
                            else {
                                NilaiBonusStraightFlush.text = System.Convert.ToString((nsf - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                Invoke("TimerNilai", 0.02f);
                                return;
                            }
                        }
                    }
                }
            }
            else if (iType == 7) { // 7 four of a kind jp
                int nb07 = int.Parse(NilaiBonus.text); // master nilai bonus
                int nbfkjp = int.Parse(NilaiBonus4ofAKing.text); // nilai bonus four of a kind
                int jp7 = int.Parse(NilaiAKingOf4.text); // nilai jp four of a kind
                int playjp7 = int.Parse(bPlay);
                string roomjp7 = Room.text; // cek room
                NilaiBet(); // cek bet harus per koin 1 credit

                if (roomjp7 == "10c" || roomjp7 == "20c") {	//<<<<<<====== ROOM 10C and 20C, TIPE FOUR OF A KIND, JP
                    if (jp7 == 0) { // nilai four of a kind sudah habis
                        if (bMouse != "7") {	  // >>>>> mengambil menang setelah four of a kind
                            WinMusic = false;
                            NilaiBonus4ofAKing.text = "50";
                            CancelInvoke("TimerEmpatofAkind"); // matikan timer four of a kind
                            FourOfKind.text = "4 OF A KIND"; // font winning kembali seperti awal
                            TombolCoinMinus.interactable = true; // tombol BetMinus aktif kembali
                            lanjutMasukHistori();
                            return;
                        }
                    } else {
                        if (nbfkjp == 0) { // nilai bonus four of a kind sudah habis
                            NilaiAKingOf4.text = System.Convert.ToString((jp7 - 1));
                            AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                            bMouse = "5";
                            TombolBetCollect.interactable = true;
                            if (!IsInvoking("TimerTakeCoinWin")) {
                                InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                            }
                            if (roomjp7 == "10c") {
                                // 0.087581 / 2.5 = 0.035032, which is about 11 credits per second
                                // at 10c and 29 at 20c.
                                Invoke("TimerNilai", 0.087581f); // 10C, 1c untuk 2.9 menit
                            }
                            else if (roomjp7 == "20c") {
                                Invoke("TimerNilai", 0.035032f); // 20C, 1c untuk 7.6 menit
                            }
                            return;
                        }
                        else {
                            NilaiBonus4ofAKing.text = System.Convert.ToString((nbfkjp - 1));
                            AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                            Invoke("TimerNilai", 0.02f);
                            return;
                        }
                    }
                } else {		//<<<<<<====== ROOM 50C dan 100C, TIPE FOUR OF A KIND, JP
                    if (jp7 == 0) { // nilai four of a kind sudah habis
                        if (bMouse != "7") {	// >>>>> mengambil menang setelah four of a kind
                            WinMusic = false;
                            NilaiBonus4ofAKing.text = "50";
                            CancelInvoke("TimerEmpatofAkind"); // matikan timer four of a kind
                            FourOfKind.text = "4 OF A KIND"; // font winning kembali seperti awal
                            TombolCoinMinus.interactable = true; // tombol BetMinus aktif kembali
                            lanjutMasukHistori();
                            return;
                        }
                    } else {
                        // KALO CREDIT = 1, DAN BONUSNYA NOL. PAS DIJALANISN NILAIBONUSNYA JADI 1
                        if (bet01 == playjp7 && bet02 == playjp7 && bet03 == playjp7 && bet04 == playjp7) { // cek bet 1 2 3 4 = nilai bet
                            if (nb07 == 0) { // nilai master bonus sudah habis
                                NilaiBonus.gameObject.SetActive(false);
                                NilaiAKingOf4.text = System.Convert.ToString((jp7 - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                bMouse = "5";
                                TombolBetCollect.interactable = true;
                                if (!IsInvoking("TimerTakeCoinWin")) {
                                    InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                                }
                                // 0.016 s per credit is 62.5 credits per second, used with equal
                                // and unequal bets alike.
                                Invoke("TimerNilai", 0.016f); // 100C, 1c untuk 1.8 menit
                                return;
                            } 
                            else {
                                if (nbfkjp == 0) {
                                    NilaiBonus.gameObject.SetActive(true);
                                    NilaiBonus.text = System.Convert.ToString((nb07 - 1));
                                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                    Invoke("TimerNilai", 0.02f);
                                    return;
                                }
                                else {
                                    NilaiBonus4ofAKing.text = System.Convert.ToString((nbfkjp - 1));
                                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                    Invoke("TimerNilai", 0.02f);
                                    return;
                                }
                            }
                        } else {
                            if (nbfkjp == 0) { // nilai bonus four of a kind sudah habis
                                NilaiAKingOf4.text = System.Convert.ToString((jp7 - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                bMouse = "5";
                                TombolBetCollect.interactable = true;
                                if (!IsInvoking("TimerTakeCoinWin")) {
                                    InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                                }
                                Invoke("TimerNilai", 0.016f);
                                return;
                            }
                            else {
                                NilaiBonus4ofAKing.text = System.Convert.ToString((nbfkjp - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                Invoke("TimerNilai", 0.02f);
                                return;
                            }
                        }
                    }
                }
            }
            else if (iType == 6) { // 6 fullhouse
                int nfhb = int.Parse(NilaiBonusFullHouse.text); // nilai bonus fullhouse
                int nfh = int.Parse(NilaiFullHouse.text); // nilai fullhouse

                if (nfh == 0) { // nilai fullhouse sudah habis
                    if (bMouse != "7") {	  // >>>>> mengambil menang setelah fullhouse
                        WinMusic = false;
                        // Unlike types 7 to 10, this finish path does not reset the full-house
                        // bonus counter.
                        CancelInvoke("TimerFullHouse"); // matikan timer fullhouse
                        FullHouse.text = "FULLHOUSE"; // font winning kembali seperti awal
                        TombolCoinMinus.interactable = true; // tombol BetMinus aktif kembali
                        lanjutMasukHistori();
                        return;
                    }
                }
                else {
                    string NilaiAngkaFull;
                    // If Colok3 and TutupColok3 are both empty, only Colok1 and Colok2 are
                    // compared. Otherwise Colok3 is compared too.
                    if (Colok3 == "" && TutupColok3 == "") {
                        NilaiAngkaFull = AngkaFull.text; //PAIAN
                        // "10" is compared as "0", so it matches a Colok value held as "0".
                        if (NilaiAngkaFull == "10") {
                            NilaiAngkaFull = "0";
                        }
                        if (NilaiAngkaFull == Colok1 || NilaiAngkaFull == Colok2) {
                            // On a match, the full-house bonus drains first at 0.02 s per credit.
                            // Then the full-house counter pays, and only from that point is
                            // TimerTakeCoinWin started.
                            if (nfhb == 0) {
                                NilaiFullHouse.text = System.Convert.ToString((nfh - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                bMouse = "5";
                                TombolBetCollect.interactable = true;
                                if (!IsInvoking("TimerTakeCoinWin")) {
                                    InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                                }
                                Invoke("TimerNilai", 0.02f);
                                return;
                            } else {
                                NilaiBonusFullHouse.text = System.Convert.ToString((nfhb - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                Invoke("TimerNilai", 0.02f);
                                return;
                            }
                        } else {
                            // Without a match, the bonus counter is left as it is and
                            // TimerTakeCoinWin is not started from here. Only the full-house
                            // counter pays.
                            NilaiFullHouse.text = System.Convert.ToString((nfh - 1));
                            AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                            bMouse = "5";
                            TombolBetCollect.interactable = true;
                            Invoke("TimerNilai", 0.02f);
                            return;
                        }
                    }
                    else {
                        NilaiAngkaFull = AngkaFull.text; //PAIAN
                        if (NilaiAngkaFull == "10") {
                            NilaiAngkaFull = "0";
                        }
                        if (NilaiAngkaFull == Colok1 || NilaiAngkaFull == Colok2 || NilaiAngkaFull == Colok3) {
                            if (nfhb == 0) {
                                NilaiFullHouse.text = System.Convert.ToString((nfh - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                bMouse = "5";
                                TombolBetCollect.interactable = true;
                                if (!IsInvoking("TimerTakeCoinWin")) {
                                    InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                                }
                                Invoke("TimerNilai", 0.02f);
                                return;
                            } else {
                                NilaiBonusFullHouse.text = System.Convert.ToString((nfhb - 1));
                                AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                                Invoke("TimerNilai", 0.02f);
                                return;
                            }
                        } else {
                            NilaiFullHouse.text = System.Convert.ToString((nfh - 1));
                            AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                            bMouse = "5";
                            TombolBetCollect.interactable = true;
                            Invoke("TimerNilai", 0.02f);
                            return;
                        }
                    }
                }
            } else if (iType == 5) { // 5 flush
                int nf = int.Parse(NilaiFlush.text); // nilai flush

                if (nf == 0) { // nilai flush sudah habis
                    if (bMouse != "7") {	  // >>>>> mengambil menang setelah flush
                        WinMusic = false;
                        CancelInvoke("TimerFlush"); // matikan timer flush
                        Flush.text = "F L U S H"; // font winning kembali seperti awal
                        TombolCoinMinus.interactable = true; // tombol BetMinus aktif kembali
                        lanjutMasukHistori();
                        return;
                    }
                }
                else {
                    // Types 1 to 5 have a single counter paid at 0.02 s per credit; for example,
                    // 25 credits take at least 0.5 s. TimerTakeCoinWin is not started for these
                    // types. No return follows, but nothing after this if runs, so the chain
                    // behaves as if one did.
                    NilaiFlush.text = System.Convert.ToString((nf - 1));
                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                    bMouse = "5";
                    TombolBetCollect.interactable = true;
                    Invoke("TimerNilai", 0.02f);
                }
            } else if (iType == 4) { // 4 straight
                int nst = int.Parse(NilaiStraight.text); // nilai straight

                if (nst == 0) { // nilai straight sudah habis
                    if (bMouse != "7") {	  // >>>>> mengambil menang setelah straight
                        WinMusic = false;
                        CancelInvoke("TimerStraight"); // matikan timer straight
                        Straight.text = "STRAIGHT"; // font winning kembali seperti awal
                        TombolCoinMinus.interactable = true; // tombol BetMinus aktif kembali
                        lanjutMasukHistori();
                        return;
                    }
                }
                else {
                    NilaiStraight.text = System.Convert.ToString((nst - 1));
                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                    bMouse = "5";
                    TombolBetCollect.interactable = true;
                    Invoke("TimerNilai", 0.02f);
                }
            } else if (iType == 3) { // 3 3 ofakind
                int nak3 = int.Parse(NilaiAKingOf3.text); // nilai 3 of a kind

                if (nak3 == 0) { // nilai 3 of a king sudah habis
                    if (bMouse != "7") {	  // >>>>> mengambil menang setelah 3 of a king
                        WinMusic = false;
                        CancelInvoke("TimerTigaofAkind"); // matikan timer 3 of a king
                        ThreeOfKind.text = "3 OF A KIND"; // font winning kembali seperti awal
                        TombolCoinMinus.interactable = true; // tombol BetMinus aktif kembali
                        lanjutMasukHistori();
                        return;
                    }
                }
                else {
                    NilaiAKingOf3.text = System.Convert.ToString((nak3 - 1));
                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                    bMouse = "5";
                    TombolBetCollect.interactable = true;
                    Invoke("TimerNilai", 0.02f);
                }
            } else if (iType == 2) { // 2 pair
                int np2 = int.Parse(NilaiPair2.text); // nilai 2 pair

                if (np2 == 0) { // nilai 2 pair sudah habis
                    if (bMouse != "7") {	  // >>>>> mengambil menang setelah 2 pair
                        WinMusic = false;
                        CancelInvoke("TimerDuaPair"); // matikan timer 2 pair
                        TwoPairs.text = "2 PAIRS 10"; // font winning kembali seperti awal
                        TombolCoinMinus.interactable = true; // tombol BetMinus aktif kembali
                        lanjutMasukHistori();
                        return;
                    }
                }
                else {
                    NilaiPair2.text = System.Convert.ToString((np2 - 1));
                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                    bMouse = "5";
                    TombolBetCollect.interactable = true;
                    Invoke("TimerNilai", 0.02f);
                }
            } else if (iType == 1) { // 1 jackpair
                int nap = int.Parse(NilaiAcePair.text); // nilai ace pair

                if (nap == 0) { // nilai ace pair sudah habis
                    if (bMouse != "7") {	  // >>>>> mengambil menang setelah ace pair
                        WinMusic = false;
                        CancelInvoke("TimerAcePair"); // matikan timer ace pair
                        AcePair.text = "ACE PAIR"; // font ace pair kembali seperti awal
                        TombolCoinMinus.interactable = true; // tombol BetMinus aktif kembali
                        lanjutMasukHistori();
                        return;
                    }
                }
                else {
                    NilaiAcePair.text = System.Convert.ToString((nap - 1));
                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                    bMouse = "5";
                    TombolBetCollect.interactable = true;
                    Invoke("TimerNilai", 0.02f);
                }
            }
        } else {
            // Only types 7 to 10 are handled in the jackpot stage. For any other type nothing is
            // paid and no next tick is scheduled.
            string roomJP = Room.text;
            int iTypeJP = int.Parse(lbType);
            if (iTypeJP == 10) {
                int j10 = int.Parse(NilaiRoyalFlush.text); // nilai jp royal flush
                if (j10 == 0) {
                    CancelInvoke("TimerRoyalFlushJP");
                    BackgroundRoyalFlush.SetActive(true);
                    // Switching to "B" hands the next tick to the branch above. That branch finds
                    // this counter at 0, resets the hand's label, bonus counter and timer, and
                    // records history. So the 0.02 s call here is one extra tick that pays
                    // nothing.
                    lbKodeJP = "B";
                    Invoke("TimerNilai", 0.02f);
                    return;
                }
                else {
                    NilaiRoyalFlush.text = System.Convert.ToString((j10 - 1));
                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                    // "8" is set while the jackpot stage pays, and "5" is set by the stages in the
                    // "B" branch. The finish check only holds back on "7", so both values let the
                    // count-out end normally.
                    bMouse = "8";
                    TombolBetCollect.interactable = true;
                    if (!IsInvoking("TimerTakeCoinWin")) {
                        InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                    }
                    if (roomJP == "10c") {
                        // Same delays as the "B" stage's payout counter for this hand and room, so
                        // the jackpot counter pays at the same rate. Every room other than 10c and
                        // 20c uses the last delay.
                        Invoke("TimerNilai", 0.014703f); // 10C, 1c untuk 24 menit
                    }
                    else if (roomJP == "20c") {
                        Invoke("TimerNilai", 0.005881f); // 20C, 1c untuk 60 menit
                    }
                    else {
                        Invoke("TimerNilai", 0.0006125f); // 100C, 1c untuk 0,39 menit
                    }    
                    return;
                }
            }
            // A plain if is enough here because the type-10 block returns on every path.
            if (iTypeJP == 9) {
                int jp9 = int.Parse(NilaiAKingOf5.text); // nilai jp lima of a kind
                if (jp9 == 0) {
                    CancelInvoke("TimerLimaofAkindJP");
                    BackgroundFiveOfKind.SetActive(true);
                    lbKodeJP = "B";
                    Invoke("TimerNilai", 0.02f);
                    return;
                }
                else {
                    NilaiAKingOf5.text = System.Convert.ToString((jp9 - 1));
                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                    bMouse = "8";
                    TombolBetCollect.interactable = true;
                    if (!IsInvoking("TimerTakeCoinWin")) {
                        InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                    }
                    if (roomJP == "10c") {
                        Invoke("TimerNilai", 0.026294f); // 10C, 1c untuk 13.6 menit
                    }
                    else if (roomJP == "20c") {
                        Invoke("TimerNilai", 0.010517f); // 20C, 1c untuk 34 menit
                    }
                    else {
                        Invoke("TimerNilai", 0.0028f); // 100C, 1c untuk 9 menit
                    }    
                    return;
                }
            }
            else if (iTypeJP == 8) {
                int jp8 = int.Parse(NilaiStraightFlush.text); // nilai jp straight flush
                if (jp8 == 0) {
                    CancelInvoke("TimerSTRFlushJP");
                    BackgroundStraightFlush.SetActive(true);
                    lbKodeJP = "B";
                    Invoke("TimerNilai", 0.02f);
                    return;
                }
                else {
                    NilaiStraightFlush.text = System.Convert.ToString((jp8 - 1));
                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                    bMouse = "8";
                    TombolBetCollect.interactable = true;
                    if (!IsInvoking("TimerTakeCoinWin")) {
                        InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                    }
                    if (roomJP == "10c") {
                        Invoke("TimerNilai", 0.036914f); // 10C, 1c untuk 9.7 menit
                    }
                    else if (roomJP == "20c") {
                        Invoke("TimerNilai", 0.014765f); // 20C, 1c untuk 24.3 menit
                    }
                    else {
                        Invoke("TimerNilai", 0.0047f); // 100C, 1c untuk 3.8 menit
                    }    
                    return;
                }
            } else if (iTypeJP == 7) {
                int jp7 = int.Parse(NilaiAKingOf4.text); // nilai jp four of a kind
                if (jp7 == 0) {
                    CancelInvoke("TimerEmpatofAkindJP");
                    BackgroundFourOfKind.SetActive(true);
                    lbKodeJP = "B";
                    Invoke("TimerNilai", 0.02f);
                    return;
                }
                else {
                    NilaiAKingOf4.text = System.Convert.ToString((jp7 - 1));
                    AngkaCredit.text = System.Convert.ToString((NilaiCredit + 1));
                    bMouse = "8";
                    TombolBetCollect.interactable = true;
                    if (!IsInvoking("TimerTakeCoinWin")) {
                        InvokeRepeating("TimerTakeCoinWin", 0f, 0.25f);
                    }
                    if (roomJP == "10c") {
                        Invoke("TimerNilai", 0.087581f); // 10C, 1c untuk 2.9 menit
                    }
                    else if (roomJP == "20c") {
                        Invoke("TimerNilai", 0.035032f); // 20C, 1c untuk 7.6 menit
                    }
                    else {
                        Invoke("TimerNilai", 0.016f); // 100C, 1c untuk 1.8 menit
                    }    
                    return;
                }
            }
        }
    }
}
