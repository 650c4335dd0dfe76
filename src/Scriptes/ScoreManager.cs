/*
 * Shows a minute:second clock and a score that advance by Time.deltaTime on each SecondUpdate
 * call. It also keeps the stored high score and its label in sync.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Scriptes
{
    public class ScoreManager : MonoBehaviour
    {
        public Text Timer;
        private float _second;
        private int _minute;

        public Text Score;

        public Text Highscore;

        void Update()
        {
            Highscore.text = PlayerPrefs.GetInt(Constants.HighScore, 0).ToString();
        }

        public  void SecondUpdate()
        {
            _second += Time.deltaTime;

            // Seconds are rounded, so 12.6 shows 13; when _second reaches 60, the minute
            // increments and the seconds restart from 0.
            int clock = Mathf.RoundToInt(_second);

            Timer.text = _minute + ":" + clock.ToString(Constants.D2);
            if (_second >= 60)
            {
                _minute++;
                _second = 0;
            }

            // The score is the rounded seconds since the last rollover; a new best is saved at
            // once.
            Score.text = clock.ToString();
            if (clock > PlayerPrefs.GetInt(Constants.HighScore, 0))
            {
                PlayerPrefs.SetInt(Constants.HighScore, clock);
                Highscore.text = clock.ToString();
            }
            
          
        }
    }
}
