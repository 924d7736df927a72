/*
 * Describes which segment of a node polyline a split applies to, and holds the app-wide map
 * settings and a singleton that owns the core managers. LineSplitType stores start and end node
 * indices, optional base node indices, a status and graphics indices. Its geometry constructor
 * picks that segment from a clicked coordinate, either at the nearer end of the line or as the
 * first segment whose nearest point is not a vertex. Clone and CopyFrom build copies with their
 * own list, and Valid reports whether a segment and a graphics index were set. Model is created on
 * first access and hands out one instance of each manager and model through read-only properties.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Node;


#pragma warning disable 1591
// ReSharper disable CheckNamespace
// ReSharper disable ConvertPropertyToExpressionBody
// ReSharper disable RedundantThisQualifier
// ReSharper disable RedundantNameQualifier
namespace Brimeto.Solvarix.Core.Model {
public partial class LineSplitType : EventArgs
{
	/// <summary>
	/// -1 marks an index as unset; Valid tests the start and end indices against it.
	/// </summary>
	public int StartNodeIndex;
	public int EndNodeIndex;
	public int StartBaseNodeIndex;
	public int EndBaseNodeIndex;
	public Core.Model.TypesAndEnums.LineStatus Status;
	public Core.Model.TypesAndEnums.coord ClickedPos;
	/// <summary>
	/// The initializer gives instances built by the parameterless constructor an empty, non-null
	/// list, which Valid and CopyFrom read.
	/// </summary>
	public List <int> GFXindices = new List<int>(0);
	/// <summary>
	/// Copies the elements into this instance's own list rather than keeping the caller's list, so
	/// gfxindices must not be null or the foreach throws.
	/// </summary>
	public LineSplitType(int start, int end, List <int> gfxindices)
	{
		StartNodeIndex =start;
		EndNodeIndex = end;
		StartBaseNodeIndex = -1; 
		EndBaseNodeIndex = -1; 
		Status = LineStatus.Unknown;
		foreach (int temp in gfxindices) {
			GFXindices.Add(temp);
		}
	}
	public LineSplitType(int start, int end, int basestart, int baseend, List<int> gfxindices)
	{
		StartNodeIndex = start;
		StartBaseNodeIndex = basestart;
		EndNodeIndex = end;
		EndBaseNodeIndex = baseend;
		Status = LineStatus.Unknown;
		foreach(int temp in gfxindices)
			GFXindices.Add(temp);
	}
	/// <summary>
	/// All indices start at -1 and Status at Unknown, so if no segment qualifies the instance stays
	/// invalid; ClickedPos is not set here.
	/// </summary>
	public LineSplitType(List<FreeNodeModel> nodes, CoordinateModel clickCoord, Core.Model.TypesAndEnums.LineStatus status, int gfxIndex, bool endSegment)
	{
		ICoordinateSystemManager csManager = DependencyManager.Get<ICoordinateSystemManager>();
		GFXindices = new List<int>(0);
		EndNodeIndex = -1;
		StartBaseNodeIndex = -1; 
		Status = LineStatus.Unknown;
		EndBaseNodeIndex = -1;
		StartNodeIndex = -1;
		if(endSegment)
		{
			var prevdist = SolvarixCogo.Distancexy (clickCoord, nodes [0].Coordinate);
			var nextdist = SolvarixCogo.Distancexy (clickCoord, nodes [1].Coordinate);
			var prevdistend = SolvarixCogo.Distancexy (clickCoord, nodes [nodes.Count - 2].Coordinate);
			var nextdistend = SolvarixCogo.Distancexy (clickCoord, nodes [nodes.Count - 1].Coordinate);
			// Compares the mean click distance to the first two nodes with the mean to the last
			// two; for means 4 (3 and 5) versus 11 (10 and 12) the first segment is chosen, and a
			// tie picks the last segment. This branch needs at least two nodes.
			if ( (prevdist + nextdist ) / 2 < (prevdistend + nextdistend) / 2 )
			{
				GFXindices = new List<int> () { gfxIndex };
				StartNodeIndex = nodes [0].Index;
				EndNodeIndex = nodes [1].Index;
				Status = status;
			}
			else
			{
				StartNodeIndex = nodes [nodes.Count-2].Index;
				EndNodeIndex = nodes [nodes.Count-1].Index;
				GFXindices = new List<int> () { gfxIndex };
				Status = status;
			}
		}
		else
		{
			// coords is cleared on each pass, so it holds only the current pair
			// of nodes.
			List <CoordinateModel> coords = new List<CoordinateModel> (2);
			CoordinateModel mindistpoint = new CoordinateModel();
			CoordinateModel minbasedistpoint = new CoordinateModel();
			for (int i = 0; i < nodes.Count - 1; i++) 
			{
				coords.Clear();
				coords.Add(nodes [i].Coordinate);
				coords.Add(nodes [i + 1].Coordinate);
				// Two nearest points are computed for the pair, differing only in the boolean
				// argument, using the current coordinate system's reduction type, false easting
				// and zone origin scale.
				SolvarixCogo.getmindist(coords, clickCoord, ref mindistpoint, true, csManager.projectionreductionType, 
				    csManager.coordinateSystem.FalseEasting, csManager.coordinateSystem.ZoneOriginScale);
				SolvarixCogo.getmindist(coords, clickCoord, ref minbasedistpoint, false, csManager.projectionreductionType, 
				    csManager.coordinateSystem.FalseEasting, csManager.coordinateSystem.ZoneOriginScale);
				var coord = ConvertLLToSolvarixCoord(mindistpoint);
				var mincoord = ConvertLLToSolvarixCoord(minbasedistpoint);
				// A segment where either nearest point is invalid is skipped.
				if (!mincoord.IsValid() || !coord.IsValid())
					continue;

				// When the two nearest points differ and the second lies on either end node, the
				// click resolves to a vertex and the segment is rejected; if the two points are
				// virtually identical, the vertex test is skipped and the segment is accepted.
				bool isVertexClicked = false;
				if (mincoord.VirtuallyIdenticalCoord(coord) == false) {
					if (mincoord.VirtuallyIdenticalCoord(
						    ConvertLLToSolvarixCoord(nodes [i].Coordinate)))
						isVertexClicked = true;
					else if (mincoord.VirtuallyIdenticalCoord(
						         ConvertLLToSolvarixCoord(nodes [i + 1].Coordinate)))
						isVertexClicked = true;
				}

				if (isVertexClicked || !mincoord.IsValid())
					continue;

				// The break makes the first qualifying segment win; later segments are not
				// examined.
				StartNodeIndex = nodes [i].Index;
				EndNodeIndex = nodes [i + 1].Index;
				GFXindices = new List<int> () { gfxIndex };

				Status = status;
				break;
			}
		}
	}

	/// <summary>
	/// Leaves GFXindices empty and ClickedPos at its default, so Valid is false until fields are
	/// filled.
	/// </summary>
	public LineSplitType()
	{
		StartNodeIndex = -1;
		EndNodeIndex = -1;
		StartBaseNodeIndex = -1;
		EndBaseNodeIndex = -1;
		Status = LineStatus.Unknown;
	}

	/// <summary>
	/// Takes a new list of the source's graphics indices, so later changes to either list do not
	/// affect the other; a null source throws.
	/// </summary>
	public void CopyFrom(LineSplitType copyfrom)
	{
		StartNodeIndex = copyfrom.StartNodeIndex;
		EndNodeIndex = copyfrom.EndNodeIndex;
		StartBaseNodeIndex = copyfrom.StartBaseNodeIndex;
		EndBaseNodeIndex = copyfrom.EndBaseNodeIndex;
		Status = copyfrom.Status;
		ClickedPos = new Core.Model.TypesAndEnums.coord(copyfrom.ClickedPos);
		GFXindices = new List<int>(copyfrom.GFXindices);
	}

	/// <summary>
	/// Cloning the specified object.
	/// </summary>
	/// <param name="copyfrom">Line Split Type to copy</param>
	public static LineSplitType Clone( LineSplitType copyfrom )
	{
		LineSplitType clone = new LineSplitType();
		clone.CopyFrom ( copyfrom );
		return clone;
	}

	public bool Valid 
	{ 
		// Base node indices and Status play no part in validity.
		get { return StartNodeIndex != -1 && EndNodeIndex != -1 && GFXindices.Count > 0; } 
	}

	private Core.Model.TypesAndEnums.coord ConvertLLToSolvarixCoord(CoordinateModel k)
	{
		return new Core.Model.TypesAndEnums.coord (k.X, k.Y, k.Z, k.Type);
	}
}
/// <summary>
/// Map setting model.
/// </summary>
public class MapSettingModel
{
	/// <summary>
	/// Defaults apply until settings are assigned; the NaN center must be tested with double.IsNaN,
	/// since NaN never compares equal to itself.
	/// </summary>
	public string currentMapLayer = "Google Maps";
	public int lastUsedZoomLevel = 16;
	public double mapOrientation;
	public double mapCenterLat = double.NaN;
	public double mapCenterLon = double.NaN;
	public int snapMode = 1;
	public bool gnssAutoscroll = true;
	public bool smoothZoom = true;
	public bool zoomControl = true;
	public Dictionary<string, string> rasterMaps = new Dictionary<string, string> ();
	public string currentRasterMap = "None";
	public bool showCommentsInMap = true;
}
/// <summary>
/// Model class to be utilized.
/// </summary>
public class Model
{
	private static Model _instance;

	/// <summary>
	/// Each manager is constructed once along with the singleton, and every property returns that
	/// same object.
	/// </summary>
	private readonly StoreManager _storeManager = new StoreManager();
    private readonly UnitManager _unitManager = new UnitManager();
    private readonly UnitTestManager _unitTestManager = new UnitTestManager();
    private readonly ApplicationManager _applicationManager = new ApplicationManager();
    private readonly LicensingManager _licensingManager = new LicensingManager();
    private readonly CameraModeManager _cameraModeManager = new CameraModeManager();
    private readonly StakeoutModel _stakeoutModel = new StakeoutModel();
    private readonly CalibrationModel _calibrationModel = new CalibrationModel();
	private readonly MapSettingModel _mapSettingModel = new MapSettingModel();

	 private Model()
	 {
	 }
	 /// <summary>
	 /// The instance is built on the first read and reused on every later read; the private
	 /// constructor leaves this as the only way to get one.
	 /// </summary>
	 public static Model Instance => _instance ?? (_instance = new Model());

	 public StoreManager StoreManager
	 {
		get { return _storeManager; }
	 }

	 public UnitManager UnitManager
	 {
		get { return _unitManager; }
	 }
     public UnitTestManager UnitTestManager
     {
         get { return _unitTestManager; }
     }
     public ApplicationManager ApplicationManager
     {
         get { return _applicationManager; }
     }
     
     public LicensingManager LicensingManager
     {
         get { return _licensingManager; }
     }
     public CameraModeManager CameraModeManager
     {
         get { return _cameraModeManager; }
     }
     public StakeoutModel StakeoutModel
     {
         get { return _stakeoutModel; }
     }
     public CalibrationModel CalibrationModel {         
         get {
             return _calibrationModel;
         }
     }
	 public MapSettingModel MapSettingModel
	 {
		 get { return _mapSettingModel; }
	 }
}
#pragma warning restore 1591
}
// ReSharper restore ConvertPropertyToExpressionBody
// ReSharper restore RedundantThisQualifier
// ReSharper restore RedundantNameQualifier
// ReSharper restore CheckNamespace
