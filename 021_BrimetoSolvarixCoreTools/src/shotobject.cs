/*
 * Pairs a position index with a shot count, which starts at 1 for the shot that created it.
 */
using System;

using static System.Math;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Core.Model.Interfaces;

namespace Brimeto.Solvarix.Core.Tools
{
    public class shotobject
    {
        public int pos;
        public int shots;
        public shotobject(int ps)
        {
            this.pos = ps;
            this.shots = 1;
        }
    }
}
