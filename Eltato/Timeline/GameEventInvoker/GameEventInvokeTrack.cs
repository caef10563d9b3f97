/*
 * Defines a Timeline marker track that binds to a GameEventReceiver, and markers on it that hold a
 * GameEvent and are sent by Timeline as notifications.
 */
using System.ComponentModel;
using Eltato.Shared;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.GameEventInvoker
{
    [TrackColor(0f, 0.8f, 0.2f)]
    [TrackBindingType(typeof(GameEventReceiver))]
    [DisplayName("Eltato/Game Event Invoker")]
    public class GameEventEmitterTrack : MarkerTrack
    {
    }

    public class GameEventMarker : Marker, INotification
    {
        /// <summary>
        /// Left at its default value; the receiver picks out these markers by type, not by id.
        /// </summary>
        public PropertyName id { get; } = new PropertyName();
        [SerializeField] private GameEvent gameEvent = null;

        public GameEvent Event => gameEvent;
    }
}
