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
        ChildTo = 4,
        ParentTo = 5,
        _0__1 = 6,
        _0__n = 7,
        _1__1 = 8,
        _1__n = 9,
    }
}
