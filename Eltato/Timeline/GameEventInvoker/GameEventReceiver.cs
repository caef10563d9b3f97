/*
 * Receives Timeline notifications on the bound object and invokes the GameEvent held by each
 * GameEventMarker.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace Eltato.Timeline.GameEventInvoker
{
    public class GameEventReceiver : MonoBehaviour, INotificationReceiver
    {
        public void OnNotify(Playable origin, INotification notification, object context)
        {
            // Notifications of any other type are ignored.
            if (!(notification is GameEventMarker marker))
                return;

            marker.Event.Invoke();
        }
    }
}
