/*
 * XORs each byte in place with its index's low byte and returns the same array.
 */
namespace BenchmarkClient
{
	internal sealed partial class StringTable
	{
		internal static byte[] ApplyXorMask(byte[] data)
		{
			for (int index = 0; index < data.Length; index++)
			{
				data[index] = (byte)(data[index] ^ index);
			}
			return data;
		}
	}
}
