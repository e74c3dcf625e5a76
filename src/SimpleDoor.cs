/*
 * Swings a door open while any collider is inside its trigger, and back to its starting rotation
 * once all have left. Trigger events keep a list of occupants. UpdateState starts a new rotation
 * coroutine only when the door flips between empty and occupied, and stops any running one first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SimpleDoor : MonoBehaviour
{
    public float openSpeed = 0.1f;
    public float openAngle = 90f;
    public Vector3 rotationVector = Vector3.up;
    Vector3 originRotation;

    List<GameObject> innerObjects = new List<GameObject>();
    bool active = false;

    Coroutine coroutine;

    void Awake()
    {
        originRotation = transform.localEulerAngles;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!innerObjects.Contains(other.gameObject))
        {
            innerObjects.Add(other.gameObject);
        }

        UpdateState();
    }

    private void OnTriggerExit(Collider other)
    {
        innerObjects.Remove(other.gameObject);

        UpdateState();
    }

    void UpdateState()
    {
        bool prevActive = active;
        active = innerObjects.Count > 0;

        if (prevActive != active)
        {
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }

            // A zero direction targets originRotation, which closes the door.
            float direction = 0;

            if (active)
            {
                // The first occupant's local z picks the swing: in front (z > 0) turns by
                // +openAngle about rotationVector, behind by -openAngle.
                direction = transform.InverseTransformPoint(innerObjects[0].transform.position).z > 0 ? 1 : -1;
            }

            coroutine = StartCoroutine(MoveCoroutine(direction));
        }
    }

    IEnumerator MoveCoroutine(float direction)
    {
        Quaternion targetRotation = Quaternion.Euler(originRotation + direction * rotationVector * openAngle);
        Quaternion initialRotation = transform.localRotation;

        // Speed scales with the Euler-angle distance still to cover, so a half-open door starting
        // to close gets a smaller speed than a fully open one.
        float speed = Vector3.Magnitude(targetRotation.eulerAngles - initialRotation.eulerAngles) * openSpeed;
        float progress = 0f;

        while (progress <= 100)
        {
            transform.localRotation = Quaternion.Slerp(initialRotation, targetRotation, progress);

            progress += speed * Time.deltaTime;
            yield return 0;
        }
    }
}
