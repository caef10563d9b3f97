using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Eltato.Tests
{
    /// <summary>
    /// Base of the tests: each test starts on a fresh engine, with no objects, scenes or time.
    /// </summary>
    public abstract class EngineTest
    {
        protected EngineTest()
        {
            EngineLoop.Reset();
        }
    }
}
