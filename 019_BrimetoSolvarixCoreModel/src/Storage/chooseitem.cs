using System;


namespace Brimeto.Solvarix.Core.Model.Storage
{
	///<summary>Used on the place default value and the prompting for multiple item selection
	/// A chooseitem is a string and a boolean - the string identifies some possibility for 
	/// something to be done, and  the boolean whether to do that thing/not do that thing</summary>
	public class chooseitem : IComparable
	{
		/// <summary>
		/// A null itemname is stored as given and replaces the empty default.
		/// </summary>
		public chooseitem(string itemname, bool isselected) { name = itemname; selected = isselected; }
		///<summary>copy constructor</summary>
		public chooseitem(chooseitem copyfrom) { name = copyfrom.Name; selected = copyfrom.Selected; }
		#region IComparable Members

		///<summary>compare two chooseitems by their name</summary>
		public int CompareTo(object obj)
		{
			// Anything that is not a chooseitem, including null, is rejected with an
			// ArgumentException.
			chooseitem other = obj as chooseitem;
			if (other != null)
			{
				// Ordering uses the current culture, so a sort of chooseitems can differ between
				// cultures; a null name here throws.
				return name.CompareTo(other.name);
			}
			else throw new ArgumentException("object is not a chooseitem object!!!");
		}
		#endregion
		///<summary>return the item name</summary>
		public string Name { get { return name; } set { name = value; } }
		///<summary>return if it is selected (return the 'Selected' state)</summary>
		public bool Selected { get { return selected; } set { selected = value; } }
		///<summary>A generated string for test</summary>
		public override string ToString()
		{
			return name + " [" + selected.ToString() + "]";
		}
		string name = string.Empty;
		bool selected;

	}
}
