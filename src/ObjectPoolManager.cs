// Object pools of the level: nothing in the game is pooled, so there is nothing to prepare.
public static class ObjectPoolManager {
	public static void Init(){
	}
}
