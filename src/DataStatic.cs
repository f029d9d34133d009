using System.Text;
using System.Security.Cryptography;
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using UnityEngine.Networking;
using System;

public static class MD5 
{
    public static string Encrypt(string strToEncrypt)
    {
         System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding( );
         byte[] bytes = ue.GetBytes(strToEncrypt);
     
         MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider( );
         byte[] hashBytes = md5.ComputeHash(bytes );
     
         string hashString = "";
     
         for (int i = 0; i < hashBytes.Length; i++)
         {
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
         }
         return hashString.PadLeft(32, '0');
    }
}

public static class MD5Script 
{
    public static string Encrypt(string strToEncrypt)
    {
         System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding( );
         byte[] inputBytes = encoding.GetBytes(strToEncrypt);
     
         MD5CryptoServiceProvider hasher = new System.Security.Cryptography.MD5CryptoServiceProvider( );
         byte[] hash = hasher.ComputeHash(inputBytes );
     
         string result = "";
     
         for (int index = 0; index < hash.Length; index++)
         {
            result += System.Convert.ToString(hash[index], 16).PadLeft(2, '0');
         }
         return result.PadLeft(32, '0');
    }
}
