// Stand-in for Unity's player loop: the start and the tests call Step for each frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Routines = new List<Coroutine>();
        static int frame;

        // A new start, as in a new process: no objects, no routines, no input, the desktop player
        public static void Reset()
        {
            Objects.Clear();
            Routines.Clear();
            Input.SetMouse(Vector3.zero, false);
            Input.EndFrame();
            Application.platform = RuntimePlatform.WindowsPlayer;
        }

        // One frame: Start once on each active enabled behaviour, then Update, then the coroutines
        // and invokes that are due (each at most once a frame).
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds;
            frame++;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours())
                behaviour.Call("Update");
            foreach (Coroutine routine in Routines.ToList())
            {
                if (!Routines.Contains(routine) || routine.frame == frame)
                    continue;
                if (routine.invoke == null && !routine.owner.gameObject.activeSelf)
                    Routines.Remove(routine);
                else if ((routine.wait -= seconds) <= 0)
                    MoveNext(routine);
            }
            Input.EndFrame();
        }

        internal static Coroutine Begin(Coroutine routine)
        {
            routine.frame = frame;
            Routines.Add(routine);
            MoveNext(routine);
            return routine;
        }

        static void MoveNext(Coroutine routine)
        {
            if (routine.routine.MoveNext())
                routine.wait = routine.routine.Current is WaitForSeconds delay ? delay.seconds : 0;
            else
                Routines.Remove(routine);
        }

        static List<MonoBehaviour> Behaviours() { return All<MonoBehaviour>().Where(b => b.enabled).ToList(); }

        internal static IEnumerable<T> All<T>() where T : Component
        {
            return Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>());
        }

        internal static bool InBox(Vector3 center, Vector3 size, Vector3 point)
        {
            return Mathf.Abs(point.x - center.x) <= size.x / 2 && Mathf.Abs(point.y - center.y) <= size.y / 2;
        }
    }
}
