/*
 * Carries one check entry: four integers, a VerifyType flag, an include flag, a node index and a
 * VerifyAcceptMode. All are auto-properties that hold their type defaults until set.
 */
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Verify
{
    public class VerifyCheckRecordModel
    {
        public int A1 { get; set; }

        public int A2 { get; set; }

        public int B { get; set; }

        public int C { get; set; }

        public VerifyType FlagType { get; set; }

        public bool Include { get; set; }

        public int NodeIndex { get; set; }

        public VerifyAcceptMode Mode { get; set; }
    }
}
