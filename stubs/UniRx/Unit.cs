// Stand-in for UniRx's Unit (the value of a notification that carries no data).
using System;

namespace UniRx
{
	public struct Unit : IEquatable<Unit>
	{
		public static Unit Default { get { return default(Unit); } }

		public bool Equals(Unit other) { return true; }
		public override bool Equals(object obj) { return obj is Unit; }
		public override int GetHashCode() { return 0; }
		public override string ToString() { return "()"; }
		public static bool operator ==(Unit a, Unit b) { return true; }
		public static bool operator !=(Unit a, Unit b) { return false; }
	}
}
