/*
 * Runs a networked dogfight mode, mostly duels. It drives a match from setup to result. Start
 * prepares the scene and waits for the scene controller's start1 flag. MultiplayerGame_real then
 * does a handshake with the network controller: it fills the players array, waits on a series of
 * ready flags with timeouts, and finally sets gameStarted. During play, network callbacks such as
 * ReportKill, ReportDeath, DestroyPlane and SmokeDamage are routed to the right plane controller
 * by player id. The duel thresholds then trigger WonGame or LostGame, which report Game Center
 * scores and show the end panel. Most handlers do nothing unless gameStarted is true.
 */
using System;
using UnityEngine;

[Serializable]
public class MultiplayerModeController : MonoBehaviour
{
    /// <summary>
    /// Loop counter shared by FindPlayerBasedOnId and SetupRemotePlayers, so neither may be called
    /// from inside the other's loop.
    /// </summary>
    private int i = 0;

    public string global_gc_scoreboard;

    public bool gameStarted = false;

    public bool isDuel = false;

    /// <summary>
    /// Duel win threshold: a player whose kills reach this value wins. For example, with 5, the
    /// fifth kill ends the match.
    /// </summary>
    public int duel_win_kill;

    /// <summary>
    /// Duel loss threshold: a player whose deaths reach this value loses, and the other side wins.
    /// </summary>
    public int duel_loose_deaths;

    public GameSessionInfo gameSession_info;

    /// <summary>
    /// Indexed by network player id, not by join order. MultiplayerGame_real sizes it as remote
    /// planes plus one, so ids must run from 0 to that length minus one. Slots can be null after
    /// RemovePlayer or RemoveAllPlayers.
    /// </summary>
    public MultiplayerPlayerInfo[] players;

    /// <summary>
    /// Also indexed by player id: entry id gives the airstrip and direction where that player
    /// spawns.
    /// </summary>
    public StartPositionInfo[] airstrips;

    public GameObject local_player;

    public int local_player_id = 0;

    public string[] planes;

    public bool debug_plane = false;

    public int debug_plane_id;

    public bool debug_gui = false;

    public Multiplayer_DebugController debugController;

    public SceneController_game sceneController;

    public MultiplayerNetworkController multiplayerController;

    public GameObject smoke_damage_effect;

    public string[] gameMode_sound_path;

    public string[] backgroundMusic;

    public MusicController musicController;

    [NonSerialized()]
    public static bool multiplayerGameModeStarted = false;

    public GameObject safe_area_obj;

    private UnityScript.Lang.Array tmp_players;

    private MultiplayerPlayerInfo tmp_player;

    private GameObject tmp_vehicle_prefab;

    /// <summary>
    /// True only while SetupLocalPlayer or SetupRemotePlayers is running; MultiplayerGame_real
    /// loops on it after each call.
    /// </summary>
    private bool setup_players_yield = false;

    public float tmp_dist = 0;

    public Transform tmp_tgt;

    /// <summary>
    /// Shown here as a public flag only; nothing in this class reads or writes it.
    /// </summary>
    public bool is_reMatch = false;

    private float next_wait_time = 0;

    /// <summary>
    /// Set true once remote planes have been built in MultiplayerGame_real, and cleared at the
    /// start of the next setup.
    /// </summary>
    public bool remotePlayers_settedUp = false;

    private int tmp_kills = 0;

    private int tmp_deaths = 0;

    private GameEndWindow gameEnd_window;

    private int actual_kllr;

    private int actual_vctm;

    /// <summary>
    /// While true, ReportKill and LocalPlayerDead ignore events. It is also set during the setup
    /// handshake, so kills arriving before the countdown are dropped.
    /// </summary>
    private bool matchEnded = false;

    private int actual_pl;

    /// <summary>
    /// Guard so that only the first WonGame or LostGame coroutine started in a match runs to the
    /// end.
    /// </summary>
    private bool win_check = false;

    /// <summary>
    /// Snapshot of player records from the last finished match. MultiplayerGame_real uses it to
    /// restore global scores by Game Center id instead of fetching them again.
    /// </summary>
    private MultiplayerPlayerInfo[] tmp_pls;

    /// <summary>
    /// Time until which a plane destruction counts as part of a kill that was just reported, so
    /// DestroyPlane skips its own "crashed" message.
    /// </summary>
    private float kill_check_time = 0;

    private string tmp_msg;

    public virtual int FindPlayerBasedOnId(int id)
    {
        i = 0;
        while (i < this.players.Length)
        {
            if (this.players[i].player_id == id)
            {
                return i;
            }
            i++;
        }
        return 0;
    }

    private bool IsPlayerIndex(int id)
    {
        // Bounds check used before indexing players with an id that came from the network.
        return (this.players != null) && (id >= 0) && (id < this.players.Length);
    }

    public virtual void SetupMusic()
    {
        // Requires a MusicController in the scene; the track list comes from backgroundMusic.
        this.musicController = (MusicController) UnityEngine.Object.FindObjectOfType(typeof(MusicController));
        this.musicController.SetupTrackList(this.backgroundMusic);
    }

    public virtual void SetupSafeAreas()
    {
        // Creates one copy of the safe-area template at each airstrip. Each copy is parented to
        // this object, turned 90 degrees about its local y axis, and raised 6 units. For example,
        // a strip at local height 0 gets a safe area at height 6.
        GameObject safe_area_tmp = null;
        AirstripManager foundAirstrips = (AirstripManager) UnityEngine.Object.FindObjectOfType(typeof(AirstripManager));
        for (int i = 0; i < foundAirstrips.airstrips.Length; i++)
        {
            safe_area_tmp = (GameObject) UnityEngine.Object.Instantiate(this.safe_area_obj, foundAirstrips.airstrips[i].gameObject.transform.position, foundAirstrips.airstrips[i].gameObject.transform.rotation);
            safe_area_tmp.transform.parent = this.gameObject.transform;
            Vector3 angles = safe_area_tmp.transform.localEulerAngles;
            angles.y = safe_area_tmp.transform.localEulerAngles.y + 90;
            safe_area_tmp.transform.localEulerAngles = angles;
            Vector3 position = safe_area_tmp.transform.localPosition;
            position.y = safe_area_tmp.transform.localPosition.y + 6;
            safe_area_tmp.transform.localPosition = position;
        }

        // The template is destroyed once the copies exist, so this can run only once per scene
        // load; a second call would have no object to instantiate.
        UnityEngine.Object.DestroyImmediate(this.safe_area_obj);
    }

