/*
 * Describes a section view: a name, two coord points and a base level. It also holds a vertical
 * magnification defaulting to 1.0, a thickness defaulting to 5.0 and a list of added node ids, all
 * as plain settable state.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Storage
{

	public class SectionView
	{
		private string name = "";

		private coord c1 = new coord();

		private coord c2 = new coord();

		private double baseLevel;

		private double vertMagnification = 1.0;

		private double sectionThickness = 5.0;

		private readonly List<int> addedNodes = new List<int>();

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public coord C1
		{
			get
			{
				return c1;
			}
			set
			{
				// Copies into the existing c1 instead of replacing the reference, so a coord
				// obtained from the getter stays tied to this view. C2 works the same way.
				c1.copyfrom(value);
			}
		}

		public coord C2
		{
			get
			{
				return c2;
			}
			set
			{
				c2.copyfrom(value);
			}
		}

		public double BaseLevel
		{
			get
			{
				return baseLevel;
			}
			set
			{
				baseLevel = value;
			}
		}

		public double VertMagnification
		{
			get
			{
				return vertMagnification;
			}
			set
			{
				vertMagnification = value;
			}
		}

		public double SectionThickness
		{
			get
			{
				return sectionThickness;
			}
			set
			{
				sectionThickness = value;
			}
		}

		public List<int> AddedNodes => addedNodes;
	}
}
