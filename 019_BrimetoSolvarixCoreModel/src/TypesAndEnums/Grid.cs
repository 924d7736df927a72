using System;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	/// <summary>
	/// Denotes the type of grid surface to be generated:
	/// Single - Use results from a single solvarix
	/// Multiple - Use results from all penmaps in the hole series
	/// </summary>
	public enum GridType
	{
		/// <summary>
		/// Members carry implicit values from zero, so Single is the default of an unset GridType
		/// field; reordering changes stored or serialised numbers.
		/// </summary>
		Single,
		Multiple
	}

	/// <summary>
	/// Denotes the grid interpolation method
	/// NearestNeighbour - Use results from local data only
	/// SmoothNonBlocking - Use local and surrounding data (with fallback to first cells with no neighbours)
	/// </summary>
	public enum GridInterpolationType
	{
		/// <summary>
		/// NearestNeighbour is zero and thus the default interpolation when none is set.
		/// </summary>
		NearestNeighbour,
		SmoothNonBlocking
	}

	/// <summary>
	/// Denotes composition of a grid surface cell
	/// Only - Grid surface comprises only 1 spreadsheet item
	/// First - Grid surface comprises more than one spreadsheet item, this is the first item in any case
	/// Secondary - Grid surface comprises more than one spreadsheet item, this is not the first item in any case
	/// </summary>
	public enum GridCellComposition
	{
		/// <summary>
		/// Only applies to a cell with exactly one item; any cell with more gets one First and the
		/// rest Secondary.
		/// </summary>
		Only,
		First,
		Secondary
	}
}
