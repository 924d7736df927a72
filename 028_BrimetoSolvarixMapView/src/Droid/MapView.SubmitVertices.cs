/*
 * Uploads map geometry into OpenGL ES 3.0 buffer objects for the Android map view. RenderVertices
 * walks the visible graphic objects of one render type while holding a lock on their dictionary,
 * and gives each element a new vertex array object plus vertex, index and, for image content,
 * texture-coordinate buffers, storing the generated ids on the element itself. The three
 * DrawSubmit methods instead take arrays from a streaming method and refill buffers whose ids a
 * companion getter supplies for the type: one for plain vertices, one adding two extra attribute
 * arrays, and one for bitmap layers. Each GL call is followed by CheckMapGLError, and each buffer
 * is unbound once filled, so later calls start with nothing bound.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net.Wifi;
using Android.OS;
using Android.Text;
using Android.Util;
using OpenTK.Graphics.ES30;
using System.Runtime.Versioning;
using BitmapType = Brimeto.Solvarix.MapView.Rendering.BitmapType;
using TextureParameterName = OpenTK.Graphics.ES30.TextureParameterName;
using TriangleFace = OpenTK.Graphics.ES30.TriangleFace;

namespace Brimeto.Solvarix.MapView.Droid
{
    ///<summary>
    ///MapView class for Android
    ///</summary>
    public partial class MapView : OpenTK.Platform.Android.AndroidGameView, Brimeto.Solvarix.MapView.Droid.Interface.IMapView
    {

        int mapHeight;

        int mapWidth;

        float widthFactor;

        float heightFactor;

        float aspectRatio;

      

        /// <summary>
        /// Creates GPU objects for every drawable element of the given type; IsFromImage adds a
        /// texture-coordinate buffer and excludes elements that have no texture coordinates.
        /// </summary>
        private void RenderVertices(SolvarixRenderType Type, bool IsFromImage = false)
        {
            Dictionary<string, VBOGraphicObject> currentDictionary = GetSolvarixGraphicElementList(Type, false);
            // Any of the three guards ends the call with nothing uploaded; GL calls need a
            // context, and a stopped renderer should not touch GL state.
            if (GraphicsContext == null)
            {
                return;
            }
            if (currentDictionary == null)
            {
                return;
            }
            if (RenderingStopped)
            {
                return;
            }
            // The lock keeps other threads from changing the dictionary mid-loop, since changing a
            // Dictionary during a foreach throws.
            lock (currentDictionary)
            {
                // Only objects whose Show flag is set are uploaded, so hidden objects keep
                // whatever ids they already have.
                foreach (var kvp in currentDictionary.Values.Where(x => x.Show))
                {
                    foreach (var item in kvp.vboGraphicElements)
                    {
                        // An element needs both vertices and indices to be drawn as indexed
                        // geometry, so one lacking either is skipped rather than failing.
                        if (item.verticesArray == null || item.indicesArray == null)
                        {
                            continue;
                        }

                        if (IsFromImage && item.texturesArray == null)
                        {
                            continue;
                        }

                        // Ids are written straight into the element's fields, which is how the
                        // draw pass later finds this element's buffers.
                        GL.GenVertexArrays(1, out item.vaoID);
                        CheckMapGLError();
                        GL.BindVertexArray(item.vaoID);
                        CheckMapGLError();
                        GL.GenBuffers(1, out item.VertexId);
                        CheckMapGLError();
                        GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, item.VertexId);
                        CheckMapGLError();
                        // Size is in bytes: entry count times 4, so 120 entries give 480 bytes.
                        // Vertices use DynamicDraw while indices and texture coordinates use
                        // StaticDraw.
                        GL.BufferData(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, (IntPtr)(item.verticesArray.Length * 4), item.verticesArray, OpenTK.Graphics.ES30.BufferUsage.DynamicDraw);
                        CheckMapGLError();
                        GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, 0);
                        CheckMapGLError();
                        GL.GenBuffers(1, out item.IndicsId);
                        CheckMapGLError();
                        GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ElementArrayBuffer, item.IndicsId);
                        CheckMapGLError();
                        // The byte count comes from IndicsLength rather than the array length; an
                        // IndicsLength of 36 gives 144 bytes.
                        GL.BufferData(OpenTK.Graphics.ES30.BufferTarget.ElementArrayBuffer, (IntPtr)(item.IndicsLength * 4), item.indicesArray, OpenTK.Graphics.ES30.BufferUsage.StaticDraw);
                        CheckMapGLError();
                        GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ElementArrayBuffer, 0);
                        CheckMapGLError();

                        // Texture coordinates are only uploaded for image content, matching the
                        // earlier skip of elements without them.
                        if (IsFromImage)
                        {
                            GL.GenBuffers(1, out item.TextureCoordId);
                            CheckMapGLError();
                            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, item.TextureCoordId);
                            CheckMapGLError();
                            GL.BufferData(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, (IntPtr)(item.texturesArray.Length * 2), item.texturesArray, OpenTK.Graphics.ES30.BufferUsage.StaticDraw);
                            CheckMapGLError();
                            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, 0);
                            CheckMapGLError();
                        }

                        // Unbinding the vertex array keeps the next element's bindings from being
                        // recorded into this element's object.
                        GL.BindVertexArray(0);
                        CheckMapGLError();
                    }
                }
            }
        }

        /// <summary>
        /// Refills the existing buffers of a render type with freshly streamed arrays; BufferData
        /// reallocates each buffer at the new array size, so the arrays may grow or shrink between
        /// calls.
        /// </summary>
        private void DrawSubmitVertices(SolvarixRenderType Type)
        {
            StreamVertices(Type, out var VerticesArray, out var TextureCoordArray, out var IndicesArray);

            GetOtherBuffers(Type, out var vao, out var TriangleVerticesId, out var TriangleTexturesIdId, out var IndiciesId);
            // The type's vertex array stays bound while its buffers are filled and is unbound at
            // the end.
            GL.BindVertexArray(vao);
            CheckMapGLError();

            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, TriangleVerticesId);
            CheckMapGLError();
            // Byte size is entry count times 4; 600 entries become 2400 bytes.
            GL.BufferData(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, (IntPtr)(VerticesArray.Length * 4), VerticesArray, OpenTK.Graphics.ES30.BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, 0);
            CheckMapGLError();

            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, TriangleTexturesIdId);
            CheckMapGLError();
            // Texture coordinates go into their own buffer, sized the same way as the vertices.
            GL.BufferData(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, (IntPtr)(TextureCoordArray.Length * 4), TextureCoordArray, OpenTK.Graphics.ES30.BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, 0);
            CheckMapGLError();

            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ElementArrayBuffer, IndiciesId);
            CheckMapGLError();
            // Indices are written last in this method, after both attribute buffers.
            GL.BufferData(OpenTK.Graphics.ES30.BufferTarget.ElementArrayBuffer, (IntPtr)(IndicesArray.Length * 4), IndicesArray, OpenTK.Graphics.ES30.BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ElementArrayBuffer, 0);
            CheckMapGLError();

            GL.BindVertexArray(0);
            CheckMapGLError();
        }

        /// <summary>
        /// Same sequence as the plain overload, but streams and uploads two extra per-vertex
        /// arrays, giving five buffers under one vertex array.
        /// </summary>
        private void DrawSubmitExtendedVertices(SolvarixRenderType Type)
        {
            StreamExtendedVertices(Type, out var VerticesArray, out var TextureCoordArray, out var ExtraArray1, out var ExtraArray2, out var IndicesArray);

            // The getter supplies ids in the same order as the streamed arrays, so each array goes
            // into its matching buffer.
            GetExtendedBuffers(Type, out var vao, out var TriangleVerticesId, out var TriangleTexturesIdId, out var ExtraBuffer1Id, out var ExtraBuffer2Id, out var IndiciesId);
            GL.BindVertexArray(vao);
            CheckMapGLError();

            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, TriangleVerticesId);
            CheckMapGLError();
            GL.BufferData(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, (IntPtr)(VerticesArray.Length * 4), VerticesArray, OpenTK.Graphics.ES30.BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, 0);
            CheckMapGLError();

            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, TriangleTexturesIdId);
            CheckMapGLError();
            GL.BufferData(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, (IntPtr)(TextureCoordArray.Length * 4), TextureCoordArray, OpenTK.Graphics.ES30.BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, 0);
            CheckMapGLError();

            // Both extra arrays follow the vertex and texture buffers and use the same
            // 4-bytes-per-entry sizing.
            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, ExtraBuffer1Id);
            CheckMapGLError();
            GL.BufferData(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, (IntPtr)(ExtraArray1.Length * 4), ExtraArray1, OpenTK.Graphics.ES30.BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, 0);
            CheckMapGLError();

            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, ExtraBuffer2Id);
            CheckMapGLError();
            GL.BufferData(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, (IntPtr)(ExtraArray2.Length * 4), ExtraArray2, OpenTK.Graphics.ES30.BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, 0);
            CheckMapGLError();

            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ElementArrayBuffer, IndiciesId);
            CheckMapGLError();
            // Indices are again uploaded last, after the four attribute buffers.
            GL.BufferData(OpenTK.Graphics.ES30.BufferTarget.ElementArrayBuffer, (IntPtr)(IndicesArray.Length * 4), IndicesArray, OpenTK.Graphics.ES30.BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ElementArrayBuffer, 0);
            CheckMapGLError();

            // Unbinding here leaves no vertex array bound for whatever GL work follows.
            GL.BindVertexArray(0);
            CheckMapGLError();
        }

        /// <summary>
        /// Bitmap-layer variant, with its own streaming method and buffer getter, keyed by
        /// BitmapType.
        /// </summary>
        private void DrawSubmitVertices(Rendering.BitmapType Type)
        {
            StreamVertices1(Type, out var VerticesArray, out var TextureCoordArray, out var IndicesArray);
            GetOtherBuffers1(Type, out var vao, out var TriangleVerticesId, out var TriangleTexturesIdId, out var IndiciesId);

            // For Overlay the type's vertex array is never bound, so the returned vao is not used
            // and the buffers are filled under whatever vertex array is already bound.
            if (Type != Rendering.BitmapType.Overlay)
            {
                GL.BindVertexArray(vao);
                CheckMapGLError();
            }

            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, TriangleVerticesId);
            CheckMapGLError();
            GL.BufferData(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, (IntPtr)(VerticesArray.Length * 4), VerticesArray, OpenTK.Graphics.ES30.BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, 0);
            CheckMapGLError();

            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ElementArrayBuffer, IndiciesId);
            CheckMapGLError();
            // In this overload indices are uploaded before texture coordinates; each buffer is
            // bound and unbound on its own, so the order does not change the data.
            GL.BufferData(OpenTK.Graphics.ES30.BufferTarget.ElementArrayBuffer, (IntPtr)(IndicesArray.Length * 4), IndicesArray, OpenTK.Graphics.ES30.BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ElementArrayBuffer, 0);
            CheckMapGLError();

            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, TriangleTexturesIdId);
            CheckMapGLError();
            GL.BufferData(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, (IntPtr)(TextureCoordArray.Length * 4), TextureCoordArray, OpenTK.Graphics.ES30.BufferUsage.StaticDraw);
            CheckMapGLError();
            GL.BindBuffer(OpenTK.Graphics.ES30.BufferTarget.ArrayBuffer, 0);
            CheckMapGLError();

            // Mirrors the earlier Overlay test, so the vertex array is unbound only when this
            // method bound it.
            if (Type != Rendering.BitmapType.Overlay)
            {
                GL.BindVertexArray(0);
                CheckMapGLError();
            }
        }
    }
}
