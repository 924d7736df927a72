/*
 * Converts a GIS row to and from a compact form that carries type tags. A row can be built from a
 * GisRecordModel with its definition, from a DataRow, or from a surveyreader stream. Each row
 * keeps the table name, its graphics wrapped as compact_GISGFX, and a flat object list. Write and
 * the stream constructor must agree on the order: graphics count, each graphic, table name, entry
 * count, then for each entry a type byte from GetRecorderObjectTypeCode followed by its payload.
 * CorrectedGFXindices maps the row's graphics back to indices in a store by type and node
 * coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Brimeto.Solvarix.Storage.Core.Model.Gis;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class compact_GISrow
    {
        /// <summary>
        /// Only the stream-reading constructor sets this, through GenerateNewGisRecordModel, and it
        /// stays null there when the list read has fewer than five entries. The other constructors
        /// leave it null.
        /// </summary>
        public Brimeto.Solvarix.Storage.Core.Model.Gis.GisRecordModel recordModel;

        public string SolvarixGuid
        {
            get
            {
                // In the layout built from a GisRecordModel, index 3 holds the guid. A list of
                // three or fewer entries gives an empty string here instead of an out-of-range
                // error.
                if (list.Count <= 3)
                {
                    return string.Empty;
                }

                return (string)list[3];
            }
        }

        public List<compact_GISGFX> grafics = new List<compact_GISGFX>(0);
        public string tablename = "";
        /// <summary>
        /// Entries are kept in order, and the type code that Write picks for each one decides how
        /// it is read back.
        /// </summary>
        public List<object> list = new List<object>(0);

        public compact_GISrow() { }

        /// <summary>
        /// Simple stuff...
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dr"></param>
        /// <param name="gisgfxlist"></param>
        public compact_GISrow(Brimeto.Solvarix.Storage.Core.Model.Gis.GisDefinitionModel dt, Brimeto.Solvarix.Storage.Core.Model.Gis.GisRecordModel dr, List<GISgraphic> gisgfxlist)
        {
            // Graphics are wrapped in the same order as the incoming list, and Write and the
            // reader keep that order.
            foreach (GISgraphic gfx in gisgfxlist)
            {
                grafics.Add(new compact_GISGFX(gfx));
            }

            tablename = dt.Name;

            {
                // The first five entries are fixed fields in this order: id, graphic ids, deleted
                // status, guid, ETag. GenerateNewGisRecordModel reads them back by these
                // positions.
                list.Add(dr.SolvarixId);
                // The graphic ids are joined as text, so [4, 7] becomes "4,7". An empty id list
                // gives "", which GenerateNewGisRecordModel reads back as no ids.
                list.Add(string.Join<int>(',', dr.SolvarixGraphicIdList));
                // The status enum is stored as an int, so it gets type code 9 and reads back as an
                // int, which GenerateNewGisRecordModel casts back to the enum.
                list.Add((int)dr.SolvarixDeleted);
                list.Add(dr.SolvarixGuid);
                // A null or empty ETag is stored as "" so that it is written as a string with code
                // 1 rather than as a payload-free null placeholder.
                list.Add(string.IsNullOrEmpty(dr.SolvarixETag) ? string.Empty : dr.SolvarixETag);

                // Value models follow from index 5 onward, and Write gives each one code 20 to 23
                // according to its type.
                foreach (var item in dr.GisRecordValueList)
                {
                    list.Add(item);
                }
            }
        }

        /// <summary>
        /// Simple stuff...
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="dr"></param>
        /// <param name="gisgfxlist"></param>
        public compact_GISrow(DataTable dt, DataRow dr, List<GISgraphic> gisgfxlist)
        {
            foreach (GISgraphic gfx in gisgfxlist)
            {
                grafics.Add(new compact_GISGFX(gfx));
            }

            tablename = dt.TableName;
            {
                object[] ar;
                int len;
                object ob;

                len = 0;
                ar = dr.ItemArray;

                // Every cell of the row is copied in column order. DBNull cells get code 99 in
                // Write and read back as null.
                while (len < ar.Length)
                {
                    ob = ar[len];
                    list.Add(ob);

                    len++;
                }
            }
        }

        /// <summary>
        /// Reading a compact row.
        /// </summary>
        /// <param name="sr"></param>
        public compact_GISrow(surveyreader sr)
        {
            // Reads in exactly the order Write produced: graphics, table name, entry count, then a
            // type byte and a payload for each entry.
            int ngfx = sr.ReadInteger();
            for (int n = 0; n < ngfx; n++)
            {
                grafics.Add(new compact_GISGFX(sr));
            }
            tablename = sr.ReadString();
            int count = sr.ReadInteger();
            for (int n = 0; n < count; n++)
            {
                // The type byte selects the reader. Any unlisted code falls to the default branch
                // and is read as a string, which matches Write, since Write emits code-0 entries
                // as strings.
                byte val_t = sr.ReadByte();

                switch (val_t)
                {
                    //Normal values...
                    case 1: list.Add(sr.ReadString()); break;
                    case 2: list.Add(sr.ReadFloat()); break;
                    case 3: list.Add(sr.ReadDouble()); break;
                    case 4: list.Add(sr.ReadDecimal()); break;
                    case 5: list.Add(sr.ReadUInt16()); break;
                    case 6: list.Add(sr.ReadUInt32()); break;
                    case 7: list.Add(sr.ReadUInt64()); break;
                    case 8: list.Add(sr.ReadInt16()); break;
                    case 9: list.Add(sr.ReadInt32()); break;
                    case 10: list.Add(sr.ReadInt64()); break;
                    case 11: list.Add(sr.ReadByte()); break;
                    case 12: list.Add(sr.ReadDateTime()); break;
                    // DateOnly and TimeOnly values travel as DateTime, as Write shows, and only
                    // the date or the time part is kept.
                    case 13: list.Add(DateOnly.FromDateTime(sr.ReadDateTime())); break;
                    case 14: list.Add(TimeOnly.FromDateTime(sr.ReadDateTime())); break;
                    case 15: list.Add(sr.ReadBoolean()); break;

                    //Models...
                    case 20: list.Add(sr.ReadGisRecordBoolModel()); break;
                    case 21: list.Add(sr.ReadGisRecordLongModel()); break;
                    case 22: list.Add(sr.ReadGisRecordDoubleModel()); break;
                    case 23: list.Add(sr.ReadGisRecordStringModel()); break;

                    //Special cases.
                    case 99:
                        // Code 99 carries no payload, so the entry becomes null and the positions
                        // of the later entries stay aligned.
                        list.Add(default);
                        break;

                    default:
                        list.Add(sr.ReadString());
                        break;
                }
            }

            // Builds the model from the list just read, which assumes the first five entries
            // follow the model layout.
            recordModel = GenerateNewGisRecordModel(tablename, list);
        }

        /// <summary>
        /// Hang on the the new GisReocrd implementation. This is an attempt to, in the future, shift to
        /// that new implementation of the GIS side of things. For the moment, this implementation of the
        /// compact_GISrow, in the Write() function, can reconsituite itself to look exactly like the old
        /// implementation. In order to do this, we need to have both objects, in the same order... so first
        /// 5 are the same, and then the rest are the builders...
        /// </summary>
        /// <param name="sw"></param>
        public void Write(surveywriter sw)
        {
            sw.Write(grafics.Count);
            foreach (compact_GISGFX cgfx in grafics)
            {
                cgfx.Write(sw);
            }

            sw.Write(tablename);
            // A null list is written as an entry count of zero, which the reader turns into an
            // empty list.
            if (list != null)
            {
                sw.Write(list.Count);

                foreach (object ob in list)
                {
                    // Each entry is prefixed by its type byte so that the reader knows which kind
                    // of value follows.
                    byte ct = GetRecorderObjectTypeCode(ob);
                    sw.Write(ct);

                    switch (ct)
                    {
                        case 1: sw.Write((string)ob); break;
                        case 2: sw.Write((float)ob); break;
                        case 3: sw.Write((double)ob); break;
                        case 4: sw.Write((decimal)ob); break;
                        case 5: sw.Write((ushort)ob); break;
                        case 6: sw.Write((uint)ob); break;
                        case 7: sw.Write((ulong)ob); break;
                        case 8: sw.Write((short)ob); break;
                        case 9: sw.Write((int)ob); break;
                        case 10: sw.Write((long)ob); break;
                        case 11: sw.Write((byte)ob); break;
                        case 12: sw.Write((DateTime)ob); break;
                        // A DateOnly is written as that date at midnight, and a TimeOnly as that
                        // time on DateOnly.MinValue. The reader recovers each with FromDateTime.
                        case 13: sw.Write(((DateOnly)ob).ToDateTime(TimeOnly.MinValue)); break;
                        case 14: sw.Write(DateOnly.MinValue.ToDateTime((TimeOnly)ob)); break;
                        case 15: sw.Write((bool)ob); break;

                        case 20: sw.WriteGisRecordValueModel(ob as GisRecordValueBoolModel); break;
                        case 21: sw.WriteGisRecordValueModel(ob as GisRecordValueLongModel); break;
                        case 22: sw.WriteGisRecordValueModel(ob as GisRecordValueDoubleModel); break;
                        case 23: sw.WriteGisRecordValueModel(ob as GisRecordValueStringModel); break;

                        // Codes 30 and 99 write only the type byte and no payload.
                        case 30: continue;

                        case 99: continue;

                        // Code-0 entries are written through a direct string cast.
                        default: sw.Write((string)ob); break;
                    }
                }
            }
            else
            {
                sw.Write((int)0);
            }            
        }

        /// <summary>
        /// Special function for compacting up the stream. This is probably a pattern worth repeating...
        /// </summary>
        /// <param name="theobject"></param>
        /// <returns></returns>
        protected byte GetRecorderObjectTypeCode(object theobject)
        {
            // A null entry is written as the code 99 placeholder, which reads back as null.
            if (theobject == null) { return 99; }

            // Matching uses the lower-cased full type name. For example, "system.uint32" contains
            // "uint" and ends with "32", giving 6. The unsigned test has to come before the signed
            // one because names with "uint" also contain "int".
            string tn = theobject.GetType().ToString().ToLower();

            if (tn.EndsWith("string")) { return 1; }
            if (tn.EndsWith("single")) { return 2; }
            if (tn.EndsWith("double")) { return 3; }
            if (tn.EndsWith("decimal")) { return 4; }

            if (tn.Contains("uint"))
            {
                if (tn.EndsWith("16")) { return 5; }
                if (tn.EndsWith("32")) { return 6; }
                if (tn.EndsWith("64")) { return 7; }
                // An integer type name that ends in none of 16, 32 or 64 gets code 0.
                return 0;
            }
            if (tn.Contains("int"))
            {
                if (tn.EndsWith("16")) { return 8; }
                if (tn.EndsWith("32")) { return 9; }
                if (tn.EndsWith("64")) { return 10; }
                return 0;
            }

            if (tn.EndsWith("byte")) { return 11; }
            if (tn.EndsWith("datetime")) { return 12; }
            if (tn.EndsWith("dateonly")) { return 13; }
            if (tn.EndsWith("timeonly")) { return 14; }
            if (tn.EndsWith("boolean")) { return 15; }

            if (tn.EndsWith("dbnull")) { return 99; }

            // The specific value-model classes are tested before the base GisRecordValueModel so
            // that each gets its own code instead of 30.
            if (tn.EndsWith(typeof(GisRecordValueBoolModel).Name.ToLower())) { return 20; }
            if (tn.EndsWith(typeof(GisRecordValueLongModel).Name.ToLower())) { return 21; }
            if (tn.EndsWith(typeof(GisRecordValueDoubleModel).Name.ToLower())) { return 22; }
            if (tn.EndsWith(typeof(GisRecordValueStringModel).Name.ToLower())) { return 23; }

            if (tn.EndsWith(typeof(GisRecordValueModel).Name.ToLower())) { return 30; }

            return 0;
        }

        protected GisRecordModel GenerateNewGisRecordModel(string tableName, List<object> listGis)
        {
            if (listGis == null)
            {
                return null;
            }

            int nCount = listGis.Count;
            // With fewer than five entries the fixed fields are missing, so no model is built.
            if (nCount < 5)
            {
                return null;
            }

            // These are unboxing casts, so the types must match exactly: index 0 must be a boxed
            // int, index 2 a boxed int or the enum, and indexes 3 and 4 strings or null.
            GisRecordModel model = new GisRecordModel
            {
                TableName = tableName,
                SolvarixId = (int)listGis[0],
                SolvarixGraphicIdList = new List<int>(),
                SolvarixDeleted = (Brimeto.Solvarix.Storage.Core.Types.GisStatusModes)listGis[2],
                SolvarixGuid = (string)listGis[3],
                SolvarixETag = listGis[4] == null ? null : (string)listGis[4],
                GisRecordValueList = new List<GisRecordValueModel>(),
            };

            // For example, "4,7" parses to [4, 7], while an empty string leaves the id list empty.
            // int.Parse throws on any piece that is not numeric.
            if (!string.IsNullOrEmpty((string)listGis[1]))
            {
                var gfxIds = (listGis[1] as string).Split(',').Select(int.Parse).ToList();
                if (gfxIds != null && gfxIds.Count > 0)
                {
                    model.SolvarixGraphicIdList.AddRange(gfxIds);
                }
            }

            // From index 5 on, only entries that are GisRecordValueModel instances are kept, and
            // nulls and other types are skipped.
            int pos = 5;
            while (pos < listGis.Count)
            {
                GisRecordValueModel item = listGis[pos] as GisRecordValueModel;
                if (item != null)
                {
                    //Some things will be null, so only add non-null items.
                    if (item != null)
                    {
                        model.GisRecordValueList.Add(item);
                    }
                }

                pos++;
            }

            return model;
        }

        /// <summary>
        /// For each compact graphic, finds the first graphic in the store's wrapper list with the
        /// same type, the same node count and an identical coordinate and type at every node, and
        /// records that store index. A graphic with no match adds nothing, so the result can be
        /// shorter than grafics and its positions need not line up. For example, two graphics where
        /// the first matches store index 3 and the second matches nothing give [3].
        /// </summary>
        public List<int> CorrectedGFXindices(store st)
        {
            bool found;
            int indpos = 0;
            List<int> cis = new List<int>(0);
            Brimeto.Solvarix.Core.Model.Storage.graphics savedgfx;

            foreach (compact_GISGFX cgfx in grafics)
            {
                // The search restarts at store index 0 for each graphic, so two identical graphics
                // both get the same index.
                indpos = 0;
                while (indpos < st.WRAP.GFX_ListCount)
                {
                    savedgfx = st.WRAP.GFX_GetData(indpos);

                    //existance.
                    if (savedgfx != null)
                    {
                        //Type and count of nodes.
                        if (savedgfx.id == Brimeto.Solvarix.Core.Model.TypesAndEnums.graphicconv.ToGraphic(cgfx.gfxtype)
                            && savedgfx.nodes.Count == cgfx.nodelist.Count)
                        {
                            // found marks a node mismatch here, not a hit, and it stops the node
                            // loop early.
                            found = false;

                            for (int p = 0;
                                p < savedgfx.nodes.Count && !found;
                                p++)
                            {
                                // Each node in the stored graphic is an index into the store's
                                // coordinates, resolved here before it is compared with the
                                // compact node at the same position.
                                Brimeto.Solvarix.Core.Model.TypesAndEnums.coord nd = st.coordAtIndex(savedgfx.nodes[p]);

                                if (!nd.IdenticalCoordAndType(cgfx.nodelist[p].AsCoord))
                                {
                                    //That's a break...
                                    found = true;
                                }
                            }

                            if (!found)
                            {
                                //We've got a succesful hit...
                                cis.Add(indpos);
                                // Stops at the first matching store index, so later duplicates in
                                // the store are never reported.
                                break;
                            }
                        }
                    }

                    indpos++;
                }
            }

            // The indices appear in the order of grafics, with the unmatched graphics left out.
            return cis;
        }
    }
}
