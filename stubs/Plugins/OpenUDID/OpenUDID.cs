// Stand-in for the OpenUDID plugin: a device id made from the machine and user names, the same on every run.
using System;
using System.Security.Cryptography;
using System.Text;

public static class OpenUDID
{
	public static string GetUDID()
	{
		byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
		return Convert.ToHexString(hash).ToLowerInvariant();
	}
}
