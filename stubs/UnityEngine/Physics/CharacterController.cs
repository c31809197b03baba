// Stand-in for Unity's UnityEngine.CharacterController and CollisionFlags (Move translates the transform; nothing is ever hit).
using System;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;

        public CollisionFlags Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
            return CollisionFlags.None;
        }
    }
}
