// Stand-in for the Unity engine (UnityEngine.Object): plain work only, no rendering.
namespace UnityEngine;

public class Object {
	internal bool pending;
	internal bool destroyed;
	string objectName;

	public virtual string name { get => objectName; set => objectName = value; }

	public static void Destroy(Object obj) => Host.doom(obj);

	public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).kept = true;

	public static implicit operator bool(Object obj) => (object)obj != null && !obj.destroyed;

	public static bool operator ==(Object a, Object b) {
		bool aNull = (object)a == null || a.destroyed;
		bool bNull = (object)b == null || b.destroyed;
		return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
	}

	public static bool operator !=(Object a, Object b) => !(a == b);

	public override bool Equals(object other) => other is Object obj ? this == obj : other == null && destroyed;

	public override int GetHashCode() => base.GetHashCode();
}
