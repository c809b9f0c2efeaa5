using UnityEngine.SceneManagement;

namespace RENLAVO
{
    /// <summary>
    /// Scenes as a stack: the root scene at the bottom, scenes pushed on top of it.
    /// </summary>
    public static class DDLoadLevel
    {
        public static void PushScene(string name)
        {
            SceneManager.LoadScene(name, LoadSceneMode.Additive);
        }

        /// <summary>
        /// Unloads the count scenes loaded last, however they were loaded; the root scene stays.
        /// </summary>
        public static void PopScene(int count)
        {
            for (int i = 0; i < count; i++)
            {
                int index = SceneManager.sceneCount - 1 - i;
                if (index <= 0)
                {
                    break;
                }
                SceneManager.UnloadSceneAsync(SceneManager.GetSceneAt(index));
            }
        }

        /// <summary>Unloads every scene and loads name alone.</summary>
        public static void LoadRoot(string name)
        {
            SceneManager.LoadScene(name, LoadSceneMode.Single);
        }
    }
}
