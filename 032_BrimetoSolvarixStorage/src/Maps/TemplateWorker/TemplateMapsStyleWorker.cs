/*
 * Builds the point, line, area and text style models for one layer from the LayerStyle of the
 * layer extension model passed to the constructor. Each style gets a one-letter prefix plus the
 * layer name as its name and the style's own name as its ExternalId, so all four models of a layer
 * share one ExternalId. Numeric colours are turned into hex strings and then into System.Drawing
 * colours. The worker holds no mutable state, so the Generate methods can be called in any order.
 */
using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Maps.TemplateWorker
{
    public partial class TemplateMapsStyleWorker
    {
        /// <summary>
        /// Source name passed to the diagnostics sink when a message is reported.
        /// </summary>
        private const string TemplateMapsStyleWorkerName = nameof(TemplateMapsStyleWorker);
        /// <summary>
        /// The prefixes keep the four style kinds of one layer apart by name, e.g. layer "Roads"
        /// gives "L_Roads" for its line style.
        /// </summary>
        private const string PointStylePrefix = "P_";
        private const string LineStylePrefix = "L_";
        private const string AreaStylePrefix = "A_";
        private const string TextStylePrefix = "T_";
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private readonly LayerMapsExtensionModel _layerExtModel;

        public TemplateMapsStyleWorker(IDiagnostics.IDiagnostics diagnostics, LayerMapsExtensionModel layerExtModel)
        {
            _diagnostics = diagnostics;
            _layerExtModel = layerExtModel;
        }

        public string GetPointStyleName()
        {
            return PointStylePrefix + _layerExtModel.Name;
        }
        
        public string GetLineStyleName()
        {
            return LineStylePrefix + _layerExtModel.Name;
        }
        
        public string GetAreaStyleName()
        {
            return AreaStylePrefix + _layerExtModel.Name;
        }
        
        public string GetTextStyleName()
        {
            return TextStylePrefix + _layerExtModel.Name;
        }

        /// <summary>
        /// A null, zero or negative colour becomes black. Any other value is written as upper-case
        /// hex padded to at least six digits, e.g. 16711680 gives "#FF0000" and 255 gives
        /// "#0000FF".
        /// </summary>
        private string GetHexColor(long? color)
        {
            if (color == null || color.Value <= 0)
                return "#000000";
            
            return "#" + ((long) color.Value).ToString("X6");
        }

        public StylePointModel GenerateStylePointModel()
        {
            // Points take their colour from LineColor, and both the point and the symbol use that
            // colour.
            var pointColorValue = System.Drawing.ColorTranslator.FromHtml(GetHexColor(_layerExtModel.LayerStyle.LineColor));
            
            var stylePointModel = new StylePointModel
             {
                 ExternalId = _layerExtModel.LayerStyle.Name,
                 Name = GetPointStyleName(),
                 PointStyle = "default",
                 PointColor = pointColorValue,
                 SymbolName = "",
                 SymbolColor = pointColorValue,
                 SymbolWidth = 1,
                 SymbolHeight = 1,
                 SymbolRotation = 0,
             };
             return stylePointModel;
        }

        public StyleTextModel GenerateStyleTextModel()
        {
            var textStyleModel = new StyleTextModel()
            {
                ExternalId = _layerExtModel.LayerStyle.Name,
                Name = GetTextStyleName(),
                TextColor = System.Drawing.ColorTranslator.FromHtml(GetHexColor(_layerExtModel.LayerStyle.LineColor))
            };
            // Foreground and background both reuse the colour just set on TextColor, so they must
            // be assigned after the object initialiser above.
            textStyleModel.TextSpecification = new TextSpecification
            {
                FontName = "Arial",
                Alignment = StringAlignment.Near,
                Angle = 0.0,
                Bold = false,
                Height = 10,
                DataVersion = 1,
                Italic = false,
                LineAlignment = StringAlignment.Near,
                ForegroundColor = textStyleModel.TextColor,
                BackgroundColor = textStyleModel.TextColor
            };
            return textStyleModel;
        }

        public StylePolyLineModel GenerateStyleLineModel()
        {
            var layerStyle = _layerExtModel.LayerStyle;
            // A missing style is logged at Debug level and ends with a null model, so callers must
            // handle a null line style.
            if (layerStyle is null)
            {
                var diagnostics = _diagnostics;
                const string name = TemplateMapsStyleWorkerName;
                const string message = nameof(GenerateStyleLineModel) + ": LayerStyle is null";
                const DiagnosticsLevel level = DiagnosticsLevel.Debug;
                diagnostics.CommonDiagnostics(name, message, level);
                return null;
            }
            
            // A missing line weight falls back to a width of 1.
            var lineWeightValue = _layerExtModel.LayerStyle.LineWeight == null ? 1 : _layerExtModel.LayerStyle.LineWeight.Value;
            var stylePolyLineModel = new StylePolyLineModel
            {
                ExternalId = _layerExtModel.LayerStyle.Name,
                Name = GetLineStyleName(),
                LineStyle = ConvertPl2LineToSolvarixLineStyle(_layerExtModel.LayerStyle.LineStyle),
                PenWidth = System.Convert.ToDouble(lineWeightValue, System.Globalization.NumberFormatInfo.InvariantInfo),
                PenLength = 1,
                PenThickness = 0.001,
                LineColor = System.Drawing.ColorTranslator.FromHtml(GetHexColor(_layerExtModel.LayerStyle.LineColor)),
            };
            return stylePolyLineModel;
        }

        /// <summary>
        /// Matches "solid" in any letter case, e.g. "SOLID", and maps it to "&lt;Solid Line&gt;".
        /// Every other style name passes through unchanged.
        /// </summary>
        private string ConvertPl2LineToSolvarixLineStyle(string solvarixLineStyle)
        {
            return (solvarixLineStyle.ToLower().Equals("solid")) ? "<Solid Line>" : solvarixLineStyle;
        }

        public StyleAreaModel GenerateStyleAreaModel()
        {
            var styleAreaModel = new StyleAreaModel
             {
                 ExternalId = _layerExtModel.LayerStyle.Name,
                 Name = GetAreaStyleName(),
                 FillColor = System.Drawing.ColorTranslator.FromHtml(GetHexColor(_layerExtModel.LayerStyle.FillColor))
             };
             
            // With no image name the area uses a solid fill and an empty bitmap leaf name.
            // Otherwise it uses a bitmap fill named by the image.
            if (string.IsNullOrEmpty(_layerExtModel.LayerStyle.Image))
            {
                styleAreaModel.LayerFillStyle = LayerFillStyle.Solid;
                styleAreaModel.FillBitmapLeafName = string.Empty;
            }
            else
            {
                styleAreaModel.LayerFillStyle = LayerFillStyle.Bitmap;
                styleAreaModel.FillBitmapLeafName = _layerExtModel.LayerStyle.Image;
            }

            // Both fill kinds get the same transparency of 80.
            styleAreaModel.FillTransparency = 80;
            return styleAreaModel;
        }
    }
}
