/*
 * Keeps a bounding box as two compact_coord corners, min and max. A new box starts inverted, with
 * min x and y at HUGEVAL and max x and y at -HUGEVAL, so the first update call with any point
 * moves both corners onto that point. Later updates widen each axis on its own. isvalidrect tells
 * whether x and y have left that starting range, and centrepoint only computes a midpoint once
 * they have.
 */
using Brimeto.Solvarix.Mathematics;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
  /*=============================================================================== 

DESCRIPTION: The compact_coord-based extent and intersection determination record.

===============================================================================*/
  //*******  S E T  B E G I N  *******

  public class ccboxrec {
  
  /// <summary>
  /// Each instance creates its own corner objects, and every method changes them in place.
  /// </summary>
  public compact_coord mincoord = new compact_coord(); 
  public compact_coord maxcoord = new compact_coord(); 
  
  public ccboxrec()
  {
    SetToHugeInvalid();
  }
  

   /// <summary>
   /// Any startas value without its own case falls to default and gets the same all-zero box as
   /// zeroed.
   /// </summary>
   public ccboxrec(rboxrecstart startas)
   {
   switch (startas) 
   {
     case rboxrecstart.invalidhuge: mincoord.x = Mathematics.Constants.HUGEVAL; mincoord.y = Mathematics.Constants.HUGEVAL; 
                                   mincoord.z = 0.0F; mincoord.type = 0; 
                                   maxcoord.x = -Mathematics.Constants.HUGEVAL; maxcoord.y = -Mathematics.Constants.HUGEVAL; 
                                   maxcoord.z = 0.0F; maxcoord.type = 0; 
                                   break;
                         
     case rboxrecstart.zeroed: mincoord.x = 0.0; mincoord.y = 0.0; 
                              mincoord.z = 0.0F; mincoord.type = 0;
                              maxcoord.x = 0.0; maxcoord.y = 0.0; 
                              maxcoord.z = 0.0F; maxcoord.type = 0; 
     							break;
     							
     // nominal2k gives x and y from 0 to 2000 with z at zero, and nominal20 does the same up to
     // 20.
     case rboxrecstart.nominal2k: mincoord.x = 0.0; mincoord.y = 0.0; 
                             mincoord.z = 0.0F; mincoord.type = 0;
                             maxcoord.x = 2000.0; maxcoord.y = 2000.0; 
                             maxcoord.z = 0.0F; maxcoord.type = 0; 
     							break;
     							
     case rboxrecstart.nominal20: mincoord.x = 0.0; mincoord.y = 0.0; 
                              mincoord.z = 0F; mincoord.type = 0;
                              maxcoord.x = 20.0; maxcoord.y = 20.0; 
                              maxcoord.z = 0.0F; maxcoord.type = 0; 
     							break;
     							
     default: mincoord.x = 0.0; mincoord.y = 0.0; 
     
     
              mincoord.z = 0.0F; mincoord.type = 0;
              maxcoord.x = 0.0; maxcoord.y = 0.0; 
              maxcoord.z = 0.0F; maxcoord.type = 0; 
     							
     							break;
     							
   
   }
   }


  
  /// <summary>
  /// Copies each component rather than the corner objects, so later changes to cc do not reach this
  /// box.
  /// </summary>
  public ccboxrec(ccboxrec cc)
  {
    mincoord.x = cc.mincoord.x;
    mincoord.y = cc.mincoord.y;
    mincoord.z = cc.mincoord.z;
    mincoord.type = cc.mincoord.type;

    maxcoord.x = cc.maxcoord.x;
    maxcoord.y = cc.maxcoord.y;
    maxcoord.z = cc.maxcoord.z;
    maxcoord.type = cc.maxcoord.type;
  }


  /// <summary>
  /// Maps left and bottom to the min corner and right and top to the max corner; z and type start
  /// at zero.
  /// </summary>
  public ccboxrec(dboxrec dbox)
  {
    mincoord.x = dbox.left;
    mincoord.y = dbox.bottom;
    mincoord.z = 0.0F;
    mincoord.type = 0;
    maxcoord.x = dbox.right;
    maxcoord.y = dbox.top;
    maxcoord.z = 0.0F;
    maxcoord.type = 0;
  }

  /// <summary>
  /// z is narrowed to float and type is reset to 0; setmax below does the same.
  /// </summary>
  public void setmin(double x, double y, double z)
  {
    mincoord.x = x;
    mincoord.y = y;
    mincoord.z = (float)z;
    mincoord.type = 0;
  }

  public void setmax(double x, double y, double z)
  {
    maxcoord.x =  x;
    maxcoord.y =  y;
    maxcoord.z =  (float)z;
    maxcoord.type = 0;
  }

  /// <summary>
  /// Moves only x and y outward by d on every side. For example, 0..20 with d = 1 becomes -1..21,
  /// and a negative d shrinks the box.
  /// </summary>
  public void enlargeby(double d)
  {
    mincoord.x -= d;
    mincoord.y -=  d;
    maxcoord.x +=  d;
    maxcoord.y +=  d;
  }

  
  /// <summary>
  /// Looks only at x and y, for a corner at or beyond ±HUGEVAL; it does not check that min is below
  /// max.
  /// </summary>
  public bool isvalidrect()
  {
    if ((mincoord.x >= Mathematics.Constants.HUGEVAL) ||
      (mincoord.x <= -Mathematics.Constants.HUGEVAL) ||
      (maxcoord.x >= Mathematics.Constants.HUGEVAL) ||
      (maxcoord.x <= -Mathematics.Constants.HUGEVAL) ||
      (mincoord.y >= Mathematics.Constants.HUGEVAL) ||
      (mincoord.y <= -Mathematics.Constants.HUGEVAL) ||
      (maxcoord.y >= Mathematics.Constants.HUGEVAL) ||
      (maxcoord.y <= -Mathematics.Constants.HUGEVAL))
      return false ;
    else
      return true ;
  }

  /// <summary>
  /// z starts at 0 in an inverted box, so the z range found here always includes 0. Points with z
  /// of 3 and 5 give a z range of 0..5.
  /// </summary>
  public void update(compact_coord cc)
  {
    if (cc.x < mincoord.x) 
      mincoord.x = cc.x;

    if (cc.y < mincoord.y) 
      mincoord.y = cc.y;

    if (cc.z < mincoord.z) 
      mincoord.z = cc.z;
      

    if (cc.x > maxcoord.x) 
      maxcoord.x = cc.x;

    if (cc.y > maxcoord.y) 
      maxcoord.y = cc.y;

    if (cc.z > maxcoord.z) 
      maxcoord.z = cc.z;
  }


  /// <summary>
  /// Same widening as the compact_coord overload, with z narrowed to float.
  /// </summary>
  public void update(coord cc)
  {
    if(cc.x < mincoord.x) 
      mincoord.x = cc.x;

    if(cc.y < mincoord.y) 
      mincoord.y = cc.y;

    if(cc.z < mincoord.z) 
      mincoord.z = (float)cc.z;
      

    if(cc.x > maxcoord.x) 
      maxcoord.x = cc.x;

    if(cc.y > maxcoord.y) 
      maxcoord.y = cc.y;

    if(cc.z > maxcoord.z) 
      maxcoord.z = (float)cc.z;
  }

  /// <summary>
  /// Midpoint per axis. For a box from 0..20, x gives 10. An invalid box returns an unset coord.
  /// </summary>
  public coord centrepoint()
  {
    coord centre = new coord();

    if (isvalidrect())
    {
        centre.x = 0.5 * (mincoord.x + maxcoord.x);
        centre.y = 0.5 * (mincoord.y + maxcoord.y);
        centre.z = 0.5 * (mincoord.z + maxcoord.z);
    }

    return centre ;
  }

  /// <summary>
  /// Gives the same inverted state as the invalidhuge case, ready for a fresh run of update calls.
  /// </summary>
  public void SetToHugeInvalid()
  {
    mincoord.x = Mathematics.Constants.HUGEVAL;
    mincoord.y = Mathematics.Constants.HUGEVAL;
    mincoord.z = 0.0f;
    mincoord.type = 0;

    maxcoord.x = -Mathematics.Constants.HUGEVAL;
    maxcoord.y = -Mathematics.Constants.HUGEVAL;
    maxcoord.z = 0.0f;
    maxcoord.type = 0;
  }
    /// <summary>
    /// Prints both corners with three decimals and comma separators.
    /// </summary>
    public override string ToString()
    {
        return
            "min:" + mincoord.ToShortString("F3", ",") +
            " max:" + maxcoord.ToShortString("F3", ",");
    }
}

   //*******  S E T  E N D  *******
            }
