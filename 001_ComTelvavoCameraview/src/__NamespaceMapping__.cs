/*
 * Declares the fixed delegate shapes that JNI callbacks into managed code are bound through. Every
 * one takes the JNI environment pointer and the class or instance handle first, then the call's
 * own arguments, and one delegate serves every bound method with that shape. Java object arguments
 * and results cross as raw IntPtr handles, so the code behind an L slot has to turn a handle into
 * a managed object itself. Renaming a delegate or reordering its parameters changes the shape the
 * name promises.
 */
using System;

// Marshal delegate types the binding generator writes once per assembly: _JniMarshal_<parameters>_<return>,
// P = IntPtr (JNI environment, class or instance), L = object handle, Z = bool, B = sbyte, C = char, S = short,
// I = int, J = long, F = float, D = double, V = void.

delegate float _JniMarshal_PP_F (IntPtr jnienv, IntPtr klass);
/// <summary>
/// The PP_ shapes carry no arguments beyond the environment and the receiver, so they suit calls
/// such as a parameterless getter returning an int.
/// </summary>
delegate int _JniMarshal_PP_I (IntPtr jnienv, IntPtr klass);
delegate long _JniMarshal_PP_J (IntPtr jnienv, IntPtr klass);
delegate IntPtr _JniMarshal_PP_L (IntPtr jnienv, IntPtr klass);
delegate void _JniMarshal_PP_V (IntPtr jnienv, IntPtr klass);
delegate bool _JniMarshal_PP_Z (IntPtr jnienv, IntPtr klass);
/// <summary>
/// A single float argument and no result, as a property setter taking a float would need.
/// </summary>
delegate void _JniMarshal_PPF_V (IntPtr jnienv, IntPtr klass, float p0);
delegate float _JniMarshal_PPFFF_F (IntPtr jnienv, IntPtr klass, float p0, float p1, float p2);
delegate void _JniMarshal_PPFL_V (IntPtr jnienv, IntPtr klass, float p0, IntPtr p1);
delegate void _JniMarshal_PPFLL_V (IntPtr jnienv, IntPtr klass, float p0, IntPtr p1, IntPtr p2);
delegate void _JniMarshal_PPFLLZ_V (IntPtr jnienv, IntPtr klass, float p0, IntPtr p1, IntPtr p2, bool p3);
delegate void _JniMarshal_PPFLZ_V (IntPtr jnienv, IntPtr klass, float p0, IntPtr p1, bool p2);
delegate int _JniMarshal_PPI_I (IntPtr jnienv, IntPtr klass, int p0);
delegate IntPtr _JniMarshal_PPI_L (IntPtr jnienv, IntPtr klass, int p0);
delegate void _JniMarshal_PPI_V (IntPtr jnienv, IntPtr klass, int p0);
delegate void _JniMarshal_PPII_V (IntPtr jnienv, IntPtr klass, int p0, int p1);
delegate void _JniMarshal_PPIIL_V (IntPtr jnienv, IntPtr klass, int p0, int p1, IntPtr p2);
delegate IntPtr _JniMarshal_PPIL_L (IntPtr jnienv, IntPtr klass, int p0, IntPtr p1);
delegate void _JniMarshal_PPIL_V (IntPtr jnienv, IntPtr klass, int p0, IntPtr p1);
/// <summary>
/// A long argument maps to a Java long, which is 64 bits like the C# long.
/// </summary>
delegate void _JniMarshal_PPJ_V (IntPtr jnienv, IntPtr klass, long p0);
delegate bool _JniMarshal_PPJ_Z (IntPtr jnienv, IntPtr klass, long p0);
delegate void _JniMarshal_PPJL_V (IntPtr jnienv, IntPtr klass, long p0, IntPtr p1);
delegate int _JniMarshal_PPL_I (IntPtr jnienv, IntPtr klass, IntPtr p0);
delegate IntPtr _JniMarshal_PPL_L (IntPtr jnienv, IntPtr klass, IntPtr p0);
delegate void _JniMarshal_PPL_V (IntPtr jnienv, IntPtr klass, IntPtr p0);
delegate bool _JniMarshal_PPL_Z (IntPtr jnienv, IntPtr klass, IntPtr p0);
delegate bool _JniMarshal_PPLF_Z (IntPtr jnienv, IntPtr klass, IntPtr p0, float p1);
delegate int _JniMarshal_PPLI_I (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1);
delegate IntPtr _JniMarshal_PPLI_L (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1);
delegate void _JniMarshal_PPLI_V (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1);
/// <summary>
/// Decoded from its name: one object handle, one int, two floats, no result.
/// </summary>
delegate void _JniMarshal_PPLIFF_V (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1, float p2, float p3);
delegate void _JniMarshal_PPLIFFL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1, float p2, float p3, IntPtr p4);
delegate void _JniMarshal_PPLIII_V (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1, int p2, int p3);
delegate void _JniMarshal_PPLJ_V (IntPtr jnienv, IntPtr klass, IntPtr p0, long p1);
delegate IntPtr _JniMarshal_PPLL_L (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1);
delegate void _JniMarshal_PPLL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1);
delegate bool _JniMarshal_PPLL_Z (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1);
delegate void _JniMarshal_PPLLII_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, int p2, int p3);
delegate int _JniMarshal_PPLLL_I (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2);
delegate void _JniMarshal_PPLLL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2);
delegate void _JniMarshal_PPLLZ_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, bool p2);
delegate void _JniMarshal_PPLZ_V (IntPtr jnienv, IntPtr klass, IntPtr p0, bool p1);
/// <summary>
/// Decoded from its name: an object handle, a bool, a long and a second handle as arguments,
/// returning an object handle.
/// </summary>
delegate IntPtr _JniMarshal_PPLZJL_L (IntPtr jnienv, IntPtr klass, IntPtr p0, bool p1, long p2, IntPtr p3);
delegate IntPtr _JniMarshal_PPLZL_L (IntPtr jnienv, IntPtr klass, IntPtr p0, bool p1, IntPtr p2);
delegate void _JniMarshal_PPLZL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, bool p1, IntPtr p2);
delegate IntPtr _JniMarshal_PPZ_L (IntPtr jnienv, IntPtr klass, bool p0);
delegate void _JniMarshal_PPZ_V (IntPtr jnienv, IntPtr klass, bool p0);
/// <summary>
/// The last shape takes a bool followed by an object handle and returns nothing.
/// </summary>
delegate void _JniMarshal_PPZL_V (IntPtr jnienv, IntPtr klass, bool p0, IntPtr p1);
