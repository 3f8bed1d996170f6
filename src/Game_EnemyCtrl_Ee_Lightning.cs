/// <summary>
/// Lightning: a vertical chain of act[0] + 1 segments like Ee_LaserL's, 16 a frame up (hoko 1) or
/// down (hoko -1) until each strikes something (see Game_EnemyCtrl_Ee_LaserS).
/// </summary>
public class Game_EnemyCtrl_Ee_Lightning : Game_EnemyCtrl_Ee_LaserS
{
}
