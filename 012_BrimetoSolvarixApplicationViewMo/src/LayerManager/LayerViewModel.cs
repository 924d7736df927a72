/*
 * Edits a layer's visibility and color as working copies. The constructor takes both from the
 * LayerModel. The toggle command and the color picker callback change only these copies.
 * UpdateToSource writes them back to the model. It then sets the same color on the styles of every
 * feature whose layer name matches this layer, ignoring '@' characters and case.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Xamarin.Forms;
using Command = Brimeto.Solvarix.Core.Utils.Mvvm.Command;

namespace Brimeto.Solvarix.Application.ViewModels.LayerManager
{
    public class LayerViewModel : NotificationBase<LayerModel>
	{
		private readonly INavigationManager navigationManager;
		private readonly ISolvarix solvarix;
		private bool mVisibility;
		private System.Drawing.Color mLayerColor;

		public string Name => This.Name;


		public bool Visibility
		{
			get => mVisibility;
			set => SetProperty(ref mVisibility, value);
		}


		public System.Drawing.Color LayerColor
		{
			get => mLayerColor;
			set => SetProperty(ref mLayerColor, value);
		}


		/// <summary>
		/// Compares the copies with the model. It turns false again once UpdateToSource has copied
		/// them over.
		/// </summary>
		public bool Changed => This.Visibility != mVisibility || This.LayerColor != LayerColor;

		public LayerViewModel(LayerModel layerModel) : this(DependencyManager.Get<INavigationManager>(), DependencyManager.Get<ISolvarix>(), layerModel)
        {
        }

		public LayerViewModel(INavigationManager navigationManager, ISolvarix solvarix, LayerModel layerModel) : base(layerModel)
		{
			this.navigationManager = navigationManager;
			this.solvarix = solvarix;

			mVisibility = This.Visibility;
			mLayerColor = This.LayerColor;
		}

		public ICommand ToggleVisibilityCommand => new Command(ToggleVisibility);

		void ToggleVisibility() => Visibility = !Visibility;

		public ICommand ChangeColorCommand => new Command(ChangeColor);

		/// <summary>
		/// The picker starts at the current copy, and its result only replaces LayerColor. The
		/// model and the styles stay unchanged until UpdateToSource.
		/// </summary>
		void ChangeColor() => navigationManager.ShowColorPicker(LayerColor, ColorPickerClose);

		void ColorPickerClose(System.Drawing.Color res)
		{
			LayerColor = res;
		}


		public void UpdateToSource()
		{
			// With nothing changed, no style colors are rewritten.
			if (!Changed)
                return;

			This.Visibility = Visibility;
			This.LayerColor = LayerColor;


			// Every '@' is removed from the feature's layer name before comparing, so "@Roads"
			// matches a layer named "roads".
			var featureModelList = solvarix.Store.FeatureGroupModelList
				.SelectMany(fg => fg.FeatureModelList)
				.Where(f => string.Equals(f.LayerName.Replace("@", ""), This.Name, System.StringComparison.InvariantCultureIgnoreCase)).ToList();

			if (featureModelList.Count == 0)
                return;

			foreach (var f in featureModelList)
			{
				var styleName = f.StyleName.Replace("@", "");
				var areaStyleName = f.AreaStyleName.Replace("@", "");

				// Point, polyline and text styles are looked up by StyleName, area styles by
				// AreaStyleName. Each lookup takes the first style with that name, ignoring case.
				// The cast gives null if that style is another kind, so only a style of the
				// matching kind has its color set.
				var pointStyle = solvarix.Store.StyleModelList.FirstOrDefault(s => string.Equals(s.Name, styleName, System.StringComparison.InvariantCultureIgnoreCase)) as StylePointModel;
				if (pointStyle != null)
					pointStyle.PointColor = LayerColor;

				var polyLineStyle = solvarix.Store.StyleModelList.FirstOrDefault(s => string.Equals(s.Name, styleName, System.StringComparison.InvariantCultureIgnoreCase)) as StylePolyLineModel;
				if (polyLineStyle != null)
					polyLineStyle.LineColor = LayerColor;

				var areaStyle = solvarix.Store.StyleModelList.FirstOrDefault(s => string.Equals(s.Name, areaStyleName, System.StringComparison.InvariantCultureIgnoreCase)) as StyleAreaModel;
				if (areaStyle != null)
					areaStyle.FillColor = LayerColor;

				var textStyle = solvarix.Store.StyleModelList.FirstOrDefault(s => string.Equals(s.Name, styleName, System.StringComparison.InvariantCultureIgnoreCase)) as StyleTextModel;
				if (textStyle != null)
					textStyle.TextColor = LayerColor;
			}
		}
	}
}
