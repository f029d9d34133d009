/*
 * Talks to the server about the coming hand and readies that hand for dealing. KirimData posts the
 * finished round's state and reads a '>'-separated reply. A KARTU or KIRIMAN reply stores the hand
 * text in eData and a percentage in DataGlobal. lanjutBacaDariServer then cuts seven two-character
 * cards from eData and, when eData has four space-separated parts, runs the duplicate scan. A
 * duplicate sends step() for a replacement hand, which loops back through AcakKartu; otherwise
 * pairs sharing a second character fill the Colok and TutupColok slots and TimerRefresh is
 * scheduled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using TMPro;
using UnityEngine.SceneManagement;

public partial class MenuPanel : MonoBehaviour
{
    IEnumerator KirimData(int menang, int bet)
    {
        // NilaiCredit and Kali are shared fields that other methods also change, so they are
        // refreshed here. The credit field sent is credit times Kali: 40 credit at Kali 25 goes as
        // 1000.
        NilaiCredit = int.Parse(AngkaCredit.text);
        Kali = int.Parse(lbKali);

        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        // The table number is parsed and printed again, so '07' is sent as '7'. A non-numeric Meja
        // text throws FormatException before anything is sent.
        form.AddField("meja", AESEncrypt.Encrypt(System.Convert.ToString(int.Parse(Meja.text))));
        form.AddField("ipuser", AESEncrypt.Encrypt(IPManager.GetIpv4()));
        form.AddField("bnsroyal", AESEncrypt.Encrypt(NilaiBonusRoyalFlush.text));
        form.AddField("bns5", AESEncrypt.Encrypt(NilaiBonus5ofAKing.text));
        form.AddField("bnsstr", AESEncrypt.Encrypt(NilaiBonusStraightFlush.text));
        form.AddField("bns4", AESEncrypt.Encrypt(NilaiBonus4ofAKing.text));
        form.AddField("room", AESEncrypt.Encrypt(Room.text));
        form.AddField("deposit", AESEncrypt.Encrypt(AngkaDeposit.text));
        form.AddField("cashback", AESEncrypt.Encrypt(AngkaCashback.text));
        form.AddField("credit", AESEncrypt.Encrypt(System.Convert.ToString(NilaiCredit * Kali)));
        form.AddField("colok", AESEncrypt.Encrypt(AngkaFull.text));
        form.AddField("kartu", AESEncrypt.Encrypt(PilihGame));
        form.AddField("port", AESEncrypt.Encrypt(Port));
        // menang and bet come from the caller, so every retry resends the same numbers for the
        // same round.
        form.AddField("win", AESEncrypt.Encrypt(menang.ToString()));
        form.AddField("bet", AESEncrypt.Encrypt(bet.ToString()));

        using UnityWebRequest www = UnityWebRequest.Post(DataStatic.Refresh, form);
        yield return www.SendWebRequest();
        if (www.result != UnityWebRequest.Result.Success)
        {
            // The report is sent again until the server answers it with the next hand.
            yield return new WaitForSeconds(1f);
            StartCoroutine(KirimData(menang, bet));
            yield break;
        }
        // The decoded reply is split on '>' and read by position. A KARTU reply needs at least 3
        // parts and a KIRIMAN reply at least 4, or the indexing throws.
        string[] c = AESEncrypt.Decrypt(www.downloadHandler.text).Split('>');
        // Any other first part leaves eData and the table as they were, and the coroutine simply
        // ends.
        if (c[0] == "KARTU")
        {
            // eScan returns to '0' for the new hand. The reveal methods set it to '1' once every
            // card is shown.
            eScan = "0";
            eData = c[1];
            DataGlobal.instance.Presentase = c[2];
            AcakKartu();
        }
        else if (c[0] == "KIRIMAN")
        {
            eData = c[1];
            // Only these combination codes are kept. Any other code becomes 'B', the same value
            // AcakKartu sets for a KARTU reply.
            if (c[2] == "J4K" || c[2] == "JSTRF" || c[2] == "J5K" || c[2] == "JRF" || c[2] == "RF+4K" || c[2] == "5K1J" || c[2] == "5K+4K" || c[2] == "STRF+4K" || c[2] == "4K+4K")
            {
                lbKodeJP = c[2];
            }
            else
            {
                lbKodeJP = "B";
            }
            DataGlobal.instance.Presentase = c[3];
            lanjutBacaDariServer();
        }
        yield return null;
    }

    /// <summary>
    /// Cuts eData's first 14 characters into seven two-character cards, so eData shorter than 14
    /// characters makes Substring throw. For example, eData starting 'cAd2' gives bSatu 'cA' and
    /// bDua 'd2'.
    /// </summary>
    void lanjutBacaDariServer()
    {
        bSatu = eData.Substring(0, 2);
        bDua = eData.Substring(2, 2);
        bTiga = eData.Substring(4, 2);
        bEmpat = eData.Substring(6, 2);
        bLima = eData.Substring(8, 2);
        bEnam = eData.Substring(10, 2);
        bTujuh = eData.Substring(12, 2);

        // The count of space-separated parts decides the path. Four parts go through the duplicate
        // scan, and any other count goes straight to TimerRefresh.
        ptgKartu = eData.Split(' ');
        // All six slots are cleared first, so only pairs from this hand fill them.
        Colok1 = "";
        Colok2 = "";
        Colok3 = "";
        TutupColok1 = "";
        TutupColok2 = "";
        TutupColok3 = "";

        if (ptgKartu.Length == 4)
        {
            scanKembarlanjutBacaDariServer();
        }
        else
        {
            // Invoke finds TimerRefresh by its name string. A rename is not checked by the
            // compiler, so the string must be kept in step with the method name.
            Invoke("TimerRefresh", 0.25f);
        }
    }

    /// <summary>
    /// Asks the server for another hand in place of the coming one: a hand with a duplicate card, or
    /// a colok change onto the coming full house.
    /// </summary>
    IEnumerator step()
    {
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Username.text));
        form.AddField("meja", AESEncrypt.Encrypt(System.Convert.ToString(int.Parse(Meja.text))));

        UnityWebRequest www = UnityWebRequest.Post(DataStatic.GantiKartu, form);
        yield return www.SendWebRequest();
        // A failed request is repeated once a second until one succeeds, the same as in KirimData.
        if (www.result != UnityWebRequest.Result.Success)
        {
            yield return new WaitForSeconds(1f);
            StartCoroutine(step());
            yield break;
        }
        // The reply is read as c[1] for the hand and c[2] for the percentage, without looking at
        // c[0]. It needs at least 3 parts.
        string[] c = AESEncrypt.Decrypt(www.downloadHandler.text).Split('>');
        eData = c[1];
        DataGlobal.instance.Presentase = c[2];
        // AcakKartu sets lbKodeJP to 'B' and rescans the new hand. A replacement that again holds
        // a duplicate therefore calls step() once more.
        AcakKartu();
    }

    /// <summary>
    /// The dealing that play() holds back after a colok change, until step() has brought the new
    /// hand and the change is settled.
    /// </summary>
    IEnumerator step2()
    {
        // The loop ends only when lbGantiColok is changed from 'YA' elsewhere. Until then it
        // checks once per frame and dealing stays on hold.
        while (lbGantiColok == "YA")
        {
            yield return null;
        }
        TombolColok.interactable = false;
        // This is the same start as play()'s direct path: the colok button is locked, then
        // Kartu123 runs every KecepatanBukaanKartu seconds, starting now.
        InvokeRepeating("Kartu123", 0, KecepatanBukaanKartu);
    }

    /// <summary>
    /// Takes the hand a KARTU reply brought, which carries no jackpot code, and readies the table
    /// for the next round.
    /// </summary>
    void AcakKartu()
    {
        lbKodeJP = "B";
        lanjutBacaDariServer();
    }

    /// <summary>
    /// Compares every pair of the seven cards as whole two-character strings, 21 comparisons in a
    /// fixed order. The first match starts step() and skips everything else, so this path never
    /// schedules TimerRefresh itself; the replacement hand's pass through lanjutBacaDariServer
    /// does.
    /// </summary>
    void scanKembarlanjutBacaDariServer()
    {
        if (bSatu == bDua)
        {
            StartCoroutine(step());
        }
        else if (bSatu == bTiga)
        {
            StartCoroutine(step());
        }
        else if (bSatu == bEmpat)
        {
            StartCoroutine(step());
        }
        else if (bSatu == bLima)
        {
            StartCoroutine(step());
        }
        else if (bSatu == bEnam)
        {
            StartCoroutine(step());
        }
        else if (bSatu == bTujuh)
        {
            StartCoroutine(step());
        }
        else if (bDua == bTiga)
        {
            StartCoroutine(step());
        }
        else if (bDua == bEmpat)
        {
            StartCoroutine(step());
        }
        else if (bDua == bLima)
        {
            StartCoroutine(step());
        }
        else if (bDua == bEnam)
        {
            StartCoroutine(step());
        }
        else if (bDua == bTujuh)
        {
            StartCoroutine(step());
        }
        else if (bTiga == bEmpat)
        {
            StartCoroutine(step());
        }
        else if (bTiga == bLima)
        {
            StartCoroutine(step());
        }
        else if (bTiga == bEnam)
        {
            StartCoroutine(step());
        }
        else if (bTiga == bTujuh)
        {
            StartCoroutine(step());
        }
        else if (bEmpat == bLima)
        {
            StartCoroutine(step());
        }
        else if (bEmpat == bEnam)
        {
            StartCoroutine(step());
        }
        else if (bEmpat == bTujuh)
        {
            StartCoroutine(step());
        }
        else if (bLima == bEnam)
        {
            StartCoroutine(step());
        }
        else if (bLima == bTujuh)
        {
            StartCoroutine(step());
        }
        else if (bEnam == bTujuh)
        {
            StartCoroutine(step());
        }
        else
        {
            // C1 to C7 mark cards already used in a pair, so no card is paired twice. The pairs
            // are tried in the order 1-2, 1-3 … 6-7, and an earlier pair wins over a later one.
            bool C1 = false;
            bool C2 = false;
            bool C3 = false;
            bool C4 = false;
            bool C5 = false;
            bool C6 = false;
            bool C7 = false;

            // Only the second character is compared, the one TampilKartu reads as A, J, Q, K or a
            // digit. Example: 'c5', 'h5', 'd5' in slots 1, 2 and 3 give one pair, Colok1 '5' and
            // TutupColok1 '12'. Card 3 then matches only cards already marked, so it is left out.
            if (bSatu.Substring(1, 1) == bDua.Substring(1, 1) && !C1 && !C2)
            {
                // Each pair takes the first empty Colok slot for its shared character and the
                // first empty TutupColok slot for its two positions written as digits. Seven cards
                // with no card reused make at most three pairs, so the three slots always suffice.
                if (Colok1 == "") { Colok1 = bSatu.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bSatu.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bSatu.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "12"; } else if (TutupColok2 == "") { TutupColok2 = "12"; } else if (TutupColok3 == "") { TutupColok3 = "12"; }
                C1 = true;
                C2 = true;
            }
            if (bSatu.Substring(1, 1) == bTiga.Substring(1, 1) && !C1 && !C3)
            {
                if (Colok1 == "") { Colok1 = bSatu.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bSatu.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bSatu.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "13"; } else if (TutupColok2 == "") { TutupColok2 = "13"; } else if (TutupColok3 == "") { TutupColok3 = "13"; }
                C1 = true;
                C3 = true;
            }
            if (bSatu.Substring(1, 1) == bEmpat.Substring(1, 1) && !C1 && !C4)
            {
                if (Colok1 == "") { Colok1 = bSatu.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bSatu.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bSatu.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "14"; } else if (TutupColok2 == "") { TutupColok2 = "14"; } else if (TutupColok3 == "") { TutupColok3 = "14"; }
                C1 = true;
                C4 = true;
            }
            if (bSatu.Substring(1, 1) == bLima.Substring(1, 1) && !C1 && !C5)
            {
                if (Colok1 == "") { Colok1 = bSatu.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bSatu.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bSatu.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "15"; } else if (TutupColok2 == "") { TutupColok2 = "15"; } else if (TutupColok3 == "") { TutupColok3 = "15"; }
                C1 = true;
                C5 = true;
            }
            if (bSatu.Substring(1, 1) == bEnam.Substring(1, 1) && !C1 && !C6)
            {
                if (Colok1 == "") { Colok1 = bSatu.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bSatu.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bSatu.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "16"; } else if (TutupColok2 == "") { TutupColok2 = "16"; } else if (TutupColok3 == "") { TutupColok3 = "16"; }
                C1 = true;
                C6 = true;
            }
            if (bSatu.Substring(1, 1) == bTujuh.Substring(1, 1) && !C1 && !C7)
            {
                if (Colok1 == "") { Colok1 = bSatu.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bSatu.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bSatu.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "17"; } else if (TutupColok2 == "") { TutupColok2 = "17"; } else if (TutupColok3 == "") { TutupColok3 = "17"; }
                C1 = true;
                C7 = true;
            }
            if (bDua.Substring(1, 1) == bTiga.Substring(1, 1) && !C2 && !C3)
            {
                if (Colok1 == "") { Colok1 = bDua.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bDua.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bDua.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "23"; } else if (TutupColok2 == "") { TutupColok2 = "23"; } else if (TutupColok3 == "") { TutupColok3 = "23"; }
                C2 = true;
                C3 = true;
            }
            if (bDua.Substring(1, 1) == bEmpat.Substring(1, 1) && !C2 && !C4)
            {
                if (Colok1 == "") { Colok1 = bDua.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bDua.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bDua.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "24"; } else if (TutupColok2 == "") { TutupColok2 = "24"; } else if (TutupColok3 == "") { TutupColok3 = "24"; }
                C2 = true;
                C4 = true;
            }
            if (bDua.Substring(1, 1) == bLima.Substring(1, 1) && !C2 && !C5)
            {
                if (Colok1 == "") { Colok1 = bDua.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bDua.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bDua.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "25"; } else if (TutupColok2 == "") { TutupColok2 = "25"; } else if (TutupColok3 == "") { TutupColok3 = "25"; }
                C2 = true;
                C5 = true;
            }
            if (bDua.Substring(1, 1) == bEnam.Substring(1, 1) && !C2 && !C6)
            {
                if (Colok1 == "") { Colok1 = bDua.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bDua.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bDua.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "26"; } else if (TutupColok2 == "") { TutupColok2 = "26"; } else if (TutupColok3 == "") { TutupColok3 = "26"; }
                C2 = true;
                C6 = true;
            }
            if (bDua.Substring(1, 1) == bTujuh.Substring(1, 1) && !C2 && !C7)
            {
                if (Colok1 == "") { Colok1 = bDua.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bDua.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bDua.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "27"; } else if (TutupColok2 == "") { TutupColok2 = "27"; } else if (TutupColok3 == "") { TutupColok3 = "27"; }
                C2 = true;
                C7 = true;
            }
            if (bTiga.Substring(1, 1) == bEmpat.Substring(1, 1) && !C3 && !C4)
            {
                if (Colok1 == "") { Colok1 = bTiga.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bTiga.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bTiga.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "34"; } else if (TutupColok2 == "") { TutupColok2 = "34"; } else if (TutupColok3 == "") { TutupColok3 = "34"; }
                C3 = true;
                C4 = true;
            }
            if (bTiga.Substring(1, 1) == bLima.Substring(1, 1) && !C3 && !C5)
            {
                if (Colok1 == "") { Colok1 = bTiga.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bTiga.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bTiga.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "35"; } else if (TutupColok2 == "") { TutupColok2 = "35"; } else if (TutupColok3 == "") { TutupColok3 = "35"; }
                C3 = true;
                C5 = true;
            }
            if (bTiga.Substring(1, 1) == bEnam.Substring(1, 1) && !C3 && !C6)
            {
                if (Colok1 == "") { Colok1 = bTiga.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bTiga.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bTiga.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "36"; } else if (TutupColok2 == "") { TutupColok2 = "36"; } else if (TutupColok3 == "") { TutupColok3 = "36"; }
                C3 = true;
                C6 = true;
            }
            if (bTiga.Substring(1, 1) == bTujuh.Substring(1, 1) && !C3 && !C7)
            {
                if (Colok1 == "") { Colok1 = bTiga.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bTiga.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bTiga.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "37"; } else if (TutupColok2 == "") { TutupColok2 = "37"; } else if (TutupColok3 == "") { TutupColok3 = "37"; }
                C3 = true;
                C7 = true;
            }
            if (bEmpat.Substring(1, 1) == bLima.Substring(1, 1) && !C4 && !C5)
            {
                if (Colok1 == "") { Colok1 = bEmpat.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bEmpat.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bEmpat.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "45"; } else if (TutupColok2 == "") { TutupColok2 = "45"; } else if (TutupColok3 == "") { TutupColok3 = "45"; }
                C4 = true;
                C5 = true;
            }
            if (bEmpat.Substring(1, 1) == bEnam.Substring(1, 1) && !C4 && !C6)
            {
                if (Colok1 == "") { Colok1 = bEmpat.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bEmpat.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bEmpat.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "46"; } else if (TutupColok2 == "") { TutupColok2 = "46"; } else if (TutupColok3 == "") { TutupColok3 = "46"; }
                C4 = true;
                C6 = true;
            }
            if (bEmpat.Substring(1, 1) == bTujuh.Substring(1, 1) && !C4 && !C7)
            {
                if (Colok1 == "") { Colok1 = bEmpat.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bEmpat.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bEmpat.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "47"; } else if (TutupColok2 == "") { TutupColok2 = "47"; } else if (TutupColok3 == "") { TutupColok3 = "47"; }
                C4 = true;
                C7 = true;
            }
            if (bLima.Substring(1, 1) == bEnam.Substring(1, 1) && !C5 && !C6)
            {
                if (Colok1 == "") { Colok1 = bLima.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bLima.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bLima.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "56"; } else if (TutupColok2 == "") { TutupColok2 = "56"; } else if (TutupColok3 == "") { TutupColok3 = "56"; }
                C5 = true;
                C6 = true;
            }
            if (bLima.Substring(1, 1) == bTujuh.Substring(1, 1) && !C5 && !C7)
            {
                if (Colok1 == "") { Colok1 = bLima.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bLima.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bLima.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "57"; } else if (TutupColok2 == "") { TutupColok2 = "57"; } else if (TutupColok3 == "") { TutupColok3 = "57"; }
                C5 = true;
                C7 = true;
            }
            if (bEnam.Substring(1, 1) == bTujuh.Substring(1, 1) && !C7 && !C6)
            {
                if (Colok1 == "") { Colok1 = bEnam.Substring(1, 1); } else if (Colok2 == "") { Colok2 = bEnam.Substring(1, 1); } else if (Colok3 == "") { Colok3 = bEnam.Substring(1, 1); }
                if (TutupColok1 == "") { TutupColok1 = "67"; } else if (TutupColok2 == "") { TutupColok2 = "67"; } else if (TutupColok3 == "") { TutupColok3 = "67"; }
                C7 = true;
                C6 = true;
            }
            // TimerRefresh runs 0.25 s later whatever the scan found. A hand with no pairs leaves
            // all six slots empty.
            Invoke("TimerRefresh", 0.25f);
        }
    }
}
