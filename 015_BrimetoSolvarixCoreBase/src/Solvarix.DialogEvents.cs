/*
 * Declares five public events on the partial Solvarix class that can pass dialog and message box
 * requests to subscribers. Four of them carry MessageBoxEventArgs.
 */
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Vce.Geometry;
using System;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Core.Base
{
	public partial class Solvarix : ISolvarix
	{
		/// <summary>
		/// As a field-like event, this stays null until a handler subscribes, so code that raises
		/// it must check for null first.
		/// </summary>
		public event EventHandler<MessageBoxEventArgs> ChoiceDialogEvent;

		public event EventHandler<MessageBoxEventArgs> ChoiceDialogWithHandlerEvent;

		public event EventHandler<MessageBoxEventArgs> SpinnerDialogEvent;

		public event EventHandler<MessageBoxEventArgs> ShowDialogEvent;

		/// <summary>
		/// Unlike the other four events, this one carries MessBoxSlaveEventArgs, so its handlers
		/// need a different signature.
		/// </summary>
		public event EventHandler<MessBoxSlaveEventArgs> MessageBoxSlaveEvent;
	}
}
