/*
 * Central game object reached through the static i property. It keeps the current GameState, the
 * screen edges in world units, counters and flags, and relays gameplay events through one Trigger
 * method per event, each of which invokes subscribers only when there are any. State moves through
 * SetGameState, which raises OnStateChange. HandleOnStateChange, subscribed in Awake, then
 * installs per-frame callbacks that Update runs every frame. Intro advances to MainMenu on its
 * own, and input there calls PrepareGame to reach StartGame. A restart reloads the scene and
 * carries a static flag into the new instance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;

public enum GameState
{
    NullState,
    Intro,
    MainMenu,
    StartGame,
    Game,
    End,
    Share,
}
public enum HitPosition
{
    TopLeft,
    TopRight,
    TopMiddle,
    BottomLeft,
    BottomRight,
    BottomMiddle,
    Middle,    
}

public enum HeatState
{
    NullState,
    Cool,
    Medium,
    Hot,
    Heating,
    Overheat,
    Standard,
    FinishedOverheat,
    Zombie,
    GrumzyZombie,
}

//Singleton, accessed through G.i, used to store game state, farms out events to provide single, clear access points, stores most game parameters
public class G : MonoBehaviour {
	
	public bool superInvul = false;
	public Color col;
	public float skinWidth;
	public PlayerMovement playerMove;
	public int numBounces;
	public float BOT_SCREEN_EDGE;
	public float TOP_SCREEN_EDGE;
	public float LEFT_SCREEN_EDGE;
	public float RIGHT_SCREEN_EDGE;
	public GameObject playerObj;
	public List<GameObject> enemies;
	public List<Enemy2Controller> g2Enemies;
	public List<Enemy3Controller> g3Enemies;
	public int g2EnemyCount;
	public int g3EnemyCount;
	public float heatupTime;
	public float heatupPercent;
	public float timeToCool;
	public float increaseFactor;
	public bool isOverheated;
	public GameObject instructionPanel;
	public GameObject glowBtn;
	public Action<GameState> OnComplete;
	public GameState nextState;

    public delegate void BounceIncrease(int numBounces);
    public event BounceIncrease OnBounceIncrease;
	public event BounceIncrease OnBounceAdd;

    public bool shouldMove = true;

    public delegate void HeatingEvent(HeatState state);
    public event HeatingEvent OnHeating;

    public delegate void HeatEvent(int state);
    public event HeatEvent OnHeatUp;

    public delegate void TimedGameEvent(bool isStart, float duration);
    public event TimedGameEvent OnSuperInvul;

    public delegate void GameEvent(bool isStart);
    public event GameEvent Overheated;

    public event GameEvent OnBossSpawn;
    public event GameEvent OnPlayerInvul;
    public event GameEvent OnPlayerChangeDirection;
    public event GameEvent OnPlayerShield;
    public event GameEvent OnTutorial;
    public event GameEvent OnPlayerInvulStart;

	//delgate used for the OnStateUpdateHandler event. Any subscriber will have their functions called in the game's update
	public delegate void OnStateUpdate();
	public event OnStateUpdate OnStateUpdateHandler;

	//delegate for the OnStateChange event, subscribers much match this signature to have their function called when the state changes
	public delegate void OnStateChangeHandler(GameState nextState);
	public event OnStateChangeHandler OnStateChange;

	void OnBounce(int num) {
	}

	/// <summary>
	/// Static, so these values outlive a scene reload, unlike the instance fields.
	/// </summary>
	public static int[] bounceIncreaseLevels;
	public static float[] increasePerBounce = null; 

    /// <summary>
    /// The event fires, and currentHeatState is recorded, only when there is a subscriber and the
    /// state differs from the last one sent. With no subscribers, currentHeatState keeps its old
    /// value.
    /// </summary>
    public void TriggerOnHeating(HeatState state) {
        if (this.OnHeating != null && currentHeatState != state) {
            this.OnHeating(state);
            currentHeatState = state;
        }
    }

    public void TriggerHeating(int state) {
        if (this.OnHeatUp != null) {
            this.OnHeatUp(state);
        }
    }

	public void TriggerBounceIncrease(int numBounces)
	{
		if (this.OnBounceIncrease != null)
		{
			this.OnBounceIncrease(numBounces);
		}
	}

	public void TriggerBounceAdd(int numToAdd)
	{
		if (this.OnBounceAdd != null)
		{
			this.OnBounceAdd(numToAdd);
		}
    }

    /// <summary>
    /// The flag is stored before notifying, so subscribers that read G.i.superInvul see the new
    /// value.
    /// </summary>
    public void TriggerSuperInvul(bool isInvul, float duration) {
        this.superInvul = isInvul;
        if (this.OnSuperInvul != null) {
            this.OnSuperInvul(isInvul, duration);
        }
        
    }

    public void TriggerPlayerInvulStart(bool isStart) {
        if (OnPlayerInvulStart != null) {
            OnPlayerInvulStart(isStart);
        }
    }

    public void TriggerStartTutorial(bool isStart) {
        if (OnTutorial != null) {
            OnTutorial(isStart);
        }
    }

    public void TriggerPlayerShield(bool isShielded) {
        if (OnPlayerShield != null) {
            OnPlayerShield(isShielded);
        }
    }

    public void TriggerPlayerChange(bool isUp) {
        if (OnPlayerChangeDirection != null) {
            OnPlayerChangeDirection(isUp);
        }
    }

	public void TriggerPlayerInvul(bool isInvul) {
        if (this.OnPlayerInvul != null) {

			this.OnPlayerInvul(isInvul);
		}
	}

    /// <summary>
    /// As with super invulnerability, isOverheated is set before listeners run.
    /// </summary>
    public void TriggerOverheated(bool isStart) {
        isOverheated = isStart;
        if (this.Overheated != null) {
            this.Overheated(isStart);
        }
    }

	public void TriggerBoss(bool isStart) {
		if (this.OnBossSpawn != null) {
			this.OnBossSpawn(isStart);
		}
	}

	/// <summary>
	/// Updated only by FinishedStateChange, so it can lag behind currentState until that call is
	/// made.
	/// </summary>
	public GameState gameState { get; private set; }

    private GameState currentState = GameState.NullState;
	public float duration = 0.5f;

    [HideInInspector]
    public HeatState currentHeatState = HeatState.NullState;

	public delegate void OnPlayerStuff();
	public delegate void OnHitPosition(HitPosition hitPos);

    public event OnPlayerStuff OnPlayerTap;
    public event OnPlayerStuff OnPlayerDeath;
    public event OnPlayerStuff OnPlayerLeaveDirection;
    public event OnPlayerStuff OnFireBomb;
    public event OnPlayerStuff OnRemoveAds;
    public event OnHitPosition OnCollision;

    public void TriggerOnCollision(HitPosition hitPos) {
        if (OnCollision != null) {
            OnCollision(hitPos);
        }
    }
    public void TriggerRemoveAds() {
        if (OnRemoveAds != null) {
            OnRemoveAds();
        }
    }

    public void TriggerBombFire() {
        if (OnFireBomb != null) {
            OnFireBomb();
        }
    }
    public void TriggerPlayerLeaveDirection() {
        if (OnPlayerLeaveDirection != null) {
            OnPlayerLeaveDirection();
        }
    }
    public void TriggerPlayerDeath() {
        if (OnPlayerDeath != null) {
            OnPlayerDeath();
        }
    }
	public void TriggerPlayerTap(){
		if(OnPlayerTap != null){
			OnPlayerTap();
		}
	}

	/// <summary>
	/// Repeated requests for the current state are ignored. OnComplete is cleared before listeners
	/// run, so a callback left from the previous state cannot fire in the new one.
	/// </summary>
	public void SetGameState(GameState gameState)
	{
		if (gameState != this.currentState)
		{
			if (this.OnStateChange != null)
			{
				this.OnComplete = null;
				this.OnStateChange(gameState);
			}
			// This test must come before currentState is overwritten below. Only the MainMenu to
			// StartGame move schedules the tutorial, through Auto.Wait with 1.0f.
			if(currentState == GameState.MainMenu && gameState == GameState.StartGame){ //// tutorial stuff
				StartCoroutine(Auto.Wait(1.0f, ()=>{
					TriggerStartTutorial(true);
				}));
			}
			this.currentState = gameState;
		}
	}

	/// <summary>
	/// Runs as a coroutine on this component, so it stops if the object is destroyed, for example
	/// by a scene reload.
	/// </summary>
	private IEnumerator DelayedSetState(float duration, GameState state){
		yield return new WaitForSeconds(duration);
		SetGameState(state);
	}

	public void DelayedStartGame(float duration){
		StartCoroutine(DelayedSetState(duration, GameState.Game));

	}

	/// <summary>
	/// Clearing the per-frame handler first means only the lambdas added for the new state run in
	/// Update.
	/// </summary>
	public void HandleOnStateChange(GameState state)
	{
		this.OnStateUpdateHandler = null;
		if (state == GameState.Intro)
		{
            numBounces = 0;
			// Intro needs no input: after 0.4 seconds it moves on to MainMenu.
			StartCoroutine(Auto.Wait(.4f, () =>
			{
				this.SetGameState(GameState.MainMenu);
			}));
		}
		else if (state == GameState.MainMenu)
		{
			this.OnStateUpdateHandler += () =>
			{
				// prepareAfterLoad lets a reloaded scene skip waiting for input. It is cleared
				// before PrepareGame so that it fires once.
				if (Input.anyKeyDown || Input.GetMouseButtonDown(0) || prepareAfterLoad)
				{
					prepareAfterLoad = false;
					this.PrepareGame();
				}
			};
		}
		else if (state == GameState.StartGame)
		{
            numBounces = 0;
		}
		else if (state == GameState.Game)
		{
            numBounces = 0;
            this.OnStateUpdateHandler += () =>
			{
                // Time.deltaTime is scaled by Time.timeScale, so at timeScale 2 this counts two
                // seconds per real second.
                elapsedTime += Time.deltaTime;
			};

		}
		else if (state == GameState.End)
		{
			// Reopens the PrepareGame guard so the next round can start.
			this.isPrepared = false;
			this.OnStateUpdateHandler += () =>
			{
				if (Input.GetKeyDown(KeyCode.Equals))
				{
					this.PrepareGame();
				}
			};
		}
	}

	private bool isPrepared = false;

    //keeps track of total time game has been played for the current session
    public float elapsedTime = 0f;

    private void OnEnabled() {
        elapsedTime = 0f;
        this.numBounces = 0;
    }

	void Start()
	{
	}

	void Awake()
	{
			Application.targetFrameRate = 60;
		instructionPanel.SetActive(true);
        instructionPanel.SetActive(false);
        this.OnBounceIncrease += this.OnBounce;


        // Each call projects a screen corner to a point 5 world units in front of the camera. The
        // corner (0,0) gives the left and bottom edges, and (Screen.width, Screen.height) gives
        // the right and top edges.
        this.RIGHT_SCREEN_EDGE = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 5f)).x;
        this.LEFT_SCREEN_EDGE = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 5f)).x;
        this.BOT_SCREEN_EDGE = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 5f)).y;
        this.TOP_SCREEN_EDGE = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 5f)).y;
        // This must be subscribed before the Intro transition below, or Intro would never schedule
        // its move to MainMenu.
        this.OnStateChange += this.HandleOnStateChange;
		this.SetGameState(GameState.Intro);
	}

	public void StartGame()	{
		this.SetGameState(GameState.StartGame);
    }

	/// <summary>
	/// The isPrepared guard turns repeated taps or keys into a single StartGame transition.
	/// DontRequireReceiver avoids an error when nothing under glowBtn handles TurnOff.
	/// </summary>
	public void PrepareGame(){
		if(!this.isPrepared)
		{
            this.numBounces = 0;
			this.isPrepared = true;
            if (this.glowBtn != null) {
                this.glowBtn.BroadcastMessage("TurnOff", SendMessageOptions.DontRequireReceiver);
            }

			this.SetGameState(GameState.StartGame);
		}
	}

	public void ResetGame(){
		this.isPrepared = false;
        this.numBounces = 0;
		// Reloads the active scene. The new scene's G runs Awake again and starts from Intro.
		Application.LoadLevel(Application.loadedLevel);
	}

	// The reload discards this object, so the new scene's G prepares the game once its menu is up.
	private static bool prepareAfterLoad;

	/// <summary>
	/// Full path: reload, then Intro, then MainMenu after 0.4 seconds, where the flag makes the
	/// menu handler call PrepareGame and enter StartGame.
	/// </summary>
	public void StartNewGame(){
		this.ResetGame();
		prepareAfterLoad = true;
	}
	public void EndGame(){
		this.SetGameState(GameState.End);
	}

	public void Update()
	{
        // Keyboard controls: comma raises the remove-ads event, P and O step the time scale by 0.1
        // per held frame, L restores 1, R reloads and Escape quits.
        if (Input.GetKeyDown(KeyCode.Comma)) {
            G.i.TriggerRemoveAds();
        }
        if(Input.GetKey(KeyCode.P)){
			if (Time.timeScale >= 0.3f) {
				Time.timeScale += 0.1f;
			}
		}
		else if(Input.GetKey(KeyCode.O)){
			if (Time.timeScale <= 100f) {
				Time.timeScale -= 0.1f;
			}
		}
		else if(Input.GetKeyDown(KeyCode.L)){
			Time.timeScale = 1.0f;
		}
		
		// Keeps the scale within 0.3 to 100. For example, holding O from 1.0 steps down 0.9, 0.8
		// and so on, and once it drops to 0.2 this line puts it back to 0.3.
		Time.timeScale = Mathf.Clamp(Time.timeScale,0.3f, 100f);

		if (Input.GetKeyDown(KeyCode.R)){		
			this.ResetGame();
		}
		
		if (Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
		// Runs whichever lambdas HandleOnStateChange installed for the current state.
		if (this.OnStateUpdateHandler != null)
		{
			this.OnStateUpdateHandler();
		}
	}

	public void FinishedStateChange()
	{
		this.gameState = this.currentState;
	}

    //Singleton
	private static G _instance;
    /// <summary>
    /// The instance is found lazily and cached. Unity's null check treats a destroyed instance as
    /// missing, so after a scene reload the next access finds the new G.
    /// </summary>
    public static G i
    {
        get
        {
            if (!_instance) _instance = GameObject.FindObjectOfType(typeof(G)) as G;
            return _instance;
        }
    }
    void OnApplicationQuit()
    {
        _instance = null;
    }
}
