/*
 * Fills a shared template data container for maps. ReadAll first seeds it with a built-in default
 * symbol and a default point style. It then has a layer reader load layers for the configured
 * project and workspace and, when that succeeds and a layer list exists, has a GIS reader load
 * templates over those layers, recording each outcome in the deserialize result. ReadLayers,
 * ReadTemplates and ReadTemplatesOverLayer expose the same steps separately, and every reader is
 * created fresh per call with the same TemplateDataContainer, which is how results pass between
 * steps. BrimetoConnectProjectId and WorkspaceId must be set before any read, either by the second
 * constructor or through their setters.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Connect.Maps;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Result;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Maps.TemplateWorker
{
	/// <summary>
	/// This class Template Maps Worker 
	/// </summary>
	public class TemplateMapsWorker : TemplateWorkerBase
	{
		#region Constructor
		/// <summary>
		///  This property readonly Diagnostics object
		/// </summary>
		private readonly IDiagnostics.IDiagnostics _diagnostics;

		/// <summary>
		/// This Property readonly Connect Maps object
		/// </summary>
		private readonly IConnectMaps _connectMaps;

		/// <summary>
		/// Constructor for Template Maps Worker
		/// </summary>
		/// <param name="diagnostics"></param>
		///  <param name="connectMaps"></param>
		public TemplateMapsWorker(IDiagnostics.IDiagnostics diagnostics, IConnectMaps connectMaps)
		{
			// This constructor leaves BrimetoConnectProjectId and WorkspaceId unset, so they must
			// be assigned through their setters before any read.
			_diagnostics = diagnostics;
			_connectMaps = connectMaps;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="connectMaps"> Connect Maps</param>
		/// <param name="brimetoConnectProjectId">Brimeto Connect Project ID</param>
		/// <param name="workspaceId">Workspace ID</param>
		public TemplateMapsWorker(IConnectMaps connectMaps,string brimetoConnectProjectId,string workspaceId)
        {
			// Diagnostics is resolved from the dependency manager here instead of being passed in,
			// so this constructor depends on an IDiagnostics registration being available when it
			// runs.
			_diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
			WorkspaceId = workspaceId;
			_connectMaps = connectMaps;
			BrimetoConnectProjectId = brimetoConnectProjectId;
		}
		#endregion Constructor

		#region Public method

		/// <summary>
		/// This property sets or gets the Brimeto Connect Project Id
		/// </summary>
		public string BrimetoConnectProjectId { private get; set; }

		/// <summary>
		/// This Property Sets or gets the Workspace ID.
		/// </summary>
		public string WorkspaceId { private get; set; }

		/// <summary>
		/// Adds the default symbol and point style, then reads the layers and the templates over them into the template data container.
		/// </summary>
		/// <param name="deserializeDataResult">type of data that has been deserialized</param>
		/// <returns>The updated deserialize data result</returns>
		public override async Task<DeserializeDataResult> ReadAll(DeserializeDataResult deserializeDataResult)
        {
			  // The default symbol and point style are added before any reading, so they are in
			  // the container even when the layer read fails.
			  TemplateDataContainer.SymbolModelList.Add(CreateSymbol());
			// Symbols is reported as NotFound even though a default symbol was just added, because
			// nothing in this method reads symbols from the source.
			deserializeDataResult.Symbols = FileReadStatusType.NotFound;
			  TemplateDataContainer.StylePointDrawModelList.Add(CreatePointDraw());

			// The layer reader's bool result is stored as LayerDefinition, and the layer step
			// works on the shared container whose LayerModelList is checked next.
			deserializeDataResult.LayerDefinition = await ReadLayers();

			// Both a true layer result and a non-null layer list are required; otherwise
			// GisDefinition, Lsg and Feature keep whatever values the caller passed in.
			if (deserializeDataResult.LayerDefinition && TemplateDataContainer.LayerModelList !=null)
			{
				// Templates are read over layers using only the project id, since the workspace id
				// is not passed to this GIS call; a true result maps to Success and false to
				// NotFound.
				deserializeDataResult.GisDefinition = await new TemplateMapsWorkerGIS(_diagnostics, _connectMaps,TemplateDataContainer).ReadTemplateOverLayers(BrimetoConnectProjectId)
					? FileReadStatusType.Success
					: FileReadStatusType.NotFound;
				// Lsg and Feature are marked NotFound whenever the layer branch runs, because this
				// method never reads them.
				deserializeDataResult.Lsg = FileReadStatusType.NotFound;
				deserializeDataResult.Feature = FileReadStatusType.NotFound;
			}
			// The same result instance that came in is returned, with its fields updated in place.
			return deserializeDataResult;
		}

        /// <summary>
		/// Restore the list of feature group models.
		/// </summary>
		public override void RestoreFeatureGroupModelList()
        {
            throw new NotImplementedException();
        }

		/// <summary>
		/// Save the list of feature group models.
		/// </summary>
		/// <param name="newName"></param>
		public override ProcessFeatureSaveResult SaveFeatureGroupModelList(string newName = null)
        {
            throw new NotImplementedException();
        }

		/// <summary>
		/// Write the gis schema.
		/// </summary>
		public override bool WriteGisSchema()
        {
            throw new NotImplementedException();
        }

		/// <summary>
		/// This method reads layers
		/// </summary>
		/// <returns></returns>
		public async Task<bool> ReadLayers()
        {
            // A new layer reader is built on each call and writes into the shared container, and
            // its bool result is returned unchanged.
            return await new TemplateMapsWorkerLayer(_diagnostics, _connectMaps,TemplateDataContainer).ReadAll(BrimetoConnectProjectId,WorkspaceId);
        }

		/// <summary>
		/// This Method reads templates
		/// </summary>
		/// <returns></returns>
		public async Task ReadTemplates()
        {
            // Unlike ReadTemplatesOverLayer, this reads templates for the project and workspace
            // without loading layers first, and it reports no result.
            await new TemplateMapsWorkerGIS(_diagnostics, _connectMaps,TemplateDataContainer).ReadAll(BrimetoConnectProjectId,WorkspaceId);
        }

		/// <summary>
		/// This method reads layers and then the templates over them
		/// </summary>
		/// <returns></returns>
		public async Task ReadTemplatesOverLayer()
        {
            // The bool from ReadLayers is discarded, so only a non-null layer list decides whether
            // templates are read, which is a looser check than the one in ReadAll.
            await ReadLayers();

            if (TemplateDataContainer.LayerModelList != null)
            {
                await new TemplateMapsWorkerGIS(_diagnostics, _connectMaps,TemplateDataContainer).ReadTemplateOverLayers(BrimetoConnectProjectId);
            }
        }

		#endregion Public method


		#region Private method

		/// <summary>
		/// This method creates point draw
		/// </summary>
		/// <returns></returns>
		private StylePointDrawModel CreatePointDraw()
        {
			// half is the arm length of the cross; with 1, each arm runs from -1 to 1, giving a
			// plus sign two units wide centred on the origin.
			var half = 1;

            // The first stroke is horizontal, from (-1,0) to (1,0).
            var styledDrawPointModelModelList = new List<StylePointDrawPointModel>()
            {
                new StylePointDrawPointModel()
                {
                    X = -half,
                    Y = 0
                },
                new StylePointDrawPointModel()
                {
                    X = half,
                    Y = 0
                }
            };

			// The second stroke is vertical, from (0,-1) to (0,1).
			var styledDrawPointModelModelList2 = new List<StylePointDrawPointModel>()
            {
                new StylePointDrawPointModel()
                {
                    X = 0,
                    Y = -half
                },
                new StylePointDrawPointModel()
                {
                    X = 0,
                    Y = half
                }
            };

			// Each point list becomes its own Line element, so the style draws two separate
			// segments rather than one connected path.
			var styledPointDrawList = new List<StylePointDrawElementModel>()
            {
                new StylePointDrawElementModel()
                {
                    PointStyleDrawType = PointStyleDrawType.Line,
                    StylePointDrawPointModelList = styledDrawPointModelModelList
                },
                new StylePointDrawElementModel()
                {
                    PointStyleDrawType = PointStyleDrawType.Line,
                    StylePointDrawPointModelList = styledDrawPointModelModelList2
                }
            };

            // The style is named default, the same name the default symbol uses.
            var stylePointDrawModel = new StylePointDrawModel()
            {
                Name = "default",
                PointStyleDrawElementModelList = styledPointDrawList
            };

			return stylePointDrawModel;
        }

		/// <summary>
		/// This method creates symbol
		/// </summary>
		/// <returns></returns>
		private BaseSymbolModel CreateSymbol()
        {
            // derivedOne is the unit scale, and every coordinate below is a multiple of it, so
            // with 0.5 the symbol fills the box (0,0)-(1,1) with its centre at (0.5,0.5).
            double derivedOne = 0.5;
            var baseMarkSymbolModel = new BaseSymbolModel();

            #region Bound

            // deriiveOne times the scale gives the centre coordinate: 1 * 0.5 = 0.5, so Anchor1 is
            // (0.5,0.5).
            const double deriiveOne = 1;
            baseMarkSymbolModel.Anchor1 = new CoordinateModel()
            {
                X = deriiveOne * derivedOne,
                Y = deriiveOne * derivedOne,
            };

            // deriiveTwo times the scale gives the far edge: 2 * 0.5 = 1.0, so Anchor2 is the
            // top-right corner (1,1).
            const double deriiveTwo = 2;
            baseMarkSymbolModel.Anchor2 = new CoordinateModel()
            {
                X = deriiveTwo * derivedOne,
                Y = deriiveTwo * derivedOne,
            };

            // The base point is the centre (0.5,0.5), the same point as Anchor1.
            baseMarkSymbolModel.BaseX = deriiveOne * derivedOne;
            baseMarkSymbolModel.BaseY = deriiveOne * derivedOne;
            #endregion Bound

            #region Rectangle

            // The overall bound runs from (0,0) to (1,1) and encloses every element added below.
            baseMarkSymbolModel.Bound = new RectangleBoxModel
            {
                MaximumCoordinateModel = new CoordinateModel
                {
                    X = deriiveTwo * derivedOne,
                    Y = deriiveTwo * derivedOne
                },
                MinimumCoordinateModel = new CoordinateModel()
                {
                    X = 0,
                    Y = 0
                }
            };

            #endregion Rectangle

            #region GisIndex

            baseMarkSymbolModel.GisIndex = -1;

            #endregion GisIndex

            #region InvalidId
            baseMarkSymbolModel.InvalidId = false;
            #endregion InValidId

            #region Name

            baseMarkSymbolModel.Name = "default";
            #endregion Name

            #region NamedLayer

            baseMarkSymbolModel.NamedLayer = string.Empty;
            #endregion Name

            #region SRec

            // SRec is an unrotated 0.5 by 0.5 rectangle, with Near alignment on X and Far
            // alignment on Y.
            baseMarkSymbolModel.SRec = new MacroRectangleModel()
            {
                Height = deriiveOne * derivedOne,
                Name = "default",
                Rotation = 0,
                Width = deriiveOne * derivedOne,
                XAlignment = StringAlignment.Near,
                YAlignment = StringAlignment.Far
            };
            #endregion SRec

            #region SymbolElement

            // The three elements together draw a circle crossed by a vertical and a horizontal
            // line through its centre.
            var symbolElements = new List<SymbolElementModel>();

            #region LineElement

            // This is a vertical line at x=0.5 from y=0 to y=1, so its bound is flat in X, with
            // both minimum and maximum X at 0.5.
            symbolElements.Add(new SymbolLineElementModel()
            {
                Bound = new RectangleBoxModel
                {
                    MaximumCoordinateModel = new CoordinateModel
                    {
                        X = deriiveOne * derivedOne,
                        Y = deriiveTwo * derivedOne
                    },
                    MinimumCoordinateModel = new CoordinateModel()
                    {
                        X = deriiveOne * derivedOne,
                        Y = 0
                    }
                },
                Coordinates = new List<CoordinateModel>()
                    {
                        new CoordinateModel()
                        {
                            X = deriiveOne * derivedOne,
                            Y = 0
                        },
                        new CoordinateModel()
                        {
                            X = deriiveOne * derivedOne,
                            Y = deriiveTwo * derivedOne
                        }
                    },
                Id = SymbolType.LineSymbol,
                ValidBound = true
            });
            #endregion LineElement

            #region CircleElement

            // This is a circle centred at (0.5,0.5) with radius 0.5, so it touches all four sides
            // of the (0,0)-(1,1) bound.
            symbolElements.Add(new SymbolCircleElementModel()
            {
                Bound = new RectangleBoxModel
                {
                    MaximumCoordinateModel = new CoordinateModel
                    {
                        X = deriiveTwo * derivedOne,
                        Y = deriiveTwo * derivedOne
                    },
                    MinimumCoordinateModel = new CoordinateModel()
                    {
                        X = 0,
                        Y = 0
                    }
                },
                Coordinates = new List<CoordinateModel>()
                    {
                        new CoordinateModel()
                        {
                            X = deriiveOne * derivedOne,
                            Y = deriiveOne * derivedOne
                        }
                    },
                Id = SymbolType.CircleSymbol,
                ValidBound = true,

                Radius = deriiveOne * derivedOne
            });

            #endregion CircleElement

            #region LineElement

            // This is a horizontal line at y=0.5 from x=0 to x=1, so its bound is flat in Y, with
            // both minimum and maximum Y at 0.5.
            symbolElements.Add(new SymbolLineElementModel()
            {
                Bound = new RectangleBoxModel()
                {
                    MaximumCoordinateModel = new CoordinateModel()
                    {
                        X = deriiveTwo * derivedOne,
                        Y = deriiveOne * derivedOne
                    },
                    MinimumCoordinateModel = new CoordinateModel()
                    {
                        X = 0,
                        Y = deriiveOne * derivedOne
                    }
                },
                Coordinates = new List<CoordinateModel>()
                    {
                        new CoordinateModel()
                        {
                            X = 0,
                            Y = deriiveOne * derivedOne
                        },
                        new CoordinateModel()
                        {
                            X = deriiveTwo * derivedOne,
                            Y = deriiveOne * derivedOne
                        }
                    },
                Id = SymbolType.LineSymbol,
                ValidBound = true
            });
            #endregion LineElement
            // The elements are stored in the order vertical line, circle, horizontal line.
            baseMarkSymbolModel.SymbolElements = symbolElements;
            #endregion SymbolElement

            #region UseNamedLayer
            baseMarkSymbolModel.UseNamedLayer = false;
            #endregion UseNamedLayer

            return baseMarkSymbolModel;
        }
		#endregion Private method
	}
}
