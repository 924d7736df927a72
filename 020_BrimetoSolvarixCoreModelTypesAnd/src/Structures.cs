/*
 * Small data carriers with no behaviour beyond their constructors. Dimensions holds a dimension
 * type, two values with their sd1/sd2 companions, a node list, a creation stamp and flags, and its
 * constructors copy the node list they are given. twinint and stringtwinint pair two ints, the
 * second also with a string. MultiPurposeEventArgs carries whatever mix of bool, int, string,
 * double and object its constructor fills. UNVPDTData holds names and ids with non-null defaults.
 */
using System.Collections.Generic;
using System;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{

	public class Dimensions
	{
		DimensionsType dimensionType;
		double value1;
		double value2;
		double sd1;
		double sd2;
		/// <summary>
		/// Starts as an empty list, so Nodes is non-null after the parameterless constructor; in
		/// that case Created stays 0.
		/// </summary>
		List<int> nodes = new List<int>();
		long created;
		uint flags;
		public Dimensions() { }
		public Dimensions(DimensionsType type,
												double value1,
												double value2,
												double sd1,
												double sd2,
												List<int> nodes,
												uint flags)
		{
			this.dimensionType = type;
			this.value1 = value1;
			this.value2 = value2;
			this.sd1 = sd1;
			this.sd2 = sd2;
			this.nodes = new List<int>(nodes);
			// UTC ticks (100-nanosecond units) do not depend on the time zone, so ordering by
			// Created follows the order in which objects were created.
			this.created = DateTime.UtcNow.Ticks;
			this.flags = flags;

		}

		/// <summary>
		/// The copy gets its own node list, so adding a node to one object leaves the other
		/// unchanged. created is copied rather than restamped, so the copy keeps the source's time.
		/// A null source or a null Nodes throws.
		/// </summary>
		public Dimensions(Dimensions dimensions)
		{
			dimensionType = dimensions.DimensionType;
			value1 = dimensions.Value1;
			value2 = dimensions.Value2;
			sd1 = dimensions.Sd1;
			sd2 = dimensions.Sd2;
			nodes = new List<int>(dimensions.Nodes);
			created = dimensions.created;
			flags = dimensions.flags;
		}


		public DimensionsType DimensionType
		{
			get { return this.dimensionType; }
			set { this.dimensionType = value; }
		}

		public double Value1
		{
			get { return this.value1; }
			set { this.value1 = value; }
		}

		public double Value2
		{
			get { return this.value2; }
			set { this.value2 = value; }
		}

		public double Sd1
		{
			get { return this.sd1; }
			set { this.sd1 = value; }
		}

		public double Sd2
		{
			get { return this.sd2; }
			set { this.sd2 = value; }
		}


		/// <summary>
		/// The setter stores the caller's list itself rather than a copy, so later edits to that
		/// list show up here.
		/// </summary>
		public List<int> Nodes
		{
			get { return this.nodes; }
			set { this.nodes = value; }
		}


		public long Created
		{
			get { return this.created; }
			set { this.created = value; }
		}
		public uint Flags
		{
			get { return this.flags; }
			set { this.flags = value; }
		}

	}//end of class

	public class twinint
	{
		public int A = -1;
		public int B = -1;

		/// <summary>
		/// This is the only constructor and it assigns both fields, so the -1 initializers are
		/// never seen.
		/// </summary>
		public twinint(int a, int b)
		{
			this.A = a;
			this.B = b;
		}
	}

	public class stringtwinint
	{
		public int A = -1;
		public int B = -1;
		public string S = "";

		public stringtwinint(int a, int b, string s)
		{
			this.A = a;
			this.B = b;
			this.S = s;
		}
	}

	/// <summary>
	/// A field that a constructor leaves unset keeps its initializer: false, 0, an empty string,
	/// 0.0 or null.
	/// </summary>
	public class MultiPurposeEventArgs : EventArgs
	{

		public bool a_bool = false;
		public bool b_bool = false;
		public int an_int = 0;
		public string a_string = "";
		public double a_double = 0;
		public object o = null;

		public MultiPurposeEventArgs()
		{

		}

		public MultiPurposeEventArgs(bool thebool, int theint)
		{
			a_bool = thebool;
			an_int = theint;
			b_bool = false;
		}

		public MultiPurposeEventArgs(bool thebool, int theint, string thestring)
		{
			a_bool = thebool;
			an_int = theint;
			a_string = thestring;
			b_bool = false;
		}

		public MultiPurposeEventArgs(bool abool, bool bbool, int theint)
		{
			a_bool = abool;
			b_bool = bbool;
			an_int = theint;
		}

		public MultiPurposeEventArgs(bool abool, bool bbool, int theint, string thestring)
		{
			a_bool = abool;
			b_bool = bbool;
			an_int = theint;
			a_string = thestring;
		}

		public MultiPurposeEventArgs(bool abool, double adouble)
		{
			a_bool = abool;
			b_bool = false;
			a_double = adouble;
		}

		public MultiPurposeEventArgs(bool abool, double adouble, int aint)
		{
			a_bool = abool;
			b_bool = false;
			a_double = adouble;
			an_int = aint;
		}

		public MultiPurposeEventArgs(string thestring)
		{
			a_bool = false;
			b_bool = false;
			an_int = 0;
			a_string = thestring;
		}

		public MultiPurposeEventArgs(int theint, string thestring, object theobject)
		{
			an_int = theint;
			a_string = thestring;
			a_bool = false;
			b_bool = false;
			o = theobject;
		}

		/// <summary>
		/// an_int is -1 here, whereas the other overloads that take no int leave it at 0.
		/// </summary>
		public MultiPurposeEventArgs(bool abool, string thestring, object theobject)
		{
			an_int = -1;
			a_string = thestring;
			a_bool = abool;
			b_bool = false;
			o = theobject;
		}

		public MultiPurposeEventArgs(bool abool, int theint, object theobject)
		{
			an_int = theint;
			a_string = string.Empty;
			a_bool = abool;
			b_bool = false;
			o = theobject;
		}

		public MultiPurposeEventArgs(bool thebool, int theint, string thestring, object theobject)
		{
			a_bool = thebool;
			an_int = theint;
			a_string = thestring;
			b_bool = false;
			o = theobject;
		}
	}

	public class UNVPDTData
	{
		public string TemplateName;
		public string ZoneGroup;
		public string ZoneGroupID;
		public string Zone;
		public string ZoneID;
		public string Geoid;
		public string GeoidID;
		public string Datum;
		public string DatumID;
		public bool isUserCoord;

		/// <summary>
		/// Names start empty and ids start as the string "0", so a new instance has no null string
		/// fields.
		/// </summary>
		public UNVPDTData()
		{
			TemplateName = string.Empty;
			ZoneGroup = string.Empty;
			Zone = string.Empty;
			Geoid = string.Empty;
			Datum = string.Empty;
			ZoneGroupID = "0";
			ZoneID = "0";
			GeoidID = "0";
			DatumID = "0";
			isUserCoord = false;
		}
	}
}//end of namespace
