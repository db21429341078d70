/// <summary>
/// Serializable player save record, read and written through the PlayerData singleton. It keeps the
/// last board, hand, goal, score and color set for resuming a run, plus the high score, the run and
/// game-over counts, the last run duration and the tutorial flag. PlayButton reads that flag and
/// TutorialDoneButton sets it. Call Initialize to get the fresh-player values, because it sets
/// LastScore to -1 where a newly constructed object holds 0.
/// </summary>
[System.Serializable]
public class ObdalorSavedData : IPlayerSavedData 
{
	private BlockColorType[] lastAllowedBlockColorTypes;
	public BlockColorType[] LastAllowedBlockColorTypes { get => lastAllowedBlockColorTypes; set => lastAllowedBlockColorTypes = value; }

	private Board lastBoard;
	public Board LastBoard { get => lastBoard; set => lastBoard = value; }

	private Hand lastHand;
	public Hand LastHand { get => lastHand; set => lastHand = value; }

	private int lastScore;
	public int LastScore { get => lastScore; set => lastScore = value; }

	private int highScore;
	public int HighScore { get => highScore; set => highScore = value; }

	private Goal lastGoal;
	public Goal LastGoal { get => lastGoal; set => lastGoal = value; }

	private int runCount;
	public int RunCount { get => runCount; set => runCount = value; }
	
	private int gameOverCount;
	public int GameOverCount { get => gameOverCount; set => gameOverCount = value; }

	private float lastRunDuration;
	public float LastRunDuration { get => lastRunDuration; set => lastRunDuration = value; }

	private bool isTutorialPlayedFirstTime;
	public bool IsTutorialPlayedFirstTime { get => isTutorialPlayedFirstTime; set => isTutorialPlayedFirstTime = value; }

	public void Initialize()
	{
		lastAllowedBlockColorTypes = null;
		lastBoard = null;
		lastHand = null;
		lastScore = -1;
		lastGoal = null;
		highScore = 0;
		runCount = 0;
		gameOverCount = 0;
		lastRunDuration = 0f;
		isTutorialPlayedFirstTime = false;
	}
}
