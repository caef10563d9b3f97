/*
 * Moves the bound Transform along the Bezier curves of the active clip, splitting each clip's
 * duration evenly across its curves. On the first processed frame it records the body's local
 * position and rotation. The editor restores that pose when the graph stops or when the playhead
 * sits before the first clip. Between clips, in the editor only, the body is placed at the end of
 * the latest clip that has already started. The track must set Clips before frames are processed,
 * and its entries line up with the mixer's inputs by index.
 */
using Eltato.Paths;
using Eltato.Shared.ExtensionMethods;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace Eltato.Timeline.FollowPath
{
    public class FollowPathMixer : PlayableBehaviour
    {
        /// <summary>
        /// Set by the track when the mixer is created; index i describes input i, and the first
        /// entry is used as the earliest clip.
        /// </summary>
        public List<TimelineClip> Clips { get; set; }

        bool behaviourStarted = false;
        /// <summary>
        /// Set back to true on each editor play so that a fresh default pose is captured; in play
        /// mode it is true only for this mixer's first frame.
        /// </summary>
        bool isFirstFrame = true;
        Transform body = null;
        Vector3 defaultLocalPosition;
        Quaternion defaultLocalRotation;

        public override void OnBehaviourPlay(Playable playable, FrameData info)
        {
            behaviourStarted = true;
            if (!Application.isPlaying)
            {
                isFirstFrame = true;
            }
        }

        public override void OnGraphStop(Playable playable)
        {
            // The captured pose is restored only in the editor, only after play began, and only
            // once a body was recorded, so scrubbing does not leave the object moved.
            if (!Application.isPlaying && body != null && behaviourStarted)
            {
                ResetTransform(body);
            }
            behaviourStarted = false;
        }

        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            Transform movedBody = playerData as Transform;
            if (movedBody == null)
                return;

            if (isFirstFrame)
            {
                OnFirstFrameProcessed(movedBody);
                isFirstFrame = false;
            }

            MoveBody(playable, movedBody);
        }

        private void OnFirstFrameProcessed(Transform movedBody)
        {
            defaultLocalPosition = movedBody.localPosition;
            defaultLocalRotation = movedBody.localRotation;
            body = movedBody;
        }

        private void MoveBody(Playable playable, Transform movedBody)
        {
            int currentInput = playable.GetCurrentInputIndex();

            // A value of -1 is treated as no active clip, which hands off to the gap handling.
            if (currentInput > -1)
            {
                MoveBodyInCurrentPath(playable, movedBody, currentInput);
            }
            else
            {
                VerifySpacesBetweenClips(playable, movedBody);
            }
        }

        private static void MoveBodyInCurrentPath(Playable playable, Transform movedBody, int currentInput)
        {
            ScriptPlayable<FollowPathBehaviour> current = (ScriptPlayable<FollowPathBehaviour>)playable.GetInput(currentInput);
            FollowPathBehaviour followPath = current.GetBehaviour();

            if (!followPath.HasPath)
                return;

            float localTime = (float)current.GetTime();
            // Each curve gets an equal share of the clip: a 6 s clip with 3 curves gives size 2,
            // so local time 4.5 gives index 2 and ratio 0.25.
            float size = (float)current.GetDuration() / followPath.Curves.Count;

            int index = Mathf.FloorToInt(localTime / size);
            // At local time equal to the duration the division gives Count, so the clamp keeps the
            // last curve; in the example above, time 6 gives index 2 and ratio 1.
            index = Mathf.Clamp(index, 0, followPath.Curves.Count - 1);

            float ratio = (localTime - index * size) / size;
            BezierCurve bezier = followPath.Curves[index];

            // Curve points are local to the path object and are converted to world space here.
            Vector3 newPoint = followPath.ReferenceBody.TransformPoint(bezier.GetTransitionPoint(ratio));
            if (followPath.RotateZ)
            {
                // Aiming the right axis along this frame's step turns the body toward its travel
                // direction, which needs the old position and so must come before the position is
                // written.
                movedBody.right = (newPoint - movedBody.position);
            }
            movedBody.position = newPoint;
        }

        private void VerifySpacesBetweenClips(Playable playable, Transform movedBody)
        {
            if (Application.isPlaying)       // <- Only in Editor
                return;

            int inputCount = playable.GetInputCount();
            float playheadTime = (float)playable.GetTime();

            // Before the first clip starts, the body goes back to the pose captured on the first
            // frame.
            if (Clips.Count > 0 && Clips[0].start > playheadTime)
            {
                ResetTransform(movedBody);
                return;
            }

            for (int i = 0; i < inputCount; i++)
            {
                ScriptPlayable<FollowPathBehaviour> track = (ScriptPlayable<FollowPathBehaviour>)playable.GetInput(i);
                FollowPathBehaviour followPath = track.GetBehaviour();

                if (!followPath.HasPath)
                    continue;

                // The loop stops at the first clip that has not started, so the last assignment
                // wins: the end of the latest clip already passed.
                if (Clips[i].start >= playheadTime)
                    break;

                List<BezierCurve> refCurves = followPath.Curves;
                BezierCurve trackLastBezier = refCurves[refCurves.Count - 1];

                // Ratio 1 gives the final point of the clip's last curve.
                Vector3 trackLastEndPoint = followPath.ReferenceBody.TransformPoint(trackLastBezier.GetTransitionPoint(1));

                movedBody.position = trackLastEndPoint;
            }
        }

        private void ResetTransform(Transform movedBody)
        {
            movedBody.localPosition = defaultLocalPosition;
            movedBody.localRotation = defaultLocalRotation;
        }
    }
}
