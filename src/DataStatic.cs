/*
 * Two static helpers shared by the client: an MD5 hex digest of a string, and the table of server
 * endpoint addresses. MD5Script turns UTF-8 text into a lowercase hexadecimal hash. DataStatic
 * builds each request address by joining the mutable Server base with a fixed lowercase path. The
 * table scripts read a DataStatic property at the moment they post, so a change to Server applies
 * to every later request.
 */
using System.Text;
using System.Security.Cryptography;
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using UnityEngine.Networking;
using System;

public static class MD5Script 
{
    /// <summary>
    /// Hashes the UTF-8 bytes of the input with MD5 and returns the 16-byte digest as 32 lowercase
    /// hex characters.
    /// </summary>
    public static string Encrypt(string strToEncrypt)
    {
         System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding( );
         byte[] inputBytes = encoding.GetBytes(strToEncrypt);
     
         MD5CryptoServiceProvider hasher = new System.Security.Cryptography.MD5CryptoServiceProvider( );
         byte[] hash = hasher.ComputeHash(inputBytes );
     
         string result = "";
     
         // Each byte becomes two hex digits. PadLeft keeps the leading zero, so byte 0x0A gives
         // "0a" rather than "a", and every byte takes exactly two characters.
         for (int index = 0; index < hash.Length; index++)
         {
            result += System.Convert.ToString(hash[index], 16).PadLeft(2, '0');
         }
         return result.PadLeft(32, '0');
    }
}

/// <summary>
/// The client's version and the game server's addresses: one member per endpoint, the base address
/// plus the member's name in lower case, read when a request is made.
/// </summary>
public static class DataStatic
{
    public const string AplicationVersion = "1.0.0";

    /// <summary>
    /// Unlike the version string this is not const, so it can be reassigned at run time. The
    /// properties below rebuild their strings on every read, so Login returns the current Server
    /// followed by "login".
    /// </summary>
    public static string Server = "http://localhost:8080/";

    public static string CekVersion { get { return Server + "cekversion"; } }
    public static string CekFreePort { get { return Server + "cekfreeport"; } }
    public static string CekWebsite { get { return Server + "cekwebsite"; } }
    public static string Login { get { return Server + "login"; } }
    public static string ExitLogin { get { return Server + "exitlogin"; } }
    public static string CekPortLogin { get { return Server + "cekportlogin"; } }
    public static string CekPesan { get { return Server + "cekpesan"; } }
    public static string Registrasi { get { return Server + "registrasi"; } }
    public static string CekPassword { get { return Server + "cekpassword"; } }
    public static string GantiPassword { get { return Server + "gantipassword"; } }
    public static string InformasiRekening { get { return Server + "informasirekening"; } }
    public static string KonfirmasiDeposit { get { return Server + "konfirmasideposit"; } }
    public static string KirimKonfirmasiDeposit { get { return Server + "kirimkonfirmasideposit"; } }
    public static string KirimPenarikanDeposit { get { return Server + "kirimpenarikandeposit"; } }
    public static string PenerimaDeposit { get { return Server + "penerimadeposit"; } }
    public static string KirimTransferDeposit { get { return Server + "kirimtransferdeposit"; } }
    public static string CekTanggal { get { return Server + "cektanggal"; } }
    public static string AwalMain { get { return Server + "awalmain"; } }
    public static string Pengumuman { get { return Server + "pengumuman"; } }
    public static string PilihRoom { get { return Server + "pilihroom"; } }
    public static string MasukMeja { get { return Server + "masukmeja"; } }
    public static string MasukTipe { get { return Server + "masuktipe"; } }
    public static string MasukKartu { get { return Server + "masukkartu"; } }
    public static string UbahColok { get { return Server + "ubahcolok"; } }
    public static string Refresh { get { return Server + "refresh"; } }
    public static string RefreshWin { get { return Server + "refreshwin"; } }
    public static string CekPort { get { return Server + "cekport"; } }
    public static string CekDeposit { get { return Server + "cekdeposit"; } }
    public static string PesanPertama { get { return Server + "pesanpertama"; } }
    public static string GantiKartu { get { return Server + "gantikartu"; } }
    public static string HistoriMeja { get { return Server + "historimeja"; } }
}
