namespace Brimeto.Solvarix.MapView.Rendering
{
	/// <summary>
	/// The bitmaps (textures) the map renderer loads and draws: cursors, stamps, node symbols, tiles.
	/// </summary>
	public enum BitmapType
	{
		Undefined,
		NODE_BITMAP_ID,
		NodeAtlas,
		FontAtlas,
		MapTile,
		Overlay,
		IMAGE,
		Photo,
		Sketch,
		ARROW,
		MAP_SCALE,
		COMPASS_FILL,
		COMPASS_FILL_BLACK,
		COMPASS_OUTLINE,
		COMPASS_OUTLINE_BLACK,
		TMX_HIGH_ACCURACY_SETS,
		AmberCursor,
		GreenCursor,
		RedCursor,
		CursorCamera,
		CursorSketch,
		Stamp_Camera,
		Stamp_Exclamation,
		Stamp_GreenTick,
		Stamp_Question,
		Stamp_RedCross,
		NeedExtract,
		L1,
		L2,
		P1X,
		P2X,
		Plus4,
		Plus5,
		RTK,
		SG
	}
}
