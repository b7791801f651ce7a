/*
 * Plays background music on one AudioSource that survives scene loads, picking menu music or an
 * in-game playlist after each level load. OnLevelWasLoaded finds the scene controllers and starts
 * Setup, which fades out what is playing and then starts menu music, or, for a game scene, reads
 * the saved volume. StartMusic loads a clip from Resources and may resume it from a position saved
 * in PlayerPrefs; for playlists of more than one track it polls CheckTrackChange every second to
 * advance through ChangeTrack. Mood changes and in-game menu transitions fade out with FadeOutStop
 * before swapping clips, and FadeOutStop saves the stop position that LoadTrack later reads back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class MusicController : MonoBehaviour
{
	public bool music_general_disable;

	public bool debug;

	/// <summary>
	/// PlayerPrefs key under which SetVolume stores the volume and Setup reads it back for game
	/// scenes.
	/// </summary>
	public string volume_save_name;

	/// <summary>
	/// While true, CheckTrackChange never advances the playlist.
	/// </summary>
	public bool trackChangeLock;

	public bool background_music_on;

	public string resources_root_folder = "Music";

	public MusicTrack[] menu_music_tracks;

	public MusicTrack[] game_music_tracks;

	public MusicTrack[] inGame_menu_music;

	public MusicTrack[] actual_inGame_playlist;

	/// <summary>
	/// Resource names that SetupTrackList uses when it is given a null or empty list.
	/// </summary>
	public string[] default_music_tracks;

	public AudioClip actual_track;

	public AudioClip next_track;

	public AudioSource audio_source;

	public bool musicOn;

	public bool looping;

	public bool dontDestroy;

	public float music_volume;

	public SceneController_menu sceneController_menu;

	public SceneController_game sceneController_game;

	/// <summary>
	/// Seconds added after a clip's length before the playlist moves on.
	/// </summary>
	public float next_song_wait = 5;

	[NonSerialized]
	public static float time;

	[NonSerialized]
	public static float my_deltaTime;

	private int i;

	private int j;

	private float act_vol;

	private bool fade_in_done;

	private bool fadeOutDone;

	public int actual_track_n;

	/// <summary>
	/// Time.time after which CheckTrackChange calls ChangeTrack.
	/// </summary>
	public float next_song_change_time;

	public string actual_track_name;

	public string actual_track_save_name;

	public string[] loops;

	/// <summary>
	/// Set by LoadTrack; above 1 second, playback resumes from this position through FadeInPlay.
	/// </summary>
	private float actual_track_last_time;

	/// <summary>
	/// Earliest Time.time at which a mood change may happen at once; each change pushes it forward
	/// by mood_time_lock.
	/// </summary>
	private float next_mood_change_time;

	public int actual_mood;

	private int next_mood;

	public float mood_time_lock = 15;

	public int in_game_menu_music;

	/// <summary>
	/// True while in-game menu music plays, which stops CheckTrackChange from advancing the
	/// playlist.
	/// </summary>
	public bool isMenu;

	public MusicTrack actual_track_adv;

	/// <summary>
	/// Copy of the track that played before the in-game menu opened, restored by
	/// InGameMenuMusicOut.
	/// </summary>
	private MusicTrack last_music_track;

	private float next_track_wait_time;

	private AudioClip prev_clip;

	/// <summary>
	/// Set once a playlist of several tracks starts; after that, StartMusic no longer resumes
	/// tracks from saved positions.
	/// </summary>
	public bool multiple_tracks_on;

	/// <summary>
	/// Shuffles in place by swapping each slot k, from the end down, with a random slot from 0 to k
	/// (Range's int upper bound is exclusive, hence k + 1). For length 3, k = 2 picks from 0..2,
	/// then k = 1 picks from 0..1; arrays of length 0 or 1 stay unchanged.
	/// </summary>
	public virtual void RandomizeBuiltinArray(MusicTrack[] arr)
	{
		for (int k = arr.Length - 1; k > 0; k--)
		{
			int n = UnityEngine.Random.Range(0, k + 1);
			MusicTrack temp = arr[k];
			arr[k] = arr[n];
			arr[n] = temp;
		}
	}

	/// <summary>
	/// For each name in lst, in order, appends every game_music_tracks entry whose resource_name
	/// matches it, so names without a match are dropped and a name matching several entries adds
	/// each of them.
	/// </summary>
	public virtual void GeneratePlaylist(string[] lst)
	{
		actual_inGame_playlist = new MusicTrack[Extensions.get_length((System.Array)lst)];
		UnityScript.Lang.Array temp_lst = new UnityScript.Lang.Array();
		i = 0;
		while (i < Extensions.get_length((System.Array)lst))
		{
			j = 0;
			for (; j < Extensions.get_length((System.Array)game_music_tracks); j++)
			{
				if (game_music_tracks[j].resource_name == lst[i])
				{
					temp_lst.Add(game_music_tracks[j]);
				}
			}
			i++;
		}
		// The converted array replaces the one sized at the top, so the final length is the number
		// of matches, not the length of lst.
		actual_inGame_playlist = (MusicTrack[])temp_lst.ToBuiltin(typeof(MusicTrack));
	}

	public virtual void Start()
	{
		// Keeps this object and its AudioSource across scene loads, so the next scene's Setup can
		// fade out the previous scene's music.
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}

	public virtual void OnLevelWasLoaded(int level)
	{
		// Either lookup may return null; Setup branches on which controller the new scene has.
		sceneController_menu = (SceneController_menu)UnityEngine.Object.FindObjectOfType(typeof(SceneController_menu));
		sceneController_game = (SceneController_game)UnityEngine.Object.FindObjectOfType(typeof(SceneController_game));
		UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("MusicController >>>>> OnLevelWasLoaded(level = ", level), ")"));
		StartCoroutine_Auto(Setup());
	}

	/// <summary>
	/// Prefixes each playlist entry's resource_name in place with the root folder and a slash;
	/// every call adds another prefix.
	/// </summary>
	public virtual void AdjustTracksNames()
	{
		i = 0;
		for (; i < Extensions.get_length((System.Array)actual_inGame_playlist); i++)
		{
			actual_inGame_playlist[i].resource_name = RuntimeServices.op_Addition(RuntimeServices.op_Addition(resources_root_folder, "/"), actual_inGame_playlist[i].resource_name);
		}
	}

	public virtual void DeAssignReferences()
	{
		sceneController_menu = null;
		sceneController_game = null;
	}

	public virtual IEnumerator Setup()
	{
		// Falls back to the AudioSource on this object when none was assigned.
		if (!audio_source)
		{
			audio_source = gameObject.audio;
		}
		if (sceneController_menu)
		{
			// Menu scenes always play at full volume, while game scenes use the saved volume.
			music_volume = 1;
			UnityEngine.Debug.Log("MusicController >>>>>>>>>>> menu scene detected !!!!! ");
			if (audio_source.isPlaying)
			{
				// Waiting for the fade to finish keeps it from also fading the menu clip started
				// next.
				yield return StartCoroutine_Auto(FadeOutStop(0.3f));
			}
			StartMenuMusic();
		}
		else if (sceneController_game)
		{
			music_volume = UnityEngine.PlayerPrefs.GetFloat(volume_save_name);
			UnityEngine.Debug.Log("MusicController >>>>>>>>>>> game scene detected !!!!! ");
			if (audio_source.isPlaying)
			{
				yield return StartCoroutine_Auto(FadeOutStop(0.5f));
			}
		}
		// Makes the music ignore AudioListener.volume; this runs for both branches and also when
		// neither controller is found.
		audio_source.ignoreListenerVolume = true;
	}

	public virtual void SetupTrackList(string[] tracks)
	{
		if (tracks != null && Extensions.get_length((System.Array)tracks) > 0)
		{
			GeneratePlaylist(tracks);
		}
		else
		{
			GeneratePlaylist(default_music_tracks);
		}
	}

	/// <summary>
	/// Same as the single-argument overload, and also sets the gap between songs.
	/// </summary>
	public virtual void SetupTrackList(string[] tracks, float nsw)
	{
		if (tracks != null && Extensions.get_length((System.Array)tracks) > 0)
		{
			GeneratePlaylist(tracks);
		}
		else
		{
			GeneratePlaylist(default_music_tracks);
		}
		next_song_wait = nsw;
	}

	/// <summary>
	/// Advances the playlist when music is on and not looping; otherwise stops playback.
	/// </summary>
	public virtual void CheckMusic()
	{
		if (musicOn && !looping)
		{
			ChangeTrack();
		}
		else
		{
			audio_source.Stop();
		}
	}

	public virtual void SetVolume(float vl)
	{
		// Values at or below 0.15 become 0, so 0.1 is saved as 0 while 0.2 is kept.
		if (!(vl > 0.15f))
		{
			UnityEngine.Debug.Log("Volume touched 0.15, rounded to 0");
			vl = 0;
		}
		music_volume = vl;
		audio_source.volume = music_volume;
		UnityEngine.PlayerPrefs.SetFloat(volume_save_name, music_volume);
	}

	public virtual IEnumerator FadeOutStop(float sp)
	{
		UnityEngine.Debug.Log("MusicController >>>>>>>>>>> FadeOutStop()     ----- START ----- ");
		fadeOutDone = false;
		// The position is saved before Stop so that LoadTrack can later resume this track from
		// here.
		UnityEngine.PlayerPrefs.SetFloat(actual_track_save_name, audio_source.time);
		act_vol = audio_source.volume;
		while (audio_source.volume > 0)
		{
			// Lowers the volume by sp / 10 each frame; with sp = 0.5, a volume of 1 reaches 0
			// after 20 frames.
			audio_source.volume = audio_source.volume - sp / 10;
			yield return null;
		}
		audio_source.Stop();
		fadeOutDone = true;
		UnityEngine.Debug.Log("MusicController >>>>>>>>>>> FadeOutStop()     ----- END ----- ");
	}

	public virtual void StopAndPlay()
	{
	}

	public virtual void SetupMoodSystem(string[] loops)
	{
	}

	public virtual void OnLevelWasLoaded()
	{
		actual_mood = 0;
	}

	/// <summary>
	/// A request for the current mood does nothing. After the lock expires, the change happens at
	/// once and the lock is extended; inside the lock, only the latest requested mood is kept, and
	/// a single delayed change is scheduled for when the lock ends. With a 15-second lock and a
	/// change at t = 100, a request at t = 105 plays at t = 115.
	/// </summary>
	public virtual void MoodTriggerEnter(int md, float sp)
	{
		if (md == actual_mood)
		{
			return;
		}
		if (UnityEngine.Time.time > next_mood_change_time)
		{
			next_mood_change_time = UnityEngine.Time.time + mood_time_lock;
			StartCoroutine_Auto(ChangeMood(md, sp));
		}
		else
		{
			next_mood = md;
			StopCoroutine("DalayedMoodPlay");
			// Started by name so that the StopCoroutine call above, which also uses the name, can
			// cancel an earlier pending delay.
			StartCoroutine("DalayedMoodPlay", next_mood_change_time - UnityEngine.Time.time);
		}
	}

	public virtual IEnumerator DalayedMoodPlay(float wt)
	{
		yield return new WaitForSeconds(wt);
		next_mood_change_time = UnityEngine.Time.time + mood_time_lock;
		// Speed 10 drops volume by 1 per frame, so the fade-out ends within one frame.
		StartCoroutine_Auto(ChangeMood(next_mood, 10));
	}

	public virtual IEnumerator ChangeMood(int md, float sp)
	{
		UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("MusicController     ChangeMood(md = ", md), " , sp = "), sp), " ) "));
		yield return StartCoroutine_Auto(FadeOutStop(sp));
		actual_mood = md;
		// The mood number is used as an index into the in-game playlist.
		StartMusic(md);
	}

	public virtual IEnumerator FadeInPlay(float tm, float sp)
	{
		fade_in_done = false;
		UnityEngine.Debug.Log("MusicController >>>>>>>>>>> FadeInPlay()     ----- START ----- ");
		audio_source.volume = 0;
		audio_source.time = tm;
		audio_source.Play();
		while (audio_source.volume < music_volume)
		{
			// Raises the volume by sp / 10 each frame until it reaches music_volume; with sp = 0.1
			// and a target of 1, this takes 10 frames.
			audio_source.volume = audio_source.volume + sp / 10;
			yield return null;
		}
		fade_in_done = true;
		UnityEngine.Debug.Log("MusicController >>>>>>>>>>> FadeInPlay()     ----- END ----- ");
	}

	public virtual void ChangeTrack()
	{
		// Wraps to the first track: with 3 tracks, index 2 becomes 3 and then 0.
		actual_track_n++;
		if (actual_track_n >= Extensions.get_length((System.Array)actual_inGame_playlist))
		{
			actual_track_n = 0;
		}
		StartMusic(actual_track_n);
	}

	/// <summary>
	/// Called every second by the InvokeRepeating set up in StartMusic.
	/// </summary>
	public virtual void CheckTrackChange()
	{
		if (!isMenu && !trackChangeLock && !(UnityEngine.Time.time <= next_song_change_time))
		{
			ChangeTrack();
		}
	}

	public virtual void StartMenuMusic()
	{
		if (music_general_disable)
		{
			return;
		}
		UnityEngine.Debug.Log("MusicController >>>>>>>>>>> FadeInPlay()     ----- END ----- ");
		// Always plays the first menu track from its start at the current volume.
		actual_track_adv = menu_music_tracks[0];
		actual_track = LoadTrack(actual_track_adv);
		audio_source.volume = music_volume;
		audio_source.loop = actual_track_adv.will_loop;
		audio_source.clip = actual_track;
		audio_source.Play();
	}

	public virtual IEnumerator InGameMenuMusicIn()
	{
		if (music_general_disable)
		{
			yield break;
		}
		if (actual_track_adv != null)
		{
			// Copies the playing track, or the first playlist entry, before switching so that
			// InGameMenuMusicOut can restore it.
			last_music_track = new MusicTrack(actual_track_adv);
		}
		else
		{
			last_music_track = new MusicTrack(actual_inGame_playlist[0]);
		}
		if (audio_source.isPlaying)
		{
			yield return StartCoroutine_Auto(FadeOutStop(0.6f));
		}
		actual_track_adv = new MusicTrack(inGame_menu_music[in_game_menu_music]);
		audio_source.loop = actual_track_adv.will_loop;
		audio_source.clip = LoadTrack(actual_track_adv);
		// actual_track_last_time was just set by LoadTrack for the menu track.
		if (actual_track_last_time > 1)
		{
			StartCoroutine_Auto(FadeInPlay(actual_track_last_time, 0.3f));
		}
		else
		{
			audio_source.volume = music_volume;
			audio_source.Play();
		}
		isMenu = true;
	}

	public virtual IEnumerator InGameMenuMusicOut()
	{
		if (music_general_disable)
		{
			yield break;
		}
		if (audio_source.isPlaying)
		{
			yield return StartCoroutine_Auto(FadeOutStop(0.6f));
		}
		UnityEngine.Debug.Log(RuntimeServices.op_Addition("MusicController   InGameMenuMusicOut       last_music_track.resource_name = ", last_music_track.resource_name));
		// Reloading the saved copy also reloads its stop position, which FadeOutStop wrote just
		// above.
		actual_track_adv = new MusicTrack(last_music_track);
		audio_source.loop = actual_track_adv.will_loop;
		audio_source.clip = LoadTrack(actual_track_adv);
		if (actual_track_last_time > 1)
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("MusicController   InGameMenuMusicOut       actual_track_last_time = ", actual_track_last_time));
			StartCoroutine_Auto(FadeInPlay(actual_track_last_time, 0.1f));
		}
		else
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("MusicController   InGameMenuMusicOut       actual_track_last_time < 1 = ", actual_track_last_time));
			audio_source.volume = music_volume;
			audio_source.Play();
		}
		isMenu = false;
	}

	public virtual AudioClip LoadTrack(MusicTrack trk)
	{
		// The name and save key are set first, because GenerateTrackSaveName builds the key from
		// actual_track_name.
		actual_track_name = trk.resource_name;
		GenerateTrackSaveName();
		actual_track = (AudioClip)UnityEngine.Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition(resources_root_folder, "/"), trk.resource_name), typeof(AudioClip));
		// Only tracks flagged advanced_start_time resume from a saved position; the rest start at
		// 0.
		if (trk.advanced_start_time)
		{
			actual_track_last_time = UnityEngine.PlayerPrefs.GetFloat(actual_track_save_name);
		}
		else
		{
			actual_track_last_time = 0;
		}
		return actual_track;
	}

	public virtual void StartMusic(int trk)
	{
		if (music_general_disable)
		{
			return;
		}
		audio_source.volume = music_volume;
		// An out-of-range index only logs and leaves playback as it was.
		if (trk < Extensions.get_length((System.Array)actual_inGame_playlist))
		{
			actual_track_adv = actual_inGame_playlist[trk];
			audio_source.clip = LoadTrack(actual_track_adv);
			audio_source.loop = actual_track_adv.will_loop;
			if (actual_track_last_time > 1 && !multiple_tracks_on)
			{
				// Counts only the part of the clip that remains: a 180 s clip resumed at 60 s with
				// a 5 s gap waits 125 s.
				next_track_wait_time = audio_source.clip.length - actual_track_last_time + next_song_wait;
				StartCoroutine_Auto(FadeInPlay(actual_track_last_time, 0.1f));
			}
			else
			{
				next_track_wait_time = audio_source.clip.length + next_song_wait;
				audio_source.Play();
			}
			if (Extensions.get_length((System.Array)actual_inGame_playlist) > 1)
			{
				UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("MusicController >>> StartMusic() <<<< Will invoke ChangeTrack in  : ", next_track_wait_time), " sec? "));
				next_song_change_time = UnityEngine.Time.time + next_track_wait_time;
				// With several tracks, looping is turned off so the timer can move on;
				// CancelInvoke stops the polling from being set up twice, and it restarts 2 s
				// later, then runs every second.
				audio_source.loop = false;
				multiple_tracks_on = true;
				CancelInvoke("CheckTrackChange");
				InvokeRepeating("CheckTrackChange", 2, 1);
			}
		}
		else
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(">>>>>>> MusicController <<<<<<<  StartMusic(", trk), "), request NOT VALID "));
		}
	}

	public virtual IEnumerator PlayTrack(int id, bool forcePlay)
	{
		// When a clip is playing and forcePlay is false, nothing happens; when forced, it fades
		// out at 0.2 volume per frame before starting.
		if (audio_source.isPlaying)
		{
			if (!forcePlay)
			{
				yield break;
			}
			yield return StartCoroutine_Auto(FadeOutStop(2));
		}
		StartMusic(id);
	}

	public virtual void GenerateTrackSaveName()
	{
		// For example, the track name "x" gives the key "Music_track_x_last_stop".
		actual_track_save_name = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Music_track_", actual_track_name), "_last_stop");
	}

	public virtual void Main()
	{
	}
}
