// Stand-in for Unity's Playables API, written for this project: plain. The behaviour a script playable
// runs, with the callbacks the graph and the director raise, and the notifications markers send.
namespace UnityEngine.Playables
{
    public struct FrameData { }

    public abstract class PlayableBehaviour
    {
        public virtual void OnGraphStart(Playable playable) { }
        public virtual void OnGraphStop(Playable playable) { }
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }
        public virtual void OnBehaviourPause(Playable playable, FrameData info) { }
        public virtual void OnPlayableDestroy(Playable playable) { }
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }

        internal T Clone<T>() where T : PlayableBehaviour => (T)MemberwiseClone();
    }

    /// <summary>An asset that makes a playable: a clip, a track or a timeline.</summary>
    public abstract class PlayableAsset : ScriptableObject
    {
        public virtual Playable CreatePlayable(PlayableGraph graph, GameObject owner) => default;
    }

    public interface INotification
    {
        PropertyName id { get; }
    }

    public interface INotificationReceiver
    {
        void OnNotify(Playable origin, INotification notification, object context);
    }
}
