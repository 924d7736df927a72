using Android.Runtime;

namespace Com.Telvavo.Cameraview.Overlay {
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.overlay']/interface[@name='Overlay']"
    [global::Android.Runtime.Register ("com/telvavo/cameraview/overlay/Overlay", "", "Com.Telvavo.Cameraview.Overlay.IOverlayInvoker")]
    public interface IOverlay : global::Android.Runtime.IJavaObject {
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.overlay']/interface[@name='Overlay']/method[@name='drawOn' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.overlay.Overlay.Target'] and parameter[2][@type='android.graphics.Canvas']]"
        [Register ("drawOn", "(Lcom/telvavo/cameraview/overlay/Overlay$Target;Landroid/graphics/Canvas;)V", "GetDrawOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_Landroid_graphics_Canvas_Handler:Com.Telvavo.Cameraview.Overlay.IOverlayInvoker, Com.TelvaVo.CameraView")]
        void DrawOn (global::Com.Telvavo.Cameraview.Overlay.OverlayTarget p0, global::Android.Graphics.Canvas p1);
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.overlay']/interface[@name='Overlay']/method[@name='drawsOn' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.overlay.Overlay.Target']]"
        [Register ("drawsOn", "(Lcom/telvavo/cameraview/overlay/Overlay$Target;)Z", "GetDrawsOn_Lcom_telvavo_cameraview_overlay_Overlay_Target_Handler:Com.Telvavo.Cameraview.Overlay.IOverlayInvoker, Com.TelvaVo.CameraView")]
        bool DrawsOn (global::Com.Telvavo.Cameraview.Overlay.OverlayTarget p0);
    }
}
