using DG.Tweening;
using UnityEngine;

public class coinScript : MonoBehaviour
{
    private int rotationSpeed = 1;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        // The target angle grows by 1 degree each physics step, about 50 degrees per second at a
        // 0.02 s fixed step.
        transform.DORotate(new Vector3(0, rotationSpeed, 0), 0.02f);
        rotationSpeed++;
    }
}
