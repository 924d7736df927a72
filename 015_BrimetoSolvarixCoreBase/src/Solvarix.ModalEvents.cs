/*
 * Declares the graphics-selection, latch-button and main-modal events of the partial Solvarix
 * class; each event stays null until a handler subscribes, so raisers must check for null.
 */
namespace Brimeto.Solvarix.Core.Base;

using Model;
using Model.Interfaces;
using System;

public partial class Solvarix : ISolvarix
{
    public event EventHandler<GFXselEventArgs>? GFXselectedEvent;

    public event EventHandler<LatchButtonEventArgs>? LatchButtonEvent;

    public event EventHandler<MainModalEventArgs>? MainModalStateEvent;

    public event EventHandler<MainModalEnableArgs>? MainModalEnableEvent;

    public event EventHandler<MainModalEnableArgs>? MainModalEnsureEvent;
}
