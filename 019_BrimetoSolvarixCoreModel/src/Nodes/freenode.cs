/*
 * Holds a network node's local coordinate and its WGS84 copy, and packs its status, 2D flag, point
 * type, verify and recalc flags and pnr_id into the single uint flags field. Setting c copies the
 * value into the local coordinate and recomputes RendercoordWGS84 through the coordinate system.
 * While resection_index is non-negative, c is read from the store instead. NodeState and
 * VerifiedCount count the store's verify records for common_index.
 */
using System;
using System.Collections.Generic;
using Brimeto.GeodeticXWrapper;
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Nodes
{
	public partial class freenode : basenode
	{
		/// <summary>
		/// Bit layout: bits 0-2 status, bit 3 Is2D, bits 4-13 stored type, bit 14 HasVerifyNode,
		/// bit 15 recalcflag, bits 16-23 pnr_id.
		/// </summary>
		public uint 											flags;
		public int 												extra_index										= -1;
		public int 												pnr_index										= -1;
		private coord											_coordinate 										= new coord(0, 0, 0);
		public double 											verrad 											= -1;
		public int 												resection_index 								= -1;
		private readonly IStore 								_store											= Model.Instance.ApplicationManager.iSolvarix.Store;
		private coord											_coordinateWgs84								= new coord(0, 0, 0);

		public freenode(coord c0, int myindex, IStore store)
		{
			// mytype is set before c so that the c setter stamps the new type onto the coordinate.
			mytype		= c0.type;
			pincoord 	= InverseTransformation(c0, store);
			common_index = myindex;
			c 	= c0;
		}
		public freenode()																										{ }

		public freenode(freenode free, IStore store)
		{
			mytype = free.c.type;
			c = new coord(free.c);
			_coordinate = new coord(free._coordinate);
			extra_index = free.extra_index;
			pnr_index = free.pnr_index;
			resection_index = free.resection_index;
			Is2D = free.Is2D;
			TimeStamp = free.TimeStamp;
			common_index = free.common_index;
			flags = free.flags;
			pnr_id = free.pnr_id;
			status = free.status;
			// pincoord is derived from the copied local coordinate, not from c, so a resection
			// node's store coordinate is not used here.
			pincoord = InverseTransformation(_coordinate, store);
			guid = free.guid;
		}

		public  int 									status
		{
			get
			{
				// Bit patterns 4 to 7 all read back as -1.
				switch (flags & 0x00000007)
				{
					case 0:
						return 0;
					case 1:
						return 1;
					case 2:
						return 2;
					case 3:
						return 3;
					case 7:
						return -1;
					default:
						return -1;
				}
			}
			set
			{
				//clear old values
				flags &= 0xfffffff8;

				switch (value)
				{
					case 1:											//stationary
						flags |= 0x00000001;
						break;

					case 2:											//becoming stationary
						flags |= 0x00000002;
						break;

					case 3:											//active
						flags |= 0x00000003;
						break;

					case 0:											//still changing
						break;

					// Any value outside 0 to 3 is stored as 7, so setting status to 5 reads back
					// as -1.
					default: //-1
						flags |= 0x00000007;												//default flag value
						break;
				}
			}
		}
		public override PointType 						CurrentPointType
		{ 
			get	
			{ 
				return PointType.FreeNode; 
			}
		}
		public bool 									Is2D
		{
			get { return (flags & 0x00000008) == 0x00000008; }
			set
			{
				if (value == true)
					flags |= 0x00000008;
				else
					flags &= 0xfffffff7;
			}
		}
  		
  		private int 									storedType
  		{
			get
			{
				// The type occupies 10 bits, so values run from 0 to 1023; setting 1025 keeps only
				// the low bits and reads back as 1.
				return (int)(flags & 0x00003ff0) >> 4;
			}
			set
			{
				flags = (flags & 0xffffc00f) | (((uint)value << 4) & 0x00003ff0);
			}
		}
  		
		public bool 									HasVerifyNode
		{
			get
			{
				return (flags & 0x00004000) == 0x00004000;
			}
			set
			{
				if (value == true)
					flags |= 0x00004000;
				else
					flags &= 0xffffbfff;
			}
		}
		public bool 									recalcflag
		{
			get
			{
				return (flags & 0x00008000) == 0x00008000;
			}
			set
			{
				if (value == true)
					flags |= 0x00008000;
				else
					flags &= 0xffff7fff;
			}
		}
		public byte 									pnr_id
		{
			get
			{
				return (byte)((flags & 0x00ff0000) >> 16);
			}
			set
			{
				// The byte is shifted into bits 16-23, and the mask clears the old pnr_id before
				// OR-ing in the new one.
				uint e = value;
				e <<= 16;
				flags = (flags & 0xff00ffff) | e;
			}
		}
		public int 										mytype
		{
			get 
			{
				return (int)this.storedType;
			}
			set 
			{ 
				this.storedType = value;
				// Keeps both coordinates' type in step with the bits in flags.
				this._coordinate.type = value;
				this._coordinateWgs84.type = value;
			}
		}
		public PointType 								pointType
		{
			get 
			{ 
				return (PointType)this.storedType;
			}
			set 
			{ 
#pragma warning disable S2447
				this.storedType = (int)value;
#pragma warning restore S2447
				this._coordinate.type = (int)value;
				this._coordinateWgs84.type = (int)value;
			}
		}
		public  coord 									c
		{
			get
			{ 
				// Returns the held instance itself, after refreshing its type, so a caller that
				// changes it changes this node.
				_coordinate.type = this.storedType;

				if (resection_index < 0)
					return this._coordinate;

				// Resection nodes take their coordinate from the store, typed by pointType.
				return _store.coordAtIndex(resection_index, pointType);
			}
			set
			{ 
#pragma warning disable S2447
				_coordinate.copyfrom(value);
#pragma warning restore S2447
				_coordinate.type = this.storedType;
				// Every assignment to c recomputes the render coordinate.
				CalculateRenderCoordinate();

			}
		}
		public  coord 									pincoord
		{
			get 
			{ 
				_coordinateWgs84.type = this.storedType; 
				return _coordinateWgs84; 
			}
			set 
			{ 
				_coordinateWgs84.copyfrom(value); 
				_coordinateWgs84.type = this.storedType; 
			}
		}
		public  nodestate 								NodeState
		{
			get
			{
				int free = 0, fixed_ = 0;

					bool onlyNew = false;
					var ver = new List<verifycheckrec>();

					// A failed lookup or an empty collection gives state 0.
					if (!_store.VERI_GetVerifyCollection(common_index, ref ver, ref onlyNew))
						return 0;

					if (ver.Count == 0)
						return 0;

					foreach (var tmp in ver)
					{
						// Free counts included type-0 records; fixed counts type-3 records
						// whatever their include value; both need a valid node index.
						if (tmp.include == true && (tmp.flagtype == (VerifyType)0 && _store.IsValidNodeIndex(tmp.nodeindex)))
							free++;
						
						if (tmp.flagtype == (VerifyType)3 && _store.IsValidNodeIndex(tmp.nodeindex))
							fixed_++;
					}
				
					// One free and one fixed record together give NS_FIXEDFREE.
					if (free > 0 && fixed_ > 0)
						return nodestate.NS_FIXEDFREE;

					if (free > 0)
						return nodestate.NS_FREE;

					if (fixed_ > 0)
						return nodestate.NS_FIXED;

					return 0;
			}
		}
		public  int 									VerifiedCount
		{
			get
			{ 
				// Skips the store lookup when the verify bit is clear; otherwise it counts the
				// same records as the free count in NodeState.
				if (HasVerifyNode == false)
					return 0;

				int verified = 0;

					bool onlyNew = false;

					var ver = new List<verifycheckrec>();

					if (!_store.VERI_GetVerifyCollection(common_index, ref ver, ref onlyNew))
						return 0;

					if (ver.Count == 0)
						return 0;


					foreach (var tmp in ver)
					{
						if (tmp.include == true && (tmp.flagtype == (VerifyType)0 && _store.IsValidNodeIndex(tmp.nodeindex)))
							verified++;
					}
				
					return verified;
			}
		}
		public override geoErrorCode 					CalculateRenderCoordinate()
		{
			double lat;
#pragma warning disable CS0219
			double lon = 0;
#pragma warning restore CS0219

			var coordWgs84 			= Model.Instance.ApplicationManager.iSolvarix.CoordinateSystem.DeriveWGS84FromCoordKeepCalibration(_coordinate, out var error, true);

			// An empty result leaves RendercoordWGS84 unchanged, but the error is still returned.
			if (!coordWgs84.isEmpty())
			{
				// Converts radians to degrees, so pi/2 becomes 90.
				lat = coordWgs84.lat * 180 / Math.PI;
				lon = coordWgs84.lon * 180 / Math.PI;

				RendercoordWGS84 = new earthcoord(lat, lon, coordWgs84.alt);
			}

			return error;
		}
		public System.DateTime							datetime()
		{
			// TimeStamp is taken as ticks and converted to local time.
			return new DateTime(TimeStamp).ToLocalTime();
		}
	}
}
