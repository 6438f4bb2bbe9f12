// The values of Globals.gameState.
public class State {
	public const int menu=0;
	public const int game=1;
	public const int finish=2;
	public const int gameOver=3;
}
