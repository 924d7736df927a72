/*
 * Holds a serializable resection header record as a value type: version, calculation type, theoht,
 * scale factor and orientation with their standard deviations, an algorithm name and three flags.
 * A record is filled in one of three ways: from a compact_resec, reset to defaults with setdef, or
 * copied field by field from another record with CopyFrom.
 */
using System;
using System.Runtime.Serialization;

using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	
	[DataContract, Serializable]
	public struct resecheaderrec
	{
		
		[DataMember]
		public int Version;
		
		[DataMember]
		public StationCalcs calctype;
		
		[DataMember]
		public double theoht;
		
		[DataMember]
		public coord c;
		
		[DataMember]
		public coord c_sd;
		
		[DataMember]
		public string algname;
		
		[DataMember]
		public double scale_factor;
		
		[DataMember]
		public double orientation;
		
		[DataMember]
		public double scale_factor_sd;
		
		[DataMember]
		public double orientation_sd;
		
		[DataMember]
		public bool freescale;
		
		[DataMember]
		public bool Isplacement;
		
		[DataMember]
		public bool coordvalid;
		
		/// <summary>
		/// Assigns all thirteen fields from comp, with c and c_sd converted through AsCoord; under
		/// older C# rules a struct constructor that left any field unassigned would not compile.
		/// </summary>
		public resecheaderrec(compact_resec comp)
		{
			this.Version = comp.Version;
			this.c = comp.c.AsCoord;
			this.freescale = comp.freescale;
			this.calctype = comp.calctype;
			this.theoht = comp.theoht;
			this.orientation_sd = comp.orientation_sd;
			this.algname = comp.algname;
			this.orientation = comp.orientation;
			this.coordvalid = comp.coordvalid;
			this.Isplacement = comp.Isplacement;
			this.c_sd = comp.c_sd.AsCoord;
			this.scale_factor = comp.scale_factor;
			this.scale_factor_sd = comp.scale_factor_sd;
		}
		
		/// <summary>
		/// Unlike default(resecheaderrec), which leaves scale_factor at 0 and algname null, this
		/// gives Version 1, theoht 1.5, a scale factor of 1.0, an empty algorithm name and
		/// coordvalid false.
		/// </summary>
		public void setdef()
		{
			this.Version = 1;
			this.c = new coord(0.0, 0.0, 0.0);
			this.freescale = false;
			this.calctype = StationCalcs.ResectionCalc;
			this.theoht = 1.5;
			this.orientation_sd = 0.0;
			this.scale_factor_sd = 0.0;
			this.coordvalid = false;
			this.algname = "";
			this.orientation = 0.0;
			this.scale_factor = 1.0;
			this.c_sd = new coord(0.0, 0.0, 0.0);
			this.Isplacement = false;
		}
		
		/// <summary>
		/// Because this is a struct, the values land in the instance the method is called on; c and
		/// c_sd are updated through copyfrom instead of being reassigned.
		/// </summary>
		public void CopyFrom(resecheaderrec source)
		{
			this.Version = source.Version;
			this.c.copyfrom(source.c);
			this.freescale = source.freescale;
			this.calctype = source.calctype;
			this.theoht = source.theoht;
			this.orientation_sd = source.orientation_sd;
			this.scale_factor_sd = source.scale_factor_sd;
			this.coordvalid = source.coordvalid;
			this.algname = source.algname;
			this.orientation = source.orientation;
			this.scale_factor = source.scale_factor;
			this.c_sd.copyfrom(source.c_sd);
			this.Isplacement = source.Isplacement;
		}
	}
}
