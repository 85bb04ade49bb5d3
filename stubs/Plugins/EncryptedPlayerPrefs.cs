// Stand-in for the EncryptedPlayerPrefs plug-in: strings kept through PlayerPrefs, encrypted (AES)
// with a key made from the keys that the code sets, and sealed with an HMAC, so that a stored value
// changed by hand reads as missing.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static string[] keys;

    static byte[] Key(string purpose)
    {
        return SHA256.HashData(Encoding.UTF8.GetBytes(purpose + string.Join("\n", keys)));
    }

    static byte[] Seal(byte[] data) { return HMACSHA256.HashData(Key("mac"), data); }

    public static void SetString(string key, string value)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = Key("enc");
            byte[] body = aes.IV.Concat(aes.EncryptCbc(Encoding.UTF8.GetBytes(value), aes.IV)).ToArray();
            PlayerPrefs.SetString(key, Convert.ToBase64String(Seal(body).Concat(body).ToArray()));
        }
    }

    /// <summary>The stored value, or null when it is missing or was not written by SetString.</summary>
    static string Open(string key)
    {
        if (!PlayerPrefs.HasKey(key)) return null;
        try
        {
            byte[] all = Convert.FromBase64String(PlayerPrefs.GetString(key));
            byte[] mac = all.Take(32).ToArray(), body = all.Skip(32).ToArray();
            if (body.Length < 32 || !CryptographicOperations.FixedTimeEquals(mac, Seal(body))) return null;
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key("enc");
                return Encoding.UTF8.GetString(aes.DecryptCbc(body.Skip(16).ToArray(), body.Take(16).ToArray()));
            }
        }
        catch (FormatException)
        {
            return null;
        }
    }

    public static bool HasKey(string key) { return Open(key) != null; }

    public static string GetString(string key, string defaultValue) { return Open(key) ?? defaultValue; }
}
