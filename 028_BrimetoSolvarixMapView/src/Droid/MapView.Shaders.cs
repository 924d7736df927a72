/*
 * Builds and tears down the two OpenGL ES shader programs the map view draws with, and computes
 * the projection matrices they use. CreateProgram and CreateProgramObject each read vertex and
 * fragment source from the app assets through GetAssetContent, compile it through LoadShader, bind
 * fixed attribute slots, link, and cache uniform locations into _hUniformsTexture and
 * _hUniformsObject. On a failed create or link, the GL objects built so far are released, their
 * handle fields are reset to zero and an InvalidOperationException is thrown. DisposeProgram later
 * releases whatever handles are still nonzero. InitializeProjectionMatrix reads the camera state
 * under CameraLock and derives the texture, object, screen and compass matrices from it.
 */
using Android.Content;
using Java.Nio;
using OpenTK;
using OpenTK.Graphics.ES30;
using OpenTK.Platform.Android;
using System;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.MapCache;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Brimeto.Solvarix.Tools;
using Point = OpenTK.Point;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        /// <summary>
        /// Slots in the uniform location arrays, one per uniform looked up in CreateProgram;
        /// totalCount comes after the last slot, so its value equals the number of slots.
        /// </summary>
        enum uniformsHandle
        {
            uniformsHandleMVPTextureMatrix = 0,
            uniformTextureValue = 1,
            uniformsHandleColor = 2,
            uniformUseRotations = 3,
            uniformRotationsMatrix = 4,
            uniformUsecolor = 5,
            uniformCalcRotationMatrix = 6,
            uniformSinB = 7,
            uniformCosB = 8,
            uniformAlphaModulateCoeff = 9,
            totalCount = 10
        }

        /// <summary>
        /// Builds the textured program from the ShaderTextures assets and fills every slot of
        /// _hUniformsTexture before totalCount; both shaders must compile, or LoadShader throws
        /// before a program is created.
        /// </summary>
        private void CreateProgram()
        {
            _vertexShader = LoadShader(ShaderType.VertexShader, GetAssetContent("ShaderTextures", "vsh"));
            _fragmentShader = LoadShader(ShaderType.FragmentShader, GetAssetContent("ShaderTextures", "fsh"));
            _programHandle = GL.CreateProgram();
            ClearOpenGlErrors();

            if (_programHandle != 0)
            {
                GL.AttachShader(_programHandle, _vertexShader);
                GL.AttachShader(_programHandle, _fragmentShader);
                ClearOpenGlErrors();
                // BindAttribLocation only takes effect at the next link, so these bindings must
                // stay before LinkProgram; vertex data must then be supplied on slots 0 to 3 for
                // vPosition, color, texcoord and vMiddlePoint.
                GL.BindAttribLocation(_programHandle, 0, "vPosition");
                ClearOpenGlErrors();
                GL.BindAttribLocation(_programHandle, 1, "color");
                ClearOpenGlErrors();
                GL.BindAttribLocation(_programHandle, 2, "texcoord");
                ClearOpenGlErrors();
                GL.BindAttribLocation(_programHandle, 3, "vMiddlePoint");
                ClearOpenGlErrors();
                var linked = 0;
                GL.LinkProgram(_programHandle);
                ClearOpenGlErrors();
                GL.GetProgram(_programHandle, ProgramParameter.LinkStatus, out linked);
                ClearOpenGlErrors();

                // A zero link status means failure: the info log is reported, both shaders are
                // detached and deleted, the program is deleted, and every handle is zeroed so
                // DisposeProgram will not release them a second time.
                if (linked == 0)
                {
                    var infoLen = 0;
                    GL.GetProgram(_programHandle, ProgramParameter.InfoLogLength, out infoLen);
                    ClearOpenGlErrors();

                    if (infoLen > 0)
                    {
                        // The reported log length sizes the builder, so the whole log fits in one
                        // read.
                        var infoLog = new System.Text.StringBuilder(infoLen);
                        GL.GetProgramInfoLog(_programHandle, infoLen, out infoLen, infoLog);
                        ClearOpenGlErrors();
                        _diagnostics.MapDiagnostics("GL3textures", "Couldn't link program: " + infoLog);
                    }
                    GL.DetachShader(_programHandle, _vertexShader);
                    ClearOpenGlErrors();
                    GL.DeleteShader(_vertexShader);
                    ClearOpenGlErrors();
                    _vertexShader = 0;
                    GL.DetachShader(_programHandle, _fragmentShader);
                    ClearOpenGlErrors();
                    GL.DeleteShader(_fragmentShader);
                    ClearOpenGlErrors();
                    _fragmentShader = 0;
                    GL.DeleteProgram(_programHandle);
                    ClearOpenGlErrors();
                    _programHandle = 0;
                    _diagnostics.MapDiagnostics("ERROR: Unable to link program");
                    throw new InvalidOperationException("Unable to link program");
                }

                // GetUniformLocation returns -1 for a name the linked program does not have, and
                // GL ignores uniform updates sent to location -1.
                _hUniformsTexture[(int)uniformsHandle.uniformsHandleMVPTextureMatrix] = GL.GetUniformLocation(_programHandle, "mvpMatrix");
                ClearOpenGlErrors();

                _hUniformsTexture[(int)uniformsHandle.uniformsHandleColor] = GL.GetUniformLocation(_programHandle, "color");
                ClearOpenGlErrors();
                _hUniformsTexture[(int)uniformsHandle.uniformTextureValue] = GL.GetUniformLocation(_programHandle, "textureValue");
                ClearOpenGlErrors();
                _hUniformsTexture[(int)uniformsHandle.uniformUseRotations] = GL.GetUniformLocation(_programHandle, "useRotation");
                ClearOpenGlErrors();
                _hUniformsTexture[(int)uniformsHandle.uniformRotationsMatrix] = GL.GetUniformLocation(_programHandle, "rotationMatrix");
                ClearOpenGlErrors();
                _hUniformsTexture[(int)uniformsHandle.uniformUsecolor] = GL.GetUniformLocation(_programHandle, "useColor");
                ClearOpenGlErrors();

                //Calc rotationMatrix using shader
                _hUniformsTexture[(int)uniformsHandle.uniformCalcRotationMatrix] = GL.GetUniformLocation(_programHandle, "calcRotationMatrix");
                ClearOpenGlErrors();
                _hUniformsTexture[(int)uniformsHandle.uniformSinB] = GL.GetUniformLocation(_programHandle, "sinB");
                ClearOpenGlErrors();
                _hUniformsTexture[(int)uniformsHandle.uniformCosB] = GL.GetUniformLocation(_programHandle, "cosB");
                ClearOpenGlErrors();
                _hUniformsTexture[(int)uniformsHandle.uniformAlphaModulateCoeff] = GL.GetUniformLocation(_programHandle, "inAlpha");
                ClearOpenGlErrors();
            }
            else
            {
                // The program was never created, so the shaders were never attached; they are only
                // deleted here.
                GL.DeleteShader(_vertexShader);
                ClearOpenGlErrors();
                _vertexShader = 0;
                GL.DeleteShader(_fragmentShader);
                ClearOpenGlErrors();
                _fragmentShader = 0;
                _diagnostics.MapDiagnostics("ERROR: Unable to create program");
                throw new InvalidOperationException("Unable to create program");
            }
        }

        /// <summary>
        /// Builds the second program from the ShaderObjects assets, with only position and color
        /// attributes, following the same create, link and clean-up steps as CreateProgram.
        /// </summary>
        private void CreateProgramObject()
        {
            _vertexShaderObject = LoadShader(ShaderType.VertexShader, GetAssetContent("ShaderObjects", "vsh"));
            _fragmentShaderObject = LoadShader(ShaderType.FragmentShader, GetAssetContent("ShaderObjects", "fsh"));
            _programHandleObject = GL.CreateProgram();
            ClearOpenGlErrors();

            if (_programHandleObject != 0)
            {
                GL.AttachShader(_programHandleObject, _vertexShaderObject);
                ClearOpenGlErrors();
                GL.AttachShader(_programHandleObject, _fragmentShaderObject);
                ClearOpenGlErrors();
                // As in CreateProgram, these bindings must come before LinkProgram; this program
                // reads vPosition on slot 0 and incolor on slot 1.
                GL.BindAttribLocation(_programHandleObject, 0, "vPosition");
                ClearOpenGlErrors();
                GL.BindAttribLocation(_programHandleObject, 1, "incolor");
                ClearOpenGlErrors();
                var linked = 0;
                GL.LinkProgram(_programHandleObject);
                ClearOpenGlErrors();
                GL.GetProgram(_programHandleObject, ProgramParameter.LinkStatus, out linked);
                ClearOpenGlErrors();

                if (linked == 0)
                {
                    var infoLen = 0;
                    GL.GetProgram(_programHandleObject, ProgramParameter.InfoLogLength, out infoLen);
                    ClearOpenGlErrors();

                    if (infoLen > 0)
                    {
                        var infoLog = new System.Text.StringBuilder(infoLen);
                        GL.GetProgramInfoLog(_programHandleObject, infoLen, out infoLen, infoLog);
                        ClearOpenGlErrors();
                        _diagnostics.MapDiagnostics("GL3textures", "Couldn't link program: " + infoLog);
                    }
                    GL.DetachShader(_programHandleObject, _vertexShaderObject);
                    ClearOpenGlErrors();
                    GL.DeleteShader(_vertexShaderObject);
                    ClearOpenGlErrors();
                    _vertexShaderObject = 0;
                    GL.DetachShader(_programHandleObject, _fragmentShaderObject);
                    ClearOpenGlErrors();
                    GL.DeleteShader(_fragmentShaderObject);
                    ClearOpenGlErrors();
                    _fragmentShaderObject = 0;
                    GL.DeleteProgram(_programHandleObject);
                    ClearOpenGlErrors();
                    _programHandleObject = 0;
                    _diagnostics.MapDiagnostics("ERROR: Unable to link program");
                    throw new InvalidOperationException("Unable to link program");
                }

                // Indices 0 and 2 are the same slots as uniformsHandleMVPTextureMatrix and
                // uniformsHandleColor; no other slot of _hUniformsObject is written here.
                _hUniformsObject[0] = GL.GetUniformLocation(_programHandleObject, "mvpMatrix");
                ClearOpenGlErrors();

                _hUniformsObject[2] = GL.GetUniformLocation(_programHandleObject, "vertColor");
                ClearOpenGlErrors();
            }
            else
            {
                GL.DeleteShader(_vertexShaderObject);
                ClearOpenGlErrors();
                _vertexShaderObject = 0;
                GL.DeleteShader(_fragmentShaderObject);
                ClearOpenGlErrors();
                _fragmentShaderObject = 0;
                _diagnostics.MapDiagnostics("ERROR: Unable to create program");
                throw new InvalidOperationException("Unable to create program");
            }
        }

        /// <summary>
        /// Reads a text asset at Resources/{fileName}{flight}.{extension}; for example,
        /// ("ShaderTextures", "vsh") with the default flight opens Resources/ShaderTextures.vsh.
        /// Any exception is passed to diagnostics and an empty string is returned, so a missing
        /// asset is not thrown here; the empty source goes on to LoadShader.
        /// </summary>
        private string GetAssetContent(string fileName, string extension, string flight = "")
        {
            var content = string.Empty;

            try
            {
                using (var reader = new System.IO.StreamReader(Context.Assets.Open($"Resources/{fileName}{flight}.{extension}")))
                {
                    content = reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                _diagnostics.MapDiagnostics(ex);
            }

            return content;
        }

        /// <summary>
        /// Creates and compiles one shader and returns its handle, which the caller then owns and
        /// must delete. A failed create throws at once; a failed compile reports the info log,
        /// deletes the shader and then throws.
        /// </summary>
        private int LoadShader(ShaderType type, string shaderSource)
        {
            var shader = GL.CreateShader(type);
            ClearOpenGlErrors();

            if (shader == 0)
            {
                throw new InvalidOperationException("Unable to create shader");
            }
            var compiled = 0;
            GL.ShaderSource(shader, shaderSource);
            ClearOpenGlErrors();
            GL.CompileShader(shader);
            ClearOpenGlErrors();
            GL.GetShader(shader, ShaderParameter.CompileStatus, out compiled);
            ClearOpenGlErrors();

            // A zero compile status means the source did not compile; the shader is deleted before
            // the throw, so the caller never receives the handle.
            if (compiled == 0)
            {
                var infoLen = 0;
                GL.GetShader(shader, ShaderParameter.InfoLogLength, out infoLen);
                ClearOpenGlErrors();

                if (infoLen > 0)
                {
                    var infoLog = new System.Text.StringBuilder(infoLen);
                    GL.GetShaderInfoLog(shader, infoLen, out infoLen, infoLog);
                    ClearOpenGlErrors();
                    _diagnostics.MapDiagnostics("GL3textures", "Couldn't compile shader: " + infoLog);
                }
                GL.DeleteShader(shader);
                ClearOpenGlErrors();
                _diagnostics.MapDiagnostics("ERROR: Unable to compile shader of type : " + type.ToString());
                throw new InvalidOperationException("Unable to compile shader of type : " + type.ToString());
            }
            return shader;
        }

        /// <summary>
        /// Unbinds the current program before deleting anything. Each handle is checked for zero
        /// and reset to zero after deletion, so a second call does nothing beyond UseProgram(0).
        /// </summary>
        private void DisposeProgram()
        {
            // 指定されたシェーダープログラムの使用を終了
            GL.UseProgram(0);
            ClearOpenGlErrors();
            //delete GL Programs
            if (_programHandle != 0)
            {
                if (_vertexShader != 0)
                {
                    // Detaching before deleting lets GL free the shader at once, because a shader
                    // still attached to a program is only flagged for deletion.
                    GL.DetachShader(_programHandle, _vertexShader);
                    ClearOpenGlErrors();
                    GL.DeleteShader(_vertexShader);
                    ClearOpenGlErrors();
                    _vertexShader = 0;
                }
                if (_fragmentShader != 0)
                {
                    GL.DetachShader(_programHandle, _fragmentShader);
                    ClearOpenGlErrors();
                    GL.DeleteShader(_fragmentShader);
                    ClearOpenGlErrors();
                    _fragmentShader = 0;
                }
                GL.DeleteProgram(_programHandle);
                ClearOpenGlErrors();
                _programHandle = 0;
            }
            if (_programHandleObject != 0)
            {
                if (_vertexShaderObject != 0)
                {
                    GL.DetachShader(_programHandleObject, _vertexShaderObject);
                    ClearOpenGlErrors();
                    GL.DeleteShader(_vertexShaderObject);
                    ClearOpenGlErrors();
                    _vertexShaderObject = 0;
                }
                if (_fragmentShaderObject != 0)
                {
                    GL.DetachShader(_programHandleObject, _fragmentShaderObject);
                    ClearOpenGlErrors();
                    GL.DeleteShader(_fragmentShaderObject);
                    ClearOpenGlErrors();
                    _fragmentShaderObject = 0;
                }
                GL.DeleteProgram(_programHandleObject);
                ClearOpenGlErrors();
                _programHandleObject = 0;
            }
        }

        /// <summary>
        /// Scales elevationAngle by _loaded and then by 100/5000, that is, divides by 50. With
        /// elevationAngle 1000: _loaded 0 gives 1000 and then 20; _loaded 2 gives 2000 and then 40;
        /// _loaded -1 gives 1000 / 1.5 ≈ 666.7 and then about 13.3.
        /// </summary>
        private float GetsSinglatValue(float elevationAngle)
        {
            float dValueSatellite = 0;
            switch (_loaded)
            {
                case 0:
                    {
                        dValueSatellite = elevationAngle;
                        break;
                    }

                default:
                    {
                        if (_loaded > 0)
                        {
                            dValueSatellite = (elevationAngle * (_loaded));
                        }
                        else
                        {
                            // Adding 0.5 keeps the divisor above 1 for negative values, so every
                            // negative _loaded shrinks the result; -1 divides by 1.5 and -2 by
                            // 2.5.
                            dValueSatellite = (elevationAngle / (Math.Abs(_loaded) + 0.5f));
                        }
                        break;
                    }
            }
            return dValueSatellite / 5000f * 100;
        }

        /// <summary>
        /// Recomputes every projection matrix from the current camera state and marks the view for
        /// redraw when the scale or elevation changed.
        /// </summary>
        private void InitializeProjectionMatrix()
        {

            // A view with no size yet would give a zero or infinite aspect ratio, so the matrices
            // keep their previous values until the layout has a size.
            if (Width <= 0 || Height <= 0)
            {
                return;
            }
            float elevationPrev = 0;
            // Camera fields are read under CameraLock. The elevation is taken before
            // CalculateScaleProjection so the check at the end can tell whether that call changed
            // ElevProjection.
            lock (CameraLock)
            {
                _cameraTarget.X = LonProjection;
                _cameraTarget.Y = LatProjection;

                _target.X = LonProjection;
                _target.Y = LatProjection;
                elevationPrev = ElevProjection;
                CalculateScaleProjection();
            }
            // Three coefficients follow the elevation linearly; for example, an ElevProjection of
            // 550 gives 11, 5 and about 18.33.
            elevationPrj = ElevProjection / 50f;
            elevationCoefCos = ElevProjection / 110f;
            elevationProjCoef = ElevProjection / 30f;
            // OpenTK multiplies row vectors, so Mult(A, B) applies A first. The texture matrix
            // moves the camera target to the origin, rotates by -RotationAngle about Z, and moves
            // back, which turns the map about the target. The object matrix uses a zero angle,
            // which makes its composite the identity, so objects get the view without the map
            // rotation.
            Matrix4 glMatrix44 = Matrix4.CreateTranslation(-_cameraTarget);
            Matrix4 projectionCamera = Matrix4.CreateRotationZ(MathHelper.DegreesToRadians(-(RotationAngle)));
            Matrix4 projectionCameraInvert = Matrix4.CreateRotationZ(MathHelper.DegreesToRadians(0));
            Matrix4 glMatrix442 = Matrix4.CreateTranslation(_cameraTarget);

            Matrix4 glMatrix44TextureProjection = Matrix4.Mult(glMatrix44, projectionCamera);
            glMatrix44TextureProjection = Matrix4.Mult(glMatrix44TextureProjection, glMatrix442);

            Matrix4 glMatrix441Object = Matrix4.Mult(Matrix4.Mult(glMatrix44, projectionCameraInvert), glMatrix442);

            // By the LookAt parameter order, _cameraTarget is the eye position, _target the point
            // looked at and _eye the up vector.
            Matrix4 viewmatrix = Matrix4.LookAt(_cameraTarget, _target, _eye);
            Matrix4 viewmatrixObj = Matrix4.Mult(glMatrix441Object, viewmatrix);
            viewmatrix = Matrix4.Mult(glMatrix44TextureProjection, viewmatrix);

            float aspectRatio = ((float)Width) / ((float)Height);

            // 45 degree vertical field of view, with near and far planes at 0.0001 and 20000.
            Matrix4 projectionmatrix = Matrix4.CreatePerspectiveFieldOfView(MathHelper.DegreesToRadians(45), aspectRatio, 0.0001f, 20000f);
            Matrix4 projectionmatrixObj = Matrix4.Mult(viewmatrixObj, projectionmatrix);
            projectionmatrix = Matrix4.Mult(viewmatrix, projectionmatrix);

            // Applied last, this flips the Y axis of both the texture and object matrices.
            Matrix4 flipMatrix = Matrix4.Scale(1.0f, -1.0f, 1.0f);

            _projectionForTexture = Matrix4.Mult(projectionmatrix, flipMatrix);
            _projectionForObject = Matrix4.Mult(projectionmatrixObj, flipMatrix);

            // Pixel-space matrix for screen overlays: (0, 0) maps to the top-left corner and
            // (Width, Height) to the bottom-right, with Y growing downward.
            _projectionForProjection = Matrix4.CreateOrthographicOffCenter(0.0f, Width, Height, 0.0f, -1.0f, 1.0f);

            // Moves the compass pivot at (CompassRightPos - CompassOffset, CompassMiddlePos) to
            // the origin, rotates by the same -RotationAngle as the map, and moves it back before
            // the pixel projection, so the compass turns about its own centre in step with the
            // map.
            Matrix4 projectionCompass = Matrix4.CreateTranslation((float)-(_mapViewHelper.CompassRightPos - _mapViewHelper.CompassOffset), -(float)(_mapViewHelper.CompassMiddlePos), 0.0f);
            Matrix4 rotateCompass = Matrix4.CreateRotationZ(MathHelper.DegreesToRadians(-(RotationAngle)));
            Matrix4 rotateCompassInvert = Matrix4.CreateTranslation((float)(_mapViewHelper.CompassRightPos - _mapViewHelper.CompassOffset), (float)(_mapViewHelper.CompassMiddlePos), 0.0f);

            Matrix4 projectionCompassMultiply = Matrix4.Mult(projectionCompass, rotateCompass);
            projectionCompassMultiply = Matrix4.Mult(projectionCompassMultiply, rotateCompassInvert);

            _projectionForCompass = Matrix4.Mult(projectionCompassMultiply, _projectionForProjection);

            // Any change in elevation, as well as a pending first update, triggers a redraw;
            // UpdateMapScale runs only for the pending first update, and the flag is then cleared
            // so it runs once.
            if (_startUpdateMapScale || Math.Abs(ElevProjection - elevationPrev) > 0)
            {
                if (_startUpdateMapScale)
                {
                    UpdateMapScale();
                }
                _startUpdateMapScale = false;
                _useInvalidate = true;
            }
        }

    }
}
