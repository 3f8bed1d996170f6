/*
 * Declares an empty Game_MyCtrl subclass, so it inherits every behaviour unchanged.
 */
using UnityEngine;

public class Game_MyCtrl_2P : Game_MyCtrl
{
}
