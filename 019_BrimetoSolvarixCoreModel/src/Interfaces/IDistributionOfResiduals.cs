/*
 * Contract that collects positions with residuals through Add, exposes the Identical and Residuals
 * lists, computes a coord for a point with Calculate, and can be Reset.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IDistributionOfResiduals
    {
        ResidualDistributionType ResidualDistributionMode { get; set; }

        int NumIdentical { get; }

        List<coord> Identical { get; }

        List<coord> Residuals { get; }

        void Reset();

        int Add(coord position, coord resid);

        coord Calculate(coord point);
    }
}
