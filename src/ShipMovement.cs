using UnityEngine;

public class ShipMovement : MonoBehaviour
{
    public GameObject Ship;
    float timer;
    
    Vector3 startPos;
    Vector3 endPos;

    // Start is called before the first frame update
    void Start()
    {
        RandomPosition();
    }

    private void RandomPosition()
    {
        timer = Time.time; 

        startPos = Ship.transform.position;

        // Fixed target, not random.
        endPos = new Vector3(3, 1, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - timer > 1.0f)
        {
            RandomPosition();
        }

        // Lerp clamps t to 0..1, so each move finishes within one second before startPos is read
        // again.
        transform.position = Vector3.Lerp(startPos, endPos, Time.time - timer);
    }

}
