// Stand-in for UnityEngine.Rigidbody: velocity, forces and torque, moved by the physics step.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;
        public Vector3 inertiaTensor { get; set; } = Vector3.one;
        public Vector3 velocity { get; set; }
        internal Vector3 angularVelocity { get; set; }
        public Vector3 position { get { return transform.position; } }

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic)
                return;
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (dt / mass); break;
                case ForceMode.Acceleration: velocity += force * dt; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }

        public void AddRelativeTorque(float x, float y, float z)
        {
            if (isKinematic)
                return;
            Vector3 torque = transform.rotation * new Vector3(x, y, z);
            Vector3 i = inertiaTensor;
            angularVelocity += new Vector3(torque.x / i.x, torque.y / i.y, torque.z / i.z) * Time.fixedDeltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }

        public void MovePosition(Vector3 position)
        {
            // The transform moves at once, while Unity applies MovePosition at the next physics
            // step.
            transform.position = position;
        }

        public void MoveRotation(Quaternion rot)
        {
            transform.rotation = rot;
        }

        internal void Step(float dt)
        {
            if (isKinematic)
                return;
            if (useGravity)
                velocity += Physics.gravity * dt;
            velocity *= Mathf.Clamp01(1f - drag * dt);
            transform.position += velocity * dt;
            // Spin never slows, because this stub has no angular drag, unlike Unity's Rigidbody,
            // whose angularDrag defaults to 0.05.
            float spin = angularVelocity.magnitude;
            if (spin > 0f)
                transform.rotation = Quaternion.AngleAxis(spin * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
}
