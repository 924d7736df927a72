using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Controls {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.controls']/interface[@name='Control']"
	[Register ("com/telvavo/cameraview/controls/Control", "", "Com.Telvavo.Cameraview.Controls.IControlInvoker")]
	public interface IControl : IJavaObject, IJavaPeerable {
	}

}
