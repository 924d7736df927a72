/*
 * Prepares the map view's drawing resources: CPU-side vertex, color and index arrays for texts,
 * labels, line graphics and point graphics, GL texture names for screen tiles and raster layers,
 * bitmap textures registered in _nodeTextures under BitmapType keys, and a vertex array with three
 * buffer objects. Slot counts for tiles and raster layers come from the view size in 256-pixel
 * steps, so they have to be recomputed when Width or Height change. Every GL call works on the GL
 * context that is current on the calling thread. Failures in the texture and buffer setup are
 * caught and passed to RaiseOnMapViewError and _mapDiagnostics instead of being rethrown. The file
 * also has helpers that truncate plane coordinates and split integers into digits.
 */
using System;
using Brimeto.Solvarix.MapView.Rendering;
using System.Collections.Generic;
using Android.Graphics;
using OpenTK.Graphics.ES30;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Brimeto.Solvarix.Tools;
using GL = OpenTK.Graphics.ES30.GL;
using PixelFormat = OpenTK.Graphics.ES30.PixelFormat;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        /*#**************** private methods **********************#*/

        /// <summary>
        /// Initializes the crosshair, label, graphic and graphic point arrays.
        /// </summary>
        private void InitializeGraphicArrays()
        {
            // The current and drawn version counters of each group are both set to zero, so after
            // a reset they match until one of them moves.
            _drawnSolvarixTextVersion = 0;

            _solvarixTextCount = 0;
            _solvarixTextVersion = 0;

            // Each text element takes 12 position floats, 8 atlas floats, 12 color floats, 12
            // anchor floats and 6 indices. Capacity is InitialTextElementCount plus 1000 elements
            // for each unit of ScreenGraphicExtraBuffer; with a value of 2 that adds 2000 spare
            // elements.
            _solvarixTextPositions = new float[(InitialTextElementCount + (ScreenGraphicExtraBuffer * 1000)) * 12];

            _solvarixTextAtlasCoords = new float[(InitialTextElementCount + (ScreenGraphicExtraBuffer * 1000)) * 8];

            _solvarixTextColors = new float[(InitialTextElementCount + (ScreenGraphicExtraBuffer * 1000)) * 12];

            _solvarixTextAnchors = new float[(InitialTextElementCount + (ScreenGraphicExtraBuffer * 1000)) * 12];

            _solvarixTextIndices = new uint[(InitialTextElementCount + (ScreenGraphicExtraBuffer * 1000)) * 6];

            _drawnGisLabelVersion = 0;

            _gisLabelCount = 0;
            _gisLabelVersion= 0;

            // Labels use the same strides and the same capacity as the text arrays above.
            _gisLabelPositions = new float[(InitialTextElementCount + (ScreenGraphicExtraBuffer * 1000)) * 12];

            _gisLabelAtlasCoords = new float[(InitialTextElementCount + (ScreenGraphicExtraBuffer * 1000)) * 8];

            _gisLabelColors = new float[(InitialTextElementCount + (ScreenGraphicExtraBuffer * 1000)) * 12];

            _gisLabelAnchors = new float[(InitialTextElementCount + (ScreenGraphicExtraBuffer * 1000)) * 12];

            _gisLabelIndices = new uint[(InitialTextElementCount + (ScreenGraphicExtraBuffer * 1000)) * 6];

            _drawnGraphicVersion = 0;

            _graphicVersion = 0;

            // Line graphics use 6 vertex floats, 8 color floats and 2 indices per element. Their
            // spare room comes from GraphicExtraBuffer, not ScreenGraphicExtraBuffer.
            _graphicLineVertices = new float[(InitialGraphicElementCount + (GraphicExtraBuffer * 1000)) * 6];

            _graphicLineColors = new float[(InitialGraphicElementCount + (GraphicExtraBuffer * 1000)) * 8];

            _graphicLineIndices = new uint[(InitialGraphicElementCount + (GraphicExtraBuffer * 1000)) * 2];

            _drawnPointGraphicVersion = 0;
            _pointGraphicVersion = 0;

            // Point graphics share the line strides and GraphicExtraBuffer but start from their
            // own InitialGraphicPointElementCount.
            _pointGraphicLineVertices = new float[(InitialGraphicPointElementCount + (GraphicExtraBuffer * 1000)) * 6];

            _pointGraphicLineColors = new float[(InitialGraphicPointElementCount + (GraphicExtraBuffer * 1000)) * 8];

            _pointGraphicLineIndices = new uint[(InitialGraphicPointElementCount + (GraphicExtraBuffer * 1000)) * 2];
        }

        private void InitializeScreenTextedGraphicArray(out uint[] ar)
        {
            // Integer division gives whole 256-pixel tiles plus a margin of 12 on each axis; for a
            // 1080x1920 view that is (4 + 12) * (7 + 12) = 304 slots.
            int slotCount = (Width / 256 + 12) * (Height / 256 + 12);

            // Each slot gets 12 vertex floats, 8 texture-coordinate floats and 6 indices, with the
            // same slot count as the texture names below.
            _screenTileVertices = new float[slotCount * 12];

            _screenTileTexCoords = new float[slotCount * 8];

            _screenTileIndices = new uint[slotCount * 6];

            // One GL texture name per slot, filled in place by GenerateTextures.
            ar = new uint[slotCount];

            GenerateTextures(ref ar);
        }


        private void InitializeScreenTexturedGraphicArray(out uint[] @as)
        {
            // Same slot formula as the overload above, but only texture names are reserved and no
            // vertex arrays are touched.
            int slotCount = (Width / 256 + 12) * (Height / 256 + 12);
            @as = new uint[slotCount];

            GenerateTextures(ref @as);
        }

        public void InitialRasterTiles(List<int> rastercountList)
        {
            // The cap uses a margin of 6 instead of 12; for a 1080x1920 view it is (4 + 6) * (7 +
            // 6) = 130 textures per layer.
            int textureCap = (Width / 256 + 6) * (Height / 256 + 6);
            // The existing sets are reused only when there are some, their layer count matches the
            // request and RasterCountChanged reports no change against the cap. In every other
            // case all sets are rebuilt.
            if (_rasterTextureSets.Count != 0&& _rasterTextureSets.Count == rastercountList.Count)
            {
                if (!RasterCountChanged(rastercountList, textureCap))
                {
                    return;
                }
            }
            foreach (uint[] value in _rasterTextureSets)
            {
                // Texture 2D is unbound before deletion, and Finish blocks until the GL has run
                // the delete before the next set is processed.
                GL.BindTexture(TextureTarget.Texture2D, 0);
                CheckMapGLError();
                GL.DeleteTextures(value.Length, value);
                CheckMapGLError();
                GL.Flush();
                GL.Finish();
                CheckMapGLError();
            }
            acc = true;
            // Both lists are cleared together so the per-layer reuse flags stay aligned with the
            // texture sets rebuilt below.
            _rasterTextureSets.Clear();
            _rasterTextureSetReused.Clear();
            foreach (int requestedCount in rastercountList)
            {
                // Each layer gets the smaller of its requested count and the cap; _rasterTextureSets and _rasterTextureSetReused stay
                // index-aligned, one entry per layer.
                InitializeScreenTextedGraphicArray((requestedCount > textureCap) ? textureCap : requestedCount, out uint[] item);
                _rasterTextureSets.Add(item);
                _rasterTextureSetReused.Add(false);
            }
        }
        /// <summary>
        /// Reserves exactly rasterTileCount texture names; a count of zero leaves an empty array,
        /// because GenerateTextures skips the GL call for empty arrays.
        /// </summary>
        private void InitializeScreenTextedGraphicArray(int rasterTileCount, out uint[] ar)
        {
            ar = new uint[rasterTileCount];
            GenerateTextures(ref ar);
        }
        /// <summary>
        /// Truncates the coordinate, in hundredths, to a multiple of ten.
        /// </summary>
        ///<param name ='coord'> The plane coordinate to be encoded.</param> 
        private int[] EncodeCoords(PlaneCoordinate coord)
        {
            // Scaling by 100 and casting truncates toward zero, so 1234.567 becomes 123456 and
            // -12.345 becomes -1234.
            int eastingCm = (int)(coord.easting * 100.0);
            int northingCm = (int)(coord.northing * 100.0);
            int[] eastingDigits = ToReverseDigitArray(eastingCm);
            int[] northingDigits = ToReverseDigitArray(northingCm);
            // Subtracting the lowest digit clears the last place: 123456 - 6 = 123450, and -1234 -
            // (-4) = -1230, so negative values also move toward zero.
            return new int[2]
            {
            eastingCm - eastingDigits[0],
            northingCm - northingDigits[0]
            };
        }
        /// <summary>
        /// Returns the decimal digits least significant first, e.g. 305 gives [5, 0, 3]. Only the
        /// first entry is read by EncodeCoords.
        /// </summary>
        public int[] ToReverseDigitArray(int n)
        {
            if (n == 0)
            {
                // Zero is handled separately because the loop below would return an empty array;
                // the result here is a single 0 digit.
                return new int[1];
            }

            var digits = new List<int>();
            while (n != 0)
            {
                // For negative input the C# remainder is negative, so -1234 yields [-4, -3, -2,
                // -1].
                digits.Add(n % 10);
                n /= 10;
            }

            return digits.ToArray();
        }

        /// <summary>
        /// Returns the value of the specified string entry in the config file.
        /// </summary>
        /// <param name="key">the key to search the configuration for</param>
        /// <returns>A string value corresponding to the key.</returns>
        private string getConfigEntry(string key)
        {
            // The result starts as an empty string, and whatever FindEntry leaves in it is
            // returned, so callers test for empty rather than null.
            string result = string.Empty;
            config.FindEntry(key, ref result);
            return result;
        }

        /// <summary>
        /// Decodes a drawable and, when colorKey names a non-empty config color, returns a tinted
        /// copy on a new ARGB_8888 bitmap. Otherwise it returns the decoded bitmap unchanged.
        /// </summary>
        private Bitmap ProcessRedundantWidgetJava(int id, string colorKey, Bitmap.Config bitmapConfig)
        {
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InPreferredConfig = bitmapConfig;
            options.InDither = true;
            // InScaled false decodes the resource at its stored pixel size, without density
            // scaling.
            options.InScaled = false;

            Android.Graphics.Bitmap decodeResource =  BitmapFactory.DecodeResource(Resources, id, options);

            if (string.IsNullOrEmpty(colorKey)) return decodeResource;

            string glColor = getConfigEntry(colorKey);
            if (string.IsNullOrEmpty(glColor)) return decodeResource;

            // ParseColor throws on a string it cannot parse. SrcAtop paints the color only where
            // the source has pixels and keeps the source alpha, so the cursor shape keeps its
            // outline and transparency.
            ColorFilter colorFilter = new PorterDuffColorFilter(Android.Graphics.Color.ParseColor(glColor), PorterDuff.Mode.SrcAtop);
            Android.Graphics.Bitmap output = Android.Graphics.Bitmap.CreateBitmap(decodeResource.Width, decodeResource.Height, Android.Graphics.Bitmap.Config.Argb8888);
            Canvas canvasOutput = new Canvas(output);
            Paint paint = new Paint();
            paint.AntiAlias = true;
            paint.SetColorFilter(colorFilter);
            canvasOutput.DrawBitmap(decodeResource, 0, 0, paint);
            return output;
        }


        /// <summary>
        /// Loads all the bitmap textures used for the expandable widgets
        /// </summary>
        private void InitGraphicBitmaps(Bitmap.Config bitmapConfig)
        {
            // Decodes the widget bitmaps, uploads each one as a mipmapped texture and registers
            // its name in _nodeTextures.
            List<Android.Graphics.Bitmap> images = default(List<Android.Graphics.Bitmap>);
            uint[] nodeTextureIds = default(uint[]);
            int index = default(int);

            try
            {
                var options = new BitmapFactory.Options();
                options.InPreferredConfig = bitmapConfig;
                options.InDither = true;
                options.InScaled = false;

                images = new List<Android.Graphics.Bitmap>();


                // The order of the images in this list must match the switch below, which maps
                // each index to its BitmapType. Inserting an image here shifts every later
                // registration.
                images.Add(ProcessRedundantWidgetJava(Resource.Drawable.CursorRed, GnssCursorRedColorKey, bitmapConfig));
                images.Add(ProcessRedundantWidgetJava(Resource.Drawable.CursorAmber, GnssCursorAmberColorKey, bitmapConfig));
                images.Add(ProcessRedundantWidgetJava(Resource.Drawable.CursorGreen, GnssCursorGreenColorKey, bitmapConfig));
                images.Add(BitmapFactory.DecodeResource(Resources, Resource.Drawable.NodeAtlas, options));
                images.Add(BitmapFactory.DecodeResource(Resources, Resource.Drawable.FontAtlas, options));
                images.Add(BitmapFactory.DecodeResource(Resources, Resource.Drawable.Stamp_RedCross, options));
                images.Add(BitmapFactory.DecodeResource(Resources, Resource.Drawable.Stamp_GreenTick, options));
                images.Add(BitmapFactory.DecodeResource(Resources, Resource.Drawable.Stamp_Exclamation, options));
                images.Add(BitmapFactory.DecodeResource(Resources, Resource.Drawable.Stamp_Question, options));
                images.Add(BitmapFactory.DecodeResource(Resources, Resource.Drawable.Stamp_Camera, options));
                images.Add(BitmapFactory.DecodeResource(Resources, Resource.Drawable.takephoto, options));
                images.Add(BitmapFactory.DecodeResource(Resources, Resource.Drawable.takesketch, options));
                // The font atlas size is read before any null check, so a failed font atlas decode
                // throws here. The catch block is then reached and no textures are uploaded.
                _fontAtlasWidth = images[4].Width;
                _fontAtlasHeight = images[4].Height;
                nodeTextureIds = new uint[images.Count];
                // Names are generated for all twelve images at once and consumed by index in the
                // loop below.
                GL.GenTextures(images.Count, nodeTextureIds);
                CheckMapGLError();
                for (index = 0; index < nodeTextureIds.Length; index++)
                {
                    GL.BindTexture(TextureTarget.Texture2D, nodeTextureIds[index]);
                    CheckMapGLError();
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
                    CheckMapGLError();
                    // The mipmap minifying filter needs the mip levels built by GenerateMipmap
                    // further down; without them the texture is incomplete for sampling.
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.NearestMipmapLinear);
                    CheckMapGLError();
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.ClampToEdge);
                    CheckMapGLError();
                    GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.ClampToEdge);
                    CheckMapGLError();

                    // A failed decode leaves its texture name generated but empty and unregistered
                    // in _nodeTextures.
                    if (Java.Lang.Object.ReferenceEquals(images[index], null))
                    {
                        _mapDiagnostics.MapDiagnostics(string.Format("InitGraphicBitmaps: Bitmap \"{0}\" not assigned!", index));
                        continue;
                    }

                    // LockPixels supplies the bitmap's pixel pointer for the upload. The unlock
                    // below has to follow the upload before the bitmap is recycled.
                    GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, images[index].Width, images[index].Height, 0,
                    PixelFormat.Rgba, PixelType.UnsignedByte, images[index].LockPixels());
                    CheckMapGLError();
                    images[index].UnlockPixels();
                    GL.GenerateMipmap(TextureTarget.Texture2D);
                    CheckMapGLError();
                    GL.Flush();
                    GL.Finish();
                    CheckMapGLError();
                    // Once the pixels are on the GPU, the bitmap is recycled, disposed and its
                    // list slot is cleared.
                    images[index].Recycle();
                    ((Java.Lang.Object)images[index]).Dispose();
                    images[index] = null;
                    GL.BindTexture(TextureTarget.Texture2D, 0);
                    CheckMapGLError();
                    // _nodeTextures.Add throws on a duplicate key, so calling this twice without clearing
                    // _nodeTextures ends in the catch below and later textures are not registered.
                    switch (index)
                    {
                        case 0:
                            _nodeTextures.Add(BitmapType.RedCursor, nodeTextureIds[index]);
                            break;
                        case 1:
                            _nodeTextures.Add(BitmapType.AmberCursor, nodeTextureIds[index]);
                            break;
                        case 2:
                            _nodeTextures.Add(BitmapType.GreenCursor, nodeTextureIds[index]);
                            break;
                        case 3:
                            _nodeTextures.Add(BitmapType.NodeAtlas, nodeTextureIds[index]);
                            break;
                        case 4:
                            _nodeTextures.Add(BitmapType.FontAtlas, nodeTextureIds[index]);
                            break;
                        case 5:
                            _nodeTextures.Add(BitmapType.Stamp_RedCross, nodeTextureIds[index]);
                            break;
                        case 6:
                            _nodeTextures.Add(BitmapType.Stamp_GreenTick, nodeTextureIds[index]);
                            break;
                        case 7:
                            _nodeTextures.Add(BitmapType.Stamp_Exclamation, nodeTextureIds[index]);
                            break;
                        case 8:
                            _nodeTextures.Add(BitmapType.Stamp_Question, nodeTextureIds[index]);
                            break;
                        case 9:
                            _nodeTextures.Add(BitmapType.Stamp_Camera, nodeTextureIds[index]);
                            break;
                        case 10:
                            _nodeTextures.Add(BitmapType.CursorCamera, nodeTextureIds[index]);
                            break;
                        case 11:
                            _nodeTextures.Add(BitmapType.CursorSketch, nodeTextureIds[index]);
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                RaiseOnMapViewError(e, -1);
                _mapDiagnostics.MapDiagnostics(e, "");
            }
        }

        /// <summary>
        /// Fills the given array in place with new GL texture names and skips the call when the
        /// array is empty. Errors are reported, not rethrown, so on failure the array may still
        /// hold zeros.
        /// </summary>
        private void GenerateTextures(ref uint[] _screenGLTextureId)
        {
            try
            {
                var length = _screenGLTextureId.Length;
                if (length != 0)
                {
                    GL.GenTextures(_screenGLTextureId.Length, _screenGLTextureId);
                    CheckMapGLError();
                }
            }
            catch (System.Exception e)
            {
                RaiseOnMapViewError(e, -1);
                _mapDiagnostics.MapDiagnostics(e, "");
            }
        }

        /// <summary>
        /// Each GL object group is created only while its field is still null, so repeated calls
        /// create only the groups that are still missing and leave existing names alone.
        /// </summary>
        private void InitializeFrameBuffer()
        {
            if (afq == null)
            {
                InitializeVertexArrays();
            }
            if (_streamVaos == null)
            {
                InitializeFrameBuffer2();
            }
            if (_spriteVariantIndexBuffers == null)
            {
                GenerateRenderBuffer();
            }
            if (_graphicLineBuffers == null)
            {
                GenerateFrameBuffer();
            }
            if (_textAndStreamBuffers == null)
            {
                GenerateFrameBufferTexture();
            }
        }

        /// <summary>
        /// Initializes the vertex and array buffers.
        /// </summary>
        private void InitializeVertexArrays()
        {
            try
            {
                // One vertex array name goes into afr and three buffer names into afq. afq is
                // assigned only after the vertex array is generated, so an exception there leaves
                // afq null and the next InitializeFrameBuffer call tries again.
                afr = new uint[] { 0 };

                OpenTK.Graphics.ES30.GL.GenVertexArrays(afr.Length, afr);
                CheckMapGLError();

                afq = new uint[3];

                OpenTK.Graphics.ES30.GL.GenBuffers(afq.Length, afq);
                CheckMapGLError();
            }
            catch (System.Exception e)
            {
                RaiseOnMapViewError(e, -1);
                _mapDiagnostics.MapDiagnostics(e, "");
            }
        }
    }
}
