using System;
using System.IO;
using Eltato.Persistence;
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

        /// <summary>An item asset made in code, known by its name as the catalogue's are.</summary>
        protected static T Item<T>(string name) where T : ScriptableObject
        {
            var item = ScriptableObject.CreateInstance<T>();
            item.name = name;
            return item;
        }
    }

    /// <summary>
    /// Base of the tests that save: each starts on a fresh save folder and a new game's empty slot.
    /// </summary>
    public abstract class SaveFolderTest : EngineTest, IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "EltatoTests-" + Guid.NewGuid());

        protected SaveFolderTest()
        {
            Directory.CreateDirectory(folder);
            Application.persistentDataPath = folder;
            PersistenceManager.NewSlot();
        }

        public virtual void Dispose()
        {
            Directory.Delete(folder, true);
        }
    }
}
