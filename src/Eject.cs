using UnityEngine;

/// <summary>
/// 弹出弹射
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class Eject : MonoBehaviour {
	/// <summary>
	/// 弹出的力
	/// </summary>
	public Vector3 force;
	/// <summary>
	/// 弹出的力矩
	/// </summary>
	public Vector3 torque;

	void Start () {
        rigidbody.useGravity = true;
        // Force and torque are applied only once, at Start, and gravity is switched on so the
        // object falls after the push.
        rigidbody.AddForce(force);
		rigidbody.AddTorque(torque);
	}

    // 编辑器下专用, 画图...
    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        // Only the direction of the force is drawn, at unit length, not its size.
        Gizmos.DrawLine(transform.position, transform.position + force.normalized);
    }
}
