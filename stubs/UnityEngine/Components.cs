// Stand-in for the Unity engine: the physics, animation and rendering components that src/ uses. There
// is no physics engine, renderer or animator behind them: they keep what is set, and the host sends the
// contacts.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Moves its object by velocity times deltaTime each frame.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Moves its object with the plane y = 0 as the ground: a downward move stops there, and a
    /// controller on it is grounded. Does nothing while disabled.
    /// </summary>
    public class CharacterController : Collider
    {
        public Vector3 velocity { get; private set; }

        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            if (!enabled)
            {
                return;
            }
            Vector3 from = transform.position;
            Vector3 to = from + motion;
            isGrounded = from.y >= 0 && to.y <= 0;
            if (isGrounded)
            {
                to.y = 0;
            }
            transform.position = to;
            velocity = (to - from) / Time.deltaTime;
        }

        /// <summary>
        /// Moves sideways at speed and falls under gravity, from rest when grounded.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            float fall = (isGrounded ? 0 : velocity.y) - 9.81f * Time.deltaTime;
            Move(new Vector3(speed.x, fall, speed.z) * Time.deltaTime);
            return isGrounded;
        }
    }

    public class Collision
    {
        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public class ControllerColliderHit
    {
        public ControllerColliderHit(GameObject gameObject, Vector3 normal, Vector3 moveDirection)
        {
            this.gameObject = gameObject;
            this.normal = normal;
            this.moveDirection = moveDirection;
        }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public Vector3 normal { get; }
        public Vector3 moveDirection { get; }
    }

    /// <summary>
    /// Keeps the parameters set, for the host to read back; a set trigger reads as a true bool.
    /// </summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, float> parameters = new Dictionary<string, float>();
        public float speed = 1f;

        public void SetFloat(string name, float value) => parameters[name] = value;

        public float GetFloat(string name) => parameters.TryGetValue(name, out float value) ? value : 0f;

        public void SetBool(string name, bool value) => parameters[name] = value ? 1f : 0f;

        public bool GetBool(string name) => GetFloat(name) != 0f;

        public void SetTrigger(string name) => SetBool(name, true);

        internal override Component Clone(GameObject owner)
        {
            Animator copy = (Animator)base.Clone(owner);
            copy.parameters = new Dictionary<string, float>(parameters);
            return copy;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public bool flipX;
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }
}
