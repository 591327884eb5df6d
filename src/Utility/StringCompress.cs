using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Utility
{
	/// <summary>
	/// Packs a text into a shorter text: UTF-8, GZip, then Base64, so the result can travel inside
	/// JSON and be kept in PlayerPrefs. Decompress gives back the original text.
	/// </summary>
	public static class StringCompress
	{
		public static string Compress(string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);

			using (MemoryStream output = new MemoryStream())
			{
				using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
				{
					gzip.Write(bytes, 0, bytes.Length);
				}

				return Convert.ToBase64String(output.ToArray());
			}
		}

		public static string Decompress(string compressed_text)
		{
			byte[] bytes = Convert.FromBase64String(compressed_text);

			using (MemoryStream input = new MemoryStream(bytes))
			using (GZipStream gzip = new GZipStream(input, CompressionMode.Decompress))
			using (StreamReader reader = new StreamReader(gzip, Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
