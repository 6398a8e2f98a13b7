// Stand-in for the Unity engine's physics: not the engine, and no physics is simulated. The ground
// is the plane y = 0; contacts are delivered by the example; casts find nothing.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Impulse
    }

    public enum RigidbodyConstraints
    {
        FreezeRotation = 112
    }

    public class Collider : Component
    {
    }

    public class CapsuleCollider : Collider
    {
        public float height = 2f;
        public float radius = 0.5f;
        public Vector3 center;
    }

    public class CharacterController : Collider
    {
        public float height = 2f;
        public Vector3 center;

        public bool isGrounded { get; private set; }

        public Vector3 velocity { get; private set; }

        /// <summary>
        /// Moves the transform, standing on the ground plane y = 0.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 from = this.transform.position;
            Vector3 to = from + motion;
            this.isGrounded = to.y <= 0;
            if (this.isGrounded)
            {
                to.y = 0;
            }

            this.transform.position = to;
            this.velocity = (to - from) / Time.deltaTime;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;

        public Vector3 position
        {
            get => this.transform.position;
            set => this.transform.position = value;
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // A force acts over one fixed step; an impulse at once.
            float step = mode == ForceMode.Force ? Time.fixedDeltaTime : 1f;
            this.velocity = this.velocity + force * (step / this.mass);
        }

        /// <summary>
        /// One fixed step: gravity, then velocity moves the body, down to the ground plane.
        /// </summary>
        internal void Step(float dt)
        {
            if (this.useGravity)
            {
                this.velocity = this.velocity + Physics.gravity * dt;
            }

            Vector3 to = this.position + this.velocity * dt;
            if (to.y <= 0)
            {
                to.y = 0;
                this.velocity.y = 0;
            }

            this.position = to;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 normal;
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool SphereCast(Ray ray, float radius, float maxDistance) => false;
    }
}
