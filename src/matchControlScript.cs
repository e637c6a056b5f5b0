/*
 * Runs a tennis match or practice session in Unity. Awake looks up tagged scene objects, and
 * Start, which Unity calls after every Awake, fetches the player and AI control scripts, measures
 * the court line edges, and loads match settings and saved career statistics from PlayerPrefs. The
 * matchIndex read in Start splits play into competitive matches (below 1000, with 100 marking a
 * career match that resumes or resets saved totals) and practice (1000 or more). Update watches
 * for the back/escape key and forwards pause and quit events to PlayMaker FSMs. FixedUpdate checks
 * the ball each physics step: it stops a ball passing through the net, ends the point or training
 * rep, and records ball positions before and after the first bounce.
 */
using UnityEngine;

[System.Serializable]
public partial class matchControlScript : MonoBehaviour {
	
	
	public int[] playerLevelArray;
	/// <summary>
	/// Ring buffer of ball positions sampled each physics step while a point is on and the ball has
	/// not bounced. FixedUpdate writes at beforeBounceCount and wraps to the start after the last
	/// slot, so the buffer holds the most recent samples.
	/// </summary>
	public Vector3[] beforeBouncePosArray;
	/// <summary>
	/// Ball positions sampled each physics step after the first bounce. It fills from index 0 and
	/// never wraps: once it is full, later samples are dropped until the next pre-bounce step
	/// resets afterBounceCount.
	/// </summary>
	public Vector3[] afterBouncePosArray;
	public Vector3[] arrangedBeforePosArray;
	
	/// <summary>
	/// Array lengths cached once in Start. FixedUpdate uses them as the wrap and fill limits, so it
	/// does not see either array being resized after Start.
	/// </summary>
	private int beforeBounceArrayLength;
	private int afterBounceArrayLength;
	/// <summary>
	/// Next write index into beforeBouncePosArray, kept in 0..length-1.
	/// </summary>
	private int beforeBounceCount;
	/// <summary>
	/// Next write index into afterBouncePosArray; it is set back to 0 on every pre-bounce step.
	/// </summary>
	private int afterBounceCount;
	
	public GameObject tennisBall; 
	private Transform tennisBallTransform;
	/// <summary>
	/// Layer mask for the net, used by the raycast in FixedUpdate.
	/// </summary>
	public LayerMask layerMaskNet;
	
	private Transform playerTransform;
	private Transform aiTransform;
	
	private GameObject serveContainerDeuce0;
	private GameObject serveContainerAd0;
	private GameObject serveContainerDeuce1;
	private GameObject serveContainerAd1;
	private GameObject alleyLinePosX;
	private GameObject alleyLineNegX;
	private GameObject baseLinePosZ;
	private GameObject baseLineNegZ;
	private GameObject serveLinePosZ;
	private GameObject serveLineNegZ;
	private GameObject serveLineCenter;
	private GameObject skidMarkGO;

	public GameObject joystickControls; 
	public GameObject pauseScreenPanel;
	public GameObject gameScreenPanel;
	public GameObject uiMessagePanel;
	public GameObject dummyControls;
	public GameObject trophy;
	public GameObject upsellAd;
	public GameObject challengeParent;

	public int courtSideIndex;
	public int whoServesIndex;
	public int serveBoxIndex;
	public int lastWhoServesIndex;
	public int lastServeBoxIndex;
	private int serveIndex;
	private int lastServeIndex;
	public int bounceCount;
	public int ballSizeIndex;
	private int nextBallSizeIndex;
	public int trainingPosIndex;
	public int gameLevelIndex;
	public int propHitCount;
	public int serveCount;
	public int ballMachineCount;
	public int lateHitCount;
	private int maxHits;

	private int minAIindex = 1;
	private int maxAIindex = 44;
	private int tournamentIndex;
	private int trophyIndex;
	private int adRefreshCount;
	public int challengeZoneIndex;
	/// <summary>
	/// The player's line-call challenges. Start loads it from saved career data and clamps it to
	/// 0..3.
	/// </summary>
	private int challengesRemaining = 3;

