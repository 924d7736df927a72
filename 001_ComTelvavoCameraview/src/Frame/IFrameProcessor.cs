using Android.Runtime;

namespace Com.Telvavo.Cameraview.Frame {
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.frame']/interface[@name='FrameProcessor']"
    [global::Android.Runtime.Register ("com/telvavo/cameraview/frame/FrameProcessor", "", "Com.Telvavo.Cameraview.Frame.IFrameProcessorInvoker")]
    public interface IFrameProcessor : global::Android.Runtime.IJavaObject {
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.frame']/interface[@name='FrameProcessor']/method[@name='process' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.frame.Frame']]"
        [Register ("process", "(Lcom/telvavo/cameraview/frame/Frame;)V", "GetProcess_Lcom_telvavo_cameraview_frame_Frame_Handler:Com.Telvavo.Cameraview.Frame.IFrameProcessorInvoker, Com.TelvaVo.CameraView")]
        void Process (global::Com.Telvavo.Cameraview.Frame.Frame p0);
    }
}
