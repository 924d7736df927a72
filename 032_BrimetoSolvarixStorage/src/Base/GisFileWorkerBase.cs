/*
 * Appends five fixed system fields to a GIS definition's element list so that files handled by
 * derived workers carry the same hidden, read-only columns. Each field's SourceIndex is the list
 * count before it is added, which is the position it takes in the list.
 */
namespace Brimeto.Solvarix.Storage.Base;

using Brimeto.Solvarix.Storage.Core.Model.Gis;

public class GisFileWorkerBase
{
    /// <summary>
    /// Appends after any existing elements and does not check for names already present, so a
    /// second call adds a second set. For example, with 3 elements already in the list, SolvaRix_Id
    /// gets SourceIndex 3, SolvaRix_Graphics_Id 4 and so on up to SolvaRix_Deleted at 7.
    /// </summary>
    protected void AddStandardFields(
        Brimeto.Solvarix.Storage.Core.Model.Gis.GisDefinitionModel gisDefModel)
    {
        // Only this first field is auto-incrementing and typed int. The other four are typed
        // string.
        var field = new GisDefinitionElementModel
        {
            Name = "SolvaRix_Id",
            ReadOnly = true,
            AutoIncrement = true,
            DoNotDisplay = true,
            SystemType = typeof(int),
            SourceIndex = gisDefModel.DefinitionElementModelList.Count,
        };
        gisDefModel.DefinitionElementModelList.Add(field);

        field = new GisDefinitionElementModel
        {
            Name = "SolvaRix_Graphics_Id",
            ReadOnly = true,
            DoNotDisplay = true,
            SystemType = typeof(string),
            SourceIndex = gisDefModel.DefinitionElementModelList.Count,
        };
        gisDefModel.DefinitionElementModelList.Add(field);

        field = new GisDefinitionElementModel
        {
            Name = "SolvaRix_Guid",
            ReadOnly = true,
            DoNotDisplay = true,
            SystemType = typeof(string),
            SourceIndex = gisDefModel.DefinitionElementModelList.Count,
        };
        gisDefModel.DefinitionElementModelList.Add(field);

        field = new GisDefinitionElementModel
        {
            Name = "SolvaRix_ETag",
            ReadOnly = true,
            DoNotDisplay = true,
            SystemType = typeof(string),
            SourceIndex = gisDefModel.DefinitionElementModelList.Count,
        };
        gisDefModel.DefinitionElementModelList.Add(field);

        field = new GisDefinitionElementModel
        {
            Name = "SolvaRix_Deleted",
            ReadOnly = true,
            DoNotDisplay = true,
            SystemType = typeof(string),
            SourceIndex = gisDefModel.DefinitionElementModelList.Count,
        };
        gisDefModel.DefinitionElementModelList.Add(field);
    }
}
