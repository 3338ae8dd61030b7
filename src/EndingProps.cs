/*
 * Makes a prop fly off. At Start it jumps to a fixed point and picks a random speed, spin rate and
 * direction. It then moves in world space and tumbles every frame.
 */
using UnityEngine;

public class EndingProps : MonoBehaviour
{
    private float minSpeed = 5f;
    private float maxSpeed = 10f;
    private float minRotation = 50f;
    private float maxRotation = 100f;
    private float moveSpeed;
    private float rotationSpeed;
    private Vector3 direction;

    private void Start()
    {
        transform.position = new Vector3(26, 15, -6);
        moveSpeed = Random.Range(minSpeed, maxSpeed);
        rotationSpeed = Random.Range(minRotation, maxRotation);
        // Direction is not normalized, so props with a large sideways part travel faster than ones
        // going straight.
        direction = Vector3.forward + (Vector3.right * Random.Range(-1f, 1f)) + (Vector3.up * Random.Range(-.5f, .5f));
    }

    private void Update()
    {
        transform.Translate(direction * moveSpeed * Time.deltaTime, Space.World);
        transform.Rotate(Vector3.one * rotationSpeed * Time.deltaTime);
    }
}
