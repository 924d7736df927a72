namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The cardinality of a GIS relationship. Members are the names the code reads; where it reads one
    /// under several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum RelationshipType
    {
        OneToOne = 0,
        OneToMany = 1,
        ManyToOne = 2,
        ManyToMany = 3,
        // The template's multiplicities ("0..1" ...) as the selection page reads them: the upper bound is how many
        // related records are picked (OneTo single, ManyTo several), a lower bound of 1 needs at least one (..ToOne).
        _0__1 = OneToMany,
        _0__n = ManyToMany,
        _1__1 = OneToOne,
        _1__n = ManyToOne,
        // The STDM schema's child-to (one parent) and parent-to (several children) relations.
        ChildTo = _0__1,
        ParentTo = _0__n,
    }
}
