/*
 * Adds computed and free survey nodes to the node store. Each public Add method builds a node
 * object for its kind, stamps a type code on the coordinate and passes both to AddComputedNode.
 * AddComputedNode gets an index from NodeAdd, attaches the node's data through WRAP.NODE_AddData
 * when the type is in range, retrofits the point when NodeAdd reports a chosen node, and marks the
 * application modified. The verify methods also pack the set-out node into a verify_parcel and
 * register the new node in the verify list through one of two WRAP calls. Freenodes skip node data
 * altogether.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Base.Storage ;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces ;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Model.Verify ;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Tools.ConstructRec ;
using Brimeto.Solvarix.Tools.Language;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Core.Base
{
	namespace Storage
	{
		public partial class store: IStore
        {
            /// <summary>
            /// Returns the new node index, or -1 when attaching node data throws. A negative index
            /// from NodeAdd is passed straight back and no data is attached. NodeAdd may set
            /// nodechosen, fn and pardat, and the later steps read all three. The modified flag is
            /// set on every path, failures included.
            /// </summary>
            private int AddComputedNode(basenode node, coord c, bool nodechosen, bool suppressPN, verify_parcel parcel)
            {
                pointdatarec pardat = null;
                freenode fn = null;
                int nodeindex;
                // suppressPN selects NodeAdd with point-number assignment turned off; otherwise
                // NodeAdd decides it. Both may set nodechosen, fn and pardat, which the steps below use.
                if (suppressPN)
                {
                    nodeindex = NodeAdd(c, ref nodechosen, false, ref fn, ref pardat);
                }
                else
                {
                    nodeindex = NodeAdd(c, ref nodechosen, ref fn, ref pardat);
                }

                if (nodeindex >= 0)
                {
                    // Only types from 2 up to, but not including, WRAP.NODE_AllListsCount get node
                    // data. A freenode (type 1) is stored by NodeAdd alone. A bilateration (type
                    // 2) reaches NODE_AddData with that code.
                    if (c.type > 1 && c.type < WRAP.NODE_AllListsCount)
                    {
                        // The node is given its shared index before NODE_AddData stores it, so the
                        // stored record points back to the entry NodeAdd created.
                        node.common_index = nodeindex;
                        try
                        {
                            WRAP.NODE_AddData(node, fn, pardat, c.type, parcel, this);
                        }
                        catch (Exception ex)
                        {
                            diagnostics.CommonDiagnostics(
                                ex,
                                "Add node failed[2]. Insufficient memory?"
                            );
                            // Removes the freenode and point record that NodeAdd made for this
                            // index. Setting -1 then tells the caller the add did not complete.
                            WRAP.NODE_RemoveFreenodeData(fn, nodeindex, GetPointRecordFromFreenode(fn));
                            nodeindex = -1;
                            iface.Messx_Simple(
                            $"Add node failed[2]. Insufficient memory?",
                            LanguageManager.GetTrText("ApplicationName"));
                        }
                    }

                    // nodechosen comes back from NodeAdd. Each public caller passes false, so only
                    // NodeAdd can turn retrofitting on.
                    if (nodechosen)
                    {
                        Pointsystem.doretrofit(nodeindex);
                    }
                }

                Model.Model.Instance.ApplicationManager.modified = true;

                return nodeindex;
            }


            /// <summary>
            /// Overload for the non-verify node kinds, which carry no verify_parcel.
            /// </summary>
            private int AddComputedNode(basenode node, coord c, bool nodechosen, bool suppressPN)
            {
                return AddComputedNode(node, c, nodechosen, suppressPN, null);
            }

            public int AddBilateration(
                coord c,
                int b1,
                double d1,
                int b2,
                double d2,
                bool lhs,
                bool suppressPN
            )
            {
                // Bilateration from two base nodes and a distance from each. lhs is passed through
                // to bilatnode, and type 2 is the code used for this kind.
                bilatnode node = new bilatnode(b1, d1, b2, d2, lhs);
                c.type = 2;
                return AddComputedNode(node, c, false, suppressPN);
            }

            public int Addbearing(
                coord c,
                int b1,
                double d1,
                double a1,
                double v1,
                double instht,
                bool suppressPN
            )
            {
                // Type 12 marks a bearing node built from one base node, distance, angle, vertical
                // value and instrument height.
                bearingnode node = new bearingnode(b1, d1, a1, v1, instht);
                c.type = 12;
                return AddComputedNode(node, c, false, suppressPN);
            }

            public int AddHiddenPoint(
                int resecnodeidx,
                int mode,
                coord c,
                int b1,
                int b2,
                int b3,
                int b4,
                double ext,
                double d12,
                double d23,
                double d34,
                bool suppressPN
            )
            {
                // Type 23. The resection node index and mode are stored with up to four base
                // nodes, an extension and the three spacings between consecutive bases.
                hiddenpointnode node = new hiddenpointnode(resecnodeidx, mode, b1,
                    b2, b3, b4, ext, d12, d23, d34);
                c.type = 23;
                return AddComputedNode(node, c, false, suppressPN);
            }

            public int Addconstruct(
                coord c,
                ConstructRec con1,
                ConstructRec con2,
                bool suppressPN)
            {
                // Type 21, a construction node built from two construction records.
                constructnode node = new constructnode(con1, con2);
                c.type = 21;
                return AddComputedNode(node, c, false, suppressPN);
            }

            public int Addconstruct(
                coord c,
                consdata con1,
                consdata con2,
                bool suppressPN)
            {
                // Wraps each consdata in a ConstructRec and defers to the ConstructRec overload,
                // so both overloads store type 21.
                ConstructRec cons1 = new ConstructRec(con1);
                ConstructRec cons2 = new ConstructRec(con2);
                return Addconstruct(c, cons1, cons2, suppressPN);
            }

            /// <summary>
            /// Returns the index from WRAP.CNST_AddData. Any exception, including an object that is
            /// not a ConstructRec, yields -1 instead of propagating.
            /// </summary>
            public int AddconstructionObject(object conobject)
            {
                try
                {
                    ConstructRec rec = (ConstructRec)conobject;
                    return WRAP.CNST_AddData(rec);
                }

                catch
                {
                    return -1;
                }
            }


            public int AddChain(
                coord c,
                int b1,
                double d1,
                int b2,
                double d2,
                bool lhs,
                double meas,
                bool suppressPN)
            {
                // Type 4, a chain node. It uses the same base nodes, distances and side flag as a
                // bilateration, plus a measured value.
                chainnode node = new chainnode(b1, d1, b2, d2, lhs, meas);
                c.type = 4;
                return AddComputedNode(node, c, false, suppressPN);
            }

            public int AddNormal(
                coord c,
                int b1,
                int b2,
                int r,
                bool suppressPN)
            {
                // Type 7, a normal built from two base nodes and r.
                normalnode node = new normalnode(b1, b2, r);
                c.type = 7;
                return AddComputedNode(node, c, false, suppressPN);
            }

            public int AddExtend(
                coord c,
                int b1,
                int b2,
                double extnd,
                bool slope,
                bool suppressPN)
            {
                // Type 5, an extension along b1 to b2 by extnd, with a slope flag.
                extendnode node = new extendnode(b1, b2, extnd, slope);
                c.type = 5;
                return AddComputedNode(node, c, false, suppressPN);
            }

            public int Addtotstn(
                    coord c,
                    totstnnode totstn,
                    bool suppressPN)
            {
                // Type 10. Unlike the other Add methods, the caller's totstnnode is stored as
                // given and no new node object is built.
                c.type = 10;
                return AddComputedNode(totstn, c, false, suppressPN);
            }

            private int AddVerifyTotstn(
                coord c,
                totstnnode tsnode,
                bool suppressPN,
                verify_parcel parcel)
            {
                // Type 17 wraps a copy of the total-station node in a verifytotstnnode. The parcel
                // is passed through to NODE_AddData, and AddverifyTSnode is its only caller here.
                verifytotstnnode node = new verifytotstnnode(tsnode);
                c.type = 17;
                return AddComputedNode(node, c, false, suppressPN, parcel);
            }


            public int AddGPSnode(
                coord c,
                gpsnode gps,
                bool useoffset,
                bool addoffset,
                bool sensoruseref,
                double sensorreflevel,
                double sensoroffset,
                bool suppressPN)
            {
                c.type = 14;

                // The datum is overwritten only when the coordinate system reports the
                // measurements as not already corrected. The preset name is stamped whenever a
                // preset exists.
                if (iface.CoordinateSystem != null)
                {
                    if (iface.CoordinateSystem.OurPreset != null)
                    {
                        if (!iface.CoordinateSystem.CheckCorrectedMeasurements(gps))
                            gps.grec.datum = iface.CoordinateSystem.Datum;
                        gps.grec.preset = iface.CoordinateSystem.Name;
                    }
                }

                // With the offset in use, the height is adjusted. With a reference level of 10.0
                // and an offset of 1.5, z becomes 11.5 when adding or 8.5 when subtracting.
                // Without a reference, z of 100.0 becomes 101.5 or 98.5.
                if (useoffset)
                {
                    gps.grec.sensor_use = true; /* Will use values, handling sensor offset as required */

                    gps.grec.sensor_addoffset = addoffset;
                    gps.grec.sensor_offset = sensoroffset;

                    if (sensoruseref)
                    {
                        /* Use reference - this will just incorporate the offset */
                        gps.grec.sensor_useref = sensoruseref;
                        gps.grec.sensor_reflevel = sensorreflevel;
                        if (addoffset)
                            c.z = sensorreflevel + sensoroffset;
                        else
                            c.z = sensorreflevel - sensoroffset;
                    }
                    else
                    {
                        /* So, we should utilise our own point values */
                        gps.grec.sensor_useref = false;
                        gps.grec.sensor_reflevel = 0.0;
                        if (addoffset)
                            c.z += sensoroffset;
                        else
                            c.z -= sensoroffset;
                    }
                }
                else
                {
                    // c.z is left as supplied. The add/subtract choice is still recorded, but the
                    // offset and reference level are zeroed.
                    gps.grec.sensor_use = false; /* Should not use values, just use the sensor level */
                    gps.grec.sensor_addoffset = addoffset;
                    gps.grec.sensor_offset = 0.0;
                    gps.grec.sensor_useref = false;
                    gps.grec.sensor_reflevel = 0.0;
                }

                return AddComputedNode(gps, c, false, suppressPN, null);
            }

            /// <summary>
            /// Returns true only for a node whose stored type is 10, 11 or 14. An index whose
            /// coordinate cannot be read returns false.
            /// </summary>
            public bool IncludePinCoord(int nodeindex)
            {
                coord nodecoord = new coord(0.0, 0.0, 0.0);
                if (!coordAtIndex(ref nodecoord, nodeindex))
                    return false;

                int nodetype = nodecoord.type ;

                if (nodetype == 10 || nodetype == 11)
                    return true;
                if (nodetype == 14)
                    return true;

                return false;
            }

            #region Verify node

            /// <summary>
            /// Returns false when the verify store is invalid or empty. Otherwise it walks
            /// VerifyObjectList in order, and the first record whose NodeIndex matches the current
            /// check ID decides the result. If no record matches, the result is false.
            /// </summary>
            private bool CurrentCheckIsAngularFit()
            {
                if (WRAP.VERI_StoreValid == false)
                {
                    return false;
                }

                if (WRAP.VERI_ListCount <= 0)
                {
                    return false;
                }

                foreach (VerifyObjectModel verifyObject in ProjectDataContainer.VerifyObjectList)
                {
                    List<VerifyCheckRecordModel> records = verifyObject.VerifyCheckRecordModels;

                    using (IEnumerator<VerifyCheckRecordModel> en = records.Where(
                        rec => rec.NodeIndex ==
                            WRAP.VERI_SetCurrentVerifyCheckRecordModelID).GetEnumerator())
                    {
                        if (en.MoveNext())
                        {
                            return en.Current.Mode == VerifyAcceptMode.AngularFitToPoint;
                        }
                    }
                }

                return false;
            }

            public int AddverifyGPSnode(
                int setoutnode,
                coord c,
                gpsnode gps,
                VerifyType flagtype,
                VerifyAcceptMode acceptmode)
            {
                int nodeindex = 0;
                verifyaddrec newvered = default;

                c.type = 18;
                /* The line above MUST be made first - because conversion to idcs
                 * needs to know its a verify node - so that it uses the current Solvarix.
                 * Note that Penmaps for stns and tstation+prism are handled separately in
                 * the store proper */
                {
                    verifygpsnode gpxnode = new verifygpsnode(gps);

                    // Unlike AddGPSnode, this only checks that a coordinate system exists, not
                    // that it has a preset.
                    if (iface.CoordinateSystem != null)
                    {
                        if (!iface.CoordinateSystem.CheckCorrectedMeasurements(gps))
                            gpxnode.grec.datum = iface.CoordinateSystem.Datum;
                        gpxnode.grec.preset = iface.CoordinateSystem.Name;
                    }

                    // The parcel records the set-out node, the verify type, the accept mode and
                    // the set-out node's coordinate as read now. It travels through
                    // AddComputedNode into NODE_AddData.
                    verify_parcel parcel = new verify_parcel(setoutnode, flagtype, acceptmode, coordAtIndex(setoutnode));

                    nodeindex = AddComputedNode(gpxnode, c, false, false, parcel);
                    newvered = new verifyaddrec();

                    // Post-construction checks register with usepn true and usepin false, then
                    // return early. They skip the accept-mode logic and the recalculation below.
                    if (flagtype == VerifyType.PostConstruction)
                    {
                        WRAP.VERI_AddNodeReturnCount(this, setoutnode, nodeindex, true, false, flagtype, ref newvered);
                        return nodeindex;
                    }

                    if (CurrentCheckIsAngularFit())
                    {
                        bool usepn = IncludePinCoord(setoutnode);
                        bool usepin = true;

                        // ThreeDFit drops the pin flag and TwoDFit drops the point-number flag.
                        // For example, a type-14 set-out node checked with TwoDFit registers with
                        // usepn false and usepin true. Other modes keep both flags.
                        if (acceptmode == VerifyAcceptMode.ThreeDFit)
                        {
                            usepin = false;
                        }
                        else if (acceptmode == VerifyAcceptMode.TwoDFit)
                        {
                            usepn = false;
                        }

                        WRAP.VERI_AddNodeReturnCount(this, setoutnode, nodeindex, usepn, usepin, flagtype, ref newvered);
                    }
                    else
                    {
                        // Checks that are not angular fits register through the newer call, which
                        // takes the accept mode directly instead of the two flags.
                        WRAP.VERI_AddNodeReturnCountNew(this, setoutnode, nodeindex, acceptmode, flagtype, ref newvered);
                    }

                    // Recalculates the set-out node once the new verify node is registered against
                    // it. The total-station path does not do this.
                    RecalculateNode(setoutnode, true);
                }
                return nodeindex;
            }

            /// <summary>
            /// Follows the same registration branches as AddverifyGPSnode, but stores a copy of the
            /// total-station node as type 17 and does not recalculate the set-out node afterwards.
            /// </summary>
            public int AddverifyTSnode(
                int setoutnode,
                coord c,
                totstnnode tsnode,
                VerifyType flagtype,
                VerifyAcceptMode acceptmode)
            {
                int nodeindex = 0;
                coord xcoord = default;
                verify_parcel parcel = null;
                verifyaddrec newvered = default;

                totstnnode vtsnode = new totstnnode(tsnode);

                // Type 17 is set on a new coord built from c rather than on c, and AddVerifyTotstn
                // sets it again.
                xcoord = new coord(c);
                xcoord.type = 17;
                parcel = new verify_parcel(setoutnode, flagtype, acceptmode, coordAtIndex(setoutnode));
                nodeindex = AddVerifyTotstn(xcoord, vtsnode, false, parcel);
                newvered = new verifyaddrec();

                if (flagtype == VerifyType.PostConstruction)
                {
                    WRAP.VERI_AddNodeReturnCount(this, setoutnode, nodeindex, true, false, flagtype, ref newvered);
                    return nodeindex;
                }

                if (CurrentCheckIsAngularFit())
                {
                    bool usepn = IncludePinCoord(setoutnode);
                    bool usepin = true;

                    if (acceptmode == VerifyAcceptMode.ThreeDFit)
                    {
                        usepin = false;
                    }
                    else if (acceptmode == VerifyAcceptMode.TwoDFit)
                    {
                        usepn = false;
                    }

                    WRAP.VERI_AddNodeReturnCount(this, setoutnode, nodeindex, usepn, usepin, flagtype, ref newvered);
                }
                else
                {
                    WRAP.VERI_AddNodeReturnCountNew(this, setoutnode, nodeindex, acceptmode, flagtype, ref newvered);
                }

                return nodeindex;
            }

            #endregion
            #region Freenode

            /// <summary>
            /// Freenodes added this way may receive a point number.
            /// </summary>
            public int Addfreenode(coord c)
            {
                return Addfreenode(c, true);
            }

            /// <summary>
            /// Stores a type-1 freenode through NodeAdd with no node data attached. It retrofits
            /// only when NodeAdd reports a chosen node and a valid index. Unlike AddComputedNode,
            /// it does not set the modified flag.
            /// </summary>
            public int Addfreenode(coord c, bool allowpn)
            {
                bool nodechox = default;
                freenode fn = null;
                pointdatarec pardat = null;
                int nodeindex = default;

                int sno = c.type;

                // An incoming type of 999 turns off point-number assignment, whatever allowpn was.
                // The type is then reset to 1.
                if (sno == 999)
                {
                    allowpn = false;
                }

                c.type = 1;

                nodechox = false;
                fn = null;
                pardat = null;
                nodeindex = NodeAdd(c, ref nodechox, allowpn, ref fn, ref pardat);

                if ((nodeindex >= 0) && (nodechox == true))
                {
                    Pointsystem.doretrofit(nodeindex);
                }

                return nodeindex;
            }

            #endregion
        }
    }
}
