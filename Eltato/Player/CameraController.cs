/*
 * Moves and switches the player's Cinemachine cameras; a player component calls Init, then Update
 * and the switch methods, and Destroy at the end. Camera input events pick a target local offset
 * for cameraTarget, either its starting offset or that offset shifted on y by the look-down
 * distance, and Update eases the target toward it. Both cameras share the confiner shape sent by a
 * static PlayerReference event, and only one camera GameObject is active at a time.
 */
using Cinemachine;
using Eltato.Inputs;
using Eltato.Data;
using Eltato.Player.References;
using UnityEngine;
using System;

namespace Eltato.Player {

    [Serializable]
    public class CameraController {

        [SerializeField] private CinemachineConfiner2D defaultCamera = default;
        [SerializeField] private CinemachineConfiner2D ropeCamera = default;
        [SerializeField] private Transform cameraTarget = default;
        
        private CameraInputs cameraInputs = default;

        private Vector3 nextPosition = default;
        private Vector3 cameraStartPosition = default;
        
        private bool moving = default;

        private GameObject currentGamera = default;

        public Transform CameraTarget => cameraTarget;
        private PlayerVisualSettings Settings => GameSettings.Player.Visual;

        public void Init() {
            
            currentGamera = defaultCamera.gameObject;

            // Unparenting both cameras keeps them from being carried along with the player's
            // transform hierarchy.
            defaultCamera.transform.SetParent(null);
            ropeCamera.transform.SetParent(null);

            cameraInputs = new CameraInputs(true);
            cameraInputs.OnMoveCamera += OnMoveCamera;

            // Captured once here, so every OnMoveCamera target starts from this offset and
            // repeated events never add up.
            cameraStartPosition = cameraTarget.localPosition;

            PlayerReference.OnUpdateConfiner += OnUpdateConfiner;

        }

        public void Destroy() {

            cameraInputs.Dispose();
            // The confiner event is static, so it must be removed here or it would keep calling
            // this instance after the player is gone.
            PlayerReference.OnUpdateConfiner -= OnUpdateConfiner;

        }

        public void Update() {
            
            if (moving) {

                // Lerps by a fixed fraction per call: with speed 5 and fixedDeltaTime 0.02 the
                // target covers 10% of the remaining gap each call, and a product of 1 or more
                // jumps straight to nextPosition.
                cameraTarget.localPosition = Vector3.Lerp(cameraTarget.localPosition, nextPosition, Settings.DownViewCameraSpeed * Time.fixedDeltaTime);

                // Snapping once within 0.01 units ends the approach, which would otherwise never
                // finish, and stops the easing.
                if (Vector3.Distance(cameraTarget.localPosition, nextPosition) < 0.01f) {

                    cameraTarget.localPosition = nextPosition;
                    moving = false;

                }

            }

        }

        public void SwitchRopeCamera() {

            SwitchCamera(ropeCamera.gameObject);

        }

        public void SwitchDefaultCamera() {

            SwitchCamera(defaultCamera.gameObject);

        }

        private void OnMoveCamera(bool moveDown) {

            moving = true;

            nextPosition = cameraStartPosition;

            if (moveDown) {

                nextPosition.y += Settings.DownViewDistance;

            }

        }

        private void OnUpdateConfiner(Collider2D bounds) {

            defaultCamera.m_BoundingShape2D = bounds;
            ropeCamera.m_BoundingShape2D = bounds;

        }

        /// <summary>
        /// Needs Init to have set currentGamera; switching to the camera that is already active
        /// turns it off and back on.
        /// </summary>
        private void SwitchCamera(GameObject newCamera) {

            currentGamera.SetActive(false);

            currentGamera = newCamera;

            currentGamera.SetActive(true);

        }

    }

}
