using UnityEngine;

public class Potrace  {
	object x;
	object y;
	object w;
	object h;
	object size;
	object data;
	object arraybuffer;

	/// <summary>
	/// Stores both coordinates as given, with no conversion.
	/// </summary>
	public virtual void Point(object x, object y) {
		this.x = x;
		this.y = y;
	}
}
