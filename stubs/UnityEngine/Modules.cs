// A plain stand-in for the Unity engine, not the engine: the UI, event, navigation and scene modules.
using System;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        float fill = 1;

        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Button : MonoBehaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }
}

namespace UnityEngine.AI
{
    // Moves straight toward destination; there is no navigation mesh.
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public float speed = 3.5f;

        void Update() => transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
