using RogueAdventure;
using UnityEngine;

public class LighthouseRotation : MonoBehaviour
{
    public float RotationSpeed;

    // Update is called once per frame
    void Update ()
    {
        transform.Rotate(Vector3.up * RotationSpeed * Time.deltaTime);
    }
}