    public virtual void LoadModeSounds()
    {
        // Replaces the scene's shot sound with the clip at Resources path "SoundFx/" plus the
        // first entry of gameMode_sound_path.
        this.sceneController.stuffHolder.air_shot =
            (AudioClip) Resources.Load("SoundFx/" + this.gameMode_sound_path[0]);
    }

    public virtual void ReceivedPlayerScore(string[] data_string)
    {
        // Only logs the score fields it receives; it keeps nothing.
        Debug.Log("MultiplayerModeController         ReceivedPlayerScore()    start");
        for (int i = 0; i < data_string.Length; i++)
            Debug.Log("MultiplayerModeController         ReceivedPlayerScore()    data_string[" + i + "] = " +
                      data_string[i]);
    }

    public virtual System.Collections.IEnumerator GetGCScoreForPlayers()
    {
        Debug.Log("MultiplayerModeController     GetGCScoreForPlayers() start ");
        string player_gc_id = null;
        // Resets the received-score counter. WonGame and LostGame later compare it with
        // players.Length to decide whether to report to the leaderboard.
        this.multiplayerController.received_scores = 0;
        for (int i = 0; i < this.players.Length; i++)
        {
            if (!this.players[i].isLocal)
            {
                // Remote players' Game Center ids come from the network controller's
                // remotePlane_info, looked up with slot index i; the local player's id comes from
                // myPlane_info.
                player_gc_id = this.multiplayerController.remotePlane_info[this.multiplayerController.FindPlayerById(i)]
                    .gc_string_id;
            }
            else
            {
                player_gc_id = this.multiplayerController.myPlane_info.gc_string_id;
            }

            // Sends one score request per player, one frame apart. The results arrive
            // asynchronously, not in this loop.
            GameCenterBinding.retrieveScoresForPlayerId(player_gc_id, this.global_gc_scoreboard);
            yield return null;
        }
    }

    public virtual void SetupRemotePlayers(MultiplayerObjectData[] remote_V_data, MultiPlayerInfo[] remote_V_info)
    {
        this.setup_players_yield = true;
        Debug.Log("MultiplayerModeController.js   >>>>>> SetupRemotePlayers()   start");
        this.i = 0;
        // Walks the network controller's remote info count but reads the remote_V_info and
        // remote_V_data arrays passed in, so all three must be the same length and in the same
        // order.
        while (this.i < this.multiplayerController.remotePlane_info.Length)
        {
            Debug.Log("MultiplayerModeController.js   >>>>>> SetupRemotePlayers()   inside for   i  = " + this.i +
                      "  remote_V_info[i].vehicle_name = " + remote_V_info[this.i].vehicle_name);
            // Entries whose id falls outside the players array are skipped silently and leave that
            // slot unchanged.
            if (this.IsPlayerIndex(remote_V_info[this.i].id))
            {
                // The slot is chosen by the remote's player id, not by loop position, and its Game
                // Center id is copied in afterwards.
                this.players[remote_V_info[this.i].id] = new MultiplayerPlayerInfo(this.AddPlayer(remote_V_info[this.i].id,
                    remote_V_info[this.i].pl_name, false, remote_V_data[this.i], remote_V_info[this.i]));
                this.players[remote_V_info[this.i].id].gc_id = remote_V_info[this.i].gc_string_id;
            }
            this.i++;
        }

        this.setup_players_yield = false;
        Debug.Log("MultiplayerModeController.js   >>>>>> SetupRemotePlayers()   end");
    }

    public virtual MultiplayerPlayerInfo AddPlayer(int id, string name_N, bool isLoc,
        MultiplayerObjectData mpl_obj, MultiPlayerInfo pl_info)
    {
        Debug.Log("MultiplayerModeController.js   >>>>>>AddPlayer ()   start      isLoc  = " + isLoc + "   id = " + id);
        // Builds a player record. Remote players get a freshly spawned plane from a prefab; the
        // local player is bound to the PlaneSmoother already in the scene.
        this.tmp_player = new MultiplayerPlayerInfo(id, name_N, isLoc, mpl_obj);
        Debug.Log("MultiplayerModeController.js   >>>>>>AddPlayer ()   start   -----    1 -- ------");
        if (!isLoc)
        {
            Debug.Log(
                "MultiplayerModeController.js   >>>>>>AddPlayer ()   start   -----    1.2    remote player-- ------      v_name = " +
                pl_info.vehicle_name);
            // The Resources path is built from the vehicle name the peer sent. A name N gives
            // "Vehicles/N_Multiplayer", and RespawnRemotePlayer loads that path again later.
            this.tmp_player.vehicle_name = "Vehicles/" + pl_info.vehicle_name + "_Multiplayer";
            Debug.Log(
                "MultiplayerModeController.js   >>>>>>AddPlayer ()   start   -----    1.3    remote player-- ------      tmp_player.vehicle_name = " +
                this.tmp_player.vehicle_name);
            this.tmp_player.plane_prefab = (GameObject) Resources.Load(this.tmp_player.vehicle_name);
            this.tmp_player.player_name = pl_info.pl_name;
            // Also shows the connecting player's name on the wait screen.
            this.multiplayerController.gameGui.guiController.wait_screen_text.text =
                " Connected to player : \n" + this.tmp_player.player_name;
            // If the prefab fails to load, only a log line is written; root_obj and
            // remote_planeController stay unset and the record is still returned.
            if (this.tmp_player.plane_prefab)
            {
                Debug.Log(
                    "MultiplayerModeController.js   >>>>>>AddPlayer ()   start   -----    1.4    remote player-- ------      tmp_player.plane_prefab.name  = " +
                    this.tmp_player.plane_prefab.name);
                this.tmp_player.root_obj = (GameObject) UnityEngine.Object.Instantiate(this.tmp_player.plane_prefab);
                this.tmp_player.remote_planeController =
                    (MultiplayerPlaneController) this.tmp_player.root_obj.GetComponent(
                        typeof(MultiplayerPlaneController));
                // Wires the spawned plane to its network data object, the shared damage effect,
                // its player index and the network controller.
                this.tmp_player.remote_planeController.multiplayer_obj = mpl_obj;
                this.tmp_player.remote_planeController.smoke_damage_effect = this.smoke_damage_effect;
                this.tmp_player.remote_planeController.player_index = id;
                this.tmp_player.remote_planeController.multiplayerController = this.multiplayerController;
            }
            else
            {
                Debug.Log(
                    "MultiplayerModeController.js   >>>>>>AddPlayer ()   start   -----    1.5    remote player-- ------    ERROR !!!!    could not load resource :   " +
                    this.tmp_player.vehicle_name);
            }

            Debug.Log("MultiplayerModeController.js   >>>>>>AddPlayer ()   start   -----    2 -- ------");
        }
        else
        {
            Debug.Log(
                "MultiplayerModeController.js   >>>>>>AddPlayer ()   start   -----    1.2     local player version -- ------");
            this.tmp_player.local_planeController =
                (PlaneSmoother) UnityEngine.Object.FindObjectOfType(typeof(PlaneSmoother));
            // The local plane is told its network data and id, and its collision layer is set to
            // 0.
            this.tmp_player.local_planeController.SetupMultiplayer(mpl_obj, id, this.multiplayerController);
            this.tmp_player.root_obj = this.tmp_player.local_planeController.gameObject;
            this.tmp_player.local_planeController.smoke_damage_effect = this.smoke_damage_effect;
            this.tmp_player.local_planeController.plane.planeController.SetCollisionLayer(0);
        }

        Debug.Log("MultiplayerModeController.js   >>>>>>AddPlayer ()   start   -----    2,2 -- ------");
        return this.tmp_player;
    }

