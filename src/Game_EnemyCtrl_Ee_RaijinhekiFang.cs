/// <summary>
/// RaijinhekiBig's fang: the jaw's twin, with a narrower hit box (see Game_EnemyCtrl_Ee_RaijinhekiJaw).
/// </summary>
public class Game_EnemyCtrl_Ee_RaijinhekiFang : Game_EnemyCtrl_Ee_RaijinhekiJaw
{
}
