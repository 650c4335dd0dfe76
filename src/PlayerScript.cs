/*
 * Steers the player as a craft that always moves forward along its local up axis at Speed and
 * turns toward the joystick direction. Update reads input; FixedUpdate applies it to the
 * Rigidbody2D. Hitting a Finish-tagged object plays the blast sound if the Music preference is 0,
 * marks the game as not started, hides the player and schedules GameManager.End two seconds later.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    private Rigidbody2D rb;
    public float Speed;
    public float rotateSpeed;
    private Vector2 inputDirection;
    public Joystick joystick;
    public JoystickFixed joystickfixed;
    public GameObject endScreen;
    public GameObject enemyManager;
    private static PlayerScript _instance;

    public GameObject[] Analog;

    private Vector3 _originalPosition;

    public static PlayerScript Instance
    {
        get { return _instance; }
        set { _instance = value; }
    }

    public static PlayerScript GetInstance()
    {
        if (_instance == null)
        {
            return FindObjectOfType<PlayerScript>();
        }

        return _instance;
    }
    void Start()
    {
      
        rb = GetComponent<Rigidbody2D>();
        blastSound.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        PollInput();
        
    }   

    void FixedUpdate()
    {
        // Input has z = 0, so the cross product's z is in.x*up.y - in.y*up.x: with up (0,1) and
        // input (1,0) it is 1, giving angular velocity -rotateSpeed, a clockwise turn toward the
        // right. Zero input gives no turn.
        float rotationAmount = Vector3.Cross(inputDirection, transform.up).z;
     rb.angularVelocity = -rotationAmount * rotateSpeed;
       
        // Forward speed is constant; only the heading changes.
        rb.velocity = transform.up * Speed;
    }

 

    void PollInput()
    {
        Vector3 direction = Vector3.zero;
        // Analog[1] is checked first, so it wins when both joystick objects are active; with
        // neither active, the direction stays zero.
        if (Analog[1].activeInHierarchy)
        {
            direction.x = joystick.Horizontal();
            direction.y = joystick.Vertical();
        }
        else if (Analog[0].activeInHierarchy)
        {
            direction.x = joystickfixed.Horizontal();
            direction.y = joystickfixed.Vertical();
        }


        if (direction.magnitude > 1)
        {
            inputDirection = direction;
        }

        inputDirection = direction;
    }

    public AudioSource blastSound;

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag(Constants.Finish))
        {
            if (PlayerPrefs.GetInt(Constants.Music) == 0)
            {
                blastSound.Play();
            }
            else
            {
                blastSound.Stop();
            }

            // Scheduled before the object is deactivated on the next line.
            Invoke("End",2);
            GameObject.Find(Constants.GameManager).GetComponent<GameManager>().Started = false;
            gameObject.SetActive(false);
           
        }
    }

    void End()
    {
        GameManager.GetInstance().End();
    }
   
}
