/*
 * Spawns homing missiles around the player every three seconds while the game reports Started.
 * OnEnable schedules MakeMissiles after a 3 s delay, and Cancel_Invoke stops every pending invoke
 * on this component, including that schedule.
 */
using UnityEngine;

namespace Scriptes
{
    public class EnemyManagerScript : MonoBehaviour
    {
        public static EnemyManagerScript Instance { get; set; } // singleton
        private bool _verticallyInside;
        private int _i = 0;

        public static EnemyManagerScript GetInstance()
        {
            if (Instance == null)
            {
                return FindObjectOfType<EnemyManagerScript>();
            }

            return Instance;
        }

        public GameObject[] Missiles;

        public GameObject Fire;
        public GameObject PlusPoint;

        GameObject _clone;

        void OnEnable()
        {
            InvokeRepeating("MakeMissiles", 3.0f, 3.0f);
        }
        public void Cancel_Invoke(){
            CancelInvoke();
        }

        void MakeMissiles()
        {
            if(GameManager.GetInstance().Started){

                
                // Integer Random.Range excludes the upper bound, so only the first three Missiles
                // entries are used. The position is written on the chosen entry, then carried into
                // the copy made below.
                _clone = Missiles[Random.Range(0, 3)];


                    // Each spawn picks the side edges or the top and bottom edges at random.
                    _verticallyInside = Random.Range(0, 2) == 1;

                    // The offsets put the spawn on the edge of a 30 by 60 box around the player.
                    // For example, a player at (4, 10) with the side-edge case, y 12 and x +15
                    // gives (19, 22). An object tagged as the player must exist at this point.
                    Vector2 generatorPosition;
                    if (_verticallyInside)
                    {
                        generatorPosition.y = Random.Range(-30, 30f);
                        if (Random.Range(0, 2) == 1)
                            generatorPosition.x = 15f;
                        else generatorPosition.x = -15f;
                    }
                    else
                    {
                        generatorPosition.x = Random.Range(-15, 15f);
                        if (Random.Range(0, 2) == 1)
                            generatorPosition.y = 30f;
                        else
                            generatorPosition.y = -30f;
                    }
                    generatorPosition.x = GameObject.FindGameObjectWithTag(Constants.Player).transform.position.x + generatorPosition.x;
                    generatorPosition.y = GameObject.FindGameObjectWithTag(Constants.Player).transform.position.y + generatorPosition.y;
                    _clone.transform.position = generatorPosition;      

                
                _clone = Instantiate(_clone);
                _clone.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
        }
        
    }
}
