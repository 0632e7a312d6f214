/// <summary>
/// Overall game modes, covering play, pause, loading, game over and idle.
/// </summary>
public enum GameSates
{
	Play,Pause,Loading,GameOver,Idle
}
