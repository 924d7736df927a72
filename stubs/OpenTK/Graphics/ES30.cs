// Stand-in for OpenTK (OpenTK.Graphics.ES30): there is no GL on this machine. Calls draw nothing; names
// (buffers, textures, arrays, programs, shaders) are handed out so the renderer's bookkeeping works; shaders
// compile and programs link without error and uniforms have locations.
using System;
using System.Text;
using System.Threading;

namespace OpenTK.Graphics.ES30
{
	public enum All { Texture2D = 3553, ClampToEdge = 33071, Linear = 9729, Nearest = 9728, LinearMipmapLinear = 9987, NearestMipmapLinear = 9986, Repeat = 10497 }
	public enum BufferTarget { ArrayBuffer = 34962, ElementArrayBuffer = 34963, PixelPackBuffer = 35051, PixelUnpackBuffer = 35052, UniformBuffer = 35345 }
	public enum BufferUsage { StreamDraw = 35040, StaticDraw = 35044, DynamicDraw = 35048 }
	public enum BufferParameterName { BufferSize = 34660, BufferUsage = 34661 }
	public enum BeginMode { Points = 0, Lines = 1, LineLoop = 2, LineStrip = 3, Triangles = 4, TriangleStrip = 5, TriangleFan = 6 }
	public enum PrimitiveType { Points = 0, Lines = 1, LineLoop = 2, LineStrip = 3, Triangles = 4, TriangleStrip = 5, TriangleFan = 6 }
	public enum EnableCap { CullFace = 2884, DepthTest = 2929, StencilTest = 2960, Dither = 3024, Blend = 3042, ScissorTest = 3089, PolygonOffsetFill = 32823, SampleAlphaToCoverage = 32926, SampleCoverage = 32928 }
	[Flags] public enum ClearBufferMask { DepthBufferBit = 256, StencilBufferBit = 1024, ColorBufferBit = 16384 }
	public enum ShaderType { FragmentShader = 35632, VertexShader = 35633 }
	public enum TextureTarget { Texture2D = 3553, TextureCubeMap = 34067, Texture3D = 32879, Texture2DArray = 35866 }
	public enum TextureParameterName { TextureMagFilter = 10240, TextureMinFilter = 10241, TextureWrapS = 10242, TextureWrapT = 10243 }
	public enum TextureWrapMode { Repeat = 10497, ClampToEdge = 33071, MirroredRepeat = 33648 }
	public enum TextureMinFilter { Nearest = 9728, Linear = 9729, NearestMipmapNearest = 9984, LinearMipmapNearest = 9985, NearestMipmapLinear = 9986, LinearMipmapLinear = 9987 }
	public enum TextureMagFilter { Nearest = 9728, Linear = 9729 }
	public enum PixelFormat { Alpha = 6406, Rgb = 6407, Rgba = 6408, Luminance = 6409, LuminanceAlpha = 6410 }
	public enum PixelType { UnsignedByte = 5121, UnsignedShort565 = 33635, UnsignedShort4444 = 32819, UnsignedShort5551 = 32820, Float = 5126 }
	public enum PixelInternalFormat { Alpha = 6406, Rgb = 6407, Rgba = 6408, Luminance = 6409, LuminanceAlpha = 6410 }
	public enum TriangleFace { Front = 1028, Back = 1029, FrontAndBack = 1032 }
	public enum BlendingFactorSrc { Zero = 0, One = 1, SrcColor = 768, OneMinusSrcColor = 769, SrcAlpha = 770, OneMinusSrcAlpha = 771, DstAlpha = 772, OneMinusDstAlpha = 773 }
	public enum BlendingFactorDest { Zero = 0, One = 1, SrcColor = 768, OneMinusSrcColor = 769, SrcAlpha = 770, OneMinusSrcAlpha = 771, DstAlpha = 772, OneMinusDstAlpha = 773 }
	public enum DrawElementsType { UnsignedByte = 5121, UnsignedShort = 5123, UnsignedInt = 5125 }
	public enum VertexAttribPointerType { Byte = 5120, UnsignedByte = 5121, Short = 5122, UnsignedShort = 5123, Int = 5124, UnsignedInt = 5125, Float = 5126, Fixed = 5132 }
	public enum ProgramParameter { DeleteStatus = 35712, LinkStatus = 35714, ValidateStatus = 35715, InfoLogLength = 35716, AttachedShaders = 35717, ActiveUniforms = 35718, ActiveAttributes = 35721 }
	public enum ShaderParameter { ShaderType = 35663, DeleteStatus = 35712, CompileStatus = 35713, InfoLogLength = 35716, ShaderSourceLength = 35720 }
	public enum ErrorCode { NoError = 0, InvalidEnum = 1280, InvalidValue = 1281, InvalidOperation = 1282, OutOfMemory = 1285, InvalidFramebufferOperation = 1286 }
	public enum StencilFunction { Never = 512, Less = 513, Equal = 514, Lequal = 515, Greater = 516, Notequal = 517, Gequal = 518, Always = 519 }
	public enum StencilOp { Zero = 0, Invert = 5386, Keep = 7680, Replace = 7681, Incr = 7682, Decr = 7683, IncrWrap = 34055, DecrWrap = 34056 }
	public enum DepthFunction { Never = 512, Less = 513, Equal = 514, Lequal = 515, Greater = 516, Notequal = 517, Gequal = 518, Always = 519 }
	public enum CullFaceMode { Front = 1028, Back = 1029, FrontAndBack = 1032 }
	public enum TextureUnit { Texture0 = 33984, Texture1 = 33985, Texture2 = 33986, Texture3 = 33987 }
	public enum StringName { Vendor = 7936, Renderer = 7937, Version = 7938, Extensions = 7939, ShadingLanguageVersion = 35724 }

