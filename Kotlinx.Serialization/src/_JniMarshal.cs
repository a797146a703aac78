/*
 * Declares the native-call shapes that JNI callbacks are bound to: a static n_ method is cast to
 * one of these delegates and handed to JNINativeWrapper.CreateDelegate, as the collector invoker
 * does with _JniMarshal_PPLL_V and _JniMarshal_PPLLL_V. The first two parameters carry the JNI
 * environment and the receiving object or class, and the rest follow the Java parameter list in
 * order.
 */
using System;

/// <summary>
/// Each delegate matches one JNI callback shape: the name encodes parameter kinds then return kind
/// after the underscore, so PP_I takes env and class and returns a Java int.
/// </summary>
internal delegate void _JniMarshal_PPZ_V (IntPtr jnienv, IntPtr klass, bool p0);
/// <summary>
/// B maps to sbyte because a Java byte is signed, ranging from -128 to 127.
/// </summary>
internal delegate sbyte _JniMarshal_PP_B (IntPtr jnienv, IntPtr klass);
/// <summary>
/// A Java char is a 16-bit UTF-16 unit, the same width as a .NET char.
/// </summary>
internal delegate char _JniMarshal_PP_C (IntPtr jnienv, IntPtr klass);
internal delegate double _JniMarshal_PP_D (IntPtr jnienv, IntPtr klass);
internal delegate float _JniMarshal_PP_F (IntPtr jnienv, IntPtr klass);
internal delegate int _JniMarshal_PP_I (IntPtr jnienv, IntPtr klass);
/// <summary>
/// J is the Java long, a 64-bit value.
/// </summary>
internal delegate long _JniMarshal_PP_J (IntPtr jnienv, IntPtr klass);
/// <summary>
/// An L result is a raw object reference handed back as an IntPtr.
/// </summary>
internal delegate IntPtr _JniMarshal_PP_L (IntPtr jnienv, IntPtr klass);
internal delegate short _JniMarshal_PP_S (IntPtr jnienv, IntPtr klass);
internal delegate void _JniMarshal_PP_V (IntPtr jnienv, IntPtr klass);
internal delegate bool _JniMarshal_PP_Z (IntPtr jnienv, IntPtr klass);
internal delegate void _JniMarshal_PPB_V (IntPtr jnienv, IntPtr klass, sbyte p0);
internal delegate void _JniMarshal_PPC_V (IntPtr jnienv, IntPtr klass, char p0);
internal delegate void _JniMarshal_PPD_V (IntPtr jnienv, IntPtr klass, double p0);
internal delegate void _JniMarshal_PPF_V (IntPtr jnienv, IntPtr klass, float p0);
internal delegate IntPtr _JniMarshal_PPI_L (IntPtr jnienv, IntPtr klass, int p0);
internal delegate void _JniMarshal_PPI_V (IntPtr jnienv, IntPtr klass, int p0);
internal delegate bool _JniMarshal_PPI_Z (IntPtr jnienv, IntPtr klass, int p0);
internal delegate void _JniMarshal_PPJ_V (IntPtr jnienv, IntPtr klass, long p0);
/// <summary>
/// Letters map to parameters one by one: an object, an int, two objects, and no return value.
/// </summary>
internal delegate void _JniMarshal_PPLILL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1, IntPtr p2, IntPtr p3);
internal delegate IntPtr _JniMarshal_PPLI_L (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1);
internal delegate void _JniMarshal_PPLI_V (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1);
internal delegate bool _JniMarshal_PPLI_Z (IntPtr jnienv, IntPtr klass, IntPtr p0, int p1);
/// <summary>
/// This shape takes three object references, as the polymorphic callback needs for baseClass,
/// actualClass and actualSerializer.
/// </summary>
internal delegate void _JniMarshal_PPLLL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, IntPtr p2);
internal delegate void _JniMarshal_PPLL_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1);
internal delegate int _JniMarshal_PPL_I (IntPtr jnienv, IntPtr klass, IntPtr p0);
internal delegate IntPtr _JniMarshal_PPL_L (IntPtr jnienv, IntPtr klass, IntPtr p0);
internal delegate void _JniMarshal_PPL_V (IntPtr jnienv, IntPtr klass, IntPtr p0);
internal delegate void _JniMarshal_PPS_V (IntPtr jnienv, IntPtr klass, short p0);
