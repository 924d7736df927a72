using Android.Runtime;

namespace Com.Telvavo.Cameraview.Markers {
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.markers']/interface[@name='AutoFocusMarker']"
    [global::Android.Runtime.Register ("com/telvavo/cameraview/markers/AutoFocusMarker", "", "Com.Telvavo.Cameraview.Markers.IAutoFocusMarkerInvoker")]
    public interface IAutoFocusMarker : global::Com.Telvavo.Cameraview.Markers.IMarker {
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.markers']/interface[@name='AutoFocusMarker']/method[@name='onAutoFocusEnd' and count(parameter)=3 and parameter[1][@type='com.telvavo.cameraview.markers.AutoFocusTrigger'] and parameter[2][@type='boolean'] and parameter[3][@type='android.graphics.PointF']]"
        [Register ("onAutoFocusEnd", "(Lcom/telvavo/cameraview/markers/AutoFocusTrigger;ZLandroid/graphics/PointF;)V", "GetOnAutoFocusEnd_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_ZLandroid_graphics_PointF_Handler:Com.Telvavo.Cameraview.Markers.IAutoFocusMarkerInvoker, Com.TelvaVo.CameraView")]
        void OnAutoFocusEnd (global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger p0, bool p1, global::Android.Graphics.PointF p2);
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.markers']/interface[@name='AutoFocusMarker']/method[@name='onAutoFocusStart' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.markers.AutoFocusTrigger'] and parameter[2][@type='android.graphics.PointF']]"
        [Register ("onAutoFocusStart", "(Lcom/telvavo/cameraview/markers/AutoFocusTrigger;Landroid/graphics/PointF;)V", "GetOnAutoFocusStart_Lcom_telvavo_cameraview_markers_AutoFocusTrigger_Landroid_graphics_PointF_Handler:Com.Telvavo.Cameraview.Markers.IAutoFocusMarkerInvoker, Com.TelvaVo.CameraView")]
        void OnAutoFocusStart (global::Com.Telvavo.Cameraview.Markers.AutoFocusTrigger p0, global::Android.Graphics.PointF p1);
    }
}
