/*
 * Turns a flag each frame so its right axis points along the shared wind, and pins it to its
 * starting local position so only its rotation changes.
 */
using UnityEngine;

public class Windflag : MonoBehaviour
{
    Rigidbody2D body;
    Vector2 initialPos;
    // Start is called before the first frame update
    void Start()
    {
        body = GetComponent<Rigidbody2D>();
        initialPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.forward, Vector2.SignedAngle(transform.right, OceanicWorld.wind));
        transform.localPosition = initialPos;

    }
}
