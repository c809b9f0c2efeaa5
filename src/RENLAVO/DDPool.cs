using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RENLAVO
{
    /// <summary>
    /// Pools by asset name: sounds play on pooled AudioSources, effects and objects are pooled
    /// instances in the caller's scene. One music source plays the background track while music
    /// is enabled; the setting is kept in PlayerPrefs (on by default).
    /// </summary>
    public static class DDPool
    {
        const string MusicEnabledKey = "DDPool_MusicEnabled";

        static GameObject root;
        static AudioSource music;
        static readonly List<AudioSource> sounds = new List<AudioSource>();
        static readonly Dictionary<string, List<GameObject>> objects = new Dictionary<string, List<GameObject>>();

        /// <summary>The pool's own object, kept across scene loads; made again if it is gone.</summary>
        static void PrepareRoot()
        {
            if (root == null)
            {
                root = new GameObject("DDPool");
                Object.DontDestroyOnLoad(root);
                music = root.AddComponent<AudioSource>();
                sounds.Clear();
            }
        }

        public static bool GetMusicEnabled()
        {
            return PlayerPrefs.GetInt(MusicEnabledKey, 1) == 1;
        }

        public static void SetMusicEnabled(bool enabled)
        {
            PlayerPrefs.SetInt(MusicEnabledKey, enabled ? 1 : 0);
            PlayerPrefs.Save();
            if (!enabled)
            {
                StopMusic();
            }
        }

        /// <summary>
        /// Plays the track on the music source when music is enabled. The same track that is
        /// already playing goes on unless restart is set.
        /// </summary>
        public static void PlayMusic(string name, bool loop, bool restart = false)
        {
            if (!GetMusicEnabled())
            {
                return;
            }
            PrepareRoot();
            if (!restart && music.isPlaying && music.clip != null && music.clip.name == name)
            {
                return;
            }
            music.clip = DDResourcesDD.Load<AudioClip>(name);
            music.loop = loop;
            music.Play();
        }

        public static void StopMusic()
        {
            if (root != null)
            {
                music.Stop();
            }
        }

        /// <summary>The music source, for what shows the music that plays.</summary>
        public static AudioSource GetMusicSource()
        {
            return root != null ? music : null;
        }

        /// <summary>Plays the sound on a free pooled AudioSource and returns that source.</summary>
        public static AudioSource SpawnAS(string name)
        {
            PrepareRoot();
            AudioSource source = sounds.Find(s => s != null && !s.isPlaying);
            if (source == null)
            {
                GameObject go = new GameObject("DDPool_Sound");
                go.transform.SetParent(root.transform);
                source = go.AddComponent<AudioSource>();
                sounds.Add(source);
            }
            source.clip = DDResourcesDD.Load<AudioClip>(name);
            source.loop = false;
            source.volume = 1f;
            source.Play();
            return source;
        }

        /// <summary>A pooled instance of the effect, active and playing, in the given scene.</summary>
        public static ParticleSystem SpawnPS(Scene scene, string name)
        {
            ParticleSystem ps = SpawnGO(scene, name).GetComponent<ParticleSystem>();
            ps.Play();
            return ps;
        }

        /// <summary>
        /// A pooled instance of the asset, active, in the given scene. An instance is free again
        /// once it is despawned, or once its effect has stopped playing.
        /// </summary>
        public static GameObject SpawnGO(Scene scene, string name)
        {
            List<GameObject> list;
            if (!objects.TryGetValue(name, out list))
            {
                list = new List<GameObject>();
                objects[name] = list;
            }
            list.RemoveAll(g => g == null);
            GameObject go = list.Find(g => g.scene == scene && (!g.activeSelf || (g.GetComponent<ParticleSystem>() != null && !g.GetComponent<ParticleSystem>().isPlaying)));
            if (go == null)
            {
                go = Object.Instantiate(DDResourcesDD.Load<GameObject>(name));
                go.name = name;
                SceneManager.MoveGameObjectToScene(go, scene);
                list.Add(go);
            }
            go.SetActive(true);
            return go;
        }

        public static void Despawn(Transform transform)
        {
            transform.gameObject.SetActive(false);
        }
    }
}
