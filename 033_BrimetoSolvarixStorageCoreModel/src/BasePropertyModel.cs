/*
 * Declares an empty public class with no fields, properties or methods.
 */
namespace Brimeto.Solvarix.Storage.Core.Model
{
    using System.Drawing.Design;

    public class BasePropertyModel
    {
    };
}
