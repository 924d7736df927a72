/*
 * Binds a Java filter interface that adds a second float parameter to IOneParameterFilter,
 * exposing it as a C# property whose getter and setter map to the Java getParameter2 and
 * setParameter2 methods.
 */
using Android.Runtime;

namespace Com.Telvavo.Cameraview.Filter {
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.filter']/interface[@name='TwoParameterFilter']"
    [global::Android.Runtime.Register ("com/telvavo/cameraview/filter/TwoParameterFilter", "", "Com.Telvavo.Cameraview.Filter.ITwoParameterFilterInvoker")]
    public interface ITwoParameterFilter : global::Com.Telvavo.Cameraview.Filter.IOneParameterFilter {
        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.filter']/interface[@name='TwoParameterFilter']/method[@name='getParameter2' and count(parameter)=0]"
        float Parameter2 {
            // The JNI signature "()F" means a Java method that takes no arguments and returns a
            // float.
            [Register ("getParameter2", "()F", "GetGetParameter2Handler:Com.Telvavo.Cameraview.Filter.ITwoParameterFilterInvoker, Com.TelvaVo.CameraView")]
            get;
            // The JNI signature "(F)V" means a Java method that takes one float and returns void.
            [Register ("setParameter2", "(F)V", "GetSetParameter2_FHandler:Com.Telvavo.Cameraview.Filter.ITwoParameterFilterInvoker, Com.TelvaVo.CameraView")]
            set;
        }
    }
}
