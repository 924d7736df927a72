/*
 * Works out how 2D rings and polylines relate to one another: point-in-ring tests, ring
 * containment and nesting, winding by depth, joining polylines at shared ends, finding a vertex's
 * neighbours, finding the midpoint of a polyline, and classifying how two polygons relate.
 * Point-in-ring tests cast a horizontal ray through the point: GetPointsWhichCrossHorLine collects
 * the x values where ring segments cross that y, sorted and free of duplicates, and IsPointInRing
 * counts those left of the point. Ring2InRing1 builds on that test, DetermineTopology applies it
 * to every pair of rings, and GetNestingDepth turns those pair records into depths that drive
 * SetPartsToCorrectWinding and HasIslands. REA_PolygonRelationship combines segment intersections,
 * vertex proximity and point-in-ring probes to pick a PolyRelationship, and appends the points it
 * finds to the caller's hotspots list.
 */
using System.Collections.Generic;
using System;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model;
using System.Linq;

namespace Brimeto.Solvarix.Core.Tools
{
    public partial class geometry
    {
        /// <summary>
        /// Fills a local list with 1000 leftsortobject entries whose sort values are random in
        /// [0,1) and whose other two arguments are zero, then sorts them ascending with the same
        /// comparison the crossing methods use; nothing is returned.
        /// </summary>
        public static void testlistsorting()
        {
            Random rnd = new Random(Environment.TickCount);
            List<leftsortobject> sobjects = new List<leftsortobject>();
            int x; leftsortobject s;
            for (x = 0; x < 1000; ++x)
            {
                s = new leftsortobject(rnd.NextDouble(), 0, 0);
                sobjects.Add(s);
            }

            sobjects.Sort((ah, ai) => ah.leftsortvalue.CompareTo(ai.leftsortvalue));
        }

        /// <summary>
        /// Returns the crossings of the polyline coords with the horizontal segment from ca to cb,
        /// at height ca.y, as leftsortobjects sorted by x. Each entry holds the crossing x,
        /// partindex and the index of the segment's first vertex. A list with fewer than two coords
        /// has no segments and gives an empty result.
        /// </summary>
        public static List<leftsortobject> GetHorLineIntPoints(List<coord> coords, coord ca, coord cb, int partindex)
        {
            double xintval;
            coord cc;
            List<leftsortobject> ints = new List<leftsortobject>();

            if (coords.Count < 2)
            {
                return ints;
            }
            // Swaps the ends so that ca is the left end; the range test further down needs ca.x <=
            // cb.x. Only copies are swapped, so the caller's values stay as they were.
            if (ca.x > cb.x)
            {
                cc = new coord(ca);
                ca = new coord(cb);
                cb = new coord(cc);
            }

            for (int i = 0; i < coords.Count - 1; i++)
            {
                var a1 = coords[i];
                var a2 = coords[i + 1];

                // The product is zero or negative only when a1 and a2 lie on opposite sides of the
                // line or one of them lies on it, so touching segments count as well.
                if ((a2.y - ca.y) * (a1.y - ca.y) <= 0)
                {
                    double dy = 0.00000001;
                    if (Math.Abs(a2.y - a1.y) > dy)
                    {
                        // Linear interpolation along the segment. For example, a1=(0,0), a2=(4,2)
                        // and ca.y=1 give x = 0 + 4*(1-0)/2 = 2.
                        xintval = a1.x + (a2.x - a1.x) * (ca.y - a1.y) / (a2.y - a1.y);
                    }
                    else
                    {
                        // A segment that is nearly level (its y change is at most 1e-8) lies along
                        // the line, so its midpoint x stands for it and the division by a tiny dy
                        // is avoided.
                        xintval = (a2.x + a1.x) / 2;
                    }
                    // Both ends are inclusive, so a crossing exactly at ca.x or cb.x is kept.
                    if ((xintval >= ca.x) && (xintval <= cb.x))
                    {
                        // A vertex lying exactly on the line is the end of two segments and would
                        // produce the same x twice. Any x within 1e-8 of one already stored is
                        // therefore dropped, and the list is sorted again after each insert so it
                        // stays in ascending x order.
                        if (ints.FindAll(x => Math.Abs(x.leftsortvalue - xintval) < dy).Count == 0)
                        {
                            leftsortobject so = new leftsortobject(xintval, partindex, i);
                            ints.Add(so);
                            ints.Sort((ah, ai) => ah.leftsortvalue.CompareTo(ai.leftsortvalue));
                        }
                    }
                }
            }
            return ints;
        }

        /// <summary>
        /// Number of distinct crossings of one polyline with the segment ca-cb, taken from
        /// GetHorLineIntPoints.
        /// </summary>
        public static int NumberOfIntsOnHorLine(List<coord> coords, coord ca, coord cb, int partindex)
        {
            return GetHorLineIntPoints(coords, ca, cb, partindex).Count;
        }

        /// <summary>
        /// Same count for several coordinate lists, using the GetHorLineIntPoints overload that
        /// takes a list of lists.
        /// </summary>
        public static int NumberOfIntsOnHorLine(List<List<coord>> coordlists, coord ca, coord cb)
        {
            return GetHorLineIntPoints(coordlists, ca, cb).Count;
        }

        /// <summary>
        /// Counts the crossings with a segment of any direction. SetRotate builds a record from ca
        /// and cb, every coord is moved into that frame with RotateToHor, and the crossings are
        /// then counted against the horizontal segment from the origin to (rr.Hypotenuse, 0).
        /// </summary>
        public static int NumberOfIntsOnAnyLine(List<coord> coords, coord ca, coord cb, int partindex)
        {
            RotateRecord rr = new RotateRecord();
            coord cc, cd;
            SolvarixCogo.SetRotate(ca.x, ca.y, cb.x, cb.y, out rr);
            cc = new coord(0, 0, 0);
            cd = new coord(rr.Hypotenuse, 0, 0);
            List<coord> pc = new List<coord>();
            foreach (var c in coords)
            {
                // coord is a value type, so its x and y fields can take the out values directly; z
                // is not used by the rotation and is copied unchanged.
                coord pd = default(coord);
                SolvarixCogo.RotateToHor(c.x, c.y, rr, out pd.x, out pd.y);
                pd.z = c.z;
                pc.Add(pd);
            }
            return NumberOfIntsOnHorLine(pc, cc, cd, partindex);
        }

