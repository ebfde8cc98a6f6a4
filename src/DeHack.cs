/*
 * Encrypts and decrypts strings with Rijndael under one fixed key, in ECB mode with PKCS7 padding
 * and Base64 as the text form. It also hashes strings to an MD5 hex digest.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class DeHack
{
	private static string CRYPT_KEY = "REPLACE_WITH_32_BYTE_SECRET_KEY!";
        
 
	public static string Encrypt(string toE)
	{
		var keyArray = Encoding.UTF8.GetBytes(CRYPT_KEY);
		var rDel = new RijndaelManaged();
		// The UTF-8 bytes of CRYPT_KEY must number 16, 24 or 32, or setting Key throws.
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		var cTransform = rDel.CreateEncryptor();
		var toEncryptArray = Encoding.UTF8.GetBytes(toE);
		var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}
 
	public static string Decrypt(string toD)
	{
		var keyArray = Encoding.UTF8.GetBytes(CRYPT_KEY);
		var rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		var cTransform = rDel.CreateDecryptor();
		// Input must be Base64 made by Encrypt with the same key; otherwise decoding or unpadding
		// throws.
		var toEncryptArray = Convert.FromBase64String(toD);
		var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return Encoding.UTF8.GetString(resultArray);
	}
 
	public static string MD5(string encryptString)
	{
		var bt = System.Text.Encoding.Default.GetBytes(encryptString);
		var md5 = new MD5CryptoServiceProvider();
		var hashs = md5.ComputeHash(bt);
		// Removing the dashes from the BitConverter output leaves 32 uppercase hex digits.
		var s = BitConverter.ToString(hashs).Replace("-",string.Empty);
		return s;
	}
 
}
