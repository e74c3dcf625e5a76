/*
 * Moves this object toward a target transform in FixedUpdate, optionally held in front of walls
 * and smoothed. With wall clipping, WallClipPosition sphere-casts from wallClipStartPos toward the
 * target and, on a hit, returns a point short of the obstacle on that line. With damping, position
 * eases toward the wanted point, and rotation blends from wallClipStartPos's rotation to the
 * target's according to progress along that line. Without damping it snaps to the target.
 */
using System.Collections.Generic;
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    [SerializeField] public Transform target;
    public bool useDamping = true;
    [SerializeField] public float positionDamping;
    [SerializeField] public float rotationDamping;

    [Header("WallClip")]
    public bool useWallClip;
    public LayerMask wallClipMask;
    public Transform wallClipStartPos;
    public Renderer[] transparentRenderers;
    public AnimationCurve transparencyByDistanceCurve;
    public float sphereCastRadius = 0.3f;
    public List<Material> materials;
    private new Transform transform;

    private void Awake()
    {
        // Caches base.transform in a field that hides the inherited property.
        transform = base.transform;

        if (target)
        {
            transform.Set(target, false, false);
        }
    }

    private void FixedUpdate()
    {
        if (!target)
        {
            Debug.LogError("There is no target!");
            return;
        }

        var wantedPosition = target.position;

        if (useWallClip)
        {
            wantedPosition = WallClipPosition();
        }
        if (useDamping)
        {
            wantedPosition = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * positionDamping);
            transform.position = wantedPosition;

            float t;
            var fromStart = transform.position - wallClipStartPos.position;
            // Fraction of the start-to-target distance already covered; for example, 2 of 4 units
            // gives 0.5, a halfway rotation blend.
            t = fromStart.magnitude / (wallClipStartPos.position - target.position).magnitude;

            var wantedRotation = Quaternion.Lerp(wallClipStartPos.rotation, target.rotation, t);

            transform.rotation = Quaternion.Lerp(transform.rotation, wantedRotation,
                Time.deltaTime * rotationDamping);
        }
        else
        {
            transform.Set(target, false, false);
        }
    }

    private Vector3 WallClipPosition()
    {
        RaycastHit hit;
        var direction = target.position - wallClipStartPos.position;
        // Starting one radius behind the start point lets the cast hit a surface that already
        // touches that point.
        var ray = new Ray(wallClipStartPos.position - direction.normalized * sphereCastRadius, direction);

        if (Physics.SphereCast(ray, sphereCastRadius, out hit, direction.magnitude + sphereCastRadius, wallClipMask, QueryTriggerInteraction.Ignore))
        {
            return wallClipStartPos.position + direction.normalized * (hit.distance - sphereCastRadius * 6);
        }

        return target.position;
    }
}
