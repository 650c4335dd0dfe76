/*
 * Steers a missile toward the player, or toward the object tagged dummy when no player exists, and
 * handles its collisions. FixedUpdate turns and pushes the body on each physics step. A hit on
 * another missile tagged Finish spawns fire and a score pickup and adds score. Any collision hides
 * and stops the missile, which is destroyed 2.5 s later.
 */
using UnityEngine;
using Scriptes;
using UnityEngine.UI;

namespace Scriptes
{
    public class EnemyScript : MonoBehaviour
    {
        public static EnemyScript instance { get; set; }



        public AudioClip blastSound;
        public AudioSource missileSound;
       

        private Transform _target;
        private Transform _dummyTarget;
        private Transform _currentTarget;
        
        private Rigidbody2D _rb;
        GameObject _coin;
        public float RotateSpeed = 300.0f;
        public float Speed = 11.0f;
        public bool MCollision=true;
        

        void Start()
        {
            _rb = GetComponent<Rigidbody2D>();
            if(GameObject.FindGameObjectWithTag(Constants.Player)){
                _target = FindObjectOfType<PlayerScript>().transform;
            }
            missileSound = GetComponent<AudioSource>();
            _dummyTarget = GameObject.FindGameObjectWithTag("dummy").transform;
        }
        void FixedUpdate()

        {
            if(GameObject.FindGameObjectWithTag(Constants.Player)){
                _currentTarget = _target;
            }else{                
                _currentTarget = _dummyTarget;
            }
            var direction = (Vector2) _currentTarget.position - _rb.position;
            direction.Normalize();
            // The z of the cross product gives the side to turn toward. With up (0,1) and the
            // target straight right, direction (1,0) gives 1, so the angular velocity is -300 and
            // the missile turns clockwise toward the target.
            var rotateAmount = Vector3.Cross(direction, transform.up).z;
            _rb.angularVelocity = -rotateAmount * RotateSpeed;
            _rb.velocity = transform.up * Speed;

        }
        

        public void OnCollisionEnter2D(Collision2D other)
        {
            if (other.gameObject.CompareTag(Constants.Finish) && (MCollision))
            {
                missileSound.clip = blastSound;
                if(PlayerPrefs.GetInt(Constants.Music) == 0){
                    missileSound.Play();
                }else{
                    missileSound.Stop();
                }
                // Clearing the other missile's flag keeps the pair from running this branch twice,
                // so one hit yields one fire, one pickup and one score.
                other.gameObject.GetComponent<EnemyScript>().MCollision = false;
                Instantiate(EnemyManagerScript.GetInstance().Fire, transform.position, transform.rotation);
                _coin = Instantiate(EnemyManagerScript.GetInstance().PlusPoint, transform.position, transform.rotation);
                Destroy(_coin, 10);
                GameManager.GetInstance().ExplodeScore();
            }

            if (other.gameObject.CompareTag(Constants.Player))
            {
                Instantiate(EnemyManagerScript.GetInstance().Fire, transform.position, transform.rotation);
            }

            GetComponent<SpriteRenderer>().enabled = false;
            GetComponent<Collider2D>().enabled = false;
            Speed = 0f;
            RotateSpeed = 0f;
            
            // Calls the parameterless Destroy method below by name.
            Invoke("Destroy", 2.5f);
        }


        void Destroy()
        {
            Destroy(gameObject);
        }
    }
}