        // partindex is arbitrary identifier for the ring that contains the coords and thus helps us check whether any intersections are in both this ring (partindex) and another

        public static List<leftsortobject> GetPointsWhichCrossHorLine(List<coord> coords, int partindex, double verval)
        {
            // Works like GetHorLineIntPoints except that the line at y = verval has no ends, so
            // every crossing is kept, again free of duplicates within 1e-8 and sorted by x.
            double xintval;
            List<leftsortobject> ints = new List<leftsortobject>();

            if (coords.Count < 2)
            {
                return ints;
            }

            for (int i = 0; i < coords.Count - 1; i++)
            {
                var a1 = coords[i];
                var a2 = coords[i + 1];

                // Same straddle test as in GetHorLineIntPoints: a zero or negative product means
                // the segment reaches or crosses verval.
                if ((a2.y - verval) * (a1.y - verval) <= 0)
                {
                    double dy = 0.00000001;
                    if (Math.Abs(a2.y - a1.y) > dy)
                    {
                        xintval = a1.x + (a2.x - a1.x) * (verval - a1.y) / (a2.y - a1.y);
                    }
                    else
                    {
                        xintval = (a2.x + a1.x) / 2;
                    }

                    // A vertex on the line is shared by two segments; keeping a single entry
                    // within 1e-8 means it adds one crossing, not two.
                    if (ints.FindAll(x => Math.Abs(x.leftsortvalue - xintval) < dy).Count == 0)
                    {
                        leftsortobject so = new leftsortobject(xintval, partindex, i);
                        ints.Add(so);
                        ints.Sort((ah, ai) => ah.leftsortvalue.CompareTo(ai.leftsortvalue));
                    }
                }
            }
            return ints;
        }

        /// <summary>
        /// Counts the crossings strictly to the left of value; a crossing equal to value is not
        /// counted.
        /// </summary>
        public static int GetIntersectionsBeforeValue(List<leftsortobject> list, double value)
        {
            return list.FindAll(x => x.leftsortvalue < value).Count;
        }

        /// <summary>
        /// Returns only whether LineLineInt reports an intersection of ca-cb with cc-cd; the point
        /// it writes to cp is thrown away.
        /// </summary>
        public static bool IntersectionInternal(coord ca, coord cb, coord cc, coord cd)
        {
            coord cp = default(coord);
            return LineLineInt(ca, cb, cc, cd, ref cp);
        }
        /// <summary>
        /// Even-odd ray test. Only segments between neighbouring entries are tested, so the ring's
        /// closing edge counts only when the last coord repeats the first; that is why fewer than
        /// four coords, which cannot form a closed triangle, return false.
        /// </summary>
        public static bool IsPointInRing(List<coord> coords, coord c, int partindex)
        {
            if (coords.Count < 4)
            {
                return false;
            }
            // Example: for the square (0,0),(2,0),(2,2),(0,2),(0,0) and c=(1,1), the crossings at
            // y=1 are x=0 and x=2. One of them lies left of 1, the count is odd, and so the point
            // is inside.
            return GetIntersectionsBeforeValue(GetPointsWhichCrossHorLine(coords, partindex, c.y), c.x) % 2 == 1;
        }
        // To make sure we can emerge with a ring of the ring inside the general cloud we feed it both the cloud coords and the ring coords.
        // It keeps those coords of the cloud that are inside the ring.

        public static List<coord> Get_Internal_Cloud(List<coord> general_cloud, List<coord> ring)
        {
            // The result holds the cloud points judged inside in their input order, followed by
            // every ring coord, so its length is the inside count plus ring.Count.
            List<coord> fin_list = new List<coord>();
            foreach (coord g in general_cloud)
            {
                if (IsPointInRing(ring, g, -1))
                {
                    fin_list.Add(g);
                }
            }
            fin_list.AddRange(ring);   // add ring coords back at end
            return fin_list;
        }

        /// <summary>
        /// First counts how many vertices of Ring2 lie inside Ring1. If all do, Ring1 is the outer
        /// ring; if only some do, the rings overlap. If none do, the test is repeated the other way
        /// round.
        /// </summary>
        public static ringstatus Ring2InRing1(List<coord> Ring1, List<coord> Ring2)
        {
            int numpt = 0;

            foreach (coord g in Ring2)
            {
                if (IsPointInRing(Ring1, g, 0))
                {
                    numpt++;
                }
            }


            // An empty Ring2 gives 0 == 0 here and is reported as ring1outer.
            if (numpt == Ring2.Count)
            {
                return ringstatus.ring1outer;
            }
            if (numpt > 0)
            {
                return ringstatus.ringsoverlap;
            }

            // special cases remaining:

            numpt = 0;
            // This second pass runs only when no Ring2 vertex is inside Ring1, and decides between
            // Ring2 enclosing Ring1 and the two rings being apart.
            foreach (coord g in Ring1)
            {
                if (IsPointInRing(Ring2, g, 0))
                {
                    numpt++;
                }
            }

            if (numpt == Ring1.Count)
            {
                return ringstatus.ring2outer;
            }
            // Reached when none or only some of Ring1's vertices lie inside Ring2; both cases are
            // reported as disjoint.
            return ringstatus.ringsdisjoint;
        }
        /// <summary>
        /// Faster version that tests only vertex 0 of each ring, for callers that already know the
        /// rings do not cross. It never returns ringsoverlap, and both lists must be non-empty
        /// because element 0 is read.
        /// </summary>
        public static ringstatus Ring2InRing1Prefiltered(List<coord> Ring1, List<coord> Ring2)
        {
            int numpt = 0;

            if (IsPointInRing(Ring1, Ring2[0], 0))
            {
                numpt++;
            }

            if (numpt > 0)
            {
                return ringstatus.ring1outer;
            }

            numpt = 0;
            if (IsPointInRing(Ring2, Ring1[0], 0))
            {
                numpt++;
            }

            if (numpt > 0)
            {
                return ringstatus.ring2outer;
            }
            return ringstatus.ringsdisjoint;
        }


