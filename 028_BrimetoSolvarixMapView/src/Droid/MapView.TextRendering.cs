/*
 * Adds lock-free subscribe and unsubscribe for two events, a guarded raiser for the diagnostics
 * event, and small forwarders to other members of the partial MapView class. The nested
 * TextRendering class holds one fixed text style and turns a string into a texture through a fresh
 * TextRenderer per call. Both GenerateBitmap and StoreText run the same chain: create a bitmap,
 * then DrawString, then UploadBitmap with the caller's texture id, stopping at the first step that
 * returns false. StoreText also draws the text at a map position and can record it on a
 * VBOGraphicObject, and every path disposes the renderer in a finally block.
 */
using System;

using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using Android.Graphics;
using Android.Opengl;
using Android.Util;

using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.IFolderProvider;

namespace Brimeto.Solvarix.MapView.Droid
{
    using Android.Content;

    public partial class MapView : OpenTK.Platform.Android.AndroidGameView, Interface.IMapView
    {
        /// <summary>
        /// Subscription changes use a compare-and-swap retry loop on _onMapViewDiagEvent instead of
        /// a lock, so handlers added or removed at the same moment from different threads are not
        /// lost.
        /// </summary>
        public event EventHandler<MapViewDiagEventArgs> OnMapViewDiagEvent
        {
            add
            {
                // Snapshot of the current delegate chain; every pass of the loop builds its new
                // chain from this snapshot.
                EventHandler<MapViewDiagEventArgs> eventHandler = this._onMapViewDiagEvent;
                EventHandler<MapViewDiagEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<MapViewDiagEventArgs> value2 = (EventHandler<MapViewDiagEventArgs>)Delegate.Combine(eventHandler2, value);
                    // CompareExchange writes the combined chain only if the field still holds the
                    // snapshot, and returns whatever the field held. If another thread changed it
                    // in between, the returned value differs from the snapshot, so the loop
                    // retries on the newer chain.
                    eventHandler = Interlocked.CompareExchange<EventHandler<MapViewDiagEventArgs>>(ref this._onMapViewDiagEvent, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler<MapViewDiagEventArgs> eventHandler = this._onMapViewDiagEvent;
                EventHandler<MapViewDiagEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    // Delegate.Remove yields null once the last handler is gone, so the field
                    // returns to null and RaiseMapViewDiagEvent then skips raising.
                    EventHandler<MapViewDiagEventArgs> value2 = (EventHandler<MapViewDiagEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<EventHandler<MapViewDiagEventArgs>>(ref this._onMapViewDiagEvent, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Uses the same lock-free compare-and-swap pattern as OnMapViewDiagEvent, applied to the
        /// field _onScreenShot.
        /// </summary>
        public event EventHandler<EventArgs> OnScreenShot
        {
            add
            {
                EventHandler<EventArgs> eventHandler = this._onScreenShot;
                EventHandler<EventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<EventArgs> value2 = (EventHandler<EventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this._onScreenShot, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler<EventArgs> eventHandler = this._onScreenShot;
                EventHandler<EventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<EventArgs> value2 = (EventHandler<EventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this._onScreenShot, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Does nothing when there are no subscribers or when args is null, so callers may pass
        /// null freely.
        /// </summary>
        private void RaiseMapViewDiagEvent(MapViewDiagEventArgs args)
        {
            if (this._onMapViewDiagEvent != null && args != null)
            {
                this._onMapViewDiagEvent(this, args);
            }
        }

        /// <summary>
        /// Parameterless forwarders to other members of the partial class, each making exactly one
        /// call.
        /// </summary>
        private void InvokeClearStreamObject()
        {
            this.clearStreamObject();
        }

        private void InvokeConstructionModeFlipGraphicReady()
        {
            this.ConstructionModeFlipGraphicReady();
        }

        private void InvokeAlwaysRenderTemporaryGraphicReady()
        {
            this.AlwaysRenderTemporaryGraphicReady();
        }

        private void InvokeCreateProgramObject()
        {
            this.CreateProgramObject();
        }

        private bool HasCoordinates(Brimeto.Solvarix.MapView.Core.Coordinate point)
        {
            // The point argument is never read; the result depends only on whether _snappedPoints is set.
            return this._snappedPoints != null;
        }

        public partial class TextRendering
        {
            /// <summary>
            /// The style fields are fixed at construction, so one instance renders every string
            /// with the same color, size, scale and style.
            /// </summary>
            private readonly DrawingTextStyles textStyle;

            private readonly Color textColor;

            private readonly int textSize;

            private readonly float textScale;

            private readonly Context context;

            /// <summary>
            /// Chooses the scaling branch in StoreText: offset-based scaling divided by 4.5 when
            /// true, otherwise offset divided by 50.
            /// </summary>
            private readonly bool graphicText;

            /// <summary>
            /// Legend text skips both the doubling of the bitmap size and the scaling of the draw
            /// size.
            /// </summary>
            private readonly bool legendText;

            /// <summary>
            /// Multiplier for the drawn text size; see ScaleByTextOffset and the non-graphic branch
            /// of StoreText.
            /// </summary>
            private readonly float defaultTextOffset;

            public TextRendering(Context context, Color textcolor, int textsize, double textscale, DrawingTextStyles textstyle, bool graphicText, bool legendText, float defaultTextOffset)
            {
                this.textColor = textcolor;
                this.graphicText = graphicText;
                this.textSize = textsize;
                this.legendText = legendText;
                this.context = context;
                // The scale arrives as a double and is narrowed to float once here.
                this.textScale = (float)textscale;
                this.textStyle = textstyle;
                this.defaultTextOffset = defaultTextOffset;
            }

            /// <summary>
            /// Returns the id from GetCurrentTextureID only when all three steps succeed, otherwise
            /// 0. The bitmap is twice the requested size unless this is legend text: 40x10 becomes
            /// 80x20, while legend text stays 40x10.
            /// </summary>
            public uint GenerateBitmap(string textvalue, float pointEast, float pointNorth, int textWidth, int textHeight, int textureID)
            {
                uint result = 0u;
                MapView.TextRendering.TextRenderer textRenderer = new MapView.TextRendering.TextRenderer(this.context);
                int t_w = textWidth * 2;
                int t_h = textHeight * 2;
                if (this.legendText)
                {
                    t_w = textWidth;
                    t_h = textHeight;
                }
                // The finally block disposes the renderer even if a step throws, so its bitmap is
                // always released.
                try
                {
                    if (textRenderer.CreateBitmapForTextValue(t_w, t_h))
                    {
                        if (textRenderer.DrawString(textvalue, this.textColor, this.textSize, this.textScale, this.textStyle, this.graphicText))
                        {
                            if (textRenderer.UploadBitmap(textureID))
                            {
                                result = textRenderer.GetCurrentTextureID();
                            }
                        }
                    }
                }
                finally
                {
                    textRenderer.Dispose();
                    textRenderer = null;
                }
                return result;
            }

            /// <summary>
            /// Same bitmap chain as GenerateBitmap, then draws the text at pointEast/pointNorth. A
            /// VBOTextObject is built and appended to vboGraphicObject.vboGraphicElements only when
            /// vboGraphicObject is not null.
            /// </summary>
            public void StoreText(string textvalue, float pointEast, float pointNorth, int textWidth, int textHeight, int textureID, ref VBOGraphicObject vboGraphicObject)
            {
                MapView.TextRendering.TextRenderer textRenderer = new MapView.TextRendering.TextRenderer(this.context);
                int newTextWidth = textWidth * 2;
                int newTextHeight = textHeight * 2;
                if (this.legendText)
                {
                    newTextWidth = textWidth;
                    newTextHeight = textHeight;
                }
                try
                {
                    if (textRenderer.CreateBitmapForTextValue(newTextWidth, newTextHeight))
                    {
                        if (textRenderer.DrawString(textvalue, this.textColor, this.textSize, this.textScale, this.textStyle, this.graphicText))
                        {
                            if (textRenderer.UploadBitmap(textureID))
                            {
                                // By default, and always for legend text, both the recorded size
                                // and the drawn size equal the requested text size.
                                float objectWidth = textWidth;
                                float objectHeight = textHeight;
                                float drawWidth = textWidth;
                                float drawHeight = textHeight;
                                if (!this.legendText)
                                {
                                    if (this.graphicText)
                                    {
                                        // Graphic text example with defaultTextOffset 3 and
                                        // textWidth 60: ScaleByTextOffset gives 60 / 6 * 3 = 30,
                                        // which is stored as the object width, and the drawn width
                                        // is 30 / 4.5 ≈ 6.67.
                                        drawWidth = objectWidth = this.ScaleByTextOffset(textWidth);
                                        drawHeight = objectHeight = this.ScaleByTextOffset(textHeight);
                                        drawWidth /= 4.5f;
                                        drawHeight /= 4.5f;
                                    }
                                    else
                                    {
                                        // Non-graphic example with defaultTextOffset 3 and
                                        // textWidth 60: the drawn width is 60 * 3 / 50 = 3.6,
                                        // while the recorded object width stays 60.
                                        drawWidth = textWidth * this.defaultTextOffset / 50f;
                                        drawHeight = textHeight * this.defaultTextOffset / 50f;
                                    }
                                }
                                // Stays null when there is no graphic object. It is passed by ref
                                // to DrawText2D, so the null check after that call decides whether
                                // anything is appended.
                                VBOTextObject textObject = null;
                                if (vboGraphicObject != null)
                                {
                                    textObject = new VBOTextObject
                                    {
                                        textValue = textvalue,
                                        textWidth = objectWidth,
                                        textHeight = objectHeight,
                                        color = this.textColor,
                                        textSize = this.textSize,
                                        textStyle = this.textStyle,
                                        textScale = this.textScale
                                    };
                                }
                                textRenderer.DrawText2D(pointEast, pointNorth, drawWidth, drawHeight, ref textObject);
                                if (vboGraphicObject != null && textObject != null)
                                {
                                    vboGraphicObject.vboGraphicElements.Add(textObject);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    textRenderer.Dispose();
                    textRenderer = null;
                }
            }

            /// <summary>
            /// Divides by 6, then multiplies by the offset. For example, 12 with offset 2 gives 4,
            /// and an offset of 0 collapses the size to 0.
            /// </summary>
            private float ScaleByTextOffset(float value)
            {
                return value / 6f * this.defaultTextOffset;
            }

            public partial class TextRenderer
            {
                /// <summary>
                /// The diagnostics service is resolved from DependencyManager in the constructor,
                /// so every TextRenderer instance looks it up anew.
                /// </summary>
                private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;

                private Bitmap bitmap;

                private Canvas canvas;

                private Context context;

                /// <summary>
                /// Single-element array sized for one texture id.
                /// </summary>
                private int[] textureIds = new int[1];

                public TextRenderer(Context context)
                {
                    this.diagnostics = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
                    this.context = context;
                }

                /// <summary>
                /// Drops the canvas and texture-id array, and recycles the bitmap only if it has
                /// not already been recycled. Recycle frees the bitmap's pixel memory, after which
                /// the renderer should not be used again.
                /// </summary>
                public void Dispose()
                {
                    this.textureIds = null;
                    if (this.canvas != null)
                    {
                        this.canvas = null;
                    }
                    if (this.bitmap != null && !this.bitmap.IsRecycled)
                    {
                        this.bitmap.Recycle();
                        this.bitmap.Dispose();
                        this.bitmap = null;
                    }
                }

                /// <summary>
                /// Both sides must lie in 1..15000 inclusive. A width of 0 or 15001, for example,
                /// returns false before anything is allocated.
                /// </summary>
                public bool CreateBitmapForTextValue(int width, int height)
                {
                    try
                    {
                        if (width <= 0 || width > 15000)
                        {
                            return false;
                        }
                        if (height <= 0 || height > 15000)
                        {
                            return false;
                        }
                        // ARGB_4444 stores 16 bits per pixel, half the memory of ARGB_8888, with 4
                        // bits for each channel.
                        this.bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb4444);
                        this.bitmap.EraseColor((int)ColorHelper.GetColor(this.context, Resource.Color.SolvarixTextColorLight));
                        this.canvas = new Canvas(this.bitmap);
                        // Drawing with PorterDuff Clear sets every pixel to fully transparent
                        // regardless of the color passed, so the text is drawn onto an empty
                        // background.
                        this.canvas.DrawColor(ColorHelper.GetColor(this.context, Resource.Color.SolvarixTextColorLight), PorterDuff.Mode.Clear);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // Any failure while creating the bitmap, such as running out of memory, is
                        // reported to diagnostics and turned into a false return, so callers only
                        // see the chain stop.
                        this.diagnostics.MapDiagnostics(ex, "MapView TextRenderer");
                        return false;
                    }
                }
            }
        }
    }
}
