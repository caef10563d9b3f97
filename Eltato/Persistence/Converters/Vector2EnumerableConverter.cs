using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Eltato.Persistence.Converters
{
    /// <summary>
    /// Writes a collection of vectors as a list of <see cref="Vector2Data"/> and reads it back as a
    /// list of vectors.
    /// </summary>
    public class Vector2EnumerableConverter : JsonConverter<IEnumerable<Vector2>>
    {
        public override void WriteJson(JsonWriter writer, IEnumerable<Vector2> value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value?.Select(v => new Vector2Data(v.x, v.y)));
        }

        public override IEnumerable<Vector2> ReadJson(JsonReader reader, Type objectType, IEnumerable<Vector2> existingValue,
            bool hasExistingValue, JsonSerializer serializer)
        {
            return serializer.Deserialize<List<Vector2Data>>(reader)?.Select(d => new Vector2(d.x, d.y)).ToList();
        }
    }
}
