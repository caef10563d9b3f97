/*
 * Checks that GetComponent finds an IntReference by its generic base BindReference<int>, but not
 * by that base closed over string.
 */
using Eltato.NodeCanvas.Bind;
using UnityEngine;
using Xunit;

namespace Eltato.Tests
{
    public class NodeCanvasBindTests : EngineTest
    {
        [Fact]
        public void ValueMarkerIsFoundByItsValueType()
        {
            var holder = new GameObject("Holder");
            var marker = holder.AddComponent<IntReference>();

            Assert.Same(marker, holder.GetComponent<BindReference<int>>());
            Assert.Null(holder.GetComponent<BindReference<string>>());
        }
    }
}
