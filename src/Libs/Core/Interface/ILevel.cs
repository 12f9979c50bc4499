/*
 * Level contract: Create, optionally resuming, then Update, Dispose and a sceneLoaded-shaped
 * callback.
 */
using UnityEngine.SceneManagement;

namespace Assets.Libs.Core.Interface
{
    public interface ILevel
    {
        string levelName { get; set; }
        bool IsResume { get; set; }
        void Create(bool isResumeIn = false);
        void Update();
        void Dispose();
        void OnSceneLoaded(Scene scene, LoadSceneMode mode);
    }
}
