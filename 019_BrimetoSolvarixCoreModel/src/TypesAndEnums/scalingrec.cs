/*
 * Carries the state of a world-to-screen mapping: a world reference point and its matching screen
 * point, zoom, pixels per inch, scale factor, rotation with its cached sine and cosine, and axis
 * inversion flags. The XI1024_ and XI256_ groups hold the same reference points as longs, each
 * with a scale numerator, its inverse and shift counts. The struct is changed in place: copyfrom,
 * also reached through update, overwrites every field from another instance, and reset restores a
 * default mapping.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	public struct scalingrec
	{
		public DistUnitType unittype;
		public double worldpointx;
		public double worldpointy;
		public double screenpointx;
		public double screenpointy;
		public double zoomlevel;
		public double pixelsperinch;
		public double scalefactor;
		public double rotation;
		/// <summary>
		/// Kept alongside rotation: reset pairs rotation 0 with sinrot 0 and cosrot 1, and nothing
		/// here recomputes them when rotation changes, so whoever sets rotation must set both.
		/// </summary>
		public double sinrot;
		public double cosrot;
		public bool invertx;
		public bool inverty;
		public long XI1024_worldpointx;
		public long XI1024_worldpointy;
		public long XI1024_screenpointx;
		public long XI1024_screenpointy;
		public long XI1024_scalefactortop;
		public long XI1024_scalefactortopinverse;
		public int XI1024_scalefactorshifts;
		public int XI1024_invscalefactorshifts;
		public long XI256_worldpointx;
		public long XI256_worldpointy;
		public long XI256_screenpointx;
		public long XI256_screenpointy;
		public long XI256_scalefactortop;
		public long XI256_scalefactortopinverse;
		public int XI256_scalefactorshifts;
		public int XI256_invscalefactorshifts;

		public void update(scalingrec scr)
		{
			copyfrom(scr);
		}

		/// <summary>
		/// Copies all 29 fields one by one. Because this is a value type, calling it through a
		/// copy, such as the result of a property getter, changes only that copy.
		/// </summary>
		public void copyfrom(scalingrec scr)
		{
			unittype = scr.unittype;
			worldpointx = scr.worldpointx;
			worldpointy = scr.worldpointy;
			screenpointx = scr.screenpointx;
			screenpointy = scr.screenpointy;
			zoomlevel = scr.zoomlevel;
			pixelsperinch = scr.pixelsperinch;
			scalefactor = scr.scalefactor;
			rotation = scr.rotation;
			sinrot = scr.sinrot;
			cosrot = scr.cosrot;
			invertx = scr.invertx;
			inverty = scr.inverty;
			XI1024_worldpointx = scr.XI1024_worldpointx;
			XI1024_worldpointy = scr.XI1024_worldpointy;
			XI1024_screenpointx = scr.XI1024_screenpointx;
			XI1024_screenpointy = scr.XI1024_screenpointy;
			XI1024_scalefactortop = scr.XI1024_scalefactortop;
			XI1024_scalefactortopinverse = scr.XI1024_scalefactortopinverse;
			XI1024_scalefactorshifts = scr.XI1024_scalefactorshifts;
			XI1024_invscalefactorshifts = scr.XI1024_invscalefactorshifts;
			XI256_worldpointx = scr.XI256_worldpointx;
			XI256_worldpointy = scr.XI256_worldpointy;
			XI256_screenpointx = scr.XI256_screenpointx;
			XI256_screenpointy = scr.XI256_screenpointy;
			XI256_scalefactortop = scr.XI256_scalefactortop;
			XI256_scalefactortopinverse = scr.XI256_scalefactortopinverse;
			XI256_scalefactorshifts = scr.XI256_scalefactorshifts;
			XI256_invscalefactorshifts = scr.XI256_invscalefactorshifts;
		}

		/// <summary>
		/// Leaves a unit scale with no rotation or inversion and all offsets at zero, measured in
		/// METRES. Each integer scale gets numerator 1, with Constants.rightshifts as its shift
		/// counts.
		/// </summary>
		public void reset()
		{
			worldpointx = 0;
			worldpointy = 0;
			screenpointx = 0;
			screenpointy = 0;
			zoomlevel = 10000;
			pixelsperinch = 0;
			scalefactor = 1;
			rotation = 0;
			sinrot = 0;
			cosrot = 1;
			invertx = false;
			inverty = false;
			unittype = DistUnitType.METRES;
			XI1024_worldpointx = 0;
			XI1024_worldpointy = 0;
			XI1024_screenpointx = 0;
			XI1024_screenpointy = 0;
			XI1024_scalefactortop = 1;
			XI1024_scalefactortopinverse = 1;
			XI1024_scalefactorshifts = Constants.rightshifts;
			XI1024_invscalefactorshifts = Constants.rightshifts;
			XI256_worldpointx = 0;
			XI256_worldpointy = 0;
			XI256_screenpointx = 0;
			XI256_screenpointy = 0;
			XI256_scalefactortop = 1;
			XI256_scalefactortopinverse = 1;
			XI256_scalefactorshifts = Constants.rightshifts;
			XI256_invscalefactorshifts = Constants.rightshifts;
		}
	}
}
