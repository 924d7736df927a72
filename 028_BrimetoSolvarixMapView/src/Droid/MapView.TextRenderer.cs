/*
 * Turns a string into a GL texture and a textured quad for the map view. DrawString paints the
 * text with Android's canvas into the shared bitmap. UploadBitmap copies that bitmap into the
 * texture held in textureIds[0] and then frees the bitmap. DrawText2D builds vertex,
 * texture-coordinate and index buffers for a rectangle and records them, together with
 * textureIds[0], in a VBOTextObject. The calls are run in that order, since each step reads state
 * that the previous one left in bitmap or textureIds.
 */
namespace Brimeto.Solvarix.MapView.Droid
{
    using System;
    using OpenTK.Platform.Android;
    using OpenTK.Graphics.ES30;
    using Brimeto.Solvarix.MapView.Droid.Interface;
    using Android.Graphics;
    using Color = Android.Graphics.Color;
    using Paint = Android.Graphics.Paint;
    using Typeface = Android.Graphics.Typeface;

    public partial class MapView : AndroidGameView, IMapView
    {
        public partial class TextRendering
        {
            public partial class TextRenderer
            {
                /// <summary>
                /// Draws the text onto the render bitmap using the given color, size and style.
                /// </summary>
                public bool DrawString(string text, Color textColor, int textSize, float textScale, DrawingTextStyles textStyle, bool drawGraphicText)
                {
                    bool result = true;

                    // Returns false without drawing when there is no canvas or the text is null or
                    // empty; every other call returns true.
                    if (this.canvas == null || string.IsNullOrEmpty(text))
                    {
                        return false;
                    }

                    // Every call uses bold sans-serif, and textStyle only chooses the effect drawn
                    // behind the text, not the font weight.
                    Typeface typeface = Typeface.Create(Typeface.SansSerif, TypefaceStyle.Bold);

                    // TextScaleX stretches glyphs horizontally, so a textScale of 1 keeps normal
                    // width and 0.5 halves it.
                    Paint paint = new Paint()
                    {
                        TextSize = textSize,
                        TextScaleX = textScale,
                        Dither = true,
                        FilterBitmap = true,
                        AntiAlias = true,
                        SubpixelText = true
                    };

                    paint.SetTypeface(typeface);

                    // x is a fixed 5-pixel left margin and y is the text baseline, not its top;
                    // for a 64-pixel-high bitmap, y is 32 normally and 48 when drawGraphicText is
                    // set, which places the glyphs lower in the bitmap.
                    int x = 5;
                    int y = this.bitmap.Height / 2;

                    if (drawGraphicText)
                    {
                        y = this.bitmap.Height * 3 / 4;
                    }

                    if (textStyle != DrawingTextStyles.None)
                    {
                        // ShadingRed takes the red resource color, while ShadingBlack, Borders and
                        // any other non-None style take the dark text color.
                        Color effectColor = textStyle == DrawingTextStyles.ShadingRed
                            ? ColorHelper.GetColor(this.context, Resource.Color.BrimetoRed)
                            : ColorHelper.GetColor(this.context, Resource.Color.SolvarixTextColorDark);

                        paint.SetARGB(effectColor.A, effectColor.R, effectColor.G, effectColor.B);

                        if (textStyle == DrawingTextStyles.ShadingBlack || textStyle == DrawingTextStyles.ShadingRed)
                        {
                            // shadow offset down and to the right
                            this.canvas.DrawText(text, (float)(x + 2.5), y, paint);
                            // This second copy at (x+2, y+2) sits half a pixel left of the first,
                            // so the two layers together give a slightly wider shadow.
                            this.canvas.DrawText(text, x + 2, y + 2, paint);
                        }
                        else if (textStyle == DrawingTextStyles.Borders)
                        {
                            // outline in every direction
                            this.canvas.DrawText(text, x - 1, y, paint);
                            this.canvas.DrawText(text, x + 1, y, paint);
                            this.canvas.DrawText(text, x, y + 1, paint);
                            this.canvas.DrawText(text, x, y - 1, paint);
                        }
                    }

                    // The main text is drawn last and at (x, y), so it covers the middle of the
                    // effect layers and only their offsets stay visible.
                    paint.SetARGB(textColor.A, textColor.R, textColor.G, textColor.B);
                    this.canvas.DrawText(text, x, y, paint);

                    typeface = null;
                    paint = null;

                    return result;
                }

                /// <summary>
                /// Uploads the render bitmap into the given texture, generating a new texture when none is given.
                /// </summary>
                public bool UploadBitmap(int textureID)
                {
                    // Zero or a negative id means the caller has no texture yet, so one is
                    // generated into textureIds[0]; a positive id is reused and its contents are replaced.
                    if (textureID <= 0)
                    {
                        GL.GenTextures(1, this.textureIds);
                        this.CheckGLError();
                    }
                    else
                    {
                        this.textureIds[0] = textureID;
                    }

                    // If no usable name is in textureIds[0], this returns false before binding
                    // anything, and the bitmap is kept.
                    if (this.textureIds[0] <= 0)
                    {
                        return false;
                    }

                    GL.BindTexture(TextureTarget.Texture2D, this.textureIds[0]);
                    this.CheckGLError();
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
                    this.CheckGLError();
                    // The minifying filter samples mipmaps, so the GenerateMipmap call below is
                    // needed; with only level 0 present the texture would be incomplete under this
                    // filter.
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.NearestMipmapLinear);
                    this.CheckGLError();
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.ClampToEdge);
                    this.CheckGLError();
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.ClampToEdge);
                    this.CheckGLError();

