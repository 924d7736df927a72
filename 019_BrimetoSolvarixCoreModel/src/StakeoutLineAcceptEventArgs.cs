/*
 * Carries a GNSS node with its horizontal, chain and vertical offsets and their limits, plus
 * callbacks for accepting or cancelling the line stakeout.
 */
using System;
using Brimeto.Solvarix.Core.Model.Nodes;

namespace Brimeto.Solvarix.Core.Model
{
	public class StakeoutLineAcceptEventArgs : EventArgs
	{
		public gpsnode GnssNode { get;  set;}
		public double HorizontalOffset { get;  set;}
		public double HorizontalOffsetLimit { get; set;}
		/// <summary>
		/// HasChain and HasVerticalOffset each sit beside the matching offset and limit.
		/// </summary>
		public bool HasChain { get;  set;}
		public double ChainOffset { get;  set;}
		public double ChainOffsetLimit { get;  set;}
		public bool HasVerticalOffset { get;  set;}
		public double VerticalOffset { get;  set;}
		public double VerticalOffsetLimit { get;  set;}
		public bool Averaged { get;  set;}
		/// <summary>
		/// Receives a gpsnode and a bool.
		/// </summary>
		public Action<gpsnode, bool> AcceptAction { get;  set;}
		public System.Action CancelAction { get;  set;}
	}
}
