using Android.Runtime;

namespace Com.Telvavo.Cameraview.Preview {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.preview']/interface[@name='FilterCameraPreview']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/preview/FilterCameraPreview", "", "Com.Telvavo.Cameraview.Preview.IFilterCameraPreviewInvoker")]
	public interface IFilterCameraPreview : global::Android.Runtime.IJavaObject {
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/interface[@name='FilterCameraPreview']/method[@name='getCurrentFilter' and count(parameter)=0]"
		global::Com.Telvavo.Cameraview.Filter.IFilter CurrentFilter {
			// Read-only here because Java exposes no setFilter-style property setter; writes go
			// through SetFilter instead. The JNI signature string must match the Java return type
			// exactly, or the method lookup fails when it is first called rather than at build
			// time.
			[Register ("getCurrentFilter", "()Lcom/telvavo/cameraview/filter/Filter;", "GetGetCurrentFilterHandler:Com.Telvavo.Cameraview.Preview.IFilterCameraPreviewInvoker, Com.TelvaVo.CameraView")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/interface[@name='FilterCameraPreview']/method[@name='setFilter' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.filter.Filter']]"
		[Register ("setFilter", "(Lcom/telvavo/cameraview/filter/Filter;)V", "GetSetFilter_Lcom_telvavo_cameraview_filter_Filter_Handler:Com.Telvavo.Cameraview.Preview.IFilterCameraPreviewInvoker, Com.TelvaVo.CameraView")]
		void SetFilter (global::Com.Telvavo.Cameraview.Filter.IFilter p0);
	}

	/// <summary>
	/// Binds the Java RendererCameraPreview interface, which lets callers register and unregister
	/// IRendererFrameCallback instances. When a Java object implementing it reaches managed code,
	/// it is wrapped by the invoker class named in the third attribute argument. That class and
	/// each handler name must exist with exactly these spellings, including the assembly name
	/// Com.TelvaVo.CameraView, because the runtime resolves them by string. Removing a callback
	/// passes the same interface type as adding one, so keep the same managed reference to
	/// unregister it. IRendererFrameCallback below receives OnRendererTextureCreated with an int,
	/// OnRendererFilterChanged with the new filter, and OnRendererFrame with a SurfaceTexture, an
	/// int and two floats, matching the "(Landroid/graphics/SurfaceTexture;IFF)V" signature.
	/// </summary>
	[global::Android.Runtime.Register ("com/telvavo/cameraview/preview/RendererCameraPreview", "", "Com.Telvavo.Cameraview.Preview.IRendererCameraPreviewInvoker")]
	public interface IRendererCameraPreview : global::Android.Runtime.IJavaObject {
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/interface[@name='RendererCameraPreview']/method[@name='addRendererFrameCallback' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.preview.RendererFrameCallback']]"
		[Register ("addRendererFrameCallback", "(Lcom/telvavo/cameraview/preview/RendererFrameCallback;)V", "GetAddRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_Handler:Com.Telvavo.Cameraview.Preview.IRendererCameraPreviewInvoker, Com.TelvaVo.CameraView")]
		void AddRendererFrameCallback (global::Com.Telvavo.Cameraview.Preview.IRendererFrameCallback p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/interface[@name='RendererCameraPreview']/method[@name='removeRendererFrameCallback' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.preview.RendererFrameCallback']]"
		[Register ("removeRendererFrameCallback", "(Lcom/telvavo/cameraview/preview/RendererFrameCallback;)V", "GetRemoveRendererFrameCallback_Lcom_telvavo_cameraview_preview_RendererFrameCallback_Handler:Com.Telvavo.Cameraview.Preview.IRendererCameraPreviewInvoker, Com.TelvaVo.CameraView")]
		void RemoveRendererFrameCallback (global::Com.Telvavo.Cameraview.Preview.IRendererFrameCallback p0);
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.preview']/interface[@name='RendererFrameCallback']"
	[global::Android.Runtime.Register ("com/telvavo/cameraview/preview/RendererFrameCallback", "", "Com.Telvavo.Cameraview.Preview.IRendererFrameCallbackInvoker")]
	public interface IRendererFrameCallback : global::Android.Runtime.IJavaObject {
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/interface[@name='RendererFrameCallback']/method[@name='onRendererFilterChanged' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.filter.Filter']]"
		[Register ("onRendererFilterChanged", "(Lcom/telvavo/cameraview/filter/Filter;)V", "GetOnRendererFilterChanged_Lcom_telvavo_cameraview_filter_Filter_Handler:Com.Telvavo.Cameraview.Preview.IRendererFrameCallbackInvoker, Com.TelvaVo.CameraView")]
		void OnRendererFilterChanged (global::Com.Telvavo.Cameraview.Filter.IFilter p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/interface[@name='RendererFrameCallback']/method[@name='onRendererFrame' and count(parameter)=4 and parameter[1][@type='android.graphics.SurfaceTexture'] and parameter[2][@type='int'] and parameter[3][@type='float'] and parameter[4][@type='float']]"
		[Register ("onRendererFrame", "(Landroid/graphics/SurfaceTexture;IFF)V", "GetOnRendererFrame_Landroid_graphics_SurfaceTexture_IFFHandler:Com.Telvavo.Cameraview.Preview.IRendererFrameCallbackInvoker, Com.TelvaVo.CameraView")]
		void OnRendererFrame (global::Android.Graphics.SurfaceTexture p0, int p1, float p2, float p3);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.preview']/interface[@name='RendererFrameCallback']/method[@name='onRendererTextureCreated' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onRendererTextureCreated", "(I)V", "GetOnRendererTextureCreated_IHandler:Com.Telvavo.Cameraview.Preview.IRendererFrameCallbackInvoker, Com.TelvaVo.CameraView")]
		void OnRendererTextureCreated (int p0);
	}
}
