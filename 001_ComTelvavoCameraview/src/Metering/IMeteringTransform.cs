using Android.Runtime;

namespace Com.Telvavo.Cameraview.Metering {
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.metering']/interface[@name='MeteringTransform']"
    [global::Android.Runtime.Register ("com/telvavo/cameraview/metering/MeteringTransform", "", "Com.Telvavo.Cameraview.Metering.IMeteringTransformInvoker")]
    [global::Java.Interop.JavaTypeParameters (new string [] { "T" })]
    public interface IMeteringTransform : global::Android.Runtime.IJavaObject {
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.metering']/interface[@name='MeteringTransform']/method[@name='transformMeteringPoint' and count(parameter)=1 and parameter[1][@type='android.graphics.PointF']]"
        [Register ("transformMeteringPoint", "(Landroid/graphics/PointF;)Landroid/graphics/PointF;", "GetTransformMeteringPoint_Landroid_graphics_PointF_Handler:Com.Telvavo.Cameraview.Metering.IMeteringTransformInvoker, Com.TelvaVo.CameraView")]
        global::Android.Graphics.PointF TransformMeteringPoint (global::Android.Graphics.PointF p0);
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.metering']/interface[@name='MeteringTransform']/method[@name='transformMeteringRegion' and count(parameter)=2 and parameter[1][@type='android.graphics.RectF'] and parameter[2][@type='int']]"
        [Register ("transformMeteringRegion", "(Landroid/graphics/RectF;I)Ljava/lang/Object;", "GetTransformMeteringRegion_Landroid_graphics_RectF_IHandler:Com.Telvavo.Cameraview.Metering.IMeteringTransformInvoker, Com.TelvaVo.CameraView")]
        global::Java.Lang.Object TransformMeteringRegion (global::Android.Graphics.RectF p0, int p1);
    }
}
