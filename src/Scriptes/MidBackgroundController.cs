/*
 * Recycles nine background tiles arranged in a 3x3 index grid. Each Add method rotates the grid's
 * rows or columns so that the trailing row or column becomes the leading one, then moves those
 * three tiles by BgScale in that direction. This lets a fixed set of objects keep covering the
 * area without creating new ones.
 */
using UnityEngine;

namespace Scriptes
{
    public class MidBackgroundController : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start and null until then.
        /// </summary>
        public static MidBackgroundController Instance { get; set; }

        GameObject[,] _arr;
        public GameObject[] Childs;
        /// <summary>
        /// World-unit distance that each recycled tile is shifted.
        /// </summary>
        public float BgScale = 90;

        void Start()
        {
            Instance = this;
            // Childs needs at least nine entries, and they are laid out row by row.
            _arr = new GameObject[3, 3];
            int k = 0;
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Row-major fill: Childs[k] lands at [k / 3, k % 3], so Childs[5] goes to row
                    // 1, column 2.
                    _arr[i, j] = Childs[k];
                    k++;
                }
            }
        }
    
        public void AddUp()
        {
            // Old row 2 becomes row 0, old row 0 becomes row 1, and old row 1 becomes row 2.
            for(int i = 0; i < 3; i++)
            {
                var vertColumn1 = _arr[0, i];
                var vertColumn2 = _arr[1, i];
                _arr[0, i] = _arr[2, i];
                _arr[1, i] = vertColumn1;
                _arr[2, i] = vertColumn2;
            }

            // Only the tiles now in row 0 move up; the other six keep their positions.
            for(int i = 0; i < 3; i++)
            {
                var pos = _arr[0, i].transform.position;
                _arr[0, i].transform.position = new Vector2(pos.x, pos.y + BgScale);

            }

        }

        public void AddDown()
        {
            // The reverse of AddUp: old row 0 becomes row 2 and is moved down.
            for (int i = 0; i < 3; i++)
            {
                var vertColumn1 = _arr[1, i];
                var vertColumn2 = _arr[2, i];
                _arr[2, i] = _arr[0, i];
                _arr[0, i] = vertColumn1;
                _arr[1, i] = vertColumn2;
            }
            for (int i = 0; i < 3; i++)
            {
                var pos = _arr[2, i].transform.position;
                _arr[2, i].transform.position = new Vector2(pos.x, pos.y - BgScale);
            }
        }

        public void AddRight()
        {
            // Old column 0 becomes column 2 and is then moved right; the other two columns shift
            // left by one index.
            for (int i = 0; i < 3; i++)
            {
                var vertColumn1 = _arr[i, 1];
                var vertColumn2 = _arr[i, 2];
                _arr[i, 2] = _arr[i, 0];
                _arr[i, 0] = vertColumn1;
                _arr[i, 1] = vertColumn2;
            }

            for (int i = 0; i < 3; i++)
            {
                var pos = _arr[i, 2].transform.position;
                _arr[i, 2].transform.position = new Vector2(pos.x + BgScale, pos.y);
            }
        }

        public void AddLeft()
        {
            // Old column 2 becomes column 0 and is then moved left by BgScale.
            for (int i = 0; i < 3; i++)
            {
                var vertColumn1 = _arr[i, 0];
                var vertColumn2 = _arr[i, 1];
                _arr[i, 0] = _arr[i, 2];
                _arr[i, 1] = vertColumn1;
                _arr[i, 2] = vertColumn2;
            }

            for (int i = 0; i < 3; i++)
            {
                var pos = _arr[i, 0].transform.position;
                _arr[i, 0].transform.position = new Vector2(pos.x - BgScale, pos.y);
            }
        }
    }
}
