/*
 * Serializes projection properties to and from the PDN binary stream, and skips the older SDN-form
 * record. ReadProjectionProperty and WriteProjectionProperty mirror each other. A leading boolean
 * selects the Solvarix variant, which holds one name string, or the Tgl variant, which holds a
 * unit flag, an optional unit byte, four names and a length-prefixed block. Both variants end with
 * the reduction type as an Int32. The SDN pair does not round-trip model data: the reader only
 * advances past the fields that exist for the file's version and always yields null, while the
 * writer emits a fixed Solvarix-shaped record whatever its argument holds.
 */
using System;
using Num = global::System.Int32;
using Brimeto.Solvarix.Storage.Core.Model.Projection;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
  public class PdnFileWorkerProjectionProperty
  {
    public ProjectionPropertyModel ReadProjectionProperty(PdnBinaryReader readStream)
    {
      // The first boolean picks the concrete type: true means a Solvarix model whose
      // PreselectedProjection is read immediately, and false means a Tgl model whose fields
      // follow.
      ProjectionPropertyModel projectionPropertyModel = readStream.ReadBoolean() ? (ProjectionPropertyModel) new SolvarixProjectionPropertyModel() { PreselectedProjection = readStream.ReadString() } : (ProjectionPropertyModel) new TglProjectionPropertyModel();
      if (projectionPropertyModel.GetType() == typeof (TglProjectionPropertyModel))
      {
        TglProjectionPropertyModel tglProjectionPropertyModel = projectionPropertyModel as TglProjectionPropertyModel;
        // A true flag sets both unit types to METRES. From Pdn400p2 a unit byte follows, and only
        // FootGB or FEET replace the Tgl unit, so any other stored value leaves METRES. A false
        // flag leaves the units as the new model has them.
        if (readStream.ReadBoolean())
        {
          tglProjectionPropertyModel.BaseDistanceUnitType = DistUnitType.METRES;
          tglProjectionPropertyModel.TglDistanceUnitType = DistUnitType.METRES;
          if (readStream.PdnVersion >= PdnVersion.Pdn400p2)
          {
            DistUnitType distUnitType = (DistUnitType) readStream.ReadByte();
            if (distUnitType == DistUnitType.FootGB || distUnitType == DistUnitType.FEET)
              tglProjectionPropertyModel.TglDistanceUnitType = distUnitType;
          }
        }
        tglProjectionPropertyModel.SystemSelected = readStream.ReadString();
        tglProjectionPropertyModel.ZoneSelected = readStream.ReadString();
        tglProjectionPropertyModel.DatumSelected = readStream.ReadString();
        tglProjectionPropertyModel.GeoidSelected = readStream.ReadString();
        tglProjectionPropertyModel.BrimetoSettings = readStream.ReadDataWithStartingLength();
      }
      // Read for both variants, after any variant-specific fields.
      projectionPropertyModel.ProjectionReductionType = (ProjectionReductionType) readStream.ReadInt32();
      return projectionPropertyModel;
    }

    public void WriteProjectionProperty(
      PdnBinaryWriter writeStream,
      ProjectionPropertyModel projectionProperty)
    {
      // A null model is written as a new Tgl model, so a complete record is still produced.
      if (projectionProperty == null)
        projectionProperty = (ProjectionPropertyModel) new TglProjectionPropertyModel();
      SolvarixProjectionPropertyModel projectionPropertyModel1 = projectionProperty as SolvarixProjectionPropertyModel;
      if (projectionPropertyModel1 != null)
      {
        writeStream.Write(true);
        writeStream.Write(projectionPropertyModel1.PreselectedProjection);
      }
      else
      {
        TglProjectionPropertyModel projectionPropertyModel2 = projectionProperty as TglProjectionPropertyModel;
        // Only the Solvarix and Tgl subclasses have a layout here; any other subtype throws.
        if (projectionPropertyModel2 == null)
          throw new NotSupportedException();
        writeStream.Write(false);
        // The unit flag is always written as true and is followed by the unit byte.
        writeStream.Write(true);
        writeStream.Write((byte) projectionPropertyModel2.TglDistanceUnitType);
        writeStream.Write(projectionPropertyModel2.SystemSelected);
        writeStream.Write(projectionPropertyModel2.ZoneSelected);
        writeStream.Write(projectionPropertyModel2.DatumSelected);
        writeStream.Write(projectionPropertyModel2.GeoidSelected);
        writeStream.WriteDataWithStartingLength(projectionPropertyModel2.BrimetoSettings);
      }
      writeStream.Write((Num) projectionProperty.ProjectionReductionType);
    }

    public ProjectionPropertyModel ReadSdnProjectionProperty(PdnBinaryReader readStream)
    {
      if (readStream.PdnVersion < PdnVersion.Pdn500)
        return (ProjectionPropertyModel) null;
      if (readStream.ReadBoolean())
      {
        readStream.ReadString();
      }
      else
      {
        // Short-circuit order decides what is consumed: the flag boolean is read only from
        // Pdn500p2, and the unit byte only when that flag is true and the Pdn400p2 check also
        // passes.
        if (readStream.PdnVersion >= PdnVersion.Pdn500p2 && readStream.ReadBoolean() && readStream.PdnVersion >= PdnVersion.Pdn400p2)
          readStream.ReadByte();
        if (readStream.PdnVersion >= PdnVersion.Pdn500p1p3)
        {
          readStream.ReadString();
          readStream.ReadString();
          readStream.ReadString();
          readStream.ReadString();
        }
        readStream.ReadDataWithStartingLength();
      }
      // Files older than Pdn500p1p5 carry no reduction type, so reading stops before the Int32.
      if (readStream.PdnVersion < PdnVersion.Pdn500p1p5)
        return (ProjectionPropertyModel) null;
      readStream.ReadInt32();
      return (ProjectionPropertyModel) null;
    }

    public void WriteSdnProjectionProperty(
      PdnBinaryWriter writeStream,
      ProjectionPropertyModel projectionProperty)
    {
      // The projectionProperty argument is not used; the record is always the Solvarix branch with
      // an empty name and the default reduction type.
      writeStream.Write(true);
      writeStream.Write("");
      writeStream.Write((Num) default (ProjectionReductionType));
    }
  }
}
