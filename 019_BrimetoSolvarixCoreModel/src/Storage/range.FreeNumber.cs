namespace Brimeto.Solvarix.Core.Model.Storage
{
	public partial class range
	{
		/// <summary>
		/// The first point number after startNumber, counting up as PointIDhelper increments point
		/// numbers, that is not in the register. An empty string when no next number exists.
		/// </summary>
		public string GetFirstFreeNumberAbove(string startNumber)
		{
			string next = PointIDhelper.IncreasePointnumber(startNumber, PointIDhelper.EndNumberOnly);
			while (next != "" && !IsStringNumberAvailable(next))
			{
				next = PointIDhelper.IncreasePointnumber(next, PointIDhelper.EndNumberOnly);
			}
			return next;
		}
	}
}
