/*
 * Builds filter trees: And and Or clauses nest child clauses, and FilterCondition leaves compare a
 * Field against a dynamic Operand.
 */
using System.Diagnostics.CodeAnalysis;

namespace FenraLor.Features.API
{
  public abstract class Clause { }
  [SuppressMessage("Usage", "CA2227:Collection properties should be read only")]
  public class AndClause : Clause
  {
    public Clause[] And { get; set; }
  }
  [SuppressMessage("Usage", "CA2227:Collection properties should be read only")]
  public class OrClause : Clause
  {
    public Clause[] Or { get; set; }
  }
  public class FilterCondition : Clause
  {
    public FilterConditionOperator Operator { get; set; }
    public string Field { get; set; }
    public dynamic Operand { get; set; }
    /// <summary>
    /// True only for OVERLAPS, CONTAINED_IN and NOTCONTAINED_IN, the operators this code treats as
    /// PostGIS spatial terms.
    /// </summary>
    public bool IsPostgisSpatialTerm() => this.Operator == FilterConditionOperator.OVERLAPS ||
	    this.Operator == FilterConditionOperator.CONTAINED_IN ||
	    this.Operator == FilterConditionOperator.NOTCONTAINED_IN;
  }
}
