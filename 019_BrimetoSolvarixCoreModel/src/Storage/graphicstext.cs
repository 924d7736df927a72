using Newtonsoft.Json;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Storage
{
	public class graphicstext : graphics
	{
		public bool overidelayer;

		public TextSpecification textspec = new TextSpecification();

		public graphicstext()
		{
			id = GraphicType.GraphText;
		}

		public graphicstext(IGraphicWrapper graphicWrapper) : base(graphicWrapper)
		{
			id = GraphicType.GraphText;
		}

		public graphicstext(IGraphicWrapper graphicWrapper, int layerIndex, int lineStyleIndex, int areaStyleIndex) : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
		{
			id = GraphicType.GraphText;
		}

		public graphicstext(IGraphicWrapper graphicWrapper, int i, int layerIndex, int lineStyleIndex, int areaStyleIndex, macrorec m) : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
		{
			id = GraphicType.GraphText;
			SpecFromDXF(m);
			nodes.Add(i);
			GraphicWrapper.updateBoundfromLastnode();
		}

		/// <summary>
		/// The specification is cloned, as in updatepars.
		/// </summary>
		public graphicstext(IGraphicWrapper graphicWrapper, int i, int layerIndex, int lineStyleIndex, int areaStyleIndex, TextSpecification tspec) : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
		{
			id = GraphicType.GraphText;
			textspec = ObjectClone.Clone(tspec);
			nodes.Add(i);
			GraphicWrapper.updateBoundfromLastnode();
		}

		public graphicstext(IGraphicWrapper graphicWrapper, int i1, int i2, int layerIndex, int lineStyleIndex, int areaStyleIndex, macrorec m) : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
		{
			id = GraphicType.GraphText;
			// Two-node text is sized by height and width, so each of the two picked nodes below
			// widens the bound as it is added.
			SpecFromDXF(m, TextMode.TEXTBYHEIGHTANDWIDTH);
			nodes.Add(i1);
			GraphicWrapper.updateBoundfromLastnode();
			nodes.Add(i2);
			GraphicWrapper.updateBoundfromLastnode();
		}

		public graphicstext(IGraphicWrapper graphicWrapper, int i1, int i2, int i3, int layerIndex, int lineStyleIndex, int areaStyleIndex, macrorec m) : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
		{
			id = GraphicType.GraphText;
			// Three-node text is placed by height and position; the bound is widened after each
			// node so it always covers every node added so far.
			SpecFromDXF(m, TextMode.TEXTBYHEIGHTPOSITION);
			nodes.Add(i1);
			GraphicWrapper.updateBoundfromLastnode();
			nodes.Add(i2);
			GraphicWrapper.updateBoundfromLastnode();
			nodes.Add(i3);
			GraphicWrapper.updateBoundfromLastnode();
		}

		/// <summary>
		/// The copy keeps the same graphic wrapper and takes the base fields through copybase
		/// before the text settings are set.
		/// </summary>
		public override graphics copy()
		{
			var graphicstext = new graphicstext(GraphicWrapper);
			graphicstext.copybase(this);
			graphicstext.textspec = ObjectClone.Clone(textspec);
			graphicstext.overidelayer = overidelayer;
			return graphicstext;
		}

		public void UpdateTextValue(string textValue)
		{
			textspec.Text = textValue;
		}

		/// <summary>
		/// The incoming specification is cloned, so later edits by the caller do not reach this
		/// graphic.
		/// </summary>
		public override void updatepars(polyrec prec, polyelementrec pelrec, TextSpecification textspec)
		{
			this.textspec = ObjectClone.Clone(textspec);
			base.updatepars(prec, pelrec, textspec);
		}

		/**
     * Gets all the information about the text from the ' macrorec' and stores it in the 'textspec'
     * variable.
     * @param m macrorec to get the properties from
     */
		public void SpecFromDXF(macrorec m)
		{
			// With no mode given, imported text defaults to height-only sizing.
			textspec = ToTextSpecification(m, TextMode.TEXTBYHEIGHT);
		}

		/**
     * Gets all the information about the text from the ' macrorec' and stores it in the 'textspec'
     * variable.
     * @param m macrorec to get the properties from
     */
		public void SpecFromDXF(macrorec m, TextMode tmode)
		{
			textspec = ToTextSpecification(m, tmode);
		}

		/**
     * Converts values from the specified macrorec to a TextSpecification
     * @param macro The macrorec to copy over to the TextSpecification
     * @param mode How to configure the text graphic
     * @return The specification
     */
		private TextSpecification ToTextSpecification(macrorec macro, TextMode mode)
		{
			// Only alignment, rotation, height and the text itself come from the imported record;
			// font and styling are always fixed as plain Arial.
			return new TextSpecification
			{
				Alignment = macro.xalign,
				LineAlignment = macro.yalign,
				Angle = macro.rot,
				Bold = false,
				Italic = false,
				Underline = false,
				Mode = mode,
				FontName = "Arial",
				Height = macro.ht,
				Text = macro.name
			};
		}
	}
}
