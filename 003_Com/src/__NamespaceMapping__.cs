using System;

// Marshal delegate types the binding generator writes once per assembly: _JniMarshal_<parameters>_<return>,
// P = IntPtr (JNI environment, class or instance), L = object handle, Z = bool, B = sbyte, C = char, S = short,
// I = int, J = long, F = float, D = double, V = void.

delegate void _JniMarshal_PP_V (IntPtr jnienv, IntPtr klass);
delegate void _JniMarshal_PPDDDDD_V (IntPtr jnienv, IntPtr klass, double p0, double p1, double p2, double p3, double p4);
delegate void _JniMarshal_PPF_V (IntPtr jnienv, IntPtr klass, float p0);
delegate void _JniMarshal_PPFF_V (IntPtr jnienv, IntPtr klass, float p0, float p1);
delegate void _JniMarshal_PPL_V (IntPtr jnienv, IntPtr klass, IntPtr p0);
delegate void _JniMarshal_PPLIII_V (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1, int p2, int p3);
