/*
 * Records edits to features (escode objects) as compact update snapshots, writes them to a survey
 * stream and replays them onto the matching live feature. The add node, undo, redo and complete
 * items share recorder_feat_updatebase, which handles persistence and replay. They differ only in
 * their item type and label, and the complete type also drops the points. The change current,
 * change gfx and pre-GIS items save only the base header and change nothing on replay.
 * verify_parcel holds one verification result and packs its flag type and accept mode into a
 * single byte when persisted.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
  //******************************************************************************

  public class recorder_feat_updatebase : recorderitem
  {

    public recorder_feat_updatebase(recorderitemtype rectype , object theData , int indexVal ) :  base (  rectype , theData , indexVal )
    {

    }

    /// <summary>
    /// base(sr) reads the common header first, then the snapshot is read, mirroring the order
    /// SaveItem writes them in. The item type is not read from the stream here, so each subclass
    /// must pass its own.
    /// </summary>
    public recorder_feat_updatebase(recorderitemtype rectype, surveyreader sr) :base (sr)
    {
      itemtype = rectype;
      compact_escodeupdate tu = sr.ReadCompactEscodeUpdate();
      thedata = tu;
    }

    //******************************************************************************

    public override void SaveItem(surveywriter sw )
    {

      // The base header must precede the snapshot so the reading constructor finds the fields in
      // the same order.
      base.SaveItem(sw);

      compact_escodeupdate tu = (compact_escodeupdate)thedata;
      sw.WriteCompactEscodeUpdate( tu );
    }

    //******************************************************************************

    public override bool Replay(ISolvarix pm, store st)
    {
      // With no snapshot nothing is applied and no diagnostic is written, but the result is still
      // false.
      if (thedata != null)
      {
        compact_escodeupdate tu = (compact_escodeupdate)thedata;

        // Finds the right feature and replays its state
        foreach (escode c in pm.EscodeWorker.Escodes)
        {
          // The loop does not stop at the first match, so every feature with this UniqueID gets
          // the snapshot; if none matches, nothing changes.
          if (c.UniqueID == tu.uniqueID)
          {
            // Flagholder packs eight booleans, from bit 0 (1) usepolymix up to bit 7 (128)
            // extend_close. For example, 5 = 1 | 4 sets usepolymix and Valid and clears the other
            // six.
            c.usepolymix = (tu.Flagholder & 1) != 0;
            c.Started = (tu.Flagholder & 2) != 0;
            c.Valid = (tu.Flagholder & 4) != 0;
            c.CloseOnEnd = (tu.Flagholder & 8) != 0;
            c.InFreehand = (tu.Flagholder & 16) != 0;
            c.AllowRedo = (tu.Flagholder & 32) != 0;
            c.extend_isend = (tu.Flagholder & 64) != 0;
            c.extend_close = (tu.Flagholder & 128) != 0;

            c.RemainingNodes = tu.remainingnodes;

            c.PreviousGFXindex = tu.previousgfxindex;
            c.RedoGFXindex = tu.redogfxindex;
            c.UndoIndex = tu.undoindex;

            c.extend_gfx = tu.extend_gfx;
            c.extend_node = tu.extend_node;

            c.Mem_PointsPlaced = tu.MemPointsPlaced;

            c.CurrentGraphic = tu.currentgraphic;
            c.CurrentPointCode = tu.currentPointCode;

            // The list is emptied before copying so the feature ends up exactly matching the
            // snapshot instead of gaining duplicate points on each replay.
            c.ThePointsList.Clear();

            // For a complete item the feature keeps an empty point list, and the snapshot's own
            // points are cleared too. Anything that later saves or replays this same item
            // therefore sees no points.
            if (itemtype!=recorderitemtype.feat_complete)
            foreach (escodepoint g in tu.points)
              c.ThePointsList.Add(g);
            else
              tu.points.Clear();

            c.TheHistoryList.Clear();

            // History is copied for every item type, including complete.
            foreach (escodeURrecord g in tu.history)
              c.TheHistoryList.Add(g);

          }
        }

        // Description resolves to the subclass label, such as "FeatUndo [3]".
        if (Constants.ReplayDiag)
          tempdiag("**" + Description + " --HANDLED--");
      }

      // Returns false whether or not a feature was found.
      return(false);

    }
  }

  // Add node at the end

  public class recorder_feat_addnode : recorder_feat_updatebase
  {

    public recorder_feat_addnode(object theData , int indexVal ) : base(  recorderitemtype.feat_addnode , theData , indexVal )
    {

    }

    public recorder_feat_addnode(surveyreader sr) : base(recorderitemtype.feat_addnode, sr)
    {
      itemtype = recorderitemtype.feat_addnode;
    }

    public override string Description
    {
        // The label combines the item kind with indexval and is used in replay diagnostics.
        get { return ("FeatAddNode [" + indexval.ToString() + "]"); }
    }
  }

  // Undo last node - things might have changed up to this point.

  public class recorder_feat_undo : recorder_feat_updatebase
  {
    public recorder_feat_undo (object theData , int indexVal ) : base(  recorderitemtype.feat_undo , theData , indexVal )
    {

    }

    public recorder_feat_undo(surveyreader sr) : base(recorderitemtype.feat_undo, sr)
    {
      itemtype = recorderitemtype.feat_undo;
    }

    public override string Description
    {
      get { return ("FeatUndo [" + indexval.ToString() + "]"); }
    }

  }

  // Redo last node - things might have changed up to this point

  public class recorder_feat_redo : recorder_feat_updatebase
  {
    public recorder_feat_redo(object theData , int indexVal ) : base(  recorderitemtype.feat_redo , theData , indexVal )
    {

    }

    public recorder_feat_redo(surveyreader sr) : base(recorderitemtype.feat_redo, sr)
    {
      itemtype = recorderitemtype.feat_redo;
    }

    public override string Description
    {
      get { return ("FeatRedo [" + indexval.ToString() + "]"); }
    }

  }

  // Run complete on a feature

  public class recorder_feat_complete : recorder_feat_updatebase
  {
    public recorder_feat_complete(object theData , int indexVal ) : base(  recorderitemtype.feat_complete , theData , indexVal )
    {

    }

    public recorder_feat_complete(surveyreader sr) : base(recorderitemtype.feat_complete, sr)
    {
      itemtype = recorderitemtype.feat_complete;
    }

    public override string Description
    {
      get { return ("FeatComplete [" + indexval.ToString() + "]"); }
    }
  }

  // Change the currency of the feature

  public class recorder_feat_changecurrent : recorderitem
  {

    /// <summary>
    /// These items carry nothing beyond the base record, and the store argument is not kept.
    /// </summary>
    public recorder_feat_changecurrent(object theData , int indexVal , store st) :  base (  recorderitemtype.feat_changecurrent , theData , indexVal )
    {

    }

    public recorder_feat_changecurrent(surveyreader sr) : base( sr )
    {
    }

    public override string Description
    {
      get { return ("FeatChangeCurrent [" + indexval.ToString() + "]"); }
    }

    public override void SaveItem(surveywriter sw )
    {
      base.SaveItem(sw);
    }

    /// <summary>
    /// Replay leaves the feature state untouched and only emits a diagnostic when ReplayDiag is on.
    /// </summary>
    public override bool Replay(ISolvarix pm, store st)
    {
      bool ret;

      if (Constants.ReplayDiag)
        tempdiag("**recorder_feat_changecurrent --HANDLED--");

      ret = false;

      return(ret);


    }
  }

  // Change the gfx of the feature

  public class recorder_feat_changegfx : recorderitem
  {
    /// <summary>
    /// Like the change current item, this holds no payload of its own beyond the base record.
    /// </summary>
    public recorder_feat_changegfx(object theData, int indexVal, store st) : base(recorderitemtype.feat_changegfx, theData, indexVal)
    {

    }

    public recorder_feat_changegfx(surveyreader sr) : base(sr)
    {
    }

    public override string Description
    {
      get { return ("FeatChangeGFX [" + indexval.ToString() + "]"); }
    }

    public override void SaveItem(surveywriter sw)
    {
      base.SaveItem(sw);
    }

    public override bool Replay(ISolvarix pm, store st)
    {
      bool ret;

      if (Constants.ReplayDiag)
        tempdiag("**recorder_feat_changegfx --HANDLED--");

      ret = false;

      return (ret);

    }

  }

  // Whats the GIS state on start?

  public class recorder_feat_pregis : recorderitem
  {

    /// <summary>
    /// Persists only the base record, and replay only logs.
    /// </summary>
    public recorder_feat_pregis(object theData, int indexVal, store st) : base(recorderitemtype.feat_pregis, theData, indexVal)
    {

    }

    public recorder_feat_pregis(surveyreader sr) : base(sr)
    {
    }

    public override string Description
    {
      get { return ("FeatPreGIS [" + indexval.ToString() + "]"); }
    }

    public override void SaveItem(surveywriter sw)
    {
      base.SaveItem(sw);
    }

    public override bool Replay(ISolvarix pm, store st)
    {
      bool ret;

      if (Constants.ReplayDiag)
        tempdiag("**recorder_feat_pregis --HANDLED--");

      ret = false;

      return (ret);

    }

  }


  /// <summary>
  /// One verification outcome for a setout node. When used is false, only that flag is persisted
  /// and the other fields keep their defaults.
  /// </summary>
  public class verify_parcel
  {
    private bool _used;
    private int _setoutnode;
    public compact_coord setoutc;
    private VerifyType _flagtype;
    private VerifyAcceptMode _acceptmode;

    public bool used
    {
      get 
      { return _used; }
      set
      { _used = value; }
    }

    public int setoutnode
    {
      get 
      { return _setoutnode; }
      set
      { _setoutnode = value; }
    }

    public VerifyType flagtype
    {
      get 
      { return _flagtype; }
      set
      { _flagtype = value; }
    }

    public VerifyAcceptMode acceptmode
    {
      get 
      { return _acceptmode; }
      set
      { _acceptmode = value; }
    }

    /// <summary>
    /// The default marks the parcel unused with node -1, and setoutc stays null until assigned.
    /// </summary>
    public verify_parcel( )
    {
      used = false;
      setoutnode = -1;
      flagtype = VerifyType.Missing;
      acceptmode = VerifyAcceptMode.Unused;
    }

    public verify_parcel(int SetoutNode, VerifyType FlagType , VerifyAcceptMode AcceptMode, coord setcoord)
    {
      used = true;
      acceptmode = AcceptMode;
      setoutnode = SetoutNode;
      flagtype = FlagType;

      // The coordinate is stored in compact form through compact_coord's constructor.
      setoutc = new compact_coord(setcoord);
    }

    /// <summary>
    /// Fields are read in the order Write emits them: used, then node, coord and descriptor byte
    /// only when used is true.
    /// </summary>
    public verify_parcel(surveyreader sr )
    {
      byte pp;
      used = sr.ReadBoolean();

      if (used == true)
      {
        setoutnode = sr.ReadInteger();
        setoutc = sr.ReadCompactCoord();
        pp = sr.ReadByte();
        unpackdescriptor(pp);
      }

    }

    public bool Write(surveywriter sw )
    {
      sw.Write( used );

      if (used == true)
      {
        sw.Write(setoutnode);

        // A null coordinate is replaced by a default compact_coord, so the reader always finds a
        // coordinate after the node. This also assigns it on the object itself.
        if (setoutc == null)
          setoutc = new compact_coord();

        sw.WriteCompactCoord( setoutc );

        byte pp;

        pp = packdescriptor();
        sw.Write(pp);
      }

      return (true);
    }

    /// <summary>
    /// The low nibble holds the flag type code (0 to 4 or 8 to 12), and bits 4 to 6 hold the accept
    /// mode (0, 16, 32, 48 or 64). For example, Doubled with AutoSet gives 9 | 32 = 41. A value not
    /// listed contributes 0.
    /// </summary>
    private byte packdescriptor( )
    {
      byte rv = 0;

      switch(flagtype)
      {
        case VerifyType.Missing:
          rv |= ((0));
          break;

        case VerifyType.DifferenceOfCoord:
          rv |= ((1));
          break;

        case VerifyType.DifferenceOfDirection:
          rv |= ((2));
          break;

        case VerifyType.Obstruction:
          rv |= ((3));
          break;

        case VerifyType.MissingUser:
          rv |= ((4));
          break;

        case VerifyType.Extra:
          rv |= ((8));
          break;

        case VerifyType.Doubled:
          rv |= ((9));
          break;

        case VerifyType.InCorrectOrder:
          rv |= ((10));
          break;

        case VerifyType.First:
          rv |= ((11));
          break;

        case VerifyType.InCorrectOrientation:
          rv |= ((12));
          break;

      }

      switch( acceptmode)
      {
        case VerifyAcceptMode.Unused:
          rv |= ((0));
          break;

        case VerifyAcceptMode.Normal:
          rv |= ((16));
          break;

        case VerifyAcceptMode.AutoSet:
          rv |= ((32));
          break;

        case VerifyAcceptMode.AutoSetWithValidate:
          rv |= ((48));
          break;

        case VerifyAcceptMode.AutoAccept:
          rv |= ((64));
          break;

      }

      return (rv);
   }

    /// <summary>
    /// This reverses packdescriptor. For 41, the low nibble is 9 (Doubled) and the masked high part
    /// is 32 (AutoSet).
    /// </summary>
    private void unpackdescriptor( byte descriptor )
    {
      // lo nibble
      byte lonib = (byte)(descriptor & 0x0F);

      // hi nibble
      byte hinib = (byte)(descriptor & 0x70);

      // Low nibble values without a case (5 to 7 and 13 to 15) fall back to Missing.
      switch( lonib )
      {
        case 0: flagtype = VerifyType.Missing;
                break;

        case 1: flagtype = VerifyType.DifferenceOfCoord;
                break;

        case 2: flagtype = VerifyType.DifferenceOfDirection;
                break;

        case 3: flagtype = VerifyType.Obstruction;
                break;

        case 4: flagtype = VerifyType.MissingUser;
                break;

        case 8: flagtype = VerifyType.Extra;
                break;

        case 9: flagtype = VerifyType.Doubled;
                break;

        case 10: flagtype = VerifyType.InCorrectOrder;
                 break;

        case 11: flagtype = VerifyType.First;
                 break;

        case 12: flagtype = VerifyType.InCorrectOrientation;
                 break;

        default: flagtype = VerifyType.Missing;
                break;
      }

      // The 0x70 mask ignores bit 7, so 80, 96 and 112 fall to the default of Unused.
      switch( hinib )
      {
        case 0   : acceptmode =  VerifyAcceptMode.Unused;
                   break;

        case 16  : acceptmode = VerifyAcceptMode.Normal;
                   break;

        case 32  : acceptmode = VerifyAcceptMode.AutoSet ;
                   break;

        case 48  : acceptmode = VerifyAcceptMode.AutoSetWithValidate;
                   break;

        case 64  : acceptmode =  VerifyAcceptMode.AutoAccept;
                   break;

        default  : acceptmode =  VerifyAcceptMode.Unused;
                    break;
     }
    }
  }
}
