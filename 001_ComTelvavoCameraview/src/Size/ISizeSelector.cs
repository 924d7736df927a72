using Android.Runtime;

namespace Com.Telvavo.Cameraview.Size {
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.size']/interface[@name='SizeSelector']"
    [global::Android.Runtime.Register ("com/telvavo/cameraview/size/SizeSelector", "", "Com.Telvavo.Cameraview.Size.ISizeSelectorInvoker")]
    public interface ISizeSelector : global::Android.Runtime.IJavaObject {
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.size']/interface[@name='SizeSelector']/method[@name='select' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.telvavo.cameraview.size.Size&gt;']]"
        [Register ("select", "(Ljava/util/List;)Ljava/util/List;", "GetSelect_Ljava_util_List_Handler:Com.Telvavo.Cameraview.Size.ISizeSelectorInvoker, Com.TelvaVo.CameraView")]
        global::System.Collections.Generic.IList<Com.Telvavo.Cameraview.Size.Size> Select (global::System.Collections.Generic.IList<Com.Telvavo.Cameraview.Size.Size> p0);
    }
}
