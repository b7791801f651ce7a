/*
 * Serializable per-track settings: name, tips, description, start airstrip and runway position,
 * root object, bird and coin data, start time and score board id.
 */
using UnityEngine;

[System.Serializable]
public class BirdCatcherTrack {

    public string track_name;
    public SimpleInfo[] tips;
    public string desc_title;
    public string track_description;
    public int track_start_airstrip;
    public int track_start_runway_pos;
    public GameObject root_obj;

    //Birds and Coins

    public int[] bird_ids;
    public int[] coin_times;
    public BirdAi[] bird_controllers;
    public GameObject[] coins_real;
    public float start_time;
    public int board_id;

}
