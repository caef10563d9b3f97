// The start: a short host that plays the engine's part. It points the save folder at a folder of its
// own, runs the initialize-on-load methods, creates the game's manager in the first scene, asks it
// for the first scene, steps frames for a while and prints the log.
using System;
using System.IO;
using Eltato.ApplicationManager;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    public static class Program
    {
        public static int Main()
        {
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "Eltato.Example");
            SceneManager.sceneLoaded += (scene, mode) => Debug.Log($"Scene loaded: {scene.name} ({mode})");

            EngineLoop.RunInitializeOnLoadMethods(typeof(GameManager).Assembly);

            var manager = new GameObject(nameof(GameManager)).AddComponent<GameManager>();
            Debug.Log($"Game manager started in scene '{manager.gameObject.scene.name}'");

            GameManager.RequestLoadScene(GameScene.MainMenu);
            EngineLoop.Run(2f, 1f / 60f);

            Debug.Log($"After {Time.frameCount} frames ({Time.time:F2} s) the active scene is " +
                      $"'{SceneManager.GetActiveScene().name}' and the game manager is " +
                      (manager != null ? "alive" : "gone"));
            Application.Quit();
            return 0;
        }
    }
}
