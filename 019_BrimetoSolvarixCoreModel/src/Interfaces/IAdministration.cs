/*
 * Contract for testing whether a project, given as a model or a file name, needs repair; each
 * member returns a RepairTestResult and the repair name.
 */
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IAdministration
    {
        RepairTestResult TestIfRepairIsRequired(
          SolvarixProjectModel solvarixProjectModel,
          out string repairName,
          bool withUi);

        RepairTestResult TestIfRepairNeeded(string filename, ref string repairname, bool withUI);
    }
}
