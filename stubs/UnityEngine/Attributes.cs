// Stand-in for the Unity engine: the inspector attributes the scripts carry (they change nothing here).
using System;

namespace UnityEngine
{
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class HideInInspector : Attribute { }
}
