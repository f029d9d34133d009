/*
 * Turns strings into Base64 AES-CBC ciphertext and back. Encrypt and Decrypt each build the same
 * 32-byte key, the SHA-256 hash of the fixed password, and the same 16-byte IV, then pass them to
 * the private helpers, so any text made by Encrypt can be read by Decrypt.
 */
using System;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using TMPro;

public class AESEncrypt
{
    private const string password = "YOUR_AES_PASSWORD";

    private static string EncryptString(string plainText, byte[] key, byte[] iv)
    {
        Aes aesAlg = Aes.Create();

        aesAlg.Mode = CipherMode.CBC;

        byte[] keyBytes = new byte[32];
        // Copies exactly 32 bytes, so a key shorter than 32 bytes throws; the SHA-256 hash passed
        // by Encrypt and Decrypt is always 32 bytes.
        Array.Copy(key, keyBytes, 32);
        aesAlg.Key = keyBytes;
        aesAlg.IV = iv;

        MemoryStream msEncrypt = new MemoryStream();
        ICryptoTransform encryptor = aesAlg.CreateEncryptor();
        CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);

        // ASCII encoding turns each non-ASCII character into '?', so such text does not come back
        // unchanged from Decrypt.
        byte[] toEncrypt = System.Text.Encoding.ASCII.GetBytes(plainText);

        csEncrypt.Write(toEncrypt, 0, toEncrypt.Length);
        // Writes the last block with its padding (PKCS7 by default); without this the ciphertext
        // would be cut short.
        csEncrypt.FlushFinalBlock();

        byte[] encrypted = msEncrypt.ToArray();

        msEncrypt.Close();
        csEncrypt.Close();

        return Convert.ToBase64String(encrypted, 0, encrypted.Length);
    }

    private static string DecryptString(string cipherText, byte[] key, byte[] iv)
    {
        Aes aesAlg = Aes.Create();
        aesAlg.Mode = CipherMode.CBC;

        byte[] keyBytes = new byte[32];
        Array.Copy(key, keyBytes, 32);
        aesAlg.Key = keyBytes;
        aesAlg.IV = iv;

        MemoryStream msDecrypt = new MemoryStream();
        ICryptoTransform decryptor = aesAlg.CreateDecryptor();
        CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write);
        string plainText = string.Empty;

        try
        {
            // Invalid Base64 throws here; the finally block still closes both streams and the
            // exception reaches the caller, so the empty default is not returned in that case.
            byte[] encrypted = Convert.FromBase64String(cipherText);
            csDecrypt.Write(encrypted, 0, encrypted.Length);
            // A wrong key or damaged ciphertext usually fails the padding check here with a
            // CryptographicException.
            csDecrypt.FlushFinalBlock();

            byte[] decrypted = msDecrypt.ToArray();
            plainText = System.Text.Encoding.ASCII.GetString(decrypted, 0, decrypted.Length);
        }
        finally
        {
            msDecrypt.Close();
            csDecrypt.Close();
        }

        return plainText;
    }

    public static string Encrypt(string stringToEncrypt)
    {
        byte[] key = SHA256.Create().ComputeHash(System.Text.Encoding.ASCII.GetBytes(password));
        // A new zero-filled array on each call; Decrypt builds the same one.
        byte[] iv = new byte[16];
        return EncryptString(stringToEncrypt, key, iv);
    }

    public static string Decrypt(string stringToDecrypt)
    {
        byte[] key = SHA256.Create().ComputeHash(System.Text.Encoding.ASCII.GetBytes(password));
        byte[] iv = new byte[16];
        return DecryptString(stringToDecrypt, key, iv);
    }
}
