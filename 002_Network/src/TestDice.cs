/*
 * Throws a rigidbody die on Start: a random orientation, then a spin impulse and a push toward the
 * origin that is tilted upward.
 */
using UnityEngine;

public class TestDice : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        RandomRot();
        RollDice();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.F8))
        {
        }
    }

    void RandomRot()
    {
        float rotX = Random.Range(-180f, 180f);
        float rotY = Random.Range(-180f, 180f);
        float rotZ = Random.Range(-180f, 180f);

        transform.rotation = Quaternion.Euler(rotX, rotY, rotZ);
    }

    void RollDice()
    {
        Vector3 diceCenter = -transform.position.normalized;

        diceCenter.y = 0f;

        // y ends as 2, replacing the zero above, so the push climbs: from (4, 0, -3) the direction
        // (-0.8, 2, 0.6) normalizes to about (-0.36, 0.89, 0.27).
        diceCenter.y = 2f;

        Rigidbody rigidBody = GetComponent<Rigidbody>();
        Vector3 torqueVec = Vector3.Cross(Vector3.up, diceCenter.normalized);

        rigidBody.AddTorque(torqueVec.normalized * 3000.0f, ForceMode.Impulse);
        rigidBody.AddForce(diceCenter.normalized * Random.Range(6300f, 7200f));

    }
}
