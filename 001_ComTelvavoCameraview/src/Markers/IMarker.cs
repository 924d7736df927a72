using Android.Runtime;

namespace Com.Telvavo.Cameraview.Markers {
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.markers']/interface[@name='Marker']"
    [global::Android.Runtime.Register ("com/telvavo/cameraview/markers/Marker", "", "Com.Telvavo.Cameraview.Markers.IMarkerInvoker")]
    public interface IMarker : global::Android.Runtime.IJavaObject {
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.markers']/interface[@name='Marker']/method[@name='onAttach' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.view.ViewGroup']]"
        [Register ("onAttach", "(Landroid/content/Context;Landroid/view/ViewGroup;)Landroid/view/View;", "GetOnAttach_Landroid_content_Context_Landroid_view_ViewGroup_Handler:Com.Telvavo.Cameraview.Markers.IMarkerInvoker, Com.TelvaVo.CameraView")]
        global::Android.Views.View OnAttach (global::Android.Content.Context p0, global::Android.Views.ViewGroup p1);
    }
}
