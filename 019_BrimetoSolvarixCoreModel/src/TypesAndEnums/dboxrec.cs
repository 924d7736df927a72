/*
 * An axis-aligned bounding box of doubles that grows to enclose points and other boxes. Call
 * SetToHugeInvalid first so the first Update sets every edge, then feed it coordinates. Each
 * Update only widens edges and never shrinks them.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
  public struct dboxrec
  {
    public double left;
    public double bottom;
    public double right;
    public double top;

    /// <summary>
    /// Arguments come in the order left, bottom, right, top, even though the fields are assigned in
    /// a different order.
    /// </summary>
    public dboxrec(double l, double b, double r, double t)
    {
      left = l;
      right = r;
      top = t;
      bottom = b;
    }

    /// <summary>
    /// Enclosing both corners, mincoord and maxcoord, encloses the whole other box.
    /// </summary>
    public void Update(rboxrec rbox)
    {
      this.Update(rbox.mincoord);
      this.Update(rbox.maxcoord);
    }

    public void Update(dboxrec dbox)
    {
      this.Update(dbox.left, dbox.bottom);
      this.Update(dbox.right, dbox.top);
    }

    /// <summary>
    /// Each edge is tested on its own, so one point can move two edges, for example when x is below
    /// left and y is above top.
    /// </summary>
    public void Update(double x, double y)
    {
      if (x < left)
        this.left = x;
      if (x > right)
        this.right = x;
      if (y < bottom)
        this.bottom = y;
      if (y > top)
        this.top = y;
    }

    public void Update(coord c)
    {
      if (c.x < left)
        this.left = c.x;
      if (c.x > right)
        this.right = c.x;
      if (c.y < bottom)
        this.bottom = c.y;
      if (c.y > top)
        this.top = c.y;
    }

    public void Update(compact_coord cc)
    {
      if (cc.x < left)
        this.left = cc.x;
      if (cc.x > right)
        this.right = cc.x;
      if (cc.y < bottom)
        this.bottom = cc.y;
      if (cc.y > top)
        this.top = cc.y;
    }

    /// <summary>
    /// Inverts the extremes, so right stays below left until an update. After Update(3, 5) the box
    /// is the single point (3, 5), because 3 is less than double.MaxValue and greater than
    /// double.MinValue.
    /// </summary>
    public void SetToHugeInvalid()
    {
      this.left = double.MaxValue;
      this.right = double.MinValue;
      this.top = double.MinValue;
      this.bottom = double.MaxValue;
    }
  }
}
