/*
 * Spins the object each frame about an axis made of back plus a random 0 to 1 share of up and
 * right.
 */
using UnityEngine;

public class EndingCube : MonoBehaviour
{
    public float rotationSpeed;

    private Vector3 rotationVector;

    private void Update()
    {
        rotationVector = Vector3.back + (Vector3.up + Vector3.right) * Random.Range(0f, 1f);
        transform.Rotate(rotationVector * rotationSpeed * Time.deltaTime);
    }
}
