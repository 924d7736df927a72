using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telvavo.Cameraview.Engine.Action
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='Action']"
	[Register ("com/telvavo/cameraview/engine/action/Action", "", "Com.Telvavo.Cameraview.Engine.Action.IActionInvoker")]
	public partial interface IAction : IJavaObject {

		/// <summary>
		/// Read-only from C#: the getter binds to Java getState with JNI signature ()I, so the
		/// value is a 32-bit Java int passed through unchanged. The same int type is the second
		/// argument of IActionCallback.OnActionStateChanged. The third Register argument names the
		/// handler method, the invoker type and the Com.TelvaVo.CameraView assembly. The runtime
		/// resolves that string by name when Java calls into a managed implementation, so renaming
		/// the invoker, the handler or the assembly breaks dispatch at runtime, not at compile
		/// time. Adding a setter here would need its own Register entry for a Java setState, which
		/// this interface does not declare.
		/// </summary>
		int State {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='Action']/method[@name='getState' and count(parameter)=0]"
			[Register ("getState", "()I", "GetGetStateHandler:Com.Telvavo.Cameraview.Engine.Action.IActionInvoker, Com.TelvaVo.CameraView")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='Action']/method[@name='abort' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder']]"
		[Register ("abort", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", "GetAbort_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler:Com.Telvavo.Cameraview.Engine.Action.IActionInvoker, Com.TelvaVo.CameraView")]
		void Abort (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='Action']/method[@name='addCallback' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionCallback']]"
		[Register ("addCallback", "(Lcom/telvavo/cameraview/engine/action/ActionCallback;)V", "GetAddCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_Handler:Com.Telvavo.Cameraview.Engine.Action.IActionInvoker, Com.TelvaVo.CameraView")]
		void AddCallback (global::Com.Telvavo.Cameraview.Engine.Action.IActionCallback p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='Action']/method[@name='onCaptureCompleted' and count(parameter)=3 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder'] and parameter[2][@type='android.hardware.camera2.CaptureRequest'] and parameter[3][@type='android.hardware.camera2.TotalCaptureResult']]"
		[Register ("onCaptureCompleted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/CaptureRequest;Landroid/hardware/camera2/TotalCaptureResult;)V", "GetOnCaptureCompleted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_TotalCaptureResult_Handler:Com.Telvavo.Cameraview.Engine.Action.IActionInvoker, Com.TelvaVo.CameraView")]
		void OnCaptureCompleted (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0, global::Android.Hardware.Camera2.CaptureRequest p1, global::Android.Hardware.Camera2.TotalCaptureResult p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='Action']/method[@name='onCaptureProgressed' and count(parameter)=3 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder'] and parameter[2][@type='android.hardware.camera2.CaptureRequest'] and parameter[3][@type='android.hardware.camera2.CaptureResult']]"
		[Register ("onCaptureProgressed", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/CaptureRequest;Landroid/hardware/camera2/CaptureResult;)V", "GetOnCaptureProgressed_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Landroid_hardware_camera2_CaptureResult_Handler:Com.Telvavo.Cameraview.Engine.Action.IActionInvoker, Com.TelvaVo.CameraView")]
		void OnCaptureProgressed (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0, global::Android.Hardware.Camera2.CaptureRequest p1, global::Android.Hardware.Camera2.CaptureResult p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='Action']/method[@name='onCaptureStarted' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder'] and parameter[2][@type='android.hardware.camera2.CaptureRequest']]"
		[Register ("onCaptureStarted", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;Landroid/hardware/camera2/CaptureRequest;)V", "GetOnCaptureStarted_Lcom_telvavo_cameraview_engine_action_ActionHolder_Landroid_hardware_camera2_CaptureRequest_Handler:Com.Telvavo.Cameraview.Engine.Action.IActionInvoker, Com.TelvaVo.CameraView")]
		void OnCaptureStarted (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0, global::Android.Hardware.Camera2.CaptureRequest p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='Action']/method[@name='removeCallback' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionCallback']]"
		[Register ("removeCallback", "(Lcom/telvavo/cameraview/engine/action/ActionCallback;)V", "GetRemoveCallback_Lcom_telvavo_cameraview_engine_action_ActionCallback_Handler:Com.Telvavo.Cameraview.Engine.Action.IActionInvoker, Com.TelvaVo.CameraView")]
		void RemoveCallback (global::Com.Telvavo.Cameraview.Engine.Action.IActionCallback p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='Action']/method[@name='start' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.ActionHolder']]"
		[Register ("start", "(Lcom/telvavo/cameraview/engine/action/ActionHolder;)V", "GetStart_Lcom_telvavo_cameraview_engine_action_ActionHolder_Handler:Com.Telvavo.Cameraview.Engine.Action.IActionInvoker, Com.TelvaVo.CameraView")]
		void Start (global::Com.Telvavo.Cameraview.Engine.Action.IActionHolder p0);

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='ActionCallback']"
	[Register ("com/telvavo/cameraview/engine/action/ActionCallback", "", "Com.Telvavo.Cameraview.Engine.Action.IActionCallbackInvoker")]
	public partial interface IActionCallback : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='ActionCallback']/method[@name='onActionStateChanged' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.engine.action.Action'] and parameter[2][@type='int']]"
		[Register ("onActionStateChanged", "(Lcom/telvavo/cameraview/engine/action/Action;I)V", "GetOnActionStateChanged_Lcom_telvavo_cameraview_engine_action_Action_IHandler:Com.Telvavo.Cameraview.Engine.Action.IActionCallbackInvoker, Com.TelvaVo.CameraView")]
		void OnActionStateChanged (global::Com.Telvavo.Cameraview.Engine.Action.IAction p0, int p1);

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='ActionHolder']"
	[Register ("com/telvavo/cameraview/engine/action/ActionHolder", "", "Com.Telvavo.Cameraview.Engine.Action.IActionHolderInvoker")]
	public partial interface IActionHolder : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='ActionHolder']/method[@name='addAction' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.Action']]"
		[Register ("addAction", "(Lcom/telvavo/cameraview/engine/action/Action;)V", "GetAddAction_Lcom_telvavo_cameraview_engine_action_Action_Handler:Com.Telvavo.Cameraview.Engine.Action.IActionHolderInvoker, Com.TelvaVo.CameraView")]
		void AddAction (global::Com.Telvavo.Cameraview.Engine.Action.IAction p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='ActionHolder']/method[@name='applyBuilder' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.Action']]"
		[Register ("applyBuilder", "(Lcom/telvavo/cameraview/engine/action/Action;)V", "GetApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Handler:Com.Telvavo.Cameraview.Engine.Action.IActionHolderInvoker, Com.TelvaVo.CameraView")]
		void ApplyBuilder (global::Com.Telvavo.Cameraview.Engine.Action.IAction p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='ActionHolder']/method[@name='applyBuilder' and count(parameter)=2 and parameter[1][@type='com.telvavo.cameraview.engine.action.Action'] and parameter[2][@type='android.hardware.camera2.CaptureRequest.Builder']]"
		[Register ("applyBuilder", "(Lcom/telvavo/cameraview/engine/action/Action;Landroid/hardware/camera2/CaptureRequest$Builder;)V", "GetApplyBuilder_Lcom_telvavo_cameraview_engine_action_Action_Landroid_hardware_camera2_CaptureRequest_Builder_Handler:Com.Telvavo.Cameraview.Engine.Action.IActionHolderInvoker, Com.TelvaVo.CameraView")]
		void ApplyBuilder (global::Com.Telvavo.Cameraview.Engine.Action.IAction p0, global::Android.Hardware.Camera2.CaptureRequest.Builder p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='ActionHolder']/method[@name='getBuilder' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.Action']]"
		[Register ("getBuilder", "(Lcom/telvavo/cameraview/engine/action/Action;)Landroid/hardware/camera2/CaptureRequest$Builder;", "GetGetBuilder_Lcom_telvavo_cameraview_engine_action_Action_Handler:Com.Telvavo.Cameraview.Engine.Action.IActionHolderInvoker, Com.TelvaVo.CameraView")]
		global::Android.Hardware.Camera2.CaptureRequest.Builder GetBuilder (global::Com.Telvavo.Cameraview.Engine.Action.IAction p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='ActionHolder']/method[@name='getCharacteristics' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.Action']]"
		[Register ("getCharacteristics", "(Lcom/telvavo/cameraview/engine/action/Action;)Landroid/hardware/camera2/CameraCharacteristics;", "GetGetCharacteristics_Lcom_telvavo_cameraview_engine_action_Action_Handler:Com.Telvavo.Cameraview.Engine.Action.IActionHolderInvoker, Com.TelvaVo.CameraView")]
		global::Android.Hardware.Camera2.CameraCharacteristics GetCharacteristics (global::Com.Telvavo.Cameraview.Engine.Action.IAction p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='ActionHolder']/method[@name='getLastResult' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.Action']]"
		[Register ("getLastResult", "(Lcom/telvavo/cameraview/engine/action/Action;)Landroid/hardware/camera2/TotalCaptureResult;", "GetGetLastResult_Lcom_telvavo_cameraview_engine_action_Action_Handler:Com.Telvavo.Cameraview.Engine.Action.IActionHolderInvoker, Com.TelvaVo.CameraView")]
		global::Android.Hardware.Camera2.TotalCaptureResult GetLastResult (global::Com.Telvavo.Cameraview.Engine.Action.IAction p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.telvavo.cameraview.engine.action']/interface[@name='ActionHolder']/method[@name='removeAction' and count(parameter)=1 and parameter[1][@type='com.telvavo.cameraview.engine.action.Action']]"
		[Register ("removeAction", "(Lcom/telvavo/cameraview/engine/action/Action;)V", "GetRemoveAction_Lcom_telvavo_cameraview_engine_action_Action_Handler:Com.Telvavo.Cameraview.Engine.Action.IActionHolderInvoker, Com.TelvaVo.CameraView")]
		void RemoveAction (global::Com.Telvavo.Cameraview.Engine.Action.IAction p0);

	}

}
