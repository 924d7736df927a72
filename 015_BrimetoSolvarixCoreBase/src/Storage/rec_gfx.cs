/*
 * Holds one graphic feature in a compact form that can be written to and read from a survey
 * stream: its bounds, layer, line and area style, status and the nodes it uses. A record is filled
 * either from a live graphics object, with each node's coordinate looked up in the application
 * store, or by ReadCommonData from a reader. internalWrite, reached through the virtual
 * WriteAllData, writes the same fields in the same order. The graphic type byte is not part of
 * that block, so the reading constructor takes it as an argument. When REAdiag1 is set,
 * diagnostics trace each step.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Storage.Core.Helper;

namespace Brimeto.Solvarix.Core.Base.Storage
{
  public class rec_gfx
  {
    private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diag;
    /// <summary>
    /// This is the plain feature type until a constructor sets the type from its input.
    /// </summary>
    public byte id = graphicconv.ToByte(Brimeto.Solvarix.Storage.Core.Types.GraphicType.thegraphicfeature);
    public short layerindex;
    public string layername = "";
    public short lineStyleIndex;
    public short areaStyleIndex;
    public compact_coord boundmin = new compact_coord();
    public compact_coord boundmax = new compact_coord();
    public byte status = GraphicsstatusHelper.ToByte(Brimeto.Solvarix.Storage.Core.Types.GraphicsStatusModes.GraphicUnspec);
    /// <summary>
    /// Each entry pairs a node index with its coordinate, and the order is kept through write and
    /// read.
    /// </summary>
    public List<compact_gfxnoderef> nodes = new List<compact_gfxnoderef>(1);

    public rec_gfx()
    {
      this.diag = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
    }

    public rec_gfx(Brimeto.Solvarix.Storage.Core.Types.GraphicType gfxID, surveyreader sr)
    {
      this.diag = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
      this.ReadCommonData(sr);
      // The type comes from gfxID after the common block is read, because that block does not
      // carry it.
      this.id = graphicconv.ToByte(gfxID);
    }

    public rec_gfx(Brimeto.Solvarix.Core.Model.Storage.graphics thegfx, string layname)
    {
      this.diag = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
      this.boundmin.CopyFrom(thegfx.bound.mincoord);
      this.boundmax.CopyFrom(thegfx.bound.maxcoord);
      // A polymix graphic runs UpdateNodes first, so the copy below sees its node list after that
      // update.
      if (thegfx.id == Brimeto.Solvarix.Storage.Core.Types.GraphicType.thegraphicpolymix)
        ((graphicspolymix) thegfx).UpdateNodes();
      this.id = graphicconv.ToByte(thegfx.id);
      this.layername = layname;
      // Layer and style indexes are narrowed to short to fit the record's fields.
      this.layerindex = (short) thegfx.LayerIndex;
      this.lineStyleIndex = (short) thegfx.LineStyleIndex;
      this.areaStyleIndex = (short) thegfx.AreaStyleIndex;
      this.status = GraphicsstatusHelper.ToByte(thegfx.status);
      foreach (int node in thegfx.nodes)
      {
        // Negative node indexes are skipped, so the stored count can be lower than the count in
        // thegfx.nodes. For example, nodes {4, -1, 9} store two entries.
        if (node >= 0)
        {
          // Coordinates come from the store of the global Model instance, not from a store passed
          // in.
          coord coord = Model.Model.Instance.ApplicationManager.iSolvarix.Store.coordAtIndex(node);
          this.nodes.Add(new compact_gfxnoderef(node, new compact_coord(coord)));
        }
      }
    }

    public Brimeto.Solvarix.Storage.Core.Types.GraphicType MyType => graphicconv.ToGraphic(this.id);

    /// <summary>
    /// The field order here must match ReadCommonData exactly: bounds, layer index, layer name,
    /// line style, area style, status, node count, then each node.
    /// </summary>
    private void internalWrite(surveywriter ps)
    {
      surveywriter surveywriter = ps;
      compact_coord compactCoord1 = this.boundmin;
      surveywriter.WriteCompactCoord(compactCoord1);
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMWRITE[1]:compactcoord");
      ps.WriteCompactCoord(this.boundmax);
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMWRITE[2]:compactcoord");
      ps.Write(this.layerindex);
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMWRITE[3]:" + this.layerindex.ToString());
      ps.Write(this.layername);
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMWRITE[4]:" + this.layername);
      ps.Write(this.lineStyleIndex);
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMWRITE[5]:" + this.lineStyleIndex.ToString());
      ps.Write(this.areaStyleIndex);
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMWRITE[6]:" + this.areaStyleIndex.ToString());
      ps.Write(this.status);
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMWRITE[7]:" + this.status.ToString());
      // The count is written as an int ahead of the nodes, so the reader knows how many entries
      // follow.
      int count = this.nodes.Count;
      ps.Write(count);
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMWRITE[8]:" + count.ToString());
      // Node trace labels are numbered from 7 upward, so two nodes are labelled [7] and [8]. The
      // reading side counts the same way.
      int writeStep = 7;
      foreach (compact_gfxnoderef node in this.nodes)
      {
        node.Write(ps);
        if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
          this.diag.tpdiagwriteClocked("COMWRITE[" + writeStep.ToString() + "]:node");
        ++writeStep;
      }
    }

    /// <summary>
    /// Nodes read here are appended to the existing list; they do not replace it.
    /// </summary>
    protected void ReadCommonData(surveyreader sr)
    {
      this.boundmin = sr.ReadCompactCoord();
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMREAD[1]:compactcoord");
      this.boundmax = sr.ReadCompactCoord();
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMREAD[2]:compactcoord");
      this.layerindex = sr.ReadShort();
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMREAD[3]:" + this.layerindex.ToString());
      this.layername = sr.ReadString();
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMREAD[4]:" + this.layername);
      this.lineStyleIndex = sr.ReadShort();
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMREAD[5]:" + this.lineStyleIndex.ToString());
      this.areaStyleIndex = sr.ReadShort();
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMREAD[6]:" + this.areaStyleIndex.ToString());
      this.status = sr.ReadByte();
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMREAD[7]:" + this.status.ToString());
      // A count of zero or less means the node loop never runs.
      int nodeCount = sr.ReadInteger();
      if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
        this.diag.tpdiagwriteClocked("COMREAD[8]:" + nodeCount.ToString());
      int readStep = 7;
      int index = 0;
      while (index < nodeCount)
      {
        this.nodes.Add(new compact_gfxnoderef(sr));
        if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
          this.diag.tpdiagwriteClocked("COMREAD[" + readStep.ToString() + "]:node");
        ++readStep;
        ++index;
      }
    }

    /// <summary>
    /// Only the common block is written here. The type byte in id is not written.
    /// </summary>
    public virtual void WriteAllData(surveywriter sw) => this.internalWrite(sw);
  }
}