        /// <summary>
        /// Builds one record for each unordered pair of rings with i &lt; j, so n rings give
        /// n(n-1)/2 records, each holding the Ring2InRing1 result with p1 = ring i and p2 = ring j.
        /// Fewer than two rings give an empty list.
        /// </summary>
        public static List<geometrylogicalobject> DetermineTopology(List<List<coord>> coordlists)
        {
            geometrylogicalobject glo;
            List<geometrylogicalobject> glist = new List<geometrylogicalobject>();

            for (int i = 0; i < coordlists.Count - 1; i++)
            {
                var p1 = coordlists[i];
                for (int j = i + 1; j < coordlists.Count; j++)
                {
                    var p2 = coordlists[j];

                    glo = new geometrylogicalobject(Ring2InRing1(p1, p2), i, j);

                    glist.Add(glo);
                }
            }
            return glist;
        }
        /// <summary>
        /// Same pairing as DetermineTopology, but each pair is judged by the one-vertex prefiltered
        /// test.
        /// </summary>
        public static List<geometrylogicalobject> DetermineTopologyPrefiltered(List<List<coord>> coordlists)
        {
            geometrylogicalobject glo;
            List<geometrylogicalobject> glist = new List<geometrylogicalobject>();

            for (int i = 0; i < coordlists.Count - 1; i++)
            {
                var p1 = coordlists[i];
                for (int j = i + 1; j < coordlists.Count; j++)
                {
                    var p2 = coordlists[j];
                    glo = new geometrylogicalobject(Ring2InRing1Prefiltered(p1, p2), i, j);
                    glist.Add(glo);
                }
            }
            return glist;
        }

