/*
 * Reads and writes the node records of the PDN stream through PdnBinaryReader and PdnBinaryWriter,
 * one node kind at a time. Each record starts with the common prefix handled by ReadBasedNode
 * (index, GUID, 64-bit timestamp), followed by the kind's own fields in a fixed order that the
 * read and write method of each pair must share exactly. Lists are stored as an Int32 count
 * followed by that many records: list writers emit the count themselves, while list readers are
 * handed the count by their caller. Derived kinds reuse a parent's body, so chain-and-offset
 * records extend the bilateration layout and the verify kinds reuse the GNSS and total-station
 * layouts. The diagnostics object held by the instance is passed to a new construction worker for
 * every construct node read or written.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Types;
// ReSharper disable NotResolvedInText
// ReSharper disable TooWideLocalVariableScope
// ReSharper disable PossibleInvalidOperationException
// ReSharper disable ConvertToConstant.Local
// ReSharper disable RedundantCheckBeforeAssignment

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public partial class PdnFileWorkerNodes
    {
        //================================================
        private readonly IDiagnostics.IDiagnostics _diag;

        /// <summary>
        /// Keeps the diagnostics sink so that the construct-node methods can hand it to each
        /// PdnFileWorkerConstructions instance they create.
        /// </summary>
        public PdnFileWorkerNodes(IDiagnostics.IDiagnostics diagnostics)
        {
            _diag = diagnostics;
        }

        //================================================
        // FBT 数
        private void WriteBearingNodes(PdnBinaryWriter bw, List<BearingNodeModel> bnodes)
        {
            // A null list is treated as empty, so the stream gets a count of 0 and no records
            // instead of the write failing on Count.
            bnodes = bnodes ?? new List<BearingNodeModel>();

            // The Int32 count must come before the records because the matching reader is given
            // this number as its ct argument and reads exactly that many records.
            bw.Write(bnodes.Count);
            foreach (BearingNodeModel bnode in bnodes)
                WriteBearingNode(bw, bnode);
        }
        private BearingNodeModel ReadBearingNode(PdnBinaryReader br)
        {
            // The common prefix is consumed first, then the five bearing fields; WriteBearingNode
            // must emit the same types in the same order, or every later record in the stream is
            // read from the wrong offset.
            BearingNodeModel bnode = ReadBasedNode<BearingNodeModel>(br);

            bnode.Base = br.ReadInt32();
            bnode.Distance = br.ReadDouble();
            bnode.Vang = br.ReadDouble();
            bnode.Azimuth = br.ReadDouble();
            bnode.InstrumentHeight = br.ReadDouble();

            return bnode;
        }

        //================================================
        // FPT 数
        private List<BilaterationNodeModel> ReadBilaterationNodes(PdnBinaryReader br, int ct)
        {
            var bnodes = new List<BilaterationNodeModel>();
            // Counts ct down to zero, reading one full record per pass; a ct of 0 or a negative
            // value returns an empty list without touching the stream.
            while (ct > 0)
            {
                BilaterationNodeModel bnode = ReadBilaterationNode(br);
                bnodes.Add(bnode);
                --ct;
            }

            return bnodes;
        }
        private void WriteBilaterationNodes(PdnBinaryWriter bw, List<BilaterationNodeModel> bnodes)
        {
            // Same null-to-empty rule as the other list writers: a null list still produces a
            // valid zero count.
            bnodes = bnodes ?? new List<BilaterationNodeModel>();

            bw.Write(bnodes.Count);
            foreach (BilaterationNodeModel bnode in bnodes)
                WriteBilaterationNode(bw, bnode);
        }
        /// <summary>
        /// The optional bnode lets a derived kind read the prefix into an object of its own type
        /// and then have the bilateration fields filled in here; when it is null the prefix is read
        /// here into a plain BilaterationNodeModel.
        /// </summary>
        private BilaterationNodeModel ReadBilaterationNode(PdnBinaryReader br, BilaterationNodeModel bnode = null)
        {
            // The prefix is read only when no node was passed in, because a caller that passes a
            // node has already consumed it, and reading it again would shift every following
            // field.
            if (bnode == null)
                bnode = ReadBasedNode<BilaterationNodeModel>(br);

            // Two Int32 base references, two doubles and a bool follow the prefix, matching the
            // order in WriteBilaterationNode.
            bnode.Base1 = br.ReadInt32();
            bnode.Base2 = br.ReadInt32();
            bnode.Distance1 = br.ReadDouble();
            bnode.Distance2 = br.ReadDouble();
            bnode.LeftHandSide = br.ReadBoolean();

            return bnode;
        }
        private void WriteBilaterationNode(PdnBinaryWriter bw, BilaterationNodeModel bnode)
        {
            // Prefix first, as ReadBasedNode expects, then the five bilateration fields in the
            // order ReadBilaterationNode reads them.
            WriteBasedNode(bw, bnode);

            bw.Write(bnode.Base1);
            bw.Write(bnode.Base2);
            bw.Write(bnode.Distance1);
            bw.Write(bnode.Distance2);
            bw.Write(bnode.LeftHandSide);
        }

        //================================================
        // FCA 数
        // Node の一部を利用する
        private List<ChainAndOffsetNodeModel> ReadChainAndOffsetNodes(PdnBinaryReader br, int ct)
        {
            // Each pass reads a full chain-and-offset record, including the version-dependent
            // Measure field, so all records in one list follow the same layout.
            var cnodes = new List<ChainAndOffsetNodeModel>();
            while (ct > 0)
            {
                ChainAndOffsetNodeModel cnode = ReadChainAndOffsetNode(br);
                cnodes.Add(cnode);
                --ct;
            }

            return cnodes;
        }
        private void WriteChainAndOffsetNodes(PdnBinaryWriter bw, List<ChainAndOffsetNodeModel> cargs)
        {
            // A null list is written as a zero count with no records.
            cargs = cargs ?? new List<ChainAndOffsetNodeModel>();

            bw.Write(cargs.Count);
            foreach (ChainAndOffsetNodeModel carg in cargs)
                WriteChainAndOffsetNode(bw, carg);
        }
        private ChainAndOffsetNodeModel ReadChainAndOffsetNode(PdnBinaryReader br)
        {
            // The prefix is read into a ChainAndOffsetNodeModel and passed in, so
            // ReadBilaterationNode skips its own prefix read, fills Base1 through LeftHandSide and
            // returns that same object, which is why the cast back succeeds.
            var cnode = (ChainAndOffsetNodeModel)ReadBilaterationNode(br, ReadBasedNode<ChainAndOffsetNodeModel>(br));

            // Measure is present in the stream only from V3035 onward; for older files it keeps
            // the default value of a new model.
            if (br.PdnVersion >= PdnVersion.V3035)
                cnode.Measure = br.ReadDouble();

            return cnode;
        }
        private void WriteChainAndOffsetNode(PdnBinaryWriter bw, ChainAndOffsetNodeModel cnode)
        {
            // Reuses the bilateration writer for the prefix and the shared body, then appends
            // Measure as the trailing double.
            WriteBilaterationNode(bw, cnode);
            bw.Write(cnode.Measure);
        }

        //================================================
        // FNT 数
        private List<NormalNodeModel> ReadNormalNodes(PdnBinaryReader br, int ct)
        {
            // Reads ct normal-node records in stream order; a non-positive ct gives an empty list.
            var nnodes = new List<NormalNodeModel>();
            while (ct > 0)
            {
                NormalNodeModel nnode = ReadNormalNode(br);
                nnodes.Add(nnode);
                --ct;
            }

            return nnodes;
        }
        private void WriteNormalNodes(PdnBinaryWriter bw, List<NormalNodeModel> nnodes)
        {
            nnodes = nnodes ?? new List<NormalNodeModel>();

            bw.Write(nnodes.Count);
            foreach (NormalNodeModel nnode in nnodes)
                WriteNormalNode(bw, nnode);
        }
        private NormalNodeModel ReadNormalNode(PdnBinaryReader br)
        {
            // Prefix first, then three Int32 fields: the two base references and the reference
            // index.
            NormalNodeModel nnode = ReadBasedNode<NormalNodeModel>(br);

            nnode.Base1 = br.ReadInt32();
            nnode.Base2 = br.ReadInt32();
            nnode.Reference = br.ReadInt32();  // 1 Based list index for normal node

            return nnode;
        }
        private void WriteNormalNode(PdnBinaryWriter bw, NormalNodeModel nnode)
        {
            // Writes the prefix and then the three Int32 fields in the order ReadNormalNode reads
            // them.
            WriteBasedNode(bw, nnode);

            bw.Write(nnode.Base1);
            bw.Write(nnode.Base2);
            bw.Write(nnode.Reference);
        }

        //================================================
        // FKT 数
        // Node の一部を利用する
        private void WriteConstructNodes(PdnBinaryWriter bw, List<ConstructNodeModel> ktnodes)
        {
            // A null list becomes an empty one, so only a zero count is written.
            ktnodes = ktnodes ?? new List<ConstructNodeModel>();

            bw.Write(ktnodes.Count);
            foreach (ConstructNodeModel ktnode in ktnodes)
                WriteConstructNode(bw, ktnode);
        }
        private ConstructNodeModel ReadConstructNode(PdnBinaryReader br)
        {
            // The prefix is followed by two construction models back to back; their inner layout
            // is defined by PdnFileWorkerConstructions, not by this class.
            ConstructNodeModel ktnode = ReadBasedNode<ConstructNodeModel>(br);

            // A fresh construction worker is created for each node and given this instance's
            // diagnostics; both models are read through it in order, first ConstructionModel1,
            // then ConstructionModel2.
            var x = new PdnFileWorkerConstructions(_diag);
            ktnode.ConstructionModel1 = x.ReadBaseConstructionModel(br);
            ktnode.ConstructionModel2 = x.ReadBaseConstructionModel(br);

            return ktnode;
        }
        private void WriteConstructNode(PdnBinaryWriter bw, ConstructNodeModel ktnode)
        {
            WriteBasedNode(bw, ktnode);

            // Uses a new construction worker as well, writing the two models in the same order in
            // which ReadConstructNode reads them.
            var w = new PdnFileWorkerConstructions(_diag);
            w.WriteConstructionModel(bw, ktnode.ConstructionModel1);
            w.WriteConstructionModel(bw, ktnode.ConstructionModel2);
        }

        //================================================
        // FET 数
        // Node の一部を利用する
        private List<ExtendNodeModel> ReadExtendNodes(PdnBinaryReader br, int ct)
        {
            // Reads ct extend-node records; a ct of 0 or less returns an empty list.
            var enodes = new List<ExtendNodeModel>();
            while (ct > 0)
            {
                ExtendNodeModel enode = ReadExtendNode(br);
                enodes.Add(enode);
                --ct;
            }

            return enodes;
        }
        private void WriteExtendNodes(PdnBinaryWriter bw, List<ExtendNodeModel> exnodes)
        {
            // A null list is written as a zero count.
            exnodes = exnodes ?? new List<ExtendNodeModel>();

            bw.Write(exnodes.Count);
            foreach (ExtendNodeModel exnode in exnodes)
                WriteExtendNode(bw, exnode);
        }
        private ExtendNodeModel ReadExtendNode(PdnBinaryReader br)
        {
            // After the prefix come two Int32 base references, a double extension and a bool;
            // WriteExtendNode has to emit them in this order.
            ExtendNodeModel exnode = ReadBasedNode<ExtendNodeModel>(br);

            exnode.Base1 = br.ReadInt32();
            exnode.Base2 = br.ReadInt32();
            exnode.Extend = br.ReadDouble();
            exnode.Slope = br.ReadBoolean();

            return exnode;
        }

        //================================================
        // FHT 数
        // Node の一部を利用する
        private void WriteHiddenNodes(PdnBinaryWriter bw, List<HiddenNodeModel> hnodes)
        {
            // A null list is written as a zero count with no records.
            hnodes = hnodes ?? new List<HiddenNodeModel>();

            bw.Write(hnodes.Count);
            foreach (HiddenNodeModel hnode in hnodes)
                WriteHiddenNode(bw, hnode);
        }
        private HiddenNodeModel ReadHiddenNode(PdnBinaryReader br)
        {
            // After the prefix come four Int32 base references, the Extend double, three doubles
            // for the distances between consecutive bases, and finally InstNodeIndex as a trailing
            // Int32.
            HiddenNodeModel hnode = ReadBasedNode<HiddenNodeModel>(br);

            hnode.Base1 = br.ReadInt32();
            hnode.Base2 = br.ReadInt32();
            hnode.Base3 = br.ReadInt32();
            hnode.Base4 = br.ReadInt32();
            hnode.Extend = br.ReadDouble();
            hnode.Distance12 = br.ReadDouble();
            hnode.Distance23 = br.ReadDouble();
            hnode.Distance34 = br.ReadDouble();
            hnode.InstNodeIndex = br.ReadInt32();

            return hnode;
        }
        private void WriteHiddenNode(PdnBinaryWriter bw, HiddenNodeModel hnode)
        {
            // Writes the prefix and then the nine hidden-node fields in exactly the order
            // ReadHiddenNode reads them.
            WriteBasedNode(bw, hnode);
            bw.Write(hnode.Base1);
            bw.Write(hnode.Base2);
            bw.Write(hnode.Base3);
            bw.Write(hnode.Base4);
            bw.Write(hnode.Extend);
            bw.Write(hnode.Distance12);
            bw.Write(hnode.Distance23);
            bw.Write(hnode.Distance34);
            bw.Write(hnode.InstNodeIndex);
        }

        //================================================
        // FRT 数
        private List<FreeNodeModel> ReadFreeNodes(PdnBinaryReader br, int ct)
        {
            // Reads ct free-node records; a non-positive ct leaves the stream untouched.
            var fnodes = new List<FreeNodeModel>();
            while (ct > 0)
            {
                FreeNodeModel fnode = ReadFreeNode(br);
                fnodes.Add(fnode);
                --ct;
            }

            return fnodes;
        }
        private void WriteFreeNodes(PdnBinaryWriter bw, List<FreeNodeModel> fnodes)
        {
            // A null list is written as a zero count.
            fnodes = fnodes ?? new List<FreeNodeModel>();

            bw.Write(fnodes.Count);
            foreach (FreeNodeModel fnode in fnodes)
                WriteFreeNode(bw, fnode);
        }
        private FreeNodeModel ReadFreeNode(PdnBinaryReader br)
        {
            // After the prefix: Flags as an unsigned 32-bit value, two Int32 indices, two XYZ
            // coordinates, a double, and ResectionIndex as the last Int32.
            FreeNodeModel fnode = ReadBasedNode<FreeNodeModel>(br);

            fnode.Flags = br.ReadUInt32();
            fnode.ExtraIndex = br.ReadInt32();
            fnode.PnrIndex = br.ReadInt32();
            fnode.Coordinate = br.ReadCoordinateXyz();
            fnode.PinCoordinate = br.ReadCoordinateXyz();
            fnode.VerRad = br.ReadDouble();
            fnode.ResectionIndex = br.ReadInt32();

            return fnode;
        }

        //================================================
        // FGT 数
        private List<GnssNodeModel> ReadGnssNodes(PdnBinaryReader br, int ct)
        {
            // Reads ct GNSS records, each using the variable-length layout of ReadGnssNode.
            var gnodes = new List<GnssNodeModel>();
            while (ct > 0)
            {
                GnssNodeModel gnode = ReadGnssNode(br);
                gnodes.Add(gnode);
                --ct;
            }

            return gnodes;
        }
        private void WriteGnssNodes(PdnBinaryWriter bw, List<GnssNodeModel> gnodes)
        {
            // A null list is written as a zero count.
            gnodes = gnodes ?? new List<GnssNodeModel>();

            bw.Write(gnodes.Count);
            foreach (GnssNodeModel gnode in gnodes)
                WriteGnssNode(bw, gnode);
        }
        /// <summary>
        /// When gnode is given, its prefix has already been read by the caller and only the GNSS
        /// body is read here; when it is null the prefix is read first.
        /// </summary>
        private GnssNodeModel ReadGnssNode(PdnBinaryReader br, GnssNodeModel gnode = null)
        {
            if (gnode == null)
                gnode = ReadBasedNode<GnssNodeModel>(br);

            // A new GnssRecord always replaces any existing one, so fields that are not read below
            // keep the defaults of a fresh record.
            gnode.GnssRecord = new GnssRecord();
            // ProjectionProcessor is stored as a single byte, while the other enums in this record
            // are stored as Int32.
            gnode.GnssRecord.ProjectionProcessor = (ProjectionProcessor)br.ReadByte();
            // AgeOk is not part of the stream, because WriteGnssNode does not write it, so every
            // record loaded here has it set to true.
            gnode.GnssRecord.AgeOk = true;
            gnode.GnssRecord.AntennaHeight = br.ReadDouble();
            gnode.GnssRecord.AntennaVerticalOffset = br.ReadDouble();
            gnode.GnssRecord.BaseCoordinate = br.ReadCoordinateXyz();
            gnode.GnssRecord.BaseHeight = br.ReadDouble();
            gnode.GnssRecord.BaseId = br.ReadInt32();
            gnode.GnssRecord.BaseNodeIndex = br.ReadInt32();
            gnode.GnssRecord.CollectionMode = (CollectionMode)br.ReadInt32();
            // Datum and Preset use the reader's string encoding, so the record has no fixed size
            // from here on.
            gnode.GnssRecord.Datum = br.ReadString();
            gnode.GnssRecord.FixType = br.ReadInt32();
            gnode.GnssRecord.GeoIdSep = br.ReadDouble();
            gnode.GnssRecord.Hrms = br.ReadDouble();
            gnode.GnssRecord.NewCoordinate = br.ReadCoordinateXyz();
            gnode.GnssRecord.NewObs = br.ReadEarthCoordinateLla();
            gnode.GnssRecord.ObCount = br.ReadInt32();
            gnode.GnssRecord.Preset = br.ReadString();
            gnode.GnssRecord.ProjectionType = (ProjectionType)br.ReadInt32();
            gnode.GnssRecord.Quality = (GpsQuality)br.ReadInt32();
            gnode.GnssRecord.ResId = br.ReadCoordinateXyz();
            gnode.GnssRecord.Rms2D = br.ReadDouble();
            gnode.GnssRecord.Rms3D = br.ReadDouble();
            gnode.GnssRecord.RmsType = br.ReadInt32();
            gnode.GnssRecord.SvsGlosUsed = br.ReadInt32();
            gnode.GnssRecord.SvsUsed = br.ReadInt32();
            // The track record is embedded inline as four doubles and is read before UtcTime.
            gnode.GnssRecord.TrackRecord = ReadTrackRecord(br);
            gnode.GnssRecord.UtcTime = br.ReadDouble();
            gnode.GnssRecord.ValidCoordinate = br.ReadBoolean();
            gnode.GnssRecord.Rms1D = br.ReadDouble();
            gnode.GnssRecord.Wgs84 = br.ReadEarthCoordinateLla();
            gnode.GnssRecord.SdLatitude = br.ReadDouble();
            gnode.GnssRecord.SdLongitude = br.ReadDouble();
            gnode.GnssRecord.SdAltitude = br.ReadDouble();
            gnode.GnssRecord.SdTot = br.ReadDouble();
            gnode.GnssRecord.Pdop = br.ReadDouble();
            gnode.GnssRecord.SensorUse = br.ReadBoolean();

            // The sensor block exists only when SensorUse is true; otherwise the reader goes
            // straight on to the tilt check and the sensor fields keep their defaults.
            if (gnode.GnssRecord.SensorUse)
            {
                gnode.GnssRecord.SensorAddOffset = br.ReadBoolean();
                gnode.GnssRecord.SensorOffset = br.ReadDouble();
                gnode.GnssRecord.SensorUseReference = br.ReadBoolean();
                // SensorReferenceLevel is stored only when SensorUseReference is true, so a sensor
                // block is either two bools and one double, or two bools and two doubles.
                if (gnode.GnssRecord.SensorUseReference)
                    gnode.GnssRecord.SensorReferenceLevel = br.ReadDouble();
            }

            // CollectionMode was read earlier in this record; a tilt block follows only when that
            // mode is Tilt.
            if (gnode.GnssRecord.CollectionMode == CollectionMode.Tilt)
            {
                gnode.GnssRecord.Tilt = ReadTilt(br);
            }

            // The correction mode is read as a raw Int32 and checked before the cast, so a value
            // that is not a defined GpsCorrectionMode member becomes None instead of an undefined
            // enum value.
            int cmode = br.ReadInt32();
            gnode.GnssRecord.CorrectionMode = Enum.IsDefined(typeof(GpsCorrectionMode), cmode)
                                                  ? (GpsCorrectionMode)cmode
                                                  : GpsCorrectionMode.None;

            // Four trailing fields close the record: a double followed by three Int32 indices.
            gnode.GnssRecord.AntLrOffset = br.ReadDouble();
            gnode.GnssRecord.PreviousNodeIndex = br.ReadInt32();
            gnode.GnssRecord.NextNodeIndex = br.ReadInt32();
            gnode.GnssRecord.ObsExtraIndex = br.ReadInt32();

            return gnode;
        }

        private void WriteGnssNode(PdnBinaryWriter bw, GnssNodeModel gnode)
        {
            // The caller must supply a node with a non-null GnssRecord, because its fields are
            // read directly; unlike the list writers, there is no substitute for null here.
            WriteBasedNode(bw, gnode);

            // Cast to byte so that exactly one byte is written, matching ReadByte on the reader
            // side.
            bw.Write((byte)gnode.GnssRecord.ProjectionProcessor);
            bw.Write(gnode.GnssRecord.AntennaHeight);
            bw.Write(gnode.GnssRecord.AntennaVerticalOffset);
            bw.WriteCoordinateXyz(gnode.GnssRecord.BaseCoordinate);
            bw.Write(gnode.GnssRecord.BaseHeight);
            bw.Write(gnode.GnssRecord.BaseId);
            bw.Write(gnode.GnssRecord.BaseNodeIndex);
            bw.Write((int)gnode.GnssRecord.CollectionMode);
            bw.Write(gnode.GnssRecord.Datum);
            bw.Write(gnode.GnssRecord.FixType);
            bw.Write(gnode.GnssRecord.GeoIdSep);
            bw.Write(gnode.GnssRecord.Hrms);
            bw.WriteCoordinateXyz(gnode.GnssRecord.NewCoordinate);
            // The LLA values go through a writer overload, paired with ReadEarthCoordinateLla when
            // reading.
            bw.Write(gnode.GnssRecord.NewObs);
            bw.Write(gnode.GnssRecord.ObCount);
            bw.Write(gnode.GnssRecord.Preset);
            bw.Write((int)gnode.GnssRecord.ProjectionType);
            bw.Write((int)gnode.GnssRecord.Quality);
            bw.WriteCoordinateXyz(gnode.GnssRecord.ResId);
            bw.Write(gnode.GnssRecord.Rms2D);
            bw.Write(gnode.GnssRecord.Rms3D);
            bw.Write(gnode.GnssRecord.RmsType);
            bw.Write(gnode.GnssRecord.SvsGlosUsed);
            bw.Write(gnode.GnssRecord.SvsUsed);
            // WriteTrackRecord substitutes a default record for null, so the four doubles are
            // always written and the layout stays fixed.
            WriteTrackRecord(bw, gnode.GnssRecord.TrackRecord);
            bw.Write(gnode.GnssRecord.UtcTime);
            bw.Write(gnode.GnssRecord.ValidCoordinate);
            bw.Write(gnode.GnssRecord.Rms1D);
            bw.Write(gnode.GnssRecord.Wgs84);
            bw.Write(gnode.GnssRecord.SdLatitude);
            bw.Write(gnode.GnssRecord.SdLongitude);
            bw.Write(gnode.GnssRecord.SdAltitude);
            bw.Write(gnode.GnssRecord.SdTot);
            bw.Write(gnode.GnssRecord.Pdop);

            // The SensorUse flag is written ahead of its block so that the reader knows whether to
            // expect the sensor fields.
            bw.Write(gnode.GnssRecord.SensorUse);
            if (gnode.GnssRecord.SensorUse)
            {
                bw.Write(gnode.GnssRecord.SensorAddOffset);
                bw.Write(gnode.GnssRecord.SensorOffset);
                bw.Write(gnode.GnssRecord.SensorUseReference);
                if (gnode.GnssRecord.SensorUseReference)
                    bw.Write(gnode.GnssRecord.SensorReferenceLevel);
            }

            // CollectionMode was already written above, so the reader can decide on the tilt block
            // before it reaches this point.
            if (gnode.GnssRecord.CollectionMode == CollectionMode.Tilt)
            {
                WriteTilt(bw, gnode.GnssRecord.Tilt);
            }

            // Written as a raw int; on reading, values that are not defined members are mapped to
            // None.
            bw.Write((int)gnode.GnssRecord.CorrectionMode);
            bw.Write(gnode.GnssRecord.AntLrOffset);
            bw.Write(gnode.GnssRecord.PreviousNodeIndex);
            bw.Write(gnode.GnssRecord.NextNodeIndex);
            bw.Write(gnode.GnssRecord.ObsExtraIndex);
        }

        //------------------------------------------------
        // ？    ( サイズ 32 * 1 )
        private TrackRecord ReadTrackRecord(PdnBinaryReader br)
        {
            // Four doubles of 8 bytes each make 32 bytes, matching the size noted above.
            var trecord = new TrackRecord();
            trecord.MagVar = br.ReadDouble();
            trecord.TrackBearing = br.ReadDouble();
            trecord.TrackSpeed = br.ReadDouble();
            trecord.UtcTime = br.ReadDouble();

            return trecord;
        }
        private void WriteTrackRecord(PdnBinaryWriter bw, TrackRecord trecord)
        {
            // A null track record is written as a default one, so the reader still finds 32 bytes
            // here.
            trecord = trecord ?? new TrackRecord();

            bw.Write(trecord.MagVar);
            bw.Write(trecord.TrackBearing);
            bw.Write(trecord.TrackSpeed);
            bw.Write(trecord.UtcTime);
        }
        
        //------------------------------------------------
        private TiltRecord ReadTilt(PdnBinaryReader br)
        {
            // Layout: one LLA coordinate, eight single-precision values of 4 bytes each, then two
            // single bytes.
            var tilt = new TiltRecord();

            tilt.Wgs84Phase = br.ReadEarthCoordinateLla();
            tilt.HorizontalPrecisionPhase = br.ReadSingle(); // Horizontal Precision
            tilt.VerticalPrecisionPhase = br.ReadSingle(); // Vertical Precision
            tilt.Roll = br.ReadSingle();
            tilt.Pitch = br.ReadSingle();
            tilt.Yaw = br.ReadSingle();
            tilt.SRoll = br.ReadSingle();
            tilt.SPitch = br.ReadSingle();
            tilt.SYaw = br.ReadSingle();
            tilt.MagneticDisturbanceDir = br.ReadByte();
            tilt.MagneticDisturbanceStr = br.ReadByte();

            return tilt;
        }
        private void WriteTilt(PdnBinaryWriter bw, TiltRecord tilt)
        {
            // A null tilt is written as a default TiltRecord so the block keeps its size whenever
            // CollectionMode is Tilt.
            tilt = tilt ?? new TiltRecord();

            bw.Write(tilt.Wgs84Phase);
            bw.Write(tilt.HorizontalPrecisionPhase);
            bw.Write(tilt.VerticalPrecisionPhase);
            bw.Write(tilt.Roll);
            bw.Write(tilt.Pitch);
            bw.Write(tilt.Yaw);
            bw.Write(tilt.SRoll);
            bw.Write(tilt.SPitch);
            bw.Write(tilt.SYaw);
            bw.Write(tilt.MagneticDisturbanceDir);
            bw.Write(tilt.MagneticDisturbanceStr);
        }
        //------------------------------------------------

        //================================================
        // FSRT 数

        // FSO
        private ResectionObsModel ReadSrtData(PdnBinaryReader br)
        {
            // Resection observation layout: two XYZ coordinates, then bools, doubles and Int32
            // values in a fixed order shared with WriteSrtData.
            var srtdata = new ResectionObsModel();

            srtdata.C = br.ReadCoordinateXyz();
            srtdata.D = br.ReadCoordinateXyz();
            srtdata.DIgnore = br.ReadBoolean();
            srtdata.Dist = br.ReadDouble();
            srtdata.DxyStatus = br.ReadBoolean();
            srtdata.DzStatus = br.ReadBoolean();
            srtdata.FbOffset = br.ReadDouble();
            srtdata.HzAng = br.ReadDouble();
            srtdata.HzFrozen = br.ReadBoolean();
            srtdata.LevelFrozen = br.ReadBoolean();
            srtdata.LrOffset = br.ReadDouble();
            srtdata.MainIndex = br.ReadInt32();
            srtdata.Nach = br.ReadCoordinateXyz();
            srtdata.ObsExtraIndex = br.ReadInt32();
            srtdata.Staffht = br.ReadDouble();
            srtdata.TargetNumber = br.ReadInt32();
            srtdata.VAng =  br.ReadDouble();
            srtdata.Valid = br.ReadBoolean();

            return srtdata;
        }
        // FSO
        private void WriteSrtData(PdnBinaryWriter bw, ResectionObsModel srtdata)
        {
            // A null observation is written with default values, so the record still has its full
            // length.
            srtdata = srtdata ?? new ResectionObsModel();

            bw.WriteCoordinateXyz(srtdata.C); // X, Y, Z
            bw.WriteCoordinateXyz(srtdata.D); // X, Y, Z
            bw.Write(srtdata.DIgnore);
            bw.Write(srtdata.Dist);
            bw.Write(srtdata.DxyStatus);
            bw.Write(srtdata.DzStatus);
            bw.Write(srtdata.FbOffset);
            bw.Write(srtdata.HzAng);
            bw.Write(srtdata.HzFrozen);
            bw.Write(srtdata.LevelFrozen);
            bw.Write(srtdata.LrOffset);
            bw.Write(srtdata.MainIndex); // Int32
            bw.WriteCoordinateXyz(srtdata.Nach); // X, Y, Z
            bw.Write(srtdata.ObsExtraIndex); // Int32
            bw.Write(srtdata.Staffht);
            bw.Write(srtdata.TargetNumber); // Int32
            bw.Write(srtdata.VAng);
            bw.Write(srtdata.Valid);
        }

        // FSR
        private ResectionHeaderRecord ReadSrtHeader(PdnBinaryReader br)
        {
            // The header begins with a string, so its size depends on AlgName; the remaining
            // fields follow in the order that WriteSrtHeader writes them.
            var srtheader = new ResectionHeaderRecord();

            srtheader.AlgName = br.ReadString();
            srtheader.Coordinate = br.ReadCoordinateXyz();
            srtheader.CoordinateSd = br.ReadCoordinateXyz();
            // The calculation type is stored as an Int32 and cast without a range check.
            srtheader.CalcType = (StationCalcs)br.ReadInt32();
            srtheader.CoordinateValid = br.ReadBoolean();
            srtheader.FreeScale = br.ReadBoolean();
            srtheader.IsPlacement = br.ReadBoolean();
            srtheader.Orientation = br.ReadDouble();
            srtheader.OrientationSd = br.ReadDouble();
            srtheader.ScaleFactor = br.ReadDouble();
            srtheader.ScaleFactorSd = br.ReadDouble();
            srtheader.TheOht = br.ReadDouble();
            srtheader.Version = br.ReadInt32();

            return srtheader;
        }
        /// <summary>
        /// There is no null substitute here, so srtheader must not be null.
        /// </summary>
        private void WriteSrtHeader(PdnBinaryWriter bw, ResectionHeaderRecord srtheader)
        {
            bw.Write(srtheader.AlgName);
            bw.WriteCoordinateXyz(srtheader.Coordinate); // X, Y, Z
            bw.WriteCoordinateXyz(srtheader.CoordinateSd); // X, Y, Z
            bw.Write((int)srtheader.CalcType);
            bw.Write(srtheader.CoordinateValid);
            bw.Write(srtheader.FreeScale);
            bw.Write(srtheader.IsPlacement);
            bw.Write(srtheader.Orientation);
            bw.Write(srtheader.OrientationSd);
            bw.Write(srtheader.ScaleFactor);
            bw.Write(srtheader.ScaleFactorSd);
            bw.Write(srtheader.TheOht);
            bw.Write(srtheader.Version);
        }

        private void WriteSrtNodes(PdnBinaryWriter bw, List<ResectionNodeModel> rnodes)
        {
            // A null list is written as a zero count; each resection node is written by
            // WriteResectionNode.
            rnodes = rnodes ?? new List<ResectionNodeModel>();

            bw.Write(rnodes.Count);
            foreach (ResectionNodeModel rnode in rnodes)
                WriteResectionNode(bw, rnode);
        }

        //================================================
        // FAT 数
        private void WriteTsNodes(PdnBinaryWriter bw, List<TotalStationNodeModel> tsnodes)
        {
            // A null list is written as a zero count.
            tsnodes = tsnodes ?? new List<TotalStationNodeModel>();

            bw.Write(tsnodes.Count);
            foreach (TotalStationNodeModel tsnode in tsnodes)
                WriteTsNode(bw, tsnode);
        }
        private void WriteTsNode(PdnBinaryWriter bw, TotalStationNodeModel tsnode)
        {
            // After the prefix come eight fields, ending with InstNodeIndex; ReadTsNode has to
            // read them in this order.
            WriteBasedNode(bw, tsnode);

            bw.Write(tsnode.D);
            bw.Write(tsnode.Fb);
            bw.Write(tsnode.H);
            bw.Write(tsnode.Lr);
            bw.Write(tsnode.ObexInd);
            bw.Write(tsnode.StaffHt);
            bw.Write(tsnode.V);
            bw.Write(tsnode.InstNodeIndex);
        }

        //================================================
        // FNX 数
        private List<VerifyGnssNodeModel> ReadVerifyGnssNodes(PdnBinaryReader br, int ct)
        {
            // Reads ct verify-GNSS records; a non-positive ct gives an empty list.
            var gxnodes = new List<VerifyGnssNodeModel>();
            while (ct > 0)
            {
                VerifyGnssNodeModel gxnode = ReadVerifyGnssNode(br);
                gxnodes.Add(gxnode);
                --ct;
            }

            return gxnodes;
        }
        private void WriteVerifyGnssNodes(PdnBinaryWriter bw, List<VerifyGnssNodeModel> gxnodes)
        {
            gxnodes = gxnodes ?? new List<VerifyGnssNodeModel>();

            bw.Write(gxnodes.Count);
            foreach (VerifyGnssNodeModel gxnode in gxnodes)
                WriteVerifyGnssNode(bw, gxnode);
        }
        private VerifyGnssNodeModel ReadVerifyGnssNode(PdnBinaryReader br)
        {
            // The prefix is read into a VerifyGnssNodeModel first and passed on, so ReadGnssNode
            // fills only the GNSS body and returns this same object, which makes the cast valid.
            var gxnode = ReadBasedNode<VerifyGnssNodeModel>(br);

            return (VerifyGnssNodeModel)ReadGnssNode(br, gxnode);
        }
        private void WriteVerifyGnssNode(PdnBinaryWriter bw, VerifyGnssNodeModel gxnode)
        {
            // A verify-GNSS node uses exactly the same stream layout as a normal GNSS node.
            WriteGnssNode(bw, gxnode);
        }

        //================================================
        // FTX 数
        private List<VerifyTotalStationNodeModel> ReadVerifyTsNodes(PdnBinaryReader br, int ct)
        {
            // Reads ct verify total-station records; a non-positive ct gives an empty list.
            var txnodes = new List<VerifyTotalStationNodeModel>();
            while (ct > 0)
            {
                VerifyTotalStationNodeModel txnode = ReadVerifyTsNode(br);
                txnodes.Add(txnode);
                --ct;
            }

            return txnodes;
        }
        private void WriteVerifyTsNodes(PdnBinaryWriter bw, List<VerifyTotalStationNodeModel> txnodes)
        {
            // A null list is written as a zero count.
            txnodes = txnodes ?? new List<VerifyTotalStationNodeModel>();

            bw.Write(txnodes.Count);
            foreach (VerifyTotalStationNodeModel txnode in txnodes)
                WriteVerifyTsNode(bw, txnode);
        }
        private VerifyTotalStationNodeModel ReadVerifyTsNode(PdnBinaryReader br)
        {
            // The prefix is read into a VerifyTotalStationNodeModel and handed to ReadTsNode,
            // which reads the total-station body into it.
            var txnode = ReadBasedNode<VerifyTotalStationNodeModel>(br);

            return (VerifyTotalStationNodeModel)ReadTsNode(br, txnode);
        }
        private void WriteVerifyTsNode(PdnBinaryWriter bw, VerifyTotalStationNodeModel txnode)
        {
            // Uses the total-station writer unchanged, so both kinds share one layout.
            WriteTsNode(bw, txnode);
        }

        #region xml

        /// <summary>
        /// Builds a node of the requested type through the new() constraint and fills only the
        /// common prefix; every per-kind reader calls this first, or has it called on its behalf,
        /// before reading its own fields.
        /// </summary>
        private T ReadBasedNode<T>(PdnBinaryReader br) where T : BaseNodeModel, new()
        {
            var node = new T();
            // The prefix order is Int32 index, GUID, then Int64 timestamp; WriteBasedNode has to
            // write the same order.
            node.Index = br.ReadInt32();
            node.Guid = br.ReadGuid();
            node.TimeStamp = br.ReadInt64();

            return node;
        }

        #endregion
    }
}