	public bool pointOn;
	public bool trainingOn;
	public bool isPlayerTurn;
	public bool isAIturn;
	public bool isNetCord;
	private bool serving;
	private bool isLet;
	public bool playerWonPoint;
	public bool aiWonPoint;
	private bool switchBallSize;
	private bool isTraining;
	private int matchIndex;
	private bool practiceServing;
	private bool practiceBallMachine;
	private bool practiceRally;
	private bool isStep2;
	private bool isStep3;
	public bool nobodyWonPoint;
	public bool resetting;
	public bool isWide;
	public bool isLong;
	/// <summary>
	/// Starts true so the pause and score menus cannot open during setup; Awake also sets it to
	/// true.
	/// </summary>
	private bool dontAllowPause = true;
	public bool serveReminderDone;
	public bool aimReminderDone;
	private bool isTutorialStep5d;
	private bool newQuickMatchUnlocked;
	private bool isCareerMatch;
	private bool lobUnlocked;
	private bool dropshotUnlocked;
	private bool isFutures;
	private bool isChallengers;
	private bool isPros;
	private bool isSlamsMatch;
	private bool needTrophyEvent;
	private bool isUnlockedApp;
	private bool gamePaused;
	public bool needNewIad;
	private bool iADtestShown;
	public bool adShowing;
	private bool isKindle;
	private bool useUpsellAd;
	public bool allowGoogleAd;
	public bool quitQuestion;
	public bool challengeShowing;
	public bool playerWonChallenge;
	private bool challengeInProcess;
	private bool tryAgainToMakeRoom;
	private bool tryAgainToUseSpace;
	private bool applausePrevented;
	public bool upsellAdOn;
	private bool bounceBehindAI;
	
	/// <summary>
	/// Player serve spots set in the inspector. Start derives the AI serve spots from these by a
	/// fixed z offset.
	/// </summary>
	public Vector3 servePositionDeuce0;
	public Vector3 servePositionAd0;
	public Vector3 servePositionDeuce1;
	public Vector3 servePositionAd1;
	public Vector3 aiServePositionDeuce0;
	public Vector3 aiServePositionAd0;
	public Vector3 aiServePositionDeuce1;
	public Vector3 aiServePositionAd1;
	public Vector3 returnPositionDeuce0;
	public Vector3 returnPositionAd0;
	public Vector3 returnPositionDeuce1;
	public Vector3 returnPositionAd1;
	private Vector3 bouncePosition;
	private Vector3 aiChallengePosition;

	public float ballHitVolume; 
	public float delayResetPoint;
	public float controlSizeFactor;
	public float audioLevel;
	public float challengeSkidStretchFactor = 1;
	private float aiDistanceToBall;
	private float distanceToLosePoint = 1.8f;

	public PlayMakerFSM resetFSM;
	public PlayMakerFSM setupPointFSM;
	public PlayMakerFSM setupTrainingFSM;
	private PlayMakerFSM audioFSM;
	public PlayMakerFSM gameScoreFSM;
	public PlayMakerFSM scoreboardTweenFSM;
	public PlayMakerFSM aiGameScoreFSM;
	public PlayMakerFSM aiPointScoreFSM;
	public PlayMakerFSM isAIservingFSM;
	public PlayMakerFSM playerGameScoreFSM;
	public PlayMakerFSM playerPointScoreFSM;
	public PlayMakerFSM isPlayerServingFSM;
	public UILabel playerNameLabel;
	public UILabel aiNameLabel;
	
	private PlayMakerFSM	assetControlFSM;
	public PlayMakerFSM  	tutorialControlFSM;
	private PlayMakerFSM 	ballMachineFSM;
	private PlayMakerFSM    chairUmpFSM;	
	private PlayMakerFSM 	cheerAudioFSM;
	public PlayMakerFSM		matchEndFSM;
	public UILabel			finalScoreLabel;
	public UILabel 			statsLabel;
	public UILabel			rewardLabel;
	public UILabel			duringPointLabel;
	public PlayMakerFSM		quitYesFSM;
	public PlayMakerFSM		GUIscorePauseFSM;
	public PlayMakerFSM		challengeFSM;
	
