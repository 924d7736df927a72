/*
 * Draws map geometry held in OpenGL ES 3.0 buffer objects through OpenTK.
 * DrawBufferObjectsWithoutNodes rewrites node quad corners in a shared float array, uploads the
 * arrays and draws them as textured triangles. RenderAction filters VBOObject entries and hands
 * each to DrawTextureVBO, which sets shader uniforms, optionally including a rotation about the
 * entry's centroid, and draws it. RenderActionConnectedBuffers numbers entries for
 * DrawVBOBounding, and the two Calc helpers rescale size values by rotation angle and zoom. No
 * method here selects a shader program, so the one whose uniform locations sit in
 * _textureProgramUniforms must already be current.
 */
using Android.Content;
using Brimeto.Solvarix.MapView.Rendering;
using Android.Util;
using Android.Graphics;
using Android.Opengl;
using Android.Locations;
using Java.Nio;
using System;
using System.Threading.Tasks;
using Android.Views;
using System.Xml.Serialization;
using Brimeto.Solvarix.Core.Utils;
using OpenTK.Graphics.ES30;
using OpenTK;
using OpenTK.Platform.Android;
using Matrix4 = OpenTK.Matrix4;
using Vector3 = OpenTK.Vector3;
using Vector4 = OpenTK.Vector4;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Android.Provider;
using System.Collections.Generic;
using Brimeto.Solvarix.MapView.Droid.Core.Tools;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Android.OS;
using static Android.Graphics.Paint;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Brimeto.Solvarix.Core.Cloud.Sync;
using Color = Android.Graphics.Color;
using Point = Android.Graphics.Point;
using Android.Runtime;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Tools;
using Environment = System.Environment;
using Task = System.Threading.Tasks.Task;
using Brimeto.Solvarix.IDiagnostics;
using AndroidX.Core.Content;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// TPM MapView for droid
    /// </summary>
    public partial class MapView : AndroidGameView, Interface.IMapView
    {
        #region Methods

        /// <summary>
        /// Draws all node quads of one bitmap type in a single DrawElements call, using the texture
        /// that _nodeTextures holds for drawBmpType. distmult sets the quad half-width.
        /// thisDrawFinalTexture, together with aax and abf, decides whether texture coordinates and
        /// indices are re-uploaded before drawing.
        /// </summary>
        private void DrawBufferObjectsWithoutNodes(BitmapType drawBmpType, float distmult, bool thisDrawFinalTexture)
        {
            uint textureid;
            bool NichtGebind = false;
            var mode = _nodeTextures;

            // Nothing is drawn without the node texture map, because the texture id for
            // drawBmpType is read from it further down.
            if (mode == null)
                return;

            // Both sprite index buffer fields must exist before anything is read or drawn;
            // otherwise the call returns without touching any GL state.
            if (_spriteVariantIndexBuffers == null || _spriteIndexBuffer == null)
                return;

            bool extraPass = false;
            float[] floats;
            float[] texCoords;
            uint[] uints;
            // The float array holds three floats per vertex, and twelve per node quad as the
            // writes below use them. texCoords and uints are the matching texture coordinate and
            // index arrays for the same bitmap type.
            GettingMappedBufferInformation(drawBmpType, out floats, out texCoords, out uints);

            uint buffer04, buffer05, buffer06, buffer07;
            // buffer04 is bound as the vertex array object, buffer05 receives positions, buffer06
            // texture coordinates and buffer07 indices.
            GetIndicesPartioningIDMapped(drawBmpType, out buffer04, out buffer05, out buffer06, out buffer07);

            // The buffer ids are fetched before this check, but no GL call happens until all three
            // arrays are present.
            if (floats == null || texCoords == null || uints == null)
                return;

            // Quad positions are rebuilt only when vertices are flagged as changed and aax is set.
            // This method does not clear _verticesChanged.
            if (_verticesChanged)
            {
                if (aax)
                {
                    try
                    {
                        // With no nodes of this bitmap type, the position buffer is not touched
                        // and extraPass stays false.
                        if (GetNodeCount(drawBmpType, false) > 0)
                        {
                            // The lock keeps _nodeBuffers from changing while its values are
                            // enumerated, provided other code locks on the same object.
                            lock (_nodeBuffers)
                            {
                                foreach (var value in _nodeBuffers.Values)
                                {
                                    var item = value as VBONodeObject;
                                    // Entries that are not VBONodeObject are skipped and keep
                                    // their previous corners.
                                    if (item != null)
                                    {
                                        // Node types 2, 3, 6, 22 and 28 get the smallest
                                        // half-width and type 5 a medium one. With distmult 5 the
                                        // half-width is 2 for the first group, about 3.33 for type
                                        // 5 and 5 for every other type.
                                        float halfWidth = distmult;
                                        switch (item.Nodetype)
                                        {
                                            case 2:
                                            case 3:
                                            case 6:
                                            case 22:
                                            case 28:
                                                halfWidth /= 2.5f;
                                                break;
                                            case 5:
                                                halfWidth /= 1.5f;
                                                break;
                                        }

                                        // Each node owns twelve floats starting at ListIndex * 12,
                                        // so ListIndex 3 writes floats 36 to 47. Only the x and y
                                        // slots are written; the z slots 2, 5, 8 and 11 keep
                                        // whatever the array already held.
                                        int offset = item.ListIndex * 12;
                                        // Corners form a square of half-width h = halfWidth around the
                                        // centroid: slot 0 is (x-h, y-h), slot 3 is (x+h,
                                        // y-h), slot 6 is (x-h, y+h), slot 9 is (x+h,
                                        // y+h). With centroid (100, 50) and halfWidth 2 the square
                                        // spans 98..102 by 48..52.
                                        floats[offset + 9] = (float)((double)item.CentroidX + (double)halfWidth);
                                        floats[offset + 0] = (float)((double)item.CentroidX - (double)halfWidth);
                                        floats[offset + 10] = (float)((double)item.CentroidY + (double)halfWidth);
                                        floats[offset + 4] = (float)((double)item.CentroidY - (double)halfWidth);
                                        floats[offset + 1] = (float)((double)item.CentroidY - (double)halfWidth);
                                        floats[offset + 6] = (float)((double)item.CentroidX - (double)halfWidth);
                                        floats[offset + 3] = (float)((double)item.CentroidX + (double)halfWidth);
                                        floats[offset + 7] = (float)((double)item.CentroidY + (double)halfWidth);
                                    }
                                }
                            }

                            // The whole array is uploaded from offset zero as floats.Length * 4
                            // bytes, since a float is four bytes, so buffer05 must already have at
                            // least that much storage.
                            GL.BindBuffer(BufferTarget.ArrayBuffer, (int)buffer05);
                            CheckMapGLError();
                            GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, (IntPtr)(floats.Length * 4), floats);
                            CheckMapGLError();
                            GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                            CheckMapGLError();
                            // extraPass tells the final-texture block below that positions have
                            // already been uploaded in this call.
                            extraPass = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while rebuilding is reported and logged, and drawing continues
                        // with whatever the buffers already contain.
                        RaiseOnMapViewError(ex, -1);
                        _mapDiagnostics.MapDiagnostics(ex, "DrawBufferNodes");
                    }
                }
            }

            if (thisDrawFinalTexture)
            {
                // Re-uploading needs both aax and abf. Positions are sent here only if the rebuild
                // above did not already send them.
                if (aax && abf)
                {
                    if (!extraPass)
                    {
                        GL.BindBuffer(BufferTarget.ArrayBuffer, (int)buffer05);
                        CheckMapGLError();
                        GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, (IntPtr)(floats.Length * 4), floats);
                        CheckMapGLError();
                        GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                        CheckMapGLError();
                    }

                    GL.BindBuffer(BufferTarget.ArrayBuffer, (int)buffer06);
                    CheckMapGLError();
                    GL.BufferSubData(BufferTarget.ArrayBuffer, IntPtr.Zero, (IntPtr)(texCoords.Length * 4), texCoords);
                    CheckMapGLError();
                    GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                    CheckMapGLError();
                    // Indices are uploaded as four-byte unsigned ints, matching
                    // DrawElementsType.UnsignedInt in the draw below.
                    GL.BindBuffer(BufferTarget.ElementArrayBuffer, (int)buffer07);
                    CheckMapGLError();
                    GL.BufferSubData(BufferTarget.ElementArrayBuffer, IntPtr.Zero, (IntPtr)(uints.Length * 4), uints);
                    CheckMapGLError();
                    GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
                    CheckMapGLError();
                }
            }

            // The index count covers the full uints array, not just the nodes rewritten above.
            int indexCount = uints.Length;
            textureid = _nodeTextures[drawBmpType];
            // Rotation flags are cleared, the colour mode uniform is 0 and the alpha coefficient
            // is 1, the same defaults DrawTextureVBO sets before its own draw.
            GL.Uniform1(_textureProgramUniforms[(int)uniformsHandle.uniformUseRotations], 0);
            CheckMapGLError();
            GL.Uniform1(_textureProgramUniforms[(int)uniformsHandle.uniformCalcRotationMatrix], 0);
            CheckMapGLError();
            GL.Uniform1(_textureProgramUniforms[(int)uniformsHandle.uniformUsecolor], 0f);
            CheckMapGLError();
            GL.Uniform1(_textureProgramUniforms[(int)uniformsHandle.uniformAlphaModulateCoeff], 1f);
            CheckMapGLError();
            GL.BindTexture(TextureTarget.Texture2D, textureid);
            CheckMapGLError();
            // buffer04 is bound even when it is zero, which leaves the default vertex array bound.
            GL.BindVertexArray(buffer04);
            CheckMapGLError();
            // Attribute pointers are set only when _bindVertexAttributes is set, and the flag records whether the
            // array buffer binding has to be cleared afterwards.
            if (_bindVertexAttributes)
            {
                GL.BindBuffer(BufferTarget.ArrayBuffer, (int)buffer05);
                CheckMapGLError();
                // Positions feed attribute 0 as three floats per vertex, and texture coordinates
                // feed attribute 2 as two floats, both tightly packed with stride 0.
                GL.VertexAttribPointer(0, 3, VertexAttribPointerType.Float, false, 0, IntPtr.Zero);
                CheckMapGLError();
                GL.EnableVertexAttribArray(0);
                CheckMapGLError();
                GL.BindBuffer(BufferTarget.ArrayBuffer, (int)buffer06);
                CheckMapGLError();
                GL.VertexAttribPointer(2, 2, VertexAttribPointerType.Float, false, 0, IntPtr.Zero);
                CheckMapGLError();
                GL.EnableVertexAttribArray(2);
                CheckMapGLError();
                NichtGebind = true;
            }

            GL.BindBuffer(BufferTarget.ElementArrayBuffer, (int)buffer07);
            CheckMapGLError();
            // All indices in buffer07 are drawn as triangles, starting from offset zero.
            GL.DrawElements(BeginMode.Triangles, indexCount, DrawElementsType.UnsignedInt, IntPtr.Zero);
            CheckMapGLError();

            // The vertex array is unbound before the element array binding is reset, because that
            // binding is stored in the bound vertex array object. Resetting it first would detach
            // buffer07 from buffer04.
            if (buffer04 > 0)
            {
                GL.BindVertexArray(0);
                CheckMapGLError();
            }

            if (NichtGebind)
            {
                GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                CheckMapGLError();
            }

            GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
            CheckMapGLError();

            GL.BindTexture(TextureTarget.Texture2D, 0);
            CheckMapGLError();
        }

        /// <summary>
        /// Render Data for VBO Rendering
        /// </summary>
        /// <param name="lstVBO"></param>
        private void DrawBufferNodes(IEnumerable<VBOObject> lstVBO)
        {

        }
                
        /// <summary>
        /// Draws every usable entry of lstVBOObject through DrawTextureVBO. For types other than
        /// Buffer, RasterBackground and LegendText, it first draws the entry's bounding with
        /// DrawVBOBounding. zoomLevel filters only Buffer entries.
        /// </summary>
        private void RenderAction(SolvarixRenderType type, IEnumerable<VBOObject> lstVBOObject, int zoomLevel = -1)
        {
            try
            {
                // A null list draws nothing, and null entries are skipped one by one below.
                if (lstVBOObject == null)
                {
                    return;
                }

                foreach (var newvbo in lstVBOObject)
                {

                    if (newvbo == null)
                    {
                        continue;
                    }

                    // For Buffer type, only entries whose zoomLevel equals the argument are drawn;
                    // with the default -1, only entries tagged -1 pass.
                    if (type == SolvarixRenderType.Buffer && newvbo.zoomLevel != zoomLevel)
                        continue;

                    // An entry whose vertex, texture coordinate or index buffer id is zero or
                    // below cannot be drawn and is skipped.
                    if (newvbo.VertexId <= 0 || newvbo.TextureCoordId <= 0 || newvbo.IndicsId <= 0)
                        continue;

                    if (type != SolvarixRenderType.Buffer && type != SolvarixRenderType.RasterBackground && type != SolvarixRenderType.LegendText)
                        DrawVBOBounding(type, newvbo, 1);

                    DrawTextureVBO(type, newvbo);
                }

            }
            catch (Exception ex)
            {
                // Because the try wraps the whole loop, an exception that reaches here ends the
                // loop, so the entries after it are not drawn in this call.
                RaiseOnMapViewError(ex, -1);
                _mapDiagnostics.MapDiagnostics(ex, "RenderAction, DrawTextures");
            }

        }

        /// <summary>
        /// Sets the texture shader uniforms for one entry, binds its texture and buffers, and draws
        /// its indices with the entry's own primitive type. The entry's rotationMatrix and
        /// addedVertexAttributs fields are written here and persist between calls.
        /// </summary>
        private void DrawTextureVBO(SolvarixRenderType type, VBOObject newvbo)
        {
            Matrix4 mat1;
            Matrix4 mat2;
            try
            {
                int rotate = 0;
                // Only entries whose rotateObject is false follow the map rotation. The comparison
                // with zero is exact, so any nonzero angle enables it.
                if (!newvbo.rotateObject)
                {
                    float rotationangle = RotationAngle;
                    if (!rotationangle.Equals(0f))
                    {
                        rotate = 1;
                        // The matrix moves the centroid to the origin, rotates about Z by
                        // RotationAngle degrees and moves back, since OpenTK applies Mult operands
                        // left to right for row vectors. With centroid (100, 50, 0) and 90
                        // degrees, point (101, 50) goes to (1, 0), then (0, 1), then (100, 51).
                        mat1 = OpenTK.Matrix4.CreateTranslation(-(float)newvbo.centroidOriginal.easting, -(float)newvbo.centroidOriginal.northing, -(float)newvbo.centroidOriginal.level);
                        Matrix4 mat = OpenTK.Matrix4.CreateRotationZ(OpenTK.MathHelper.DegreesToRadians(RotationAngle));
                        mat2 = OpenTK.Matrix4.CreateTranslation((float)newvbo.centroidOriginal.easting, (float)newvbo.centroidOriginal.northing, (float)newvbo.centroidOriginal.level);
                        var matM = OpenTK.Matrix4.Mult(mat1, mat);
                        newvbo.rotationMatrix = OpenTK.Matrix4.Mult(matM, mat2);
                        // The rotation matrix uniform is uploaded only in this branch. Otherwise
                        // uniformUseRotations is set to 0 below and the matrix uniform keeps its
                        // last value.
                        GL.UniformMatrix4(_textureProgramUniforms[(int)uniformsHandle.uniformRotationsMatrix], false, ref newvbo.rotationMatrix);
                        CheckMapGLError();
                    }
                }

                GL.Uniform1(_textureProgramUniforms[(int)uniformsHandle.uniformUseRotations], rotate);
                CheckMapGLError();
                GL.Uniform1(_textureProgramUniforms[(int)uniformsHandle.uniformCalcRotationMatrix], 0);
                CheckMapGLError();
                GL.Uniform1(_textureProgramUniforms[(int)uniformsHandle.uniformUsecolor], 0f);
                CheckMapGLError();
                GL.Uniform1(_textureProgramUniforms[(int)uniformsHandle.uniformAlphaModulateCoeff], 1f);
                CheckMapGLError();
                GL.BindTexture(TextureTarget.Texture2D, newvbo.TextureId);
                CheckMapGLError();
                // A raster background switches the shader into mode 2 and applies the _imageTransparentColor colour
                // and the _imageOpacity value in place of the defaults set above.
                if (type == SolvarixRenderType.RasterBackground)
                {
                    GL.Uniform1(_textureProgramUniforms[(int)uniformsHandle.uniformUsecolor], 2f);
                    CheckMapGLError();
                    GL.Uniform4(_textureProgramUniforms[(int)uniformsHandle.uniformsHandleColor], _imageTransparentColor);
                    CheckMapGLError();
                    GL.Uniform1(_textureProgramUniforms[(int)uniformsHandle.uniformAlphaModulateCoeff], _imageOpacity);
                    CheckMapGLError();
                }

                bool vao = true;
                bool bindfalse = true;

                // An entry with a vertex array object records its attribute setup in it on the
                // first draw, marked by addedVertexAttributs. Later draws just bind the VAO and
                // skip the pointer calls, while entries with vaoID zero or below set the pointers
                // on every draw.
                if (newvbo.vaoID > 0)
                {
                    GL.BindVertexArray(newvbo.vaoID);
                    CheckMapGLError();
                    if (newvbo.addedVertexAttributs == false)
                    {
                        newvbo.addedVertexAttributs = true;
                    }
                    else
                    {
                        vao = false;
                        bindfalse = false;
                    }
                }

                if (bindfalse)
                {
                    GL.BindBuffer(BufferTarget.ArrayBuffer, newvbo.VertexId);
                    CheckMapGLError();
                    GL.VertexAttribPointer(0, 3, VertexAttribPointerType.Float, false, 0, IntPtr.Zero);
                    CheckMapGLError();
                    GL.EnableVertexAttribArray(0);
                    CheckMapGLError();
                    GL.BindBuffer(BufferTarget.ArrayBuffer, newvbo.TextureCoordId);
                    CheckMapGLError();
                    // Texture coordinates here are read as two unsigned shorts per vertex, not
                    // normalized, unlike the float coordinates used for node quads.
                    GL.VertexAttribPointer(2, 2, VertexAttribPointerType.UnsignedShort, false, 0, IntPtr.Zero);
                    CheckMapGLError();
                    GL.EnableVertexAttribArray(2);
                    CheckMapGLError();
                }

                GL.BindBuffer(BufferTarget.ElementArrayBuffer, newvbo.IndicsId);
                CheckMapGLError();
                // The primitive type and index count come from the entry, with indices read as
                // four-byte unsigned ints.
                GL.DrawElements(newvbo.openGLType, newvbo.IndicsLength, DrawElementsType.UnsignedInt, IntPtr.Zero);
                CheckMapGLError();

                // Unbinding the VAO before the element array reset keeps IndicsId recorded in the
                // VAO.
                if (newvbo.vaoID > 0)
                {
                    GL.BindVertexArray(0); //unbind VAO after loop
                    CheckMapGLError();
                }

                // The array buffer binding is cleared only when attribute pointers were set in
                // this call.
                if (vao)
                {
                    GL.BindBuffer(BufferTarget.ArrayBuffer, 0);
                    CheckMapGLError();
                }

                GL.BindBuffer(BufferTarget.ElementArrayBuffer, 0);
                CheckMapGLError();

                GL.BindTexture(TextureTarget.Texture2D, 0);
                CheckMapGLError();
            }
            catch (Exception ex)
            {
                RaiseOnMapViewError(ex, -1);
                _mapDiagnostics.MapDiagnostics(ex, "RenderAction, DrawTextureVBO");
            }
        }
        
        /// <summary>
        /// Passes each entry to DrawVBOBounding with a running index starting at 1, so three
        /// entries get 1, 2 and 3; a single entry gets 1, just as the loop would give it. The list
        /// must not be null, since Count is read without a check, and an empty list draws nothing.
        /// </summary>
        private void RenderActionConnectedBuffers(SolvarixRenderType type, List<VBOObject> lstVBOObject)
        {
            int countOfArr = lstVBOObject.Count;
            if (countOfArr == 1)
            {
                DrawVBOBounding(type, lstVBOObject[0], 1);
                return;
            }
            int indexAdjust = 1;
            foreach (var newvbo in lstVBOObject)
            {
                DrawVBOBounding(type, newvbo, indexAdjust++);
            }
        }

        /// <summary>
        /// Shrinks adjrad and legendAdj when the map is rotated: divides both by 1.5 when the
        /// absolute RotationAngle exceeds 75 degrees, by 1.2 when it exceeds 25, and leaves them
        /// unchanged up to 25. With angle 30, adjrad 0.006 becomes 0.005; with angle -80, legendAdj
        /// 3 becomes 2.
        /// </summary>
        private void CalcAdustments(SolvarixRenderType type, ref double adjrad, ref double legendAdj)
        {
            // Raster backgrounds keep both values unchanged whatever the rotation.
            if (type == SolvarixRenderType.RasterBackground)
            {
                return;
            }

            if (Math.Abs(RotationAngle) > 25)
            {
                if (Math.Abs(RotationAngle) > 75)
                {
                    adjrad = adjrad / 1.5;
                    legendAdj = legendAdj / 1.5;
                }
                else
                {
                    adjrad = adjrad / 1.2;
                    legendAdj = legendAdj / 1.2;
                }
            }
        }

        /// <summary>
        /// Derives lineadj from distmult and Zoom, with Zoom / 10 as a common factor, and smaller
        /// distmult values pick stronger zoom-dependent factors. The incoming lineadj is only
        /// scaled when distmult is .001 or more for LegendText, or .002 or more for other types; in
        /// every other case it is replaced. LegendText leaves adjrad unchanged, while every other
        /// type lowers it by 0.0001.
        /// </summary>
        private void CalcZoomAdjustments(SolvarixRenderType type, float distmult, ref double adjrad, ref double lineadj)
        {
            if (type == SolvarixRenderType.LegendText)
            {
                lineadj = lineadj * (Zoom / 10f);
                // Below .001 the scaled value is discarded and rebuilt from distmult. With Zoom 22
                // and distmult 0.00005, lineadj becomes 0.00005 * 2.2 = 0.00011 and z1 = 2. Below
                // .0001 it is multiplied by z1 + 3 = 5, giving 0.00055; between .0001 and .0005 it
                // would be doubled instead.
                if (distmult < .001f)
                {
                    lineadj = distmult * (Zoom / 10f);
                    if (distmult < .0005f)
                    {
                        int z1 = Zoom - 20;
                        if (distmult < .0001f)
                            lineadj = lineadj * (z1 + 3f);
                        else
                            lineadj = lineadj * 2d;
                    }
                }
                return;
            }

            adjrad -= .0001f;

            if (distmult < .0005f)
            {
                // d1 is the zoom above 20. Above 5 it becomes d1 * (d1 - 5); otherwise it drops by
                // 1.5. With Zoom 27, d1 = 7 becomes 14, and distmult 0.0004 gives lineadj 14 *
                // 0.0004 * 2.7 = 0.01512; with Zoom 22, d1 becomes 0.5 and lineadj 0.00044.
                float d1 = Zoom - 20;
                if (d1 > 5f)
                    d1 *= d1 - 6f + 1f;
                else
                    d1 -= 1.5f;

                lineadj = d1 * distmult * (Zoom / 10f);
                return;
            }

            // Between .0005 and .001 the factor is 1.25, and between .001 and .002 it is 0.75. For
            // Zoom 20 and distmult 0.0008, lineadj is 0.0008 * 1.25 * 2 = 0.002.
            if (distmult < .001f)
            {
                lineadj = distmult * 1.25f * (Zoom / 10f);
                return;
            }

            if (distmult < .002f)
            {
                lineadj = distmult * .75f * (Zoom / 10f);
                return;
            }

            // From .002 up, the incoming lineadj is kept and only scaled by Zoom / 10, so Zoom 15
            // multiplies it by 1.5.
            lineadj = lineadj * (Zoom / 10f);
        }

        #endregion
    }
}
