// Stand-in for the Unity engine (UnityEngine.HideInInspector): a marker only, there is no inspector.
using System;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class HideInInspector : Attribute {
}
