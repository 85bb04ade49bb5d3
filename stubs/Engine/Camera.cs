// Stand-in for the engine's camera and physics as the UI uses them: a 640x1136 portrait screen
// seen by an orthographic camera of size 1 (the screen's height spans world y -1 to 1, centred on
// the origin), and a ray cast that hits the UI plane at z 0.
namespace UnityEngine
{
    public static class Screen
    {
        public const int width = 640;
        public const int height = 1136;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public class Camera : Behaviour
    {
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = Screen.height / 2f;
            return new Vector3((p.x - Screen.width / 2f) / unit, (p.y - unit) / unit, p.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 at = ScreenToWorldPoint(p);
            return new Ray(new Vector3(at.x, at.y, -10f), new Vector3(0, 0, 1));
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { point = new Vector3(ray.origin.x, ray.origin.y, 0) };
            return true;
        }
    }

    // Immediate-mode GUI: nothing is drawn here.
    public static class GUILayout
    {
        public static void Label(string text) { }
    }
}