	public static partial class GL
	{
		static int next;
		/// <summary>
		/// One counter serves every object kind, starting at 1, and a deleted name is never handed
		/// out again; GL keeps a separate name space for each kind and may reuse deleted names.
		/// </summary>
		static int NewName () => Interlocked.Increment (ref next);
		static void Names (int n, int [] names) { for (int i = 0; i < n && i < names.Length; i++) names [i] = NewName (); }

		public static void GenBuffers (int n, out int buffers) => buffers = NewName ();
		public static void GenBuffers (int n, int [] buffers) => Names (n, buffers);
		public static void GenVertexArrays (int n, out int arrays) => arrays = NewName ();
		public static void GenVertexArrays (int n, int [] arrays) => Names (n, arrays);
		public static void GenTextures (int n, out int textures) => textures = NewName ();
		public static void GenTextures (int n, int [] textures) => Names (n, textures);
		public static int GenTexture () => NewName ();
		public static int GenBuffer () => NewName ();
		public static int CreateProgram () => NewName ();
		public static int CreateShader (ShaderType type) => NewName ();

		public static void BindBuffer (BufferTarget target, int buffer) { }
		public static void BindVertexArray (int array) { }
		public static void BindTexture (TextureTarget target, int texture) { }
		public static void BufferData<T> (BufferTarget target, IntPtr size, T [] data, BufferUsage usage) where T : struct { }
		public static void BufferData<T> (BufferTarget target, IntPtr size, ref T data, BufferUsage usage) where T : struct { }
		public static void BufferData (BufferTarget target, IntPtr size, IntPtr data, BufferUsage usage) { }
		public static void BufferSubData<T> (BufferTarget target, IntPtr offset, IntPtr size, T [] data) where T : struct { }
		public static void BufferSubData (BufferTarget target, IntPtr offset, IntPtr size, IntPtr data) { }
		/// <summary>
		/// BufferData keeps nothing, so size and usage always read 0 here, where GL reports the
		/// values last stored.
		/// </summary>
		public static void GetBufferParameter (BufferTarget target, BufferParameterName pname, out int @params) => @params = 0;
		public static void DeleteBuffers (int n, int [] buffers) { }
		public static void DeleteBuffer (int buffer) { }
		public static void DeleteVertexArrays (int n, int [] arrays) { }
		public static void DeleteTextures (int n, int [] textures) { }
		public static void DeleteTexture (int texture) { }
		public static void DeleteProgram (int program) { }
		public static void DeleteShader (int shader) { }

		public static void ShaderSource (int shader, string @string) { }
		public static void CompileShader (int shader) { }
		/// <summary>
		/// Only CompileStatus reads 1, whatever the source, and every other query such as
		/// ShaderType or InfoLogLength reads 0, where GL reports the shader's real state.
		/// </summary>
		public static void GetShader (int shader, ShaderParameter pname, out int @params) => @params = pname == ShaderParameter.CompileStatus ? 1 : 0;
		public static void GetShaderInfoLog (int shader, int bufSize, out int length, StringBuilder infoLog) => length = 0;
		public static string GetShaderInfoLog (int shader) => "";
		public static void AttachShader (int program, int shader) { }
		public static void DetachShader (int program, int shader) { }
		public static void BindAttribLocation (int program, int index, string name) { }
		public static void LinkProgram (int program) { }
		/// <summary>
		/// ActiveUniforms, ActiveAttributes and InfoLogLength read 0 here, while GL counts what the
		/// linked program holds.
		/// </summary>
		public static void GetProgram (int program, ProgramParameter pname, out int @params) => @params = pname == ProgramParameter.LinkStatus || pname == ProgramParameter.ValidateStatus ? 1 : 0;
		public static void GetProgramInfoLog (int program, int bufSize, out int length, StringBuilder infoLog) => length = 0;
		public static string GetProgramInfoLog (int program) => "";
		public static void UseProgram (int program) { }
		/// <summary>
		/// The program is ignored, and any non-null name gets a location from 0 to 32767, where GL
		/// gives -1 for a name the program doesn't use. Two names can share a location, and
		/// runtimes that randomise string hashes give new values on each run.
		/// </summary>
		public static int GetUniformLocation (int program, string name) => name == null ? -1 : (name.GetHashCode () & 0x7FFF);
		/// <summary>
		/// Every attribute lands on 0 here, where GL gives each active attribute its own location
		/// and -1 for an unknown name.
		/// </summary>
		public static int GetAttribLocation (int program, string name) => 0;

