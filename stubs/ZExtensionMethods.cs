// Stand-in for Z.ExtensionMethods, which no registry here serves: the string methods this program
// calls, in the global namespace, and the namespace that FrmPropertypalCom imports.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Z.ExtensionMethods
{
}

public static class StringExtensions
{
    public static string Left(this string @this, int length) => @this.Substring(0, length);

    public static string Right(this string @this, int length) => @this.Substring(Math.Max(0, @this.Length - length));

    /// <summary>
    /// The text between the first <paramref name="before"/> and the next <paramref name="after"/>; "" when either is missing.
    /// </summary>
    public static string GetBetween(this string @this, string before, string after)
    {
        int start = @this.IndexOf(before, StringComparison.Ordinal);
        if (start < 0)
            return "";
        start += before.Length;
        int end = @this.IndexOf(after, start, StringComparison.Ordinal);
        return end < 0 ? "" : @this.Substring(start, end - start);
    }

    public static string EncryptRSA(this string @this, string key)
    {
        using (var rsa = Rsa(key))
            return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(@this), false));
    }

    public static string DecryptRSA(this string @this, string key)
    {
        using (var rsa = Rsa(key))
            return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(@this), false));
    }

    /// <summary>
    /// The key names the key container; an empty key takes the user's default container, which keeps its key between runs.
    /// </summary>
    private static RSACryptoServiceProvider Rsa(string key) =>
        new RSACryptoServiceProvider(new CspParameters { KeyContainerName = key, Flags = key == "" ? CspProviderFlags.UseDefaultKeyContainer : CspProviderFlags.NoFlags });
}
