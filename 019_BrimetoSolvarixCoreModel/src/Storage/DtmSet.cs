using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Storage
{
	///<summary>Contains the list of DTM files currently loaded</summary>
	public class dtmset
	{
		/// <summary>
		/// Get the number of DTM being hold by this object
		/// </summary>
		public int GetDTMcount() { return DTMlist.Count; }

		/// <summary>
		/// clear the list
		/// </summary>
		public void Clear()
		{
			DTMlist.Clear();
		}

		/// <summary>
		/// Add a DTM to the list
		/// </summary>
		/// <param name="DTM">the DTM to add</param>
		public void AddSetFromLoad(dtm0 DTM)
		{
			DTMlist.Add(DTM);
		}


		///<summary>set a limiting rectangle</summary>
		public void Set_limits(rboxrec rb) { limits.copyfrom(rb); }
		///<summary>get a limiting rectangle</summary>
		public rboxrec Get_limits() { return limits; }
		/// <summary>
		/// Set_limits copies into this instance, so Get_limits always returns the same object.
		/// </summary>
		rboxrec limits = new rboxrec();

		///<summary>Get the Limit Rectangle for the DTM at the given index</summary>
		public rboxrec getDTMlimits(int DTMindex)
		{
			// An out-of-range index gives a new empty rectangle, while a valid index returns the
			// DTM's own limits object rather than a copy.
			if (DTMindex < 0 || DTMindex >= DTMlist.Count) return new rboxrec(0, 0, 0, 0);
			return DTMlist[DTMindex].limits;
		}

		///<summary>Get the levels
		///DTMIndex- zero based index for the DTM of interest
		///lmin- the min level,
		///lmax- the maximum level, 
		///lstep- the step value between levels, 
		///The function returns the list of contour levels of the DTM</summary>
		public List<double> getDTMlevels(int DTMindex, ref double lmin, ref double lmax, ref double lstep)
		{
			// An out-of-range index gives an empty list with a default range of 0 to 1 in steps of
			// 0.01, so callers always get usable values.
			if (DTMindex < 0 || DTMindex >= DTMlist.Count)
			{
				lmin = 0;
				lmax = 1;
				lstep = 0.01;
				return new List<double>(0);
			}
			dtm0 DTM = DTMlist[DTMindex];
			lmin = DTM.levelmin;
			lmax = DTM.levelmax;
			lstep = DTM.levelstep;
			return DTM.levels;
		}
		/// <summary>
		/// Get the Index Level for some DTMs 
		/// </summary>
		public List<double> getDTMindexLevels(int DTMindex, ref double IndexLevInc)
		{
			if (DTMindex < 0 || DTMindex >= DTMlist.Count)
			{
				// IndexLevInc is left unchanged here, so the caller's value stays as it was.
				return new List<double>(0);
			}
			dtm0 DTM = DTMlist[DTMindex];
			IndexLevInc = DTM.IndexLevelInc;
			return DTM.Indexlevels;
		}
		///<summary>Get the used vertices (points) for the DTM at the given index</summary>
		public coord[] getDTMpoints(int DTMindex, ref int UsedCount, ref int SaveCount)
		{
			if (DTMindex < 0 || DTMindex >= DTMlist.Count)
			{
				UsedCount = 0;
				SaveCount = 0;
				return new coord[0];
			}
			dtm0 DTM = DTMlist[DTMindex];
			// The array can be longer than the used count, so callers should read only the first
			// UsedCount entries.
			UsedCount = DTM.tPoints;
			SaveCount = DTM.maxVertStored;
			return DTM.Vertex;
		}
		///<summary>Get the triangles for the DTM at the given index</summary>
		public dTriangle[] getDTMtriangles(int DTMindex, ref int UsedCount, ref int SaveCount)
		{
			if (DTMindex < 0 || DTMindex >= DTMlist.Count)
			{
				UsedCount = 0;
				SaveCount = 0;
				return new dTriangle[0];
			}
			dtm0 DTM = DTMlist[DTMindex];
			// As with the points, only the first UsedCount triangles are in use.
			SaveCount = DTM.maxTriStored;
			UsedCount = DTM.tTris;
			return DTM.Triangle;
		}

		/// <summary>
		/// Level of the first loaded DTM triangle that holds the point in plan, interpolated on
		/// the triangle's plane; NaN when no triangle holds it.
		/// </summary>
		public double GetLevelAtPoint(coord point)
		{
			foreach (dtm0 DTM in DTMlist)
			{
				for (int i = 0; i < DTM.tTris; i++)
				{
					dTriangle t = DTM.Triangle[i];
					coord a = DTM.Vertex[t.vv0];
					coord b = DTM.Vertex[t.vv1];
					coord c = DTM.Vertex[t.vv2];
					double det = (b.y - c.y) * (a.x - c.x) + (c.x - b.x) * (a.y - c.y);
					if (det == 0.0)
					{
						continue;
					}
					double wa = ((b.y - c.y) * (point.x - c.x) + (c.x - b.x) * (point.y - c.y)) / det;
					double wb = ((c.y - a.y) * (point.x - c.x) + (a.x - c.x) * (point.y - c.y)) / det;
					double wc = 1.0 - wa - wb;
					if (wa >= 0.0 && wb >= 0.0 && wc >= 0.0)
					{
						return wa * a.z + wb * b.z + wc * c.z;
					}
				}
			}
			return double.NaN;
		}

		private List<dtm0> DTMlist = new List<dtm0>();
	}
}
