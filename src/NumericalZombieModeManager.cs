public class NumericalZombieModeManager {
	// 5 coins for each hit the kill took.
	public static int rewardCoins(int hitedCount){
		return 5*hitedCount;
	}
}
