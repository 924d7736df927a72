namespace Brimeto.Solvarix.Storage.Core.Model.Block
{
    /// <summary>
    /// The base of the optional blocks stored after the project data (section views, DTM set,
    /// transformation, GIS field selection). Each block kind is a subclass.
    /// </summary>
    public abstract class BaseBlockModel
    {
    }
}
