// Stand-in for the Unity engine's API (UnityEngine, its UI and SceneManagement): only what the scripts
// and the example call. It renders, simulates and schedules nothing; the example sends the messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T added = new T();
            added.gameObject = this;
            Components.Add(added);
            return added;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            // Only the flag changes; Unity also calls OnDisable or OnEnable on the object's
            // scripts.
            activeSelf = value;
        }

        // Calls the method of that name, private ones too, on each script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped silently here, whereas Unity's default
            // options log an error for a message with no receiver.
            foreach (MonoBehaviour script in Components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (method != null)
                {
                    method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            // Inactive objects are included here; Unity's default overload leaves them out.
            List<T> found = new[] { GetComponent<T>() }.Where(own => own != null).ToList();
            foreach (Transform child in transform.Children)
            {
                found.AddRange(child.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }
    }

    public class MonoBehaviour : Component { }

    public class Collider : Component { }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public List<Transform> Children = new List<Transform>();
        Transform Parent;

        public Transform parent
        {
            get { return Parent; }
            set
            {
                // Setting the parent keeps localPosition, while Unity's parent setter keeps the
                // world position and changes the local one.
                Parent?.Children.Remove(this);
                Parent = value;
                Parent?.Children.Add(this);
            }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get { return Matrix4x4.CreateTranslation(localPosition) * (Parent == null ? Matrix4x4.Identity : Parent.localToWorldMatrix); }
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, unlike Unity, which saves them to disk.
        /// </summary>
        static Dictionary<string, int> Ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return Ints.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            Ints[key] = value;
        }

        public static void DeleteAll()
        {
            Ints.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color yellow = new Color(1, 0.92f, 0.016f, 1);
        public static Color white = new Color(1, 1, 1, 1);
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("Browser: opens " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application: quits");
        }
    }

    public class Mesh
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];

        // Appends each instance's vertices, moved by its matrix, and its triangles renumbered after the vertices already there.
        public void CombineMeshes(CombineInstance[] combine)
        {
            List<Vector3> allVertices = new List<Vector3>();
            List<int> allTriangles = new List<int>();
            foreach (CombineInstance instance in combine)
            {
                int offset = allVertices.Count;
                allTriangles.AddRange(instance.mesh.triangles.Select(index => index + offset));
                allVertices.AddRange(instance.mesh.vertices.Select(vertex => Vector3.Transform(vertex, instance.transform)));
            }
            vertices = allVertices.ToArray();
            triangles = allTriangles.ToArray();
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene Active;

        public static void LoadScene(string sceneName)
        {
            // Only the name changes at once; Unity loads the scene later and destroys the current
            // one's objects.
            Console.WriteLine("Scene: " + sceneName + " loads");
            Active.name = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return Active;
        }
    }
}

namespace UnityEngine.Advertisements { }
