using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Filter
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.filter']/interface[@name='Filter']"
	[Register ("com/telvavo/cameraview/filter/Filter", "", "Com.Telvavo.Cameraview.Filter.IFilterInvoker")]
	public partial interface IFilter : IJavaObject {


		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/interface[@name='Filter']/method[@name='copy' and count(parameter)=0]"
		[Register ("copy", "()Lcom/telvavo/cameraview/filter/Filter;", "GetCopyHandler:Com.Telvavo.Cameraview.Filter.IFilterInvoker, Com.TelvaVo.CameraView")]
		global::Com.Telvavo.Cameraview.Filter.IFilter Copy ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/interface[@name='Filter']/method[@name='draw' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='float[]']]"
		[Register ("draw", "(J[F)V", "GetDraw_JarrayFHandler:Com.Telvavo.Cameraview.Filter.IFilterInvoker, Com.TelvaVo.CameraView")]
		void Draw (long p0, float[] p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/interface[@name='Filter']/method[@name='onCreate' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onCreate", "(I)V", "GetOnCreate_IHandler:Com.Telvavo.Cameraview.Filter.IFilterInvoker, Com.TelvaVo.CameraView")]
		void OnCreate (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/interface[@name='Filter']/method[@name='onDestroy' and count(parameter)=0]"
		[Register ("onDestroy", "()V", "GetOnDestroyHandler:Com.Telvavo.Cameraview.Filter.IFilterInvoker, Com.TelvaVo.CameraView")]
		void OnDestroy ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/interface[@name='Filter']/method[@name='setSize' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setSize", "(II)V", "GetSetSize_IIHandler:Com.Telvavo.Cameraview.Filter.IFilterInvoker, Com.TelvaVo.CameraView")]
		void SetSize (int p0, int p1);

		/// <summary>
		/// Read-only: only getFragmentShader is bound, and it returns java/lang/String marshalled
		/// to a managed string. A managed implementation must supply the text through this getter,
		/// because the interface gives no setter.
		/// </summary>
		string FragmentShader {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/interface[@name='Filter']/method[@name='getFragmentShader' and count(parameter)=0]"
			[Register ("getFragmentShader", "()Ljava/lang/String;", "GetGetFragmentShaderHandler:Com.Telvavo.Cameraview.Filter.IFilterInvoker, Com.TelvaVo.CameraView")] get;
		}


		/// <summary>
		/// Bound the same way as FragmentShader, to getVertexShader with signature
		/// ()Ljava/lang/String;. Both shader getters are resolved through IFilterInvoker.
		/// </summary>
		string VertexShader {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/interface[@name='Filter']/method[@name='getVertexShader' and count(parameter)=0]"
			[Register ("getVertexShader", "()Ljava/lang/String;", "GetGetVertexShaderHandler:Com.Telvavo.Cameraview.Filter.IFilterInvoker, Com.TelvaVo.CameraView")] get;
		}

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.filter']/interface[@name='OneParameterFilter']"
	[Register ("com/telvavo/cameraview/filter/OneParameterFilter", "", "Com.Telvavo.Cameraview.Filter.IOneParameterFilterInvoker")]
	public partial interface IOneParameterFilter : global::Com.Telvavo.Cameraview.Filter.IFilter {

		/// <summary>
		/// Both accessors bind to Java methods with float signatures, ()F and (F)V, so the value
		/// crosses JNI as a 32-bit float without conversion. No range is enforced on this side.
		/// Because IOneParameterFilter extends IFilter, an implementation must also provide Copy,
		/// Draw, OnCreate, OnDestroy, SetSize and both shader getters.
		/// </summary>
		float Parameter1 {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/interface[@name='OneParameterFilter']/method[@name='getParameter1' and count(parameter)=0]"
			[Register ("getParameter1", "()F", "GetGetParameter1Handler:Com.Telvavo.Cameraview.Filter.IOneParameterFilterInvoker, Com.TelvaVo.CameraView")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/interface[@name='OneParameterFilter']/method[@name='setParameter1' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("setParameter1", "(F)V", "GetSetParameter1_FHandler:Com.Telvavo.Cameraview.Filter.IOneParameterFilterInvoker, Com.TelvaVo.CameraView")] set;
		}
	}

}
