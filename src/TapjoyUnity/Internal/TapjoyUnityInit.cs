/*
 * Installs the Android API binding once and connects Unity's SceneManager events and queries to
 * UnityDependency. Each Scene is converted into a SceneCompat snapshot on the way through.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using TapjoyUnity.Internal.UnityCompat;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace TapjoyUnity.Internal
{
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        /// <summary>
        /// Static, so later instances in other scenes skip the setup, and the scene handlers are
        /// never subscribed twice.
        /// </summary>
        private static bool initialized;

        [SuppressMessage("Performance", "HAA0502:Explicit new reference type allocation", Justification = "Required for instantiation")]
        [SuppressMessage("Usage", "HAA0603:Delegate allocation from a method group", Justification = "Required for method usage")]
        void Awake()
        {
            if (!initialized)
            {
                // Initialize before Tapjoy has any chance of attempting to use the API
                initialized = true;

                ApiBindingAndroid.Install();

                // Each lambda wraps the scene at the moment the event fires. The sceneLoaded
                // lambda passes LoadSceneMode as its int value, so Single arrives as 0 and
                // Additive as 1.
                UnityEngine.SceneManagement.SceneManager.activeSceneChanged += (oldScene, newScene) => UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene));
                UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode);
                UnityEngine.SceneManagement.SceneManager.sceneUnloaded += (scene) => UnityDependency.OnSceneUnloaded(Wrap(scene));
                UnityDependency.sceneCount = () => UnityEngine.SceneManagement.SceneManager.sceneCount;
                UnityDependency.GetActiveScene = () => Wrap(UnityEngine.SceneManagement.SceneManager.GetActiveScene());
                UnityDependency.GetSceneAt = (index) => Wrap(UnityEngine.SceneManagement.SceneManager.GetSceneAt(index));
                UnityDependency.ToJson = JsonUtility.ToJson;
            }
        }

        /// <summary>
        /// Copies validity, build index, name and path out of the Scene as they are when this is
        /// called.
        /// </summary>
        static SceneCompat Wrap(Scene scene)
        {
            return new SceneCompat(scene, scene.IsValid(), scene.buildIndex, scene.name, scene.path);
        }
    }
}
