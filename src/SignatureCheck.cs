/*
 * Reads the app's first Android signing certificate through JNI, hashes it with MD5 and formats
 * the digest as uppercase hex. It then stores in a static flag whether that hex equals a fixed
 * expected string. Check resets the flag, starts this work as a coroutine on GameApp.self, and
 * returns the flag's current value.
 */
using UnityEngine;
using System.Collections;
 
public class SignatureCheck
{
	private static bool is_success = false;
	public static bool Check()
	{
		is_success = false;
		GameApp.self.StartCoroutine(_RealCheck());
		return is_success;
	}

	private static IEnumerator _RealCheck()
	{
		AndroidJavaClass Player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject Activity = Player.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject PackageManager = Activity.Call<AndroidJavaObject>("getPackageManager");

        char[] HEX_CHAR = {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};
		string packageName = Activity.Call<string>("getPackageName");
		string returnFlag = string.Empty;
		
		// Passing GET_SIGNATURES makes getPackageInfo fill in the signatures field read below.
		int GET_SIGNATURES = PackageManager.GetStatic<int>("GET_SIGNATURES");
		AndroidJavaObject PackageInfo = PackageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, GET_SIGNATURES);
		AndroidJavaObject[] Signatures = PackageInfo.Get<AndroidJavaObject[]>("signatures");
		
		string[] digests = new string[Signatures.Length];
		if (Signatures != null && Signatures.Length>0)
		{
			byte[] hashCode = Signatures[0].Call<byte[]>("toByteArray");
			AndroidJavaClass MessageDigest = new AndroidJavaClass("java.security.MessageDigest");
			AndroidJavaObject md5 = MessageDigest.CallStatic<AndroidJavaObject>("getInstance", "MD5");
			byte[] digest = md5.Call<byte[]>("digest", hashCode);
			// Each byte becomes two hex characters, high nibble first: byte 0x3C becomes "3C", so
			// a 16-byte MD5 digest gives 32 characters.
			char[] chars = new char[digest.Length * 2];
			for (int i = 0; i < digest.Length; i++)
			{
				byte b = digest[i];
				chars[i * 2] = HEX_CHAR[(b >> 4) & 0x0F];
				chars[i * 2 + 1] = HEX_CHAR[b & 0x0F];
			}
			digests[0] = new string(chars);
			returnFlag = digests[0];
		}

		is_success = returnFlag == "6B2FA08180EEBD7C9CD2D51C3183E348";
		yield return 0;
	}
}
