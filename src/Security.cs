using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Hashes used by the authorization check in IntroScript.
/// </summary>
public static class Security
{
	/// <summary>
	/// The MD5 of the string's UTF-8 bytes, as lowercase hex.
	/// </summary>
	public static string CalculateMD5Hash(string input)
	{
		byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(input));
		StringBuilder sb = new StringBuilder();
		foreach (byte b in hash)
			sb.Append(b.ToString("x2"));
		return sb.ToString();
	}
}