    public virtual void SetupLocalPlayer(int id, MultiplayerObjectData mpl_obj, MultiPlayerInfo v_info)
    {
        this.setup_players_yield = true;
        Debug.Log("MultiplayerModeController.js   >>>>>> SetupLocalPlayer()   start");
        // Like remote players, the local record goes into the slot given by its network id, and
        // local_player_id remembers that slot for all later lookups.
        this.players[id] = new MultiplayerPlayerInfo(this.AddPlayer(id, v_info.pl_name, true, mpl_obj, v_info));
        this.players[id].gc_id = v_info.gc_string_id;
        this.local_player_id = id;
        // Moves the scene's plane to the start airstrip kept for this id and registers this object
        // with the airstrip manager.
        this.sceneController.airstripManager.SetStartPosition(this.airstrips[id].airstrip_id,
            this.airstrips[id].direction_id, this.sceneController.planeScript.gameObject, true);
        this.sceneController.airstripManager.gameModeObj = this.gameObject;
        Debug.Log("MultiplayerModeController.js   >>>>>> SetupLocalPlayer()   end");
        this.setup_players_yield = false;
    }

    public virtual void SetupDuel()
    {
        // Score slot 1 shows deaths and slot 2 shows kills; UpdateLocalDuelGui writes the same
        // labels.
        this.sceneController.main_gui.UpdateScore(1, "Deaths : ", "0");
        this.sceneController.main_gui.UpdateScore(2, "Kills : ", "0");
        Debug.Log(" MutliplayerModeController    >>>>>SetupDuel()  <<<<<    duel setted up  ");
    }

    public virtual void UpdateLocalDuelGui()
    {
        this.sceneController.main_gui.UpdateScore(1, "Deaths : ",
            this.players[this.local_player_id].deaths.ToString());
        this.sceneController.main_gui.UpdateScore(2, "Kills : ", this.players[this.local_player_id].kills.ToString());
    }

    public virtual void GameStart()
    {
        if (isDuel)
        {
            // Points the on-screen arrow at the nearest remote plane; this only happens in duel
            // mode.
            this.sceneController.main_gui.arrowController.SetTarget(FindClosestRemotePlayer());
        }
    }

    public virtual Transform FindClosestRemotePlayer()
    {
        Debug.Log("MultiplayerModeController     FindClosestRemotePlayer(),    start");
        // Without a local plane there is nothing to measure from, so the method returns null.
        if (!this.players[this.local_player_id].root_obj)
        {
            Debug.Log(
                "Error !!!    MultiplayerModeController     FindClosestRemotePlayer(),    trying to find closes target, but local player obj is not currently available");
            return null;
        }
        else
        {
            Debug.Log("MultiplayerModeController     FindClosestRemotePlayer(),    part 2");
            // tmp_dist of 0 means no candidate yet, so the first remote plane is always taken and
            // later ones replace it only when closer. For example, planes at 120 and 80 units end
            // with the one at 80.
            this.tmp_dist = 0;
            for (int i = 0; i < this.players.Length; i++)
            {
                // Skips empty slots, the local player, and remotes whose plane object does not
                // exist. If no remote qualifies, tmp_tgt is not cleared, so the target from an
                // earlier call is returned.
                if (this.players[i] != null && !this.players[i].isLocal && this.players[i].root_obj)
                {
                    if ((Vector3.Distance(this.players[this.local_player_id].root_obj.transform.position,
                         this.players[i].root_obj.transform.position) < this.tmp_dist) || (this.tmp_dist == 0))
                    {
                        this.tmp_dist = Vector3.Distance(
                            this.players[this.local_player_id].root_obj.transform.position,
                            this.players[i].root_obj.transform.position);
                        this.tmp_tgt = this.players[i].root_obj.transform;
                    }
                }
            }

            Debug.Log("MultiplayerModeController     FindClosestRemotePlayer(),    end");
            return this.tmp_tgt;
        }
    }

    public virtual System.Collections.IEnumerator Start()
    {
        Debug.Log("MultiplayerModeController.js   >>>>>> Start() ");
        // The order matters: the scene controller must be found before Setup2 and SetupSafeAreas,
        // and the network controller is found only after start1 is set.
        this.sceneController =
            (SceneController_game) UnityEngine.Object.FindObjectOfType(typeof(SceneController_game));
        this.sceneController.fast_restart = true;
        this.SetupMusic();
        this.Setup2();
        this.SetupSafeAreas();
        while (!this.sceneController.start1)
        {
            yield return null;
        }

        this.multiplayerController =
            (MultiplayerNetworkController) UnityEngine.Object.FindObjectOfType(
                typeof(MultiplayerNetworkController));
        // Registers this component with the network controller so that incoming messages reach the
        // handlers below.
        this.multiplayerController.gameController =
            (MultiplayerModeController) this.gameObject.GetComponent(typeof(MultiplayerModeController));
        if (this.isDuel)
        {
            this.LoadModeSounds();
            this.sceneController.main_gui.UpdateScore(1, "Deaths : ", "0");
            this.sceneController.main_gui.UpdateScore(2, "Kills : ", "0");
        }

        // Countdown mode 0 is used at scene start; ResetFreeFlight uses 1 and the match start uses
        // 5.
        this.StartCoroutine_Auto(this.sceneController.StartCountdown(0));
    }

