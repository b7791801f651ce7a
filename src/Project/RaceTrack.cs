/*
 * Serializable data holders for a race track: its name, tips and description texts, fan setup,
 * starting airstrip and runway position, coin objects, per-coin extra time, score, position and
 * scale, start time, board id and achievements.
 */
using UnityEngine;

[System.Serializable]
public class CoinInfo
{
        public int extra_time;

        public int score;

        public Vector3 pos;

        public Vector3 local_scale;

        public CoinInfo(int et, int sc, Vector3 ps, Vector3 ls)
        {
                extra_time = et;
                score = sc;
                pos = ps;
                local_scale = ls;
        }

        /// <summary>
        /// Leaves every field at its default, so both ints are zero and both vectors are zero
        /// vectors.
        /// </summary>
        public CoinInfo()
        {
        }
}

[System.Serializable]
public class RaceTrack
{
        public string track_name;

        public SimpleInfo[] tips;

        public string desc_title;

        public string track_description;

        public FanInfo[] fanSetup;

        public int track_start_airstrip;

        public int track_start_runway_pos;

        public GameObject root_obj;

        public GameObject[] coins;

        public GameObject[] coins_real;

        public CoinInfo[] advanced_coin_info;

        public float start_time;

        public int board_id;

        public Achievement[] achievements;
}
