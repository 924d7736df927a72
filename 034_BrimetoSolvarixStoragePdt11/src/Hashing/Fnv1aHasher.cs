/*
 * Computes a 32-bit FNV-1a hash of a string; null yields 0.
 */
namespace Hashing {
	internal sealed class Fnv1aHasher
	{
		internal static uint ComputeFnv1a(string text)
		{
			if (text == null)
			{
				return 0U;
			}
			uint hash = 2166136261U;
			int i = 0;
			while (i < text.Length)
			{
				// XORs in each whole UTF-16 char rather than bytes, and the multiply wraps modulo
				// 2^32.
				hash = (uint)((text[i] ^ (int)hash) * 16777619U);
				i++;
			}
			return hash;
		}
	}
}
