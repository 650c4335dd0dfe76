/*
 * Handles a collectible coin. When the Player-tagged object enters its trigger, it reports the
 * pickup to GameManager and plays its sound if the Music preference is 0. From then on it flies
 * toward the Target-tagged object and destroys itself on arrival. Every frame it also ignores
 * collisions with Finish-tagged objects.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;

public class Coin : MonoBehaviour
{
    private AudioSource coinSound;
    bool _move = false;
    GameObject _target;
    private float _speed = 40f;

    // Start is called before the first frame update
    void Start()
    {
        // The target is looked up once, so a Target-tagged object must be active when Start runs.
        _target = GameObject.FindGameObjectWithTag("Target");
        coinSound = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag(Constants.Player))
        {
            _move = true;
            GameManager.GetInstance().CoinCounter();
            if (PlayerPrefs.GetInt(Constants.Music) == 0)
            {
                coinSound.Play();
            }
            else
            {
                coinSound.Stop();
            }
        }
    }

    private void Update()
    {
        if (_move)
        {
            float step = _speed * Time.deltaTime;

            transform.position = Vector3.MoveTowards(transform.position, _target.transform.position, step);

            // MoveTowards never overshoots and lands exactly on the target once within one step,
            // so this equality does become true; at speed 40 and 0.02 s per frame, each step is
            // 0.8 units.
            if (transform.position == _target.transform.position)
            {
                Destroy(gameObject);
            }
        }

        foreach (GameObject missile in GameObject.FindGameObjectsWithTag(Constants.Finish))
        {
            Physics2D.IgnoreCollision(missile.GetComponent<Collider2D>(), GetComponent<Collider2D>());
        }
    }
}
