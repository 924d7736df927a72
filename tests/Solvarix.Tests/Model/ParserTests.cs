using System;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Xunit;

namespace Solvarix.Tests.Model
{
    public class ParserTests
    {
        [Fact]
        public void StoredNodesBecomeLegacyNodesAndComeBackAsTheirOwnKind()
        {
            // A chain-and-offset model derives from the bilateration model: the legacy node keeps its
            // measure and is read back as a chain-and-offset model, not as a plain bilateration.
            var guid = Guid.NewGuid();
            var stored = new ChainAndOffsetNodeModel { Index = 7, Guid = guid, Base1 = 2, Base2 = 3, Distance1 = 12.5, Distance2 = 4.25, LeftHandSide = true, Measure = 1.75 };

            chainnode legacy = Parser.Parse(stored);
            Assert.Equal(7, legacy.common_index);
            Assert.Equal(1.75, legacy.measure);

            var back = Assert.IsType<ChainAndOffsetNodeModel>(Parser.Parse((basenode)legacy));
            Assert.Equal(guid, back.Guid);
            Assert.Equal((2, 3, 12.5, 4.25, true, 1.75), (back.Base1, back.Base2, back.Distance1, back.Distance2, back.LeftHandSide, back.Measure));

            var bilat = Parser.Parse((basenode)Parser.Parse(new BilaterationNodeModel { Index = 8, Base1 = 1, Base2 = 2, Distance1 = 3, Distance2 = 4 }));
            Assert.IsType<BilaterationNodeModel>(bilat);
        }
    }
}
