// Stand-in for Unity's ResourceManagement API, written for this project: where an addressable
// asset stands (its address is its primary key).
using System;

namespace UnityEngine.ResourceManagement.ResourceLocations
{
    public interface IResourceLocation
    {
        string PrimaryKey { get; }
        string InternalId { get; }
        Type ResourceType { get; }
    }

    internal sealed class ResourceLocation : IResourceLocation
    {
        public ResourceLocation(string address, Type type)
        {
            PrimaryKey = address;
            InternalId = address;
            ResourceType = type;
        }

        public string PrimaryKey { get; }
        public string InternalId { get; }
        public Type ResourceType { get; }
        public override string ToString() => PrimaryKey;
    }
}
