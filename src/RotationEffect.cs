using UnityEngine;

//This script controls the displayed effect when a rotation is completed.

public class RotationEffect : MonoBehaviour
{
    public Transform spawn;

    private void Start()
    {
        // The effect is moved to the spawn position once, when the object starts.
        transform.position = spawn.position;
    }
}