		public static void Uniform1 (int location, int v0) { }
		public static void Uniform1 (int location, float v0) { }
		public static void Uniform2 (int location, float v0, float v1) { }
		public static void Uniform3 (int location, float v0, float v1, float v2) { }
		public static void Uniform4 (int location, float v0, float v1, float v2, float v3) { }
		public static void Uniform4 (int location, Vector4 v) { }
		public static void Uniform4 (int location, Color4 color) { }
		public static void Uniform4 (int location, int count, float [] value) { }
		public static void UniformMatrix4 (int location, bool transpose, ref Matrix4 matrix) { }
		public static void UniformMatrix4 (int location, int count, bool transpose, float [] value) { }
		public static void VertexAttribPointer (int index, int size, VertexAttribPointerType type, bool normalized, int stride, IntPtr pointer) { }
		public static void VertexAttribPointer<T> (int index, int size, VertexAttribPointerType type, bool normalized, int stride, T [] pointer) where T : struct { }
		public static void VertexAttrib4 (int index, float x, float y, float z, float w) { }
		public static void EnableVertexAttribArray (int index) { }
		public static void DisableVertexAttribArray (int index) { }

		public static void TexParameter (TextureTarget target, TextureParameterName pname, int param) { }
		public static void TexParameter (TextureTarget target, TextureParameterName pname, float param) { }
		public static void TexImage2D (TextureTarget target, int level, PixelInternalFormat internalformat, int width, int height, int border, PixelFormat format, PixelType type, IntPtr pixels) { }
		public static void TexImage2D<T> (TextureTarget target, int level, PixelInternalFormat internalformat, int width, int height, int border, PixelFormat format, PixelType type, T [] pixels) where T : struct { }
		public static void GenerateMipmap (TextureTarget target) { }
		public static void ActiveTexture (TextureUnit texture) { }
		public static void PixelStore (int pname, int param) { }

		public static void DrawElements (BeginMode mode, int count, DrawElementsType type, IntPtr indices) { }
		public static void DrawElements (PrimitiveType mode, int count, DrawElementsType type, IntPtr indices) { }
		public static void DrawArrays (BeginMode mode, int first, int count) { }
		public static void DrawArrays (PrimitiveType mode, int first, int count) { }
		public static void Viewport (int x, int y, int width, int height) { }
		public static void Clear (ClearBufferMask mask) { }
		public static void ClearColor (float red, float green, float blue, float alpha) { }
		public static void ClearColor (Color4 color) { }
		public static void ClearStencil (int s) { }
		public static void ClearDepth (float depth) { }
		public static void ColorMask (bool red, bool green, bool blue, bool alpha) { }
		public static void Enable (EnableCap cap) { }
		public static void Disable (EnableCap cap) { }
		public static void BlendFunc (BlendingFactorSrc sfactor, BlendingFactorDest dfactor) { }
		public static void StencilFunc (StencilFunction func, int @ref, int mask) { }
		public static void StencilOp (StencilOp fail, StencilOp zfail, StencilOp zpass) { }
		public static void StencilMask (int mask) { }
		public static void DepthFunc (DepthFunction func) { }
		public static void DepthMask (bool flag) { }
		public static void CullFace (CullFaceMode mode) { }
		public static void LineWidth (float width) { }
		public static void Scissor (int x, int y, int width, int height) { }
		public static void Finish () { }
		public static void Flush () { }
		/// <summary>
		/// Neither error query ever reports anything but NoError, even after calls GL would reject.
		/// </summary>
		public static ErrorCode GetErrorCode () => ErrorCode.NoError;
		public static ErrorCode GetError () => ErrorCode.NoError;
		/// <summary>
		/// Vendor, Renderer, Extensions and the shading language version all read empty here, so
		/// any extension check finds nothing.
		/// </summary>
		public static string GetString (StringName name) => name == StringName.Version ? "OpenGL ES 3.0 (no renderer)" : "";
		public static void ReadPixels (int x, int y, int width, int height, PixelFormat format, PixelType type, IntPtr pixels) { }
		/// <summary>
		/// Both overloads leave the destination as it was, where GL fills it from the framebuffer.
		/// </summary>
		public static void ReadPixels<T> (int x, int y, int width, int height, PixelFormat format, PixelType type, T [] pixels) where T : struct { }
	}
}
