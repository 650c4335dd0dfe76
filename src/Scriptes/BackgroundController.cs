/*
 * Holds nine background tiles as a 3x3 grid and scrolls it: each Add method moves the grid's
 * trailing row or column to the leading side and shifts those three tiles by BgScale. Start maps
 * Childs row by row, Childs[0..2] to row 0, Childs[3..5] to row 1 and so on, so nine entries are
 * needed. Instance points at whichever controller started last.
 */
using UnityEngine;

namespace Scriptes
{
    public class BackgroundController : MonoBehaviour
    {
        public static BackgroundController Instance { get; set; }
        private GameObject[,] _arr;
        
        public GameObject[] Childs;
        
        public float BgScale = 90;

        void Start()
        {
            Instance = this;
            _arr = new GameObject[3, 3];
            var index = 0;
            for (var i = 0; i < 3; i++)
            {
                for (var j = 0; j < 3; j++)
                {
                    _arr[i, j] = Childs[index];
                    index++;
                }
            }
        }

        public void AddUp()
        {
            for (var i = 0; i < 3; i++)
            {
                var temp = _arr[0, i];
                var secondTemp = _arr[1, i];
                _arr[0, i] = _arr[2, i];
                _arr[1, i] = temp;
                _arr[2, i] = secondTemp;
            }

            for (var i = 0; i < 3; i++)
            {
                var position = _arr[0, i].transform.position;
                _arr[0, i].transform.position = new Vector2(position.x, position.y + BgScale);
            }
        }

        /// <summary>
        /// The old row 0 becomes row 2, and rows 1 and 2 move up to 0 and 1. Only the new row 2 is
        /// shifted down by BgScale, so with 90 a tile at y 45 lands at y -45.
        /// </summary>
        public void AddDown()
        {
            for (var i = 0; i < 3; i++)
            {
                var temp = _arr[1, i];
                var secondTemp = _arr[2, i];
                _arr[2, i] = _arr[0, i];
                _arr[0, i] = temp;
                _arr[1, i] = secondTemp;
            }

            for (var i = 0; i < 3; i++)
            {
                var position = _arr[2, i].transform.position;
                _arr[2, i].transform.position = new Vector2(position.x, position.y - BgScale);
            }
        }

        public void AddRight()
        {
            for (var i = 0; i < 3; i++)
            {
                var temp = _arr[i, 1];
                var secondTemp = _arr[i, 2];
                _arr[i, 2] = _arr[i, 0];
                _arr[i, 0] = temp;
                _arr[i, 1] = secondTemp;
            }

            for (var i = 0; i < 3; i++)
            {
                var position = _arr[i, 2].transform.position;
                _arr[i, 2].transform.position = new Vector2(position.x + BgScale, position.y);
            }
        }

        /// <summary>
        /// Counterpart of AddRight: the old column 2 becomes column 0, and only those three tiles
        /// move left by BgScale.
        /// </summary>
        public void AddLeft()
        {
            for (var i = 0; i < 3; i++)
            {
                var temp = _arr[i, 0];
                var secondTemp = _arr[i, 1];
                _arr[i, 0] = _arr[i, 2];
                _arr[i, 1] = temp;
                _arr[i, 2] = secondTemp;
            }

            for (var i = 0; i < 3; i++)
            {
                var position = _arr[i, 0].transform.position;
                _arr[i, 0].transform.position = new Vector2(position.x - BgScale, position.y);
            }
        }
    }
}
