/*
 * Defines compress and decompress modes, and an internal block type that is uncompressed, static
 * or dynamic.
 */
namespace Unity.IO.Compression
{
	public enum CompressionMode
	{
		Decompress,
		Compress,
	}

	internal enum BlockType
	{
		Uncompressed,
		Static,
		Dynamic,
	}
}
