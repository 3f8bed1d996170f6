/// <summary>
/// Charged wave thrown ahead at 4 units a frame until it strikes a wall or leaves the screen; act[1]
/// is the charge level 0..2, which sets its size and power (see Game_EnemyCtrl_Pe_Straight).
/// </summary>
public class Game_EnemyCtrl_Pe_Wave : Game_EnemyCtrl_Pe_Straight
{
}
