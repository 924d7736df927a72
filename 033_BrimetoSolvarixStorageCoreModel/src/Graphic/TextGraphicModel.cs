/*
 * A text graphic that adds an override-layer flag and a text specification to the base graphic.
 * The constructor sets the inherited Id to GraphicType.GraphText on every new instance.
 */
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;
namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
	public class TextGraphicModel : BaseGraphicModel
	{
		private bool overrideLayer;

		private TextSpecification textSpecification;

		public bool OverrideLayer
		{
			get
			{
				return overrideLayer;
			}
			set
			{
				overrideLayer = value;
			}
		}

		public TextSpecification TextSpecification
		{
			get
			{
				return textSpecification;
			}
			set
			{
				textSpecification = value;
			}
		}

		public TextGraphicModel()
		{
			Id = GraphicType.GraphText;
		}
	}
}