	private strokeControl         playerStrokeScript;
	private aiStrokeControl       aiStrokeScript;
    private aiLocomotionControl   aiLocomotionScript;
    private serveControl          playerServeScript;
    private locomotionControlTwo  playerLocomotionScript;
    private AnimatorIKControl     playerIKscript;
    private AnimatorIKControl     aiIKscript;
    private aiServeControl        aiServeScript;
    private setButtonPositions    resizeButtonsScript;
    private ballMachineScript	  ballMachineControl;
    private chairUmpire			  chairUmpireScript;
	
	
	private bool ballIsOut;
	
	private int internalPointsPlayer;
	private int internalPointsAI;
	private int lastPointsPlayer;
	private int lastPointsAI;
	public int actualPointsPlayer;
	public int actualPointsAI;
	public int gamesPlayer;
	public int gamesAI;
	public int lastGamesPlayer;
	public int lastGamesAI;
	public string pointsString; 
	public string pointsStringAI; 
	public string pointsStringPlayer; 
	public string setScoreString;
	public string playerNameString;
	public string aiNameString;
	private bool isTiebreak;
	private bool aiWins;
	public bool playerWins;
	private int gamesPerSet = 6;
	private bool closeToLine;
	private bool matchPoint;
	public bool playerHitLetCord;
	public bool aiHitLetCord;
	private bool firstPoint;
	public bool ballIsIn;
	public int exciteLevel;
	public int numHits;
	
	/// <summary>
	/// Outer edge of each court line in court-local space, including a small margin. Start computes
	/// these once from each line's position and width.
	/// </summary>
	private float alleyLinePosXout;
	private float alleyLineNegXout;
	private float baseLinePosZout;
	private float baseLineNegZout;
	private float serveLinePosZout;
	private float serveLineNegZout;
	/// <summary>
	/// The center service line has two edges, so both its +x and -x outer sides are kept.
	/// </summary>
	private float serveLineCenterPosXout;
	private float serveLineCenterNegXout;
	
	private float challengeThreshhold = 1;
	public GameObject debugOnScreen;
	public GameObject debugOnScreen2;
	public GameObject debugOnScreen3;
	
	
	/// <summary>
	/// Event name strings sent to PlayMaker FSMs through Fsm.Event. Start sends offScreen to the
	/// scoreboard for practice sessions.
	/// </summary>
	private string audioReset = "audioReset";
	private string outCall = "outCall";
	private string outCallUmpire = "outCallUmpire";
	private string outCallLongUmpire = "outCallLongUmpire";
	private string outCallWideUmpire = "outCallWideUmpire";
	private string faultCallUmpire = "faultCallUmpire";
	private string faultCallLongUmpire = "faultCallLongUmpire";
	private string faultCallWideUmpire = "faultCallWideUmpire";
	private string raiseArmOutCall = "raiseArmOutCall";
	private string faultCall = "faultCall";
	private string offScreen = "offScreen";
	private string updateLabel = "updateLabel";
	private string netcord = "netcord";
	private string resetPointString = "resetPoint";
	private string onScreen = "onScreen";
	private string cheerLevel1 = "cheerLevel1";
	private string cheerLevel2 = "cheerLevel2";
	private string cheerLevel3 = "cheerLevel3";
	private string cheerLevel4 = "cheerLevel4";
	private string cheerLevel5 = "cheerLevel5";
	private string cheerLevel6 = "cheerLevel6";
	private string enableChallengeString = "enableChallenge";
	private string disableChallengeString = "disableChallenge";
	
	public UILabel acesAIlabel;
	public UILabel acesPlayerLabel;
	public UILabel doubleFaultAIlabel;
	public UILabel doubleFaultPlayerLabel;
	public UILabel firstServePercAIlabel;
	public UILabel firstServePercPlayerLabel;
	public UILabel netPointsWonAIlabel;
	public UILabel netPointsWonPlayerLabel;
	public UILabel unforcedErrorsAIlabel;	
	public UILabel unforcedErrorsPlayerLabel;
	public UILabel winnersAIlabel;
	public UILabel winnersPlayerLabel;
	
