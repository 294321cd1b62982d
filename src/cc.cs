// Les stats de base, que GameManager.Calcul fait grandir avec le niveau
public class cc {
	public static float Player_life = 100;
	public static float Player_atk = 10;
	public static float Bot_life = 30;
	public static float Bot_atk = 5;
	public static float Boss_Life = 200;
	public static float Boss_atk = 15;
}
