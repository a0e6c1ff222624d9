// Stands in for the Unity engine: the 2D rigidbody and the circle trigger collider.
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /// <summary>
    /// Moves its transform by its velocity each physics step; position and rotation (degrees)
    /// are those of the transform.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public Vector2 velocity;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public float rotation
        {
            get
            {
                Vector3 right = transform.rotation * new Vector3(1f, 0f, 0f);
                return Mathf.Atan2(right.y, right.x) * Mathf.Rad2Deg;
            }
            set => transform.rotation = Quaternion.Euler(0f, 0f, value);
        }

        public void MovePosition(Vector2 position)
        {
            this.position = position;
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force * ((mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime) / mass);
        }
    }

    public class Collider2D : Component
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }
}