    /// <summary>
    /// Returns to free flight after a match or a crash outside a match: input is disabled, the
    /// scene restarts, the score labels are cleared and all match flags are reset.
    /// </summary>
    public virtual System.Collections.IEnumerator ResetFreeFlight()
    {
        this.sceneController.inputController.enabled = false;
        this.sceneController.inputController.ResetAllInput();
        this.StartCoroutine_Auto(this.sceneController.FastRestart());
        // Waits for FastRestart to finish before counting down and signalling the network
        // controller.
        while (this.sceneController.fastRestart_yield)
        {
            yield return null;
        }

        this.StartCoroutine_Auto(this.sceneController.StartCountdown(1));
        this.multiplayerController.GameReady();
        this.multiplayerController.gameGui.setup_wait_screen.SetActiveRecursively(false);
        this.multiplayerController.gameGui.guiController.wait_screen_text.text = " Setting up multiplayer game....";
        if (this.isDuel)
        {
            this.sceneController.main_gui.UpdateScore(1, "Deaths : ", "0");
            this.sceneController.main_gui.UpdateScore(2, "Kills : ", "0");
        }

        this.matchEnded = false;
        this.gameStarted = false;
        multiplayerGameModeStarted = false;
    }

    public virtual void MultiplayerGame()
    {
        // Started by string name, so the coroutine can be stopped by that same name.
        this.StartCoroutine("MultiplayerGame_real");
    }

    /// <summary>
    /// Match setup handshake. Each network wait has a deadline of Time.time plus max_wait_time and
    /// also stops if game_running drops. On timeout it shows a message, waits 2 seconds and
    /// disconnects. For example, with max_wait_time 10 at time 100, the game gives up at 110.
    /// </summary>
    public virtual System.Collections.IEnumerator MultiplayerGame_real()
    {
        this.gameStarted = false;
        multiplayerGameModeStarted = false;
        this.win_check = false;
        this.remotePlayers_settedUp = false;
        this.multiplayerController.gameGui.setup_wait_screen.SetActiveRecursively(true);
        // matchEnded is held true during setup so that stray kill and death events are ignored
        // until the match starts.
        this.matchEnded = true;
        this.StartCoroutine_Auto(this.sceneController.FastRestart());
        Debug.Log(" MutliplayerModeController    >>>>> MultiplayerGAme()  <<<<< FastRestart();");
        while (this.sceneController.fastRestart_yield)
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("MultiplayerModeController  MultiplayerGame   yielding : sceneController.fastRestart_yield");
            }

