/*
 * Turns a key code into an action: the base ShortCutHandler finds the stored shortcut, and the
 * function type is then matched to the current activity. Only KeyReactGnss on MainActivity and
 * KeyCameraTakePicture on CameraActivity lead to an action.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Tools.Implementations;
using ShortCut = Brimeto.Solvarix.Core.Model.Models.ShortCut;

namespace Brimeto.Solvarix.Application.Droid.Implementations;

public class ShortCutHandler_Android : ShortCutHandler, IShortCutHandler
{
	/// <summary>
	/// Explicit interface member that exposes the base class list unchanged.
	/// </summary>
	List<ShortCut> IShortCutHandler.ShortCutList => base.ShortCutList;

	/// <summary>
	/// Hides the base method with new, so calls made through a base-class reference reach the base
	/// version. Returns false when no shortcut matches or the current activity doesn't fit its
	/// function type.
	/// </summary>
	public new bool HandleShortCut(string keyCode)
	{
		ShortCut shortCut = GetShortCut(keyCode);
		if (shortCut == null)
		{
			return false;
		}
		Action action = DecodeActionFromShortcut(shortCut);
		if (action == null)
		{
			return false;
		}
		action();
		return true;
	}

	/// <summary>
	/// Resolved on each call, so the action targets whichever activity is current at that moment.
	/// </summary>
	private Action DecodeActionFromShortcut(ShortCut shortCut)
	{
		MainActivity mainActivity = SolvarixApplication.CurrentActivity as MainActivity;
		if (mainActivity != null && shortCut.FunctionType == FunctionType.KeyReactGnss)
		{
			return mainActivity.ShortCutReactGnss;
		}
		CameraActivity cameraActivity = SolvarixApplication.CurrentActivity as CameraActivity;
		if (cameraActivity != null && shortCut.FunctionType == FunctionType.KeyCameraTakePicture)
		{
			return cameraActivity.ShortCutTakePicture;
		}
		return null;
	}
}
