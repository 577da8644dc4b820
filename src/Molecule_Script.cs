using UnityEngine;

public class Molecule_Script : MonoBehaviour
{
    public Atom[] atom;
    private Rigidbody2D body;
    // Use this for initialization
    void Start()
    {
        body = gameObject.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // The molecule is destroyed once it leaves the box from -19.66 to 16 in x and -9.32 to
        // 11.42 in y.
        if (transform.position.y < -9.32f || transform.position.y > 11.42f)
        {
            Destroy(gameObject);
        }
        if (transform.position.x < -19.66f || transform.position.x > 16f)
        {
            Destroy(gameObject);
        }
        // Below a speed of 2, velocity grows by 10 percent each frame.
        if (body.velocity.magnitude < 2f)
        {
            body.velocity = body.velocity * 1.1f;
        }
    }
}