            yield return null;
        }

        this.sceneController.inputController.ResetAllInput();
        this.tmp_players = new UnityScript.Lang.Array();
        // One slot per remote plane plus one for the local player; any players from the previous
        // match are dropped.
        this.players = new MultiplayerPlayerInfo[this.multiplayerController.remotePlane.Length + 1];
        this.SetupLocalPlayer(this.multiplayerController.myPlane_info.id, this.multiplayerController.myPlane,
            this.multiplayerController.myPlane_info);
        while (this.setup_players_yield)
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("MultiplayerModeController  MultiplayerGame   yielding : setup_players_yield");
            }

            yield return null;
        }

        this.next_wait_time = Time.time + this.multiplayerController.max_wait_time;
        // Tells peers that this player's local setup is done; the message is the tag
        // "RemotePlayerReady1", a '#', then the local id.
        this.tmp_msg = "RemotePlayerReady1" + "#" + this.multiplayerController.myPlane_info.id;
        this.multiplayerController.SendReliableData(this.tmp_msg);
        Debug.Log(" MutliplayerModeController    >>>>> MultiplayerGAme()  <<<<< sent      RemotePlayerReady1 message with id : " +
                  this.multiplayerController.myPlane_info.id + "   now waiting for other player ready");
        while (!this.multiplayerController.canStartGame)
        {
            if ((Time.time >= this.next_wait_time) || !this.multiplayerController.game_running)
            {
                Debug.Log(
                    "MultiplayerModeController.js   >>>>>> Connection Timed out....... or remote player is idle");
                this.multiplayerController.gameGui.guiController.wait_screen_text.text =
                    " ARGH...\n probable connection  problems... \n disconnecting from match.";
                yield return new WaitForSeconds(2);
                this.multiplayerController.DisconnectFromMatch();
                yield break;
            }

            yield return null;
        }

        // A new deadline starts for each wait stage, so the total setup can take several times
        // max_wait_time.
        this.next_wait_time = Time.time + this.multiplayerController.max_wait_time;
        if (this.multiplayerController.voice_chat == 1)
        {
            this.multiplayerController.gameGui.guiController.wait_screen_text.text =
                " Waiting for voice chat setup...";
        }

        Debug.Log(
            " MutliplayerModeController    >>>>> MultiplayerGAme()  <<<<<     waiting for  voice chat handling ");
        while (!this.multiplayerController.voice_chat_handled)
        {
            if ((Time.time >= this.next_wait_time) || !this.multiplayerController.game_running)
            {
                Debug.Log(
                    "MultiplayerModeController.js   >>>>>> Connection Timed out....... or remote player is idle");
                this.multiplayerController.gameGui.guiController.wait_screen_text.text =
                    " ARGH...\n probable connection  problems... \n disconnecting from match.";
                yield return new WaitForSeconds(2);
                this.multiplayerController.DisconnectFromMatch();
                yield break;
            }

            yield return null;
        }

        this.multiplayerController.gameGui.guiController.wait_screen_text.text = " Setting More things up";
        Debug.Log(
            " MutliplayerModeController    >>>>> MultiplayerGAme()  <<<<<    will now       SetupRemotePlayers()    multiplayerController.remotePlane.length =  " +
            this.multiplayerController.remotePlane.Length);
        // Remote planes are built only after the first ready exchange and the voice chat stage,
        // because they need the peers' vehicle info.
        this.SetupRemotePlayers(this.multiplayerController.remotePlane, this.multiplayerController.remotePlane_info);
        while (this.setup_players_yield)
        {
            yield return null;
        }

        this.remotePlayers_settedUp = true;
        Debug.Log(
            " MutliplayerModeController    >>>>> MultiplayerGAme()  <<<<<  GetGCScoreForPlayers();\t DONE     ,  now    yield WaitForSeconds(3);  ");
        // Fixed 3-second pause before telling the network controller this player is ready.
        yield return new WaitForSeconds(3);
        Debug.Log(
            " MutliplayerModeController    >>>>> MultiplayerGAme()  <<<<<  yield WaitForSeconds(3);\t DONE     ,  now    yield WaitForSeconds(3);  ");
        this.multiplayerController.GameReady(this.multiplayerController.myPlane_info.id);
        this.next_wait_time = Time.time + this.multiplayerController.max_wait_time;
        Debug.Log(
            " MutliplayerModeController    >>>>> MultiplayerGAme()  <<<<<    now waiting for      canStartGame2     ");
        // Second ready barrier: the game waits until the network controller reports that every
        // side has finished building planes.
        while (!this.multiplayerController.canStartGame2)
        {
            if ((Time.time >= this.next_wait_time) || !this.multiplayerController.game_running)
            {
                Debug.Log(
                    "MultiplayerModeController.js   >>>>>> Connection Timed out....... or remote player is idle");
                this.multiplayerController.gameGui.guiController.wait_screen_text.text =
                    " ARGH ! \n probable connection  problems... \n disconnecting from match.";
                yield return new WaitForSeconds(2);
                this.multiplayerController.DisconnectFromMatch();
                yield break;
            }

            yield return null;
        }

        Debug.Log(" MutliplayerModeController    >>>>> MultiplayerGAme()  <<<<<    players ready for game !  ");
        if (this.isDuel)
        {
            this.SetupDuel();
        }

        // After a rematch, global scores are copied from the last match's snapshot by Game Center
        // id. Otherwise, when Game Center is in use, they are requested again.
        if ((this.tmp_pls != null) && (this.tmp_pls.Length > 0))
        {
            this.CheckTmp_pls();
        }
        else if (this.multiplayerController.using_gameCenter)
        {
            this.StartCoroutine_Auto(this.GetGCScoreForPlayers());
        }

        this.sceneController.inputController.enabled = false;
        this.StartCoroutine_Auto(this.sceneController.StartCountdown(5));
        this.multiplayerController.GameReady();
        this.sceneController.main_gui.SetupArrow();
        this.sceneController.main_gui.arrowController.SetTarget(this.FindClosestRemotePlayer());
        if (this.debug_gui)
        {
            this.debugController =
                (Multiplayer_DebugController) UnityEngine.Object.FindObjectOfType(typeof(Multiplayer_DebugController));
            if (this.debugController)
            {
                this.debugController.Setup();
            }
        }

        // These flags open the gameplay handlers; up to here most network callbacks returned
        // early.
        this.matchEnded = false;
        this.gameStarted = true;
        multiplayerGameModeStarted = true;
        this.musicController.StartMusic(0);
        if (this.multiplayerController.voice_chat == 1)
        {
            this.multiplayerController.HandleMic(true);
        }

        Debug.Log(" MutliplayerModeController    >>>>> MultiplayerGAme()  <<<<<    gameStarted = true;  ");
    }

    public virtual void RespawnLocalPlayer()
    {
        // Finds the PlaneSmoother in the scene again and rebinds it as it was at setup, with the
        // same network data, id, damage effect and collision layer.
        this.players[this.local_player_id].local_planeController =
            (PlaneSmoother) UnityEngine.Object.FindObjectOfType(typeof(PlaneSmoother));
        this.players[this.local_player_id].local_planeController.SetupMultiplayer(
            this.multiplayerController.myPlane, this.multiplayerController.myPlane_info.id,
            this.multiplayerController);
        this.players[this.local_player_id].root_obj =
            this.players[this.local_player_id].local_planeController.gameObject;
        this.players[this.local_player_id].local_planeController.smoke_damage_effect =
            this.smoke_damage_effect;
        this.players[this.local_player_id].local_planeController.plane.planeController.SetCollisionLayer(0);
        // Puts the plane back at this player's own start airstrip and points the arrow at the
        // nearest remote again.
        this.sceneController.airstripManager.SetStartPosition(this.airstrips[this.local_player_id].airstrip_id,
            this.airstrips[this.local_player_id].direction_id, this.sceneController.planeScript.gameObject,
            true);
        this.sceneController.airstripManager.gameModeObj = this.gameObject;
        this.sceneController.main_gui.arrowController.SetTarget(FindClosestRemotePlayer());
    }

    public virtual void RespawnRemotePlayer(int id)
    {
        Debug.Log("MultiplayerModeController     RespawnRemotePlayer(" + id + ")");
        if (!this.gameStarted)
        {
            return;
        }

        if (this.IsPlayerIndex(id) &&
            this.players[id] != null)
        {
            // The old plane is removed at once, not at the end of the frame, before the new one is
            // created from the stored vehicle path.
            UnityEngine.Object.DestroyImmediate(this.players[id].root_obj);
            Debug.Log("MultiplayerModeController    RespawnRemotePlayer        id = " + id +
                      "   jsut destroyed old remote plane object !                  players[id].vehicle_name =" +
                      this.players[id].vehicle_name);
            this.players[id].plane_prefab = (GameObject) Resources.Load(this.players[id].vehicle_name);
            this.players[id].root_obj = (GameObject) UnityEngine.Object.Instantiate(this.players[id].plane_prefab);
            this.players[id].remote_planeController =
                (MultiplayerPlaneController) this.players[id].root_obj.GetComponent(
                    typeof(MultiplayerPlaneController));
            this.players[id].remote_planeController.player_index = id;
            // Player id is mapped to the position in the network controller's remote arrays by
            // FindRemotePlayerById, which falls back to position 0 when the id is not found.
            this.players[id].remote_planeController.multiplayer_obj =
                this.multiplayerController.remotePlane[this.FindRemotePlayerById(id)];
            this.players[id].remote_planeController.multiplayerController = this.multiplayerController;
            this.players[id].remote_planeController.smoke_damage_effect = this.smoke_damage_effect;
            this.sceneController.main_gui.arrowController.SetTarget(FindClosestRemotePlayer());
        }
        else
        {
            Debug.Log("MultiplayerModeController    RespawnRemotePlayer        id = " + id + "   ERROR ! ");
        }
    }

    public virtual int FindRemotePlayerById(int id)
    {
        // Linear search of remotePlane_info for a matching id. It returns 0 when none matches, so
        // an unknown id uses the first remote's data.
        int i = 0;
        while (i < this.multiplayerController.remotePlane_info.Length)
        {
            if (this.multiplayerController.remotePlane_info[i].id == id)
            {
                return i;
            }

            i++;
        }

        return 0;
    }

    public virtual void Setup2()
    {
        this.sceneController.fast_restart = true;
        // Requires an object named "gameEnd_window" carrying a GameEndWindow; it is hidden until a
        // match ends.
        this.gameEnd_window =
            (GameEndWindow) GameObject.Find("gameEnd_window").GetComponent(typeof(GameEndWindow));
        this.gameEnd_window.gameObject.SetActiveRecursively(false);
    }

    public virtual void ReportDeath(int id, int deaths)
    {
        if (!this.gameStarted)
        {
            return;
        }

        if (!this.IsPlayerIndex(id) || this.players[id] == null)
        {
            return;
        }

        // The reported death count replaces the stored one rather than adding to it, so a repeated
        // message does not count a death twice.
        this.players[id].deaths = deaths;
        if (this.isDuel)
        {
            this.CheckDuelVictoryConditions();
        }
    }

    public virtual void ReportKill(int kllr, int vctm)
    {
        // Kills are ignored once a winner is decided and before the match starts.
        if (this.matchEnded)
        {
            return;
        }

        if (!this.gameStarted)
        {
            return;
        }

        if (!this.IsPlayerIndex(kllr) || !this.IsPlayerIndex(vctm) || this.players[kllr] == null ||
            this.players[vctm] == null)
        {
            return;
        }

        this.StartCoroutine_Auto(this.musicController.PlayTrack(0, false));
        this.sceneController.main_gui.OnScreenMessageDisplay(this.players[kllr].player_name + "\n   shot down Player  \n " + this.players[vctm].player_name, 1, true);
        // Opens a one-second window. A DestroyPlane arriving within it is treated as part of this
        // kill and does not show its own "crashed" message.
        this.kill_check_time = Time.time + 1;
        this.actual_kllr = kllr;
        this.actual_vctm = vctm;
        Debug.Log("MultiplayerModeController       ReportKill(kllr = " + kllr + "   vctm = " + vctm +
                  "  )       players[actual_kllr].global_score = " + this.players[this.actual_kllr].global_score);
        // Only the killer's kill count changes here; the victim's deaths come separately through
        // ReportDeath or LocalPlayerDead.
        this.players[this.actual_kllr].kills = this.players[this.actual_kllr].kills + 1;
        Debug.Log(
            "MultiplayerModeController           >>>>>>>    multiplayerController.received_scores   = " +
            this.multiplayerController.received_scores);
        Debug.Log("MultiplayerModeController       ReportKill(kllr = " + kllr + "   vctm = " + vctm +
                  "  ) Kill Added      players[actual_kllr].global_score = " +
                  this.players[this.actual_kllr].global_score);
        if (this.actual_kllr == this.local_player_id)
        {
            Debug.Log("MultiplayerModeController       ReportKill(kllr = " + kllr + "   vctm = " + vctm +
                      "  )       actuall_kllr = local_player_id          players[actual_kllr].global_score_received = " +
                      this.players[this.actual_kllr].global_score_received);
            this.UpdateLocalDuelGui();
        }

        // Checked whether or not the mode is a duel, unlike in ReportDeath and DestroyPlane.
        this.CheckDuelVictoryConditions();
    }

    public virtual void CheckDuelVictoryConditions()
    {
        if (!this.gameStarted)
        {
            return;
        }

        Debug.Log("MultiplayerModeController     CheckDuelVictoryConditions  !   ! !");
        // Checks every non-null slot. Kills reaching duel_win_kill decide the match before deaths
        // are looked at. The result is judged from the local player's side: the local player
        // reaching the kill limit, or a remote reaching the death limit, is a win.
        for (int i = 0; i < this.players.Length; i++)
        {
            if (this.players[i] == null)
            {
                Debug.Log("MultiplayerModeController    CheckDuelVictoryConditions    ERROR !!!!        players[ " +
                          i + " ]     is null");
                continue;
            }

            if (this.players[i].kills >= this.duel_win_kill)
            {
                this.matchEnded = true;
                if (i == this.local_player_id)
                {
                    // Several slots can meet a condition in one pass and start several coroutines,
                    // but win_check makes only the first one started run on.
                    this.StartCoroutine_Auto(this.WonGame());
                }
                else
                {
                    this.StartCoroutine_Auto(this.LostGame());
                }
            }
            else if (this.players[i].deaths >= this.duel_loose_deaths)
            {
                this.matchEnded = true;
                if (i == this.local_player_id)
                {
                    this.StartCoroutine_Auto(this.LostGame());
                }
                else
                {
                    this.StartCoroutine_Auto(this.WonGame());
                }
            }
        }
    }

    public virtual void UpdateGlobalScores()
    {
        for (int i = 0; i < this.players.Length; i++)
        {
            // Adds this match's kills to each player's running global score. Called only when
            // every player's Game Center score has arrived.
            this.players[i].global_score = this.players[i].global_score + this.players[i].kills;
        }
    }

    public virtual void CreateTmpPlArray()
    {
        // Copies every non-null slot into the snapshot at the same index; empty slots stay null.
        this.tmp_pls = new MultiplayerPlayerInfo[this.players.Length];
        for (int i = 0; i < this.players.Length; i++)
        {
            if (this.players[i] != null)
            {
                this.tmp_pls[i] = new MultiplayerPlayerInfo(this.players[i]);
            }
        }
    }

    public virtual void DeleteTmpPlArray()
    {
        this.tmp_pls = null;
    }

    public virtual int CheckTmp_pls()
    {
        // Compares every current slot with every snapshot entry by Game Center id and copies
        // global score and rank on each match. It returns the number of matches.
        int matched = 0;
        for (int i = 0; i < this.players.Length; i++)
        {
            for (int j = 0; j < this.tmp_pls.Length; j++)
            {
                if (this.players[i].gc_id == this.tmp_pls[j].gc_id)
                {
                    this.players[i].global_score = this.tmp_pls[j].global_score;
                    this.players[i].global_rank = this.tmp_pls[j].global_rank;
                    matched++;
                }
            }
        }

        return matched;
    }

    public virtual System.Collections.IEnumerator WonGame()
    {
        if (this.win_check)
        {
            yield break;
        }

        // The leaderboard is updated only when Game Center is in use and one score has arrived for
        // each player slot; otherwise the match result is still shown but nothing is reported.
        if (this.multiplayerController.using_gameCenter &&
            (this.multiplayerController.received_scores == this.players.Length))
        {
            Debug.Log(
                "MultiplayerModeController >>>>>>>>>>>>>>>       Reporting Score to game Center  STEP 1:  players[local_player_id].global_score = " +
                this.players[this.local_player_id].global_score);
            this.UpdateGlobalScores();
            Debug.Log(
                "MultiplayerModeController >>>>>>>>>>>>>>>       Reporting Score to game Center STEP 2:  players[local_player_id].global_score = " +
                this.players[this.local_player_id].global_score);
            GameCenterBinding.reportScore(this.players[this.local_player_id].global_score,
                this.global_gc_scoreboard);
        }
        else
        {
            Debug.Log(
                "MultiplayerModeController      LostGame()   >>>>>>>>>>>>>>>>>>>>>>>>>>   GAME CENTER LEADERBOARD ERROR !!!!!!!!  <<<<<<<<<<<<<<<<<<<<<<");
        }

        // Set before the first yield, so a LostGame or WonGame started later in the same frame
        // exits at its first check.
        this.win_check = true;
        Debug.Log("MultiplayerModeController     Won Game !   ! !");
        yield return new WaitForSeconds(2);
        this.matchEnded = true;
        this.sceneController.main_gui.OnScreenMessageDisplay("Victory", 2, true);
        this.UpdateGameSessionInfo(true);
        yield return new WaitForSeconds(5);
        // The snapshot is taken after the match so that the next MultiplayerGame_real can restore
        // global scores from it.
        this.CreateTmpPlArray();
        if (!this.multiplayerController.using_gameCenter)
        {
            this.multiplayerController.gameGui.guiController.duel_end_screen_controller.ShowPanel(true, null, null);
        }
        else if (this.multiplayerController.received_scores == this.players.Length)
        {
            this.multiplayerController.gameGui.guiController.duel_end_screen_controller.ShowPanel(true, null, null);
        }
        else
        {
            this.multiplayerController.gameGui.guiController.duel_end_screen_controller.ShowPanel(true, null, null);
        }

        this.gameStarted = false;
        multiplayerGameModeStarted = false;
    }

    public virtual System.Collections.IEnumerator LostGame()
    {
        if (this.win_check)
        {
            yield break;
        }

        // Here the guard is set before the score report, unlike in WonGame, but both set it before
        // the first yield.
        this.win_check = true;
        if (this.multiplayerController.using_gameCenter &&
            (this.multiplayerController.received_scores == this.players.Length))
        {
            Debug.Log(
                "MultiplayerModeController >>>>>>>>>>>>>>>       Reporting Score to game Center  STEP 1:  players[local_player_id].global_score = " +
                this.players[this.local_player_id].global_score);
            this.UpdateGlobalScores();
            Debug.Log(
                "MultiplayerModeController >>>>>>>>>>>>>>>       Reporting Score to game Center STEP 2:  players[local_player_id].global_score = " +
                this.players[this.local_player_id].global_score);
            GameCenterBinding.reportScore(this.players[this.local_player_id].global_score,
                this.global_gc_scoreboard);
        }
        else
        {
            Debug.Log(
                "MultiplayerModeController      LostGame()   >>>>>>>>>>>>>>>>>>>>>>>>>>   GAME CENTER LEADERBOARD ERROR !!!!!!!!  <<<<<<<<<<<<<<<<<<<<<<");
        }

        Debug.Log("MultiplayerModeController     LOST Game !   ! !");
        yield return new WaitForSeconds(2);
        this.matchEnded = true;
        this.sceneController.main_gui.OnScreenMessageDisplay("Defeat...", 2, true);
        yield return new WaitForSeconds(5);
        // Unlike WonGame, the snapshot is taken before the session totals are updated; neither
        // depends on the other.
        this.CreateTmpPlArray();
        this.UpdateGameSessionInfo(false);
        if (!this.multiplayerController.using_gameCenter)
        {
            this.multiplayerController.gameGui.guiController.duel_end_screen_controller.ShowPanel(false, null, null);
        }
        else if (this.multiplayerController.received_scores == this.players.Length)
        {
            this.multiplayerController.gameGui.guiController.duel_end_screen_controller.ShowPanel(false, null, null);
        }
        else
        {
            this.multiplayerController.gameGui.guiController.duel_end_screen_controller.ShowPanel(false, null, null);
        }

        this.gameStarted = false;
        multiplayerGameModeStarted = false;
    }

    public virtual void RematchButton()
    {
    }

    public virtual void ResetPlayerInfo()
    {
        // Clears match counters only. Global score and rank stay, and a null slot in players is
        // not skipped here.
        for (int i = 0; i < this.players.Length; i++)
        {
            this.players[i].kills = 0;
            this.players[i].deaths = 0;
        }
    }

    public virtual void UpdateGameSessionInfo(bool won)
    {
        if (won)
        {
            // Adds the local player's result to session totals. For example, a win with 3 kills
            // and 2 deaths adds 1 win, 3 kills and 2 deaths.
            this.gameSession_info.total_matches_won = this.gameSession_info.total_matches_won + 1;
        }
        else
        {
            this.gameSession_info.total_matches_lost = this.gameSession_info.total_matches_lost + 1;
        }

        this.gameSession_info.total_kills = this.gameSession_info.total_kills +
                                            this.players[this.local_player_id].kills;
        this.gameSession_info.total_deaths = this.gameSession_info.total_deaths +
                                             this.players[this.local_player_id].deaths;
    }

    public virtual void SimpleHit(int h_id, int s_id, float dmg)
    {
        if (!this.gameStarted)
        {
            return;
        }

        // Only hits on the local plane are applied here, with the shooter id passed along; hits on
        // remote planes are left to their owners.
        if (h_id == this.local_player_id)
        {
            this.players[h_id].local_planeController.MultiplayerSimpleHit(dmg, s_id);
        }
    }

    public virtual void SmokeDamage(int pl_id)
    {
        if (!this.gameStarted)
        {
            return;
        }

        if (!this.IsPlayerIndex(pl_id) || this.players[pl_id] == null)
        {
            return;
        }

        // Chooses the controller by comparing with local_player_id, while DestroyPart and
        // DestroyPlane use the record's isLocal flag.
        if (pl_id == this.local_player_id)
        {
            this.players[pl_id].local_planeController.HandleSmokeDamage();
        }
        else
        {
            this.players[pl_id].remote_planeController.HandleSmokeDamage();
        }
    }

    public virtual void DestroyPart(int pl_id, int pt_id)
    {
        if (!this.gameStarted)
        {
            return;
        }

        if (!this.IsPlayerIndex(pl_id) || this.players[pl_id] == null)
        {
            return;
        }

        if (this.players[pl_id].isLocal)
        {
            this.players[pl_id].local_planeController.DestroyPart(pt_id);
        }
        else
        {
            this.players[pl_id].remote_planeController.DestroyPart(pt_id);
        }
    }

    public virtual void DestroyPlane(int pl_id)
    {
        if (!this.gameStarted)
        {
            return;
        }

        if (!this.IsPlayerIndex(pl_id) || this.players[pl_id] == null)
        {
            return;
        }

        if (this.players[pl_id].isLocal)
        {
            this.players[pl_id].local_planeController.DestroyPlane();
        }
        else
        {
            this.players[pl_id].remote_planeController.DestroyPlane();
        }

        // Shows the "crashed" message only when no kill was reported within the last second.
        if (Time.time > this.kill_check_time)
        {
            this.sceneController.main_gui.OnScreenMessageDisplay(
                this.players[pl_id].player_name + " \n  crashed... ", 1, true);
        }

        if (this.isDuel)
        {
            this.CheckDuelVictoryConditions();
        }
    }

    public virtual System.Collections.IEnumerator LocalPlayerDead()
    {
        // After a decided match a death is ignored; outside a match it only resets free flight.
        if (this.matchEnded)
        {
            yield break;
        }

        if (!this.gameStarted)
        {
            this.StartCoroutine_Auto(this.ResetFreeFlight());
            yield break;
        }

        this.players[this.local_player_id].deaths = this.players[this.local_player_id].deaths + 1;
        // Sends the new total as "ReportDeath#id#deaths", for example "ReportDeath#1#3". Peers
        // store it with ReportDeath, which overwrites rather than adds.
        this.tmp_msg = "ReportDeath" + "#" + this.local_player_id + "#" + this.players[this.local_player_id].deaths;
        this.multiplayerController.SendReliableData(this.tmp_msg);
        this.UpdateLocalDuelGui();
        this.sceneController.inputController.enabled = false;
        this.sceneController.inputController.ResetAllInput();
        if (this.isDuel)
        {
            this.CheckDuelVictoryConditions();
        }

        // Five-second pause before respawn. If the victory check ended the match meanwhile, the
        // player goes back to free flight instead.
        yield return new WaitForSeconds(5);
        if (this.matchEnded)
        {
            this.StartCoroutine_Auto(this.ResetFreeFlight());
            yield break;
        }

        this.players[this.local_player_id].local_planeController.PrepareRespawn();
        // Tells peers to rebuild this player's remote copy, then restarts the scene locally and
        // respawns at this player's airstrip.
        this.tmp_msg = "RespawnRemote" + "#" + this.local_player_id;
        this.multiplayerController.SendReliableData(this.tmp_msg);
        this.StartCoroutine_Auto(this.sceneController.FastRestart());
        while (this.sceneController.fastRestart_yield)
        {
            yield return null;
        }

        this.RespawnLocalPlayer();
        // Input was disabled at the moment of death and is turned back on only after respawn
        // finishes.
        this.sceneController.inputController.enabled = true;
        this.sceneController.main_gui.loadingPanel.gameObject.SetActiveRecursively(false);
        yield break;
    }

    public virtual void SimpleShotFromPlayer(int s_id, int cw)
    {
        if (!this.IsPlayerIndex(s_id) || this.players[s_id] == null)
        {
            return;
        }

        // Fires the shooter's remote plane controller, so s_id is expected to be a remote slot.
        this.players[s_id].remote_planeController.Fire(cw);
    }

    public virtual void PlayerKilled(int d_id, object s_id)
    {
    }

    public virtual void SetKillCam(int s_id)
    {
        if (!this.IsPlayerIndex(s_id) || this.players[s_id] == null)
        {
            return;
        }

        // The camera follows the shooter's plane and also looks at it, since both arguments are
        // the same transform.
        if (this.players[s_id].root_obj.transform)
        {
            this.sceneController.cameraController.SetTarget(this.players[s_id].root_obj.transform,
                this.players[s_id].root_obj.transform);
        }
    }

    public virtual void Landed()
    {
        // Sends "PlaneRepaired" with the local id after landing.
        this.tmp_msg = "PlaneRepaired" + "#" + this.local_player_id;
        this.multiplayerController.SendReliableData(this.tmp_msg);
    }

    public virtual void RemotePlaneLanded(int id)
    {
        // Checks the slot and the remote controller before clearing smoke, since the id comes from
        // the network.
        if (this.IsPlayerIndex(id) &&
            this.players[id] != null && this.players[id].remote_planeController)
        {
            this.players[id].remote_planeController.TurnOffSmokeDamage();
        }
    }

    public virtual void StartDuelMatch()
    {
    }

    public virtual void EndDuelMatch()
    {
    }

    public virtual void ReMatch()
    {
    }

    public virtual void RemovePlayer(int id)
    {
        Debug.Log("MultiplayerModeController >>>>> RemovePlayer(" + id + ")    ");
        // The local player is never removed; that case is only logged.
        if (id != this.local_player_id)
        {
            // An invalid or already empty slot returns early, before the game flags are cleared.
            if ((id < 0) || (id >= this.players.Length) || (this.players[id] == null))
            {
                Debug.Log("MultiplayerModeController   RemovePlayer(id = " + id +
                          " )       trying to remove a null player ");
                return;
            }

            // The disconnect message is shown and the plane is destroyed at the end of the frame.
            // The slot is set to null, so later handlers skip it through their null checks.
            this.sceneController.main_gui.OnScreenMessageDisplay("Argh...\n " + this.players[id].player_name + "  \n disconnected.... ", 2,
                true);
            if ((this.players != null) && (this.players.Length > id) &&
                this.players[id] != null)
            {
                if (this.players[id].root_obj)
                {
                    UnityEngine.Object.Destroy(this.players[id].root_obj);
                }

                this.players[id] = null;
            }
        }
        else
        {
            Debug.Log("MultiplayerModeController >>>>> RemovePlayer(" + id +
                      ")    trying to remove local player.....   something is not going as expected ! ");
        }

        // Any removal that gets this far, including an attempt on the local id, ends the running
        // match state.
        this.gameStarted = false;
        multiplayerGameModeStarted = false;
    }

    public virtual void RemoveAllPlayers()
    {
        // The flags are cleared first, so the mode stops even when no players array exists yet.
        this.gameStarted = false;
        multiplayerGameModeStarted = false;
        if (this.players == null)
        {
            Debug.Log(
                "MultiplayerModeController      RemoveAllPlayers()    no players array created yet,   ending function ! ");
            return;
        }

        for (int i = 0; i < this.players.Length; i++)
        {
            if ((this.players[i] != null) && this.players[i].root_obj)
            {
                UnityEngine.Object.Destroy(this.players[i].root_obj);
            }

            this.players[i] = null;
        }
    }

    public virtual System.Collections.IEnumerator Crash()
    {
        // Outside a match a crash ends the session: after 2 seconds the end window shows a
        // message, and 0.1 seconds later the game is paused. During a match it becomes a normal
        // death and respawn.
        if (!this.gameStarted)
        {
            yield return new WaitForSeconds(2);
            this.sceneController.main_gui.gameEnd_window.UpdatePanel("You crashed your plane.... better luck next time :) ", string.Empty);
            this.sceneController.main_gui.gameEnd_window.SetupButtons(0);
            yield return new WaitForSeconds(0.1f);
            this.sceneController.guiController.PauseGame();
        }
        else
        {
            this.StartCoroutine_Auto(this.LocalPlayerDead());
        }
    }
}
