/*
 * Handles a player choosing a table from the table list and switches the play screen over to it.
 * SelectMeja checks the shown deposit and credit. The MasukMeja coroutine then posts the encrypted
 * user and table and decodes the '>'-separated reply. If the table is free, it copies the reply's
 * payouts, bonuses and line data into the shared MenuPanel and DataGlobal singletons. It then
 * registers the player with the room type through MasukTipe and posts the full table state through
 * masukKartuCoroutine, both of which read values that must already be stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System;
using TMPro;

public class TableDetail : MonoBehaviour
{   
    public Text meja;
    public Text username;
    public Text royalflush;
    public Text fiveking;
    public Text strflush;
    public Text fourking;
    public Text history;
    string PilihanMeja = "";
    /// <summary>
    /// Entry point for the table button. Both checks parse label text with int.Parse, so a blank or
    /// non-numeric deposit or credit label throws instead of showing a popup.
    /// </summary>
    public void SelectMeja(){ //button meja di panel login meja 

        if(int.Parse(MenuPanel.instance.AngkaDeposit.text) == 0){ // klo deposit 0 tidak boleh masuk meja
            PeringatanPlay.instance.PopupText("DEPOSIT TIDAK CUKUP\nSILAHKAN ISI DEPOSIT TERLEBIH DAHULU"); // munculin pesan error
            return; //di return, gk jalanin yg dibawah
        }else if(int.Parse(MenuPanel.instance.AngkaCredit.text) > 0){
            PeringatanPlay.instance.PopupText("TIDAK BISA MASUK MEJA\nSILAHKAN 0 KREDIT TERLEBIH DAHULU"); // munculin pesan error
            return;//di return, gk jalanin yg dibawah
        }
        PilihMeja();
    }

    /// <summary>
    /// Starts the join request without the deposit and credit checks done in SelectMeja.
    /// </summary>
    public void PilihMeja(){
        StartCoroutine(MasukMeja()); //gk keluar meja, langsung masuk meja pilihan player
    }

    /// <summary>
    /// Opens the history only when the history label's length is not 45 characters. It passes the
    /// table number parsed from the meja label, so that label must hold digits.
    /// </summary>
    public void SelectHistory(){
        if(history.text.Length != 45){
            HistoryDetail.instance.ActivateWindow();
            HistoryDetail.instance.OpenHistory(int.Parse(meja.text));
        }
    }

    /// <summary>
    /// Asks the server to seat the player at this row's table. The reply is one string of encrypted
    /// fields separated by '&gt;', read by position below.
    /// </summary>
    private IEnumerator MasukMeja(){
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(MenuPanel.instance.Username.text));
        form.AddField("meja", AESEncrypt.Encrypt(meja.text));
        using UnityWebRequest www = UnityWebRequest.Post(DataStatic.MasukMeja, form); //post button meja di panel meja
        yield return www.SendWebRequest();
        // Any transport or HTTP error ends here with a retry message, leaving the current table
        // and screen unchanged.
        if(www.result != UnityWebRequest.Result.Success){ //request gagal, tidak ada data meja
            PeringatanPlay.instance.PopupText("GAGAL MASUK MEJA\nSILAHKAN COBA LAGI");
            yield break;
        }
        // Index 0 is the table number, 1 is non-empty when the table is taken, 2 is colok, 3 to 6
        // are bonus values, 7 to 13 are line values, 14 is packed line data and 15 is the
        // percentage. A reply with fewer than 16 parts throws IndexOutOfRangeException further
        // down.
        string[] D = www.downloadHandler.text.Split(new[] { ">" }, StringSplitOptions.None);

        // When the table is taken, nothing is changed and the player is shown the table number
        // from the first field.
        if(AESEncrypt.Decrypt(D[1]) != ""){ //kalo nama meja gk kosong
            PeringatanPlay.instance.PopupText("MEJA " + AESEncrypt.Decrypt(D[0]) + " SEDANG DIPAKAI" + "\nSILAHKAN PILIH MEJA LAIN"); //munculin window peringatan (for show only, diembed di script window peringatan play)
        }else{

        // Pads the table number to three digits for display: "7" becomes "007", "42" becomes "042"
        // and "123" stays "123".
        if(int.Parse(AESEncrypt.Decrypt(D[0])) < 10){ //tulis meja angka jadi 3 digit
            PilihanMeja = "00" + AESEncrypt.Decrypt(D[0]);
        }else if(int.Parse(AESEncrypt.Decrypt(D[0])) > 9 && int.Parse(AESEncrypt.Decrypt(D[0])) < 100){
            PilihanMeja = "0" + AESEncrypt.Decrypt(D[0]);
        }else{
            PilihanMeja = AESEncrypt.Decrypt(D[0]);
        }
            

        // An empty label means the player is not yet at any table. Otherwise this is a move, and
        // the message must read the old number before it is overwritten below.
        if (MenuPanel.instance.Meja.text == "") //klo masuk meja
        {
            MenuPanel.instance.Meja.gameObject.SetActive(true); //munculin meja
        }
        else //klo pindah meja
        {
            PeringatanPlay.instance.PopupText("ANDA TELAH MENINGGALKAN MEJA " + MenuPanel.instance.Meja.text + "\nDAN PINDAH KE MEJA " + PilihanMeja); //munculin window peringatan pindah meja (for show only, diembed di script window peringatan play)
        }

            MenuPanel.instance.Meja.text = PilihanMeja; //value meja diparse dari response
            // The room chosen before this request becomes the active room and is shown in the Room
            // label.
            DataGlobal.instance.RoomTable = DataGlobal.instance.RoomTableSelected; //variabel dari inputan player, diisi di method masukkeplayroom
            MenuPanel.instance.Room.text = DataGlobal.instance.RoomTableSelected;
            // Calls the three-argument overload, not this coroutine, and it starts the room-type
            // post. That request is not awaited, so it may finish after the steps below.
            MasukMeja(MenuPanel.instance.Username.text, MenuPanel.instance.Meja.text, DataGlobal.instance.RoomTableSelected); //panggil method post tambah player ke meja
            
            MenuPanel.instance.AngkaFull.gameObject.SetActive(true);
            MenuPanel.instance.AngkaFull.text = AESEncrypt.Decrypt(D[2]); //colok

            MenuPanel.instance.NilaiBonusRoyalFlush.gameObject.SetActive(true);
            MenuPanel.instance.NilaiBonusRoyalFlush.text = AESEncrypt.Decrypt(D[3]); //royalflush

            MenuPanel.instance.NilaiBonus5ofAKing.gameObject.SetActive(true);
            MenuPanel.instance.NilaiBonus5ofAKing.text = AESEncrypt.Decrypt(D[4]); //ofakind

            MenuPanel.instance.NilaiBonusStraightFlush.gameObject.SetActive(true);
            MenuPanel.instance.NilaiBonusStraightFlush.text = AESEncrypt.Decrypt(D[5]); //straightflush

            MenuPanel.instance.NilaiBonus4ofAKing.gameObject.SetActive(true);
            MenuPanel.instance.NilaiBonus4ofAKing.text = AESEncrypt.Decrypt(D[6]); //fourofakind

            MenuPanel.instance.NilaiBonusFullHouse.gameObject.SetActive(true);
            // The seven line values are kept as strings and later sent joined, in this order, as
            // the "bet" field of masukKartuCoroutine.
            MenuPanel.instance.lSatu = AESEncrypt.Decrypt(D[7]); //fullhouse
            MenuPanel.instance.lDua = AESEncrypt.Decrypt(D[8]); //flush
            MenuPanel.instance.lTiga = AESEncrypt.Decrypt(D[9]); //straight
            MenuPanel.instance.lEmpat = AESEncrypt.Decrypt(D[10]); //three of kind
            MenuPanel.instance.lLima = AESEncrypt.Decrypt(D[11]); //pair2
            MenuPanel.instance.lEnam = AESEncrypt.Decrypt(D[12]); //acepair
            MenuPanel.instance.lTujuh = AESEncrypt.Decrypt(D[13]); // nilai panjang line meja yg diparse 

            // Field 14 is cut into seven two-character pieces, so it must be at least 14
            // characters long or Substring throws. For "01020304050607", bSatu is "01" and bTujuh
            // is "07". The whole string is kept in eData and sent as "data".
            string newData = AESEncrypt.Decrypt(D[14]);
            MenuPanel.instance.eData = newData;
            MenuPanel.instance.bSatu = newData.Substring(0, 2);
            MenuPanel.instance.bDua = newData.Substring(2, 2);
            MenuPanel.instance.bTiga = newData.Substring(4, 2);
            MenuPanel.instance.bEmpat = newData.Substring(6, 2);
            MenuPanel.instance.bLima = newData.Substring(8, 2);
            MenuPanel.instance.bEnam = newData.Substring(10, 2);
            MenuPanel.instance.bTujuh = newData.Substring(12, 2);

            DataGlobal.instance.Presentase = AESEncrypt.Decrypt(D[15]); // presentase balik


            // Hides the starting menu and swaps in the play background at index 1, then shows the
            // play controls.
            MenuPanel.instance.MenuAwal.gameObject.SetActive(false);
            MenuPanel.instance.BackgroundPlay.GetComponent<Image>().sprite = MenuPanel.instance.gambarBackgroundPlay[1];

            MenuPanel.instance.Full.gameObject.SetActive(true);
            MenuPanel.instance.Credit.gameObject.SetActive(true);
            MenuPanel.instance.AngkaCredit.gameObject.SetActive(true);
            MenuPanel.instance.Bet.gameObject.SetActive(true);
            MenuPanel.instance.BetSatu.gameObject.SetActive(true);
            MenuPanel.instance.M1.gameObject.SetActive(true);
            MenuPanel.instance.M2.gameObject.SetActive(true);
            MenuPanel.instance.X.gameObject.SetActive(true);
            MenuPanel.instance.Dua.gameObject.SetActive(true); //Visual x2, x5, x10, x20 di window play
            MenuPanel.instance.RoyalFlush.gameObject.SetActive(true);
            MenuPanel.instance.FiveOfKind.gameObject.SetActive(true);
            MenuPanel.instance.StraightFlush.gameObject.SetActive(true);
            MenuPanel.instance.FourOfKind.gameObject.SetActive(true);
            MenuPanel.instance.FullHouse.gameObject.SetActive(true); //Visual royalflush, 5ofakind, strflush, 4ofakind, fullhouse di window adjusment setting dan win
            MenuPanel.instance.Flush.gameObject.SetActive(true);
            MenuPanel.instance.Straight.gameObject.SetActive(true);
            MenuPanel.instance.ThreeOfKind.gameObject.SetActive(true);
            MenuPanel.instance.TwoPairs.gameObject.SetActive(true);
            MenuPanel.instance.AcePair.gameObject.SetActive(true); //Visual flus, straight, 3ofakind, 2pair, acepair di window adjusment setting dan win                                         
            MenuPanel.instance.NilaiRoyalFlush.gameObject.SetActive(true);
            MenuPanel.instance.NilaiAKingOf5.gameObject.SetActive(true);
            MenuPanel.instance.NilaiStraightFlush.gameObject.SetActive(true);
            MenuPanel.instance.NilaiAKingOf4.gameObject.SetActive(true);
            MenuPanel.instance.NilaiFullHouse.gameObject.SetActive(true); //Visual nilai royalflush, 5ofakind, strflush, 4ofakind, fullhouse di window play
            MenuPanel.instance.NilaiFlush.gameObject.SetActive(true);
            MenuPanel.instance.NilaiStraight.gameObject.SetActive(true);
            MenuPanel.instance.NilaiAKingOf3.gameObject.SetActive(true);
            MenuPanel.instance.NilaiPair2.gameObject.SetActive(true);
            MenuPanel.instance.NilaiAcePair.gameObject.SetActive(true);
            MenuPanel.instance.TombolColok.gameObject.SetActive(true);
            MenuPanel.instance.TombolCoinPlus.gameObject.SetActive(true);
            MenuPanel.instance.TombolCoinMinus.gameObject.SetActive(true);
            // The coin minus, bet collect, deal and big-small buttons are shown but start
            // disabled, with the bet and deal images set to the sprites at indexes 3 and 1.
            MenuPanel.instance.TombolCoinMinus.interactable = false;
            MenuPanel.instance.ImageTombolBet.sprite = MenuPanel.instance.ImageTombolBetSprites[3];
            MenuPanel.instance.TombolBetCollect.gameObject.SetActive(true);
            MenuPanel.instance.TombolBetCollect.interactable = false;
            MenuPanel.instance.ImageTombolDeal.sprite = MenuPanel.instance.GambarTombolDeal[1];
            MenuPanel.instance.TombolDeal.gameObject.SetActive(true);
            MenuPanel.instance.TombolDeal.interactable = false;
            MenuPanel.instance.TombolBigSmall.gameObject.SetActive(true);
            MenuPanel.instance.TombolBigSmall.interactable = false;
            MenuPanel.instance.TombolHome.gameObject.SetActive(true);
            MenuPanel.instance.TombolMenu.gameObject.SetActive(true);
            MenuPanel.instance.Meja.gameObject.SetActive(true);
            MenuPanel.instance.Room.gameObject.SetActive(true);
            MenuPanel.instance.BackgroundLogoPlay.gameObject.SetActive(true);
            // FlashAktif is raised before KartuFlashStart runs. The following post must come after
            // every assignment above, because it reads all the labels and fields they filled.
            MenuPanel.instance.FlashAktif = true;
            MenuPanel.instance.KartuFlashStart();
            StartCoroutine(masukKartuCoroutine());
            // Closes the table list, its selection and its window, shows the room table, then
            // clears the win-music flag and stops sound through DataGlobal.
            AllTable.instance.gameObject.SetActive(false);
            AllTable.instance.tablePilihan.SetActive(false);
            AllTable.instance.WindowToActivate.SetActive(false);
            AllTable.instance.tableRoom.SetActive(true);
            MenuPanel.instance.WinMusic=false;
            DataGlobal.instance.StopSound();
    }
}

    /// <summary>
    /// Maps the room code to the multiplier lbKali and the coin size bPlay, then posts the room
    /// type. For example, "x5" gives lbKali "5" and bPlay "50", while "20c" gives "1" and "20". Any
    /// other code sets nothing and sends no request.
    /// </summary>
    private void MasukMeja(string user, string meja, string room)
    {
        if (room == "10c") //room yg diselect player
        {
            MenuPanel.instance.lbKali = "1"; // variabel x2/x5/dst
            MenuPanel.instance.bPlay = "10"; // variabel 10c/20c/dst
            // Re-parses the padded table number to drop its leading zeros, so "007" is sent as
            // "7".
            meja = Convert.ToString(int.Parse(meja));
            StartCoroutine(MasukTipe(user, meja, "10c")); //panggil method post tambah player ke tipe
        }
        else if (room == "20c") //room yg diselect player
        {
            MenuPanel.instance.lbKali = "1"; // variabel x2/x5/dst
            MenuPanel.instance.bPlay = "20"; // variabel 10c/20c/dst
            meja = Convert.ToString(int.Parse(meja));
            StartCoroutine(MasukTipe(user, meja, "20c")); //panggil method post tambah player ke tipe
        }
        else if (room == "50c") //room yg diselect player
        {
            MenuPanel.instance.lbKali = "1"; // variabel x2/x5/dst
            MenuPanel.instance.bPlay = "50"; // variabel 10c/20c/dst
            meja = Convert.ToString(int.Parse(meja));
            StartCoroutine(MasukTipe(user, meja, "50c")); //panggil method post tambah player ke tipe
        }
        else if (room == "x2") //room yg diselect player
        {
            MenuPanel.instance.lbKali = "2"; // variabel x2/x5/dst
            MenuPanel.instance.bPlay = "50"; // variabel 10c/20c/dst
            meja = Convert.ToString(int.Parse(meja));
            StartCoroutine(MasukTipe(user, meja, "x2")); //panggil method post tambah player ke tipe
        }
        else if (room == "x5") //room yg diselect player
        {
            MenuPanel.instance.lbKali = "5"; // variabel x2/x5/dst
            MenuPanel.instance.bPlay = "50"; // variabel 10c/20c/dst
            meja = Convert.ToString(int.Parse(meja));
            StartCoroutine(MasukTipe(user, meja, "x5")); //panggil method post tambah player ke tipe
        }
        else if (room == "x10") //room yg diselect player
        {
            MenuPanel.instance.lbKali = "10"; // variabel x2/x5/dst
            MenuPanel.instance.bPlay = "50"; // variabel 10c/20c/dst
            meja = Convert.ToString(int.Parse(meja));
            StartCoroutine(MasukTipe(user, meja, "x10")); //panggil method post tambah player ke tipe
        }
    }

    /// <summary>
    /// Posts the encrypted user, unpadded table and room code. The response is not inspected, so a
    /// failed request is not reported.
    /// </summary>
    private IEnumerator MasukTipe(string user, string meja, string room){ //method post masuk meja 
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(user));
        form.AddField("meja", AESEncrypt.Encrypt(meja));
        form.AddField("room", AESEncrypt.Encrypt(room));
        using UnityWebRequest www = UnityWebRequest.Post(DataStatic.MasukTipe, form);
        yield return www.SendWebRequest();
    }

    /// <summary>
    /// Sends the whole play state of the new table, each value AES-encrypted from the current
    /// labels and MenuPanel fields.
    /// </summary>
    private IEnumerator masukKartuCoroutine(){
        
        WWWForm form = new WWWForm();
        // The table number is sent without padding, parsed from the label that holds the
        // three-digit form.
        form.AddField("meja", AESEncrypt.Encrypt(Convert.ToString(int.Parse(MenuPanel.instance.Meja.text))));
        form.AddField("user", AESEncrypt.Encrypt(MenuPanel.instance.Username.text));
        form.AddField("colok", AESEncrypt.Encrypt(MenuPanel.instance.AngkaFull.text));
        form.AddField("credit", AESEncrypt.Encrypt(MenuPanel.instance.AngkaCredit.text));
        form.AddField("bet1", AESEncrypt.Encrypt(MenuPanel.instance.BetSatu.text));
        form.AddField("bet2", AESEncrypt.Encrypt(MenuPanel.instance.BetDua.text));
        form.AddField("bet3", AESEncrypt.Encrypt(MenuPanel.instance.BetTiga.text));
        form.AddField("bet4", AESEncrypt.Encrypt(MenuPanel.instance.BetEmpat.text));
        form.AddField("bnsroyal", AESEncrypt.Encrypt(MenuPanel.instance.NilaiBonusRoyalFlush.text));
        form.AddField("bns5", AESEncrypt.Encrypt(MenuPanel.instance.NilaiBonus5ofAKing.text));
        form.AddField("bnsstr", AESEncrypt.Encrypt(MenuPanel.instance.NilaiBonusStraightFlush.text));
        form.AddField("bns4", AESEncrypt.Encrypt(MenuPanel.instance.NilaiBonus4ofAKing.text));
        form.AddField("bnsfull", AESEncrypt.Encrypt(MenuPanel.instance.NilaiBonusFullHouse.text));
        form.AddField("royalflush", AESEncrypt.Encrypt(MenuPanel.instance.NilaiRoyalFlush.text));
        form.AddField("akindof5", AESEncrypt.Encrypt(MenuPanel.instance.NilaiAKingOf5.text));
        form.AddField("strflush", AESEncrypt.Encrypt(MenuPanel.instance.NilaiStraightFlush.text));
        form.AddField("akindof4", AESEncrypt.Encrypt(MenuPanel.instance.NilaiAKingOf4.text));
        form.AddField("fullhouse", AESEncrypt.Encrypt(MenuPanel.instance.NilaiFullHouse.text));
        form.AddField("flush", AESEncrypt.Encrypt(MenuPanel.instance.NilaiFlush.text));
        form.AddField("straight", AESEncrypt.Encrypt(MenuPanel.instance.NilaiStraight.text));
        form.AddField("akindof3", AESEncrypt.Encrypt(MenuPanel.instance.NilaiAKingOf3.text));
        form.AddField("pair2", AESEncrypt.Encrypt(MenuPanel.instance.NilaiPair2.text));
        form.AddField("acepair", AESEncrypt.Encrypt(MenuPanel.instance.NilaiAcePair.text));
        form.AddField("deposit", AESEncrypt.Encrypt(MenuPanel.instance.AngkaDeposit.text));
        form.AddField("cashback", AESEncrypt.Encrypt(MenuPanel.instance.AngkaCashback.text));
        form.AddField("play", AESEncrypt.Encrypt(MenuPanel.instance.Room.text));
        form.AddField("data", AESEncrypt.Encrypt(MenuPanel.instance.eData));
        form.AddField("mouse", AESEncrypt.Encrypt("0")); // selalu 0, kecuali selesai spin angka diubah
        form.AddField("klik", AESEncrypt.Encrypt("0")); // int klik, selalu 0, kecuali selesai spin angka diubah
        form.AddField("coin", AESEncrypt.Encrypt(MenuPanel.instance.bPlay)); //round/coin
        form.AddField("kali", AESEncrypt.Encrypt(MenuPanel.instance.lbKali)); // kali = payout, x2/x5/x10/dst
        // This is string concatenation, not a sum: line values "5", "10" and "20" would join as
        // "51020" followed by the rest.
        form.AddField("bet", AESEncrypt.Encrypt(MenuPanel.instance.lSatu + MenuPanel.instance.lDua + MenuPanel.instance.lTiga + MenuPanel.instance.lEmpat + MenuPanel.instance.lLima + MenuPanel.instance.lEnam + MenuPanel.instance.lTujuh)); //nilai total line yg dipertaruhkan
        form.AddField("jp", AESEncrypt.Encrypt("B"));
        using UnityWebRequest www = UnityWebRequest.Post(DataStatic.MasukKartu, form); //post nilai keseluruhan
        yield return www.SendWebRequest();
}
}

/// <summary>
/// Marked Serializable so Unity's serializer can fill the public Meja array, one record per table.
/// </summary>
[System.Serializable]
public class GetDataMeja 
{ 
	public MasukMeja[] Meja; 
} 
	
/// <summary>
/// Every field is a string: the table number, user, colok, four bonus values, seven line values l1
/// to l7 and the packed data string.
/// </summary>
[System.Serializable]   
public class MasukMeja 
{ 
    public string meja; 
    public string user; 
    public string colok; 
    public string royalflush; 
    public string fiveking; 
    public string strflush; 
    public string fourking; 

    public string l1;
    public string l2; 
    public string l3; 
    public string l4; 
    public string l5; 
    public string l6; 
    public string l7; 

    public string data;
}
