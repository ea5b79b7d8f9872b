/*
 * Orbits this object about the world up axis around the target's starting position, turning Speed
 * degrees per second.
 */
using UnityEngine;
using NORTEZA.Helpers;

public class RotateAround : MonoBehaviour
{
    public Transform Target;
    public float Speed = 1f;

    protected Vector3 m_TargetPosition;

    private void Start()
    {
        m_TargetPosition = Target.position;
    }

    private void Update()
    {
        transform.RotateAround(m_TargetPosition, Vector3.up, Time.deltaTime * Speed);
    }
}
