/*
 * Declares SupportedOSPlatformAttribute for this assembly only, so that code carrying platform
 * annotations compiles.
 */
using System;
using System.Runtime.Versioning;

#pragma warning disable 1591
namespace System.Runtime.Versioning {
	/// <summary>
	/// The Conditional attribute removes each use of this attribute at compile time, unless NEVER
	/// is defined where the attribute is applied, so platformName is discarded and never kept.
	/// </summary>
	[global::System.Diagnostics.ConditionalAttribute ("NEVER")]
	[global::System.AttributeUsageAttribute (
			global::System.AttributeTargets.Assembly |
			global::System.AttributeTargets.Class |
			global::System.AttributeTargets.Constructor |
			global::System.AttributeTargets.Event |
			global::System.AttributeTargets.Method |
			global::System.AttributeTargets.Module |
			global::System.AttributeTargets.Property |
			global::System.AttributeTargets.Struct,
			AllowMultiple = true, Inherited = false)]
	sealed internal class SupportedOSPlatformAttribute : global::System.Attribute {
		public SupportedOSPlatformAttribute (string platformName) { }
	}
}
#pragma warning restore 1591