        /// <summary>
        /// True unless at least one pair record reports an overlap.
        /// </summary>
        public static bool AreRingsSeparate(List<geometrylogicalobject> list)
        {
            if (list.FindAll(x => x.status == ringstatus.ringsoverlap).Count > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Counts the rings that enclose ring partindex: a record counts when partindex is its
        /// ring1 and the status says ring2 is outer, or when partindex is its ring2 and ring1 is
        /// outer. Example: if ring 0 holds ring 1 and ring 1 holds ring 2, the depths are 0, 1 and
        /// 2.
        /// </summary>
        public static int GetNestingDepth(List<geometrylogicalobject> list, int partindex)
        {
            int depth = 0;
            foreach (geometrylogicalobject glo in list)
            {
                if (glo.ring1 == partindex)
                {
                    if (glo.status == ringstatus.ring2outer)
                    {
                        depth++;
                        // The record has already been counted, so the ring2 test is skipped.
                        continue;
                    }
                }
                if (glo.ring2 == partindex && glo.status == ringstatus.ring1outer)
                {
                    depth++;
                }
            }
            return depth;
        }

        /// <summary>
        /// Returns one depth for each index from 0 to coordlists.Count-1, in index order, so entry
        /// i belongs to coordlists[i].
        /// </summary>
        public static List<int> GetNestingDepth(List<geometrylogicalobject> list, List<List<coord>> coordlists)
        {
            List<int> depthlist = new List<int>();
            int count;
            int i;

            for (i = 0; i < coordlists.Count; i++)
            {
                count = GetNestingDepth(list, i);
                depthlist.Add(count);
            }
            return depthlist;
        }

        /// <summary>
        /// Returns false, and changes nothing, when the two lists differ in length. Otherwise each
        /// part, converted with Parser.Parse, goes to MakeClockwise when its depth is even (outer
        /// boundaries, and islands inside holes) and to MakeAntiClockwise when its depth is odd.
        /// </summary>
        public static bool SetPartsToCorrectWinding(ref List<List<coord>> coordlists, List<int> depthlist)
        {
            int n = coordlists.Count;
            int m = depthlist.Count;

            if (n != m)
            {
                return false;
            }

            for (int i = 0; i < coordlists.Count; i++)
            {
                if (depthlist[i] % 2 == 0)
                {
                    SolvarixCogo.MakeClockwise(Parser.Parse(coordlists[i]));
                }
                else
                {
                    SolvarixCogo.MakeAntiClockwise(Parser.Parse(coordlists[i]));
                }
            }
            return true;
        }

        /// <summary>
        /// Any odd depth means a ring sits inside exactly an odd number of others.
        /// </summary>
        public static bool HasIslands(List<int> nestingdepth)
        {
            foreach (int i in nestingdepth)
            {
                if ((i % 2) == 1) // modulus - returns 1 if odd, 0 if even.
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts at zero, so an empty list or one with only negative values returns 0.
        /// </summary>
        public static int Maxdepth(List<int> nestingdepth)
        {
            int max = 0;

            foreach (int i in nestingdepth)
            {
                if (i > max)
                {
                    max = i;
                }
            }
            return max;
        }

        /// <summary>
        /// True only when there are at least two points and each point coincides in xy with the one
        /// before it; a single point or an empty list returns false.
        /// </summary>
        public static bool allcoincident(List<CoordinateModel> coords)
        {
            if (coords.Count < 2)
            {
                return false;
            }
            for (int i = 1; i < coords.Count; i++)
            {
                if (SolvarixMath.coincidentxy(coords[i], coords[i - 1]))
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        // assumption: start coords never coincident, same for end coords, but start and end might be.
        public static List<List<coord>> JoinUpListsWherePossible(List<List<coord>> coordlists)
        {
            // The lists in the result are the same list objects as those in the input. The input
            // coordlists is changed in place, since lists are removed from it and later lists may
            // be reversed and merged into earlier ones.
            List<List<coord>> joined = new List<List<coord>>();

            // Drops lists whose points all coincide. The index moves on only when nothing was
            // removed, because RemoveAt shifts the next list into slot i.
            for (int i = 0; i < coordlists.Count;)
            {
                if (allcoincident(Parser.Parse(coordlists[i])))
                {
                    coordlists.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            for (int i = 0; i < coordlists.Count; i++)
            {
                var currlist = coordlists[i];
                // A one-point list goes into the result as it is. Empty lists fall through to the
                // next check and are skipped.
                if (currlist.Count == 1)
                {
                    joined.Add(currlist);
                    continue;
                }

                if (currlist.Count <= 1)
                {
                    continue;   // without this it was failing not only inefficiently but entirely on ten1:SolvarixObject
                }
                // Tries each later list against both ends of currlist. After a join j stays where
                // it is, because RemoveAt moves the following list into slot j and it must be
                // tested against the new ends.
                for (int j = i + 1; j < coordlists.Count;)
                {
                    var nextlist = coordlists[j];
                    if (nextlist.Count <= 1)
                    {
                        j++;
                        continue;
                    }
                    // currlist's end meets nextlist's start. Example: A-B-C followed by C-D gives
                    // A-B-C-D, because nextlist's first point repeats the join point and is
                    // skipped.
                    if (SolvarixMath.coincidentxy(Parser.Parse(currlist[currlist.Count - 1]), Parser.Parse(nextlist[0])))
                    {
                        for (int k = 1; k < nextlist.Count; k++)
                        {
                            currlist.Add(nextlist[k]);
                        }
                        coordlists.RemoveAt(j);
                    }
                    else if (SolvarixMath.coincidentxy(Parser.Parse(currlist[currlist.Count - 1]), Parser.Parse(nextlist[nextlist.Count - 1]))) //typical
                    {
                        // Both lists end at the same point, so nextlist is reversed in place
                        // before its points are appended. Example: A-B with D-B gives A-B-D.
                        nextlist.Reverse();
                        for (int k = 1; k < nextlist.Count; k++)
                        {
                            currlist.Add(nextlist[k]);
                        }
                        coordlists.RemoveAt(j);
                    }
                    else if (SolvarixMath.coincidentxy(Parser.Parse(currlist[0]), Parser.Parse(nextlist[nextlist.Count - 1]))) //typical
                    {
                        // Prepending is done by building nextlist followed by currlist without its
                        // first point, then copying it back. This way currlist keeps its identity
                        // for the later joined.Add.
                        List<coord> anotherlist = new List<coord>();
                        anotherlist.AddRange(nextlist);
                        for (int k = 1; k < currlist.Count; k++)
                        {
                            anotherlist.Add(currlist[k]);
                        }
                        currlist.Clear();
                        foreach (coord nc in anotherlist)
                        {
                            currlist.Add(nc);
                        }
                        coordlists.RemoveAt(j);
                    }
                    else if (SolvarixMath.coincidentxy(Parser.Parse(currlist[0]), Parser.Parse(nextlist[0]))) //typical
                    {
                        // Both lists start at the same point. nextlist is reversed and then placed
                        // in front. Example: B-C with B-A gives A-B-C.
                        nextlist.Reverse();
                        List<coord> anotherlist = new List<coord>();
                        anotherlist.AddRange(nextlist);
                        for (int k = 1; k < currlist.Count; k++)
                        {
                            anotherlist.Add(currlist[k]);
                        }
                        currlist.Clear();
                        foreach (coord nc in anotherlist)
                        {
                            currlist.Add(nc);
                        }
                        coordlists.RemoveAt(j);
                    }
                    else
                    {
                        // No end of nextlist meets an end of currlist, so the next candidate is
                        // tried.
                        j++;
                    }
                }

                // currlist now holds every later list that could be chained onto its ends while
                // the scan went forward.
                joined.Add(currlist);
            }
            return joined;
        }

        /// <summary>
        /// Collects the points next to c in each list that contains c. Despite their names, minx
        /// and miny hold the index after and the index before c's position. Every list must be
        /// non-empty, because lc[0] is read before the search.
        /// </summary>
        public static List<coord> ConnectionsFromPoint2(coord c, List<List<coord>> coordlists)
        {
            coord c1;
            List<coord> cl = new List<coord>();

            int minx = -1; // if all are negatives
            int miny = -1;
            foreach (List<coord> lc in coordlists)
            {
                bool coincide;
                coincide = SolvarixMath.coincidentxy(Parser.Parse(lc[0]), Parser.Parse(lc[lc.Count - 1]));
                int inx = SolvarixMath.FindCoordIndex(Parser.Parse(c), Parser.Parse(lc));
                if (inx < 0)
                {
                    continue;
                }

                if (!coincide)
                {
                    minx = inx + 1;
                    // This loop runs at most once because of the break, so it acts as a bounds
                    // check on the following index.
                    while (minx < (lc.Count) && minx >= 0)
                    {
                        c1 = lc[minx];
                        cl.Add(c1);
                        break;
                    }
                    miny = inx - 1;
                    if (miny >= 0)
                    {
                        c1 = lc[miny];
                        cl.Add(c1);
                    }
                }
                else
                {
                    minx = inx + 1;
                    miny = inx - 1;
                    // In a closed list, where the first point repeats as the last, the indices
                    // wrap past the duplicate. Example: for A,B,C,D,A with c at index 3, the
                    // following index 4 becomes 0 (A) and the preceding one is 2 (C); with c at
                    // index 0 the preceding index becomes Count-2, which is D.
                    if (minx == lc.Count - 1)
                    {
                        minx = 0;
                    }
                    if (miny < 0)
                    {
                        miny = lc.Count - 2;
                    }
                    if (minx < lc.Count)
                    {
                        c1 = lc[minx];
                        cl.Add(c1);
                    }
                    if (miny >= 0)
                    {
                        c1 = lc[miny];
                        cl.Add(c1);
                    }
                }
            }
            return cl;
        }
        /// <summary>
        /// Does the same as ConnectionsFromPoint2, but skips lists with fewer than two points and
        /// handles every index at which c occurs in a list. A neighbour reached from several lists
        /// or positions is added once for each.
        /// </summary>
        public static List<coord> ConnectionsFromPoint(coord c, List<List<coord>> coordlists)
        {
            coord c1;
            List<coord> cl = new List<coord>();
            List<int> iointerlist = new List<int>();

            int minx = -1; // if all are negatives
            int miny = -1;
            foreach (List<coord> lc in coordlists)
            {
                if (lc.Count <= 1)
                {
                    continue;
                }
                bool vcoincide = SolvarixMath.coincidentxy(Parser.Parse(lc[0]), Parser.Parse(lc[lc.Count - 1]));
                // Every matching index is handled, so a point visited more than once by a list
                // contributes neighbours for each visit.
                iointerlist = SolvarixMath.FindCoordIndices(Parser.Parse(c), Parser.Parse(lc));
                if (iointerlist.Count <= 0)
                {
                    continue;
                }
                foreach (int i in iointerlist)
                {
                    if (!vcoincide)
                    {
                        minx = i + 1;
                        if (minx < lc.Count && minx >= 0)
                        {
                            c1 = lc[minx];
                            cl.Add(c1);
                        }
                        miny = i - 1;
                        if (miny >= 0)
                        {
                            c1 = lc[miny];
                            cl.Add(c1);
                        }
                    }
                    else
                    {
                        minx = i + 1;
                        miny = i - 1;
                        // Same wrap rule as in ConnectionsFromPoint2. If c matches the closing
                        // duplicate at index Count-1, the following index becomes Count and is
                        // skipped, while the preceding one, Count-2, is added.
                        if (minx == lc.Count - 1)
                        {
                            minx = 0;
                        }
                        if (miny < 0)
                        {
                            miny = lc.Count - 2;
                        }

                        if (minx < lc.Count)
                        {
                            c1 = lc[minx];
                            cl.Add(c1);
                        }
                        if (miny >= 0)
                        {
                            c1 = lc[miny];
                            cl.Add(c1);
                        }
                    }
                }
            }
            return cl;
        }

        /// <summary>
        /// Finds the point halfway along the polyline by length and the direction of the segment it
        /// lies on. anchor and angle are reset first, so callers always see fresh values. An empty
        /// list returns false; a single point becomes the anchor with angle 0.
        /// </summary>
        public static bool FindAnchorPointOnPolyline(List<coord> arm, ref coord anchor, ref double angle)
        {
            double perim = 0.0;

            anchor = new coord(0, 0, 0);
            angle = 0d;

            if (arm.Count == 0)
            {
                return false;
            }
            else if (arm.Count == 1)
            {
                anchor = new coord(arm[0]);
                return true;
            }
            // perim holds half the polyline length from CalculateLength; the walk below looks for
            // the segment where the running total passes it.
            perim = Trigonometry.CalculateLength(Parser.Parse(arm)) / 2;

            double dx = 0; int j = 0; double dist;

            for (j = 0; j < arm.Count - 1; j++)
            {
                dist = SolvarixCogo.Distancexy(Parser.Parse(arm[j]), Parser.Parse(arm[j + 1]));
                // A segment is chosen only when the running total passes the half length strictly,
                // so a midpoint that falls exactly on a vertex is placed at the start of the
                // following segment.
                if ((dx + dist) > perim)
                {
                    // On a segment shorter than 1e-5 the interpolation would divide by almost
                    // nothing, so its start point is taken instead and angle stays 0.
                    if (dist < 0.00001)
                    {
                        anchor = new coord(arm[j]);
                        return true;
                    }

                    // perim now holds the distance still to go along this segment, which is the
                    // position at which x, y and z are interpolated between arm[j] and arm[j+1].
                    // Example: for (0,0),(10,0),(10,10) the half length is 10, so the second
                    // segment is chosen with perim 0, giving the anchor (10,0).
                    perim = perim - dx;

                    anchor.y = SolvarixCogo.Interpolate(0, arm[j].y, dist, arm[j + 1].y, perim);
                    anchor.z = SolvarixCogo.Interpolate(0, arm[j].z, dist, arm[j + 1].z, perim);
                    anchor.x = SolvarixCogo.Interpolate(0, arm[j].x, dist, arm[j + 1].x, perim);
                    // The two ends are passed with the smaller x first, so the angle is measured
                    // from left to right whatever the direction of the polyline.
                    if (arm[j].x > arm[j + 1].x)
                    {
                        angle = SolvarixCogo.FindDegAngle(arm[j + 1].x, arm[j + 1].y, arm[j].x, arm[j].y);
                    }
                    else
                    {
                        angle = SolvarixCogo.FindDegAngle(arm[j].x, arm[j].y, arm[j + 1].x, arm[j + 1].y);
                    }
                    return true;
                }
                else
                {
                    dx += dist;
                }
            }
            // Reached when no segment pushes the running total past the half length; anchor is
            // then left at the origin.
            return false;
        }

        /// <summary>
        /// Pairs each value with its position, sorts the pairs with IncreasingIndexIndexClass, and
        /// reads back the value field of each pair in sorted order. The order of the result depends
        /// entirely on that comparer.
        /// </summary>
        public static List<int> OrderListIncreasingOrder(List<int> list)
        {
            IncreasingIndexIndexClass comp;
            List<int> out1;
            List<IndexIndexClass> outlist = new List<IndexIndexClass>();
            for (int i = 0; i < list.Count; i++)
            {
                IndexIndexClass ixx = new IndexIndexClass(list[i], i);
                outlist.Add(ixx);
            }
            comp = new IncreasingIndexIndexClass();
            outlist.Sort(comp);
            out1 = new List<int>();
            foreach (IndexIndexClass ix in outlist)
            {
                out1.Add(ix.value);
            }
            return out1;
        }

        /// <summary>
        /// Arithmetic mean of x, y and z. For example, (0,0,0), (3,0,0) and (0,3,3) give (1,1,1).
        /// </summary>
        public static coord Get_centre_of_gravity(List<coord> list)
        {
            coord c0;
            c0 = default(coord);

            // An empty list returns default(coord) and never reaches the divisions by Count.
            if (list.Count == 0)
            {
                return c0;
            }
            foreach (coord c in list)
            {
                c0.x += c.x;
                c0.y += c.y;
                c0.z += c.z;
            }
            c0.x /= list.Count;
            c0.y /= list.Count;
            c0.z /= list.Count;
            return c0;
        }

        /// <summary>
        /// Centroid of a triangle, found through the list overload.
        /// </summary>
        public static coord Get_centre_of_gravity(coord c0, coord c1, coord c2)
        {
            return Get_centre_of_gravity(new List<coord>() { c0, c1, c2 });
        }
        /// <summary>
        /// Keeps the first coord of each group that coincides in xy, in input order, and drops the
        /// rest.
        /// </summary>
        public static List<coord> Trim_list(List<coord> vertices) // discard all duplicates

        {
            bool particularinlist;
            coord particular;
            List<coord> newlist = new List<coord>();

            foreach (coord c1 in vertices)
            {
                particular = c1;
                particularinlist = newlist.Exists(x => SolvarixMath.coincidentxy(Parser.Parse(particular), Parser.Parse(x)));
                if (!particularinlist)
                {
                    newlist.Add(particular);
                    // The list is sorted with CompareCoords after every insert, so the result
                    // comes out in that comparer's order, not in input order.
                    newlist.Sort(CompareCoords);
                }
            }
            return newlist;
        }
        /// <summary>
        /// For each coord, SetRotate builds a frame from the centroid to that coord. The point 0.95
        /// of rr.Hypotenuse along that frame's horizontal axis is mapped back with RotateFromHor,
        /// and z is copied from the coord.
        /// </summary>
        public static List<coord> Get_just_inside_coords(List<coord> list)
        {
            coord centre; List<coord> outlist = new List<coord>();
            RotateRecord rr = new RotateRecord();
            double insidefactor = 0.95;
            double nx, ny;
            coord outer_coord;

            centre = Get_centre_of_gravity(list);

            foreach (coord c in list)
            {
                SolvarixCogo.SetRotate(centre.x, centre.y, c.x, c.y, out rr);
                nx = 0; ny = 0;
                SolvarixCogo.RotateFromHor(insidefactor * rr.Hypotenuse, 0, rr, out nx, out ny);
                outer_coord = new coord(nx, ny, c.z);
                outlist.Add(outer_coord);
            }
            return outlist;
        }

        /// <summary>
        /// Checks whether currPoint lies on the closed segment point1-point2: first that it is
        /// collinear, then that it falls between the ends along the segment's larger axis.
        /// </summary>
        public static bool PointOnLine(coord currPoint, coord point1, coord point2)
        {
            double dx = currPoint.x - point1.x; double dy = currPoint.y - point1.y;
            double px = point2.x - point1.x; double py = point2.y - point1.y;
            // The 1e-5 tolerance applies to the raw cross product, which grows with the lengths of
            // both vectors, so a longer segment allows a smaller sideways offset. Example: point1
            // (0,0), point2 (4,2), currPoint (2,1) give 2*2 - 1*4 = 0.
            double cross = Math.Abs(dx * py - dy * px);

            if (cross > 0.00001)
            {
                return false;
            }
            // The range is tested on the axis with the larger change so that a steep segment is
            // not judged by its tiny x range. Both ends are inclusive, and for the example above 0
            // <= 2 <= 4 gives true.
            if (Math.Abs(px) >= Math.Abs(py))
            {
                if (px > 0)
                {
                    if (point1.x <= currPoint.x)
                    {
                        if (currPoint.x <= point2.x) { return true; }
                    }
                    return false;
                }
                else
                {
                    if (point2.x <= currPoint.x) { if (currPoint.x <= point1.x) return true; }
                    return false;
                }
            }
            else if (py > 0)
            {
                if (point1.y <= currPoint.y)
                {
                    if (currPoint.y <= point2.y) { return true; }
                }
                return false;
            }
            else
            {
                if (point2.y <= currPoint.y)
                {
                    if (currPoint.y <= point1.y) { return true; }
                }
                return false;
            }
        }

        /// <summary>
        /// Compares c only with the ring's vertices, within tolerance, and not with points along
        /// its edges.
        /// </summary>
        public static bool REA_PointOnRing(List<coord> Ring, coord c, double tolerance)
        {
            foreach (var g in Ring)
            {
                if (SolvarixMath.NearbyXYCoord(Parser.Parse(g), Parser.Parse(c), tolerance))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tests each vertex except the last, which is taken as the closing duplicate. Before each
        /// test previnx and nextinx are set to that vertex's neighbours, wrapping over the Count-1
        /// distinct vertices, so after a true result they point around the matched vertex.
        /// </summary>
        public static bool REA_PointOnRing(List<coord> Ring, coord c, double tolerance, ref int previnx, ref int nextinx)
        {
            int i;

            for (i = 0; i < Ring.Count - 1; i++)
            {
                // Example with Count 5 (four distinct vertices): i=0 gives previnx 3 and nextinx
                // 1, and i=3 gives nextinx 4-4=0. If nothing matches, the values from the last i
                // tested remain; with fewer than two coords neither is written.
                previnx = i - 1;
                if (previnx < 0)
                {
                    previnx = previnx + Ring.Count - 1;
                }
                nextinx = i + 1;
                if (nextinx > Ring.Count - 2)
                {
                    nextinx = nextinx - (Ring.Count - 1);
                }
                if (SolvarixMath.NearbyXYCoord(Parser.Parse(Ring[i]), Parser.Parse(c), tolerance))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Classifies how polygon A relates to polygon B and appends the points that back the
        /// result to hotspots. It first finds crossings between segments, then counts A's vertices
        /// inside B or on B's vertices and the reverse, and checks edges that join two touching
        /// vertices, before testing the counts in a fixed order. Both lists must be non-empty
        /// because element 0 of each is read.
        /// </summary>
        public static PolyRelationship REA_PolygonRelationship(List<coord> PolygonA, List<coord> PolygonB, double tolerance, List<coord> hotspots)
        {
            int atotalbtouches = 0;
            int btoucheda = 0;
            int achsb = 0;
            int atotalpoints = 0;
            int atotalvertics; int btotalvertics;
            coord firstpoint;
            bool firstr = false, lastr = false;
            bool inliner = false;
            coord prevtests; coord nexttests;
            double xdiff = 0, ydiff = 0, divval = 0, fvx = 0, fvy = 0;
            int previx, nextix;
            List<coord> touchedvertices = new List<coord>(0);
            coord currpoint = default(coord);

            // In fast mode the first crossing found ends the method with Invalid. Otherwise every
            // crossing is collected into hotspots, so the caller gets all of them.
            if (Model.Model.Instance.ApplicationManager.FastValidate)
            {
                for (int i = 1; i < PolygonA.Count; i++)
                {
                    for (int j = 1; j < PolygonB.Count; j++)
                    {
                        inliner = LineLineInt(PolygonA[i - 1], PolygonA[i], PolygonB[j - 1], PolygonB[j], ref currpoint);
                        if (inliner)
                        {
                            if (currpoint.IsValid())
                            {
                                atotalpoints++;
                                hotspots.Add(new coord(currpoint));
                            }
                            return PolyRelationship.Invalid; // if not doing detailed analysis, can return as soon as we know this.
                        }
                    }
                }
            }
            else
            {
                // atotalpoints counts crossings that IsValid accepts, while inliner keeps the
                // result of the last pair tested, which is checked again later.
                for (int i = 1; i < PolygonA.Count; i++)
                {
                    for (int j = 1; j < PolygonB.Count; j++)
                    {
                        inliner = LineLineInt(PolygonA[i - 1], PolygonA[i], PolygonB[j - 1], PolygonB[j], ref currpoint);
                        if (inliner)
                        {
                            if (currpoint.IsValid())
                            {
                                atotalpoints++;
                                hotspots.Add(new coord(currpoint));
                            }
                        }
                    }
                }
            }

            firstpoint = PolygonA[0];
            // lastr records whether A is closed and firstr whether B is; each means the first
            // coord is identical to the last.
            lastr = firstpoint.IdenticalCoord(PolygonA[PolygonA.Count - 1]);
            firstpoint = PolygonB[0];
            firstr = firstpoint.IdenticalCoord(PolygonB[PolygonB.Count - 1]);

            atotalvertics = PolygonA.Count; btotalvertics = PolygonB.Count;

            // For a closed polygon the repeated closing coord is left out, so the counts below
            // refer to distinct vertices.
            if (lastr)
            {
                atotalvertics--;   /* If first = last coord this is an island so don't double count final coord.  */
            }
            if (firstr)
            {
                btotalvertics--;
            }

            bool b2lastr = false;
            coord prevpoint = default(coord);
            previx = -1;
            nextix = -1;

            // Goes through B's vertices. atotalbtouches counts those strictly inside A, btoucheda
            // those on a vertex of A, and achsb the B edges between two touching vertices whose
            // probe point lies inside A.
            for (int i = 0; i < btotalvertics; i++)
            {
                currpoint = PolygonB[i];
                // The inside test applies only when A is closed. A point within tolerance of an A
                // vertex counts as touching, not as inside.
                if (lastr)
                {
                    if (IsPointInRing(PolygonA, currpoint, 0))
                    {
                        if (!REA_PointOnRing(PolygonA, currpoint, tolerance))
                        {
                            atotalbtouches++;
                            hotspots.Add(new coord(currpoint));
                        }
                    }
                }
                // This overload leaves previx on the A vertex that comes before the matched one,
                // and the edge test below uses it.
                if (REA_PointOnRing(PolygonA, currpoint, tolerance, ref previx, ref nextix))
                {
                    btoucheda++;
                    touchedvertices.Add(currpoint);
                    if (lastr)
                    {
                        if (b2lastr)
                        {
                            // b2lastr means the previous B vertex also touched A, so
                            // prevpoint-currpoint is a B edge joining two A vertices.
                            prevtests = PolygonA[previx];

                            // If prevpoint is near A's previous vertex, the B edge runs along an A
                            // edge and is left alone. Otherwise the edge cuts across A and is
                            // probed.
                            if (!SolvarixMath.NearbyXYCoord(Parser.Parse(prevpoint), Parser.Parse(prevtests), tolerance))
                            {
                                xdiff = currpoint.x - prevpoint.x; ydiff = currpoint.y - prevpoint.y;
                                divval = 10;
                                // divval is set so that one step along the larger axis is 0.005.
                                // Example: xdiff 1 and ydiff 0.2 give divval 200, a step of
                                // (0.005, 0.001).
                                if (Math.Abs(xdiff) > Math.Abs(ydiff))
                                {
                                    divval = Math.Abs(xdiff) / 0.005;
                                }
                                else
                                {
                                    divval = Math.Abs(ydiff) / 0.005;
                                }

                                // The floor of 2 keeps a probe on a short edge no further than
                                // halfway along it.
                                if (divval < 2)
                                {
                                    divval = 2;
                                }
                                fvx = xdiff / divval;
                                fvy = ydiff / divval;

                                // Probes just before currpoint on the edge; if that point lies
                                // inside A, the edge is a chord through A.
                                nexttests = new coord(currpoint.x - fvx, currpoint.y - fvy, currpoint.z);

                                if (IsPointInRing(PolygonA, nexttests, 0))
                                {
                                    achsb++;
                                    hotspots.Add(new coord(currpoint));
                                }
                                else
                                {
                                    // Otherwise probes just after prevpoint, so a chord is also
                                    // caught from its other end.
                                    prevtests = new coord(prevpoint.x + fvx, prevpoint.y + fvy, prevpoint.z);

                                    if (IsPointInRing(PolygonA, prevtests, 0))
                                    {
                                        achsb++;
                                        hotspots.Add(new coord(prevpoint));
                                    }
                                }
                            }
                        }
                    }

                    // Keeps whether this vertex touched, so the next vertex knows whether it
                    // closes a touching edge.
                    b2lastr = true;
                }
                else
                {
                    b2lastr = false;
                }
                prevpoint.copyXYZfrom(currpoint);
            }

            int btouchesa = 0;
            int achsbs = 0;
            int bchsa = 0;
            bool a2lastr = false;
            coord secondlast = default(coord);
            // The same pass with A and B swapped: btouchesa counts A vertices strictly inside B,
            // achsbs those on a B vertex, and bchsa the A chords through B, using secondlast as
            // the previous point.
            for (int i = 0; i < atotalvertics; i++)
            {
                currpoint = PolygonA[i];

                if (firstr)
                {
                    if (IsPointInRing(PolygonB, currpoint, 0))
                    {
                        if (!REA_PointOnRing(PolygonB, currpoint, tolerance))
                        {
                            btouchesa++;
                            hotspots.Add(new coord(currpoint));
                        }
                    }
                }
                if (REA_PointOnRing(PolygonB, currpoint, tolerance, ref previx, ref nextix))
                {
                    achsbs++;
                    touchedvertices.Add(currpoint);
                    if (firstr)
                    {
                        if (a2lastr)
                        {
                            // previx now indexes B's vertex before the matched one, found by the
                            // five-argument REA_PointOnRing call above.
                            prevtests = PolygonB[previx];

                            if (!SolvarixMath.NearbyXYCoord(Parser.Parse(secondlast), Parser.Parse(prevtests), tolerance))
                            {
                                xdiff = currpoint.x - secondlast.x; ydiff = currpoint.y - secondlast.y;
                                divval = 10;
                                if (Math.Abs(xdiff) > Math.Abs(ydiff))
                                {
                                    divval = Math.Abs(xdiff) / 0.005;
                                }
                                else
                                {
                                    divval = Math.Abs(ydiff) / 0.005;
                                }

                                if (divval < 2)
                                {
                                    divval = 2;
                                }
                                fvx = xdiff / divval;
                                fvy = ydiff / divval;

                                nexttests = new coord(currpoint.x - fvx, currpoint.y - fvy, currpoint.z);

                                if (IsPointInRing(PolygonB, nexttests, 0))
                                {
                                    bchsa++;
                                    hotspots.Add(new coord(currpoint));
                                }
                                else
                                {
                                    prevtests = new coord(secondlast.x + fvx, secondlast.y + fvy, secondlast.z);

                                    if (IsPointInRing(PolygonB, prevtests, 0))
                                    {
                                        bchsa++;
                                        hotspots.Add(new coord(secondlast));
                                    }
                                }
                            }
                        }
                    }
                    a2lastr = true;
                }
                else
                {
                    a2lastr = false;
                }
                secondlast.copyXYZfrom(currpoint);
            }

            // Any crossing means Invalid. Touched vertices are added to hotspots first, skipping
            // those virtually identical to a hotspot already there.
            if (inliner || atotalpoints > 0)
            {
                foreach (coord frsttc in touchedvertices)
                {
                    bool firstoftwoinhotspots = false;
                    foreach (coord sndtc in hotspots)
                    {
                        if (!firstoftwoinhotspots)
                        {
                            if (SolvarixMath.VirtuallyIdenticalXYCoord(Parser.Parse(frsttc), Parser.Parse(sndtc)))
                            {
                                firstoftwoinhotspots = true;
                            }
                        }
                    }
                    if (!firstoftwoinhotspots)
                    {
                        hotspots.Add(frsttc);
                    }
                }
                return PolyRelationship.Invalid;
            }

            // minab holds A's distinct vertex count and maxab B's, whichever is smaller.
            int minab = atotalvertics;
            int maxab = btotalvertics;

            // Every distinct A vertex lies strictly inside B. Example: two closed squares with A
            // fully inside B give btouchesa 4 = minab.
            if (btouchesa > 0 && btouchesa == minab)
            {
                return PolyRelationship.B_CONTAINS_A;
            }
            if (atotalbtouches > 0 && atotalbtouches == maxab)
            {
                return PolyRelationship.A_CONTAINS_B;
            }
            // Every distinct vertex of each polygon lies on a vertex of the other.
            if (achsbs > 0 && btoucheda > 0 && achsbs == minab && btoucheda == maxab)
            {
                return PolyRelationship.COINCIDENT;
            }
            // A is closed, B is open, and every coord of B lies on a vertex of A.
            if (btoucheda > 0)
            {
                if (lastr)
                {
                    if (!firstr && btoucheda == PolygonB.Count)
                    {
                        return PolyRelationship.A_CONTAINSANDADJOINS_B;
                    }
                }
            }
            if (achsbs > 0)
            {
                if (firstr)
                {
                    if (!lastr && achsbs == PolygonA.Count)
                    {
                        return PolyRelationship.B_CONTAINSANDADJOINS_A;
                    }
                }
            }
            // Every B vertex is either strictly inside A or on an A vertex, and at least one is
            // inside; the next test is the same with A and B swapped.
            if (atotalbtouches > 0 && atotalbtouches + btoucheda == maxab)
            {
                return PolyRelationship.A_CONTAINSANDADJOINS_B;
            }
            if (btouchesa > 0 && btouchesa + achsbs == minab)
            {
                return PolyRelationship.B_CONTAINSANDADJOINS_A;
            }
            // Both are closed, B has more distinct vertices, and each of A's vertices touches B
            // while an equal number of B's vertices touch A. hotspots is then replaced by the
            // touched vertices.
            if ((lastr && firstr) && (btotalvertics > atotalvertics) && (achsbs == atotalvertics) && (btoucheda == atotalvertics))
            {
                if (touchedvertices.Count > 0)
                {
                    hotspots.Clear();
                    foreach (coord tvc in touchedvertices)
                    {
                        hotspots.Add(tvc);
                    }
                }
                return PolyRelationship.B_CONTAINSANDADJOINS_A;
            }

            if ((lastr && firstr) && (atotalvertics > btotalvertics) && (achsbs == btotalvertics) && (btoucheda == btotalvertics))
            {
                if (touchedvertices.Count > 0)
                {
                    hotspots.Clear();
                    foreach (coord tvc in touchedvertices)
                    {
                        hotspots.Add(tvc);
                    }
                }
                return PolyRelationship.A_CONTAINSANDADJOINS_B;
            }
            // No vertex of either polygon lies strictly inside the other. Shared vertices mean
            // ADJOINING unless an edge probe found a chord through the other polygon, which gives
            // Invalid; no shared vertices means UNCONNECTED.
            if (btouchesa == 0)
            {
                if (atotalbtouches == 0)
                {
                    if ((achsbs > 0) && (btoucheda > 0))
                    {
                        foreach (coord tvc in touchedvertices)
                        {
                            if (!REA_PointOnRing(hotspots, tvc, tolerance))
                            {
                                hotspots.Add(tvc);
                            }
                        }
                        // Touched vertices are added to hotspots only when they are not within
                        // tolerance of a hotspot vertex already there. Unequal touch counts fall
                        // through to the next test, which gives the same outcome.
                        if (achsbs == btoucheda)
                        {
                            if ((achsb > 0) || (bchsa > 0))
                            {
                                return PolyRelationship.Invalid;
                            }
                            return PolyRelationship.ADJOINING;
                        }
                    }

                    if ((achsbs > 0) || (btoucheda > 0))
                    {
                        if ((achsb > 0) || (bchsa > 0))
                        {
                            return PolyRelationship.Invalid;
                        }
                        return PolyRelationship.ADJOINING;
                    }
                    return PolyRelationship.UNCONNECTED;
                }
            }
            // Some vertices lie strictly inside the other polygon, but not in any pattern matched
            // above.
            return PolyRelationship.Invalid;
        }
    }
}
