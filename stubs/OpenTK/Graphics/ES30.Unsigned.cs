// Stand-in for OpenTK (OpenTK.Graphics.ES30): the overloads taking unsigned names (GLuint) and names by reference,
// as the map holds its buffer, vertex-array and texture names in uint fields and arrays. Like the int forms they
// draw nothing and hand out names counting up.
namespace OpenTK.Graphics.ES30
{
	public static partial class GL
	{
		static void Names (int n, uint [] names) { for (int i = 0; i < n && i < names.Length; i++) names [i] = (uint) NewName (); }

		public static void GenBuffers (int n, out uint buffers) => buffers = (uint) NewName ();
		public static void GenBuffers (int n, uint [] buffers) => Names (n, buffers);
		public static void GenVertexArrays (int n, out uint arrays) => arrays = (uint) NewName ();
		public static void GenVertexArrays (int n, uint [] arrays) => Names (n, arrays);
		public static void GenTextures (int n, out uint textures) => textures = (uint) NewName ();
		public static void GenTextures (int n, uint [] textures) => Names (n, textures);

		public static void BindBuffer (BufferTarget target, uint buffer) { }
		public static void BindVertexArray (uint array) { }
		public static void BindTexture (TextureTarget target, uint texture) { }

		public static void DeleteBuffers (int n, ref int buffers) { }
		public static void DeleteBuffers (int n, ref uint buffers) { }
		public static void DeleteBuffers (int n, uint [] buffers) { }
		public static void DeleteVertexArrays (int n, ref int arrays) { }
		public static void DeleteVertexArrays (int n, ref uint arrays) { }
		public static void DeleteVertexArrays (int n, uint [] arrays) { }
		public static void DeleteTextures (int n, uint [] textures) { }
		public static void DeleteTexture (uint texture) { }
	}
}