                    // LockPixels supplies the bitmap's pixel memory for the copy into level 0,
                    // sized from the bitmap's width and height, and the pixels are unlocked as
                    // soon as TexImage2D returns.
                    GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, this.bitmap.Width, this.bitmap.Height, 0, PixelFormat.Rgba, PixelType.UnsignedByte, this.bitmap.LockPixels());
                    this.CheckGLError();
                    this.bitmap.UnlockPixels();

                    GL.GenerateMipmap(TextureTarget.Texture2D);
                    this.CheckGLError();
                    GL.Flush();
                    // Finish blocks until every GL command issued so far has completed.
                    GL.Finish();
                    this.CheckGLError();

                    // The bitmap is recycled and nulled after the upload, so each bitmap can be
                    // uploaded once; DrawString and UploadBitmap need a new bitmap before
                    // they are called again.
                    this.bitmap.Recycle();
                    this.bitmap.Dispose();
                    this.bitmap = null;

                    // Unbinding leaves no texture bound, so later texture calls elsewhere cannot
                    // change this one.
                    GL.BindTexture(TextureTarget.Texture2D, 0);
                    this.CheckGLError();

                    return true;
                }

                /// <summary>
                /// Returns whichever id UploadBitmap last generated or was given, or the array's
                /// current value if UploadBitmap has not run yet.
                /// </summary>
                public uint GetCurrentTextureID()
                {
                    return (uint)this.textureIds[0];
                }

                /// <summary>
                /// Creates the vertex array and buffers for a textured quad at the given position and stores them in the text object.
                /// </summary>
                public void DrawText2D(float x, float y, float width, float height, ref VBOTextObject vboTextObject)
                {
                    // Corners go in the order (x,y), (x+width,y), (x,y+height), (x+width,y+height)
                    // with z fixed at 0; for x=10, y=20, width=100, height=30 they are (10,20),
                    // (110,20), (10,50), (110,50).
                    float[] vertices = new float[]
                    {
                        x, y, 0f,
                        x + width, y, 0f,
                        x, y + height, 0f,
                        x + width, y + height, 0f
                    };

                    // Each pair matches the vertex with the same index, so corner (x,y) maps to
                    // texture (0,0) and the opposite corner to (1,1).
                    ushort[] textureCoords = new ushort[] { 0, 0, 1, 0, 0, 1, 1, 1 };
                    // Triangles 0-1-2 and 1-2-3 share the edge from vertex 1 to vertex 2 and
                    // together cover the whole rectangle.
                    uint[] indices = new uint[] { 0, 1, 2, 1, 2, 3 };

                    uint vaoId;
                    uint textureCoordId;
                    uint indicesId;
                    uint vertexId;

                    // The vertex array is generated and bound first and is unbound only after all
                    // three buffers are filled.
                    GL.GenVertexArrays(1, out vaoId);
                    this.CheckGLError();
                    GL.BindVertexArray(vaoId);
                    this.CheckGLError();

                    // texture coordinates
                    GL.GenBuffers(1, out textureCoordId);
                    this.CheckGLError();
                    GL.BindBuffer(BufferTarget.ArrayBuffer, textureCoordId);
                    this.CheckGLError();
                    GL.BufferData<ushort>(BufferTarget.ArrayBuffer, (IntPtr)(textureCoords.Length * sizeof(ushort)), textureCoords, BufferUsage.StaticDraw);
                    this.CheckGLError();
                    GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                    this.CheckGLError();

                    // indices
                    GL.GenBuffers(1, out indicesId);
                    this.CheckGLError();
                    GL.BindBuffer(BufferTarget.ElementArrayBuffer, indicesId);
                    this.CheckGLError();
                    GL.BufferData<uint>(BufferTarget.ElementArrayBuffer, (IntPtr)(indices.Length * sizeof(uint)), indices, BufferUsage.StaticDraw);
                    this.CheckGLError();
                    GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
                    this.CheckGLError();

                    // vertices
                    GL.GenBuffers(1, out vertexId);
                    this.CheckGLError();
                    GL.BindBuffer(BufferTarget.ArrayBuffer, vertexId);
                    this.CheckGLError();
                    GL.BufferData<float>(BufferTarget.ArrayBuffer, (IntPtr)(vertices.Length * sizeof(float)), vertices, BufferUsage.DynamicDraw);
                    this.CheckGLError();
                    GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                    this.CheckGLError();

                    GL.BindVertexArray(0);
                    this.CheckGLError();

                    // When vboTextObject is null, the buffers and vertex array are still created,
                    // but their ids are kept nowhere.
                    if (vboTextObject != null)
                    {
                        vboTextObject.vaoID = vaoId;
                        // The texture id is taken from textureIds[0], so UploadBitmap has to run first for
                        // the quad to show this text.
                        vboTextObject.TextureId = (uint)this.textureIds[0];
                        vboTextObject.IndicsId = indicesId;
                        // IndicsLength is 6, the element count for two triangles, which matches
                        // the Triangles mode set below.
                        vboTextObject.IndicsLength = indices.Length;
                        vboTextObject.VertexId = vertexId;
                        vboTextObject.TextureCoordId = textureCoordId;
                        vboTextObject.graphicElement = "2DText";
                        vboTextObject.drawOpaque = true;
                        vboTextObject.openGLType = BeginMode.Triangles;
                    }

                    textureCoords = null;
                    vertices = null;
                    indices = null;
                }

                private void CheckGLError()
                {
                }
            }
        }
    }
}