	public UILabel nameAIlabel;
	public UILabel namePlayerLabel;
	/// <summary>
	/// Match statistics, loaded from PlayerPrefs when a career match resumes. FixedUpdate also
	/// raises the unforced error counts when a ball goes into the net.
	/// </summary>
	private int acesAI;
	private int acesPlayer;
	private int doubleFaultsAI;
	private int doubleFaultsPlayer;
	private float firstServePercentAI;
	private float firstServePercentPlayer;
	private float firstServePointsAI;
	private float firstServePointsPlayer;
	private float firstServePointsWonAI;
	private float firstServePointsWonPlayer;
	private int netPointsWonAI;
	private int netPointsWonPlayer;
	private int winnerAI;
	private int winnerPlayer;
	private int unforcedErrorAI;
	private int unforcedErrorPlayer;
	
	
	/// <summary>
	/// Runs before any Start, so it only looks up the tagged scene objects and FSMs that Start and
	/// later frames rely on.
	/// </summary>
	public virtual void Awake (){

		//make sure menu/gameScore do not pop up before we're ready for them
		dontAllowPause = true;
		
		//find serve marker GOs
		serveContainerDeuce0 = GameObject.FindWithTag("containerDeuce0");
		// These serve markers must be found while still active: Start deactivates them, and
		// FindWithTag does not return inactive objects.
		serveContainerAd0 = GameObject.FindWithTag("containerAd0");
		serveContainerDeuce1 = GameObject.FindWithTag("containerDeuce1");
		serveContainerAd1 = GameObject.FindWithTag("containerAd1");
		
		//find line GOs
		alleyLinePosX = GameObject.FindWithTag("alleyLinePosX");
		// FindWithTag returns null when no active object carries the tag, and Start's transform
		// reads on these lines would then throw.
		alleyLineNegX = GameObject.FindWithTag("alleyLineNegX");
		baseLinePosZ = GameObject.FindWithTag("baseLinePosZ");
		baseLineNegZ = GameObject.FindWithTag("baseLineNegZ");
		serveLinePosZ = GameObject.FindWithTag("serveLinePosZ");
		serveLineNegZ = GameObject.FindWithTag("serveLineNegZ");
		serveLineCenter = GameObject.FindWithTag("serveLineCenter");
		
		//find my joysticks
		joystickControls = GameObject.FindWithTag("joystickControls");
		
		//find game screen menu
		pauseScreenPanel = GameObject.FindWithTag("pauseScreen");
		gameScreenPanel = GameObject.FindWithTag("gameScreen");
		uiMessagePanel = GameObject.FindWithTag("messageUI");
		dummyControls = GameObject.FindWithTag("joystickDummy");
		
		//connect to audioFSM
		audioFSM = GameObject.FindWithTag("audioHits").GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		// GetComponent is called directly on the found object, so an absent tag throws here rather
		// than leaving the field null.
		assetControlFSM = GameObject.FindWithTag("assetControl").GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		
		
		//cache PMFSMstrings
		audioReset = "audioReset";
		outCall = "outCall";
		outCallUmpire = "outCallUmpire";
		outCallLongUmpire = "outCallLongUmpire";
		outCallWideUmpire = "outCallWideUmpire";
		faultCallUmpire = "faultCallUmpire";
		faultCallLongUmpire = "faultCallLongUmpire";
		faultCallWideUmpire = "faultCallWideUmpire";
		raiseArmOutCall = "raiseArmOutCall";
		faultCall = "faultCall";
		offScreen = "offScreen";
		updateLabel = "updateLabel";
		netcord = "netcord";
		resetPointString = "resetPoint";
		onScreen = "onScreen";
		cheerLevel1 = "cheerLevel1";
		cheerLevel2 = "cheerLevel2";
		cheerLevel3 = "cheerLevel3";
		cheerLevel4 = "cheerLevel4";
		cheerLevel5 = "cheerLevel5";
		cheerLevel6 = "cheerLevel6";
		enableChallengeString = "enableChallenge";
		disableChallengeString = "disableChallenge";
		
	}
	public virtual void Start (){
			
	
		//find AI GOs
		aiStrokeScript = GameObject.FindWithTag("aiStrokes").GetComponent(typeof(aiStrokeControl)) as aiStrokeControl;
		// These are looked up in Start, after every object's Awake has run.
		aiLocomotionScript = GameObject.FindWithTag("aiLocomotion").GetComponent(typeof(aiLocomotionControl)) as aiLocomotionControl;
		playerStrokeScript = GameObject.FindWithTag("playerStrokes").GetComponent(typeof(strokeControl)) as strokeControl;
		playerLocomotionScript = GameObject.FindWithTag("playerLocomotion").GetComponent(typeof(locomotionControlTwo)) as locomotionControlTwo;
		playerServeScript = GameObject.FindWithTag("serveControl").GetComponent(typeof(serveControl)) as serveControl;
		aiServeScript = GameObject.FindWithTag("aiServeControl").GetComponent(typeof(aiServeControl)) as aiServeControl;
		resizeButtonsScript = GameObject.FindWithTag("resizeButtons").GetComponent(typeof(setButtonPositions)) as setButtonPositions;
		
		//turn off any active markers
		serveContainerDeuce0.SetActive(false);
		// Serve markers start hidden; Awake captured these references before they were
		// deactivated.
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		
		//turn pause screen and dummy controls off
		pauseScreenPanel.SetActive(false);
		dummyControls.SetActive(false);
		
		
		//set line position variables
		float bLm = 0.01f;		//boundaryLineMargin
		// Each out-coordinate is the line's centre plus or minus half its width plus the margin.
		// For example, a line centred at x = 4.1 with scale x 0.05 gives 4.1 + 0.025 + 0.01 =
		// 4.135. Scale x is taken as the width for every line, including the z lines below.
		alleyLinePosXout = alleyLinePosX.transform.localPosition.x + 0.5f*alleyLinePosX.transform.localScale.x + bLm;
		alleyLineNegXout = alleyLineNegX.transform.localPosition.x - 0.5f*alleyLineNegX.transform.localScale.x - bLm;
		baseLinePosZout = baseLinePosZ.transform.localPosition.z + 0.5f*baseLinePosZ.transform.localScale.x + bLm;
		baseLineNegZout = baseLineNegZ.transform.localPosition.z - 0.5f*baseLineNegZ.transform.localScale.x - bLm;
		serveLinePosZout = serveLinePosZ.transform.localPosition.z + 0.5f*serveLinePosZ.transform.localScale.x + bLm;
		serveLineNegZout = serveLineNegZ.transform.localPosition.z - 0.5f*serveLineNegZ.transform.localScale.x - bLm;
		serveLineCenterPosXout = serveLineCenter.transform.localPosition.x + 0.5f*serveLineCenter.transform.localScale.x + bLm;
		serveLineCenterNegXout = serveLineCenter.transform.localPosition.x - 0.5f*serveLineCenter.transform.localScale.x - bLm;
		
		
		// Runs setInitialGraphics as a coroutine; Start carries on once the coroutine first
		// yields.
		StartCoroutine(setInitialGraphics());

		
		// PlayerPrefs.GetInt returns 0 for an absent key, so an unsaved gamesPerSet becomes 0
		// here, replacing the field's initial 6.
		ballSizeIndex = PlayerPrefs.GetInt("ballSize");
		matchIndex = PlayerPrefs.GetInt("matchIndex");
		gamesPerSet = PlayerPrefs.GetInt("gamesPerSet");
		gameLevelIndex = PlayerPrefs.GetInt("player1gameLevel");	
			
		
		
		
		// Below 1000 is competitive play. The umpire, crowd audio and walk-on applause are set up
		// only here, so chairUmpireScript, chairUmpFSM and cheerAudioFSM stay null in practice.
		if (matchIndex < 1000)
		{
			//player is competing so get address of Scripts and FSMs needed for games
			chairUmpireScript = GameObject.FindWithTag("chairUmp").GetComponent(typeof(chairUmpire)) as chairUmpire;
			chairUmpFSM = GameObject.FindWithTag("chairUmp").GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
			cheerAudioFSM = GameObject.FindWithTag("cheeringAudio").GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;

		
		
			//capture first point of match
			firstPoint = true;
		
		
			//start walk-onto-court applause 
			walkInApplause();
			
			
			
			
			// 100 is a career match, whose games and statistics persist in PlayerPrefs between
			// sessions.
			if (matchIndex == 100)
			{
				//check if player is resuming a match
				if (PlayerPrefs.GetInt("matchInProgress") == 11111)
				{
					//reset all stats to zero for the start of new match
					PlayerPrefs.SetInt("player1_aiGames", 0);
					PlayerPrefs.SetInt("player1_playerGames", 0);
					PlayerPrefs.SetInt("acesAI", 0);
					PlayerPrefs.SetInt("acesPlayer", 0);
					PlayerPrefs.SetInt("doubleFaultsAI", 0);
					PlayerPrefs.SetInt("doubleFaultsPlayer", 0);
					PlayerPrefs.SetFloat("firstServePointsAI", 0f);
					PlayerPrefs.SetFloat("firstServePointsPlayer", 0f);
					PlayerPrefs.SetFloat("firstServePointsWonAI", 0f);
					PlayerPrefs.SetFloat("firstServePointsWonPlayer", 0f);
					PlayerPrefs.SetInt("netPointsWonAI", 0);
					PlayerPrefs.SetInt("netPointsWonPlayer", 0);
					PlayerPrefs.SetInt("winnerAI", 0);
					PlayerPrefs.SetInt("winnerPlayer", 0);
					PlayerPrefs.SetInt("unforcedErrorAI", 0);
					PlayerPrefs.SetInt("unforcedErrorPlayer", 0);
					PlayerPrefs.SetInt("challengesRemainingPlayer", 3);
				}
				else
				{
					//else load saved stats
					gamesAI = PlayerPrefs.GetInt("player1_aiGames");
					gamesPlayer = PlayerPrefs.GetInt("player1_playerGames");
					acesAI = PlayerPrefs.GetInt("acesAI");
					acesPlayer = PlayerPrefs.GetInt("acesPlayer");
					doubleFaultsAI = PlayerPrefs.GetInt("doubleFaultsAI");
					doubleFaultsPlayer = PlayerPrefs.GetInt("doubleFaultsPlayer");
					firstServePointsAI = PlayerPrefs.GetFloat("firstServePointsAI");
					firstServePointsPlayer = PlayerPrefs.GetFloat("firstServePointsPlayer");
					firstServePointsWonAI = PlayerPrefs.GetFloat("firstServePointsWonAI");
					firstServePointsWonPlayer = PlayerPrefs.GetFloat("firstServePointsWonPlayer");
					netPointsWonAI = PlayerPrefs.GetInt("netPointsWonAI");
					netPointsWonPlayer = PlayerPrefs.GetInt("netPointsWonPlayer");
					winnerAI = PlayerPrefs.GetInt("winnerAI");
					winnerPlayer = PlayerPrefs.GetInt("winnerPlayer");
					unforcedErrorAI = PlayerPrefs.GetInt("unforcedErrorAI");
					unforcedErrorPlayer = PlayerPrefs.GetInt("unforcedErrorPlayer");
					challengesRemaining = PlayerPrefs.GetInt("challengesRemainingPlayer");
				}
				
					
				isCareerMatch = true;
			
				//use tournament games per player to determine who serves second round (and following odd-numbered rounds)
				int numGamesForServe = gamesPlayer + gamesAI;
		
				// An even total of games gives whoServesIndex 0 and an odd total gives 1; for
				// example, 3 player games plus 2 AI games is 5, so the index is 1. The reset
				// branch does not read gamesPlayer or gamesAI from PlayerPrefs, so their current
				// field values are used.
				if (numGamesForServe % 2 == 0)
					whoServesIndex = 0;
				else
					whoServesIndex = 1;
					
				
				//determine the tournament type
				tournamentIndex = PlayerPrefs.GetInt("player1currentTournament");
				// tournamentIndex must lie inside the array that PlayerPrefsX returns. A type
				// string that matches none of the four names leaves every tournament flag false.
				trophyIndex = tournamentIndex;
				string[] tournamentTypes = PlayerPrefsX.GetStringArray("tournamentType","empty",31);
				if (tournamentTypes[tournamentIndex] == "futures")
					isFutures = true;
				else if (tournamentTypes[tournamentIndex] == "challengers")
					isChallengers = true;
				else if (tournamentTypes[tournamentIndex] == "pro1")
					isPros = true;
				else if (tournamentTypes[tournamentIndex] == "slams")
					isSlamsMatch = true;
				
		
			}//end bracket for if matchIndex == 100
			else
				trophyIndex = 15;

		}//end bracket for if matchIndex < 1000
		
		
		//keep challenge count within its limits
		challengesRemaining = Mathf.Clamp(challengesRemaining, 0, 3);
		// Clamping to 0..3 turns a stored 5 into 3 and -1 into 0. Outside career matches, the
		// field's initial 3 is what gets written. The value is saved under a different key from
		// the career key read above.
		PlayerPrefs.SetInt("challengesRemaining", challengesRemaining);
		
		// Practice sessions move the scoreboard off screen, while competitive ones hide the
		// message panel instead.
		if (matchIndex >= 1000)
		{
			//player is practicing skills
			scoreboardTweenFSM.Fsm.Event(offScreen);
			isTraining = true;
		}
		else
			uiMessagePanel.SetActive(false);

		
		//compute approximate AI service positions
		aiServePositionDeuce0 = servePositionDeuce0 + new Vector3(0f, 0f, 0.45f);
		// The AI serves 0.45 units further along +z than the player's spot on side 0, and along -z
		// on side 1.
		aiServePositionAd0 = servePositionAd0 + new Vector3(0f, 0f, 0.45f);
		aiServePositionDeuce1 = servePositionDeuce1 - new Vector3(0f, 0f, 0.45f);
		aiServePositionAd1 = servePositionAd1 - new Vector3(0f, 0f, 0.45f);
		
		//find lengths of position arrays for recording shots
		beforeBounceArrayLength = beforeBouncePosArray.Length;
		// Cached here for FixedUpdate's recording; the inspector sets the arrays' sizes.
		afterBounceArrayLength = afterBouncePosArray.Length;
		
		
		
		
		
		//determine if player purchased upsell
		if (PlayerPrefs.GetInt("freeVersion") == 22222)
		{
			//see if this version is full version
			if (PlayerPrefs.GetInt("isGameUnlocked") == 123456789)
				isUnlockedApp = true;
			else
				isUnlockedApp = false;
			
			//if free version, enable AdMob
			if (!isUnlockedApp)
			{
				//check if app is kindle fire
				if (PlayerPrefs.GetInt("isKindle") == 12345)
					isKindle = true;
				else
					AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");	//Android Google version - this s/b commented out if using editor
					
				// On a locked free build, the ad SDK is initialised unless the device flag
				// matches. The upsell flag is read in either case.
				if (PlayerPrefs.GetInt("useUpsellAd") == 12345)
						useUpsellAd = true;
			}
		}
		else
			isUnlockedApp = true;
			
	}
	/// <summary>
	/// Polls every frame; in Unity, KeyCode.Escape also reports the Android back button.
	/// </summary>
	public virtual void  Update (){
		
		
		//detect back button press on controller or "esc" on PC
		if (Input.GetKeyUp(KeyCode.Escape))
		{	
			// The pause event is sent on every press. The quit event follows only if quitQuestion
			// is already true, so a second press while the quit prompt is up quits.
			GUIscorePauseFSM.Fsm.Event("backButtonPause");
		
			//if game is paused, check for second press
			if (quitQuestion)
				quitYesFSM.Fsm.Event("quit");
		}
		

	}
	/// <summary>
	/// The ray runs from the ball along its velocity for the distance it travels this step (speed ×
	/// fixedDeltaTime), so a hit means the ball would reach the net collider before the next step.
	/// Its velocity is then replaced with 1 unit/s along +z when the ball is at z ≥ 0 and along -z
	/// otherwise.
	/// </summary>
	public virtual void  FixedUpdate (){
		//record rally data
		if (tennisBall != null)
		{	
			
			//detect ball has fallen thru net
			if (Physics.Raycast(tennisBallTransform.position, tennisBall.rigidbody.velocity, tennisBall.rigidbody.velocity.magnitude*Time.fixedDeltaTime, layerMaskNet.value))
			{
				//set ball velocity according to which side of the net the ball is on
				if (tennisBallTransform.position.z >= 0)
					tennisBall.rigidbody.velocity = new Vector3(0, 0, 1);
				else
					tennisBall.rigidbody.velocity = new Vector3(0, 0, -1);
					
				//set constant force to zero
				
				int cSforceY = 0;
				// The three blocks clear the constant force's y, x and z components one at a time.
				// Each block reads the force left by the one before it, so all three components
				// end at zero.
				var forceBeforeY = (tennisBall.GetComponent(typeof(ConstantForce)) as ConstantForce).force;
				(tennisBall.GetComponent(typeof(ConstantForce)) as ConstantForce).force = new Vector3(forceBeforeY.x, cSforceY, forceBeforeY.z);
					
				int cSforceX = 0;
				var forceBeforeX = (tennisBall.GetComponent(typeof(ConstantForce)) as ConstantForce).force;
				(tennisBall.GetComponent(typeof(ConstantForce)) as ConstantForce).force = new Vector3(cSforceX, forceBeforeX.y, forceBeforeX.z);
					
				int cSforceZ = 0;
				var forceBeforeZ = (tennisBall.GetComponent(typeof(ConstantForce)) as ConstantForce).force;
				(tennisBall.GetComponent(typeof(ConstantForce)) as ConstantForce).force = new Vector3(forceBeforeZ.x, forceBeforeZ.y, cSforceZ);
				
				//determine if the ball is in practice or in match play
				if (pointOn)
				{
					//determine who hit the fault ball and assign unforced error
					if (isPlayerTurn)
					{
						// During the player's turn, the ball in the net came from the AI, so the
						// AI is charged an unforced error unless its stroke script marked it out
						// of position. The AI's turn mirrors this for the player.
						if (!aiStrokeScript.outOfPositionAI)
							unforcedErrorAI++;
					}
					else if (isAIturn)
					{
						if (!playerStrokeScript.outOfPosition)
							unforcedErrorPlayer++;
					
					}	//end bracket on counting errors
					
					//update label on scorekeeper		
					updateScore();
					// updateScore runs first so the scorekeeper label reflects this point before
					// resetPoint sets up the next one.
					resetPoint();
					
				}
				else if (isTraining == true)
				{
					// Outside a point, only a training session is reset; in any other state, a
					// ball in the net just keeps its new velocity.
					resetTraining();
				}
				
				
			}	//end bracket if ball went thru net
			
			//capture ball position at bounce1
			if (pointOn && bounceCount == 0)
			{
				// Sampled every step until bounceCount leaves 0. For example, with 50 slots,
				// writing index 49 raises the count to 50, which wraps it to 0.
				beforeBouncePosArray[beforeBounceCount] = tennisBallTransform.position;
				
				//increment array lock
				beforeBounceCount++;
				// Because every pre-bounce step resets afterBounceCount, the after-bounce samples
				// for this shot start at index 0.
				if (beforeBounceCount > beforeBounceArrayLength-1)
					beforeBounceCount = 0;
					
				//bounce1 has landed so next return is after bounce
				afterBounceCount = 0;
			}
			
			//capture ball position after bounce1
			if (bounceCount == 1 && afterBounceCount < afterBounceArrayLength)
			{
				// Only the first bounce is tracked: once bounceCount passes 1, sampling stops, and
				// the length check stops writes once the array is full.
				afterBouncePosArray[afterBounceCount] = tennisBallTransform.position;
				
				//increment array lock
				afterBounceCount++;
			}
			
		
		}	//end bracket for if tennisBall != Null
		
		
		
	}	//end bracket for FixedUpdate
}
